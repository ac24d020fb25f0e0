namespace Ralmevex.Valronia.Biz.Service
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using Ralmevex.Valronia.Biz.Collect;
    using Ralmevex.Valronia.Biz.Common.Collect;
    using Ralmevex.Valronia.Biz.Common.Printer;
    using Ralmevex.Valronia.Biz.Common.Service;
    using Ralmevex.Valronia.Biz.Printer;
    using Ralmevex.Valronia.Biz.Service.Action;
    using Ralmevex.Valronia.Biz.Service.ServiceLog;

    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "CollectServiceServiceAction")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    public class CollectServiceAction : BizAction
    {
        /// <summary>
        /// ExecuteCollection.
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="settings">settings</param>
        /// <param name="sessionID">sessionID</param>
        /// <returns>Dictionary of string , List of ICollectData</returns>
        [DoLog]
        [OperationContract(Name = "ExecuteCollection")]
        [ServiceKnownType(typeof(Printer))]
        [ServiceKnownType(typeof(CollectDataImpl))]
        public Dictionary<string, List<ICollectData>> ExecuteCollection(string name, Dictionary<int, Dictionary<string, string>> settings, string sessionID)
        {
            ExecuteCollectionAction action = new ExecuteCollectionAction(name, settings);
            action.Run();
            return action.GetResult<Dictionary<string, List<ICollectData>>>();
        }

        /// <summary>
        /// CollectDeviceInfo.
        /// </summary>
        /// <param name="searchKey">searchKey</param>
        /// <param name="sessionId">sessionId</param>
        [DoLog]
        [OperationContract(Name = "CollectDeviceInfo")]
        public void CollectDeviceInfo(string searchKey, string sessionId)
        {
            CollectDeviceInfoAction action = new CollectDeviceInfoAction(searchKey);
            action.Run();
        }

        /// <summary>
        /// ExecuteAjaxCollection.
        /// </summary>
        /// <param name="filter">filter</param>
        /// <param name="sessionId">sessionId</param>
        [ServiceKnownType(typeof(Printer))]
        [DoLog]
        [OperationContract(Name = "ExecuteAjaxCollection")]
        [ServiceKnownType(typeof(CollectDataImpl))]
        public void ExecuteAjaxCollection(Dictionary<string, string> filter, string sessionId)
        {
            ExecuteAjaxCollectionAction action = new ExecuteAjaxCollectionAction(filter, sessionId);
            action.Run();
        }
    }
}
