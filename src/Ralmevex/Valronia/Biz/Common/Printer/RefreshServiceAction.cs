namespace Ralmevex.Valronia.Biz.Common.Printer {
    using System;
    using System.ServiceModel;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Models;
    using Ralmevex.Valronia.Biz;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RefreshServiceAction")]
    public interface RefreshServiceAction {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RefreshServiceAction/PrinterRefreshStart", ReplyAction="http://tempuri.org/RefreshServiceAction/PrinterRefreshStartResponse")]
        void PrinterRefreshStart(int groupId, string sessionId);
        
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterPJLPropertyInfo))]
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Common.Printer.PrinterPoint))]
        [System.ServiceModel.ServiceKnownType(typeof(System.Collections.Generic.Dictionary<object, Ralmevex.Valronia.Biz.Common.Printer.PrinterPoint>))]
        [System.ServiceModel.ServiceKnownType(typeof(object[]))]
        [System.ServiceModel.ServiceKnownType(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownType(typeof(PrinterGroupMap))]
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RefreshServiceAction/GetPrinterRefreshResult", ReplyAction="http://tempuri.org/RefreshServiceAction/GetPrinterRefreshResultResponse")]
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterGroup))]
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Observable))]
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterProperty))]
        [System.ServiceModel.ServiceKnownType(typeof(System.Collections.Generic.Dictionary<string, Ralmevex.Valronia.Biz.Printer.PrinterPropertyInfo>))]
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterPropertyInfo))]
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterType))]
        [System.ServiceModel.ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterPropertyInfo[]))]
        System.Collections.Generic.List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> GetPrinterRefreshResult(string sessionId);
    }
}
