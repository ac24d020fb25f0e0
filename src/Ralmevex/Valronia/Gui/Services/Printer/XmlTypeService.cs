/*
 * Reads an XML file and returns the code/value attribute pairs from the children of each top-level
 * element whose id attribute equals type; if nothing matches, the dictionary is empty.
 */
using System.Collections.Generic;
using System.Xml;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    public class XmlTypeService
    {
        public static Dictionary<string, string> ParseXml(string filePath, string nodeId, string type)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            var xmlData = new Dictionary<string, string>();
            doc.Load(filePath);
            foreach (XmlElement elem in doc.DocumentElement.ChildNodes)
            {
                if (elem.Attributes["id"].Value == type)
                {
                    foreach (XmlElement elems in elem.ChildNodes)
                    {
                        // A code repeated across the matching elements makes Add throw.
                        xmlData.Add(elems.Attributes["code"].Value, elems.Attributes["value"].Value);
                    }
                }
            }
            return xmlData;
        }
    }
}
