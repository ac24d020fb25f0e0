/*
 * Holds the parts of a table as separate lists: column definitions, head rows, body rows and foot
 * rows. Each list has a plain getter and setter, and there is a GroupBy value besides.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// 表格
    /// </summary>
    public class TableView
    {
        private List<RowView> rows;

        private List<RowView> heads;

        private List<RowView> foots;

        private List<ColumnView> columns;

        /// <summary>
        /// 分组
        /// </summary>
        public string GroupBy { get; set; }

        /// <summary>
        /// 获取列集
        /// </summary>
        /// <returns></returns>
        public List<ColumnView> GetColumns()
        {
            // Returns the internal list, so changes made through it affect this table.
            return this.columns;
        }

        /// <summary>
        /// 设置列集
        /// </summary>
        /// <param name="cs"></param>
        public void SetColumns(List<ColumnView> cs)
        {
            // The setters store the caller's list by reference and accept null, so a getter can
            // return null after a setter call.
            this.columns = cs;
        }

        /// <summary>
        /// 设置行集
        /// </summary>
        /// <param name="rs"></param>
        public void SetRows(List<RowView> rs)
        {
            this.rows = rs;
        }

        /// <summary>
        /// 获取行集
        /// </summary>
        /// <returns></returns>
        public List<RowView> GeRows()
        {
            return this.rows;
        }

        public void SetFoots(List<RowView> fs)
        {
            this.foots = fs;
        }

        /// <summary>
        /// The constructor creates no foot list, so this returns null until SetFoots is called,
        /// while the other three lists start empty.
        /// </summary>
        public List<RowView> GeFoots()
        {
            return this.foots;
        }

        public List<RowView> GetHeads()
        {
            return this.heads;
        }

        /// <summary>
        /// 构造函数，初始化内部集合变量
        /// </summary>
        public TableView()
        {
            this.rows = new List<RowView>();
            this.columns = new List<ColumnView>();
            this.heads = new List<RowView>();
        }

        /// <summary>
        /// 设置表头行集
        /// </summary>
        /// <param name="hs"></param>
        public void SetHeads(List<RowView> hs)
        {
            this.heads = hs;
        }
    }
}
