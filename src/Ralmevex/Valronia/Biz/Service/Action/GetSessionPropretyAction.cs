/*
 * Looks up the session by its id through the session component and sets the action result to the
 * property stored under key.
 */
using Ralmevex.Valronia.Biz.Common.Session;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// セッションに保存した属性を取得する
    /// </summary>
    public class GetSessionPropretyAction : Action
    {
        private readonly string key;
        private readonly string sessionID;

        public GetSessionPropretyAction(string key, string sessionID)
        {
            this.key = key;
            this.sessionID = sessionID;
        }

        public override void DoExecute(Action act)
        {
            ISessionComponent component = SessionFactory.GetInstance().GetComponent();
            ISession session = component.GetSession(sessionID);
            act.SetResult(session.GetProperty(key));
        }
    }
}
