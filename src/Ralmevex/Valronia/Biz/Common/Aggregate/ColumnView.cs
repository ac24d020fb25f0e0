/*
 * Describes one column of a generated HTML table. The XML constructor reads its settings from a
 * column element, and ToXML writes most of them back in a form that constructor accepts. Rendering
 * is driven by a bit mask in status, which CheckStatus computes once from Data, Name, Link and the
 * other settings and then reuses. For each row, ToHtml follows that mask: it takes the column name
 * or the row value, passes it through a reflected Algorithm method, the code-mapping XML and the
 * language dictionary, truncates it, wraps it in a link and fills @column placeholders before
 * emitting a td. RunCondition applies the optional show condition taken from the element's
 * attribute.
 */
using System.Text.RegularExpressions;
using System;
using System.Data;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Aggregate;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    public class ColumnView
    {
        #region 属性

        /// <summary>
        /// Bit flags combined in status; each step of ToHtml checks its own bit, and several bits
        /// are usually set together, e.g. FILL_DATA | ADD_LINK = 0x21.
        /// </summary>
        public const int FILL_DATA = 0x1;

        public const int FILL_NAME = 0x2;

        public const int DO_FUNCTION = 0x4;

        public const int LOCALIZE = 0x8;

        public const int ENCODE = 0x10;

        public const int ADD_LINK = 0x20;

        public const int DEFAULT = 0x40;

        public const int LEN_LIMITED = 0x80;

        public const int DYNAMIC = 0x100;

        public const int CHANGEPARAM = 0x200;

        public const int DO_CHECKNULL = 0x400;

        public const int FILL_BLANK = 0x800;

        /// <summary>
        /// Aliases of the flags above, with the same values.
        /// </summary>
        public const int COLUMN = FILL_NAME;

        public const int DATA = FILL_DATA;

        public const int FUNCTION = DO_FUNCTION;

        private bool _isEncode = true;

        /// <summary>
        /// -1, or any value up to 0, means no truncation; a cutoff element replaces it only when
        /// its text parses as an integer.
        /// </summary>
        private int _cutoff = -1;

        /// <summary>
        /// Built from the element's show attribute; null means RunCondition accepts every row.
        /// </summary>
        private ColCondition cond;

        private bool nameVisible = true;

        /// <summary>
        /// Header text; CheckStatus overwrites it with Data when Data starts with '&lt;', so inline
        /// markup becomes the cell content.
        /// </summary>
        public string Name { get; set; }

        public string _Name { get; set; }

        public string Data { get; set; }

        public string DataArrange { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// The XML constructor leaves this false unless a visible element is present, and a false
        /// value makes ToHtml emit a hidden cell.
        /// </summary>
        public bool Visible { get; set; }

        public bool Localizable { get; set; }

        public string Link { get; set; }

        public int Width { get; set; }

        /// <summary>   
        /// 是否是要编码
        /// </summary>   
        public bool IsEncode
        {
            get { return _isEncode; }
            set { _isEncode = value; }
        }

        public string Encode { get; set; }

        public string Rowspan { get; set; }

        public string Colspan { get; set; }

        public bool Loop { get; set; }

        public string LoopSize { get; set; }

        public int DataSize { get; set; }

        public string Default { get; set; }

        public bool Dynamic { get; set; }

        public bool Display { get; set; }

        public int CutOff
        {
            get { return _cutoff; }
            set { _cutoff = value; }
        }

        public ConditionStyle ConditionStyle { get; set; }

        public ColCondition ColCondition
        {
            get { return cond; }
            set { cond = value; }
        }

        public string Control { get; set; }

        /// <summary>
        /// Filled, together with Params, by CheckStatus or lazily by DoFunction from a #Function
        /// expression in Data.
        /// </summary>
        public MethodInfo Method;

        public string[] Params;

        /// <summary>
        /// Zero means not yet computed. CheckStatus fills it once and then returns the cached mask,
        /// so later changes to Data, Link or the other settings have no effect unless status is
        /// reset to 0.
        /// </summary>
        public int status;

        /// <summary>
        /// Code-mapping document loaded on first use by ChangeCodeToValue and kept per instance;
        /// assigning it beforehand skips the file load.
        /// </summary>
        public XmlDocument XmlCodeMap;

        public bool NameVisible
        {
            get { return nameVisible; }
            set { nameVisible = value; }
        }

        /// <summary>
        /// Value of the element's type attribute; "IconColumn" makes CheckStatus show the Name
        /// instead of row data.
        /// </summary>
        public string colType;

        public string Check { get; set; }
        #endregion

        #region 构造函数

        /// <summary>   
        /// 构造函数
        /// </summary>   
        public ColumnView()
        {
        }

        /// <summary>   
        /// 构造函数
        /// </summary>   
        /// <param name = "node" > </param>   
        public ColumnView(XmlNode node)
        {
            // Defaults set before the child elements are read; the child elements may override
            // them.
            DataSize = 1;
            Localizable = true;
            Display = false;
            Data = string.Empty;
            var attr = node.SelectSingleNode("@type");
            colType = attr == null ? string.Empty : attr.Value;
            // Child element names are matched case-insensitively, a repeated element overwrites
            // the earlier value, and unknown elements are ignored.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name.ToLowerInvariant() == "name")
                    Name = n.InnerText;
                if (n.Name.ToLowerInvariant() == "display") Display = true;
                // Plain text is preferred. When the element holds only markup, its inner XML is
                // kept, and CheckStatus later detects it by the leading '<'.
                if (n.Name.ToLowerInvariant() == "data")
                {
                    if(!string.IsNullOrEmpty(n.InnerText))     
                        Data = n.InnerText;
                    else if(!string.IsNullOrEmpty(n.InnerXml))
                        Data = n.InnerXml;
                    else
                        Data = string.Empty;
                }
                if (n.Name.ToLowerInvariant() == "dataarrange") DataArrange = n.InnerXml;
                // int.Parse throws on a non-numeric order and the exception leaves the
                // constructor; width and datasize fail the same way through Convert.ToInt32.
                if (n.Name.ToLowerInvariant() == "order") Order = int.Parse(n.InnerText);
                if (n.Name.ToLowerInvariant() == "encode") Encode = n.InnerText;
                // CheckBoolean accepts 0/1 and true/false; any other text becomes false.
                if (n.Name.ToLowerInvariant() == "visible") Visible = CheckBoolean(n.InnerText.Trim());
                if (n.Name.ToLowerInvariant() == "link") Link = n.InnerText;
                if (n.Name.ToLowerInvariant() == "cutoff")
                {
                    var i = _cutoff;
                    if (int.TryParse(n.InnerText, out i)) { _cutoff = i; }
                }
                if (n.Name.ToLowerInvariant() == "width")
                {
                    if (!string.IsNullOrEmpty(n.InnerText.Trim()))
                        Width = Convert.ToInt32(n.InnerText.Trim());
                }
                if (n.Name.ToLowerInvariant() == "colspan")
                {
                    var colspan = n.InnerText.Trim();
                    if (!string.IsNullOrEmpty(colspan))
                        Colspan = n.InnerText.Trim();
                }
                if (n.Name.ToLowerInvariant() == "check")
                {
                    var check = n.InnerText.Trim();
                    if (!string.IsNullOrEmpty(check))
                        Check = n.InnerText.Trim();
                }
                if (n.Name.ToLowerInvariant() == "rowspan")
                {
                    if (!string.IsNullOrEmpty(n.InnerText.Trim()))
                        Rowspan = n.InnerText.Trim();
                }
                // Convert.ToBoolean accepts only true or false text, so "1" throws here, unlike
                // the flags read through CheckBoolean.
                if (n.Name.ToLowerInvariant() == "loop")
                {
                    if (!string.IsNullOrEmpty(n.InnerText.Trim()))
                        Loop = Convert.ToBoolean(n.InnerText.Trim());
                }
                if (n.Name.ToLowerInvariant() == "loopsize")
                {
                    if (!string.IsNullOrEmpty(n.InnerText.Trim()))
                        LoopSize = Convert.ToString(n.InnerText.Trim());
                }
                if (n.Name.ToLowerInvariant() == "datasize")
                {
                    if (!string.IsNullOrEmpty(n.InnerText.Trim()))
                        DataSize = Convert.ToInt32(n.InnerText.Trim());
                }

                if (n.Name.ToLowerInvariant() == "default")
                {
                    // An empty element yields an empty Default; that does not set the DEFAULT bit,
                    // but ToXML still writes it back.
                    if (n.InnerText != null)
                        Default = n.InnerText.Trim();
                }

                if (n.Name.ToLowerInvariant() == "dynamic")
                {
                    Dynamic = CheckBoolean(n.InnerText.Trim());
                }

                // Parsed into property, CSS and logic settings; AddLink later uses its InnerClass
                // and Property.
                if (n.Name.ToLowerInvariant() == "conditionstyle")
                {
                    ConditionStyle = GetCondition((XmlElement)n);
                }

                if (n.Name.ToLowerInvariant() == "localizable")
                {
                    Localizable = CheckBoolean(n.InnerText.Trim());
                }
                if (n.Name.ToLowerInvariant() == "control")
                {
                    if (!string.IsNullOrEmpty(n.InnerText.Trim()))
                        Control = n.InnerText.Trim();
                    else if (!string.IsNullOrEmpty(n.InnerXml))
                        Control = n.InnerXml;
                }
                if (n.Name.ToLowerInvariant() == "namevisible")
                {
                    NameVisible = CheckBoolean(n.InnerText.Trim());
                }
            }
            // The show attribute holds a ColCondition expression such as "@state eq 1".
            if (node.Attributes != null)
            {
                var attribute = node.Attributes["show"];
                if (attribute != null) cond = new ColCondition(attribute.Value);
            }
        }

        /// <summary>   
        /// 检测数据有效性返回状态码
        /// </summary>   
        /// <param name = "dc" > 数据集列. </param>   
        /// <returns> 返回状态码. </returns>   
        public int CheckStatus(DataColumnCollection dc)
        {
            if (status > 0)
            {
                return status;
            }
            // Default case: the cell shows the row value of the column named by Data.
            this.status = FILL_DATA;
            // The branches are exclusive and tried in order. Inline markup comes first, then an
            // icon column, then a Data that is not a column of the table, which gets FILL_BLANK in
            // place of FILL_DATA. Last is a column whose name starts with $, which keeps FILL_DATA
            // and adds DO_CHECKNULL. Data must not be null here.
            if (this.Data.StartsWith("<"))
            {
                this.Name = this.Data;
                this.status = FILL_NAME;
            }
            else if ("IconColumn".Equals(colType))
            {
                this.status = FILL_NAME;
            }
            else if (!dc.Contains(this.Data))
                this.status = FILL_BLANK;
            else if (this.Data.StartsWith("$"))
            {
                this.status |= DO_CHECKNULL;
            }

            // Matches "#Function: Name(a, b)" with optional spaces around the colon. The arguments
            // may contain only word characters, @, commas and spaces, and they are split on commas
            // with their spaces kept.
            Match m =
                Regex.Match(this.Data, "^[ ]*#Function[ ]*:[ ]*(\\w+)\\(([\\w@, ]*)\\)[ ]*$");
            if (m.Success)
            {
                var name = m.Groups[1].Value;
                var args = m.Groups[2].Value;
                this.Params = args.Split(new[] { ',' });
                this.Method = typeof(Algorithm).GetMethod(name, BindingFlags.Static | BindingFlags.Public);
                // Plain assignment, not OR, so a function column drops the fill bits chosen above.
                // Such Data is normally not a column name and would otherwise have got FILL_BLANK.
                // ToHtml then starts from an empty string.
                this.status = DO_FUNCTION;
            }
            // Any @word in Link, in Name or, for non-function columns, in Data marks the cell for
            // placeholder replacement; function arguments are replaced separately inside
            // DoFunction.
            if (!string.IsNullOrEmpty(this.Link) && (Regex.IsMatch(this.Link, @"[@]\w+")))
            {
                this.status |= CHANGEPARAM;
            }
            if (!string.IsNullOrEmpty(this.Name) && (Regex.IsMatch(this.Name, @"[@]\w+")))
            {
                this.status |= CHANGEPARAM;
            }
            if ((this.status & DO_FUNCTION) == 0 && (Regex.IsMatch(this.Data, @"[@]\w+")))
            {
                this.status |= CHANGEPARAM;
            }
            // Only a positive cutoff sets LEN_LIMITED; CutLength tests CutOff directly rather than
            // this bit.
            if (this._cutoff > 0)
            {
                this.status |= LEN_LIMITED;
            }
            if (!string.IsNullOrEmpty(this.Link))
            {
                this.status |= ADD_LINK;
            }
            if (!string.IsNullOrEmpty(this.Default))
            {
                this.status |= DEFAULT;
            }
            if (!string.IsNullOrEmpty(this.Encode))
            {
                this.status |= ENCODE;
            }
            if (this.Localizable)
            {
                this.status |= LOCALIZE;
            }
            if (this.Dynamic)
            {
                this.status |= DYNAMIC;
            }
            // E.g. a table column amount with Link "detail?id=@id" and Localizable true ends as
            // FILL_DATA|CHANGEPARAM|ADD_LINK|LOCALIZE = 0x1+0x200+0x20+0x8 = 0x229.
            return this.status;
        }

        /// <summary>   
        /// 获取条件格式函数
        /// </summary>   
        /// <param name = "xmlCondition" > xml条件. </param>   
        /// <returns> 条件格式 </returns>   
        private ConditionStyle GetCondition(XmlElement xmlCondition)
        {
            // Reads the children of conditionstyle by name, case-insensitively; unrecognised
            // children are skipped, and a later element of the same kind overwrites an earlier
            // one.
            var conditionStyle = new ConditionStyle();
            foreach (XmlElement condition in xmlCondition.SelectNodes("*"))
            {
                if (condition.Name.ToLowerInvariant() == "property")
                {
                    conditionStyle.Property = condition.InnerText.Trim();
                }
                else if (condition.Name.ToLowerInvariant() == "css")
                {
                    conditionStyle.Style = condition.InnerText.Trim();
                }
                else if (condition.Name.ToLowerInvariant() == "cssclass")
                {
                    conditionStyle.CssClass = condition.InnerText.Trim();
                }
                else if (condition.Name.ToLowerInvariant() == "innerclass")
                {
                    conditionStyle.InnerClass = condition.InnerText.Trim();
                }
                else if (condition.Name.ToLowerInvariant() == "logic")
                {
                    Logic logic = null;
                    // Only type "and" or "or", in any casing, builds a logic; with a missing or
                    // other type the logic element has no effect.
                    if (condition.Attributes["type"] != null)
                    {
                        if (condition.Attributes["type"].Value.ToLowerInvariant() == "and")
                        {
                            logic = new LogicAnd();
                        }
                        if (condition.Attributes["type"].Value.ToLowerInvariant() == "or")
                        {
                            logic = new LogicOr();
                        }
                    }
                    if (logic != null)
                    {
                        // Each child element becomes one operation through GetOperation; a child
                        // it cannot build gives null, and that null is still attached.
                        foreach (XmlElement operation in condition.SelectNodes("*"))
                        {
                            logic.AtachOperation(GetOperation(operation));
                        }
                        conditionStyle.StyleLogic = logic;
                    }
                }
            }
            return conditionStyle;
        }

        /// <summary>   
        /// Gets the operation.编写条件失败时的逻辑代码xml，条件失败的逻辑写成:class="条件类型"></br>&lt;norun class="具体类型名称"&gt;条件&lt;/norun&gt;   
        /// </summary>   
        /// <param name = "xmlOperation" > The XML operation. </param>   
        /// <returns> </returns>   
        private Operation GetOperation(XmlElement xmlOperation)
        {
            try
            {
                // The class attribute names the Operation type to create, and the inner text is
                // passed to its single-string constructor; e.g. LessThan with text 100 accepts
                // values below 100. Type.GetType needs an assembly-qualified name unless the type
                // lives in the calling assembly or the core library.
                var type = xmlOperation.Attributes["class"].Value;
                var standard = xmlOperation.InnerText.Trim();
                var operationType = Type.GetType(type);
                if (operationType != null)
                {
                    // A type that is not an Operation gives null through the as cast; a missing
                    // attribute or a failing constructor is caught and also gives null.
                    return Activator.CreateInstance(operationType, standard) as Operation;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>   
        /// 复制构造函数
        /// </summary>   
        /// <param name = "view" > </param>   
        public ColumnView(ColumnView view)
        {
            // Copies only part of the settings: the show condition, cutoff, default, control,
            // column type and code map start fresh. Because status is copied, CheckStatus returns
            // the source's mask without recomputing it. Method and the Params array are shared by
            // reference.
            this.Name = view.Name;
            this.Data = view.Data;
            this.Link = view.Link;
            this.Localizable = view.Localizable;
            this.Width = view.Width;
            this.Visible = view.Visible;
            this.Order = view.Order;
            this.Encode = view.Encode;
            this.ConditionStyle = view.ConditionStyle;
            this.Method = view.Method;
            this.status = view.status;
            this.Params = view.Params;
        }
        #endregion
        #region 方法

        /// <summary>
        /// 一つのセルをHTMLの&lt;td&gt;に変換する（名前・データ・関数、コード変換、リンク、パラメータ置換）
        /// </summary>
        public virtual string ToHtml(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData = null)
        {
            // Computes the mask on first use from the row's table and reuses it for later rows, so
            // all rows given to one instance need the same columns.
            this.CheckStatus(dataRow.Table.Columns);
            string inner = string.Empty;
            // A blank column renders an empty cell.
            if ((this.status & FILL_BLANK) == 0)
            {
                if ((this.status & FILL_NAME) != 0)
                {
                    inner = this.Name;
                }
                // CheckStatus never sets both fill bits, and a function column has neither, so
                // inner stays empty before DoFunction.
                if ((this.status & FILL_DATA) != 0)
                {
                    inner = dataRow[this.Data].ToString();
                }
                // Order matters: the function result is what gets code-mapped, the mapped text is
                // what gets localized, and the link is added after truncation, so only the visible
                // text is cut and never the markup.
                inner = this.DoFunction(inner, dataRow);
                inner = this.CodeToValue(inner);
                string text;
                // Translation needs an exact key match in the dictionary; Localizable is read
                // directly here rather than through the mask.
                if (this.Localizable && langDic != null && inner != null && langDic.TryGetValue(inner, out text))
                {
                    inner = text;
                }
                inner = this.AddLink(this.CutLength(inner));
                // Runs last and over the link markup too, so placeholders in the href are filled
                // from the row; e.g. Link "detail?id=@id" with id 7 gives href "detail?id=7".
                if ((this.status & CHANGEPARAM) != 0)
                {
                    inner = this.ChangeParam(inner, dataRow);
                }
            }
            // Hidden columns still emit a cell with its content, only styled display:none.
            return this.Visible ? "<td>" + inner + "</td>" : "<td style='display:none;'>" + inner + "</td>";
        }

        /// <summary>
        /// グループ化された列：データ中のgroupByStrをgroupByDataに置き換えて変換する
        /// </summary>
        public virtual string ToHtml(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData, string groupByData, string groupByStr)
        {
            // groupByData and groupByStr are not used at this level; the method is virtual so
            // derived columns can apply them.
            return this.ToHtml(dataRow, langDic, tableData);
        }

        /// <summary>
        /// 表示用の変換
        /// </summary>
        public virtual string ToHtmlShow(DataRow dataRow, Dictionary<string, string> langDic, DataTable tableData = null)
        {
            return this.ToHtml(dataRow, langDic, tableData);
        }

        /// <summary>   
        /// 判断传入值
        /// </summary>   
        /// <param name = "columnView" > </param>   
        /// <returns> </returns>   
        public bool Equals(ColumnView columnView)
        {
            // Compares Data only, ordinally and case-sensitively; this overload does not override
            // object.Equals or GetHashCode.
            return Data.Equals(columnView.Data);
        }

        /// <summary>   
        /// 添加连接
        /// </summary>   
        /// <param name = "html" > </param>   
        /// <returns> </returns>   
        public virtual string AddLink(string html)
        {
            // The ADD_LINK bit is set only when CheckStatus saw a non-empty Link.
            if ((this.status & ADD_LINK) == 0)
            {
                return html;
            }
            string css = string.Empty;
            string property = string.Empty;
            if (this.ConditionStyle != null)
            {
                css = this.ConditionStyle.InnerClass;
                property = this.ConditionStyle.Property;
            }
            // Link is tested again here, so clearing it after the mask was cached leaves the text
            // unwrapped.
            if (!string.IsNullOrEmpty(this.Link))
            {
                // InnerClass takes precedence over Property; Property text is inserted verbatim as
                // attribute markup before href.
                if (!string.IsNullOrEmpty(css))
                {
                    html = "<a class=\"" + css + "\" href=\"" + this.Link + "\">" + html + "</a>";
                }
                else if (!string.IsNullOrEmpty(property))
                {
                    html = "<a " + property + " href=\"" + this.Link + "\">" + html + "</a>";
                }
                else
                {
                    html = "<a href=\"" + this.Link + "\">" + html + "</a>";
                }
            }
            return html;
        }

        /// <summary>   
        /// 改变参数
        /// </summary>   
        /// <param name = "html" > </param>   
        /// <param name = "dataRow" > </param>   
        /// <returns> </returns>   
        public string ChangeParam(string html, DataRow dataRow)
        {
            // Null and empty input both give an empty string.
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            MatchCollection matchs;
            string placeholder;
            string key;
            try
            {
                if (!Regex.IsMatch(html, @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"))
                {
                    // Each @word names a column; e.g. "id=@id&n=@name" with id 5 and name x gives
                    // "id=5&n=x". Replace swaps every occurrence of one placeholder at once.
                    matchs = Regex.Matches(html, "[@]\\w+");
                    foreach (Match match in matchs)
                    {
                        placeholder = match.ToString();
                        key = placeholder.Substring(1, placeholder.Length - 1);
                        // The first placeholder without a matching column stops the loop and
                        // returns the text with only the earlier placeholders replaced.
                        if (!dataRow.Table.Columns.Contains(key))
                        {
                            return html;
                        }
                        try
                        {
                            html = html.Replace(placeholder, dataRow[key].ToString());
                        }
                        catch (Exception)
                        {
                            return html;
                        }
                    }
                }
            }
            catch
            {
                // A failure outside the per-placeholder try empties the result.
                html = string.Empty;
            }
            return html;
        }

        /// <summary>   
        /// 把code转成value
        /// </summary>   
        /// <param name = "code" > </param>   
        /// <returns> </returns>   
        public string CodeToValue(string code)
        {
            // The code is returned unchanged when the ENCODE bit is missing, when the code is
            // empty or whitespace-only, or when no Encode type is set.
            if ((this.status & ENCODE) == 0)
            {
                return code;
            }
            if (string.IsNullOrEmpty(code))
            {
                return code;
            }
            if (string.IsNullOrWhiteSpace(code))
            {
                return code;
            }
            if (string.IsNullOrEmpty(this.Encode))
            {
                return code;
            }
            return this.ChangeCodeToValue(this.Encode, code);
        }

        /// <summary>   
        /// 把code转换成value
        /// </summary>   
        /// <param name = "encode" > 编码类型. </param>   
        /// <param name = "code" > 编码. </param>   
        /// <returns> 转换后的字. </returns>   
        public string ChangeCodeToValue(string encode, string code)
        {
            string xmlPath;
            // On first use the mapping file is loaded from the configured absolute path joined
            // with xml\Aggregate\CodeMapping.xml; load errors are not caught and reach the caller.
            if (XmlCodeMap == null)
            {
                var settingComp = SettingFactory.GetInstance().GetComponent();
                xmlPath = Path.Combine(settingComp.GetSystemSetting("Gaia.AbsPath"), "xml\\Aggregate\\CodeMapping.xml");
                XmlCodeMap = new XmlDocument();
                XmlCodeMap.Load(xmlPath);
            }
            // Both values go inside single-quoted XPath literals, so a value containing an
            // apostrophe cannot be looked up and the code is returned as it is.
            if (encode != null && encode.Contains("'"))
            {
                return code;
            }
            // Looks up /codemapping/type[@id=encode]/item[@code=code]/@value; e.g. type Gender
            // with an item of code 1 and value Male turns "1" into "Male". An unknown type or code
            // returns the code unchanged.
            XmlNode n = XmlCodeMap.SelectSingleNode("/codemapping/type[@id='" + encode + "']");
            if (n == null)
            {
                return code;
            }
            XmlNode node = null;
            if (!code.Contains("'"))
                node = n.SelectSingleNode("./item[@code='" + code + "']/@value");
            // Set on every lookup that reaches a known type, whether or not the code is found.
            IsEncode = true;
            if (node == null)
            {
                return code;
            }
            return node.Value;
        }

        /// <summary>   
        /// Cuts the length.
        /// </summary>   
        /// <param name = "html" > The HTML.</param>   
        /// <returns> </returns>   
        public string CutLength(string html)
        {
            // E.g. CutOff 5 turns "abcdefgh" into "abcde…"; text no longer than CutOff, or a
            // CutOff of 0 or less, is left unchanged.
            if (!string.IsNullOrEmpty(html) && CutOff > 0 && html.Length > CutOff)
            {
                html = html.Substring(0, CutOff);
                html += "…";
            }
            return html;
        }

        /// <summary>   
        /// 转为XML
        /// </summary>   
        /// <returns> </returns>   
        public string ToXML()
        {
            var sb = new StringBuilder();
            // Only the exact IconColumnView type writes the IconColumn type attribute, which the
            // XML constructor reads back into colType.
            sb = (GetType() == typeof(IconColumnView)) ? sb.Append("<column type=\"IconColumn\">") : sb.Append("<column>");
            sb = sb.Append("<name>");
            // Text values are XML-escaped. The element names differ in casing from what the
            // constructor reads, but it compares names case-insensitively, so the output parses
            // back.
            sb = sb.Append(SecurityElement.Escape(this.Name));
            sb = sb.Append("</name>");
            sb = sb.Append("<data>");
            sb = sb.Append(SecurityElement.Escape(this.Data));
            sb = sb.Append("</data>");
            sb = sb.Append("<order>");
            sb = sb.Append(this.Order);
            sb = sb.Append("</order>");
            sb = sb.Append("<link>");
            sb = sb.Append(SecurityElement.Escape(this.Link));
            sb = sb.Append("</link>");
            sb = sb.Append("<check>");
            sb = sb.Append(SecurityElement.Escape(this.Check));
            sb = sb.Append("</check>");
            // ConditionStyle is written even when empty, and only its CssClass and Property are
            // kept, not Style, InnerClass or the logic.
            sb = sb.Append("<ConditionStyle>");
            if (ConditionStyle != null)
            {
                if (!string.IsNullOrEmpty(this.ConditionStyle.CssClass))
                {
                    sb = sb.Append("<cssclass>");
                    sb = sb.Append(SecurityElement.Escape(this.ConditionStyle.CssClass));
                    sb = sb.Append("</cssclass>");
                }
                if (!string.IsNullOrEmpty(this.ConditionStyle.Property))
                {
                    sb = sb.Append("<Property>");
                    sb = sb.Append(SecurityElement.Escape(this.ConditionStyle.Property));
                    sb = sb.Append("</Property>");
                }
            }
            sb = sb.Append("</ConditionStyle>");
            sb = sb.Append("<visible>");
            // Booleans are written as True or False, which CheckBoolean parses.
            sb = sb.Append(this.Visible);
            sb = sb.Append("</visible>");
            sb = sb.Append("<Localizable>");
            sb = sb.Append(this.Localizable);
            sb = sb.Append("</Localizable>");
            sb = sb.Append("<Encode>");
            sb = sb.Append(SecurityElement.Escape(this.Encode));
            sb = sb.Append("</Encode>");
            sb = sb.Append("<Width>");
            // A width of 0 is written as 100.
            sb = sb.Append(this.Width == 0 ? 100 : this.Width);
            sb = sb.Append("</Width>");
            sb = sb.Append("<Control>");
            sb = sb.Append(SecurityElement.Escape(this.Control));
            sb = sb.Append("</Control>");
            sb = sb.Append("<NameVisible>");
            sb = sb.Append(this.nameVisible);
            sb = sb.Append("</NameVisible>");
            // Written only when not null, so a column without a default still has none after
            // reloading.
            if (this.Default != null)
            {
                sb = sb.Append("<default>");
                sb = sb.Append(SecurityElement.Escape(this.Default));
                sb = sb.Append("</default>");
            }
            // Written only when true, because the constructor sets Display from the mere presence
            // of the element.
            if (this.Display)
            {
                sb = sb.Append("<display>");
                sb = sb.Append(this.Display);
                sb = sb.Append("</display>");
            }
            // Cutoff, rowspan, colspan, loop, datasize, dynamic and the show attribute are not
            // written, so they are lost on a round trip.
            sb = sb.Append("</column>");
            return sb.ToString();
        }

        /// <summary>   
        /// 运行条件
        /// </summary>   
        /// <param name = "dataRow" > </param>   
        /// <returns> </returns>   
        public bool RunCondition(DataRow dataRow)
        {
            // A column without a show attribute accepts every row.
            if (cond == null)
            {
                return true;
            }
            return cond.Run(dataRow);
        }

        /// <summary>   
        /// 检测
        /// </summary>   
        /// <param name = "text" > </param>   
        /// <returns> </returns>   
        private bool CheckBoolean(string text)
        {
            // E.g. "1" gives true, "0" false, "2" false because it falls through and fails bool
            // parsing, "TRUE" true, and "" false.
            var i32result = 0;
            if (int.TryParse(text, out i32result))
            {
                switch (i32result)
                {
                    case 0:
                        return false;
                    case 1:
                        return true;
                }
            }
            if(bool.TryParse(text,out var result ))
            {
                return result;
            }
            return false;
        }

        /// <summary>
        /// Meant for Data that starts with $: strips every $ and returns the row's text for the
        /// remaining column name, and acts only when DO_CHECKNULL is set.
        /// </summary>
        public string DoCheckNull(string data, DataRow dataRow)
        {
            if ((DO_CHECKNULL & this.status) == 0)
            {
                return data;
            }

            string toReturn = data.Replace("$", "");
            // The DataRow indexer returns DBNull.Value rather than null for an empty cell, and its
            // text is an empty string; a column that does not exist throws.
            if(dataRow[toReturn] != null)
            {
                return dataRow[toReturn].ToString();
            }
            return string.Empty;
        }

        /// <summary>   
        /// 执行反射
        /// </summary>   
        /// <param name = "data" > </param>   
        /// <param name = "dataRow" > </param>   
        /// <returns> </returns>   
        public string DoFunction(string data, DataRow dataRow)
        {
            // Acts only for columns whose Data matched the #Function pattern in CheckStatus; data
            // is the current cell text, which ToHtml passes in empty.
            if ((DO_FUNCTION & this.status) == 0)
            {
                return data;
            }
            string ret;
            try
            {
                // When CheckStatus did not resolve the method, this fallback re-parses a
                // "#Name:Func(args)" form from data itself, without spaces around the colon.
                if (Method == null)
                {
                    var m = Regex.Match(data, @"\:[\w]+\(");
                    var fun = m.ToString().Substring(1, m.ToString().Length - 2);
                    var str = Regex.Replace(data, @"\#[\w]+:[\w]+\(", "").Replace(")", "");
                    Params = str.Split(',');
                    Method = typeof(Algorithm).GetMethod(fun, BindingFlags.Static | BindingFlags.Public);
                }
                // Each argument goes through ChangeParam, so "@col" becomes that column's text
                // while literals stay as written, leading space included; e.g. "#Function:F(@a,
                // 3)" with a = 1 calls F("1", " 3").
                var param = new string[Params.Length];
                var pIndex = 0;
                foreach (var p in Params)
                {
                    param[pIndex] = ChangeParam(p, dataRow);
                    pIndex++;
                }
                // All arguments are passed as strings, so the target must be a public static
                // Algorithm method whose parameter count matches and whose parameters accept
                // strings.
                object[] args = new object[param.Length];
                for (var i = 0; i < param.Length; i++)
                {
                    args[i] = param[i];
                }
                ret = Method.Invoke(null, args).ToString();
            }
            catch (Exception)
            {
                // Any failure, such as an unknown method, a parameter mismatch or a null result
                // reaching ToString, falls back to the input text.
                ret = data;
            }
            return ret;
        }
        #endregion
    }
}
