/*
 * Builds a PrinterType from an XML printer description file by reading the root element's Name and
 * then, from the same root or from a matching extension file, its property infos, variables,
 * filters, executors, access and job-log controllers, and interceptors. Classes named in Class
 * attributes are resolved with Type.GetType and created by Activator.CreateInstance.
 * PrinterParser(bool) runs the base parse first, then PrinterSubParser, which reads only
 * interceptors from a file marked with Extend, and lets that result override the base. Each public
 * parse checks the file with CheckFileLegal before loading it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 解析MetaData
    /// </summary>
    public class PrinterMetaUtil
    {
        /// <summary>
        /// MetaData文件
        /// </summary>
        private readonly string metaDataFile;
        /// <summary>
        /// 外部指定文件
        /// </summary>
        private readonly string[] files;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="metaDataFile">元数据文件</param>
        /// <param name="files">外部指定元数据文件</param>
        public PrinterMetaUtil(String metaDataFile, string[] files)
        {
            // Neither argument is checked here: an empty metaDataFile is rejected only when a
            // parse method runs, and files is read only when the root element carries an Extend
            // attribute.
            this.metaDataFile = metaDataFile;
            this.files = files;
        }

        /// <summary>
        /// 解析簇的PrinterType
        /// </summary>
        /// <param name="isOverride">是否覆盖</param>
        /// <returns>簇的PrinterType</returns>
        public PrinterType PrinterParser(bool isOverride)
        {
            // The base parse always runs and the sub parse then loads the same metaDataFile again,
            // so with isOverride true the file is loaded four times, counting the two
            // CheckFileLegal loads.
            var printerType = PrinterParser();
            if (isOverride)
            {
                // PrinterSubParser returns null when the root has no Extend attribute, so for a
                // plain printer file isOverride changes nothing.
                var subPrinterType = PrinterSubParser();
                if (subPrinterType != null)
                {
                    // printerType is passed by ref, so Override may replace the reference held
                    // here and not only change the object it points to.
                    subPrinterType.Override(ref printerType);
                }
            }

            return printerType;
        }

        /// <summary>
        /// 解析打印机类型
        /// </summary>
        /// <returns>打印机类型</returns>
        private PrinterType PrinterSubParser()
        {
            // Checks the file, then collects only Interceptor elements from it, at any depth, into
            // a PrinterType named by the root's Name attribute; property infos, filters and
            // executors are not read on this path.
            if (string.IsNullOrEmpty(this.metaDataFile))
            {
                throw new GaiaException("metaDataFile is null", GaiaError.InternalError, GaiaLevel.Exception);
            }

            // CheckFileLegal loads and parses the file once, and the load inside the try below
            // parses it a second time.
            if (!this.CheckFileLegal())
            {
                throw new GaiaException("metaDataFile is not legal", GaiaError.InternalError, GaiaLevel.Exception);
            }

            try
            {
                var doc = new XmlDocument();
                // With no resolver, the load does not fetch external DTDs or entities that the
                // document refers to.
                doc.XmlResolver = null;
                doc.Load(this.metaDataFile);
                var printerInfo = doc.DocumentElement;
                if (printerInfo == null)
                {
                    // This exception is thrown inside the try, so the catch at the end replaces it
                    // with the generic "Get PrinterType Error".
                    throw new GaiaException("metaDataFile is not legal", GaiaError.InternalError, GaiaLevel.Exception);
                }

                // A root without a Name attribute makes Attributes[...] return null, and the
                // NullReferenceException surfaces as the generic error from the catch below.
                var printerType = new PrinterType(printerInfo.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value);
                // Only an extended printer file takes the next step
                if (printerInfo.Attributes[PrinterMetaFixedAttribute.Extend.ToString()] == null)
                {
                    return null;
                }

                var nodeList = printerInfo.GetElementsByTagName(PrinterMetaFixedNode.Interceptor.ToString());
                foreach (XmlNode xmlInterceptor in nodeList)
                {
                    var interceptor = this.GetPrinterInterceptor(xmlInterceptor);
                    if (interceptor != null)
                    {
                        printerType.AddInterceptor(interceptor);
                    }
                }

                return printerType;
            }
            catch
            {
                // Every failure inside the try, including the GaiaExceptions thrown above, reaches
                // the caller only as this InitializeError; the original message and type are lost.
                throw new GaiaException("Get PrinterType Error", GaiaError.InitializeError, GaiaLevel.Error);
            }
        }
        /// <summary>
        /// 解析打印机类型
        /// </summary>
        /// <returns>打印机类型</returns>
        public PrinterType PrinterParser()
        {
            // Validates and loads metaDataFile, and if its root names another file in Extend,
            // switches to that file's root. Every section below is then read from whichever root
            // is current. Controller slots left empty are filled with default instances.
            if (string.IsNullOrEmpty(this.metaDataFile))
            {
                throw new GaiaException("metaDataFile is null", GaiaError.InternalError, GaiaLevel.Exception);
            }

            if (!this.CheckFileLegal())
            {
                throw new GaiaException("metaDataFile is not legal", GaiaError.InternalError, GaiaLevel.Exception);
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(this.metaDataFile);
                var printerInfo = doc.DocumentElement;
                if (printerInfo == null)
                {
                    throw new GaiaException("metaDataFile is not legal", GaiaError.InternalError, GaiaLevel.Exception);
                }

                // The PrinterType name always comes from metaDataFile's own root, even when every
                // later section is read from the extension file.
                var printerType = new PrinterType(printerInfo.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value);

                ////Use the extend file if it have one
                if (printerInfo.Attributes[PrinterMetaFixedAttribute.Extend.ToString()] != null)
                {
                    // If files is null while Extend is set, the loop throws and the catch turns
                    // this into the generic parse error.
                    foreach (var file in this.files)
                    {
                        // Example: a path ending in "BaseModel.XML" gives FileInfo.Name
                        // "BaseModel.XML" and then "BaseModel". The pattern removes every ".xml"
                        // in any letter case anywhere in the name, so "a.xml.xml" becomes "a".
                        var name = Regex.Replace(new FileInfo(file).Name, @"[.][xX][mM][lL]", string.Empty);
                        if (name == printerInfo.Attributes[PrinterMetaFixedAttribute.Extend.ToString()].Value)
                        {
                            var docNew = new XmlDocument();
                            docNew.XmlResolver = null;
                            docNew.Load(file);
                            var printerInfoNew = docNew.DocumentElement;

                            // The first matching file wins. If no file name matches the Extend
                            // value, the original root is kept and parsing goes on without any
                            // error.
                            printerInfo = printerInfoNew;
                            break;
                        }
                    }
                }

                // Only the switch to an extension file can make printerInfo null at this point,
                // when the loaded file has no root element.
                if (printerInfo == null)
                {
                    throw new GaiaException("metaDataFile is not legal", GaiaError.InternalError, GaiaLevel.Exception);
                }

                // Collects the variables of every property info into one extra info, which is
                // added after all the others are added.
                var mibProperty = new PrinterTypeMibPropertyInfo(PrinterMetaFixedNode.Variables.ToString());

                var nodeList = printerInfo.GetElementsByTagName(PrinterMetaFixedNode.PropertyInfo.ToString());
                // GetElementsByTagName returns PropertyInfo elements at any depth, so nested ones
                // are parsed as well, and every one of them is cast to XmlElement.
                foreach (XmlElement variable in nodeList)
                {
                    var propInfo = this.GetPrinterTypePropertyInfo(variable);
                    // The same PrinterTypeProperty objects are put into both propInfo.Variables
                    // and mibProperty.Properties, so a change made through one list shows in the
                    // other.
                    var variableInfo = this.GetPrinterTypeVariables(variable);
                    if (variableInfo != null && variableInfo.Count > 0)
                    {
                        if (propInfo.Variables == null)
                        {
                            propInfo.Variables = new List<PrinterTypeProperty>();
                        }

                        propInfo.Variables.AddRange(variableInfo);

                        if (mibProperty.Properties == null)
                        {
                            mibProperty.Properties = new List<PrinterTypeProperty>();
                        }

                        mibProperty.Properties.AddRange(variableInfo);
                    }

                    // Each property info is added whether or not it produced any variables.
                    printerType.AddInfos(propInfo);
                }

                //添加过滤器
                var nodeListFilters = printerInfo.GetElementsByTagName(PrinterMetaFixedNode.Filters.ToString());
                // Filters from every Filters element go into one chain in document order. The
                // chain is set on printerType even when it is empty.
                var filters = new List<Filter>();
                foreach (XmlElement xmlFilters in nodeListFilters)
                {
                    filters.AddRange(GetFilters(xmlFilters));
                }
                var filterChain = new FilterChain();
                foreach (Filter filter in filters)
                {
                    filterChain.AddFilter(filter);
                }
                printerType.SetFilterChain(filterChain);

                // Added after all per-node infos, so it always comes last in the order that
                // AddInfos receives them.
                printerType.AddInfos(mibProperty);

                var nodeListExecutor = printerInfo.GetElementsByTagName(PrinterMetaFixedNode.Executor.ToString());
                foreach (XmlNode xmlPropertyInfo in nodeListExecutor)
                {
                    string name;
                    IPrinterExecutor executor;
                    // A node whose class cannot be resolved gives a null executor and is skipped
                    // here; only pairs with both a name and an instance are registered.
                    this.GetPrinterExecutor(xmlPropertyInfo, out name, out executor);
                    if (name != null && executor != null)
                    {
                        printerType.AddExecutor(name, executor);
                    }
                }

                // PJL 权限管理
                var nodeListAccessControlerExecutors = printerInfo.GetElementsByTagName(PrinterMetaFixedNode.AccessControlerExecutors.ToString());
                // The slot is chosen by comparing type names: Object.ToString returns the full
                // type name, and typeof(...).ToString gives the same string, unless the class
                // overrides ToString.
                var typeFxAccessController = typeof(FxAccessController).ToString();
                var typeAccessController = typeof(AccessController).ToString();
                foreach (XmlNode xmlPropertyInfoxmlPropertyInfo in nodeListAccessControlerExecutors)
                {
                    var accessControlerExecutors = this.CreateAccessControlerExecutors(xmlPropertyInfoxmlPropertyInfo);
                    if (accessControlerExecutors != null)
                    {
                        // Only the exact type matches, so a subclass or any other
                        // IAccessController fills neither slot. If several nodes name the same
                        // class, the last one is kept.
                        if (accessControlerExecutors.ToString() == typeAccessController)
                        {
                            printerType.AccessControlerExecutor = accessControlerExecutors;
                        }

                        if (accessControlerExecutors.ToString() == typeFxAccessController)
                        {
                            printerType.FxAccessControlerExecutor = accessControlerExecutors;
                        }
                    }
                }

                //没有配xml,走默认接口及逻辑
                if (printerType.AccessControlerExecutor == null)
                {
                    // With no configured controller of each kind, a default instance is created,
                    // so both access slots are never null after parsing.
                    printerType.AccessControlerExecutor = new AccessController();
                }

                if (printerType.FxAccessControlerExecutor == null)
                {
                    printerType.FxAccessControlerExecutor = new FxAccessController();
                }

                var nodeListJobLogControlerExecutors = printerInfo.GetElementsByTagName(PrinterMetaFixedNode.JobLogControlerExecutors.ToString());
                var typeFxJobLogController = typeof(FxJobLogController).ToString();
                var typeJobLogController = typeof(JobLogController).ToString();
                foreach (XmlNode xmlPropertyInfoxmlPropertyInfo in nodeListJobLogControlerExecutors)
                {
                    var jobLogControlerExecutors = this.CreateJobLogControlerExecutors(xmlPropertyInfoxmlPropertyInfo);
                    if (jobLogControlerExecutors != null)
                    {
                        // Classified by type name as the access controllers are: any other class
                        // fills neither slot; if several nodes match, the last one wins.
                        if (jobLogControlerExecutors.ToString() == typeJobLogController)
                        {
                            printerType.JobLogControlerExecutor = jobLogControlerExecutors;
                        }

                        if (jobLogControlerExecutors.ToString() == typeFxJobLogController)
                        {
                            printerType.FxJobLogControlerExecutor = jobLogControlerExecutors;
                        }
                    }
                }

                //没有配xml,走默认接口及逻辑
                if (printerType.JobLogControlerExecutor == null)
                {
                    // Same defaulting as for access control, so both job-log slots are always set
                    // when this method returns.
                    printerType.JobLogControlerExecutor = new JobLogController();
                }

                if (printerType.FxJobLogControlerExecutor == null)
                {
                    printerType.FxJobLogControlerExecutor = new FxJobLogController();
                }

                // Interceptors are read from the current root, which is the extension file
                // whenever a matching one was found.
                var nodeListInterceptors = printerInfo.GetElementsByTagName(PrinterMetaFixedNode.Interceptor.ToString());
                foreach (XmlNode xmlInterceptor in nodeListInterceptors)
                {
                    var interceptor = this.GetPrinterInterceptor(xmlInterceptor);
                    if (interceptor != null)
                    {
                        printerType.AddInterceptor(interceptor);
                    }
                }

                return printerType;
            }
            catch
            {
                // As in PrinterSubParser, every failure, including those from helper methods,
                // reaches the caller only as this generic InitializeError.
                throw new GaiaException("Get PrinterType Error", GaiaError.InitializeError, GaiaLevel.Error);
            }
        }
        /// <summary>
        /// getFilters
        /// </summary>
        /// <param name="xmlFilters">xmlFilters</param>
        /// <returns>List of Filter</returns>
        internal static IEnumerable<Filter> GetFilters(XmlElement xmlFilters)
        {
            // Each Filter element must have a Class attribute that Type.GetType can resolve.
            // Otherwise CreateInstance throws, and ToList makes this happen at once, inside the
            // caller's try.
            var filterNodeList = xmlFilters.GetElementsByTagName(PrinterMetaFixedNode.Filter.ToString());
            return filterNodeList.Cast<XmlElement>().Select(xmlfilter => xmlfilter.Attributes[PrinterMetaFixedNode.Class.ToString()].Value).Select(className => Type.GetType(className)).Select(type => (Filter)Activator.CreateInstance(type)).ToList();
        }

        /// <summary>
        /// Returns null when the node has no Class attribute or when the class name does not
        /// resolve. A resolved type that does not implement IJobLogController makes the cast throw.
        /// </summary>
        private IJobLogController CreateJobLogControlerExecutors(XmlNode node)
        {
            if (node.Attributes == null || node.Attributes[PrinterMetaFixedNode.Class.ToString()] == null)
            {
                return null;
            }

            var className = node.Attributes[PrinterMetaFixedNode.Class.ToString()].Value;

            // Type.GetType finds a name without an assembly only in the calling assembly and the
            // core library; a type anywhere else needs an assembly-qualified name.
            var type = Type.GetType(className);
            if (type != null)
            {
                return (IJobLogController)Activator.CreateInstance(type);
            }

            return null;
        }

        /// <summary>
        /// Same steps as CreateJobLogControlerExecutors, with the result cast to IAccessController.
        /// </summary>
        private IAccessController CreateAccessControlerExecutors(XmlNode node)
        {
            if (node.Attributes == null || node.Attributes[PrinterMetaFixedNode.Class.ToString()] == null)
            {
                return null;
            }

            var className = node.Attributes[PrinterMetaFixedNode.Class.ToString()].Value;

            var type = Type.GetType(className);
            if (type != null)
            {
                return (IAccessController)Activator.CreateInstance(type);
            }

            return null;
        }

        /// <summary>
        /// Both out values start null, so a node with no attributes, such as a non-element node,
        /// yields nothing and the caller skips it.
        /// </summary>
        private void GetPrinterExecutor(XmlNode node, out string name, out IPrinterExecutor executor)
        {
            name = null;
            executor = null;

            if (node.Attributes == null)
            {
                return;
            }

            // The "Name" and "Class" attributes are required here; if either is missing, indexing
            // returns null and .Value throws.
            name = node.Attributes["Name"].Value;
            var type = Type.GetType(node.Attributes["Class"].Value);
            if (type != null)
            {
                // name stays set even when the type is unresolved; only executor stays null then.
                executor = (IPrinterExecutor)Activator.CreateInstance(type);
            }
        }

        /// <summary>
        /// Collects Name, Class and the trimmed text of a direct RoundType child. Parts that are
        /// missing are passed on as empty strings, and InterceptorBuilder decides what to build
        /// from them.
        /// </summary>
        private IPrinterInterceptor GetPrinterInterceptor(XmlNode node)
        {
            string name = string.Empty;
            string type = string.Empty;
            string roundType = string.Empty;
            if (node != null && node.Attributes != null)
            {
                if (node.Attributes["Name"] != null)
                {
                    name = node.Attributes["Name"].Value;
                }
                if (node.Attributes["Class"] != null)
                {
                    type = node.Attributes["Class"].Value;
                }
                // SelectSingleNode with a bare element name is a relative XPath, so only a direct
                // child named RoundType is found.
                var roundTypeNode = node.SelectSingleNode(PrinterMetaFixedNode.RoundType.ToString());
                if (roundTypeNode != null)
                {
                    roundType = roundTypeNode.InnerText.Trim();
                }
            }
            return InterceptorBuilder.BuildeInterceptor(name, type, roundType);
        }

        private PrinterTypePropertyInfo GetPrinterTypePropertyInfo(XmlElement xmlPropertyInfo)
        {
            // A missing Type attribute or a Type equal to MIB or PJL in any letter case is
            // accepted, and both types are built the same way by CreateDevicePropertyInfo.
            if (xmlPropertyInfo.Attributes[PrinterMetaFixedAttribute.Type.ToString()] == null ||
                xmlPropertyInfo.Attributes[PrinterMetaFixedAttribute.Type.ToString()].Value.ToUpperInvariant() ==
                PrinterTypeNode.MIB.ToString() || xmlPropertyInfo.Attributes[PrinterMetaFixedAttribute.Type.ToString()].Value.ToUpperInvariant() ==
                PrinterTypeNode.PJL.ToString())
            {
                return this.CreateDevicePropertyInfo(xmlPropertyInfo);
            }

            // Any other Type value throws. Inside PrinterParser this surfaces only as the generic
            // parse error.
            throw new GaiaException(xmlPropertyInfo.Attributes[PrinterMetaFixedAttribute.Type.ToString()] + "is not supported", GaiaError.InternalError, GaiaLevel.Error);
        }

        /// <summary>
        /// Builds a property info named by the element's Name from four parts: all Property
        /// descendants, all Condition descendants, and the classes listed under Initables and under
        /// Afterables.
        /// </summary>
        private PrinterTypePropertyInfo CreateDevicePropertyInfo(XmlElement xmlPropertyInfo)
        {
            var devicePropertyInfo = new PrinterTypeMibPropertyInfo(xmlPropertyInfo.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value);
            var nodelistProperty = xmlPropertyInfo.GetElementsByTagName(PrinterMetaFixedNode.Property.ToString());
            // GetElementsByTagName searches all descendants, so Property elements nested inside
            // other children are included as well.
            var properties = nodelistProperty.Cast<XmlElement>().Select(property => this.GetPrinterTypeProperty(property)).ToList();

            var nodelistCondition = xmlPropertyInfo.GetElementsByTagName(PrinterMetaFixedNode.Condition.ToString());
            string selectCondition = null;
            // The selected condition is read from an attribute named Condition on the PropertyInfo
            // element itself.
            if (xmlPropertyInfo.Attributes[PrinterMetaFixedNode.Condition.ToString()] != null)
            {
                selectCondition = xmlPropertyInfo.Attributes[PrinterMetaFixedNode.Condition.ToString()].Value;
            }

            foreach (XmlElement xmlCondition in nodelistCondition.Cast<XmlElement>())
            {
                string name = xmlCondition.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value;
                // Every condition is registered by its Name. Condition is set only when a name
                // equals the selector; when nothing matches, it keeps whatever value it had
                // before.
                devicePropertyInfo.Conditions.Add(name, this.GetCondition(xmlCondition));
                if (name == selectCondition)
                {
                    devicePropertyInfo.Condition = name;
                }
            }

            var nodelistInitables = xmlPropertyInfo.GetElementsByTagName(PrinterMetaFixedNode.Initables.ToString());
            foreach (XmlElement xmlInitables in nodelistInitables)
            {
                // Enumerating an element walks its child nodes, and each one is cast to
                // XmlElement, so any child that is not an element, such as a comment, makes this
                // cast throw.
                foreach (XmlElement xmlInitable in xmlInitables)
                {
                    var initables = xmlInitable.Attributes[PrinterMetaFixedNode.Class.ToString()].Value;
                    var type = Type.GetType(initables);
                    // A class name that does not resolve is skipped without error here, while
                    // GetFilters fails on one.
                    if (type != null)
                    {
                        var instance = (Initable)Activator.CreateInstance(type);
                        devicePropertyInfo.AddInitable(instance);
                    }
                }
            }

            var nodelistAfterables = xmlPropertyInfo.GetElementsByTagName(PrinterMetaFixedNode.Afterables.ToString());
            foreach (XmlElement xmlAfterTables in nodelistAfterables)
            {
                foreach (XmlElement xmlAfterInitable in xmlAfterTables)
                {
                    var initables = xmlAfterInitable.Attributes[PrinterMetaFixedNode.Class.ToString()].Value;
                    var type = Type.GetType(initables);
                    if (type != null)
                    {
                        var instance = (Aftertable)Activator.CreateInstance(type);
                        devicePropertyInfo.AddAftertable(instance);
                    }
                }
            }

            // Properties are assigned last, after conditions, initables and afterables have been
            // attached.
            devicePropertyInfo.Properties = properties;
            return devicePropertyInfo;
        }

        /// <summary>
        /// Follows the same steps as CreateDevicePropertyInfo and gives the same result for the
        /// same element.
        /// </summary>
        private PrinterTypePropertyInfo CreateMibPropertyInfo(XmlElement xmlPropertyInfo)
        {
            var mibPropertyInfo = new PrinterTypeMibPropertyInfo(xmlPropertyInfo.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value);
            var nodelistProperty = xmlPropertyInfo.GetElementsByTagName(PrinterMetaFixedNode.Property.ToString());
            var properties = nodelistProperty.Cast<XmlElement>().Select(property => this.GetPrinterTypeProperty(property)).ToList();
            var nodelistCondition = xmlPropertyInfo.GetElementsByTagName(PrinterMetaFixedNode.Condition.ToString());
            string selectCondition = null;
            if (xmlPropertyInfo.Attributes[PrinterMetaFixedNode.Condition.ToString()] != null)
            {
                selectCondition = xmlPropertyInfo.Attributes[PrinterMetaFixedNode.Condition.ToString()].Value;
            }

            foreach (XmlElement xmlCondition in nodelistCondition.Cast<XmlElement>())
            {
                string name = xmlCondition.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value;
                mibPropertyInfo.Conditions.Add(name, this.GetCondition(xmlCondition));
                if (name == selectCondition)
                {
                    mibPropertyInfo.Condition = name;
                }
            }

            var nodelistInitables = xmlPropertyInfo.GetElementsByTagName(PrinterMetaFixedNode.Initables.ToString());
            foreach (XmlElement xmlInitables in nodelistInitables)
            {
                foreach (XmlElement xmlInitable in xmlInitables)
                {
                    var initables = xmlInitable.Attributes[PrinterMetaFixedNode.Class.ToString()].Value;
                    var type = Type.GetType(initables);
                    if (type != null)
                    {
                        var instance = (Initable)Activator.CreateInstance(type);
                        mibPropertyInfo.AddInitable(instance);
                    }
                }
            }

            var nodelistAfterables = xmlPropertyInfo.GetElementsByTagName(PrinterMetaFixedNode.Afterables.ToString());
            foreach (XmlElement xmlAfterTables in nodelistAfterables)
            {
                foreach (XmlElement xmlAfterTable in xmlAfterTables)
                {
                    var initables = xmlAfterTable.Attributes[PrinterMetaFixedNode.Class.ToString()].Value;
                    var type = Type.GetType(initables);
                    if (type != null)
                    {
                        var instance = (Aftertable)Activator.CreateInstance(type);
                        mibPropertyInfo.AddAftertable(instance);
                    }
                }
            }

            mibPropertyInfo.Properties = properties;
            return mibPropertyInfo;
        }

        private List<PrinterTypeProperty> GetPrinterTypeVariables(XmlElement xmlPropertyInfo)
        {
            // The XPath is relative and reads only direct children: every Variable element and
            // every Property element that has a Condition attribute. Each match is turned into a
            // new object, separate from the ones CreateDevicePropertyInfo builds for the same
            // Property element.
            var nodel = xmlPropertyInfo.SelectNodes(
                PrinterMetaFixedNode.Variable + " | " + PrinterMetaFixedNode.Property + "[@ " + PrinterMetaFixedAttribute.Condition + "]");
            return nodel.Cast<XmlElement>().Select(xmlVariable => this.GetPrinterTypeProperty(xmlVariable)).ToList();
        }

        private PrinterTypeProperty GetPrinterTypeProperty(XmlElement xmlProperty)
        {
            // Name is required on every property or variable element; without it, .Value throws.
            var property = new PrinterTypeProperty(xmlProperty.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value);
            if (xmlProperty.Attributes[PrinterMetaFixedAttribute.Condition.ToString()] != null)
            {
                property.Condition = xmlProperty.Attributes[PrinterMetaFixedAttribute.Condition.ToString()].Value;
            }

            if (xmlProperty.Attributes[PrinterMetaFixedAttribute.Method.ToString()] != null)
            {
                // Method "Function" is matched ignoring case under the current culture, and the
                // Value attribute then holds the function text to parse.
                if ("Function".Equals(xmlProperty.Attributes[PrinterMetaFixedAttribute.Method.ToString()].Value, StringComparison.CurrentCultureIgnoreCase))
                {
                    string func = xmlProperty.Attributes[PrinterMetaFixedAttribute.Value.ToString()].Value;
                    property.PrinterFunction = PrinterFunction.ParserFunction(func);
                }
            }

            if (xmlProperty.ChildNodes.Count > 0)
            {
                // The first child is always read as the MIB command, whatever its element name. It
                // must be an element that carries Value and Type attributes.
                var xmlPropChildNode = (XmlElement)xmlProperty.FirstChild;
                // Name and Mib are both taken from the same Value attribute.
                var mibInfo = new MibInfo
                {
                    Name = xmlPropChildNode.Attributes[PrinterMetaFixedAttribute.Value.ToString()].Value,
                    Mib = xmlPropChildNode.Attributes[PrinterMetaFixedAttribute.Value.ToString()].Value,
                    Type = this.CreateMibType(xmlPropChildNode.Attributes[PrinterMetaFixedAttribute.Type.ToString()].Value)
                };
                if (xmlPropChildNode.Attributes[PrinterMetaFixedAttribute.Method.ToString()] != null)
                {
                    mibInfo.Method = xmlPropChildNode.Attributes[PrinterMetaFixedAttribute.Method.ToString()].Value;
                }

                if (xmlPropChildNode.Attributes[PrinterMetaFixedAttribute.Action.ToString()] != null)
                {
                    mibInfo.Action = xmlPropChildNode.Attributes[PrinterMetaFixedAttribute.Action.ToString()].Value;
                }

                property.CommandForMIB = mibInfo;


                // PJL commands are looked for only when there are two or more children, so a PJL
                // element that is the only child is read as the MIB command above.
                if (xmlProperty.ChildNodes.Count > 1)
                {
                    XmlNodeList nodeLt = xmlProperty.ChildNodes;

                    foreach(object node in nodeLt)
                    {
                        // The name check is case-sensitive. Every child, including the first one,
                        // is cast to XmlElement, and if several are named PJL, the last one sets
                        // CommandForPJL.
                        if (((XmlElement)node).Name == "PJL")
                        {
                            try
                            {
                                var assembly = Assembly.GetExecutingAssembly();
                                // The Parser value is appended directly to the namespace string
                                // with no separator, so it has to supply the leading dot itself.
                                // If no such type exists, CreateInstance returns null and
                                // ParserMethod is left null without any exception.
                                PJLParser parse = (PJLParser)assembly.CreateInstance("Ralmevex.Valronia.Biz.Printer" +
                                    ((XmlElement)node).Attributes[PrinterMetaFixedAttribute.Parser.ToString()].Value);
                                var pjlInfo = new PJLinfo
                                {
                                    PJL = ((XmlElement)node).Attributes[PrinterMetaFixedAttribute.Value.ToString()].Value,
                                    ParserMethod = parse
                                };
                                property.CommandForPJL = pjlInfo;
                            }
                            catch (Exception)
                            {
                                // A missing Parser or Value attribute or a failed cast is rethrown
                                // as a plain Exception, and PrinterParser's catch then replaces
                                // that too.
                                throw new Exception("reflection failed");
                            }
                        }
                    }
                }
            }

            return property;
        }

        /// <summary>
        /// A numeric string is used as it is, for example "4" gives 4. Otherwise the value must
        /// equal a MibType member name exactly, with matching case, and that member's numeric value
        /// is returned.
        /// </summary>
        private int CreateMibType(string value)
        {
            int mibtype;

            if (int.TryParse(value, out mibtype))
            {
                return mibtype;
            }

            // The cast to int requires MibType's underlying type to be int; the loop returns on
            // the first member whose name matches.
            foreach (int mibType in Enum.GetValues(typeof(Ralmevex.Valronia.Biz.ComApi.MibType)).Cast<int>().Where(mibType => value == Enum.GetName(typeof(Ralmevex.Valronia.Biz.ComApi.MibType), mibType)))
            {
                return mibType;
            }

            // Reached when value is neither an integer nor a member name, including when it is
            // null.
            throw new GaiaException(value + "is Not Supported Type", GaiaError.InternalError, GaiaLevel.Exception);
        }

        private PrinterTypeCondition GetCondition(XmlElement xmlCondition)
        {
            // The first child is the logic node. The name And selects AND logic and any other name
            // falls back to OR.
            var operations = (XmlElement)xmlCondition.FirstChild;
            PrinterTypeLogic logic;
            if (operations.Name == PrinterMetaFixedNode.And.ToString())
            {
                logic = new PrinterLogicAnd();
            }
            else
            {
                logic = new PrinterLogicOr();
            }

            // Each child of the logic node becomes one operation. A child whose name is not
            // recognised yields null, and that null is still passed to AddOpration.
            foreach (XmlElement xmlOperation in operations.ChildNodes)
            {
                logic.AddOpration(this.GetPrintertypeOperation(xmlOperation));
            }

            return new PrinterTypeCondition(logic);
        }

        private PrinterTypeOperation GetPrintertypeOperation(XmlNode xmlOperation)
        {
            if (xmlOperation == null || xmlOperation.Attributes == null)
            {
                throw new ArgumentNullException("xmlOperation");
            }

            // Attribute values are taken in document order; for example <AreEqual a="x" b="1"/>
            // gives ["x", "1"]. The attribute names themselves are dropped.
            var paramerters = new string[xmlOperation.Attributes.Count];
            for (int i = 0; i < paramerters.Length; i++)
            {
                paramerters[i] = xmlOperation.Attributes[i].Value;
            }

            PrinterTypeOperation operation = null;
            // The three names differ, so at most one of these checks matches; any other element
            // name returns null.
            if (xmlOperation.Name == PrinterMetaFixedNode.AreEqual.ToString())
            {
                operation = new AreEqual(paramerters);
            }

            if (xmlOperation.Name == PrinterMetaFixedNode.GreaterThan.ToString())
            {
                operation = new GreaterThan(paramerters);
            }

            if (xmlOperation.Name == PrinterMetaFixedNode.LessThan.ToString())
            {
                operation = new LessThan(paramerters);
            }

            return operation;
        }

        private bool CheckFileLegal()
        {
            // Returns true for a file whose root has an Extend attribute. Otherwise the root must
            // have a direct child whose Name attribute equals Discovery in any letter case. Every
            // direct child is cast to XmlElement for this check.
            try
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                // A missing file, malformed XML, or a child that is not an element, such as a
                // comment, throws inside this try and is reported as false, not as an exception.
                doc.Load(this.metaDataFile);
                var printerInfo = doc.DocumentElement;

                //Not a common printer file
                if (printerInfo == null)
                {
                    return false;
                }

                //A Extended Printer file
                if (printerInfo.Attributes[PrinterMetaFixedAttribute.Extend.ToString()] != null)
                {
                    // Extended files skip the Discovery check, since their content is read from
                    // the file they name.
                    return true;
                }

                //common printer file must have a node Discovery
                return printerInfo.ChildNodes.Cast<XmlElement>().Any(printerInfo2 => printerInfo2.Attributes[PrinterMetaFixedAttribute.Name.ToString()] != null && string.Equals(printerInfo2.Attributes[PrinterMetaFixedAttribute.Name.ToString()].Value, PrinterMetaFixedNode.Discovery.ToString(), StringComparison.CurrentCultureIgnoreCase));
            }
            catch
            {
                // The specific cause is not kept; callers see only the "metaDataFile is not legal"
                // exception.
                return false;
            }
        }
    }
}
