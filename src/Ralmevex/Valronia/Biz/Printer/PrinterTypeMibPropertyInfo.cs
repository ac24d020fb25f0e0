/*
 * Describes one named group of printer properties that are read by SNMP MIB or PJL commands and
 * turned into a PrinterPropertyInfo. GetAllExecuteableProperty first picks the properties that
 * have a MIB command. GetPrinterValue then sends their commands and returns raw strings keyed by
 * command name. The dictionary overload of CallPrinterPropertyInfo maps those strings back to
 * properties, applies group and per-property conditions, sets each value, then runs registered
 * initables and aftertables over a PrinterInfo built from the printer's MAC. Both sender overloads
 * either use the caller's sender or open and dispose their own.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 使用MIB命令获取打印机属性的属性类型
    /// </summary>
    public class PrinterTypeMibPropertyInfo : PrinterTypePropertyInfo
    {

        /// <summary>
        /// 属性计算表条件
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// 条件集合
        /// </summary>
        private Dictionary<string, PrinterTypeCondition> conditions;
        public Dictionary<string, PrinterTypeCondition> Conditions {
            // Creates the dictionary on first read, so Conditions never returns null; Clone relies
            // on this when it adds copied conditions.
            get { return conditions ?? (conditions = new Dictionary<string, PrinterTypeCondition>()); }
            set { conditions = value; }
        }

        /// <summary>
        /// Stays null until AddInitable first runs; RunInitTable skips it while null.
        /// </summary>
        private List<Initable> initables;

        /// <summary>
        /// Stays null until AddAftertable first runs; RunAfterTable skips it while null.
        /// </summary>
        private List<Aftertable> afterables;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="name">属性名称</param>
        public PrinterTypeMibPropertyInfo(string name)
            : base(name)
        {
        }

        /// <summary>
        /// 用SNMP方式取得打印机信息
        /// </summary>
        /// <param name="printer">目标打印机</param>
        /// <param name="sender">用来发送SNMP命令的sender</param>
        public override List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, IComSnmpSender sender)
        {
            ComApiFactory factory = ComApiFactory.GetInstance();
            IComApiComponent component = factory.GetComponent();
            // This check comes before any sender is opened, so a missing Properties list fails
            // without network traffic.
            if (Properties == null)
            {
                throw new GaiaException("propertys is null", GaiaError.ParameterError, GaiaLevel.Error);
            }

            var typePropertyList = GetAllExecuteableProperty();

            Dictionary<string, string> resultStr;
            // A supplied sender is used as it is and is neither opened nor disposed here; the
            // caller owns it.
            if (sender != null)
            {
                resultStr = GetPrinterValue(typePropertyList, printer, sender);
                return CallPrinterPropertyInfo(printer, resultStr);
            }
            // The sender created here is disposed when the result returns or an exception escapes.
            using (sender = component.GetSnmpManager().GetSnmpSender(printer.GetBasicProperty("IP")))
            {
                sender.Open();
                resultStr = GetPrinterValue(typePropertyList, printer, sender);
                return CallPrinterPropertyInfo(printer, resultStr);
            }
        }

        /// <summary>
        /// 用PJL方式取得判型信息
        /// </summary>
        /// <param name="printer">目标打印机</param>
        /// <param name="sender">用来发送PJL命令的sender</param>
        public override List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, IComPjlSender sender)
        {
            if (Properties == null)
            {
                throw new GaiaException("propertys is null", GaiaError.ParameterError, GaiaLevel.Error);
            }

            // Properties are still selected by having a MIB command even on this PJL path, and
            // their PJL commands are then sent.
            var typePropertyList = GetAllExecuteableProperty();
            Dictionary<string, string> resultStr;
            if (sender != null)
            {
                resultStr = GetPrinterValue(typePropertyList, printer, sender);
                return CallPrinterPropertyInfo(printer, resultStr);
            }

            ComApiFactory factory = ComApiFactory.GetInstance();
            IComApiComponent component = factory.GetComponent();
            using (sender = component.GetPjlManager().GetPjlSender(printer.GetBasicProperty("IP")))
            {
                sender.Open();
                resultStr = GetPrinterValue(typePropertyList, printer, sender);
                return CallPrinterPropertyInfo(printer, resultStr);
            }
        }

        private void RunInitTable(PrinterInfo printerInfo, PrinterPropertyInfo propertyInfo)
        {
            if (initables != null)
            {
                foreach (var initable in initables)
                {
                    // Initables run in the order they were added.
                    initable.Init(printerInfo, propertyInfo);
                }
            }
        }

        private void RunAfterTable(PrinterInfo printerInfo)
        {
            if (afterables != null)
            {
                foreach (var aftertable in afterables)
                {
                    aftertable.After(printerInfo);
                }
            }
        }

        /// <summary>
        /// Maps each returned command name back to the property whose MIB command has that name. It
        /// then adds every stored Variables property of the printer that has no entry yet, as a new
        /// PrinterTypeProperty holding the stored value.
        /// </summary>
        private  Dictionary<PrinterTypeProperty, object> GetPrinterTypeValue(List<PrinterTypeProperty> typePropertys,
            Dictionary<string, string> values, Printer printer)
        {
            var typePropertyValues = new Dictionary<PrinterTypeProperty, object>();
            foreach (var name in values.Keys)
            {
                // If several properties share a command name, Find takes the first; reply names
                // with no matching property are dropped.
                var p = typePropertys.Find(property => property.CommandForMIB.Name == name);
                if (p != null)
                {
                    typePropertyValues[p] = values[name];
                }
            }

            var variableProperties = printer.GetListProperties(PrinterMetaFixedNode.Variables.ToString());

            // Matching is by name, so a value read from the device wins over a stored variable;
            // for example, a stored variable X is skipped when the reply already gave a property
            // X.
            var needCreateProperty = variableProperties.Select(variable => new
            {
                variable,
                variableProperty = typePropertyValues.Keys.FirstOrDefault(p => p.Name == variable.GetName()),
            }).Where(h => h.variableProperty == null).Select(h => h.variable);

            foreach (var newProperty in needCreateProperty)
            {
                typePropertyValues.Add(new PrinterTypeProperty(newProperty.GetName()), newProperty.GetValue());
            }

            return typePropertyValues;
        }

        /// <summary>
        /// 获得传统型PrinterValue信息
        /// </summary>
        public static object GetPrinterLegacyValue(IPrinter printer, IComSnmpSender sender)
        {
            return DeviceInfoGetter.GetPrinterInfoForLegacy(printer.GetBasicProperty("ReadSNMPCommunity"), sender);
        }

        /// <summary>
        /// 获得MIB命令返回的PrinterValue信息，包括了PrinterValue的DataFixedNode节点和DataNode节点
        /// </summary>
        public static Dictionary<string, string> GetPrinterValue(IEnumerable<PrinterTypeProperty> typePropertys, IPrinter printer, IComSnmpSender sender)
        {
            // Command order follows the property order; callers are expected to pass only
            // properties with a MIB command, as GetAllExecuteableProperty does.
            List<MibInfo> mibInfoList = (from property in typePropertys select property.CommandForMIB).ToList();
            return DeviceInfoGetter.GetPrinterInfo(mibInfoList, printer.GetBasicProperty("ReadSNMPCommunity"), sender);
        }

        /// <summary>
        /// 获得PJL命令返回的PrinterValue信息，包括了PrinterValue的DataFixedNode节点和DataNode节点
        /// </summary>
        public static Dictionary<string, string> GetPrinterValue(IEnumerable<PrinterTypeProperty> typePropertys, IPrinter printer, IComPjlSender sender)
        {
            List<PJLinfo> pjLinfoList = (from property in typePropertys select property.CommandForPJL).ToList();
            return DeviceInfoGetter.GetPrinterInfoForPJL(pjLinfoList, sender);
        }

        /// <summary>
        /// 得到所有可以执行的属性
        /// </summary>
        public override List<PrinterTypeProperty> GetAllExecuteableProperty()
        {
            List<PrinterTypeProperty> typePropertyList = new List<PrinterTypeProperty>();
            // The Discovery group adds no fixed properties here, only its variables.
            if (Properties != null && Name != PrinterMetaFixedNode.Discovery.ToString())
            {
                typePropertyList.AddRange(Properties.FindAll(p => p.CommandForMIB != null));
            }

            if (Variables != null)
            {
                List<PrinterTypeProperty> variables = Variables.FindAll(p => p.CommandForMIB != null);
                // A variable is added only if no property of the same name is already listed; for
                // example, properties A and B with variables B and C give A, B, C.
                var variablesAdded =
                    variables.Select(p => new { p, insertFlag = typePropertyList.All(printerTypeProperty => p.Name != printerTypeProperty.Name) })
                         .Where(h => h.insertFlag).Select(h => h.p);

                typePropertyList.AddRange(variablesAdded);
            }

            return typePropertyList;
        }

        /// <summary>
        /// 得到可以执行的属性
        /// </summary>
        /// <param name="name">施行属性表的名称</param>
        public override List<PrinterTypeProperty> GetExecuteableProperty(string name)
        {
            List<PrinterTypeProperty> typePropertyList = new List<PrinterTypeProperty>();
            // Returns MIB properties only when the requested name equals this group's name,
            // otherwise an empty list; Discovery is not excluded here.
            if (Properties != null && Name == name)
            {
                typePropertyList.AddRange(Properties.FindAll(p => p.CommandForMIB != null));
            }

            return typePropertyList;
        }

        /// <summary>
        /// 复制
        /// </summary>
        public override object Clone()
        {
            // Properties, conditions, variables and initables are copied through their own Clone;
            // the Condition string is shared.
            PrinterTypeMibPropertyInfo obj = new PrinterTypeMibPropertyInfo(Name);
            if (Properties != null)
            {
                obj.Properties = Properties.Select(property => property.Clone()).ToList();
            }

            // Reads the backing field, so a source with no conditions does not create a
            // dictionary.
            if (conditions != null)
            {
                foreach (var condition in conditions)
                {
                    obj.Conditions.Add(condition.Key, condition.Value.Clone());
                }
            }

            if (Condition != null)
            {
                obj.Condition = Condition;
            }

            if (Variables != null)
            {
                obj.Variables = Variables.Select(variable => variable.Clone()).ToList();
            }

            if (initables != null)
            {
                obj.initables = initables.Select(initable => initable.Clone()).ToList();
            }

            return obj;
        }

        /// <summary>
        /// 根据comment得到的value
        /// 属性值 
        /// </summary>
        /// <param name="printer">目标打印机</param>
        /// <param name="values">comment得到的值的集合</param>
        /// <returns>返回得到的属性</returns>
        public override List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer, Dictionary<string, string> values)
        {
            List<PrinterPropertyInfo> typePropertyInfoList = new List<PrinterPropertyInfo>();
            PrinterPropertyInfo typePropertyInfo = new PrinterPropertyInfo(Name);


            // The executable list is rebuilt from the properties rather than taken from the list
            // used to send commands.
            var typePropertyList = GetAllExecuteableProperty();

            Dictionary<PrinterTypeProperty, object> typePropertyValues = GetPrinterTypeValue(typePropertyList, values, printer);

            // A set group Condition must be a key in Conditions, or the indexer throws; a null
            // entry skips the check. When the condition fails, ordinary groups return null, while
            // Discovery throws a Notice-level exception.
            if (Condition != null && Conditions[Condition] != null && !Conditions[Condition].Execute(typePropertyValues))
            {
                if (Name == PrinterMetaFixedNode.Discovery.ToString())
                    throw new GaiaException("Discovery condition not match", GaiaError.FailedConditionMatch, GaiaLevel.Notice);
                return null;
            }

            foreach (PrinterTypeProperty property in Properties)
            {
                // A property whose condition fails is left unset in the result; its condition name
                // must also exist in Conditions.
                if (property.Condition != null && !Conditions[property.Condition].Execute(typePropertyValues)) continue;
                // Each value is computed from the whole value map, so one property can depend on
                // replies to other commands.
                typePropertyInfo.SetProperty(property.Name, property.GetValue(typePropertyValues));
            }

            if (Variables != null)
            {
                foreach (PrinterTypeProperty property in Variables)
                {
                    // The "_V" suffix keeps variables apart from fixed properties of the same
                    // name; variables are set without any condition check.
                    typePropertyInfo.SetProperty(property.Name + "_V", property.GetValue(typePropertyValues));
                }
            }

            // After a normal return the list holds exactly one entry.
            typePropertyInfoList.Add(typePropertyInfo);
            PrinterInfo printerInfo = new PrinterInfo();
            printerInfo.MacAddress = printer.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString());
            // The PrinterInfo carries only the MAC address; the after-steps run after the initializers.
            RunInitTable(printerInfo, typePropertyInfo);
            RunAfterTable(printerInfo);

            return typePropertyInfoList;
        }

        /// <summary>
        /// A null initable is rejected with PropertyNotFound; initables run in the order they were
        /// added.
        /// </summary>
        public void AddInitable(Initable initable)
        {
            if (initable == null)
            {
                throw new GaiaException("initable is null", GaiaError.PropertyNotFound, GaiaLevel.Error);
            }

            if (initables == null)
            {
                initables = new List<Initable>();
            }

            initables.Add(initable);
        }

        /// <summary>
        /// A null aftertable is rejected with PropertyNotFound; aftertables run in the order they
        /// were added.
        /// </summary>
        public void AddAftertable(Aftertable aftertable)
        {
            if (aftertable == null)
            {
                throw new GaiaException("aftertable is null", GaiaError.PropertyNotFound, GaiaLevel.Error);
            }

            if (afterables == null)
            {
                afterables = new List<Aftertable>();
            }

            afterables.Add(aftertable);
        }
    }
}
