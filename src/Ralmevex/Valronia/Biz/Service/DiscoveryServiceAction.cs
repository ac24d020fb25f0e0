using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Ralmevex.Valronia.Biz.AccessControl;
using Ralmevex.Valronia.Biz.ComApi;
using Ralmevex.Valronia.Biz.JobAccount;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Service.Action;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Aggregate;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.Service;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service
{
	[ServiceBehavior(IncludeExceptionDetailInFaults = false)]
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	[GeneratedCode("System.ServiceModel", "3.0.0.0")]
	[ServiceContract(ConfigurationName = "DiscoveryServiceAction")]
	public class DiscoveryServiceAction : BizAction
	{
		[OperationContract(Name = "DiscoveryIPList")]
		[ServiceLog.DoLog]
		public string Discovery(List<string> ipList, string sessionID)
		{
			var action = new DiscoveryAction(CollectType.IP, ipList, sessionID);
			action.Run();
			return action.GetResult<string>();
		}

		[OperationContract(Name = "DiscoveryIPRange")]
		[ServiceLog.DoLog]
		public string Discovery(string fromIP, string toIP, string sessionID)
		{
			var action = new DiscoveryAction(CollectType.DiscoveryRange, fromIP, toIP, sessionID);
			action.Run();
			return action.GetResult<string>();
		}

        [OperationContract(Name = "DiscoveryList")]
        [ServiceLog.DoLog]
        public string DiscoveryList(List<string> searchList, List<string> excludeList, List<string> name, string usbType, Dictionary<string, List<string>> condition, string sessionID)
        {
            var action = new DiscoveryListActionBaseSerNum(searchList, excludeList, name, usbType, condition, sessionID);
            action.Run();
            return action.GetResult<string>();
        }
	}
}
