/*
 * Rewrites the printer and group ids embedded in imported action definitions so they point at the
 * ids used after synchronization. One shared instance is kept per list of import files, and it
 * loads ActionInfo_X.xml. For each pair of old and new ids, MergeID rewrites the serialized
 * ExecuteClass text and tags each replaced id with an _S suffix. DeleteWithoutS then drops actions
 * whose ids were never rewritten, DeleteS strips the suffixes, and Dosave writes the result. The
 * markers only work if the calls come in that order.
 */
using System;
using System.Web;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.JobAccount;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    //This Id is Printerid and groupid
    public class DoMergeActionPrinterID : DoImport
    {
        //ExecuteClass,IDList
        private string _type;
        /// <summary>
        /// Holds the loaded ActionInfo document; it stays null when the instance was built from a
        /// null file list.
        /// </summary>
        private readonly XmlDocument _xmlImportActionInfo;
        private readonly List<string> _importFiles;
        /// <summary>
        /// Points at the live ActionInfo entries and must be reselected whenever the document's
        /// content is replaced.
        /// </summary>
        private XmlNodeList _xmlImportActionInfoNodeList;
        /// <summary>
        /// The shared instance handed out by GetInstance; volatile, so the unlocked first check
        /// sees a fully constructed instance.
        /// </summary>
        private static volatile DoMergeActionPrinterID _mergeActionId;
        private static volatile object _mainLock = new object();
         
        /// <summary>
        /// Double-checked creation: a new instance is built when none exists or the file list
        /// differs from the cached one; otherwise only the prefix is switched, for example P_ for
        /// printers or G_ for groups. Because _type lives on the shared instance, a later call with
        /// another prefix changes it for every holder.
        /// </summary>
        public static DoMergeActionPrinterID GetInstance(List<string> importFiles, string type)
        {
            if (_mergeActionId == null || IsNewImport(importFiles))
            {
                lock (_mainLock)
                {
                    if (_mergeActionId == null || IsNewImport(importFiles))
                        _mergeActionId = new DoMergeActionPrinterID(importFiles, type);
                    else
                        _mergeActionId._type = type;
                }
            }
            else
                _mergeActionId._type = type;

            return _mergeActionId;
        }

        /// <summary>
        /// Reached only after the null check has short-circuited, so _mergeActionId is set here. A
        /// null list never counts as new and reuses the cached instance. Otherwise the lists are
        /// compared item by item in order, so the same files in another order force a rebuild.
        /// </summary>
        private static bool IsNewImport(List<string> importFiles)
        {
            return importFiles != null && (_mergeActionId._importFiles == null || !importFiles.SequenceEqual(_mergeActionId._importFiles));
        }

        private DoMergeActionPrinterID(List<string> importFiles, string type)
        {
            _type = type;
            // The list is copied so that later changes to the caller's list do not affect
            // IsNewImport.
            _importFiles = importFiles == null ? null : new List<string>(importFiles);

            if (importFiles == null)
                return;

            // Picks the file whose name becomes ActionInfo once _X.xml is removed, for example
            // ActionInfo_X.xml.
            string importActionInfoFile = importFiles.Find(file => { return Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ActionInfo"; });
            _xmlImportActionInfo = new XmlDocument();
            _xmlImportActionInfo.Load(importActionInfoFile);
            _xmlImportActionInfoNodeList = _xmlImportActionInfo.SelectNodes("/ActionInfo/ActionInfo");
        }

        /// <summary>
        /// Replacements match the id together with the closing tag. So with prefix P_, old id 5 and
        /// new id 9, &lt;b:string&gt;P_5&lt;/b:string&gt; becomes
        /// &lt;b:string&gt;P_9_S&lt;/b:string&gt;, while P_51 is left alone. The _S suffix also
        /// keeps a rewritten id from matching a later pair, so 5→9 followed by 9→12 does not move
        /// the first action on to 12.
        /// </summary>
        public override void MergeID(string importPrinterId, string synchPrinterId)
        {
            foreach (XmlElement xe in _xmlImportActionInfoNodeList)
            {
                var xeSub = xe.SelectSingleNode("ExecuteClass");

                if (xeSub != null)
                {
                    string executeClassText = xeSub.InnerText;

                    if (executeClassText.Contains("searchKey"))
                    {
                        executeClassText = executeClassText.Replace("<b:Key>searchKey</b:Key><b:Value><b:string>" + _type + importPrinterId + "</b:string></b:Value>",
                                                        "<b:Key>searchKey</b:Key><b:Value><b:string>" + _type + synchPrinterId + "_S</b:string></b:Value>");

                        // Actions that also carry a model key hold the id a second time, inside
                        // escaped SearchKey and PrinterList values, and these are rewritten the
                        // same way.
                        if (executeClassText.Contains("<b:Key>model</b:Key>"))
                        {
                            executeClassText = executeClassText.Replace("&lt;SearchKey&gt;" + _type + importPrinterId + "&lt;/SearchKey&gt;",
                                                    "&lt;SearchKey&gt;" + _type + synchPrinterId + "_S&lt;/SearchKey&gt;");
                            executeClassText = executeClassText.Replace("&lt;PrinterList&gt;" + _type + importPrinterId + "&lt;/PrinterList&gt;",
                                                    "&lt;PrinterList&gt;" + _type + synchPrinterId + "_S&lt;/PrinterList&gt;");
                        }

                    }

                    // For printers, bare PrinterID values, which carry no P_ prefix, are rewritten
                    // only in GetJobLog or GetRestriction actions.
                    if (_type == "P_" && executeClassText.Contains("<b:Key>PrinterID</b:Key>"))
                    {
                        if (executeClassText.Contains("GetJobLog") || executeClassText.Contains("GetRestriction"))
                        {
                            executeClassText = executeClassText.Replace("<b:Key>PrinterID</b:Key><b:Value>" + importPrinterId + "</b:Value>",
                                                                "<b:Key>PrinterID</b:Key><b:Value>" + synchPrinterId + "_S</b:Value>");
                        }
                    }


                    // For groups, bare PrinterID values are rewritten only in GetGroup actions.
                    if (_type == "G_" && executeClassText.Contains("<b:Key>PrinterID</b:Key>") && executeClassText.Contains("GetGroup"))
                    {
                        executeClassText = executeClassText.Replace("<b:Key>PrinterID</b:Key><b:Value>" + importPrinterId + "</b:Value>",
                                                                "<b:Key>PrinterID</b:Key><b:Value>" + synchPrinterId + "_S</b:Value>");
                    }

                    xeSub.InnerText = executeClassText;
                }
            } 
        }

        /// <summary>
        /// Removes actions whose ids no merge rewrote. A searchKey action goes when its text has no
        /// _S and mentions neither SQL_ALL_VALUE nor G_. A PrinterID action without _S goes unless
        /// it is a GetGroup action. The removal runs backwards over a copy parsed from the
        /// document's markup.
        /// </summary>
        public override void DeleteWithoutS()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(_xmlImportActionInfo.InnerXml);
            XmlNodeList xlNodeList = xmlDoc.SelectNodes("/ActionInfo/ActionInfo");
            if (xlNodeList != null)
            {
                for (int j = xlNodeList.Count - 1; j >= 0; j--)
                {
                    XmlNode node = xlNodeList.Item(j);
                    if (node != null)
                    {
                        var xeSub = node.SelectSingleNode("ExecuteClass");
                        if (xeSub != null)
                        {
                            // The _S test looks anywhere in the text, so any _S substring marks
                            // the action as rewritten.
                            if (xeSub.InnerText.Contains("searchKey") && !xeSub.InnerText.Contains("_S")
                                && !xeSub.InnerText.Contains("SQL_ALL_VALUE") && !xeSub.InnerText.Contains("G_"))
                            {
                                if (node.ParentNode != null)
                                {
                                    node.ParentNode.RemoveChild(node);
                                }
                            }
                            else if (xeSub.InnerText.Contains("<b:Key>PrinterID</b:Key>") && !xeSub.InnerText.Contains("_S"))
                            {
                                if (!xeSub.InnerText.Contains("GetGroup") && node.ParentNode != null)
                                {
                                    node.ParentNode.RemoveChild(node);
                                }
                            }
                        }
                    }
                }
            }
            // Setting InnerXml replaces every node of the document, so the list is reselected on
            // the next line; otherwise MergeID and DeleteS would edit detached nodes.
            _xmlImportActionInfo.InnerXml = xmlDoc.InnerXml;
            _xmlImportActionInfoNodeList = _xmlImportActionInfo.SelectNodes("/ActionInfo/ActionInfo");
        }

        /// <summary>
        /// Strips the _S markers MergeID added to searchKey strings, to the escaped SearchKey and
        /// PrinterList values, and to PrinterID values, so P_9_S becomes P_9. It must run after
        /// DeleteWithoutS, which relies on these markers.
        /// </summary>
        public override void DeleteS()
        {
            foreach (XmlElement xe in _xmlImportActionInfoNodeList)
            {
                var xeSub = xe.SelectSingleNode("ExecuteClass");
                if (xeSub != null)
                {
                    string executeClassText = xeSub.InnerText;
                    if (executeClassText.Contains("searchKey"))
                    {
                        executeClassText = executeClassText.Replace("_S</b:string>", "</b:string>");
                        if (executeClassText.Contains("<b:Key>model</b:Key>"))
                        {
                            executeClassText = executeClassText.Replace("_S&lt;/SearchKey&gt;",
                                                    "&lt;/SearchKey&gt;");
                            executeClassText = executeClassText.Replace("_S&lt;/PrinterList&gt;",
                                                    "&lt;/PrinterList&gt;");
                        }
                    }
                    if (executeClassText.Contains("<b:Key>PrinterID</b:Key>"))
                    {
                        executeClassText = executeClassText.Replace("_S</b:Value>", "</b:Value>");
                    }
                    xeSub.InnerText = executeClassText;
                }
            }
        }

        public override void MergeData(string printerId)       
        { }


        public override void Dosave(string path)
        {
            // Saves ActionInfo_X.xml in the folder named by path with every Merge replaced by
            // Import, so data/Merge becomes data/Import.
            _xmlImportActionInfo.Save(Path.Combine(path.Replace("Merge", "Import"), "ActionInfo_X.xml"));
        }
    }
}
