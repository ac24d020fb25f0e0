/*
 * Holds one printer model's definition: its property-info descriptors, interceptors, named
 * executors and a filter chain, and uses them to query a live printer. Every query method reads
 * the printer's "IP" basic property. If that value is a valid IPv4 or IPv6 address, it uses an
 * SNMP sender; otherwise it uses a PJL sender for the same value. Each sender is opened inside a
 * using block, so it is disposed on every return path. SetFilterChain and AddInfos must be called
 * before any query, because filterChain and infos are dereferenced without null checks. Override
 * pushes this type's interceptors into a parent type, matched by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.AccessControl;
using Ralmevex.Valronia.Biz.ComApi;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Log;

namespace Ralmevex.Valronia.Biz.Printer
{
    [DataContract()]
    public class PrinterType
    {
        public IAccessController AccessControlerExecutor { get; set; }
        public IAccessController FxAccessControlerExecutor { get; set; }
        public IJobLogController JobLogControlerExecutor { get; set; }
        public IJobLogController FxJobLogControlerExecutor { get; set; }

        /// <summary>
        /// Only modelClass carries DataMember, so a DataContract serializer writes only this field
        /// and skips infos, interceptors, executors and the filter chain.
        /// </summary>
        [DataMember()]
        private readonly string modelClass;

        /// <summary>
        /// Stays null until the first AddInfos call, so GetInfos returns null for a type with no
        /// descriptors, and the query methods would throw on enumeration.
        /// </summary>
        private List<PrinterTypePropertyInfo> infos;
        /// <summary>
        /// GetInterceptors hands out this list itself rather than a copy, so callers and Override
        /// change it in place.
        /// </summary>
        private List<IPrinterInterceptor> interceptors = new List<IPrinterInterceptor>();
        private FilterChain filterChain;
        /// <summary>
        /// Executors keyed by name; AddExecutor keeps the first registration for a name.
        /// </summary>
        private readonly Dictionary<string, IPrinterExecutor> exes;

        public PrinterType(string modelClass)
        {
            this.modelClass = modelClass;
            exes = new Dictionary<string, IPrinterExecutor>();
        }

        public string GetModelClass()
        {
            return modelClass;
        }

        public void AddInterceptor(IPrinterInterceptor interceptor)
        {
            interceptors.Add(interceptor);
        }

        public List<IPrinterInterceptor> GetInterceptors()
        {
            return interceptors;
        }

        /// <summary>
        /// Returns null when no executor is registered under the name; otherwise it returns
        /// whatever that executor produces for the printer and argument.
        /// </summary>
        public object Execute(Common.Printer.IPrinter printer, string name, object obj)
        {
            if (!exes.ContainsKey(name))
            {
                return null;
            }
            return exes[name].DoExecute(printer, obj);
        }

        /// <summary>
        /// A repeated name is silently ignored: adding "x" twice leaves the first executor in
        /// place.
        /// </summary>
        public void AddExecutor(string name, IPrinterExecutor executor)
        {
            if (!exes.ContainsKey(name))
                exes.Add(name, executor);
        }

        public void SetFilterChain(FilterChain chain)
        {
            filterChain = chain;
        }

        /// <summary>
        /// A null descriptor throws a fatal GaiaException. Names are not deduplicated, and the
        /// single-name query merges every descriptor sharing a name.
        /// </summary>
        public void AddInfos(PrinterTypePropertyInfo typePropertyInfo)
        {
            if (typePropertyInfo == null)
            {
                throw new GaiaException("typePropertyInfo is null", GaiaError.GException, GaiaLevel.Fatal);
            }
            if (infos == null)
            {
                infos = new List<PrinterTypePropertyInfo>();
            }

            infos.Add(typePropertyInfo);
        }

        public List<PrinterTypePropertyInfo> GetInfos()
        {
            return infos;
        }

        /// <summary>
        /// Builds one merged property info for a single descriptor name. The path first checks the
        /// arguments, then chooses SNMP or PJL from the IP, then checks a gate (the filter chain or
        /// a PJL echo), then gathers matching descriptors. The first match creates the result, and
        /// the output of every match is merged into it. It returns null when the gate refuses or no
        /// descriptor has the name.
        /// </summary>
        public PrinterPropertyInfo CallPrinterPropertyInfo(string pinterTypePropertyInfoName, Printer printer)
        {
            if (string.IsNullOrEmpty(pinterTypePropertyInfoName))
            {
                throw new GaiaException("propertyInfoName is null", GaiaError.GException, GaiaLevel.Fatal);
            }
            if (printer == null)
            {
                throw new GaiaException("printer is null", GaiaError.GException, GaiaLevel.Fatal);
            }
            var api = ComApiFactory.GetInstance();
            var component = api.GetComponent();
            var ip = printer.GetBasicProperty("IP");
            // This test alone picks the transport; anything that is not a valid IP address falls
            // through to the PJL path below.
            if (IPValidater.CheckIPV4(ip) || IPValidater.CheckIPV6(ip))
            {
                var sender = component.GetSnmpManager().GetSnmpSender(ip);
                using (sender)
                {
                    sender.Open();
                    // When the filter chain vetoes, the method returns null before any descriptor
                    // is consulted.
                    if (!filterChain.Chain(printer, pinterTypePropertyInfoName, sender))
                    {
                        return null;
                    }
                    // Example: two descriptors named "Status" give list.Count == 2. The first
                    // creates ppi, then the outputs of both, including the first, are merged into
                    // it with clear set to false.
                    var list = infos.FindAll(p => p.Name == pinterTypePropertyInfoName);

                    if (list.Count == 0)
                    {
                        return null;
                    }
                    var typePropertyInfo = list[0];
                    var ppi = typePropertyInfo.CreatePrinterPropertyInfo(pinterTypePropertyInfoName);
                    // Only a Discovery query reads the legacy mode, and it does so before merging,
                    // through a separate legacy sender.
                    if (pinterTypePropertyInfoName == PrinterMetaFixedNode.Discovery.ToString())
                        GetLegacyMode(component, printer);
                    foreach (var pti in list)
                    {
                        var lstppi = pti.CallPrinterPropertyInfo(printer, sender);
                        if (lstppi == null) continue;
                        foreach (var tppi in lstppi)
                        {
                            // A descriptor that returns null is skipped; every non-null entry is
                            // merged in order, so later descriptors merge on top of earlier ones.
                            ppi.Merge(tppi, true, clear:false);
                        }
                    }
                    return ppi;

                }
            }
            // The PJL path has no filter chain check; an unanswered Echo is its only gate and
            // yields null.
            var sender2 = component.GetPjlManager().GetPjlSender(ip);
            using (sender2)
            {
                sender2.Open();
                if (!sender2.Echo())
                {
                    return null;
                }
                var pjlList = infos.FindAll(p => p.Name == pinterTypePropertyInfoName);
                if (pjlList.Count == 0)
                {
                    return null;
                }
                var pjlPropertyInfo = pjlList[0].CreatePrinterPropertyInfo(pinterTypePropertyInfoName);
                foreach (var pti in pjlList)
                {
                    var lstppi = pti.CallPrinterPropertyInfo(printer, sender2);
                    if (lstppi == null) continue;
                    foreach (var tppi in lstppi)
                    {
                        pjlPropertyInfo.Merge(tppi, true, clear:false);
                    }
                }
                
                // PJL values are written onto the printer, and the merged info is then returned.
                var properties = (GettypeProperties());
                // The property set comes from GettypeProperties, so it holds only properties of
                // MIB-typed descriptors other than Discovery and Variables.
                PrinterTypePJLPropertyInfo.GetPrinterValue(properties, printer, sender2);
                return pjlPropertyInfo;
            }
        }

        /// <summary>
        /// Reads the printer's legacy-mode value through a separate legacy SNMP sender. The
        /// printer's legacy status is updated only when a non-null value comes back; otherwise it
        /// is left unchanged.
        /// </summary>
        private void GetLegacyMode(IComApiComponent IComApiComponent, Common.Printer.IPrinter printer)
        {
            var sender = IComApiComponent.GetSnmpManager().GetLegacySender(printer.GetBasicProperty("IP"));
            sender.Open();
            var legacyModeOid = PrinterTypeMibPropertyInfo.GetPrinterLegacyValue(printer, sender);
            if (legacyModeOid != null)
                printer.SetLegacyStatus(legacyModeOid.ToString());
            sender.Close();
        }

        /// <summary>
        /// Bulk query over all descriptors. On SNMP, every executable property is read in one
        /// GetPrinterValue pass, and each MIB descriptor (excluding Discovery and Variables) builds
        /// its infos from that shared dictionary. A filter-chain veto returns an empty list on both
        /// paths. A PJL query that passes the chain writes values onto the printer and returns
        /// null, so callers must handle both empty and null.
        /// </summary>
        public List<PrinterPropertyInfo> CallPrinterPropertyInfo(Printer printer)
        {
            if (printer == null)
            {
                throw new GaiaException("printer is null", GaiaError.GException, GaiaLevel.Fatal);
            }
            var api = ComApiFactory.GetInstance();
            var component = api.GetComponent();
            var ip = printer.GetBasicProperty("IP");
            if (IPValidater.CheckIPV4(ip) || IPValidater.CheckIPV6(ip))
            {
                var sender = component.GetSnmpManager().GetSnmpSender(ip);
                using (sender)
                {
                    sender.Open();
                    var list = new List<PrinterPropertyInfo>();
                    if (!filterChain.Chain(printer, sender))
                    {
                        return list;
                    }
                    var properties = (GettypeProperties());
                    // Fetching all values once, before the loop, lets every descriptor read from
                    // the same snapshot instead of querying the printer per descriptor.
                    var dicValues = PrinterTypeMibPropertyInfo.GetPrinterValue(properties, printer, sender);
                    foreach (
                        var propertyInfo in
                            infos.FindAll(
                                p =>
                                p.Name != PrinterMetaFixedNode.Discovery.ToString() &&
                                p.Name != PrinterMetaFixedNode.Variables.ToString() &&
                                p is PrinterTypeMibPropertyInfo)
                        )
                    {
                        var tmpList = (propertyInfo.CallPrinterPropertyInfo(printer, dicValues));
                        if (tmpList != null) list.AddRange(tmpList);
                    }
                    return list;
                }
            }
            var sender2 = component.GetPjlManager().GetPjlSender(ip);
            using (sender2)
            {
                sender2.Open();
                var list = new List<PrinterPropertyInfo>();
                if (!filterChain.Chain(printer, sender2))
                {
                    return list;
                }
                var properties = (GettypeProperties());
                PrinterTypePJLPropertyInfo.GetPrinterValue(properties, printer, sender2);
            }
            return null;
        }

        /// <summary>
        /// The body shown here is the same as CallPrinterPropertyInfo(Printer): it returns an empty
        /// list on a veto, a list on SNMP and null after a PJL write.
        /// </summary>
        public List<PrinterPropertyInfo> CallPrinterPropertyInfoWakeUp(Printer printer)
        {
            if (printer == null)
            {
                throw new GaiaException("printer is null", GaiaError.GException, GaiaLevel.Fatal);
            }
            var api = ComApiFactory.GetInstance();
            var component = api.GetComponent();
            var ip = printer.GetBasicProperty("IP");
            if (IPValidater.CheckIPV4(ip) || IPValidater.CheckIPV6(ip))
            {
                var sender = component.GetSnmpManager().GetSnmpSender(ip);
                using (sender)
                {
                    sender.Open();
                    var list = new List<PrinterPropertyInfo>();
                    if (!filterChain.Chain(printer, sender))
                    {
                        return list;
                    }
                    var properties = (GettypeProperties());
                    var dicValues = PrinterTypeMibPropertyInfo.GetPrinterValue(properties, printer, sender);
                    foreach (
                        var propertyInfo in
                            infos.FindAll(
                                p =>
                                p.Name != PrinterMetaFixedNode.Discovery.ToString() &&
                                p.Name != PrinterMetaFixedNode.Variables.ToString() &&
                                p is PrinterTypeMibPropertyInfo)
                        )
                    {
                        var tmpList = (propertyInfo.CallPrinterPropertyInfo(printer, dicValues));
                        if (tmpList != null) list.AddRange(tmpList);
                    }
                    return list;
                }
            }
            var sender2 = component.GetPjlManager().GetPjlSender(ip);
            using (sender2)
            {
                sender2.Open();
                var list = new List<PrinterPropertyInfo>();
                if (!filterChain.Chain(printer, sender2))
                {
                    return list;
                }
                var properties = (GettypeProperties());
                PrinterTypePJLPropertyInfo.GetPrinterValue(properties, printer, sender2);
            }
            return null;
        }

        /// <summary>
        /// Collects the distinct executable properties of MIB descriptors other than Discovery and
        /// Variables. SelectMany is lazy, so the Contains check sees items the foreach has already
        /// added. Example: descriptor A yields p1 and p2 and B yields p2 and p3, giving p1, p2, p3.
        /// </summary>
        private IEnumerable<PrinterTypeProperty> GettypeProperties()
        {
            var typeProperties = new List<PrinterTypeProperty>();
            foreach (
                var p in
                    infos.Where(
                        info =>
                        info.Name != PrinterMetaFixedNode.Discovery.ToString() &&
                        info.Name != PrinterMetaFixedNode.Variables.ToString() && info is PrinterTypeMibPropertyInfo)
                        .SelectMany(info => info.GetAllExecuteableProperty().Where(p => !typeProperties.Contains(p)),
                                    (info, p) => p))
            {
                typeProperties.Add(p);
            }
            return typeProperties;
        }

        /// <summary>
        /// Concatenates each descriptor's infos in the order they were added; a null infos throws
        /// on enumeration.
        /// </summary>
        public List<PrinterPropertyInfo> GetAllPrinterPropertyInfo(Printer printer)
        {
            var lst = new List<PrinterPropertyInfo>();
            foreach (var info in infos)
            {
                lst.AddRange(info.GetAllPropertyInfo(printer));
            }
            return lst;
        }

        /// <summary>
        /// Unlike GettypeProperties, this excludes only Variables, keeps Discovery and non-MIB
        /// descriptors, and does not drop duplicates.
        /// </summary>
        public List<PrinterTypeProperty> GetAllExecuteableProperty()
        {
            var lst = new List<PrinterTypeProperty>();
            foreach (var p in infos.FindAll(p => p.Name != PrinterMetaFixedNode.Variables.ToString()))
            {
                lst.AddRange(p.GetAllExecuteableProperty());
            }
            return lst;
        }

        /// <summary>
        /// Only the first descriptor with a matching name is tried, and its result is returned even
        /// if it is false. When no descriptor matches, the result is false.
        /// </summary>
        public bool SetPrinterProperty(string infoName, string propertyName, object value, Printer printer)
        {
            foreach (var typePropertyInfo in infos)
            {
                if (typePropertyInfo.Name == infoName)
                {
                    return typePropertyInfo.SetPrinterProperty(propertyName, value, printer);
                }
            }
            return false;
        }

        /// <summary>
        /// Same concatenation as the printer overload, but each descriptor builds from preloaded
        /// data keyed by two string levels.
        /// </summary>
        public IEnumerable<PrinterPropertyInfo> GetAllPrinterPropertyInfo(
            Dictionary<string, Dictionary<string, object>> data)
        {
            var lst = new List<PrinterPropertyInfo>();
            foreach (var info in infos)
            {
                lst.AddRange(info.GetAllPropertyInfo(data));
            }
            return lst;
        }

        /// <summary>
        /// For each interceptor here, it replaces any interceptor in the parent with an equal
        /// GetName. Interceptors with no match are not added, and if several here share a name, the
        /// last one wins. The parent is changed in place; the ref variable itself is never
        /// reassigned.
        /// </summary>
        public void Override(ref PrinterType supperType)
        {
            if (GetInterceptors() != null && GetInterceptors().Count > 0)
            {
                foreach (var ite in GetInterceptors())
                {
                    for (var i = 0; i < supperType.GetInterceptors().Count; i++)
                    {
                        if (supperType.GetInterceptors()[i].GetName().Equals(ite.GetName()))
                        {
                            supperType.GetInterceptors()[i] = ite;
                        }
                    }
                }
            }
        }

    }
}
