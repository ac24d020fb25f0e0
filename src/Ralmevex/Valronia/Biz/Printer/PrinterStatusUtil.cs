/*
 * Loads localized printer status catalogs and supply names from per-language XML files under the
 * configured absolute path, and keeps an alert log table for saving, searching and deleting
 * printer alerts. A single lazily built instance reads every language at construction, and the
 * language chosen through SetLanguage picks which of the nine lists each lookup reads, with
 * English as the fallback. Each status entry's codes can contain star wildcards that are expanded
 * against the tray and paper lists of the same XML file. The log methods share the static table
 * path set during construction, and search results are filtered by a data-store condition first
 * and then by category and description in memory.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.DatabaseAccess;
using System.Linq;
using System.Data;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// Singleton; obtain it only through GetInstance, because the private constructor does all file
    /// loading and sets the table path the log methods depend on.
    /// </summary>
    public class PrinterStatusUtil
    {
        /// <summary>
        /// Table name passed to both CreateLogTable and CreateUserTableFormat, so the created table
        /// and later reads and writes refer to the same table.
        /// </summary>
        private const string TABLE_NAME = "AlertLog";

        /// <summary>
        /// Volatile so the unlocked null check in GetInstance sees a fully published instance.
        /// </summary>
        private static volatile PrinterStatusUtil instance;
        /// <summary>
        /// Full path of the alert log XML file, assigned by InitAlertLogTable; SaveLog, SearchLog
        /// and DeleteLog pass it to CreateUserTableFormat.
        /// </summary>
        private static string tablePath;

        /// <summary>
        /// Status catalogs per language, each built by InitCatLogList from the matching
        /// PrinterStatus XML file.
        /// </summary>
        private List<StatusCatLog> catLogListEn;
        private List<StatusCatLog> catLogListJp;
        private List<StatusCatLog> catLogListFr;
        private List<StatusCatLog> catLogListDe;
        private List<StatusCatLog> catLogListEs;
        private List<StatusCatLog> catLogListIt;
        private List<StatusCatLog> catLogListPt_BR;
        private List<StatusCatLog> catLogListPl;
        private List<StatusCatLog> catLogListKo;

        /// <summary>
        /// Supply lists per language, each loaded by InitSupplyAll from the matching PrinterSupplys
        /// XML file.
        /// </summary>
        private List<Supply> supplyListEn;
        private List<Supply> supplyListJp;
        private List<Supply> supplyListFr;
        private List<Supply> supplyListDe;
        private List<Supply> supplyListEs;
        private List<Supply> supplyListIt;
        private List<Supply> supplyListPt_BR;
        private List<Supply> supplyListPl;
        private List<Supply> supplyListKo;

        /// <summary>
        /// Language key such as "GUI.Lang.JP"; until SetLanguage is called it is null, and every
        /// lookup then takes its default branch and reads the English list.
        /// </summary>
        private string language;

        /// <summary>
        /// Returns every catalog entry that has at least one PJL entry whose expanded code equals
        /// code exactly, so one code can yield several entries; the result is a new list and is
        /// empty when nothing matches.
        /// </summary>
        public List<StatusCatLog> GetCatLogListByCode(string code)
        {
            switch (language)
            {
                case "GUI.Lang.JP":
                    return catLogListJp.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                case "GUI.Lang.EN":
                    return catLogListEn.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                case "GUI.Lang.DE":
                    return catLogListDe.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                case "GUI.Lang.FR":
                    return catLogListFr.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                case "GUI.Lang.IT":
                    return catLogListIt.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                case "GUI.Lang.ES":
                    return catLogListEs.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                case "GUI.Lang.PT_BR":
                    return catLogListPt_BR.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                case "GUI.Lang.PL":
                    return catLogListPl.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                case "GUI.Lang.KO":
                    return catLogListKo.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
                default:
                    return catLogListEn.Where(catlog => catlog.PJLList.Any(pjl => pjl.Code == code)).ToList();
            }
        }

        /// <summary>
        /// Reads the "Gaia.AbsPath" system setting and loads all data at once, so a missing or
        /// malformed XML file for any language makes construction, and so GetInstance, throw.
        /// </summary>
        private PrinterStatusUtil()
        {
            String absolutePath =
                SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");

            catLogListEn = new List<StatusCatLog>();
            catLogListJp = new List<StatusCatLog>();
            catLogListFr = new List<StatusCatLog>();
            catLogListDe = new List<StatusCatLog>();
            catLogListEs = new List<StatusCatLog>();
            catLogListIt = new List<StatusCatLog>();
            catLogListPt_BR = new List<StatusCatLog>();
            catLogListPl = new List<StatusCatLog>();
            catLogListKo = new List<StatusCatLog>();
            // InitStatus replaces each empty catalog list created above with one built from the
            // XML files.
            InitStatus(absolutePath);

            String tablePath = Path.Combine(absolutePath, "xml\\Printer\\Status\\Table");
            // Clears and recreates the alert log table before the supply lists load.
            InitAlertLogTable(tablePath);

            // The short codes here are the ones InitSupplyAll switches on; "pt_br" is mapped there
            // to the file named with "pt_BR".
            supplyListEn = InitSupplyAll(absolutePath, "en"); 
            supplyListJp = InitSupplyAll(absolutePath, "jp");
            supplyListDe = InitSupplyAll(absolutePath, "de"); 
            supplyListFr = InitSupplyAll(absolutePath, "fr");
            supplyListEs = InitSupplyAll(absolutePath, "es"); 
            supplyListIt = InitSupplyAll(absolutePath, "it");
            supplyListPt_BR = InitSupplyAll(absolutePath, "pt_br");
            supplyListPl = InitSupplyAll(absolutePath, "pl");
            supplyListKo = InitSupplyAll(absolutePath, "ko");
        }

        /// <summary>
        /// Only stores the key; it must match one of the "GUI.Lang.*" case labels exactly,
        /// otherwise English is used.
        /// </summary>
        public void SetLanguage(string lan)
        {
            language = lan;
        }

        /// <summary>
        /// Prepares the alert log table directory, removes any file already in it, asks the
        /// database accesser to create a log table with Text, Code and Count columns keyed by
        /// printer id, and records the resulting file path.
        /// </summary>
        private static void InitAlertLogTable(String path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // Deleting every existing file means each construction of the singleton starts the
            // alert log from an empty directory.
            foreach (var file in Directory.GetFiles(path).Select(file => new FileInfo(file)))
            {
                // The read-only flag is cleared first because FileInfo.Delete fails on a read-only
                // file.
                file.Attributes &= ~FileAttributes.ReadOnly;
                file.Delete();
            }

            // All three user columns are stored as VarChar, so Count is kept as text even though
            // it holds a page count.
            var metaInfo = new Dictionary<string, PrinterMetaType>
            {
                { "Text", PrinterMetaType.VarChar},
                { "Code", PrinterMetaType.VarChar},
                { "Count", PrinterMetaType.VarChar},
            };
            PrinterDataBaseAccesser.GetInstance().CreateLogTable(TABLE_NAME, metaInfo, path,
                PrinterMetaFixedColumn.PrinterId.ToString(),
                false);
            // Stored in the static field rather than returned, so every log method depends on this
            // having run.
            tablePath = Path.Combine(path, "AlertLog_S.xml");
        }


        /// <summary>
        /// 初期化
        /// </summary>
        public void InitStatus(String path)
        {
            // Each of the nine language blocks follows the same order: load the file with external
            // resolution disabled, read trays and papers, then build the catalog, since the
            // catalog's wildcard expansion needs both lists from the same file.
            XmlDocument docEn = new XmlDocument();
            docEn.XmlResolver = null;
            docEn.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_en.xml"));

            List<StatusTray> trayListEn = InitTrayList(docEn);

            List<StatusPaper> paperListEn = InitPaperList(docEn);

            catLogListEn = InitCatLogList(docEn, trayListEn, paperListEn);

            XmlDocument docJp = new XmlDocument();
            docJp.XmlResolver = null;
            docJp.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_jp.xml"));

            List<StatusTray> trayListJp = InitTrayList(docJp);

            List<StatusPaper> paperListJp = InitPaperList(docJp);

            catLogListJp = InitCatLogList(docJp, trayListJp, paperListJp);
            
            XmlDocument docFr = new XmlDocument();
            docFr.XmlResolver = null;
            docFr.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_fr.xml"));
            
            List<StatusTray> trayListFr = InitTrayList(docFr);
            
            List<StatusPaper> paperListFr = InitPaperList(docFr);

            catLogListFr = InitCatLogList(docFr, trayListFr, paperListFr);
            
            XmlDocument docDe = new XmlDocument();
            docDe.XmlResolver = null;
            docDe.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_de.xml"));

            List<StatusTray> trayListDe = InitTrayList(docDe);

            List<StatusPaper> paperListDe = InitPaperList(docDe);

            catLogListDe = InitCatLogList(docDe, trayListDe, paperListDe);

            XmlDocument docEs = new XmlDocument();
            docEs.XmlResolver = null;
            docEs.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_es.xml"));

            List<StatusTray> trayListEs = InitTrayList(docEs);

            List<StatusPaper> paperListEs = InitPaperList(docEs);

            catLogListEs = InitCatLogList(docEs, trayListEs, paperListEs);
            
            XmlDocument docIt = new XmlDocument();
            docIt.XmlResolver = null;
            docIt.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_it.xml"));
            
            List<StatusTray> trayListIt = InitTrayList(docIt);
            
            List<StatusPaper> paperListIt = InitPaperList(docIt);
            
            catLogListIt = InitCatLogList(docIt, trayListIt, paperListIt);

            XmlDocument doc_pt_BR = new XmlDocument();
            doc_pt_BR.XmlResolver = null;
            doc_pt_BR.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_pt_BR.xml"));

            List<StatusTray> trayList_pt_BR = InitTrayList(doc_pt_BR);

            List<StatusPaper> paperList_pt_BR = InitPaperList(doc_pt_BR);

            catLogListPt_BR = InitCatLogList(doc_pt_BR, trayList_pt_BR, paperList_pt_BR);

            XmlDocument docPl = new XmlDocument();
            docPl.XmlResolver = null;
            docPl.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_pl.xml"));

            List<StatusTray> trayListPl = InitTrayList(docPl);

            List<StatusPaper> paperListPl = InitPaperList(docPl);

            catLogListPl = InitCatLogList(docPl, trayListPl, paperListPl);

            XmlDocument docKo = new XmlDocument();
            docKo.XmlResolver = null;
            docKo.Load(Path.Combine(path, "xml\\Printer\\Status\\PrinterStatus_ko.xml"));

            List<StatusTray> trayListKo = InitTrayList(docKo);

            List<StatusPaper> paperListKo = InitPaperList(docKo);

            catLogListKo = InitCatLogList(docKo, trayListKo, paperListKo);
        }

        /// <summary>
        /// Reads every Tray element under /PrinterStatus/TrayList into StatusTray objects; each
        /// element must carry Code, Sel and Text attributes, because a missing one makes the
        /// indexer return null and reading Value throws.
        /// </summary>
        private static List<StatusTray> InitTrayList(XmlDocument doc)
        {
            List<StatusTray> trayList = new List<StatusTray>();
            XmlNodeList trayNodeList = doc.SelectNodes("/PrinterStatus/TrayList/Tray");

            // SelectNodes on a document normally yields an empty list rather than null, so this
            // guard mostly leaves the loop to do nothing.
            if (trayNodeList == null)
            {
                return trayList;
            }

            foreach (XmlNode trayNode in trayNodeList)
            {
                StatusTray temp = new StatusTray();

                if (trayNode.Attributes != null)
                {
                    temp.Code = trayNode.Attributes["Code"].Value;
                }
                if (trayNode.Attributes != null)
                {
                    temp.Sel = trayNode.Attributes["Sel"].Value;
                }
                if (trayNode.Attributes != null)
                {
                    temp.Text = trayNode.Attributes["Text"].Value;
                }
                trayList.Add(temp);
            }
            return trayList;
        }

        /// <summary>
        /// Same pattern as InitTrayList for Paper elements under /PrinterStatus/PaperList, again
        /// requiring Code, Sel and Text on each element.
        /// </summary>
        private static List<StatusPaper> InitPaperList(XmlDocument doc)
        {
            List<StatusPaper> paperList = new List<StatusPaper>();

            XmlNodeList paperNodeList = doc.SelectNodes("/PrinterStatus/PaperList/Paper");

            if (paperNodeList == null)
            {
                return paperList;
            }

            foreach (XmlNode paperNode in paperNodeList)
            {
                StatusPaper temp = new StatusPaper();

                if (paperNode.Attributes != null)
                {
                    temp.Code = paperNode.Attributes["Code"].Value;
                }
                if (paperNode.Attributes != null)
                {
                    temp.Sel = paperNode.Attributes["Sel"].Value;
                }
                if (paperNode.Attributes != null)
                {
                    temp.Text = paperNode.Attributes["Text"].Value;
                }
                paperList.Add(temp);
            }
            return paperList;
        }

        /// <summary>
        /// Builds one StatusCatLog per CatLog element, expanding each wildcard PJL code into
        /// concrete codes using the tray and paper lists passed in.
        /// </summary>
        private static List<StatusCatLog> InitCatLogList(XmlDocument doc, List<StatusTray> trayList,
            List<StatusPaper> paperList)
        {
            List<StatusCatLog> catlogList = new List<StatusCatLog>();
            XmlNodeList catlogNodeList = doc.SelectNodes("/PrinterStatus/CatLog");

            if (catlogNodeList == null)
            {
                return catlogList;
            }

            foreach (XmlNode catlogNode in catlogNodeList)
            {
                StatusCatLog temp = new StatusCatLog();

                if (catlogNode.Attributes != null)
                {
                    // Name drops every space so it can be compared with space-free keys in Exists,
                    // GetCatLogByName and ParserCatlog; for example "Paper Jam" becomes
                    // "PaperJam", while Text keeps "Paper Jam" for display.
                    temp.Name = Regex.Replace(
                        catlogNode.Attributes["Name"].Value,
                        "[ ]+",
                        string.Empty);
                    temp.Text =
                        catlogNode.Attributes["Name"].Value;
                    temp.PJLList = new List<StatusPJL>();
                }

                var pjlNodeList = catlogNode.SelectNodes("PJL");

                if (pjlNodeList != null)
                {
                    foreach (XmlNode pjlNode in pjlNodeList)
                    {
                        if (pjlNode.Attributes != null)
                        {
                            // Code, Level and Text must all be present on each PJL element,
                            // otherwise reading Value throws.
                            string pjlCode = pjlNode.Attributes["Code"].Value;
                            string pjlLevel = pjlNode.Attributes["Level"].Value;
                            string pjlText = pjlNode.Attributes["Text"].Value;

                            // Checks go from three stars to one, because a code with "***" also
                            // contains "**" and "*" and would otherwise be expanded by the wrong
                            // rule.
                            if (pjlCode.Contains("***"))
                            {
                                foreach (var pjl in
                                    from tray in trayList
                                    from paper in paperList
                                    select
                                        new StatusPJL()
                                        {
                                            // Cross product of trays and papers: all runs of three
                                            // stars are removed and the tray code then the paper
                                            // code are appended at the end, whatever the stars'
                                            // position. With code "41***", tray codes "1" and "2"
                                            // and paper codes "05" and "06", this yields "41105",
                                            // "41106", "41205" and "41206".
                                            Code = Regex.Replace(pjlCode, "[*]{3}", string.Empty)
                                                   + tray.Code
                                                   + paper.Code,
                                            Level = pjlLevel,
                                            Text = Regex.Replace(
                                                Regex.Replace(pjlText, "%1", tray.Text),
                                                "%2",
                                                paper.Text)
                                        })
                                {
                                    temp.PJLList.Add(pjl);
                                }
                                // Skips the one-star and plain cases once the code has been
                                // expanded.
                                continue;
                            }
                            if (pjlCode.Contains("**"))
                            {
                                foreach (var pjl in
                                    from paper in paperList
                                    select
                                        new StatusPJL()
                                        {
                                            // Paper-only expansion: pairs of stars are removed and
                                            // the paper code is appended, and only %2 in the text
                                            // is replaced, with the paper text; for example "50**"
                                            // with paper "05" gives "5005".
                                            Code = Regex.Replace(pjlCode, "[*]{2}", string.Empty)
                                                   + paper.Code,
                                            Level = pjlLevel,
                                            Text =
                                                Regex.Replace(pjlText, "%2", paper.Text)
                                        })
                                {
                                    temp.PJLList.Add(pjl);
                                }
                                continue;
                            }
                            if (pjlCode.Contains("*"))
                            {
                                foreach (var pjl in
                                    from tray in trayList
                                    select
                                        new StatusPJL()
                                        {
                                            // Tray-only expansion: every star is removed and the
                                            // tray code is appended, and %1 is replaced with the
                                            // tray text; for example "60*" with tray "2" gives
                                            // "602".
                                            Code = Regex.Replace(pjlCode, "[*]", string.Empty)
                                                   + tray.Code,
                                            Level = pjlLevel,
                                            Text = Regex.Replace(pjlText, "%1", tray.Text)
                                        })
                                {
                                    temp.PJLList.Add(pjl);
                                }
                                continue;
                            }
                            // A code without stars is kept as written, with its text unchanged.
                            var statusPjl = new StatusPJL()
                            {
                                Code = pjlCode,
                                Level = pjlLevel,
                                Text = pjlText
                            };
                            temp.PJLList.Add(statusPjl);
                        }
                    }
                    // The entry is added even when it has no PJL children.
                    catlogList.Add(temp);
                }
            }
            return catlogList;
        }
        
        /// <summary>
        /// Loads the Sel and Text attributes of every Supply element from the PrinterSupplys file
        /// for the given short language code; an unknown code falls back to the English file.
        /// </summary>
        private static List<Supply> InitSupplyAll(string path, string lan)
        {
            // The SupplyAll object only holds the list being filled; only the list is returned.
            SupplyAll temp = new SupplyAll();
            temp.SupplyList = new List<Supply>();

            string supplyPath;
            switch (lan)
            {
                case "jp":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_jp.xml");
                    break;
                case "en":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_en.xml");
                    break;
                case "de":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_de.xml");
                    break;
                case "fr":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_fr.xml");
                    break;
                case "it":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_it.xml");
                    break;
                case "es":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_es.xml");
                    break;
                case "pt_br":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_pt_BR.xml");
                    break;
                case "pl":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_pl.xml");
                    break;
                case "ko":
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_ko.xml");
                    break;
                default:
                    supplyPath = Path.Combine(path, "xml\\Printer\\Status\\PrinterSupplys_en.xml");
                    break;
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(supplyPath);

            XmlNodeList nodeList = doc.SelectNodes("/PrinterSupplys/SupplyList/Supply");
            if (nodeList != null)
            {
                foreach (XmlNode node in nodeList)
                {
                    Supply supply = new Supply();

                    if (node.Attributes != null)
                    {
                        // Sel and Text must both be present on each Supply element, otherwise
                        // reading Value throws.
                        supply.Sel = node.Attributes["Sel"].Value;
                    }
                    if (node.Attributes != null)
                    {
                        supply.Text = node.Attributes["Text"].Value;
                    }
                    temp.SupplyList.Add(supply);
                }
            }
            return temp.SupplyList;
        }

        /// <summary>
        /// Double-checked locking: the first caller takes the lock on the type object, checks again
        /// under it and builds the instance, while later callers return the published instance
        /// without locking.
        /// </summary>
        public static PrinterStatusUtil GetInstance()
        {
            if (instance == null)
            {
                lock (typeof(PrinterStatusUtil))
                {
                    return instance ?? (instance = new PrinterStatusUtil());
                }
            }
            return instance;
        }

        /// <summary>
        /// Compares key with the space-stripped Name, so "PaperJam" matches an entry whose XML name
        /// is "Paper Jam" but "Paper Jam" itself does not.
        /// </summary>
        public bool Exists(string key)
        {
            switch (language)
            {
                case "GUI.Lang.JP":
                    return catLogListJp.Any(catlog => catlog.Name == key);
                case "GUI.Lang.EN":
                    return catLogListEn.Any(catlog => catlog.Name == key);
                case "GUI.Lang.DE":
                    return catLogListDe.Any(catlog => catlog.Name == key);
                case "GUI.Lang.FR":
                    return catLogListFr.Any(catlog => catlog.Name == key);
                case "GUI.Lang.IT":
                    return catLogListIt.Any(catlog => catlog.Name == key);
                case "GUI.Lang.ES":
                    return catLogListEs.Any(catlog => catlog.Name == key);
                case "GUI.Lang.PT_BR":
                    return catLogListPt_BR.Any(catlog => catlog.Name == key);
                case "GUI.Lang.PL":
                    return catLogListPl.Any(catlog => catlog.Name == key);
                case "GUI.Lang.KO":
                    return catLogListKo.Any(catlog => catlog.Name == key);
                default:
                    return catLogListEn.Any(catlog => catlog.Name == key);
            }
        }

        /// <summary>
        /// Returns the first entry in the current language whose space-stripped Name equals name,
        /// or null when none does.
        /// </summary>
        public StatusCatLog GetCatLogByName(string name)
        {
            switch (language)
            {
                case "GUI.Lang.JP":
                    return catLogListJp.FirstOrDefault(catlog => name == catlog.Name);
                case "GUI.Lang.EN":
                    return catLogListEn.FirstOrDefault(catlog => name == catlog.Name);
                case "GUI.Lang.DE":
                    return catLogListDe.FirstOrDefault(catlog => name == catlog.Name);
                case "GUI.Lang.FR":
                    return catLogListFr.FirstOrDefault(catlog => name == catlog.Name);
                case "GUI.Lang.IT":
                    return catLogListIt.FirstOrDefault(catlog => name == catlog.Name);
                case "GUI.Lang.ES":
                    return catLogListEs.FirstOrDefault(catlog => name == catlog.Name);
                case "GUI.Lang.PT_BR":
                    return catLogListPt_BR.FirstOrDefault(catlog => name == catlog.Name);
                case "GUI.Lang.PL":
                    return catLogListPl.FirstOrDefault(catlog => name == catlog.Name);
                case "GUI.Lang.KO":
                    return catLogListKo.FirstOrDefault(catlog => name == catlog.Name);
                default:
                    return catLogListEn.FirstOrDefault(catlog => name == catlog.Name);
            }
        }

        /// <summary>
        /// Returns the first supply in the current language with the given Sel value, or null when
        /// none matches.
        /// </summary>
        public Supply GetSupply(string sel)
        {
            switch (language)
            {
                case "GUI.Lang.JP":
                    return supplyListJp.FirstOrDefault(supply => supply.Sel == sel);
                case "GUI.Lang.EN":
                    return supplyListEn.FirstOrDefault(supply => supply.Sel == sel);
                case "GUI.Lang.DE":
                    return supplyListDe.FirstOrDefault(supply => supply.Sel == sel);
                case "GUI.Lang.FR":
                    return supplyListFr.FirstOrDefault(supply => supply.Sel == sel);
                case "GUI.Lang.IT":
                    return supplyListIt.FirstOrDefault(supply => supply.Sel == sel);
                case "GUI.Lang.ES":
                    return supplyListEs.FirstOrDefault(supply => supply.Sel == sel);
                case "GUI.Lang.PT_BR":
                    return supplyListPt_BR.FirstOrDefault(supply => supply.Sel == sel);
                case "GUI.Lang.PL":
                    return supplyListPl.FirstOrDefault(supply => supply.Sel == sel);
                case "GUI.Lang.KO":
                    return supplyListKo.FirstOrDefault(supply => supply.Sel == sel);
                default:
                    return supplyListEn.FirstOrDefault(supply => supply.Sel == sel);
            }
        }
        #region alertLog

        /// <summary>
        /// Turns each AlertLog into a record in a single data store and writes them together with
        /// one WriteDBDataSet call after the loop.
        /// </summary>
        public void SaveLog(List<AlertLog> alertLog)
        {
            DatabaseAccessFactory factory = DatabaseAccessFactory.GetInstance();

            IDatabaseAccess databaseAccess = factory.DatabaseAccess;
            IDataStore dataStore = databaseAccess.CreateDataStore();

            AbstractUserTableFormat metaData = dataStore.CreateUserTableFormat(TABLE_NAME, tablePath);

            IDataRecordList records = dataStore.GetDataRecordList(metaData);
            IDataRec record;
            foreach (AlertLog log in alertLog)
            {
                record = records.CreateDataRecord();
                // Columns whose value is null are not set on the record at all.
                if (log.Code != null)
                {
                    record.SetDataObject("Code", log.Code);
                }
                if (log.Text != null)
                {
                    record.SetDataObject("Text", log.Text);
                }
                if (log.Count != null)
                {
                    record.SetDataObject("Count", log.Count);
                }
                record.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), log.PrinterId);
                record.SetDataObject(PrinterMetaFixedColumn.PrinterId.ToString(), log.PrinterId);
                // The stored time is the local time at saving, not a time carried by the AlertLog,
                // and MakeCondition later compares against this column.
                record.SetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString(), DateTime.Now);
                records.SetDataRecord(record);
            }

            dataStore.WriteDBDataSet(metaData);
        }

        /// <summary>
        /// Runs a date and printer id condition through the data store, then keeps only rows whose
        /// code maps to a matching category text and whose text passes the description filter,
        /// returning them as a DataTable with IP, UpdateTime, Event, Description and PageCount
        /// columns.
        /// </summary>
        public DataTable SearchLog(DateTime? fromDateTime, DateTime? toDateTime, IList<int> idlist, string cat, string description)
        {
            DatabaseAccessFactory factory = DatabaseAccessFactory.GetInstance();

            IDatabaseAccess databaseAccess = factory.DatabaseAccess;
            IDataStore dataStore = databaseAccess.CreateDataStore();
            AbstractUserTableFormat metaData = dataStore.CreateUserTableFormat(TABLE_NAME, tablePath);
            dataStore.ReadDBDataSet(metaData);
            IDataRecordList records = dataStore.GetDataRecordList(metaData);
            var datas = records.GetDataRecordCollection(MakeCondition(fromDateTime, toDateTime, idlist));
            DataTable searchResult = new DataTable();
            searchResult.Columns.Add("IP");
            searchResult.Columns.Add("UpdateTime");
            searchResult.Columns.Add("Event");
            searchResult.Columns.Add("Description");
            searchResult.Columns.Add("PageCount");
            // Used per row to turn the stored printer id into the printer's IP property.
            IPrinterComponent printer = PrinterFactory.GetInstance().GetComponent();

            foreach (var records1 in datas)
            {

                var time = records1.GetDataObject(PrinterMetaFixedColumn.UpdateTime.ToString());
                string id = records1.GetDataObject(PrinterMetaFixedColumn.PrinterId.ToString()).ToString();
                string text = records1.GetDataObject("Text").ToString();
                // The code is trimmed before lookup because GetCatLogListByCode compares codes
                // exactly.
                string code = records1.GetDataObject("Code").ToString().Trim();
                var count = records1.GetDataObject("Count");

                // An empty message means the code matched no catalog entry in the requested
                // category, and the row is dropped.
                string message = ParserCatlog(code, cat);

                if (message.Length > 0)
                {
                    // With no description filter this returns the text itself, so a row whose
                    // stored text is empty is also dropped.
                    string description1 = ParserDescription(text, description);

                    if (description1.Length>0)
                    {
                        DataRow dataRow1 = searchResult.NewRow();

                        // The stored id is parsed as an int, so a non-numeric printer id throws
                        // here and ends the search.
                        dataRow1["IP"] =
                            printer.GetPrinter(int.Parse(id)).GetBasicProperty("IP");
                        dataRow1["UpdateTime"] = time;
                        dataRow1["Event"] = message;
                        dataRow1["Description"] = description1;
                        dataRow1["PageCount"] = count;

                        searchResult.Rows.Add(dataRow1);
                    }
                }
            }
            return searchResult;
        }

        /// <summary>
        /// Builds a filter string from the optional bounds and printer ids, returning an empty
        /// string when none is given. With only fromDateTime set the result is " UpdateTime &gt;
        /// '&lt;time&gt;'", the date being written with DateTime's default string form, and both
        /// bounds are exclusive.
        /// </summary>
        private static string MakeCondition(DateTime? fromDateTime, DateTime? toDateTime, IList<int> idlist)
        {
            StringBuilder res = new StringBuilder();
            if (fromDateTime.HasValue)
            {
                res.Append(" AND " + PrinterMetaFixedColumn.UpdateTime + " > '" + fromDateTime.Value + "'");
            }

            if (toDateTime.HasValue)
            {
                res.Append(" AND " + PrinterMetaFixedColumn.UpdateTime + " < '" + toDateTime.Value + "'");
            }

            // For ids [3, 5] this part becomes " AND (PrinterId = 3 OR PrinterId = 3 OR PrinterId
            // = 5 )"; the first id appears twice, which does not change which rows match.
            if (idlist != null && idlist.Count > 0)
            {
                res.Append(" AND (");
                for (int i = 0; i < idlist.Count; i++)
                {
                    if (i == 0)
                    {
                        res.Append(PrinterMetaFixedColumn.PrinterId + " = " + idlist[0]);
                    }
                    res.Append(" OR " + PrinterMetaFixedColumn.PrinterId + " = " + idlist[i]);
                }
                res.Append(" )");
            }

            string result = res.ToString();

            // Removes the four characters " AND" of the first clause so the string does not begin
            // with a dangling AND, leaving one leading space.
            if (result.StartsWith(" AND"))
            {
                result = result.Remove(0, 4);
            }
            return result;
        }

        /// <summary>
        /// Deletes the records matching the same condition SearchLog uses, without any category or
        /// description filter, and writes back only when at least one record matched.
        /// </summary>
        public void DeleteLog(DateTime? fromDateTime, DateTime? endDateTime, IList<int> idlist)
        {
            DatabaseAccessFactory factory = DatabaseAccessFactory.GetInstance();

            IDatabaseAccess databaseAccess = factory.DatabaseAccess;
            IDataStore dataStore = databaseAccess.CreateDataStore();
            AbstractUserTableFormat metaData = dataStore.CreateUserTableFormat(TABLE_NAME, tablePath);
            dataStore.ReadDBDataSet(metaData);
            IDataRecordList records = dataStore.GetDataRecordList(metaData);
            var datas =  records.GetDataRecordCollection(MakeCondition(fromDateTime, endDateTime, idlist));
            if (datas.Count > 0)
            {
                records.Delete(datas);
                dataStore.WriteDBDataSet(metaData);
            }
           
        }

        /// <summary>
        /// A null description keeps the text; otherwise the text is kept only when it contains
        /// description as a case-sensitive substring, and an empty description matches every text.
        /// </summary>
        private static String ParserDescription(string text, string description)
        {
            if (description == null)
            {
                return text;
            }
            if (!text.Contains(description))
            {
                return string.Empty;
            }
            return text;
        }

        /// <summary>
        /// Joins the display texts of every catalog entry holding this code, in the current
        /// language, with commas and without a trailing comma. A null or empty cat accepts all
        /// entries, otherwise only entries whose space-stripped Name equals cat; for example two
        /// entries "Paper Jam" and "Tray Open" with cat null give "Paper Jam,Tray Open".
        /// </summary>
        private string ParserCatlog(string code, string cat)
        {
            var message = string.Empty;

            if (!string.IsNullOrEmpty(code))
            {
                List<StatusCatLog> statusCatLogs = GetCatLogListByCode(code);
                message = statusCatLogs.Where(statusCatLog => string.IsNullOrEmpty(cat) || statusCatLog.Name == cat).Aggregate(message, (current, statusCatLog) => current + (statusCatLog.Text +","));
                if (message.Length > 0)
                {
                    // Drops the trailing comma that the aggregate adds after the last text.
                    return message.Substring(0, message.Length - 1);
                }
            }
            else if (string.IsNullOrEmpty(code))
            {
                // Records without a code are treated as supply events: they get the fixed text
                // when cat is null or one of the two supply names, while an empty string or any
                // other cat gives an empty message and the row is dropped.
                if (cat == "SuppliesError" || cat == "SuppliesWarning" || cat==null )
                {
                    message = "Supplies Error" + "," + "Supplies Warning";
                }
            }
            return message;
        }

        #endregion
    }
}
