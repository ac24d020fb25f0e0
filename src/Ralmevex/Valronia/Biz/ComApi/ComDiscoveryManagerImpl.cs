/*
 * A singleton facade for printer discovery. It checks each call's arguments and then hands the
 * search to a new ComDiscoveryUtil created for that call, so calls share no search state.
 * Overloads without a community argument fill in the COMMUNITY constant and forward to the fuller
 * overload, which repeats the checks. Overloads that return a list read util.PrinterList after
 * util.Discovery returns. Handler overloads set ComDisHandler and Asynchrony = true and return
 * nothing, so results arrive only through the handler. Single-address searches pass the same IP as
 * both the start and the end of a range. DiscoveryLocal is separate and runs ComDiscoveryLocal
 * under a per-instance lock.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor; 

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class ComDiscoveryManagerImpl:IComDiscoveryManager
    {
        /// <summary>
        /// This default community string is used by every overload that lacks a community
        /// parameter.
        /// </summary>
        private const string COMMUNITY = "public"; 
        /// <summary>
        /// GetInstance sets this field and Release clears it, so after Release the next GetInstance
        /// builds a new object.
        /// </summary>
        private static ComDiscoveryManagerImpl instance;
        private static readonly object mainLock = new object();
        /// <summary>
        /// This lock belongs to the instance, so a new instance created after Release has its own
        /// lock, and DiscoveryLocal calls on the old and new objects do not block each other.
        /// </summary>
        private object localLock = new object();  
        
        
        /// <summary>
        /// The private constructor means instances come only from GetInstance.
        /// </summary>
        private ComDiscoveryManagerImpl(){}   

        public static ComDiscoveryManagerImpl GetInstance()
        {
            // The outer check skips the lock once the instance exists. The inner check makes sure
            // that when two threads both pass the outer check, only the first to take the lock
            // constructs the object.
            if (instance ==null) 
            {
                lock (mainLock)
                {
                    if (instance == null)
                    {
                        instance = new ComDiscoveryManagerImpl();
                    }
                }
            }
            return instance;
        }

        public static void Release()
        {
            // This only drops the static reference, and callers still holding the old instance can
            // keep using it.
            instance = null;
        } 

        /// <summary>
        /// 尋找暫存記憶體,若無暫存，則使用小於6KB的SNMP Request封包大小做搜尋(含IP)
        /// </summary>
        /// <param name="ipaddress">指定的IP Address</param> 
        /// <returns>List of PrinterInfo</returns>
        public List<PrinterInfo> Discovery(string ipaddress)
        {
            // The null check comes first, and the overload called next repeats it and adds
            // IP-format and community checks.
            if (String.IsNullOrEmpty(ipaddress))
            {
                throw new GaiaException("IPAddress is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            return Discovery(ipaddress, ComDiscoveryManagerImpl.COMMUNITY);
        }

        /// <summary>
        /// 尋找暫存記憶體,若無暫存，則使用小於6KB的SNMP Request封包大小做搜尋(含IP)
        /// </summary>
        /// <param name="ipaddress">指定的IP Address</param>
        /// <param name="community">Community名稱</param>
        /// <returns>List of PrinterInfo</returns>
        public List<PrinterInfo> Discovery(string ipaddress, string community)
        {
            if (String.IsNullOrEmpty(ipaddress))
            {
                throw new GaiaException("IPAddress is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            // The address is accepted if it is either IPv4 or IPv6. It is rejected only when both
            // checks fail, and that rejection reuses the SYSTEM_WARNING_NULL code.
            if (! IPValidater.CheckIPV4(ipaddress)  //不是IPV4/IPV6   
                &&(!IPValidater.CheckIPV6(ipaddress)))
            {
                throw new GaiaException("IPAddress not  valid  IP",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            if (String.IsNullOrEmpty(community))
            {
                throw new GaiaException("community is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            ComDiscoveryUtil util = new ComDiscoveryUtil();
            util.Discovery(ipaddress, ipaddress, community);
            // Asynchrony is left at its default here, unlike the handler overloads, which set it
            // to true before searching.
            return util.PrinterList;
        }

        /// <summary>
        /// 尋找暫存記憶體,若無暫存，則使用小於6KB的SNMP Request封包大小做搜尋(含IP)
        /// </summary>
        /// <param name="ipaddress">多個不同IP的List</param>
        /// <param name="community">Community名稱</param>
        /// <returns>List of PrinterInfo</returns>
        public List<PrinterInfo> Discovery(List<string> ipaddress, string community)
        {
            // An empty list returns null, not an empty list. Entries are neither null-checked nor
            // IP-validated here and go to ComDiscoveryUtil as given.
            if (ipaddress.Count <= 0 ) return null;
         
            if (String.IsNullOrEmpty(community))
            {
                throw new GaiaException("community is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            ComDiscoveryUtil util = new ComDiscoveryUtil();
            util.Discovery(ipaddress, community);
            return util.PrinterList;
        }


        /// <summary>
        /// 尋找暫存記憶體,若無暫存，則使用小於6KB的SNMP Request封包大小做搜尋(含IP)
        /// </summary>
        /// <param name="ipaddress">指定的IP Address</param>
        /// <param name="disHandler">搜尋回應method</param>
        public void Discovery(string ipaddress, ComDiscoveryHandler disHandler)
        {

            if (String.IsNullOrEmpty(ipaddress))
            {
                throw new GaiaException("IPAddress is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            } 

            // This overload checks the handler before delegating, and the callee checks the
            // handler again after checking IP format and community.
            if (disHandler == null)
            {
                throw new GaiaException("ComDiscoveryHandler is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            Discovery(ipaddress, COMMUNITY, disHandler);
        }

        /// <summary>
        /// 尋找暫存記憶體,若無暫存，則使用小於6KB的SNMP Request封包大小做搜尋(含IP)
        /// </summary>
        /// <param name="ipaddress">指定的IP Address</param>
        /// <param name="community">Community名稱</param>
        /// <param name="disHandler">搜尋回應method</param>
        public void Discovery(string ipaddress, string community, ComDiscoveryHandler disHandler)
        {
            if (String.IsNullOrEmpty(ipaddress))
            {
                throw new GaiaException("IPAddress is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            if (!IPValidater.CheckIPV4(ipaddress) //不是IPV4/IPV6   
                &&(!IPValidater.CheckIPV6(ipaddress)))
            {
                throw new GaiaException("IPAddress not valid  IP",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            if (String.IsNullOrEmpty(community))
            {
                throw new GaiaException("community is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            if (disHandler == null)
            {
                throw new GaiaException("ComDiscoveryHandler is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }


            // The object initializer sets the handler and asynchronous mode before Discovery runs,
            // so results are delivered through disHandler and nothing is returned.
            ComDiscoveryUtil util = new ComDiscoveryUtil()
            {
              ComDisHandler = disHandler 
              ,Asynchrony=true
            };
            util.Discovery(ipaddress, ipaddress, community);
        }

       /// <summary>
       /// 搜尋已安裝Plus路徑下的設備
       /// </summary>
       /// <returns>List of PrinterInfo</returns> 
       public List<PrinterInfo> DiscoveryLocal()
       {
           // The return happens inside the lock, so the lock is held until
           // ComDiscoveryLocal.DiscoveryLocal finishes, and concurrent calls on this instance run
           // one after another, each with a new ComDiscoveryLocal.
           lock (localLock) //對地端做同步，使其能接到正確的DiscoveryInfo
           {
               ComDiscoveryLocal Local = new ComDiscoveryLocal();
               return Local.DiscoveryLocal();
           }
       }

       /// <summary>
       /// 尋找暫存記憶體,若無暫存，則指定IP範圍的SNMP Request做搜尋(含IP)
       /// </summary>
       /// <param name="ipfrom">起始IP位址</param>
       /// <param name="ipto">截止IP位址</param>
       /// <returns>List of PrinterInfo</returns>
       public List<PrinterInfo> DiscoveryRange(string ipfrom, string ipto)
       {
           // Only emptiness is checked here, and format checks happen in the three-argument
           // overload this forwards to.
           if (String.IsNullOrEmpty(ipfrom))
           {
               throw new GaiaException("IPFrom is null",
                                              GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }
           if (String.IsNullOrEmpty(ipto))
           {
               throw new GaiaException("IPTo is null",
                                             GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }
           return DiscoveryRange(ipfrom, ipto, ComDiscoveryManagerImpl.COMMUNITY);
       }

       /// <summary>
       /// 尋找暫存記憶體,若無暫存，則指定IP範圍的SNMP Request做搜尋(含IP)
       /// </summary>
       /// <param name="ipfrom">起始IP位址</param>
       /// <param name="ipto">截止IP位址</param>
       /// <param name="community">community名稱</param>
       /// <returns>List of PrinterInfo</returns>
       public List<PrinterInfo> DiscoveryRange(string ipfrom, string ipto, string community)
       {
           if (String.IsNullOrEmpty(ipfrom))
           {
               throw new GaiaException("IPFrom is null",
                                              GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }
           if (String.IsNullOrEmpty(ipto))
           {
               throw new GaiaException("IPTo is null",
                                             GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }


            // Range searches accept only IPv4, while single-address searches also accept IPv6.
            // Whether ipfrom comes before ipto is not checked here.
            if (!IPValidater.CheckIPV4(ipfrom))
            {
                throw new GaiaException("ipfrom not  valid  IPV4",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }
            if (!IPValidater.CheckIPV4(ipto))
            {
                throw new GaiaException("ipto not  valid  IPV4",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
            }

           if (String.IsNullOrEmpty(community))
           {
               throw new GaiaException("community is null",
                                             GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }

           ComDiscoveryUtil util = new ComDiscoveryUtil();
           util.Discovery(ipfrom, ipto, community);
           return util.PrinterList;
       }

       /// <summary>
       /// 尋找暫存記憶體,若無暫存，則指定IP範圍的SNMP Request做搜尋(含IP)
       /// </summary>
       /// <param name="ipfrom">起始IP位址</param>
       /// <param name="ipto">截止IP位址</param>
       /// <param name="disHandler">搜尋回應method</param>
       public void DiscoveryRange(string ipfrom, string ipto, ComDiscoveryHandler disHandler)
       {
         if (String.IsNullOrEmpty(ipfrom))
         {
             throw new GaiaException("IPFrom is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
         }
         if (String.IsNullOrEmpty(ipto))
         {
             throw new GaiaException("IPTo is null",
                                           GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
         }
         if (disHandler == null)
         {
             throw new GaiaException("ComDiscoveryHandler is null",
                                            GaiaError.SYSTEM_WARNING_NULL,
                                            GaiaLevel.MIDDLE_WARNING);
         }
           // The handler is checked before delegating, and the four-argument overload then
           // validates the IPv4 format and checks the handler again.
           DiscoveryRange(ipfrom, ipto, ComDiscoveryManagerImpl.COMMUNITY, disHandler);
       }

       /// <summary>
       /// 尋找暫存記憶體,若無暫存，則指定IP範圍的SNMP Request做搜尋(含IP)
       /// </summary>
       /// <param name="ipfrom">起始IP位址</param>
       /// <param name="ipto">截止IP位址</param>
       /// <param name="community">Community名稱</param>
       /// <param name="disHandler">搜尋回應method</param>
       public void DiscoveryRange(string ipfrom, string ipto, string community, ComDiscoveryHandler disHandler)
       {
           if (String.IsNullOrEmpty(ipfrom))
           {
               throw new GaiaException("IPFrom is null",
                                              GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }
           if (String.IsNullOrEmpty(ipto))
           {
               throw new GaiaException("IPTo is null",
                                             GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }



           // As in the synchronous range overload, both ends must be IPv4 before any search
           // starts.
           if (!IPValidater.CheckIPV4(ipfrom))
           {
               throw new GaiaException("ipfrom not  valid  IPV4",
                                           GaiaError.SYSTEM_WARNING_NULL,
                                           GaiaLevel.MIDDLE_WARNING);
           }
           if (!IPValidater.CheckIPV4(ipto))
           {
               throw new GaiaException("ipto not  valid  IPV4",
                                           GaiaError.SYSTEM_WARNING_NULL,
                                           GaiaLevel.MIDDLE_WARNING);
           }


           if (String.IsNullOrEmpty(community))
           {
               throw new GaiaException("community is null",
                                             GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }
           if (disHandler == null)
           {
               throw new GaiaException("ComDiscoveryHandler is null",
                                              GaiaError.SYSTEM_WARNING_NULL,
                                              GaiaLevel.MIDDLE_WARNING);
           }
           // The handler and Asynchrony are set before Discovery, so the caller gets results only
           // through disHandler.
           ComDiscoveryUtil util = new ComDiscoveryUtil()
           {
             ComDisHandler = disHandler 
             ,Asynchrony=true
           };
           util.Discovery(ipfrom, ipto, community);
       }
  }
}
