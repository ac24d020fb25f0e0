/*
 * Reads a printer meta XML file in which each child of the root element describes one field
 * through a Name attribute and an optional Type attribute. The base class keeps the path in
 * metaFile, and subclasses set it in their constructor. The file is loaded again on every call, so
 * edits to it show up on the next call. PrinterGroupMetaParser is one such subclass: it is created
 * once per process and points at the group info file under the Gaia.AbsPath setting.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class MetaParser
    {
        private static volatile object mainLock = new object();

        protected string metaFile;

        private static volatile PrinterGroupMetaParser instance;

        protected MetaParser()
        {
            
        }

        public virtual Dictionary<string, string> GetPropertys()
        {
         Dictionary<string, string> properties = new Dictionary<string, string>();
            {
                XmlDocument metaXmlDocument = new XmlDocument();
                // With no resolver set, the load does not fetch external DTDs or entities that the
                // file refers to.
                metaXmlDocument.XmlResolver = null;
                // Load throws if metaFile is null or the file is missing or malformed, and nothing
                // here catches it.
                metaXmlDocument.Load(metaFile);
                XmlElement metaRootNode = metaXmlDocument.DocumentElement;
                if (metaRootNode != null)
                {
                    // Children without a Name attribute, and the child named "Map", are skipped.
                    // Every child of the root must be an element, since the typed range variable
                    // casts each node and fails on comments or text.
                    foreach (XmlElement node in
                        from XmlElement node in metaRootNode.ChildNodes
                        where node.Attributes[PrinterMetaFixedAttribute.Name.ToString()] != null &&
                              node.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value != "Map"
                        select node)
                    {
                        // Only the names matter, so every value is null. A name that appears twice
                        // in the file makes Add throw.
                        properties.Add(node.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value, null);
                    }
                }
                }
                return properties;
        }

        public virtual Dictionary<string, PrinterMetaType> GetColumns()
        {
            Dictionary<string, PrinterMetaType> columns = new Dictionary<string, PrinterMetaType>();
            {
                XmlDocument metaXmlDocument = new XmlDocument();
                metaXmlDocument.XmlResolver = null;
                metaXmlDocument.Load(metaFile);
                XmlElement metaRootNode = metaXmlDocument.DocumentElement;
                if (metaRootNode != null)
                {
                    foreach (XmlElement node in metaRootNode.ChildNodes)
                    {
                        PrinterMetaType type;
                        // A missing Type attribute gives VarChar. A present Type must be text that
                        // Enum.Parse accepts for PrinterMetaType, and the match is case-sensitive.
                        if (node.Attributes[PrinterMetaFixedAttribute.Type.ToString()] == null)
                        {
                            type = PrinterMetaType.VarChar;
                        }
                        else
                        {
                            type =
                                (PrinterMetaType)
                                    (System.Enum.Parse(typeof(PrinterMetaType),
                                        node.Attributes[PrinterMetaFixedAttribute.Type.ToString()].Value));
                        }
                        // Unlike GetPropertys, no child is skipped here: a child without Name
                        // throws, and "Map" is added as a column.
                        columns.Add(node.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value, type);
                    }
                }
                }
                return columns;
        }

    }

    public class PrinterGroupMetaParser : MetaParser
    {
        private static volatile object mainLock = new object();

        private static volatile PrinterGroupMetaParser instance;

        protected PrinterGroupMetaParser()
        {
            base.metaFile =
                Path.Combine(
                    SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                    "xml\\Printer\\GroupMeta\\PrinterGroupInfo.xml");
        }
        /// <summary>
        /// Double-checked creation: the outer null test avoids the lock once the instance exists,
        /// and the inner test stops two threads that both saw null from each building one.
        /// </summary>
        public static PrinterGroupMetaParser GetInstance()
        {
            if (instance == null)
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new PrinterGroupMetaParser();
                    }
                }
            }

            return instance;
        }
        
    }
}
