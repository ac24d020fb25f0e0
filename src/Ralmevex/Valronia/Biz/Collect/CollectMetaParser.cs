/*
 * Reads a two-level XML file into PropertyInfo objects: each child of the root element becomes one
 * PropertyInfo named by its name attribute, and each child of that becomes a Property with its
 * name and value attributes. Load errors and errors while walking the nodes are each wrapped in
 * their own fatal GaiaException. GetInstance offers a lazily created shared parser; the parser
 * keeps no data between calls, so separate instances behave the same.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Collect
{
    public class CollectMetaParser
    {
        private const string NAME = "name";
        private const string VALUE = "value";

        #region instance
        private static CollectMetaParser collectMetaParser;
        private static volatile object mainLock = new object();

        /// <summary>
        /// Double-checked locking creates the shared instance once even when first called from
        /// several threads.
        /// </summary>
        public static CollectMetaParser GetInstance()
        {
            if (collectMetaParser == null)
            {
                lock (mainLock)
                {
                    if (collectMetaParser == null)
                    {
                        collectMetaParser = new CollectMetaParser();
                    }
                }
            }

            return collectMetaParser;
        }
        #endregion

        public List<PropertyInfo> GetXMLData(string xmlPath)
        {
            if (string.IsNullOrEmpty(xmlPath))
            {
                throw new GaiaException(
                    "the xmlPath is null",
                    GaiaError.ERR_INVALIDPARAM,
                    GaiaLevel.LVL_ERROR);
            }
            List<PropertyInfo> CollectPropertyList = new List<PropertyInfo>();
            XmlDocument xmlDoc = new XmlDocument();
            // Disables resolving external resources such as DTDs referenced by the file.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(xmlPath);
            }
            catch(Exception e)
            {
                GaiaException ex = new GaiaException("xml fail to load", e, GaiaError.ERR_UNKNOWN_ERROR, GaiaLevel.LVL_FATAL);
                throw ex;

            }
            try
            {
                XmlNode xmlRoot = xmlDoc.DocumentElement;
                XmlNodeList collectConditionList = xmlRoot.ChildNodes;
                foreach (XmlNode collectCondition in collectConditionList)
                {
                    PropertyInfo collectConditionInstance = new PropertyInfo();
                    // Every child node is cast to XmlElement, so a comment or other non-element
                    // node makes the cast fail and ends the parse with the node error; a missing
                    // attribute gives an empty string.
                    collectConditionInstance.Name = ((XmlElement)collectCondition).GetAttribute(NAME);
                    XmlNodeList collectResultList = collectCondition.ChildNodes;

                    foreach (XmlNode collectInfo in collectResultList)
                    {
                        Property collectResult = new Property();
                        collectResult.Name = ((XmlElement)collectInfo).GetAttribute(NAME);
                        collectResult.Value = ((XmlElement)collectInfo).GetAttribute(VALUE);
                        collectConditionInstance.PropertyList.Add(collectResult);
                    }

                    CollectPropertyList.Add(collectConditionInstance);  
                }
       
            }
            catch (Exception e)
            {
                GaiaException ex = new GaiaException("don't find the node", e, GaiaError.ERR_UNKNOWN_ERROR, GaiaLevel.LVL_FATAL);
                throw ex;
            }

            // An empty root element gives an empty list.
            return CollectPropertyList;
        }
    }
}
