/*
 * Forwards printer and printer-group operations from the web tier to a service client. Each public
 * method passes its arguments, plus the session ID of the current HTTP request, to one client call
 * and returns that call's result unchanged. The client is created lazily through the HostPre
 * property, which rebuilds it whenever it is missing or faulted. Init raises the serializer's
 * object-graph limit so that large replies are accepted. Every call reads HttpContext.Current, so
 * methods must run inside a request that has session state; outside one they throw
 * NullReferenceException.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Models;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Pre.Common;
using Ralmevex.Valronia.Pre.Common.Service;
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Web;

namespace Ralmevex.Valronia.Pre.Service
{
    /// <summary>
    /// Registered for composition under thirteen interface contracts, so a consumer that imports
    /// any one of them, such as IDiscovery or IDeletePrinter, can be given this class. Each
    /// contract exposes only its own subset of the methods below.
    /// </summary>
    [Export(typeof(IDiscovery))]
    [Export(typeof(IGetPrinterGroup))]
    [Export(typeof(IGetPrinter))]
    [Export(typeof(IAddPrinterGroup))]
    [Export(typeof(IAddSubPrinterGroupToPrinterGroup))]
    [Export(typeof(IEditPrinterGroup))]
    [Export(typeof(IAddPrinterToPrinterGroup))]
    [Export(typeof(IPrinterGroupMapOperator))]
    [Export(typeof(IDeletePrinter))]
    [Export(typeof(ISetPrinterProperty))]
    [Export(typeof(IDeletePrinterList))]
    [Export(typeof(IDeletePrinterGroup))]
    [Export(typeof(IGetPrinterProperty))]
    public class PrinterService : PreService, IDiscovery, IGetPrinterGroup, IGetPrinter, IAddPrinterGroup, IAddSubPrinterGroupToPrinterGroup, IEditPrinterGroup, IAddPrinterToPrinterGroup, IPrinterGroupMapOperator, IDeletePrinter
        , ISetPrinterProperty, IDeletePrinterList, IDeletePrinterGroup,IGetPrinterProperty
    {
        #region IDispose
        /// <summary>
        /// Goes through the HostPre getter, so a client that was never created or has faulted is
        /// first rebuilt and then closed. Calling Close directly on a faulted client throws.
        /// </summary>
        public override void Dispose()
        {
            HostPre.Close();
        }
        #endregion

        #region Host

        /// <summary>
        /// Backing field for the client; only Init writes to it, through the property setter, and
        /// each service call reads it through the getter.
        /// </summary>
        private PrinterServiceActionClient hostPre;

        private PrinterServiceActionClient HostPre
        {
            get
            {
                // A faulted client cannot be used again, so it is replaced. Every other state,
                // including Closed after Dispose, is returned as is.
                if (hostPre == null || hostPre.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    Init();
                }

                return hostPre;
            }

            set
            {
                hostPre = value;
            }
        }

        protected override void Init()
        {
            // Must assign before the getter returns: the getter hands back hostPre right after
            // calling Init, and this line is what makes that value non-null.
            HostPre = new PrinterServiceActionClient(GetBinding(), GetEndpointAddress());
            // Reads HostPre, which the line above has already set to a new client in a non-faulted
            // state. The getter therefore returns it without calling Init again, so there is no
            // recursion.
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);

            // Walks every contract operation so that the item limit applies to each call on this
            // client.
            foreach (var op in HostPre.Endpoint.Contract.Operations)
            {
               // Find returns null when an operation has no DataContractSerializer behavior, hence
               // the check below.
               var dataContractBehavior = op.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                                                      as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
               if (dataContractBehavior != null)
               {
                   // Raises the number of objects one message may serialize or deserialize to
                   // 65536000. This keeps a large reply, such as the full printer list with its
                   // properties, from being rejected by the serializer's default limit.
                   dataContractBehavior.MaxItemsInObjectGraph = 65536000;
               }
            }
        }
       
        #endregion

       

        #region IGetPrinterGroup 成员

        public bool GetDisabledPrintRoleNameMsgFlag(List<string> printerIDList)
        {
            // Every forwarded call follows this pattern: the arguments as given, then the current
            // session ID as the last argument, with the remote result returned as is.
            return HostPre.GetDisabledPrintRoleNameMsgFlag(printerIDList, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string GetPrinterProperty(string id, string key)
        {
            return HostPre.GetPrinterProperty(id, key, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public Dictionary<string, string> GetPrinterProperties(string id)
        {
            return HostPre.GetPrinterProperties(id, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// 从PJL获得打印机属性
        /// Sys Msg
        /// Marking Count
        /// Engine Cycle Count
        /// Image Counts
        /// </summary>
        public Dictionary<string, string> GetPrinterInfoFromPJL(string id,List<string> type)
        {
            // The type list selects which PJL values to fetch. The dictionary returned is the
            // remote result as is, with no local filtering or null handling.
            return HostPre.GetPrinterInfoFromPJL(id, type, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region ISetPrinterProperty Members

        public IPrinter SetPrinterProperty(int id, string name, string value)
        {
            // Returns the printer object that the remote call sends back after the change.
            return HostPre.SetPrinterProperty(id, name, value, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public IPrinter SetPrinterDictionary(int id, Dictionary<string,string> data)
        {
            return HostPre.SetPrinterDictionary(id, data, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }


        public void SetPrinterSetting(int id, string key, string value)
        {
            HostPre.SetPrinterSetting(id, key, value, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string GetPrinterSetting(int id, string key)
        {
            return HostPre.GetPrinterSetting(id, key, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IDeletePrinter Members


        public void DeletePrinter(int printerId)
        {
            HostPre.DeletePrinter(printerId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void DeletePrinterGroup(int groupID)
        {
            HostPre.DeletePrinterGroup(groupID, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public void DeletePrinterList(List<string> printerIdList)
        {
            HostPre.DeletePrinterList(printerIdList, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IDeletePrinterGroup Members

        /// <summary>
        /// DeletePrinterAndLog
        /// </summary>
        /// <param name="printerList">printer list</param>
        public string DeletePrinterAndLog(List<string> printerList, string userFlag, string printerFlag)
        {
            return HostPre.DeletePrinterAndLog(printerList, userFlag, printerFlag, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IPrinterGroupMapOperator Members

        public List<PrinterGroupMap> GetMaps()
        {
            // The numbered remote names separate the two lookups: GetPrinterGroupMap1 takes only
            // the session and returns the list, while GetPrinterGroupMap2 takes a map ID and
            // returns one map.
            return HostPre.GetPrinterGroupMap1(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public PrinterGroupMap GetMap(int mapId)
        {
            return HostPre.GetPrinterGroupMap2(mapId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public PrinterGroupMap SaveMap(string filename)
        {
            // Creates a map from a file name through CreatePrinterGroupMap. SavePrinterMap below
            // adds printers to an existing map identified by mapId.
            return HostPre.CreatePrinterGroupMap(filename,HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public PrinterGroupMap SavePrinterMap(int mapId, Dictionary<int, Dictionary<int, int>> dicPrinterData)
        {
            return HostPre.AddPrinterToMap(mapId, dicPrinterData, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        
        #endregion

        #region IDiscovery Members

        public List<IPrinter> Discovery(string fromIP, string toIP)
        {
            // The range overload maps to Discovery2, and the broadcast overload further down maps
            // to Discovery1. Swapping the two remote names would send the wrong arguments.
            return HostPre.Discovery2(fromIP, toIP,HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IAddPrinterGroup Members

        public IPrinterGroup AddPrinterGroup(string name, Dictionary<string,string> propertys)
        {
            return HostPre.AddPrinterGroup(name, propertys, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        #endregion

        #region IDiscovery Members

        public List<IPrinter> Discovery(string broadcastIP)
        {
            return HostPre.Discovery1(broadcastIP, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IGetPrinterGroup Members

        /// <summary>
        /// 获得所有打印机组
        /// </summary>
        public List<IPrinterGroup> GetPrinterGroup()
        {
            // The parameterless overload fetches every group; GetPrinterGroup(int) below fetches
            // one by ID through GetPrinterGroupByID.
            return HostPre.GetAllPrinterGroup(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public List<IPrinterGroup> GetPrinterGroupByPrinter(int printerId)
        {
            return HostPre.GetPrinterGroupByPrinter(printerId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public IPrinterGroup GetPrinterGroup(int groupId)
        {
            return HostPre.GetPrinterGroupByID(groupId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }


        public IPrinterGroup GetAllPrinter()
        {
            return HostPre.GetAllPrinter(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public IPrinterGroup GetAllFxPrinter()
        {
            return HostPre.GetAllFxPrinter(HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public List<IPrinter> GetAllUnGroupedPrinter(int? groupid)
        {
            // A null groupid is passed through as null; no default is substituted here.
            return HostPre.GetAllUnGroupedPrinter(groupid, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IGetPrinter Members

        public IPrinter GetPrinter(int id)
        {
            return HostPre.GetPrinterByID(id, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string AjaxGetPrinter(string viewCode)
        {
            return HostPre.AjaxGetPrinter(viewCode, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        /// <summary>
        /// Explicit interface implementation, so this method can be called only through an
        /// IGetPrinter reference, not on a PrinterService variable.
        /// </summary>
        void IGetPrinter.RebootPrinter(string id)
        {
            HostPre.RebootPrinter(id, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }


        public bool TrySetPrinterDictionary(int id, Dictionary<string, string> data)
        {
            // Unlike SetPrinterDictionary, which returns the printer, this returns the remote bool
            // as is.
            return HostPre.TrySetPrinterDictionary(id, data, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IEditPrinterGroup Members

        public IPrinterGroup EditPrinterGroup(int groupId, Dictionary<string, string> properties)
        {
            return HostPre.EditPrinterGroup(groupId, properties, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IAddPrinterToPrinterGroup Members

        /// <summary>
        /// 将打印机添加到打印机组
        /// </summary>
        public IPrinterGroup AddPrinterToPrinterGroup(int gGroupId, List<int> pidList)
        {
            return HostPre.AddPrinterToPrinterGroup(gGroupId, pidList, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IAddSubPrinterGroupToPrinterGroup Members

        /// <summary>
        /// 打印机组管理 将子范畴添加到父范畴
        /// </summary>
        public IPrinterGroup AddSubPrinterGroupToPrinterGroup(int parentGroupId, int parentChildId)
        {
            return HostPre.AddSubPrinterGroupToPrinterGroup(parentGroupId, parentChildId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IGetPrinter Members


        public void PrinterRefreshStart(int printerId)
        {
            // Maps to the remote PrinterRefresh call and returns as soon as that call returns.
            HostPre.PrinterRefresh(printerId, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion

        #region IDeletePrinter Members


        public bool GetPrinterDeleteFlag(List<string> printerList,bool joblogFlag)
        {
            // Forwards the list and joblogFlag together and returns the remote bool as is.
            return HostPre.GetPrinterDeleteFlag(printerList, joblogFlag, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion


        #region IDeletePrinterGroup Members


        public void DeletePrinterFromGroup(int groupID, int printerID)
        {
             // Passes the group ID first and the printer ID second, in the same order as the
             // method's parameters.
             HostPre.DeletePrinterFromGroup(groupID, printerID, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        #endregion
    }
}
