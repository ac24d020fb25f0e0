/*
 * Holds scheduler execution info as plain data. The action type and the string dictionary are data
 * members, so data-contract serialization carries them. Conditions lacks [DataMember], so it is
 * skipped by that serializer and read back as null. The getters return the stored references, and
 * the setters keep the passed dictionaries without copying. The IExecute members do nothing, and
 * GetData returns null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class SechedulerRun : IExecuteInfo
    {
        [DataMember]
        public string actionTypettt;
        [DataMember]
        public Dictionary<string, string> dictt;
        /// <summary>
        /// Reached only through SetActionInfoL and GetActionInfoL. It does not survive a
        /// data-contract round trip.
        /// </summary>
        public Dictionary<string, List<string>> Conditions;

        #region IExecuteInfo 成员

        public string GetActionType()
        {
            return actionTypettt;
        }

        public void SetActionType(string actType)
        {
            actionTypettt =actType;
        }

        public Dictionary<string, string> GetActionInfo()
        {
            return dictt;
        }

        public void SetActionInfoL(Dictionary<string, List<string>> actionInfo)
        {
            Conditions = actionInfo;
        }

        public Dictionary<string, List<string>> GetActionInfoL()
        {
            return Conditions;
        }

        public void SetActionInfo(Dictionary<string, string> actionInfo)
        {
            dictt = actionInfo;
        }
        #endregion

        #region IExecute 成员

        public void Initialize()
        {
        }

        public void Release()
        {
        }

        public object GetData()
        {
            return null;
        }

        public void Execute(AbstractActionEvent actionEvent, DateTime executeTime)
        {
        }

        #endregion


    }
}
