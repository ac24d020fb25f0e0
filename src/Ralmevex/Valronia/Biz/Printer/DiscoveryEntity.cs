/*
 * Creates or updates printer records from one discovered PrinterInfo, or from a list of them, and
 * syncs the results with the printers held by PrinterFactory's component. Each public
 * Discovery/Update method hands one private worker to a new PrinterThread, starts it and returns
 * it. The workers find an existing printer by MAC address or serial number. They then copy the
 * discovered address, community, model and name onto it, or build a new Printer. InitPrinter first
 * fetches a missing MAC over SNMP under a lock shared by every instance. ChangePrinterMermery
 * returns an old/new printer pair linked by the old printer's ID.
 */
using System.Net;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common;

namespace Ralmevex.Valronia.Biz.Printer
{
    using System.Net.NetworkInformation;

    public class DiscoveryEntity
    {
        #region Constant
        /// <summary>
        /// SNMP object ID that GetSpecilPrinerMac sends in a "get" request; the reply is stored as
        /// the printer's MAC address.
        /// </summary>
        private const string MAC_MIB_FX = "1.3.6.1.2.1.2.2.1.6.2";
        /// <summary>
        /// Static, so one lock is shared by every DiscoveryEntity; InitPrinter holds it while it
        /// queries SNMP and looks up or creates a printer, so these run one at a time.
        /// </summary>
        private static volatile object discoveryLock=new object();
        #endregion
        #region Constructors
        /// <summary>
        /// Set only by the list constructor and read only by InitPrinters; the other constructors
        /// leave it null.
        /// </summary>
        private readonly List<PrinterInfo> printerInfos;
        /// <summary>
        /// Null unless the exclude-list constructor ran, in which case IsExcludeIP always answers
        /// false.
        /// </summary>
        private readonly List<IPAddress> excludeIP;
        /// <summary>
        /// Starts as an empty PrinterInfo, so the list constructor still leaves a non-null object;
        /// the workers read it and GetSpecilPrinerMac writes the MAC back into it.
        /// </summary>
        private PrinterInfo printerInfo=new PrinterInfo();
        /// <summary>
        /// Logon status given to the new or discovered printer; stays at the enum default when a
        /// constructor doesn't set it.
        /// </summary>
        private PinterLogonStatus _discoveryType;
        /// <summary>
        /// Logon status given to the old printer in ChangePrinterMermery.
        /// </summary>
        private PinterLogonStatus _oldPrinterDiscoveryType;
        public DiscoveryEntity(List<PrinterInfo> printerInfos)
        {
            this.printerInfos = printerInfos;
        }
        public DiscoveryEntity(PrinterInfo printerInfo)
        {
            this.printerInfo = printerInfo;
        }
        public DiscoveryEntity(PrinterInfo printerInfo, PinterLogonStatus type)
        {
            _discoveryType = type;
            this.printerInfo = printerInfo;
        }
        public DiscoveryEntity(PrinterInfo printerInfo, PinterLogonStatus type1, PinterLogonStatus type2)
        {
            _discoveryType = type1;
            _oldPrinterDiscoveryType = type2;
            this.printerInfo = printerInfo;
        }
        /// <summary>
        /// Each string goes through IPAddress.Parse, so one malformed or null entry throws here and
        /// no instance is created; a null sequence gives an empty exclude list.
        /// </summary>
        public DiscoveryEntity(PrinterInfo printerInfo, IEnumerable<string> excludeIP)
        {
            this.excludeIP = new List<IPAddress>();
            if (excludeIP != null)
            {
                foreach (string ip in excludeIP)
                {
                    this.excludeIP.Add(IPAddress.Parse(ip));
                }
            }
            this.printerInfo = printerInfo;
        }
        #endregion Constructors
        #region Public methods
        /// <summary>
        /// Runs InitPrinter on a started PrinterThread; the other thread-returning methods below
        /// follow the same pattern with their own worker.
        /// </summary>
        public PrinterThread<Printer> Discovery()
        {
            PrinterThread<Printer> thread=new PrinterThread<Printer>(InitPrinter);
            thread.Start();
            return thread;
        }
        public PrinterThread<Printer> UpdateDiscoveryPrinter()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(UpdatePrinterMermery);
            thread.Start();
            return thread;
        }
        public PrinterThread<Printer> UpdateDiscoveryPrinterData()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(UpdatePrinterMermeryData);
            thread.Start();
            return thread;
        }
        public PrinterThread<List<IPrinter>> ChagneDiscoveryPrinter()
        {
            PrinterThread<List<IPrinter>> thread = new PrinterThread<List<IPrinter>>(ChangePrinterMermery);
            thread.Start();
            return thread;
        }
        public PrinterThread<Printer> UpdateAgentPrinter()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(UpdateAgentPrinterBacInfo);
            thread.Start();
            return thread;
        }

        public PrinterThread<Printer> UpdateAgentToNetPrinter()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(UpdateAgentToNetPrinterBacInfo);
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Steps, in order: skip excluded addresses, fill a missing MAC over SNMP, reuse and
        /// refresh a known printer via UpdatePrinter, else build a new Printer if a serial number
        /// or MAC is known. Inside the lock any exception becomes a null result.
        /// </summary>
        public Printer InitPrinter()
        {
            if (printerInfo == null)
            {
                throw new GaiaException("PrinterInfo is null", GaiaError.ParameterError, GaiaLevel.Developer);
            }

            // Runs outside the try, so when an exclude list exists and Port is not a valid IP
            // address, IPAddress.Parse throws to the caller instead of giving null.
            if (this.IsExcludeIP())
            {
                return null;
            }

            lock (discoveryLock)
            {
                try
                {
                    // The MAC must be filled before UpdatePrinter, because UpdatePrinter matches
                    // by MAC whenever one is present and falls back to the serial number only when
                    // it is empty.
                    if (string.IsNullOrEmpty(printerInfo.MacAddress))
                    {
                        this.GetSpecilPrinerMac();
                    }

                    Printer updatedPrinter = this.UpdatePrinter();
                    if (updatedPrinter != null)
                    {
                        return updatedPrinter;
                    }

                    // At least one identifier is required; a device that answered neither the
                    // serial-number nor the MAC lookup gives no printer.
                    if (string.IsNullOrEmpty(printerInfo.SerialNumber) && string.IsNullOrEmpty(printerInfo.MacAddress))
                    {
                        return null;
                    }

                    return new Printer(printerInfo);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Only a serial number is required here; the MAC is not checked.
        /// </summary>
        private Printer InitOneAgentPrinter()
        {
            if (string.IsNullOrEmpty(printerInfo.SerialNumber))
            {
                return null;
            }

            return new Printer(printerInfo, "agent");
        }
        /// <summary>
        /// Same MAC fill-in and identifier check as InitPrinter, but with no exclude check, no
        /// lock, no lookup of existing printers and no catch, so SNMP errors reach the caller.
        /// </summary>
        private Printer InitOnePrinter()
        {
            if (string.IsNullOrEmpty(printerInfo.MacAddress))
            {
                this.GetSpecilPrinerMac();
            }
            if (string.IsNullOrEmpty(printerInfo.SerialNumber) && string.IsNullOrEmpty(printerInfo.MacAddress))
            {
                return null;
            }

            return new Printer(printerInfo, false);
        }
        /// <summary>
        /// Unlike InitOnePrinter, both the serial number and the MAC are required; the result also
        /// gets _discoveryType as its logon status.
        /// </summary>
        private Printer CreatOnePrinter()
        {
            if (string.IsNullOrEmpty(printerInfo.SerialNumber) || string.IsNullOrEmpty(printerInfo.MacAddress))
            {
                return null;
            }
            Printer printer = new Printer(true,printerInfo);
            printer.SetLogonStatus(_discoveryType);
            return printer;
        }
        /// <summary>
        /// Reuses an existing printer with the same serial number and rewrites its address, MAC,
        /// community, model and name. It fixes the SNMP version to "Snmpv1" and the agent flag to
        /// "False", then refreshes the "Number" node. Returns null when no printer matches.
        /// </summary>
        private Printer UpAgentToNetPrinter()
        {
            var printergroup = PrinterFactory.GetInstance().GetComponent().GetAllPrinters();
            if (printergroup != null && printergroup.GetPrinters() != null)
            {
                // The first search compares the stored SerialNumber basic property; the second
                // search runs only when the first finds nothing.
                var print=(Printer)printergroup.GetPrinters().Find(p =>p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == printerInfo.SerialNumber) ??
                (Printer)printergroup.GetPrinters().Find(p => p.GetBasicProperty(p.GetProperty("Number.SerialNumber").ToString()) == printerInfo.SerialNumber);
                if (print!=null)
                {
                    print.SetLogonStatus(_discoveryType);
                    print.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), printerInfo.Port);
                    print.SetBasicProperty(PrinterMetaFixedColumn.Mac.ToString(), printerInfo.MacAddress);
                    print.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), printerInfo.ReadSNMPCommunity);
                    print.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), printerInfo.ModelName);
                    print.SetBasicProperty(PrinterMetaFixedColumn.SnmpVersion.ToString(), "Snmpv1");
                    print.SetBasicProperty(PrinterMetaFixedColumn.AgentFlag.ToString(),"False");
                    print.SetPrinterName(printerInfo);
                    print.Refresh("Number");
                    print.SetIsSave(true);
                }
                return print;
                
            }
            return null;
        }
        /// <summary>
        /// Always returns the new Printer when both identifiers are present. A matching non-agent
        /// printer with the same serial number only adds a link to its ID through SetSamePrinterId.
        /// </summary>
        private Printer CreatOneDisplayPrinter()
        {
            if (string.IsNullOrEmpty(printerInfo.SerialNumber) || string.IsNullOrEmpty(printerInfo.MacAddress))
            {
                return null;
            }
            Printer printer = new Printer(false, printerInfo);
            printer.SetLogonStatus(_discoveryType);

            var printergroup = PrinterFactory.GetInstance().GetComponent().GetAllPrinters();
            if (printergroup != null && printergroup.GetPrinters() != null)
            {
                var printertemp =(Printer)printergroup.GetPrinters().Find(p => p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == printerInfo.SerialNumber && !p.GetAgentFlagP()) ??
                (Printer)printergroup.GetPrinters().Find(p => p.GetProperty("Number.SerialNumber").ToString() == printerInfo.SerialNumber && !p.GetAgentFlagP());
                var print = printertemp;
                if (print != null)
                {
                    printer.SetSamePrinterId(print.GetPrinterID());
                }
            }
            return printer;
        }

        public PrinterThread<Printer> DiscoveryS()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(InitOnePrinter);
            thread.Start();
            return thread;
        }

        public PrinterThread<Printer> DiscoveryNewPriterInit()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(CreatOnePrinter);
            thread.Start();
            return thread;
        }
        public PrinterThread<Printer> DiscoveryDisPriterInit()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(CreatOneDisplayPrinter);
            thread.Start();
            return thread;
        }
        public PrinterThread<Printer> DiscoveryAgentToNetPrinter()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(UpAgentToNetPrinter);
            thread.Start();
            return thread;
        }

        public PrinterThread<Printer> DiscoveryAgentPrinter()
        {
            PrinterThread<Printer> thread = new PrinterThread<Printer>(InitOneAgentPrinter);
            thread.Start();
            return thread;
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no infos; otherwise one Printer per
        /// info, in list order, with no lookup against existing printers.
        /// </summary>
        public List<IPrinter> InitPrinters()
        {
            List<IPrinter> printers = new List<IPrinter>();

            if (printerInfos == null || printerInfos.Count == 0)
            {
                return null;
            }

            // The loop variable has the same name as the printerInfo field and hides it inside the
            // loop, so each Printer is built from the list entry.
            foreach (PrinterInfo printerInfo in printerInfos)
            {
                Printer p = new Printer(printerInfo, false);
                printers.Add(p);
            }


            return printers;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Sends a single SNMP get to printerInfo.Port using the read community and writes the
        /// answer into printerInfo.MacAddress. The callers ignore the return value and test
        /// MacAddress again instead.
        /// </summary>
        private bool GetSpecilPrinerMac()
        {
            bool bResult = false;
            ComApiFactory capif = ComApiFactory.GetInstance();
            IComApiComponent capic = capif.GetComponent();

            IComSnmpSender icss = capic.GetSnmpManager().GetSnmpSender(printerInfo.Port);
            icss.Open();
            MibInfo mibInfo = new MibInfo
                                  {
                                      Community = printerInfo.ReadSNMPCommunity,
                                      Method = "get",
                                      Mib = MAC_MIB_FX,
                                      Name = "MAC"
                                  };
            icss.SnmpPostMessage(mibInfo);
            // A null reply leaves MacAddress as it was and the method returns false.
            if ( mibInfo.ReturnValue != null)
            {
                string summac = mibInfo.ReturnValue.ToString();
                // Drops exactly one leading space: " AB:CD" becomes "AB:CD", while "  AB" keeps
                // one space.
                if (summac.StartsWith(" "))
                {
                    printerInfo.MacAddress = mibInfo.ReturnValue.ToString().Substring(1, summac.Length - 1);
                }
                else
                {
                    printerInfo.MacAddress = mibInfo.ReturnValue.ToString();
                }

               
                bResult = true;
            }

            icss.Close();

            return bResult;
        }

        /// <summary>
        /// List.Contains relies on IPAddress equality, which compares address values, so a parsed
        /// Port matches an excluded entry written the same way.
        /// </summary>
        private bool IsExcludeIP()
        {
            return this.excludeIP != null && this.excludeIP.Contains(IPAddress.Parse(printerInfo.Port));
        }

        private List<Printer> UpdatePrinters()
        {
            return null;
        }

        /// <summary>
        /// Matches only printers that carry the agent flag and have the same SerialNumber basic
        /// property; the first match is used. SetAgentProperty skips null, so no match gives null
        /// with no error.
        /// </summary>
        private Printer UpdateAgentPrinterBacInfo()
        {
            PrinterFactory factory = PrinterFactory.GetInstance();
            IPrinterComponent component = factory.GetComponent();
            IPrinterGroup printerGroup = component.GetAllPrinters();
            if (printerGroup != null && printerGroup.GetPrinters() != null)
            {

                Printer mibPrinter = (Printer)printerGroup.GetPrinters().Find(
                    p => p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == printerInfo.SerialNumber && PrinterEx.GetAgentFlag(p));
                this.SetAgentProperty(mibPrinter);
                return mibPrinter;
            }

            return null;
        }

        private Printer UpdateAgentToNetPrinterBacInfo()
        {
            PrinterFactory factory = PrinterFactory.GetInstance();
            IPrinterComponent component = factory.GetComponent();
            IPrinterGroup printerGroup = component.GetAllPrinters();
            if (printerGroup != null && printerGroup.GetPrinters() != null)
            {

                // Matches a non-agent printer by either the SerialNumber basic property or the
                // "Number.SerialNumber" property; only the model is rewritten.
                Printer mibPrinter = (Printer)printerGroup.GetPrinters().Find(
                    p =>(p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == printerInfo.SerialNumber
                    ||p.GetProperty("Number.SerialNumber").ToString() == printerInfo.SerialNumber)
                    && !PrinterEx.GetAgentFlag(p));
                this.SetAgentPropertyToNet(mibPrinter);
                return mibPrinter;
            }

            return null;
        }

        /// <summary>
        /// Matches by MAC only. The duplex mode is set to 1 before the other properties, and any
        /// error from that call is ignored. Unlike SetProperty, SetPropertyMermery does not call
        /// SaveBasicProperty.
        /// </summary>
        private Printer UpdatePrinterMermery()
        {
            PrinterFactory factory = PrinterFactory.GetInstance();
            IPrinterComponent component = factory.GetComponent();
            IPrinterGroup printerGroup = component.GetAllPrinters();
            if (printerGroup != null && printerGroup.GetPrinters() != null)
            {

                Printer mermeryPrinter = (Printer)printerGroup.GetPrinters().Find(
                    p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == printerInfo.MacAddress);
                try
                {
                    var duplexmode = 1;
                    PrinterEx.SetDuplexMode(mermeryPrinter, duplexmode);
                }
                catch { }
                this.SetPropertyMermery(mermeryPrinter);
                return mermeryPrinter;
            }
            return null;
        }
        /// <summary>
        /// Same MAC match and duplex step as UpdatePrinterMermery; it also writes the serial number
        /// and printer name, marks the printer with SetIsSave(true) and gives it _discoveryType.
        /// </summary>
        private Printer UpdatePrinterMermeryData()
        {
            PrinterFactory factory = PrinterFactory.GetInstance();
            IPrinterComponent component = factory.GetComponent();
            IPrinterGroup printerGroup = component.GetAllPrinters();
            if (printerGroup != null && printerGroup.GetPrinters() != null)
            {

                Printer mermeryPrinter = (Printer)printerGroup.GetPrinters().Find(
                    p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == printerInfo.MacAddress);
                try
                {
                    var duplexmode = 1;
                    PrinterEx.SetDuplexMode(mermeryPrinter, duplexmode);
                }
                catch { }
                this.SetPropertyMermeryData(mermeryPrinter);
                mermeryPrinter.SetLogonStatus(_discoveryType);
                return mermeryPrinter;
            }
            return null;
        }
        /// <summary>
        /// Returns an empty list (never null) when nothing matches, otherwise exactly two entries:
        /// the old printer first, then the new one.
        /// </summary>
        private List<IPrinter> ChangePrinterMermery()
        {
            PrinterFactory factory = PrinterFactory.GetInstance();
            IPrinterComponent component = factory.GetComponent();
            IPrinterGroup printerGroup = component.GetAllPrinters();
            List<IPrinter> printers=new List<IPrinter>();
            if (printerGroup != null && printerGroup.GetPrinters() != null)
            {

                var printertemp = (Printer)printerGroup.GetPrinters().Find(
                    p => p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == printerInfo.SerialNumber && !p.GetAgentFlagP()) ??
                (Printer)printerGroup.GetPrinters().Find(p =>p.GetProperty("Number.SerialNumber").ToString() == printerInfo.SerialNumber &&!p.GetAgentFlagP());
                var oldPrinter = printertemp;
                if (oldPrinter != null)
                {
                    // The old printer's stored values are copied before ChangePropertyMermery
                    // overwrites them. Moving that call above this block would give the new
                    // printer the discovered values instead of the old ones.
                    PrinterInfo info = new PrinterInfo
                    {
                        Port = oldPrinter.GetBasicProperty(PrinterMetaFixedColumn.IP.ToString()),
                        ModelName = oldPrinter.GetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString()),
                        ReadSNMPCommunity = oldPrinter.GetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString()),
                        SerialNumber = oldPrinter.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()),
                        MacAddress = oldPrinter.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()),
                        SysName = oldPrinter.GetProperty("Discovery.Name").ToString()
                    };
                    // The new printer takes the old identity (IP, MAC, serial number, model,
                    // community and name) and is linked to the old printer's ID; the old record
                    // then takes the discovered values.
                    Printer printer = new Printer(false, info);
                    printer.SetLogonStatus(_discoveryType);
                    printer.SetSamePrinterId(oldPrinter.GetPrinterID());
                    this.ChangePropertyMermery(oldPrinter);
                    oldPrinter.SetLogonStatus(_oldPrinterDiscoveryType);
                    printers.Add(oldPrinter);
                    printers.Add(printer);
                }
                return printers;
                   
            }
            return printers;
        }

        /// <summary>
        /// With a MAC, only a MAC match counts and there is no fallback to the serial number, so an
        /// unmatched MAC gives null and InitPrinter builds a new printer. Without a MAC, it matches
        /// by serial number.
        /// </summary>
        private Printer UpdatePrinter()
        {
            PrinterFactory factory = PrinterFactory.GetInstance();
            IPrinterComponent component = factory.GetComponent();
            IPrinterGroup printerGroup = component.GetAllPrinters();
            if (printerGroup != null && printerGroup.GetPrinters() != null)
            {
                if (!string.IsNullOrEmpty(this.printerInfo.MacAddress))
                {
                    // Exists then Find scan the same list twice with the same predicate; Find
                    // returns the first of several printers that share the value.
                    if (printerGroup.GetPrinters().Exists(p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == this.printerInfo.MacAddress))
                    {
                        Printer mibPrinter = (Printer)printerGroup.GetPrinters().Find(
                            p => p.GetBasicProperty(PrinterMetaFixedColumn.Mac.ToString()) == this.printerInfo.MacAddress);
                        this.SetProperty(mibPrinter);
                        return mibPrinter;
                    }
                }
                else
                {
                    if (printerGroup.GetPrinters().Exists(p => p.GetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString()) == this.printerInfo.SerialNumber))
                    {
                        Printer mibPrinter = (Printer)printerGroup.GetPrinters().Find(
                                                                          p =>
                                                                          p.GetBasicProperty(
                                                                              PrinterMetaFixedColumn.SerialNumber.ToString
                                                                                  ()) ==
                                                                          this.printerInfo.SerialNumber);
                        this.SetProperty(mibPrinter);
                        return mibPrinter;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Order: set IP and community, persist them with SaveBasicProperty, update the discovered
        /// name, then refresh the Discovery node.
        /// </summary>
        private void SetProperty(Printer printer)
        {
                printer.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), printerInfo.Port);
                printer.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), printerInfo.ReadSNMPCommunity);
                printer.SaveBasicProperty();
                printer.SetDiscoverName(printerInfo);
                printer.Refresh(PrinterMetaFixedNode.Discovery.ToString());
        }
        /// <summary>
        /// Tolerates a null printer and swallows every exception, so a failure part way leaves the
        /// earlier values set in memory but unsaved. OpenApiMode is always set to "AGENT".
        /// </summary>
        private void SetAgentProperty(Printer printer)
        {
            if (printer == null) return;
            try
            {
                printer.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), printerInfo.Port);
                printer.SetBasicProperty(PrinterMetaFixedColumn.Mac.ToString(), printerInfo.MacAddress);
                // Removes the "VELROTRO " prefix from the model name, so "VELROTRO C831" is stored as
                // "C831"; a null model name is caught below and leaves the record unchanged.
                printer.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), printerInfo.ModelName.Replace("VELROTRO ", ""));
                printer.SetBasicProperty(PrinterMetaFixedColumn.OpenApiMode.ToString(), "AGENT");
                printer.SaveBasicProperty();
            }
            catch (Exception)
            {
            }
        }
        private void SetAgentPropertyToNet(Printer printer)
        {
            if (printer == null) return;
            try
            {
                // Same prefix removal as SetAgentProperty; a null model name ends the method
                // through the catch without saving.
                printer.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), printerInfo.ModelName.Replace("VELROTRO ", ""));
                printer.SaveBasicProperty();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes IP, model and community, then the discovered name and a Discovery refresh; there
        /// is no SaveBasicProperty call, unlike SetProperty.
        /// </summary>
        private void SetPropertyMermery(Printer printer)
        {
            printer.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), printerInfo.Port);
            printer.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), printerInfo.ModelName);
            printer.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), printerInfo.ReadSNMPCommunity);
            printer.SetDiscoverName(printerInfo);
            printer.Refresh(PrinterMetaFixedNode.Discovery.ToString());

        }
        /// <summary>
        /// Like SetPropertyMermery but also writes the serial number, and uses SetPrinterName and
        /// SetIsSave(true) instead of the discovered name and a refresh.
        /// </summary>
        private void SetPropertyMermeryData(Printer printer)
        {
            printer.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), printerInfo.Port);
            printer.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), printerInfo.ModelName);
            printer.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), printerInfo.ReadSNMPCommunity);
            printer.SetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString(), printerInfo.SerialNumber);
            printer.SetPrinterName(printerInfo);
            printer.SetIsSave(true);
        }
        /// <summary>
        /// Overwrites every identifying field (IP, model, community, MAC, serial number) with the
        /// discovered values; in ChangePrinterMermery it runs only after the old values have been
        /// copied.
        /// </summary>
        private void ChangePropertyMermery(Printer printer)
        {
            printer.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), printerInfo.Port);
            printer.SetBasicProperty(PrinterMetaFixedColumn.ModelClass.ToString(), printerInfo.ModelName);
            printer.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), printerInfo.ReadSNMPCommunity);
            printer.SetBasicProperty(PrinterMetaFixedColumn.Mac.ToString(), printerInfo.MacAddress);
            printer.SetBasicProperty(PrinterMetaFixedColumn.SerialNumber.ToString(), printerInfo.SerialNumber);
            printer.SetPrinterName(printerInfo);
            printer.SetIsSave(true);
        }
        /// <summary>
        /// Applies the SetProperty steps to each printer in turn; every printer gets the same
        /// printerInfo values.
        /// </summary>
        private void SetPropertys(List<Printer> printers)
        {
            foreach (Printer printer in printers)
            {
                printer.SetBasicProperty(PrinterMetaFixedColumn.IP.ToString(), printerInfo.Port);
                printer.SetBasicProperty(PrinterMetaFixedColumn.ReadSNMPCommunity.ToString(), printerInfo.ReadSNMPCommunity);
                printer.SaveBasicProperty();
                printer.SetDiscoverName(printerInfo);
                printer.Refresh(PrinterMetaFixedNode.Discovery.ToString());
            }
        }
        #endregion
    }
}
