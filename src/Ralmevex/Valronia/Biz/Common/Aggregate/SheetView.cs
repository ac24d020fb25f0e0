/*
 * Holds the parts of a print template (id, titles, heads, rows, cols, row views, foots and
 * columns) as plain lists that a builder fills and a renderer reads. The getters return the stored
 * lists themselves, so a caller that changes a returned list changes the sheet.
 */
using System.Collections.Generic;
    
namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    //View :: 繪製列印樣版
    public class SheetView
    {
        private string id;
        private List<RangeView> titles;
        private List<RangeView> heads;
        private List<RangeView> rows;
        private List<RangeView> cols;
        private List<RangeView> rowView;
        private List<RangeView> foots;
        private List<ColumnView> columns;

        /// <summary>
        /// All lists start empty rather than null; only the setters can replace them, and they
        /// accept null.
        /// </summary>
        public SheetView()
        {
            titles = new List<RangeView>();
            heads = new List<RangeView>();
            rows = new List<RangeView>();
            cols = new List<RangeView>();
            foots = new List<RangeView>();
            columns = new List<ColumnView>();
            rowView = new List<RangeView>();
        }

        public List<ColumnView> GetColumns()
        {
            return columns;
        }

        /// <summary>
        /// Stores the caller's list by reference, without copying it.
        /// </summary>
        public void SetColumns(List<ColumnView> cs)
        {
            this.columns = cs;
        }

        public void SetCols(List<RangeView> cs)
        {
            this.cols = cs;
        }

        /// <summary>
        /// GeCols, GeRows, GeTitles and GeFoots return the lists set by SetCols, SetRows, SetTitles
        /// and SetFoots.
        /// </summary>
        public List<RangeView> GeCols()
        {
            return cols;
        }

        public string GetId()
        {
            return this.id;
        }

        //設定報表視圖的名稱   
        public void SetId(string t)
        {
            this.id = t;
        }      
        
        public void SetRows(List<RangeView> rs)
        {
            this.rows = rs;
        }
        
        public List<RangeView> GeRows()
        {
            return rows;
        }

        public void SetTitles(List<RangeView> ts)
        {
            this.titles = ts;
        }
           
        public List<RangeView> GeTitles()
        {
            return titles;
        }

        public void SetFoots(List<RangeView> fs)
        {
            this.foots = fs;
        }

        public List<RangeView> GeFoots()
        {
            return foots;
        }

        public List<RangeView> GetHeads()
        {
            return heads;
        }

        public void SetHeads(List<RangeView> hs)
        {
            this.heads = hs;
        }

        /// <summary>
        /// The rowView list is separate from rows and is reached only through SetRowView and GetRowView.
        /// </summary>
        public void SetRowView(List<RangeView> list)
        {
            rowView = list;
        }

        public List<RangeView> GetRowView()
        {
            return rowView;
        }
    }
}
