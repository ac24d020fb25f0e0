using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Session;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// 刷新服务类，统一刷新打印机设定/键印状态信息/键印历史记录/利用状况的时间。
    /// </summary>
    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "RefreshServiceAction")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    public class RefreshServiceAction : BizAction
    {
        //自己的Session号
        private string sessionId;

        
        /// <summary>
        /// 打印机刷新启动。
        /// </summary>
        /// <param name="groupId">打印机组ID。</param>
        /// <param name="sessionId">Session的ID。</param>
        [OperationContract]
        [DoLog]
        public void PrinterRefreshStart(int groupId, string sessionId)
        {
            this.sessionId = sessionId;
            var printerComponent = PrinterFactory.GetInstance().GetComponent();
            var printerGroup = groupId == 0 ? printerComponent.GetAllPrinters() : printerComponent.GetPrinterGroup(groupId);
            printerGroup.Refresh(DoThisPrinter);
        }

        /// <summary>
        /// 获取打印机刷新结果。
        /// </summary>
        /// <param name="sessionId">Session的ID。</param>
        /// <returns>刷新过的打印机集合结果。</returns>
        [OperationContract]
        [DoLog]
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterGroup))]
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterPropertyInfo))]
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterProperty))]
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterPJLPropertyInfo))]
        [ServiceKnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
        public List<IPrinter> GetPrinterRefreshResult(string sessionId)
        {
            ISessionComponent sessionComponent = SessionFactory.GetInstance().GetComponent();
            ISession session = sessionComponent.GetSession(sessionId);
            var collection = session.GetAndDelProperty("Printer.Refresh.Collection");
            return collection.Select(r => r as IPrinter).ToList();
        }

        public void DoThisPrinter(IPrinterGroup group, IPrinter printer)
        {
            ISessionComponent sessionComponent = SessionFactory.GetInstance().GetComponent();
            ISession session = sessionComponent.GetSession(sessionId);
            session.AddProperty("Printer.Refresh.Collection", printer);
        }
    }
}
