/*
 * Builds a column from an XML column node and turns one DataRow into cell text. The constructor
 * lets the base class read the node first. It then reads fill color, alignment, the datas list and
 * nested cells and rows, where each nested node becomes a FileColumn of its own, and last applies
 * the simple child elements. ToHtml, GetDataValue and GetDataValues share one rule: a data string
 * starting with "#function", in any case, goes through DoFunction, which calls a public static
 * method of Algorithm by name. Any other string is read from the row.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using System.Data;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// 使用文件格式的文本
    /// </summary>
    public class FileColumn : ColumnView
    {
        /// <summary>
        /// 获取或入单元格的背景色
        /// </summary>
        /// <value>The color of the interior.</value>
        public System.Drawing.Color InteriorColor { get; set; }

        /// <summary>
        /// 获取或设置单元格的水平对齐方式
        /// </summary>
        /// <value>The horizontal alignment.</value>
        public XlHAlign HorizontalAlignment { get; set; }

        /// <summary>
        /// 获取或设置单元格的垂直对齐方式
        /// </summary>
        /// <value>The vertical alignment.</value>
        public XlVAlign VerticalAlignment { get; set; }

        /// <summary>
        /// 日期格式转换器，专门用于转换日期的格式
        /// </summary>
        /// <value>The date formater.</value>
        public string DateFormater
        {
            get;
            set;
        }

        /// <summary>
        /// 数据格式转换器 专门用于转换数值或文本的格式
        /// </summary>
        /// <value>The data formater.</value>
        public string DataFormater
        {
            get;
            set;
        }

        /// <summary>
        /// 追加信息
        /// </summary>
        /// <value>The append to.</value>
        public string AppendTo
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 格式标识 每个单元格都有唯一的标识
        /// </summary>
        /// <value>The column id.</value>
        public string ColumnId
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 单元格占行数
        /// </summary>
        /// <value>The size of the row.</value>
        public int RowSize
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或，专门用于文本聚合，表示文本图像叠加内容
        /// </summary>
        /// <value>The datas.</value>
        public List<string> Datas
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 用于将每列的数据分成多类
        /// </summary>
        /// <value>The cells.</value>
        public List<FileColumn> Cells
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 行
        /// </summary>
        /// <value>The rows.</value>
        public List<FileColumn> Rows
        {
            get;
            set;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FileColumn()
        {
        }

        /// <summary>
        /// 构造函数，可根据节点来自定义信息
        /// </summary>
        /// <param name="node">节点</param>
        public FileColumn(XmlNode node)
            : base(node)
        {
            //背景色
            XmlNode color = node.SelectSingleNode("interior/color[@type='rgb']");
            // The color is taken only from an interior/color element whose type attribute is
            // 'rgb'; without one, InteriorColor keeps its default, System.Drawing.Color.Empty.
            if (color != null)
            {
                this.InteriorColor = GetColor(color);
            }

            //水平对齐
            this.HorizontalAlignment = this.GetHorizontalAlignment(node.SelectSingleNode("align/horizon"));

            //垂直对齐
            this.VerticalAlignment = this.GetVerticalAlignment(node.SelectSingleNode("align/vertical"));

            //数据域
            this.Datas = this.GetDatas(node.SelectSingleNode("datas"));
            // Cells and Rows are built through the node constructor, so a nested cell with its own
            // cells/cell or rows/row children is parsed the same way, as deep as the XML goes.
            // These two lists and Datas are empty, not null, when nothing matches.
            this.Cells = this.SetCells(node.SelectNodes("cells/cell"));
            this.Rows = this.SetRows(node.SelectNodes("rows/row"));
            // Assigned after the base constructor has run, so whatever it set is replaced with
            // true. A visible child element in the loop below can still turn the column off.
            this.Visible = true;
            // ColumnId is set only from a non-empty id attribute; otherwise it stays null.
            if (node.Attributes != null && node.Attributes["id"] != null && !string.IsNullOrEmpty(node.Attributes["id"].Value))
            {
                this.ColumnId = node.Attributes["id"].Value;
            }

            // Child names are compared in any case and applied in document order, so a repeated
            // element wins over earlier ones. The data format is read from a 'dataformat' element
            // and the row span from 'rowspan'.
            foreach (XmlNode child in node.ChildNodes)
            {
                //日期格式化
                if (child.Name.ToLowerInvariant() == "dateformater")
                {
                    // An empty dateformater element still sets a format, 'yyyy-MM-dd'. With no
                    // such element, DateFormater stays null.
                    this.DateFormater = string.IsNullOrEmpty(child.InnerText) ? "yyyy-MM-dd" : child.InnerText;
                }

                //数据格式化
                if (child.Name.ToLowerInvariant() == "dataformat")
                {
                    // Likewise, an empty dataformat element gives '{0}', and a missing one leaves
                    // DataFormater null.
                    this.DataFormater = string.IsNullOrEmpty(child.InnerText) ? "{0}" : child.InnerText;
                }

                //追加内容
                if (child.Name.ToLowerInvariant() == "appendto")
                {
                    this.AppendTo = string.IsNullOrEmpty(child.InnerText) ? string.Empty : child.InnerText;
                }

                //行大小
                if (child.Name.ToLowerInvariant() == "rowspan")
                {
                    int rowSize = 0;
                    // A rowspan that is not an integer leaves RowSize unchanged: 0, unless an
                    // earlier rowspan element set it.
                    if (int.TryParse(child.InnerText, out rowSize))
                    {
                        this.RowSize = rowSize;
                    }
                }

                //是否可见
                if (child.Name.ToLowerInvariant() == "visible")
                {
                    string content = child.InnerText.Trim();
                    int visible = 0;
                    // The trimmed text is first read as an integer: 0 hides, 1 shows, and any
                    // other integer such as 2 leaves Visible as it was. In every integer case,
                    // continue skips the boolean test below.
                    if (int.TryParse(content, out visible))
                    {
                        switch (visible)
                        {
                            case 0:
                                this.Visible = false;
                                continue;
                            case 1:
                                this.Visible = true;
                                continue;
                            default:
                                continue;
                        }
                    }

                    bool visibleB = false;
                    // Text that is not an integer is tried as a boolean, so 'True' or 'false' work
                    // in any case. Anything else, such as 'yes', leaves Visible unchanged.
                    if (bool.TryParse(content, out visibleB))
                    {
                        this.Visible = visibleB;
                    }
                }
            }
        }

        /// <summary>
        /// 设置行
        /// </summary>
        /// <param name="xmlNodeList">列表</param>
        /// <returns></returns>
        private List<FileColumn> SetRows(XmlNodeList xmlNodeList)
        {
            List<FileColumn> rows = new List<FileColumn>();
            if (xmlNodeList != null && xmlNodeList.Count > 0)
            {
                foreach (XmlNode cell in xmlNodeList)
                {
                    rows.Add(new FileColumn(cell));
                }
            }

            return rows;
        }

        /// <summary>
        /// 设置单元格
        /// </summary>
        /// <param name="xmlNodeList">列表</param>
        /// <returns></returns>
        private List<FileColumn> SetCells(XmlNodeList xmlNodeList)
        {
            List<FileColumn> cells = new List<FileColumn>();
            if (xmlNodeList != null && xmlNodeList.Count > 0)
            {
                foreach (XmlNode cell in xmlNodeList)
                {
                    cells.Add(new FileColumn(cell));
                }
            }

            return cells;
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="xmlNode">节点</param>
        /// <returns></returns>
        private List<string> GetDatas(XmlNode xmlNode)
        {
            List<string> datas = new List<string>();
            if (xmlNode != null)
            {
                XmlNodeList dataNodes = xmlNode.SelectNodes("data");
                if (dataNodes != null)
                {
                    // Only direct data children of the datas node are read, in document order, and
                    // their inner text is kept untrimmed.
                    datas.AddRange(dataNodes.Cast<XmlNode>().Select(dataNode => dataNode.InnerText));
                }
            }

            return datas;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="view">单元格信息</param>
        public FileColumn(ColumnView view)
            : base(view)
        {
        }

        #region ... Htmler ...

        /// <summary>
        /// 转成HTML格式
        /// </summary>
        /// <param name="dataRow">Data row.</param>
        /// <param name="langDic">Lang dic.</param>
        /// <param name="tableData">Table data.</param>
        /// <returns>Html</returns>
        public override string ToHtml(DataRow dataRow, Dictionary<string, string> langDic, System.Data.DataTable tableData = null)
        {
            string result = string.Empty;

            // #function表达式
            if (this.Data.ToLowerInvariant().StartsWith("#function"))
            {
                // A '#function' expression replaces every other step: its result is returned with
                // no code, language, link or parameter processing.
                result = this.DoFunction(this.Data, dataRow);
            }
            else
            {
                // Here Data must name a column of the row, since the DataRow string indexer throws
                // when it does not; GetDataValue instead falls back to the key itself. A DBNull
                // cell becomes an empty string through ToString.
                result = dataRow[this.Data] == null ? string.Empty : dataRow[this.Data].ToString();
                // The steps run in this order: code conversion, language lookup on the converted
                // text, link, then parameter replacement. Because AddLink replaces the whole text
                // when Link is set, a configured link discards the cell value and the language
                // result.
                result = this.CodeToValue(result);
                result = this.ChangeLanguage(result, langDic);

                result = this.AddLink(result);
                result = this.ChangeParam(result, dataRow);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Replaces the text entirely with Link rather than wrapping it; a null or empty Link
        /// returns the text unchanged.
        /// </summary>
        public override string AddLink(string html)
        {
            if (!string.IsNullOrEmpty(this.Link))
            {
                html = this.Link;
            }

            return html;
        }

        /// <summary>
        /// 获取单元格的值
        /// </summary>
        /// <param name="dataRow">数据行</param>
        /// <returns>单元格值</returns>
        public string GetDataValue(DataRow dataRow)
        {
            string result = string.Empty;
            // #function表达式
            if (this.Data.ToLowerInvariant().StartsWith("#function"))
            {
                result = this.DoFunction(this.Data, dataRow);
            }
            else
            {
                // Unlike ToHtml, no code, language or link step is applied here, and a Data value
                // that is not a column name comes back as literal text.
                result = this.GetDataRowColumnValue(dataRow, this.Data);
            }

            return result;
        }

        /// <summary>
        /// 获取单元格
        /// </summary>
        /// <param name="dataRow">行数据</param>
        /// <returns>单元格值</returns>
        public List<string> GetDataValues(DataRow dataRow)
        {
            // One entry is added per Datas item, in order, so the result lines up with Datas by
            // index. Each item follows the same rules as GetDataValue, and an empty or null Datas
            // gives an empty list.
            List<string> result = new List<string>();
            if (this.Datas != null && this.Datas.Count > 0)
            {
                foreach (string dataStr in this.Datas)
                {
                    if (dataStr.ToLowerInvariant().StartsWith("#function"))
                    {
                        result.Add(this.DoFunction(dataStr, dataRow));
                    }
                    else
                    {
                        result.Add(this.GetDataRowColumnValue(dataRow, dataStr));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 获得行列数据值
        /// </summary>
        /// <param name="dr">DataRow数据集</param>
        /// <param name="key">关键字</param>
        /// <returns>行列数据值</returns>
        private string GetDataRowColumnValue(DataRow dr, string key)
        {
            // An empty or null key gives an empty string. A key that names a column gives that
            // cell's text, and any other key is returned as is; for example, key 'Total' with no
            // such column yields 'Total'.
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            if (dr.Table.Columns.Contains(key))
            {
                return dr[key].ToString();
            }
            else
            {
                return key;
            }
        }

        /// <summary>
        /// 获取垂直对齐方式
        /// </summary>
        /// <param name="xmlNode">节点</param>
        private XlVAlign GetVerticalAlignment(XmlNode xmlNode)
        {
            // Center is used when the align/vertical node is absent. Otherwise the node text is
            // parsed as an enum member name in any case, e.g. 'xlvaligntop'.
            XlVAlign alignment = XlVAlign.xlVAlignCenter;
            if (xmlNode != null)
            {
                Enum.TryParse<XlVAlign>(xmlNode.InnerText, true, out alignment);
            }

            return alignment;
        }

        /// <summary>
        /// 获取水平对齐方式
        /// </summary>
        /// <param name="xmlNode">标签</param>
        /// <returns>水平对齐方式</returns>
        private XlHAlign GetHorizontalAlignment(XmlNode xmlNode)
        {
            // As with vertical alignment, center applies when align/horizon is absent, and member
            // names are matched in any case.
            XlHAlign align = XlHAlign.xlHAlignCenter;

            if (xmlNode != null)
            {
                Enum.TryParse<XlHAlign>(xmlNode.InnerText, true, out align);
            }

            return align;
        }

        /// <summary>
        /// 获取颜色
        /// </summary>
        /// <param name="color">颜色</param>
        /// <returns>色板值</returns>
        private System.Drawing.Color GetColor(XmlNode color)
        {
            // Each channel comes from an r, g or b child of the color node. A missing channel, or
            // one outside 0 to 255, becomes 255, so <r>300</r> with no g or b gives white.
            int r = this.GetColorValue(color, "r"),
                g = this.GetColorValue(color, "g"),
                b = this.GetColorValue(color, "b");

            // The three-argument FromArgb always makes an opaque color with alpha 255.
            return System.Drawing.Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// 获取色彩值
        /// </summary>
        /// <param name="color">颜色</param>
        /// <param name="name">颜色名称</param>
        /// <returns>色彩值</returns>
        private int GetColorValue(XmlNode color, string name)
        {
            // 255 is the fallback both for a missing child and for values outside the byte range,
            // which keeps FromArgb from throwing.
            int value = 255;
            if (color != null)
            {
                XmlNode element = color.SelectSingleNode(name);
                if (element != null)
                {
                    int.TryParse(element.InnerText, out value);

                    if (value < 0 || value > 255)
                    {
                        value = 255;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// 进行函数处理
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        private string DoFunction(string data, DataRow dataRow)
        {
            // Any failure while parsing, looking up or invoking surfaces as a GaiaException
            // carrying the expression text. Examples are text without the ':Name(' pattern, or a
            // name with no public static method on Algorithm.
            string result = string.Empty;
            try
            {
                // Row parameters are filled in after parsing, one argument at a time, so each
                // substituted value is passed whole as that argument.
                data = data.Trim();
                System.Text.RegularExpressions.Match matchStr = System.Text.RegularExpressions.Regex.Match(data, @"\:[\w]+\(");
                // The method name is the text between ':' and '('; for "#function:Sum(@a,@b)" this
                // gives "Sum" and the arguments "@a" and "@b".
                string methodName = matchStr.ToString().Substring(1, matchStr.ToString().Length - 2);
                // Every ')' is stripped and the rest is split on ','; each argument keeps its '@'
                // so that ChangeParam below fills it from the row. All are passed as strings.
                string[] ps = System.Text.RegularExpressions.Regex.Replace(data, @"\#[\w]+:[\w]+\(", string.Empty).Replace(")", string.Empty).Split(',');
                // GetMethod looks up by name alone. An overloaded name makes it throw, and an
                // unknown name gives null, which fails at Invoke below; both land in the catch.
                MethodInfo method = typeof(Algorithm).GetMethod(methodName, BindingFlags.Static | BindingFlags.Public);
                object[] om = new object[ps.Length];
                // Arguments are not trimmed, so in '#function:Sum(@a, @b)' the second keeps its
                // leading space. 'Foo()' still yields one empty argument, so the method's
                // parameter count must equal the number of comma-separated pieces, at least one.
                for (int i = 0; i < ps.Length; i++)
                {
                    om[i] = this.ChangeParam(ps[i], dataRow);
                }

                // The return value goes through ToString, so a null return also ends in the catch.
                result = method.Invoke(null, om).ToString();
            }
            catch (Exception ex)
            {
                throw new GaiaException(data, ex, GaiaError.FATAL, GaiaLevel.UNFORGIVABLE);
            }

            return result;
        }

        /// <summary>
        /// 转换语言
        /// </summary>
        /// <param name="inner"></param>
        /// <param name="langDic"></param>
        /// <returns></returns>
        private string ChangeLanguage(string inner, Dictionary<string, string> langDic)
        {
            // Lookup uses the exact text as key, under the dictionary's own comparer; text with no
            // entry comes back unchanged.
            string lang = string.Empty;
            if (langDic.TryGetValue(inner, out lang))
            {
                return lang;
            }
            else
            {
                return inner;
            }
        }
    }
}
