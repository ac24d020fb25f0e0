/*
 * Reads and rewrites a user's column layout for the printer list views, held as XML in the form
 * aggregate/columns/column. GetDoc loads the user's saved XML from the user settings or, when none
 * is saved or the default is asked for, a default file found through FileMapping.xml.
 * GetViewColumns then turns each column node into a ColumnView sorted by Order. Each public method
 * reloads this list into the columnList field, and then either lists visible and hidden columns
 * with localized labels, or changes Visible and Order and passes the whole list to
 * SaveViewColumns, which writes it back as one XML string. Toner columns come as one aggregate
 * column per colour plus up to five per-cartridge columns, which follow their aggregate's
 * visibility in SaveAggCustomizeItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Language;
using Ralmevex.Valronia.Gui.Services.User;
using System.Xml;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    public class CustomizeService : CommonService, ICustomizeService
    {
        /// <summary>
        /// Filled in by MEF composition; every method reads or writes settings through it, so it
        /// must be set before any call.
        /// </summary>
        [Import]
        public IGetSystemSetting SystemSetting { get; set; }

        /// <summary>
        /// Codes compared against the model's PageCountType in SaveCustomizeXML to pick a page
        /// count view.
        /// </summary>
        private const string PrintPageCount = "1";
        private const string ColorPrintPageCount = "2";
        private const string MonoPrintPageCount = "3";
        private const string Extra1PrintPageCount = "4";
        private const string Extra2PrintPageCount = "5";
        private const string MFPPrintPageCount = "6";
        private const string ScannedPagesCount = "7";
        private const string ScannedADFPagesCount = "8";
        private const string FaxPageCount = "9";
        private const string FaxReceivedPageCount = "10";
        private const string A4ToPrintPageCount = "11";
        private const string A4ToColorPrintPageCount = "12";
        private const string A4ToMonoPrintPageCount = "13";

        /// <summary>
        /// Data keys of the per-cartridge toner columns, five for each of six colours;
        /// GetCustomizeItems never offers these, and the aggregate save keeps them out of the
        /// ordinary hide step.
        /// </summary>
        readonly string[] TonerNumT = new[] 
                {   "TONERCYAN1","TONERCYAN2","TONERCYAN3","TONERCYAN4","TONERCYAN5"
                ,"TONERMAGENTA1","TONERMAGENTA2","TONERMAGENTA3","TONERMAGENTA4","TONERMAGENTA5"
                ,"TONERYELLOW1","TONERYELLOW2","TONERYELLOW3","TONERYELLOW4","TONERYELLOW5"
                ,"TONERBLACK1","TONERBLACK2","TONERBLACK3","TONERBLACK4","TONERBLACK5"
                ,"TONERWHITE1","TONERWHITE2","TONERWHITE3","TONERWHITE4","TONERWHITE5"
                ,"TONERCLEAR1","TONERCLEAR2","TONERCLEAR3","TONERCLEAR4","TONERCLEAR5"};

        /// <summary>
        /// Data keys of the aggregate toner columns; appending "1" to "5" to one of these gives the
        /// keys of its cartridge columns.
        /// </summary>
        readonly string[] TonerNum = new[] 
                {"TONERCYAN","TONERMAGENTA","TONERYELLOW","TONERBLACK","TONERWHITE","TONERCLEAR"};

        string[,] TonerNumShow = { { "TONERCYAN", "0" }, { "TONERMAGENTA", "0" }, { "TONERYELLOW", "0" }, { "TONERBLACK", "0" }, { "TONERWHITE", "0" }, { "TONERCLEAR", "0" } };
        #region ICustomizeService Members

        /// <summary>
        /// Working list shared by the methods in this class: each public method reassigns it from
        /// the loaded XML before HiddenAll or SaveViewColumns touch it.
        /// </summary>
        List<ColumnView> columnList = new List<ColumnView>();

        /// <summary>
        /// Returns two lists under the keys "ShowItems" and "UnShowItems", each holding pairs of
        /// column name and localized label, in the columns' Order sequence.
        /// </summary>
        public Dictionary<string, List<KeyValuePair<string, string>>> GetCustomizeItems(int userId, string customizeType, bool defaultFlag)
        {
            //Language
            GuiLanguagePackage guiLanguagePackage = new GuiLanguagePackage(SystemSetting.GetSystemSetting("language") == null ? "GUI.Lang.EN" : SystemSetting.GetSystemSetting("language").ToString());

            List<KeyValuePair<string, string>> listshowitem = new List<KeyValuePair<string, string>>();
            List<KeyValuePair<string, string>> listunshowitem = new List<KeyValuePair<string, string>>();

            // defaultFlag true forces the default layout file even when the user has a saved
            // layout.
            XmlDocument doc = GetDoc(userId, customizeType, defaultFlag);
            List<ColumnView> vcolumnList = GetViewColumns(doc);

            columnList = vcolumnList;

            // Columns whose Data is in this list, only PrinterId here, are never offered for
            // customizing.
            List<string> defaultlist = new List<string>();
            defaultlist.Add("PrinterId");

            foreach (ColumnView column in vcolumnList)
            {
                // The exact type is compared, so only IconColumnView itself is skipped, together
                // with any column that has no name.
                if (column.GetType() != typeof(IconColumnView) && !string.IsNullOrEmpty(column.Name))
                {
                    if (!defaultlist.Contains(column.Data))
                    {
                        bool Agg_Show = true;//以聚合消耗を表示

                        // A visible column goes to ShowItems and a hidden one to UnShowItems, but
                        // in both branches per-cartridge toner columns are left out, because their
                        // display follows their aggregate column.
                        if (column.Visible)
                        {
                            for (int i = 0; i < TonerNumT.Length; i++)
                            {
                                if (column.Data == TonerNumT[i])
                                {
                                    Agg_Show = false;
                                }
                            }
                            if (Agg_Show)
                            {
                                KeyValuePair<string, string> pair = new KeyValuePair<string, string>(column.Name, guiLanguagePackage.GetValue(column.Name));
                                listshowitem.Add(pair);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < TonerNumT.Length; i++)
                            {
                                if (column.Data == TonerNumT[i])
                                {
                                    Agg_Show = false;
                                }
                            }
                            if (Agg_Show)
                            {
                                KeyValuePair<string, string> pair = new KeyValuePair<string, string>(column.Name, guiLanguagePackage.GetValue(column.Name));
                                listunshowitem.Add(pair);
                            }
                        }
                    }
                }
            }

            // Both keys are always present, with empty lists when no column qualifies.
            Dictionary<string, List<KeyValuePair<string, string>>> reslist = new Dictionary<string, List<KeyValuePair<string, string>>>();
            reslist.Add("ShowItems", listshowitem);
            reslist.Add("UnShowItems", listunshowitem);

            return reslist;
        }


        /// <summary>
        /// Makes the columns named in the comma-separated keys visible in the given sequence, hides
        /// the other customizable columns and saves the whole list back to the user setting.
        /// </summary>
        public void SaveCustomizeItems(int userId, string keys, string customizeType, bool flag)
        {
            XmlDocument doc = GetDoc(userId, customizeType, flag);
            List<ColumnView> vcolumnList = GetViewColumns(doc);

            columnList = vcolumnList;

            // A null keys value leaves the list empty; a trailing comma, as in "Name,IP,", gives
            // an empty entry that the filter below drops.
            string[] vkeylist = new string[0];
            if (keys != null && keys.Contains(","))
            {
                vkeylist = keys.Split(',');
            }

            List<string> keylist = vkeylist.Where(s => !string.IsNullOrEmpty(s)).ToList();

            for (int i = 0; i < columnList.Count; i++)
            {
                // Icon columns keep their Order and Visible values and are saved unchanged.
                if (columnList[i].GetType() != typeof(IconColumnView))
                {
                    bool isShow = false;
                    for (int j = 0; j < keylist.Count; j++)
                    {
                        string key = keylist[j];
                        if (key.Equals(columnList[i].Name))
                        {
                            // Order follows the position in keys plus 3; for "Name,IP," Name gets
                            // 3 and IP gets 4. If a name appears twice, the later position wins,
                            // and keys that match no column are ignored.
                            columnList[i].Order = j + 3;
                            columnList[i].Visible = true;
                            isShow = true;
                        }
                    }
                    if (!isShow)
                    {
                        // Columns with Order 0 to 2 are left as they are when not selected, so
                        // those leading columns keep their visibility; other unselected columns
                        // also keep their old Order.
                        if (columnList[i].Order > 2)
                        {
                            columnList[i].Visible = false;
                        }
                    }
                }
            }
            // All columns, icon columns included, are written back under customizeType.
            SaveViewColumns(userId, columnList, customizeType);
        }

        /// <summary>
        /// Like SaveCustomizeItems, but selecting an aggregate toner column also shows its
        /// per-cartridge columns right after it, and deselecting one hides them.
        /// </summary>
        public void SaveAggCustomizeItems(int userId, string keys, string customizeType, bool flag)
        {
            XmlDocument doc = GetDoc(userId, customizeType, flag);
            List<ColumnView> vcolumnList = GetViewColumns(doc);

            columnList = vcolumnList;

            string[] vkeylist = new string[0];
            if (keys != null && keys.Contains(","))
            {
                vkeylist = keys.Split(',');
            }

            List<string> keylist = vkeylist.Where(s => !string.IsNullOrEmpty(s)).ToList();

            // Running Order counter, starting at 3 like SaveCustomizeItems, but advanced per
            // assigned column, so selected columns are numbered in the current column order rather
            // than in key order.
            int T = 3;


            for (int i = 0; i < columnList.Count; i++)
            {
                if (columnList[i].GetType() != typeof(IconColumnView))
                {
                    bool isShow = false;
                    for (int j = 0; j < keylist.Count; j++)
                    {
                        string key = keylist[j];
                        if (key.Equals(columnList[i].Name))
                        {
                            columnList[i].Order = T;
                            T++;
                            columnList[i].Visible = true;
                            isShow = true;

                            // Example: with a selected plain column at Order 3 and TONERCYAN
                            // selected next, TONERCYAN gets 4 and TONERCYAN1 to TONERCYAN5, if all
                            // exist, get 5 to 9 in their list order.
                            for (int m = 0; m < TonerNum.Length; m++)
                            {
                                if (columnList[i].Data == TonerNum[m])
                                {
                                    for (int n = 0; n < columnList.Count; n++)
                                    {
                                        // The inner scan covers the whole list, so a cartridge
                                        // column's position in the list does not matter; several
                                        // cartridge columns with the same Data would each take a
                                        // new Order.
                                        if (columnList[n].Data == TonerNum[m] + "1")
                                        {
                                            columnList[n].Order = T;
                                            T++;
                                            columnList[n].Visible = true;
                                        }
                                        if (columnList[n].Data == TonerNum[m] + "2")
                                        {
                                            columnList[n].Order = T;
                                            T++;
                                            columnList[n].Visible = true;
                                        }
                                        if (columnList[n].Data == TonerNum[m] + "3")
                                        {
                                            columnList[n].Order = T;
                                            T++;
                                            columnList[n].Visible = true;
                                        }
                                        if (columnList[n].Data == TonerNum[m] + "4")
                                        {
                                            columnList[n].Order = T;
                                            T++;
                                            columnList[n].Visible = true;
                                        }
                                        if (columnList[n].Data == TonerNum[m] + "5")
                                        {
                                            columnList[n].Order = T;
                                            T++;
                                            columnList[n].Visible = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // An unselected column that is an aggregate toner column hides all five of its
                    // cartridge columns.
                    if (!isShow)
                    {
                        for (int m = 0; m < TonerNum.Length; m++)
                        {
                            if (columnList[i].Data == TonerNum[m])
                            {
                                for (int n = 0; n < columnList.Count; n++)
                                {
                                    if (columnList[n].Data == TonerNum[m] + "1")
                                    {
                                        columnList[n].Visible = false;
                                    }
                                    if (columnList[n].Data == TonerNum[m] + "2")
                                    {
                                        columnList[n].Visible = false;
                                    }
                                    if (columnList[n].Data == TonerNum[m] + "3")
                                    {
                                        columnList[n].Visible = false;
                                    }
                                    if (columnList[n].Data == TonerNum[m] + "4")
                                    {
                                        columnList[n].Visible = false;
                                    }
                                    if (columnList[n].Data == TonerNum[m] + "5")
                                    {
                                        columnList[n].Visible = false;
                                    }
                                }
                            }
                        }

                        // Per-cartridge columns are not in keys, so this keeps the unselected
                        // branch from hiding them; their visibility is decided only through their
                        // aggregate column.
                        bool Agg_Hide = true;
                        for (int m = 0; m < TonerNumT.Length; m++)
                        {
                            if (columnList[i].Data == TonerNumT[m])
                            {
                                Agg_Hide = false;
                            }
                        }

                        // As in SaveCustomizeItems, columns at Order 0 to 2 are never hidden here.
                        if (columnList[i].Order > 2)
                        {
                            if (Agg_Hide)
                            {
                                columnList[i].Visible = false;
                            }
                        }
                    }
                }
            }
            // The full list is saved, including the Order values just assigned and the cartridge
            // visibility changes.
            SaveViewColumns(userId, columnList, customizeType);
        }
        #endregion

        /// <summary>
        /// The first attribute of each column node picks the view class: "IconColumn" gives
        /// IconColumnView, "RegexColumn" gives RegexColumn, and "StringColumn", any other value or
        /// no attributes give StringColumn.
        /// </summary>
        private List<ColumnView> GetViewColumns(XmlDocument doc)
        {
            XmlNodeList nodeList = doc.SelectNodes(@"/aggregate/columns/column");

            List<ColumnView> list = new List<ColumnView>();
            foreach (XmlNode node in nodeList)
            {
                ColumnView col = null;
                if (node.Attributes == null || node.Attributes.Count == 0)
                {
                    col = new StringColumn(node);
                }
                else
                {
                    // The attribute is taken by position, not by name, so the type marker must be
                    // the first attribute of the node.
                    if (node.Attributes[0].Value == "IconColumn")
                    {
                        col = new IconColumnView(node);
                    }
                    else if (node.Attributes[0].Value == "StringColumn")
                    {
                        col = new StringColumn(node);
                    }
                    else if (node.Attributes[0].Value == "RegexColumn")
                    {
                        col = new RegexColumn(node);
                    }
                    else
                    {
                        col = new StringColumn(node);
                    }
                }
                list.Add(col);
            }

            List<ColumnView> columnList = new List<ColumnView>();
            // LINQ OrderBy is stable, so columns with equal Order keep their document sequence.
            columnList = list.OrderBy(p => p.Order).ToList();

            return columnList;
        }

        /// <summary>
        /// Produces the same aggregate/columns/column shape that GetViewColumns reads, so a saved
        /// layout can be loaded again by GetDoc.
        /// </summary>
        private void SaveViewColumns(int userID, List<ColumnView> list, string colName)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?><aggregate><columns>";

            for (int i = 0; i < list.Count; i++)
            {
                ColumnView column = list[i];
                // Each column serializes itself; the output is the columns' ToXML results joined
                // in list order, with nothing escaped or checked here.
                xml += column.ToXML();
            }

            xml += "</columns></aggregate>";
            // Stored as a user setting under colName, which is the key that GetDoc later reads
            // with GetUserSetting.
            SystemSetting.SetUserSettingNoSync(userID, colName, xml);
        }

        /// <summary>
        /// Returns the user's saved layout for customizeType unless it is empty or defaultFlag is
        /// true; otherwise it loads the default file named in FileMapping.xml under the
        /// Gaia.AbsPath directory.
        /// </summary>
        private XmlDocument GetDoc(int userId, string customizeType, bool defaultFlag)
        {
            XmlDocument doc = new XmlDocument();

            string xml = SystemSetting.GetUserSetting(userId, customizeType) as string;
            if (!string.IsNullOrEmpty(xml) && !defaultFlag)
            {
                doc.LoadXml(xml);
            }
            else
            {
                // The default file path is the formater value from GetFilePath, taken relative to
                // Gaia.AbsPath.
                string dir = SystemSetting.GetSystemSetting("Gaia.AbsPath").ToString();
                string path = Path.Combine(dir, GetFilePath(customizeType));
                if (string.IsNullOrEmpty(path))
                {
                    throw new GaiaException("The file is null", GaiaError.F_READ_ERROR, GaiaLevel.ERROR);
                }
                // A missing default file is reported as a GaiaException with F_READ_ERROR rather
                // than left to XmlDocument.Load.
                if (!File.Exists(path))
                {
                    throw new GaiaException("The file does not exist", GaiaError.F_READ_ERROR, GaiaLevel.ERROR);
                }
                doc.Load(path);
            }

            return doc;
        }

        /// <summary>
        /// Builds a LanguagePackage from the user's own language setting rather than the system
        /// one.
        /// </summary>
        private LanguagePackage InitLanguage(int userId)
        {
            string lang = SystemSetting.GetUserSetting(userId, "language") as string;
            return new LanguagePackage(lang);
        }

        /// <summary>
        /// Looks up the default layout file for an ID in xml\Aggregate\FileMapping.xml and returns
        /// the formater attribute of the first matching file element, or null when none matches.
        /// </summary>
        private string GetFilePath(string reportid)
        {
            // An empty ID is rejected before the mapping file is read.
            if (string.IsNullOrEmpty(reportid))
            {
                throw new GaiaException("The ID of report is null", GaiaError.F_READ_ERROR, GaiaLevel.ERROR);
            }
            string dir = SystemSetting.GetSystemSetting("Gaia.AbsPath").ToString();
            string path = Path.Combine(dir, "xml\\Aggregate\\FileMapping.xml");
            if (string.IsNullOrEmpty(path))
            {
                throw new GaiaException("The path of file is null", GaiaError.D_SYSTEM_ERROR, GaiaLevel.ERROR);
            }
            else
            {
                if (!File.Exists(path))
                {
                    throw new GaiaException("The path of file is not exist", GaiaError.D_SYSTEM_ERROR, GaiaLevel.ERROR);
                }
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(path);

            // "//file" matches file elements at any depth of the mapping document.
            XmlNodeList nodes = doc.SelectNodes("//file");
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    if (node.Attributes != null && node.Attributes["id"] != null)
                    {
                        // IDs are compared after ToUpper on both sides, so "printerlist" and
                        // "PRINTERLIST" match the same entry.
                        if (node.Attributes["id"].Value.ToUpper() == reportid.ToUpper())
                        {
                            return node.Attributes["formater"].Value;
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// カスタイズ設定をXMLに保存  Save customize setting to XML
        /// </summary>
        /// <param name="userID">ユーザーID  User ID</param>
        /// <param name="xmlID">ファイルに対応するKey  Key corresponding to the file</param>
        /// <param name="model">各項目に対する設定  Setting of item</param>
        /// <param name="flag">既定の設定を使うかどうか  Whether to load the default setting</param>
        public void SaveCustomizeXML(int userID, string xmlID, PrinterInfoModel model, bool flag)
        {
            // The view type decides which columns are shown and is also the settings key the
            // result is saved under.
            string type = model.ViewType;
            XmlDocument doc = GetDoc(userID, xmlID, flag);
            columnList = GetViewColumns(doc);
            // Every column starts hidden, so only the columns picked below end up visible; Order
            // values are not changed.
            HiddenAll();

            // "pagecount" selects the application volume view; the switch below leaves every
            // column hidden for each code.
            if ("pagecount".Equals(type))//アプリケーションボリューム
            {
                switch (model.PageCountType)
                {
                    case PrintPageCount:
                        break;
                    case ColorPrintPageCount:
                        break;
                    case MonoPrintPageCount:
                        break;
                    case Extra1PrintPageCount:
                        break;
                    case Extra2PrintPageCount:
                        break;
                    case MFPPrintPageCount:
                        //MFP
                        break;
                    case ScannedPagesCount:
                        //スキャンページ
                        break;
                    case ScannedADFPagesCount:
                        break;
                    case FaxPageCount:
                        break;
                    case FaxReceivedPageCount:
                        break;
                    case A4ToPrintPageCount:
                        break;
                    case A4ToColorPrintPageCount:
                        break;
                    case A4ToMonoPrintPageCount:
                        break;
                }
            }
            else if ("consumables".Equals(type))//消耗品
            {
                // Consumable types whose checkbox was sent as "on", in fixed order.
                List<string> typeList = new List<string>();
                if (CheckSelected(model.Toner))
                {
                    typeList.Add("Toner");
                }
                if (CheckSelected(model.Drum))
                {
                    typeList.Add("Drum");
                }
                if (CheckSelected(model.Belt))
                {
                    typeList.Add("Belt");
                }
                if (CheckSelected(model.Fuser))
                {
                    typeList.Add("Fuser");
                }
                if (CheckSelected(model.OldToner))
                {
                    typeList.Add("OldToner");
                }


                // Value kinds to show for each selected consumable type.
                List<string> valueList = new List<string>();
                if (CheckSelected(model.Remain))
                {
                    valueList.Add("Remain");
                }
                if (CheckSelected(model.Usage))
                {
                    valueList.Add("Usage");
                }
                if (CheckSelected(model.PresentValue))
                {
                    valueList.Add("PresentValue");
                }
                if (CheckSelected(model.MaxValue))
                {
                    valueList.Add("MaxValue");
                }
                if (CheckSelected(model.StartDate))
                {
                    valueList.Add("StartDate");
                }
                if (CheckSelected(model.StartValue))
                {
                    valueList.Add("StartValue");
                }
                if (CheckSelected(model.PredictionChangeDay))
                {
                    valueList.Add("PredictionChangeDay");
                }
                if (CheckSelected(model.PredictionRemainDay))
                {
                    valueList.Add("PredictionRemainDay");
                }
                // Column names are formed as type plus value kind, for example "Toner" and
                // "Remain" give "TonerRemain"; only columns whose Name equals that text exactly
                // are shown.
                foreach (string t in typeList)
                {
                    foreach (string v in valueList)
                    {
                        string str = t + v;
                        foreach (ColumnView column in columnList)
                        {
                            if (column.Name.Equals(str))
                            {
                                column.Visible = true;
                            }
                        }
                    }
                }
            }
            // Saved under the view type, such as "consumables", not under xmlID.
            SaveViewColumns(userID, columnList, type);
        }

        /// <summary>
        /// キーがあるかどうか確認　Exist key or not
        /// </summary>
        /// <param name="val">キー  Key</param>
        /// <returns>
        /// true：ある
        /// false：ない
        /// </returns>
        private bool CheckSelected(string val)
        {
            // Returns true only for the exact, case-sensitive value "on", which a checked HTML
            // checkbox without its own value sends; null, empty or anything else counts as not
            // selected.
            if (string.IsNullOrEmpty(val))
            {
                return false;
            }
            if (!val.Equals("on"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 設定を初期化する　Init the setting
        /// </summary>
        private void HiddenAll()
        {
            // Works on the columnList field, so that field must already hold the loaded columns.
            foreach (ColumnView column in columnList)
            {
                column.Visible = false;
            }
        }

        /// <summary>
        /// Always throws NotSupportedException; this service has no database-based customizing.
        /// </summary>
        public Dictionary<string, List<KeyValuePair<string, string>>> GetDBCustomizeItems(string id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Disposes the base service and then the imported settings service, if composition set it.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();

            if (SystemSetting != null)
            {
                SystemSetting.Dispose();
            }
        }
    }
}
