/*
 * Turns an XML element into a tree of column definitions and evaluates function expressions
 * against data rows. The XmlNode constructor copies the element's name, id, tagtype and groupby
 * attributes, converts its attributes/attribute children into XmlNodeAttribute objects, and
 * recursively builds an XmlNodeColumn for each direct node child. DoFunction separately parses an
 * expression that names a public static Algorithm method, maps its comma-separated arguments
 * through ChangeParam with a DataRow, and calls the method by reflection.
 */
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Aggregate {
    public partial class XmlNodeColumn : Ralmevex.Valronia.Biz.Common.Aggregate.ColumnView {

        public string NodeId { get; set; }

        public string NodeTagType { get; set; }

        public string NodeName { get; set; }

        public string GroupBy { get; set; }

        /// <summary>
        /// Holds direct node children only; each is built through the same constructor, so deeper
        /// levels hang off their own ChildNodes. Left null by the parameterless and ColumnView
        /// constructors.
        /// </summary>
        public List<XmlNodeColumn> ChildNodes { get; set; }

        public List<XmlNodeAttribute> Attributes { get; set; }

        public XmlNodeColumn() {
        }

        public XmlNodeColumn(XmlNode node)
            : base(node) {
            // A null node skips everything below, leaving both lists null rather than empty.
            if (node != null) {
                if (node.Attributes != null) {
                    if (node.Attributes["name"] != null) {
                        this.NodeName = node.Attributes["name"].Value;
                    }
                    if (node.Attributes["id"] != null) {
                        this.NodeId = node.Attributes["id"].Value;
                    }
                    if (node.Attributes["tagtype"] != null) {
                        this.NodeTagType = node.Attributes["tagtype"].Value;
                    }
                    if (node.Attributes["groupby"] != null) {
                        this.GroupBy = node.Attributes["groupby"].Value;
                    }
                }
                // The XPath is relative, so only attribute elements under this element's own
                // attributes child are read, not those of descendants.
                XmlNodeList attributes = node.SelectNodes("attributes/attribute");
                this.Attributes = this.GetAttributes(attributes);

                XmlNodeList childNodes = node.SelectNodes("node");
                this.ChildNodes = this.GetChildNodes(childNodes);
            }
        }

        /// <summary>
        /// 获取子节点列表
        /// </summary>
        /// <param name="nodes">子节点集合</param>
        /// <returns>列表</returns>
        private List<XmlNodeColumn> GetChildNodes(XmlNodeList nodes) {
            List<XmlNodeColumn> xmlcolumns = new List<XmlNodeColumn>();
            // A null list yields an empty list, so a column parsed from a non-null node has
            // non-null lists.
            if (nodes != null) {
                foreach (XmlNode item in nodes) {
                    XmlNodeColumn column = new XmlNodeColumn(item);
                    xmlcolumns.Add(column);
                }
            }
            return xmlcolumns;
        }

        /// <summary>
        /// 得到属性列表
        /// </summary>
        /// <param name="attributes">属性集合对象</param>
        /// <returns>列表</returns>
        private List<XmlNodeAttribute> GetAttributes(XmlNodeList attributes) {
            List<XmlNodeAttribute> xmcColumnAttributes = new List<XmlNodeAttribute>();
            if (attributes != null) {
                XmlNodeAttribute attribute;
                foreach (XmlNode item in attributes) {
                    attribute = new XmlNodeAttribute();
                    if (item.Attributes != null && item.Attributes["id"] != null) {
                        attribute.Id = item.Attributes["id"].Value;
                    }
                    // An absent default attribute gives null, whereas absent name, value or
                    // formatter child elements give an empty string, so a missing default can be
                    // told apart from an empty one.
                    if (item.Attributes != null && item.Attributes["default"] != null) {
                        attribute.DefaultValue = item.Attributes["default"].Value;
                    } else {
                        attribute.DefaultValue = null;
                    }
                    attribute.Name = GetSingeNodeValue(item, "name");
                    attribute.Value = GetSingeNodeValue(item, "value");
                    attribute.DataFormater = GetSingeNodeValue(item, "dataformater");
                    attribute.DateFormater = GetSingeNodeValue(item, "dateformater");
                    xmcColumnAttributes.Add(attribute);
                }
            }
            return xmcColumnAttributes;
        }

        /// <summary>
        /// 得到单个节点的值
        /// </summary>
        /// <param name="attribute">node对象</param>
        /// <param name="name">节点名称</param>
        /// <returns>节点值</returns>
        private string GetSingeNodeValue(XmlNode attribute, string name) {
            if (attribute == null) {
                return string.Empty;
            }
            if (attribute.SelectSingleNode(name) == null) {
                return string.Empty;
            }
            // Returns the InnerText of the first matching child, which includes the text of any
            // nested elements.
            return attribute.SelectSingleNode(name).InnerText;
        }

        public XmlNodeColumn(ColumnView view)
            : base(view) {
        }

        private string ChangeLanguage(string inner, Dictionary<string, string> langDic) {
            string result = string.Empty;
            // Returns the dictionary's entry for inner if there is one, otherwise inner unchanged.
            if (langDic.TryGetValue(inner, out result)) {
                return result;
            }
            return inner;
        }

        /// <summary>
        /// 执行配置的函数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        public string DoFunction(string data, DataRow dataRow) {
            string result;
            try {
                // For "#f:Sum(a, b)" this match is ":Sum(", and the Substring drops the colon and
                // the opening parenthesis to give "Sum".
                Match methodPrefix = Regex.Match(data, @"\:[\w]+\(");
                string methodName = methodPrefix.ToString().Substring(1, methodPrefix.ToString().Length - 2);
                // Removing the "#f:Sum(" prefix and every ")" leaves "a, b", which splits into "a"
                // and " b"; each piece goes through ChangeParam with the row and is then trimmed,
                // so the method receives string arguments only.
                string param = Regex.Replace(data, @"\#[\w]+:[\w]+\(", "").Replace(")", "");
                string[] splits = param.Split(new Char[] { ',' });
                string[] newParams = new string[splits.Length];
                int index = 0;
                foreach (string temp in splits) {
                    newParams[index] = ChangeParam(temp, dataRow).Trim();
                    index++;
                }
                // The lookup is by name alone; if no such method exists, method is null and the
                // Invoke below throws.
                MethodInfo method = typeof(Algorithm).GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
                object[] methodParam = new object[newParams.Length];
                for (int m = 0; m < newParams.Length; m++) {
                    methodParam[m] = newParams[m];
                }
                result = method.Invoke(null, methodParam).ToString();
            } catch (Exception ex) {
                throw new Common.SystemMonitor.GaiaException(data, ex, Common.SystemMonitor.GaiaError.AggreagteFunction, Common.SystemMonitor.GaiaLevel.Error);
            }
            return result;
        }
    }

    /// <summary>
    /// Holds one attribute entry parsed by GetAttributes; Id and DefaultValue come from XML
    /// attributes, while Name, Value and the formatters come from child element text.
    /// </summary>
    public class XmlNodeAttribute {

        public string Id { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string DateFormater { get; set; }

        public string DataFormater { get; set; }

        public string DefaultValue { get; set; }

        public XmlNodeAttribute() {
        }
    }
}
