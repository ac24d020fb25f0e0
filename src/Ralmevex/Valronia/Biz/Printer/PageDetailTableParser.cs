/*
 * Turns a tab-separated page detail table into job log property sets, one per data row, and
 * returns them under the parser's name. The first row supplies extra column names, which are added
 * after the four fixed columns. Later rows fill those columns by position, and a comma-separated
 * cell spreads over consecutive columns. Paper size, media type and media weight parts taken from
 * comma-separated cells are checked against CodeMapping.xml under the Gaia.AbsPath setting, and
 * codes not found there become OTHER.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class PageDetailTableParser : TableLineParser
    {
        const string KEY = "KEY";

        /// <summary>
        /// Cells are assigned by position, so indexes 0 to 3 take these names and header names from
        /// the first row follow from index 4.
        /// </summary>
        readonly List<string> columns = new List<string>() { "PAPERSIZE", "MEDIATYPE", "MEDIAWEIGHT", "DUPLEX" };
        public PageDetailTableParser(string s)
            : base(s)
        {}

        protected override Dictionary<string, List<PrinterJobLogProperty>> DoParseProperty(ValueGetter getter, int headerCount)
        {
            List<PrinterJobLogProperty> events = new List<PrinterJobLogProperty>();
            // With fewer than two rows there is no data row, so an empty list is returned under
            // the parser's name.
            if (headerCount < 2)
            {
                return new Dictionary<string, List<PrinterJobLogProperty>>() { { name, events } };
            }

            //第一行动态列
            foreach (var v in from value in Regex.Split(getter.Next(1).Trim(), "\t")
                              where value.Trim().ToUpperInvariant() != KEY
                              select value)
            {
                // Runs of spaces are removed, so a header "Page Count" becomes column "PageCount".
                // Cells equal to KEY, ignoring case and surrounding spaces, are skipped here and
                // in each data row.
                columns.Add(Regex.Replace(v, " +", string.Empty));
            }

            //滤去表头
            for (int i = 2; i <= headerCount; i++)
            {
                // c advances once per stored value so values line up with columns. For example,
                // the row "A4,PLAIN,80\t1" fills PAPERSIZE, MEDIATYPE and MEDIAWEIGHT from its
                // first cell and DUPLEX from its second.
                int c = 0;
                PrinterJobLogProperty p = new PrinterJobLogProperty();
                foreach (var v in from value in Regex.Split(getter.Next(i).Trim(), "\t")
                                  where value.Trim().ToUpperInvariant() != KEY
                                  select value)
                {
                    if (v.Contains(','))
                    {
                        string[] values = v.Split(',');
                        foreach (var part in values)
                        {
                            if (columns[c] == "PAPERSIZE" || columns[c] == "MEDIATYPE" || columns[c] == "MEDIAWEIGHT")
                            {
                                string mappedPart = CorrectionOtherPageDetailValues(columns[c], part);
                                p.AddProperty(columns[c], mappedPart);
                            }
                            else
                            {
                                p.AddProperty(columns[c], part);
                            }
                            c++;
                        }
                    }
                    else
                    {
                        // A cell without commas is stored as read, with no code mapping.
                        p.AddProperty(columns[c], v);
                        c++;
                    }
                }
                events.Add(p);
            }

            return new Dictionary<string, List<PrinterJobLogProperty>>() {{name, events}};
        }



        public override object GetPropertyValue(List<PrinterJobLogProperty> value)
        {
            // Hands the parsed list back unchanged.
            return value;
        }

        /// <summary>
        /// 相应的Mapping匹配
        /// </summary>
        private string CorrectionOtherPageDetailValues(string type, string value)
        {
            // The mapping file is read again on each call.
            string filePath = System.IO.Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\Aggregate\\CodeMapping.xml");
            XmlDocument document = new XmlDocument();
            // A null resolver stops the loader from fetching external resources that the file
            // refers to.
            document.XmlResolver = null;
            document.Load(filePath);
            XmlNode mappingPageDetailSize = document.SelectSingleNode("codemapping/type[@id='JobLogPaperSize']");
            XmlNode mappingPageDetailType = document.SelectSingleNode("codemapping/type[@id='JobLogPaperType']");
            XmlNode mappingPageDetailWeight = document.SelectSingleNode("codemapping/type[@id='JobLogPaperWeight']");

            if (type !=null)
            {
                if (type == "PAPERSIZE" && mappingPageDetailSize != null)
                {
                    if (HasCode(mappingPageDetailSize, value))
                    {
                        return value;
                    } 
                    return "OTHER";
                }
                else if (type == "MEDIATYPE" && mappingPageDetailType != null)
                {
                    if (HasCode(mappingPageDetailType, value))
                    {
                        return value;
                    } 
                    return "OTHER";
                }
                else if (type == "MEDIAWEIGHT" && mappingPageDetailWeight != null)
                {
                    if (HasCode(mappingPageDetailWeight, value))
                    {
                        return value;
                    } 
                    return "OTHER";
                }
            }
             // Reached when type is null or the mapping section for its type is absent, so the
             // value becomes an empty string.
             return string.Empty;
            
        }

        /// <summary>
        /// True only if an item child of the mapping node has a code attribute exactly equal to the
        /// value, with case counted.
        /// </summary>
        private static bool HasCode(XmlNode mapping, string value)
        {
            XmlNodeList items = mapping.SelectNodes("item");
            if (items == null)
            {
                return false;
            }
            foreach (XmlNode item in items)
            {
                XmlAttribute code = item.Attributes == null ? null : item.Attributes["code"];
                if (code != null && code.Value == value)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
