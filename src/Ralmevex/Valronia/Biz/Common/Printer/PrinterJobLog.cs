/*
 * Holds one printer job log as named groups, each a list of PrinterJobLogProperty, along with the
 * printer id and the update time it belongs to. Internal code adds groups with AddProperty, which
 * skips names already present, and replaces groups with SetProperty, which only touches names
 * already present. Readers either get every group converted by its key's parser from
 * PrinterJobLogParser, or look up one value by a plain name or by a "group.key" path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public class PrinterJobLog
    {
        private readonly Dictionary<string, List<PrinterJobLogProperty>> objList;
        private int printerId;
        private DateTime upDateTime;

        internal PrinterJobLog()
        {
            objList = new Dictionary<string, List<PrinterJobLogProperty>>();
        }

        public Dictionary<string, object> GetAllProperties()
        {
            var propertys = new Dictionary<string, object>();

            foreach (var printLogProperty in objList)
            {
                var key = printLogProperty.Key;
                // The shape of each returned value depends on the parser chosen for that group
                // name.
                var parser = PrinterJobLogParser.GetInstance().GetFormatParser(key);
                var proertyValue = parser.GetPropertyValue(printLogProperty.Value);
                propertys.Add(key, proertyValue);
            }
            return propertys;
        }

        public object GetProperty(string propertyKey)
        {
            // For a dotted path such as "PAPER.SIZE", the first pair keyed "SIZE" in any property
            // of group "PAPER" is returned. Only the first two segments are used, and null is
            // returned when nothing matches.
            if (propertyKey.Contains("."))
            {
                var keys = propertyKey.Split(new char[] { '.' });

                foreach (var list in objList.Where(obj => obj.Key == keys[0]).Select(obj => obj.Value))
                {
                    if (list == null)
                    {
                        return null;
                    }
                    foreach (
                        var obj in
                            list.SelectMany(property => property.GetAllKeyAndValues()
                                .Where(keyAndValue => keyAndValue.Key == keys[1])))
                    {
                        return obj.Value;
                    }
                }

                return null;
            }
            // Dictionary keys are unique, so this loop runs at most once.
            foreach (var obj in objList.Where(obj => obj.Key == propertyKey).Select(obj => obj.Value).Select(list => list))
            {
                if (obj == null)
                {
                    return null;
                }
                // A group holding a single property with a single pair of the same name is
                // unwrapped to its bare value, so "SERVICE" gives "print" rather than a list. In
                // every other case the whole list is returned.
                if (obj.Count == 1 && obj[0].GetAllKeyAndValues().Count == 1)
                {
                    var firstKey = obj[0].GetAllKeyAndValues()[0];
                    if (firstKey.Key == propertyKey)
                    {
                        return obj[0].GetAllKeyAndValues()[0].Value;
                    }
                }
                return obj;
            }
            return null;
        }

        internal void AddProperty(Dictionary<string, List<PrinterJobLogProperty>> property)
        {
            foreach (var obj in property.Where(obj => !objList.ContainsKey(obj.Key)))
            {
                objList.Add(obj.Key, obj.Value);
            }
        }

        internal void SetProperty(Dictionary<string, List<PrinterJobLogProperty>> property)
        {
            // Unknown names are ignored, so this method can replace groups but never create them.
            foreach (var obj in property)
            {
                if (objList.ContainsKey(obj.Key))
                {
                    objList[obj.Key] = obj.Value;
                }
            }
        }

        internal Dictionary<string, List<PrinterJobLogProperty>> GetObjects()
        {
            return objList;
        }

        internal void SetPrinterID(int id)
        {
            printerId = id;
        }

        internal void SetUpdateTime(DateTime time)
        {
            upDateTime = time;
        }

        public int GetPrinterID()
        {
            return printerId;
        }

        public DateTime GetUpdateTime()
        {
            return upDateTime;
        }

        /// <summary>
        /// This rewrites SCANPAGEPRINTINFO from "NO PRINT" to "OTHER" for print jobs only.
        /// </summary>
        internal void ScanPagePrintInfoValueProof()
        {
            var service = GetProperty("SERVICE");

            if (service == null)
            {
                return;
            }
            // A group that GetProperty did not unwrap comes back as a List, and its ToString is
            // the type name, so it never matches these strings.
            if (service.ToString() == "print")
            {
                var scanPagePrintInfo = GetProperty("SCANPAGEPRINTINFO");
                if (scanPagePrintInfo == null)
                {
                    return;
                }
                if (scanPagePrintInfo.ToString() == "NO PRINT")
                {
                    const string value = "OTHER";

                    var dic = new Dictionary<string, List<PrinterJobLogProperty>>();
                    var pro = new PrinterJobLogProperty("SCANPAGEPRINTINFO", value);
                    dic.Add("SCANPAGEPRINTINFO", new List<PrinterJobLogProperty> { pro });
                    // SetProperty is enough here because the group is already known to exist.
                    SetProperty(dic);
                }
            }
        }
    }
}
