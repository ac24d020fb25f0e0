namespace Ralmevex.Valronia.Biz.Common.Printer {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PrinterServiceActionClient : System.ServiceModel.ClientBase<PrinterServiceAction>, PrinterServiceAction {
        
        public PrinterServiceActionClient() {
        }
        
        public PrinterServiceActionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PrinterServiceActionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PrinterServiceActionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PrinterServiceActionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> Discovery1(string broadCastIP, string sessionID) {
            return base.Channel.Discovery1(broadCastIP, sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> Discovery2(string fromIP, string toIp, string sessionID) {
            return base.Channel.Discovery2(fromIP, toIp, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup AddPrinterGroup(string groupName, System.Collections.Generic.Dictionary<string, string> propertys, string sessionID) {
            return base.Channel.AddPrinterGroup(groupName, propertys, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup AddSubPrinterGroupToPrinterGroup(int parentGroup, int parentChild, string sessionID) {
            return base.Channel.AddSubPrinterGroupToPrinterGroup(parentGroup, parentChild, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup AddPrinterToPrinterGroup(int gGroup, System.Collections.Generic.List<int> printers, string sessionID) {
            return base.Channel.AddPrinterToPrinterGroup(gGroup, printers, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup EditPrinterGroup(int groupId, System.Collections.Generic.Dictionary<string, string> properties, string sessionID) {
            return base.Channel.EditPrinterGroup(groupId, properties, sessionID);
        }
        
        public void DeletePrinterGroup(int groupID, string sessionID) {
            base.Channel.DeletePrinterGroup(groupID, sessionID);
        }
        
        public object PrinterGroupRefresh(object gGroup, string sessionID) {
            return base.Channel.PrinterGroupRefresh(gGroup, sessionID);
        }
        
        public object PrinterRefresh(int printer, string sessionID) {
            return base.Channel.PrinterRefresh(printer, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinter GetPrinterByID(int printerId, string sessionID) {
            return base.Channel.GetPrinterByID(printerId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup GetPrinterGroupByID(int printerGroupId, string sessionID) {
            return base.Channel.GetPrinterGroupByID(printerGroupId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup GetAllPrinter(string sessionID) {
            return base.Channel.GetAllPrinter(sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup GetAllFxPrinter(string sessionID) {
            return base.Channel.GetAllFxPrinter(sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup> GetAllPrinterGroup(string sessionID) {
            return base.Channel.GetAllPrinterGroup(sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Printer.IPrinterGroup> GetPrinterGroupByPrinter(int printerId, string sessionID) {
            return base.Channel.GetPrinterGroupByPrinter(printerId, sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Printer.PrinterGroupMap> GetPrinterGroupMap1(string sessionID) {
            return base.Channel.GetPrinterGroupMap1(sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.PrinterGroupMap GetPrinterGroupMap2(int mapId, string sessionID) {
            return base.Channel.GetPrinterGroupMap2(mapId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.PrinterGroupMap CreatePrinterGroupMap(string mapName, string sessionID) {
            return base.Channel.CreatePrinterGroupMap(mapName, sessionID);
        }
        
        public void DeletePrinterGroupMap(int mapId, string sessionID) {
            base.Channel.DeletePrinterGroupMap(mapId, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.PrinterGroupMap AddPrinterToMap(int mapId, System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>> dicData, string sessionID) {
            return base.Channel.AddPrinterToMap(mapId, dicData, sessionID);
        }
        
        public void DeletePrinter(int printerId, string sessionID) {
            base.Channel.DeletePrinter(printerId, sessionID);
        }
        
        public void DeletePrinterList(System.Collections.Generic.List<string> printerIdList, string sessionID) {
            base.Channel.DeletePrinterList(printerIdList, sessionID);
        }
        
        public string DeletePrinterAndLog(System.Collections.Generic.List<string> printerList, string userFlag, string printerFlag, string sessionID) {
            return base.Channel.DeletePrinterAndLog(printerList, userFlag, printerFlag, sessionID);
        }
        
        public Ralmevex.Valronia.Biz.Common.Printer.IPrinter SetPrinterProperty(int printerId, string key, string value, string sessionID) {
            return base.Channel.SetPrinterProperty(printerId, key, value, sessionID);
        }
        
        public void SetPrinterSetting(int printerId, string key, string value, string sessionID) {
            base.Channel.SetPrinterSetting(printerId, key, value, sessionID);
        }
        
        public string GetPrinterSetting(int printerId, string key, string sessionID) {
            return base.Channel.GetPrinterSetting(printerId, key, sessionID);
        }
        
        public string RebootPrinter(string printerId, string sessionID)
        {
            return base.Channel.RebootPrinter(printerId, sessionID);
        }

        public Ralmevex.Valronia.Biz.Common.Printer.IPrinter SetPrinterDictionary(int printerId, System.Collections.Generic.Dictionary<string, string> data, string sessionID) {
            return base.Channel.SetPrinterDictionary(printerId, data, sessionID);
        }
        
        public bool TrySetPrinterDictionary(int printerId, System.Collections.Generic.Dictionary<string, string> data, string sessionID) {
            return base.Channel.TrySetPrinterDictionary(printerId, data, sessionID);
        }
        
        public void DeletePrinterFromGroup(int groupID, int printerID, string sessionID) {
            base.Channel.DeletePrinterFromGroup(groupID, printerID, sessionID);
        }
        
        public string AjaxGetPrinter(string viewCode, string sessionId) {
            return base.Channel.AjaxGetPrinter(viewCode, sessionId);
        }
        
        public bool GetPrinterDeleteFlag(System.Collections.Generic.List<string> printerList, bool joblogFlag, string sessionID) {
            return base.Channel.GetPrinterDeleteFlag(printerList, joblogFlag, sessionID);
        }
        
        public bool GetDisabledPrintRoleNameMsgFlag(System.Collections.Generic.List<string> printerIDList, string sessionID) {
            return base.Channel.GetDisabledPrintRoleNameMsgFlag(printerIDList, sessionID);
        }
        
        public string GetPrinterProperty(string id, string key, string sessionID) {
            return base.Channel.GetPrinterProperty(id, key, sessionID);
        }
        
        public System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> GetAllUnGroupedPrinter(System.Nullable<int> groupid, string sessionID) {
            return base.Channel.GetAllUnGroupedPrinter(groupid, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetPrinterProperties(string id, string sessionID) {
            return base.Channel.GetPrinterProperties(id, sessionID);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetPrinterInfoFromPJL(string id, System.Collections.Generic.List<string> type, string sessionID) {
            return base.Channel.GetPrinterInfoFromPJL(id, type, sessionID);
        }
    }
}
