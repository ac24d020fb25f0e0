/*
 * Stores one key/value pair as a property on the session found by its id. The constructor only
 * captures the inputs, and DoExecute does the lookup and the write.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Session;
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 设置保存到session中的属性
    /// </summary>
    public class SetSessionPropretyAction : Action
    {
        private readonly string key;
        private readonly object value;
        private readonly string sessionID;

        public SetSessionPropretyAction(string key, object value,string sessionID)
        {
            this.key = key;
            this.value = value;
            this.sessionID = sessionID;
        }

        public override void DoExecute(Action act)
        {
            ISessionComponent component = SessionFactory.GetInstance().GetComponent();
            ISession session = component.GetSession(sessionID);
            session.SetProperty(key, value);
        }
    }
}
