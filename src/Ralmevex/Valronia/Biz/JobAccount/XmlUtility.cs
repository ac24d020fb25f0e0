/*
 * Folds one printer job log at a time into a running table of usage totals, and also offers small
 * helpers for XML elements, cost-number text, timestamps and an error log. The table, dictTotal,
 * maps an outer key to a small dictionary that holds one or more named integer counters. Callers
 * pass the same dictTotal once per job so the counters keep growing. Within a job the order is
 * fixed: page and paper counts, drum usage, per-page detail, toner levels, resets driven by the
 * job's page mix, paper feed, then staples. The toner step reads page totals that the page-detail
 * step has just updated. A single shared instance caches the display flag and the cost decimal
 * count for all callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.JobAccount
{
    /// <summary>
    /// Kept as one shared object reached through GetInstance, so the cached display flag and cost
    /// decimal count are common to every caller and are read from settings at most when their
    /// cached values show they are not loaded yet.
    /// </summary>
    public class XmlUtility
    {
        /// <summary>
        /// Cached text of the display-real-value setting. An empty string means it has not been
        /// loaded, and IsDisplayRealValue then fetches it.
        /// </summary>
        private string displayRealValue = string.Empty;
        /// <summary>
        /// The shared instance that GetInstance creates on first use and returns on every later
        /// call.
        /// </summary>
        private static XmlUtility xmlUtility;
        /// <summary>
        /// Cached count of decimal places for cost values. Zero means not loaded yet, so a
        /// configured value of 0 is fetched again on every parse or format call.
        /// </summary>
        private int costdecimal;
        private string logpath;

        /// <summary>
        /// Returns the shared instance and creates it on the first call. Because
        /// GetUsageTotalInJobLog refreshes the flag through this method, the refresh reaches the
        /// same object only when the totalling method is also called through GetInstance.
        /// </summary>
        public static XmlUtility GetInstance()
        {
            // Creation is lazy, so no setting is read until a method that needs one is called.
            if (null == xmlUtility)
            {
                xmlUtility = new XmlUtility();
            }
            return xmlUtility;
        }

        /// <summary>
        /// Reloads the display real value flag from the system setting.
        /// Called for each job log that is totalled.
        /// </summary>
        public bool UpdateDisplayRealValue()
        {
            try
            {
                // Unlike IsDisplayRealValue, this overwrites the cached flag every time, so a
                // changed setting takes effect on the next job that is totalled.
                displayRealValue = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Properties.Resources.STR_XML_DISPLAYREALVALUEFLAG);
            }
            catch
            {
                // Any exception from the settings lookup leaves the previous cached value in
                // place. GetUsageTotalInJobLog treats false as a reason to skip the whole job.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the display real value flag
        /// </summary>
        /// <returns>true:flag=1,false:flag=0</returns>
        public bool IsDisplayRealValue()
        {
            // The setting is loaded lazily. If the setting itself yields an empty string, it is
            // fetched again on every call.
            if (displayRealValue == string.Empty)
            {
                try
                {
                    displayRealValue = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Properties.Resources.STR_XML_DISPLAYREALVALUEFLAG);
                }
                catch
                {
                    // On a failed lookup the cache stays empty, so the next call tries again, and
                    // this call reports false.
                    return false;
                }
            }

            // An exact string comparison with the resource for one. Any other text, including "0",
            // an empty value or padded text, gives false.
            if (displayRealValue == Properties.Resources.STR_ONE)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first element named name anywhere under xeInput. When both attributekey and
        /// attributevalue are given, the element must also carry that attribute value. Returns null
        /// when xeInput is null or nothing matches.
        /// </summary>
        public XmlElement GetAttributeElement(XmlElement xeInput, string name, string attributekey, string attributevalue)
        {
            if (null != xeInput)
            {
                // GetElementsByTagName searches descendants at every depth in document order, not
                // only direct children, so a nested element can be returned before a later
                // sibling.
                XmlNodeList nodeList = xeInput.GetElementsByTagName(name);

                for (int i = 0; i < nodeList.Count; i++)
                {
                    XmlElement node = (XmlElement)nodeList.Item(i);

                    // When either the key or the value is null, the attribute filter is dropped
                    // and the first element with the name wins.
                    if (null == attributekey || null == attributevalue)
                    {
                        return node;
                    }
                    else
                    {
                        // GetAttribute returns an empty string for a missing attribute, so passing
                        // an empty attributevalue also matches elements that lack the attribute.
                        if (node.GetAttribute(attributekey) == attributevalue)
                        {
                            return node;
                        }
                    }
                }
            }

            // Reached when the input is null, when no element has the name, or when none of the
            // named elements has the requested attribute value.
            return null;
        }

        /// <summary>
        /// Builds an element whose tag and lookup key are both name, taking its text from
        /// properties. Returns null for a null or empty name or a null dictionary. Otherwise it
        /// always returns an element, with empty text when the value is missing or not a string.
        /// </summary>
        public XmlElement CreateElement(XmlDocument xdJobLog, string name, Dictionary<string, object> properties)
        {
            // The guard comes first, so xdJobLog is not touched for rejected input.
            if (null == name || name == string.Empty || null == properties)
            {
                return null;
            }
            else
            {
                // The element is created by the document but not attached to it. The caller must
                // append it where it belongs.
                XmlElement element = xdJobLog.CreateElement(name);

                // The element name doubles as the dictionary key. For example, name "Owner" reads
                // properties["Owner"] into the element text.
                if (properties.ContainsKey(name))
                {
                    try
                    {
                        // A value of another type, such as a PrinterJobLogProperty list, makes the
                        // cast throw InvalidCastException. The catch below turns that into empty
                        // text instead of failing the caller.
                        element.InnerText = (string)properties[name];
                    }
                    catch
                    {
                        element.InnerText = string.Empty;
                    }
                }
                else
                {
                    // A missing key still produces an element, so the output keeps the same set of
                    // tags whether or not the job log carried that field.
                    element.InnerText = string.Empty;
                }

                return element;
            }
        }

        /// <summary>
        /// Creates an unattached element with the given text. Unlike the dictionary overload, a
        /// null value returns null rather than an empty element, so callers must check the result
        /// before appending it.
        /// </summary>
        public XmlElement CreateElement(XmlDocument xdJobLog, string name, string value)
        {
            if (null == name || name == string.Empty || null == value)
            {
                return null;
            }
            else
            {
                XmlElement element = xdJobLog.CreateElement(name);

                element.InnerText = value;

                return element;
            }
        }

        /// <summary>
        /// Adds one job log's usage into dictTotal. Every entry is a small dictionary holding one
        /// named counter. Values in properties are strings except the list entries, which are
        /// PrinterJobLogProperty lists. infoVelrotroSystem bits 0x2 and 0x4 pick which colour
        /// totals are reset for jobs without white or clear pages.
        /// </summary>
        public void GetUsageTotalInJobLog(Dictionary<string, object> properties, Dictionary<string, Dictionary<string, int>> dictTotal, int infoVelrotroSystem)
        {
            // Refreshes the shared display flag once per job, so every toner entry below sees the
            // same setting. If the setting cannot be read, the method returns before touching
            // dictTotal, and the job adds nothing.
            if (!GetInstance().UpdateDisplayRealValue())
            {
                return;
            }

            //current job
            if (properties.ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
            {
                // The outer entry is created with its counter at 0 even when the job's value turns
                // out empty, so the key exists after any job that carries the field.
                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
                {
                    Dictionary<string, int> dict = new Dictionary<string, int>();
                    dict.Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                    dictTotal.Add(Properties.Resources.STR_LOG_NUMPAGE, dict);
                }

                // The cast requires a string value. int.Parse throws FormatException for
                // non-numeric text, and nothing here catches it, so counters already added for
                // this job stay in dictTotal when it propagates.
                string numPage = (string)properties[Properties.Resources.STR_LOG_NUMPAGE];
                if (numPage != null && numPage != string.Empty)
                {
                    // The inner counter is checked separately because an outer entry may have been
                    // created by another section with a different inner key. Paper-size,
                    // media-type and tray entries are keyed by their raw names and can share one
                    // outer dictionary.
                    if (!dictTotal[Properties.Resources.STR_LOG_NUMPAGE].ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
                    {
                        dictTotal[Properties.Resources.STR_LOG_NUMPAGE].Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                    }
                    // The page counter runs across jobs. For example, after jobs of 3 and 5 pages
                    // it holds 8.
                    dictTotal[Properties.Resources.STR_LOG_NUMPAGE][Properties.Resources.STR_LOG_NUMPAGE] += int.Parse(numPage);
                }
            }

            // Paper sheets are stored under the paper outer key with the same name as the inner
            // key, separate from the page count above.
            if (properties.ContainsKey(Properties.Resources.STR_LOG_NUMPAPER))
            {
                if (!dictTotal.ContainsKey(Properties.Resources.STR_XML_PAPER))
                {
                    Dictionary<string, int> dict = new Dictionary<string, int>();
                    dict.Add(Properties.Resources.STR_XML_PAPER, 0);
                    dictTotal.Add(Properties.Resources.STR_XML_PAPER, dict);
                }
                string numPaper = (string)properties[Properties.Resources.STR_LOG_NUMPAPER];
                if (numPaper != null && numPaper != string.Empty)
                {
                    if (!dictTotal[Properties.Resources.STR_XML_PAPER].ContainsKey(Properties.Resources.STR_XML_PAPER))
                    {
                        dictTotal[Properties.Resources.STR_XML_PAPER].Add(Properties.Resources.STR_XML_PAPER, 0);
                    }
                    dictTotal[Properties.Resources.STR_XML_PAPER][Properties.Resources.STR_XML_PAPER] += int.Parse(numPaper);
                }
            }
        
            // drum info
            List<PrinterJobLogProperty> drumUsages = (List<PrinterJobLogProperty>)properties[Properties.Resources.STR_LOG_DRUMUSAGE];

            // The cast lookup above uses the dictionary indexer, which throws KeyNotFoundException
            // when properties lacks the drum-usage key, so callers must supply the key, possibly
            // with a null list. A null list skips the drum section.
            if (null != drumUsages)
            {
                foreach (PrinterJobLogProperty drumUsage in drumUsages)
                {
                    // Each drum property yields colour-name and usage pairs. Only the six colour
                    // keys tested below are counted; any other key is passed over.
                    List<KeyValuePair<string, object>> list = drumUsage.GetAllKeyAndValues();

                    if(null != list)
                    {
                        foreach (KeyValuePair<string, object> sKVPrint in list)
                        {
                            // An empty or null usage counts as 0, but the colour's outer entry is
                            // still created, so its key appears in the totals.
                            int iTotalDrumUsage = 0;
                            string tmpUsage = (string)sKVPrint.Value;
                            if (tmpUsage != null && tmpUsage != string.Empty)
                                iTotalDrumUsage = int.Parse(tmpUsage);

                            // Each colour drum is totalled under its own outer key with a shared
                            // inner drum-usage counter. The reset block near the end of this
                            // method zeroes these same keys.
                            if (sKVPrint.Key == Properties.Resources.STR_LOG_CYAN)
                            {
                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMCYAN))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_DRUMCYAN, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_DRUMCYAN].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_DRUMCYAN].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                }

                                // Accumulates across jobs. For example, cyan usages "120" and then
                                // "80" from two jobs leave the cyan drum counter at 200.
                                dictTotal[Properties.Resources.STR_LOG_DRUMCYAN][Properties.Resources.STR_LOG_DRUMUSAGE] += iTotalDrumUsage;
                            }
                            else if (sKVPrint.Key == Properties.Resources.STR_LOG_MAGENTA)
                            {
                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMMAGENTA))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_DRUMMAGENTA, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                }

                                dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA][Properties.Resources.STR_LOG_DRUMUSAGE] += iTotalDrumUsage;
                            }
                            else if (sKVPrint.Key == Properties.Resources.STR_LOG_YELLOW)
                            {
                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMYELLOW))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_DRUMYELLOW, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                }

                                dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW][Properties.Resources.STR_LOG_DRUMUSAGE] += iTotalDrumUsage;
                            }
                            else if (sKVPrint.Key == Properties.Resources.STR_LOG_BLACK)
                            {
                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMBLACK))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_DRUMBLACK, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_DRUMBLACK].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_DRUMBLACK].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                }

                                dictTotal[Properties.Resources.STR_LOG_DRUMBLACK][Properties.Resources.STR_LOG_DRUMUSAGE] += iTotalDrumUsage;
                            }
                            else if (sKVPrint.Key == Properties.Resources.STR_LOG_WHITE)
                            {
                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMWHITE))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_DRUMWHITE, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_DRUMWHITE].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_DRUMWHITE].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                }

                                dictTotal[Properties.Resources.STR_LOG_DRUMWHITE][Properties.Resources.STR_LOG_DRUMUSAGE] += iTotalDrumUsage;
                            }
                            else if (sKVPrint.Key == Properties.Resources.STR_LOG_CLEAR)
                            {
                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMCLEAR))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_DRUMCLEAR, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_DRUMCLEAR].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_DRUMCLEAR].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                }

                                dictTotal[Properties.Resources.STR_LOG_DRUMCLEAR][Properties.Resources.STR_LOG_DRUMUSAGE] += iTotalDrumUsage;
                            }
                        }
                    }
                }
            }

            //Level
            Boolean isClearJobLog = true;
            // All three flags start true and are only ever cleared by page counts. isClearJobLog
            // drops on any non-zero colour page count, isClearWhite on non-zero extra1 or extra2
            // counts, and isMonoJob on non-zero colour, mono or extra1 counts. A job with no page
            // detail leaves all three true.
            Boolean isClearWhite = true;
            Boolean isMonoJob = true;
            //Check By Page Detail
            {
                //Check By Page
                {
                    // As with drum usage, properties must contain the page-detail key or the
                    // indexer throws. A null list skips both page totalling and the drum, belt and
                    // fuser level sums.
                    List<PrinterJobLogProperty> pages = (List<PrinterJobLogProperty>)properties[Properties.Resources.STR_LOG_PAGEDETAIL];
                    
                    if (null != pages)
                    {
                        foreach (PrinterJobLogProperty page in pages)
                        {
                            List<KeyValuePair<string, object>> list = page.GetAllKeyAndValues();

                            if(null != list)
                            {
                                // A first pass over the page's pairs finds the sheet count before
                                // the second pass needs it. Paper size or media type may come
                                // before the count in the list, so one pass would not be enough.
                                int iNumPaperCount = 0;

                                //Get num paper
                                foreach (KeyValuePair<string, object> sKVPrint in list)
                                {
                                    // If a page lists the count more than once, the last one wins.
                                    // If it lists none, the count stays 0 and paper-size and
                                    // media-type counters gain nothing.
                                    if (sKVPrint.Key == Properties.Resources.STR_LOG_NUMPAPER)
                                    {
                                        string numPaper = (string)sKVPrint.Value;

                                        if (numPaper != null && numPaper != string.Empty)
                                        {
                                            iNumPaperCount = int.Parse(numPaper);
                                        }
                                    }
                                }

                                //Check page
                                string paperSize = null;
                                // Per-page counts, reset for each page. They feed the level sums
                                // after the loop, while the running totals in dictTotal are
                                // updated as each pair is read.
                                int colorNumPage = 0;
                                int monoNumPage = 0;
                                int extra1NumPage = 0;
                                int extra2NumPage = 0;

                                foreach (KeyValuePair<string, object> sKVPrint in list)
                                {
                                    if (sKVPrint.Key == Properties.Resources.STR_LOG_COLORNUMPAGE)
                                    {
                                        // The colour-page entry is created even for an empty
                                        // value, which guarantees the toner section can read its
                                        // page counter without a missing-key error.
                                        if (!dictTotal.ContainsKey(Properties.Resources.STR_XML_COLORPAGE))
                                        {
                                            Dictionary<string, int> dict = new Dictionary<string, int>();
                                            dict.Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                                            dictTotal.Add(Properties.Resources.STR_XML_COLORPAGE, dict);
                                        }

                                        string tmpColorNumPage = (string)sKVPrint.Value;
                                        if (tmpColorNumPage != null && tmpColorNumPage != string.Empty)
                                        {
                                            colorNumPage = int.Parse(tmpColorNumPage);

                                            if (!dictTotal[Properties.Resources.STR_XML_COLORPAGE].ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_XML_COLORPAGE].Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_XML_COLORPAGE][Properties.Resources.STR_LOG_NUMPAGE] += colorNumPage;

                                            // A single page with any colour pages marks the whole
                                            // job as not clear, which later decides whether colour
                                            // drum and toner totals are reset.
                                            if (colorNumPage != 0)
                                            {
                                                isClearJobLog = false;
                                            }
                                        }
                                    }
                                    else if (sKVPrint.Key == Properties.Resources.STR_LOG_MONONUMPAGE)
                                    {
                                        if (!dictTotal.ContainsKey(Properties.Resources.STR_XML_MONOPAGE))
                                        {
                                            Dictionary<string, int> dict = new Dictionary<string, int>();
                                            dict.Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                                            dictTotal.Add(Properties.Resources.STR_XML_MONOPAGE, dict);
                                        }

                                        string tmpMonoNumPage = (string)sKVPrint.Value;
                                        if (tmpMonoNumPage != null && tmpMonoNumPage != string.Empty)
                                        {
                                            // Mono pages are totalled but do not touch
                                            // isClearJobLog or isClearWhite. They only clear
                                            // isMonoJob after the loop.
                                            monoNumPage = int.Parse(tmpMonoNumPage);

                                            if (!dictTotal[Properties.Resources.STR_XML_MONOPAGE].ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_XML_MONOPAGE].Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_XML_MONOPAGE][Properties.Resources.STR_LOG_NUMPAGE] += monoNumPage;
                                        }
                                    }
                                    else if (sKVPrint.Key == Properties.Resources.STR_LOG_EXTRA1NUMPAGE)
                                    {
                                        // Extra1 page counts are totalled under the
                                        // white-and-clear page key, which the colour, white and
                                        // clear toner totals below all add in.
                                        if (!dictTotal.ContainsKey(Properties.Resources.STR_XML_WHITECLEARPAGE))
                                        {
                                            Dictionary<string, int> dict = new Dictionary<string, int>();
                                            dict.Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                                            dictTotal.Add(Properties.Resources.STR_XML_WHITECLEARPAGE, dict);
                                        }

                                        string tmpExtra1NumPage = (string)sKVPrint.Value;
                                        if (tmpExtra1NumPage != null && tmpExtra1NumPage != string.Empty)
                                        {
                                            extra1NumPage = int.Parse(tmpExtra1NumPage);

                                            if (!dictTotal[Properties.Resources.STR_XML_WHITECLEARPAGE].ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_XML_WHITECLEARPAGE].Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_XML_WHITECLEARPAGE][Properties.Resources.STR_LOG_NUMPAGE] += extra1NumPage;

                                            // Any extra1 pages mean the job used white or clear,
                                            // so the white/clear reset branch below is skipped.
                                            if (extra1NumPage != 0)
                                            {
                                                isClearWhite = false;
                                            }
                                        }
                                    }
                                    else if (sKVPrint.Key == Properties.Resources.STR_LOG_EXTRA2NUMPAGE)
                                    {
                                        // Extra2 page counts go under the white-and-clear-only
                                        // key. The black toner total subtracts this counter, while
                                        // the white and clear totals add it.
                                        if (!dictTotal.ContainsKey(Properties.Resources.STR_XML_WHITECLEARONLYPAGE))
                                        {
                                            Dictionary<string, int> dict = new Dictionary<string, int>();
                                            dict.Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                                            dictTotal.Add(Properties.Resources.STR_XML_WHITECLEARONLYPAGE, dict);
                                        }

                                        string tmpExtra2NumPage = (string)sKVPrint.Value;
                                        if (tmpExtra2NumPage != null && tmpExtra2NumPage != string.Empty)
                                        {
                                            // Extra2 pages also clear isClearWhite but do not
                                            // clear isMonoJob, so a job whose only pages are
                                            // extra2 pages reaches the mono reset branch.
                                            extra2NumPage = int.Parse(tmpExtra2NumPage);
                                            if (!dictTotal[Properties.Resources.STR_XML_WHITECLEARONLYPAGE].ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_XML_WHITECLEARONLYPAGE].Add(Properties.Resources.STR_LOG_NUMPAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_XML_WHITECLEARONLYPAGE][Properties.Resources.STR_LOG_NUMPAGE] += extra2NumPage;
                                            if (extra2NumPage != 0)
                                            {
                                                isClearWhite = false;
                                            }
                                        }
                                    }
                                    else if (sKVPrint.Key == Properties.Resources.STR_LOG_PAPERSIZE)
                                    {
                                        // The raw size name is kept for the equivalent lookup
                                        // before the other-size mapping below, so GetEquivalent
                                        // sees the value from the log.
                                        paperSize = (string)sKVPrint.Value;
                                        string tmpName;
                                        // A size reported as other is stored under a dedicated
                                        // other-media-size key. The other-media-type and
                                        // other-tray keys used further down keep the three kinds
                                        // of other from sharing one counter.
                                        if ((string)sKVPrint.Value == Properties.Resources.STR_LOG_OTHER)
                                        {
                                            tmpName = Properties.Resources.STR_LOG_OTHERMEDIASIZE;
                                        }
                                        else
                                        {
                                            tmpName = (string)sKVPrint.Value;
                                        }
                                        
                                        if (!dictTotal.ContainsKey(tmpName))
                                        {
                                            Dictionary<string, int> dict = new Dictionary<string, int>();
                                            dict.Add(Properties.Resources.STR_LOG_PAPERSIZE, 0);
                                            dictTotal.Add(tmpName, dict);
                                        }
                                        if (!dictTotal[tmpName].ContainsKey(Properties.Resources.STR_LOG_PAPERSIZE))
                                        {
                                            dictTotal[tmpName].Add(Properties.Resources.STR_LOG_PAPERSIZE, 0);
                                        }
                                        // Adds sheets, not pages. For example, a page entry with 4
                                        // sheets on size A4 adds 4 to A4's paper-size counter,
                                        // whatever its colour or mono page counts.
                                        dictTotal[tmpName][Properties.Resources.STR_LOG_PAPERSIZE] += iNumPaperCount;
                                    }
                                    else if (sKVPrint.Key == Properties.Resources.STR_LOG_MEDIATYPE)
                                    {
                                        string tmpName;
                                        // Media types follow the same pattern as sizes, with their
                                        // own other key and an inner media-type counter, also fed
                                        // by the page's sheet count.
                                        if ((string)sKVPrint.Value == Properties.Resources.STR_LOG_OTHER)
                                        {
                                            tmpName = Properties.Resources.STR_LOG_OTHERMEDIATYPE;
                                        }
                                        else
                                        {
                                            tmpName = (string)sKVPrint.Value;
                                        }

                                        if (!dictTotal.ContainsKey(tmpName))
                                        {
                                            Dictionary<string, int> dict = new Dictionary<string, int>();
                                            dict.Add(Properties.Resources.STR_LOG_MEDIATYPE, 0);
                                            dictTotal.Add(tmpName, dict);
                                        }
                                        if (!dictTotal[tmpName].ContainsKey(Properties.Resources.STR_LOG_MEDIATYPE))
                                        {
                                            dictTotal[tmpName].Add(Properties.Resources.STR_LOG_MEDIATYPE, 0);
                                        }
                                        dictTotal[tmpName][Properties.Resources.STR_LOG_MEDIATYPE] += iNumPaperCount;
                                    }
                                }

                                //Check mono job
                                if (0 != colorNumPage || 0 != monoNumPage || 0 != extra1NumPage)
                                {
                                    // Extra2 pages are left out of this test, so a page that has
                                    // only extra2 pages keeps the job counted as mono.
                                    isMonoJob = false;
                                }

                                //Check Drum level
                                int equi = JobAccountFormulaManager.GetInstance().GetEquivalent(paperSize);

                                // equi is the multiplier for the page's size from the formula
                                // manager, looked up with the raw size, or with null when the page
                                // has no size entry. It scales every level sum that follows.
                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_COLORDRUMLEVEL))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_COLORDRUMLEVEL, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                }
                                dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] += equi * (colorNumPage + extra1NumPage);
                                dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] += equi * (colorNumPage + extra1NumPage);
                                dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] += equi * (colorNumPage + extra1NumPage);

                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_MONODRUMLEVEL))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_MONODRUMLEVEL, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_MONODRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_MONODRUMLEVEL].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                }
                                // Mono drum level grows by equi times colour, mono and extra1
                                // pages. For example, equi 2 with 3 colour, 4 mono and 1 extra1
                                // pages adds 2 × 8 = 16.
                                dictTotal[Properties.Resources.STR_LOG_MONODRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] += equi * (colorNumPage + monoNumPage + extra1NumPage);

                                // The white drum level entry is created for every page so the key
                                // always exists, even when nothing is added to it.
                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_WHITEDRUMLEVEL))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_WHITEDRUMLEVEL, dict);
                                }
                                // White drum level only grows once the running white drum usage
                                // from the drum section is non-zero. Drum totals from earlier jobs
                                // count too, so a job without white drum usage can still add here.
                                if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMWHITE)
                                    && dictTotal[Properties.Resources.STR_LOG_DRUMWHITE].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE)
                                    && dictTotal[Properties.Resources.STR_LOG_DRUMWHITE][Properties.Resources.STR_LOG_DRUMUSAGE] != 0)
                                {
                                    if (!dictTotal[Properties.Resources.STR_LOG_WHITEDRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    {
                                        dictTotal[Properties.Resources.STR_LOG_WHITEDRUMLEVEL].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    }
                                    // Adds equi times extra1 plus extra2 pages. For example, equi
                                    // 1 with 2 extra1 and 3 extra2 pages adds 5.
                                    dictTotal[Properties.Resources.STR_LOG_WHITEDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] += equi * (extra1NumPage + extra2NumPage);
                                }

                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_CLEARDRUMLEVEL))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_CLEARDRUMLEVEL, dict);
                                }
                                // The clear drum level follows the same rule, gated on the running
                                // clear drum usage being non-zero, and uses the same page sum as
                                // the white drum level.
                                if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMCLEAR) 
                                    && dictTotal[Properties.Resources.STR_LOG_DRUMCLEAR].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE)
                                    && dictTotal[Properties.Resources.STR_LOG_DRUMCLEAR][Properties.Resources.STR_LOG_DRUMUSAGE] != 0)
                                {
                                    if (!dictTotal[Properties.Resources.STR_LOG_CLEARDRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    {
                                        dictTotal[Properties.Resources.STR_LOG_CLEARDRUMLEVEL].Add(Properties.Resources.STR_LOG_DRUMUSAGE, 0);
                                    }
                                    dictTotal[Properties.Resources.STR_LOG_CLEARDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] += equi * (extra1NumPage + extra2NumPage);
                                }

                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_BELT))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_BELT, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_BELT, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_BELT].ContainsKey(Properties.Resources.STR_LOG_BELT))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_BELT].Add(Properties.Resources.STR_LOG_BELT, 0);
                                }
                                // Belt and fuser both count every page kind. For example, equi 2
                                // with 3 colour, 4 mono, 1 extra1 and 2 extra2 pages adds 2 × 10 =
                                // 20 to each.
                                dictTotal[Properties.Resources.STR_LOG_BELT][Properties.Resources.STR_LOG_BELT] += equi * (colorNumPage + monoNumPage + extra1NumPage + extra2NumPage);

                                if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_FUSER))
                                {
                                    Dictionary<string, int> dict = new Dictionary<string, int>();
                                    dict.Add(Properties.Resources.STR_LOG_FUSER, 0);
                                    dictTotal.Add(Properties.Resources.STR_LOG_FUSER, dict);
                                }
                                if (!dictTotal[Properties.Resources.STR_LOG_FUSER].ContainsKey(Properties.Resources.STR_LOG_FUSER))
                                {
                                    dictTotal[Properties.Resources.STR_LOG_FUSER].Add(Properties.Resources.STR_LOG_FUSER, 0);
                                }
                                dictTotal[Properties.Resources.STR_LOG_FUSER][Properties.Resources.STR_LOG_FUSER] += equi * (colorNumPage + monoNumPage + extra1NumPage + extra2NumPage);
                            }
                        }
                    }
                }

                // toner info
                {
                    // Toner runs after page detail on purpose. Its page totals are the running
                    // counters in dictTotal, which already include this job's pages.
                    List<PrinterJobLogProperty> toners = (List<PrinterJobLogProperty>)properties[Properties.Resources.STR_LOG_TONERUSAGE];

                    if (null != toners)
                    {
                        foreach (PrinterJobLogProperty toner in toners)
                        {
                            List<KeyValuePair<string, object>> list = toner.GetAllKeyAndValues();

                            if(null != list)
                            {
                                foreach (KeyValuePair<string, object> sKVPrint in list)
                                {
                                    // Cyan, magenta and yellow share one colour toner bucket. Each
                                    // of the three entries adds to it separately, so a job with
                                    // all three adds its total three times, spread by the level
                                    // each usage maps to.
                                    if (sKVPrint.Key == Properties.Resources.STR_LOG_CYAN
                                        || sKVPrint.Key == Properties.Resources.STR_LOG_MAGENTA
                                        || sKVPrint.Key == Properties.Resources.STR_LOG_YELLOW)
                                    {
                                        int total = 0;
                                        // The colour page total is the running colour pages plus
                                        // the running white-and-clear pages. For example, 10 and 2
                                        // give 12.
                                        if (dictTotal.ContainsKey(Properties.Resources.STR_XML_COLORPAGE))
                                        {
                                            total += dictTotal[Properties.Resources.STR_XML_COLORPAGE][Properties.Resources.STR_LOG_NUMPAGE];
                                        }
                                        if (dictTotal.ContainsKey(Properties.Resources.STR_XML_WHITECLEARPAGE))
                                        {
                                            total += dictTotal[Properties.Resources.STR_XML_WHITECLEARPAGE][Properties.Resources.STR_LOG_NUMPAGE];
                                        }

                                        int level = 0;
                                        string tmpUsage = (string)sKVPrint.Value;

                                        // With the display flag on, the raw usage is added as an
                                        // integer to a single colour toner counter and no level is
                                        // computed.
                                        if (IsDisplayRealValue())
                                        {
                                            if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_TONERCOLOR))
                                            {
                                                Dictionary<string, int> dict = new Dictionary<string, int>();
                                                dict.Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                                dictTotal.Add(Properties.Resources.STR_LOG_TONERCOLOR, dict);
                                            }
                                            if (!dictTotal[Properties.Resources.STR_LOG_TONERCOLOR].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_LOG_TONERCOLOR].Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_LOG_TONERCOLOR][Properties.Resources.STR_LOG_TONERUSAGE] += int.Parse(tmpUsage);
                                        }
                                        else
                                        {
                                            // With the flag off, the usage string is parsed as a
                                            // cost number and mapped to a level by the formula
                                            // manager using the page total. An empty usage leaves
                                            // the level at 0.
                                            if(tmpUsage != null && tmpUsage != string.Empty)
                                                level = JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(GetInstance().ParseStringToDouble(tmpUsage), total);

                                            // The level is appended to the prefix to form the
                                            // bucket key. For example, level 3 uses the colour
                                            // toner level prefix followed by "3".
                                            if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_COLORTONERLEVEL + level.ToString()))
                                            {
                                                Dictionary<string, int> dict = new Dictionary<string, int>();
                                                dict.Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                                dictTotal.Add(Properties.Resources.STR_LOG_COLORTONERLEVEL + level.ToString(), dict);
                                            }
                                            if (!dictTotal[Properties.Resources.STR_LOG_COLORTONERLEVEL + level.ToString()].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_LOG_COLORTONERLEVEL + level.ToString()].Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                            }
                                            // The level bucket gains the page total, not the
                                            // usage. Buckets count pages per toner level.
                                            dictTotal[Properties.Resources.STR_LOG_COLORTONERLEVEL + level.ToString()][Properties.Resources.STR_LOG_TONERUSAGE] += total;
                                        }
                                    }
                                    else if (sKVPrint.Key == Properties.Resources.STR_LOG_BLACK)
                                    {
                                        int total = 0;
                                        if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_NUMPAGE))
                                        {
                                            // Black's page total starts from the running page
                                            // count of all jobs so far, read from the job-level
                                            // page counter rather than the per-page detail.
                                            total += dictTotal[Properties.Resources.STR_LOG_NUMPAGE][Properties.Resources.STR_LOG_NUMPAGE];
                                        }
                                        if (dictTotal.ContainsKey(Properties.Resources.STR_XML_WHITECLEARONLYPAGE))
                                        {
                                            // White-and-clear-only pages are removed from the
                                            // black total. For example, 10 total pages with 2 such
                                            // pages give 8.
                                            total -= dictTotal[Properties.Resources.STR_XML_WHITECLEARONLYPAGE][Properties.Resources.STR_LOG_NUMPAGE];
                                        }

                                        int level = 0;
                                        string tmpUsage = (string)sKVPrint.Value;

                                        if (IsDisplayRealValue())
                                        {
                                            if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_TONERMONO))
                                            {
                                                Dictionary<string, int> dict = new Dictionary<string, int>();
                                                dict.Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                                dictTotal.Add(Properties.Resources.STR_LOG_TONERMONO, dict);
                                            }
                                            if (!dictTotal[Properties.Resources.STR_LOG_TONERMONO].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_LOG_TONERMONO].Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_LOG_TONERMONO][Properties.Resources.STR_LOG_TONERUSAGE] += int.Parse(tmpUsage);
                                        }
                                        else
                                        {
                                            if (tmpUsage != null && tmpUsage != string.Empty)
                                                level = JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(GetInstance().ParseStringToDouble(tmpUsage), total);

                                            if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_MONOTONERLEVEL + level.ToString()))
                                            {
                                                Dictionary<string, int> dict = new Dictionary<string, int>();
                                                dict.Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                                dictTotal.Add(Properties.Resources.STR_LOG_MONOTONERLEVEL + level.ToString(), dict);
                                            }
                                            if (!dictTotal[Properties.Resources.STR_LOG_MONOTONERLEVEL + level.ToString()].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_LOG_MONOTONERLEVEL + level.ToString()].Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_LOG_MONOTONERLEVEL + level.ToString()][Properties.Resources.STR_LOG_TONERUSAGE] += total;
                                        }
                                    }
                                    else if (sKVPrint.Key == Properties.Resources.STR_LOG_WHITE)
                                    {
                                        // White toner counts the running white-and-clear pages
                                        // plus the white-and-clear-only pages. For example, 2 and
                                        // 3 give 5.
                                        int total = 0;
                                        if (dictTotal.ContainsKey(Properties.Resources.STR_XML_WHITECLEARPAGE))
                                        {
                                            total += dictTotal[Properties.Resources.STR_XML_WHITECLEARPAGE][Properties.Resources.STR_LOG_NUMPAGE];
                                        }
                                        if (dictTotal.ContainsKey(Properties.Resources.STR_XML_WHITECLEARONLYPAGE))
                                        {
                                            total += dictTotal[Properties.Resources.STR_XML_WHITECLEARONLYPAGE][Properties.Resources.STR_LOG_NUMPAGE];
                                        }

                                        int level = 0;
                                        string tmpUsage = (string)sKVPrint.Value;

                                        if (IsDisplayRealValue())
                                        {
                                            if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_TONERWHITE))
                                            {
                                                Dictionary<string, int> dict = new Dictionary<string, int>();
                                                dict.Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                                dictTotal.Add(Properties.Resources.STR_LOG_TONERWHITE, dict);
                                            }
                                            if (!dictTotal[Properties.Resources.STR_LOG_TONERWHITE].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_LOG_TONERWHITE].Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                            }
                                            // The real-value path for white keeps its own counter,
                                            // separate from the colour and mono ones.
                                            dictTotal[Properties.Resources.STR_LOG_TONERWHITE][Properties.Resources.STR_LOG_TONERUSAGE] += int.Parse(tmpUsage);
                                        }
                                        else
                                        {
                                            if (tmpUsage != null && tmpUsage != string.Empty)
                                                level = JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(GetInstance().ParseStringToDouble(tmpUsage), total);

                                            if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_WHITETONERLEVEL + level.ToString()))
                                            {
                                                Dictionary<string, int> dict = new Dictionary<string, int>();
                                                dict.Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                                dictTotal.Add(Properties.Resources.STR_LOG_WHITETONERLEVEL + level.ToString(), dict);
                                            }
                                            if (!dictTotal[Properties.Resources.STR_LOG_WHITETONERLEVEL + level.ToString()].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_LOG_WHITETONERLEVEL + level.ToString()].Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_LOG_WHITETONERLEVEL + level.ToString()][Properties.Resources.STR_LOG_TONERUSAGE] += total;
                                        }
                                    }
                                    else if (sKVPrint.Key == Properties.Resources.STR_LOG_CLEAR)
                                    {
                                        // Clear toner uses the same page total as white, taken
                                        // from the same two counters, but keeps separate level
                                        // buckets and a separate real-value counter.
                                        int total = 0;
                                        if (dictTotal.ContainsKey(Properties.Resources.STR_XML_WHITECLEARPAGE))
                                        {
                                            total += dictTotal[Properties.Resources.STR_XML_WHITECLEARPAGE][Properties.Resources.STR_LOG_NUMPAGE];
                                        }
                                        if (dictTotal.ContainsKey(Properties.Resources.STR_XML_WHITECLEARONLYPAGE))
                                        {
                                            total += dictTotal[Properties.Resources.STR_XML_WHITECLEARONLYPAGE][Properties.Resources.STR_LOG_NUMPAGE];
                                        }

                                        int level = 0;
                                        string tmpUsage = (string)sKVPrint.Value;

                                        if (IsDisplayRealValue())
                                        {
                                            if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_TONERCLEAR))
                                            {
                                                Dictionary<string, int> dict = new Dictionary<string, int>();
                                                dict.Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                                dictTotal.Add(Properties.Resources.STR_LOG_TONERCLEAR, dict);
                                            }
                                            if (!dictTotal[Properties.Resources.STR_LOG_TONERCLEAR].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_LOG_TONERCLEAR].Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_LOG_TONERCLEAR][Properties.Resources.STR_LOG_TONERUSAGE] += int.Parse(tmpUsage);
                                        }
                                        else
                                        {
                                            if (tmpUsage != null && tmpUsage != string.Empty)
                                                level = JobAccountFormulaManager.GetInstance().GetUsageTonerLevel(GetInstance().ParseStringToDouble(tmpUsage), total);

                                            if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_CLEARTONERLEVEL + level.ToString()))
                                            {
                                                Dictionary<string, int> dict = new Dictionary<string, int>();
                                                dict.Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                                dictTotal.Add(Properties.Resources.STR_LOG_CLEARTONERLEVEL + level.ToString(), dict);
                                            }
                                            if (!dictTotal[Properties.Resources.STR_LOG_CLEARTONERLEVEL + level.ToString()].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                            {
                                                dictTotal[Properties.Resources.STR_LOG_CLEARTONERLEVEL + level.ToString()].Add(Properties.Resources.STR_LOG_TONERUSAGE, 0);
                                            }
                                            dictTotal[Properties.Resources.STR_LOG_CLEARTONERLEVEL + level.ToString()][Properties.Resources.STR_LOG_TONERUSAGE] += total;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Initialize DRUM usage and TONER level
                {
                    // These resets set running counters to 0, which also discards what earlier
                    // jobs added to them. They run only after the toner section, so this job's own
                    // additions are wiped too. isClearWhite is tested first, so isMonoJob matters
                    // only for jobs that used white or clear pages.
                    if (isClearWhite)
                    {
                        // No white/clear pages and no colour pages: colour toner level buckets,
                        // the colour drum level, the cyan, magenta and yellow drums and the
                        // real-value colour toner counter are all zeroed.
                        if (isClearJobLog)
                        {
                            // Levels run from 0 up to one less than the configured level count,
                            // matching the keys the toner section builds from a level number. Only
                            // buckets that already exist are touched.
                            for (int lvl = 0; lvl < int.Parse(Properties.Resources.STR_NUM_TONERLEVEL); lvl++)
                            {
                                if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_COLORTONERLEVEL + lvl.ToString()))
                                {
                                    if (dictTotal[Properties.Resources.STR_LOG_COLORTONERLEVEL + lvl.ToString()].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                        dictTotal[Properties.Resources.STR_LOG_COLORTONERLEVEL + lvl.ToString()][Properties.Resources.STR_LOG_TONERUSAGE] = 0;
                                }
                            }

                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_COLORDRUMLEVEL))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMCYAN))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMCYAN].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMCYAN][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMMAGENTA))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMYELLOW))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_TONERCOLOR))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_TONERCOLOR].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_TONERCOLOR][Properties.Resources.STR_LOG_TONERUSAGE] = 0;
                            }
                        }
                        else if (((infoVelrotroSystem & 0x2) != 0))
                        {
                            // Colour pages present, no white/clear pages, and bit 0x2 set: only
                            // the colour drum level and the cyan, magenta and yellow drums are
                            // zeroed. Toner buckets are kept. With both bits set, for example a
                            // value of 6, only this branch runs.
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_COLORDRUMLEVEL))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMCYAN))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMCYAN].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMCYAN][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMMAGENTA))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMYELLOW))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                        }
                        else if (((infoVelrotroSystem & 0x4) != 0))
                        {
                            // Bit 0x4 without bit 0x2 zeroes the same drums as the 0x2 branch plus
                            // the mono drum level and the black drum. With neither bit set, a
                            // colour job without white/clear pages keeps all totals.
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_COLORDRUMLEVEL))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_MONODRUMLEVEL))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_MONODRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_MONODRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMCYAN))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMCYAN].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMCYAN][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMMAGENTA))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMYELLOW))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMBLACK))
                            {
                                if(dictTotal[Properties.Resources.STR_LOG_DRUMBLACK].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_DRUMBLACK][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                            }
                        }
                    }
                    else if (isMonoJob)
                    {
                        // Reached only when the job had white or clear pages but no colour, mono
                        // or extra1 pages, which means extra2 pages alone. Colour and mono toner
                        // level buckets, the colour drums and both real-value toner counters are
                        // zeroed.
                        for (int lvl = 0; lvl < int.Parse(Properties.Resources.STR_NUM_TONERLEVEL); lvl++)
                        {
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_COLORTONERLEVEL + lvl.ToString()))
                            {
                                if (dictTotal[Properties.Resources.STR_LOG_COLORTONERLEVEL + lvl.ToString()].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_COLORTONERLEVEL + lvl.ToString()][Properties.Resources.STR_LOG_TONERUSAGE] = 0;
                            }
                            if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_MONOTONERLEVEL + lvl.ToString()))
                            {
                                if (dictTotal[Properties.Resources.STR_LOG_MONOTONERLEVEL + lvl.ToString()].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                    dictTotal[Properties.Resources.STR_LOG_MONOTONERLEVEL + lvl.ToString()][Properties.Resources.STR_LOG_TONERUSAGE] = 0;
                            }
                        }
                        if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_COLORDRUMLEVEL))
                        {
                            if(dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                dictTotal[Properties.Resources.STR_LOG_COLORDRUMLEVEL][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                        }
                        if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMCYAN))
                        {
                            if(dictTotal[Properties.Resources.STR_LOG_DRUMCYAN].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                dictTotal[Properties.Resources.STR_LOG_DRUMCYAN][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                        }
                        if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMMAGENTA))
                        {
                            if(dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                dictTotal[Properties.Resources.STR_LOG_DRUMMAGENTA][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                        }
                        if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_DRUMYELLOW))
                        {
                            if(dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW].ContainsKey(Properties.Resources.STR_LOG_DRUMUSAGE))
                                dictTotal[Properties.Resources.STR_LOG_DRUMYELLOW][Properties.Resources.STR_LOG_DRUMUSAGE] = 0;
                        }
                        if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_TONERCOLOR))
                        {
                            if(dictTotal[Properties.Resources.STR_LOG_TONERCOLOR].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                dictTotal[Properties.Resources.STR_LOG_TONERCOLOR][Properties.Resources.STR_LOG_TONERUSAGE] = 0;
                        }
                        if (dictTotal.ContainsKey(Properties.Resources.STR_LOG_TONERMONO))
                        {
                            if(dictTotal[Properties.Resources.STR_LOG_TONERMONO].ContainsKey(Properties.Resources.STR_LOG_TONERUSAGE))
                                dictTotal[Properties.Resources.STR_LOG_TONERMONO][Properties.Resources.STR_LOG_TONERUSAGE] = 0;
                        }
                    }
                }

                // paperfeed total infomation
                {
                    // The paper-feed list must also be present as a key, possibly null. Each pair
                    // names a tray and its sheet count, and each tray gets its own outer entry.
                    List<PrinterJobLogProperty> papers = (List<PrinterJobLogProperty>)properties[Properties.Resources.STR_LOG_PAPERFEED];
                    
                    if (null != papers)
                    {
                        foreach (PrinterJobLogProperty paper in papers)
                        {
                            List<KeyValuePair<string, object>> list = paper.GetAllKeyAndValues();

                            if(null != list)
                            {
                                foreach (KeyValuePair<string, object> sKVPrint in list)
                                {

                                    string key;

                                    // A tray reported as other is totalled under the dedicated
                                    // other-tray key so it does not share an entry with the other
                                    // size or media type.
                                    if (sKVPrint.Key == Properties.Resources.STR_LOG_OTHER)
                                    {
                                        key = Properties.Resources.STR_LOG_OTHERTRAY;
                                    }
                                    else
                                    {
                                        key = sKVPrint.Key;
                                    }

                                    if (!dictTotal.ContainsKey(key))
                                    {
                                        Dictionary<string, int> dict = new Dictionary<string, int>();
                                        dict.Add(Properties.Resources.STR_LOG_PAPERFEED, 0);
                                        dictTotal.Add(key, dict);
                                    }
                                    string tmpUsage = (string)sKVPrint.Value;
                                    if (tmpUsage != null && tmpUsage != string.Empty)
                                    {
                                        if (!dictTotal[key].ContainsKey(Properties.Resources.STR_LOG_PAPERFEED))
                                        {
                                            dictTotal[key].Add(Properties.Resources.STR_LOG_PAPERFEED, 0);
                                        }

                                        // Feed counts accumulate per tray across jobs. For
                                        // example, "50" then "25" for one tray leave 75.
                                        dictTotal[key][Properties.Resources.STR_LOG_PAPERFEED] += int.Parse(tmpUsage);
                                    }
                                }

                            }

                        }
                    }

                    // Staple total information
                    if (properties.ContainsKey(Properties.Resources.STR_LOG_STAPLE))
                    {
                        // Staples are optional, unlike the list entries, and are checked with
                        // ContainsKey first. The entry is created even when the value is empty.
                        if (!dictTotal.ContainsKey(Properties.Resources.STR_LOG_STAPLE))
                        {
                            Dictionary<string, int> dict = new Dictionary<string, int>();
                            dict.Add(Properties.Resources.STR_LOG_STAPLE, 0);
                            dictTotal.Add(Properties.Resources.STR_LOG_STAPLE, dict);
                        }
                        
                        string staple = (string)properties[Properties.Resources.STR_LOG_STAPLE];
                        if (staple != null && staple != string.Empty)
                        {
                            if (!dictTotal[Properties.Resources.STR_LOG_STAPLE].ContainsKey(Properties.Resources.STR_LOG_STAPLE))
                            {
                                dictTotal[Properties.Resources.STR_LOG_STAPLE].Add(Properties.Resources.STR_LOG_STAPLE, 0);
                            }
                            dictTotal[Properties.Resources.STR_LOG_STAPLE][Properties.Resources.STR_LOG_STAPLE] += int.Parse(staple);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses a cost string to a double. It returns 0 for null or empty text and also whenever
        /// the cost decimal count is below 2, whatever the text says.
        /// </summary>
        public double ParseStringToDouble(string st)
        {
            if (null != st && string.Empty != st)
            {
                // The decimal count is fetched only while the cache is 0, so one successful
                // non-zero load serves every later call on the shared instance.
                if (0 == costdecimal)
                {
                    costdecimal = JobAccountFormulaManager.GetInstance().GetCostDecimal();
                }

                if (costdecimal >= 2)
                {
                    // A freshly built NumberFormatInfo is culture-independent, so "." is the
                    // decimal separator and "," the group separator regardless of the machine's
                    // culture. For example, "1,234.5" parses to 1234.5. Text using a comma as the
                    // decimal mark does not parse that way.
                    System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                    numberFormat.PercentDecimalDigits = costdecimal - 2;
                    numberFormat.NumberDecimalDigits = costdecimal;

                    return Double.Parse(st, numberFormat);
                }
                else
                {
                    // Below two decimals the method gives up and returns 0, so callers cannot tell
                    // a zero cost from an unusable setting.
                    return (double)0;
                }
            }
            else
            {
                return (double)0;
            }
        }

        /// <summary>
        /// Formats a double with the same culture-independent separators as ParseStringToDouble, so
        /// a value written here can be read back there. It returns an empty string when the cost
        /// decimal count is below 2.
        /// </summary>
        public string ParseDoubleToString(double db)
        {
            // Get decimal digit
            if (0 == costdecimal)
            {
                // Shares the cached decimal count with ParseStringToDouble, so whichever method
                // runs first loads it for both.
                costdecimal = JobAccountFormulaManager.GetInstance().GetCostDecimal();
            }

            if (costdecimal >= 2)
            {
                System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                numberFormat.PercentDecimalDigits = costdecimal - 2;
                numberFormat.NumberDecimalDigits = costdecimal;

                // ToString without a format string uses the general format. For example, 1234.5
                // becomes "1234.5" with no group separator.
                return db.ToString(numberFormat);
            }
            else
            {
                // An empty string, not "0", signals that the decimal setting is too small, so
                // callers can tell it apart from a real value.
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the instant one millisecond after dt, measured from a fixed reference date. It
        /// can serve as an exclusive lower bound that skips past dt.
        /// </summary>
        public DateTime GetNextFromDateTime(DateTime dt)
        {
            DateTime zeroDt = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            TimeSpan subtraction = dt - zeroDt;
            // The span is converted to milliseconds and rebuilt. For example, 00:00:00.500 on the
            // reference day gives 500 + 1 = 501 ms, so the result is 00:00:00.501. Dates before
            // the reference give a negative span and come out the same way, and the result's Kind
            // is Unspecified.
            TimeSpan addition = TimeSpan.FromMilliseconds(subtraction.TotalMilliseconds + 1);
            return zeroDt + addition;
        }

        // Get ERROR LOG Path
        public string GetLogPath()
        {
            return @"C:\temp\err.log";
        }

        /// <summary>
        /// Appends one time-stamped line to the error log file. Failures while writing the line are
        /// swallowed, but failures while opening the file reach the caller.
        /// </summary>
        public void WriteErrorLog(string message)
        {
            string logfile = GetLogPath();
            
            if (null != logfile && string.Empty != logfile)
            {
                // Lines are written in the Shift_JIS encoding, so any tool reading the log must
                // decode it the same way.
                Encoding encode = System.Text.Encoding.GetEncoding("Shift_JIS");

                // The true argument opens the file in append mode and creates it if missing. An
                // exception here, such as a missing folder or denied access, happens before the
                // try block and propagates.
                System.IO.StreamWriter writer = new System.IO.StreamWriter(logfile, true, encode);

                // DateTime.Now is formatted with the current culture, so the timestamp layout
                // depends on the machine's regional settings.
                string logMsg = "Time = " + System.DateTime.Now.ToString() + ", " + message;

                // Write errors are caught and ignored, so logging never interrupts the caller once
                // the file is open.
                try
                {
                    writer.WriteLine(logMsg);
                }
                catch
                {
                }
                finally
                {
                    // Close runs in finally, which flushes the buffered line and releases the file
                    // even when writing failed.
                    writer.Close();
                }
            }
        }
    }
}
