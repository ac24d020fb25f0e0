namespace Ralmevex.Valronia.Biz.Service
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using Ralmevex.Valronia.Biz.Common.Service;
    using Ralmevex.Valronia.Biz.Service.Action;

    [GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [ServiceContract(ConfigurationName = "IggregateServiceAction")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    public class AggregateServiceAction : BizAction
    {
        /// <summary>
        /// Transform
        /// </summary>
        /// <param name="reportId">reportid.</param>
        /// <param name="condition">condition</param>
        /// <param name="sessionId">sessionId</param>
        /// <returns>string</returns>
        [OperationContract(Name = "Transform")]
        public string Transform(string reportId, Dictionary<string, List<string>> condition, string sessionId)
        {
            TransformAction action = new TransformAction(reportId, condition, sessionId);
            action.Run();
            return action.GetResult<string>();
        }

        /// <summary>
        /// Transform.
        /// </summary>
        /// <param name="reportId">reportId</param>
        /// <param name="condition">condition</param>
        /// <param name="sessionId">sessionId</param>
        /// <returns>string</returns>
        [OperationContract(Name = "Transform2")]
        public string Transform(string reportId, Dictionary<string, string> condition, string sessionId)
        {
            TransformAction action = new TransformAction(reportId, condition, sessionId);
            action.Run();

            return action.GetResult<string>();
        }

        /// <summary>
        /// Transform.
        /// </summary>
        /// <param name="reportId">reportId</param>
        /// <param name="condition">condition</param>
        /// <param name="viewFormat">viewFormat</param>
        /// <param name="sessionId">sessionId</param>
        /// <returns>string</returns>
        [OperationContract(Name = "Transform3")]
        public string Transform(string reportId, Dictionary<string, List<string>> condition, string viewFormat, string sessionId)
        {
            TransformAction action = new TransformAction(reportId, condition, viewFormat, sessionId);
            action.Run();

            return action.GetResult<string>();
        }

        /// <summary>
        /// ExecuteAggregate
        /// </summary>
        /// <param name="reportID">reportID</param>
        /// <param name="condition">condition</param>
        /// <param name="formatClass">formatClass</param>
        /// <param name="sessionID">sessionID</param>
        /// <returns>string</returns>
        [OperationContract(Name = "ExecuteAggregate")]
        public string ExecuteAggregate(string reportID, Dictionary<string, string> condition, string formatClass, string sessionID)
        {
            ExecuteAggregateAction action = new ExecuteAggregateAction(reportID, condition, formatClass, sessionID);
            action.Run();

            return action.GetResult<string>();
        }

        /// <summary>
        /// ExecuteAggregate
        /// </summary>
        /// <param name="reportID">reportID</param>
        /// <param name="condition">condition</param>
        /// <param name="formatClass">formatClass</param>
        /// <param name="sessionID">sessionID</param>
        /// <returns>string</returns>
        [OperationContract(Name = "ExecuteAggregate2")]
        public string ExecuteAggregate(string reportID, Dictionary<string, List<string>> condition, string formatClass, string sessionID)
        {
            ExecuteAggregateAction action = new ExecuteAggregateAction(reportID, condition, formatClass, sessionID);
            action.Run();

            return action.GetResult<string>();
        }

        /// <summary>
        /// Execute Database Aggregate
        /// </summary>
        /// <param name="reportID">reportID</param>
        /// <param name="table">table</param>
        /// <param name="formatClass">formatClass</param>
        /// <param name="sessionID">sessionID</param>
        /// <returns>string</returns>
        [OperationContract(Name = "ExecuteDBAggregate")]
        public string ExecuteDBAggregate(string reportID, System.Data.DataTable table, string formatClass, string sessionID)
        {
            ExecuteDBAggregateAction action = new ExecuteDBAggregateAction(reportID, table, formatClass, sessionID);
            action.Run();
            return action.GetResult<string>();
        }
    }
}
