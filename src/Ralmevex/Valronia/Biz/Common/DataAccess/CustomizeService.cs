using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Service;

namespace Ralmevex.Valronia.Biz.Common.DataAccess
{
    /// <summary>
    /// Per-user column layouts of the lists, stored as a user setting keyed by the customize type;
    /// when a user has no saved layout, or the default is requested, the layout is read from the
    /// template that xml\Aggregate\FileMapping.xml maps to the type.
    /// </summary>
    public class CustomizeService
    {
        /// <summary>
        /// Per-unit toner columns; they are listed to the user only through their aggregate column.
        /// </summary>
        readonly string[] TonerNumT = new[]
                {   "TONERCYAN1","TONERCYAN2","TONERCYAN3","TONERCYAN4","TONERCYAN5"
                ,"TONERMAGENTA1","TONERMAGENTA2","TONERMAGENTA3","TONERMAGENTA4","TONERMAGENTA5"
                ,"TONERYELLOW1","TONERYELLOW2","TONERYELLOW3","TONERYELLOW4","TONERYELLOW5"
                ,"TONERBLACK1","TONERBLACK2","TONERBLACK3","TONERBLACK4","TONERBLACK5"
                ,"TONERWHITE1","TONERWHITE2","TONERWHITE3","TONERWHITE4","TONERWHITE5"
                ,"TONERCLEAR1","TONERCLEAR2","TONERCLEAR3","TONERCLEAR4","TONERCLEAR5"};

        /// <summary>
        /// Splits a layout into shown and hidden column names, keyed "ShowItems" and "UnShowItems",
        /// in Order sequence. Icon columns, unnamed columns, PrinterId and per-unit toner columns
        /// are left out.
        /// </summary>
        public Dictionary<string, List<string>> GetCustomizeItems(int userId, string type, bool defaultFlag)
        {
            List<string> listshowitem = new List<string>();
            List<string> listunshowitem = new List<string>();

            foreach (ColumnView column in GetViewColumns(userId, type, defaultFlag))
            {
                if (column.GetType() != typeof(IconColumnView) && !string.IsNullOrEmpty(column.Name)
                    && column.Data != "PrinterId" && !TonerNumT.Contains(column.Data))
                {
                    if (column.Visible)
                    {
                        listshowitem.Add(column.Name);
                    }
                    else
                    {
                        listunshowitem.Add(column.Name);
                    }
                }
            }

            Dictionary<string, List<string>> reslist = new Dictionary<string, List<string>>();
            reslist.Add("ShowItems", listshowitem);
            reslist.Add("UnShowItems", listunshowitem);
            return reslist;
        }

        /// <summary>
        /// Applies a list of column names as the new visible set and order. Listed columns get
        /// Order 3, 4, 5 and so on by list position; unlisted columns above Order 2 are hidden.
        /// flag=true starts from the template instead of the saved layout.
        /// </summary>
        public void SaveCustomizeItems(int userId, List<string> keys, string type, bool flag)
        {
            List<ColumnView> columnList = GetViewColumns(userId, type, flag);
            List<string> keylist = keys.Where(s => !string.IsNullOrEmpty(s)).ToList();

            foreach (ColumnView column in columnList)
            {
                if (column.GetType() != typeof(IconColumnView))
                {
                    int j = keylist.LastIndexOf(column.Name);
                    if (j >= 0)
                    {
                        column.Order = j + 3;
                        column.Visible = true;
                    }
                    else if (column.Order > 2)
                    {
                        column.Visible = false;
                    }
                }
            }

            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?><aggregate><columns>";
            foreach (ColumnView column in columnList)
            {
                xml += column.ToXML();
            }
            xml += "</columns></aggregate>";
            new SystemSettingServiceAction().SetUserSettingNoSync(userId, type, xml, null);
        }

        /// <summary>
        /// The saved user layout (or a system template stored under the same key), else the
        /// template file; sorted by Order.
        /// </summary>
        private List<ColumnView> GetViewColumns(int userId, string type, bool defaultFlag)
        {
            List<ColumnView> list = defaultFlag
                ? ColumnViewManager.GetColumnViewList(type)
                : ColumnViewManager.GetColumnViewList(type, userId.ToString());
            return list.OrderBy(p => p.Order).ToList();
        }
    }
}
