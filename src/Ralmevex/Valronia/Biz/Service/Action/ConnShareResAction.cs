/*
 * Runs a share listing for the path given at construction and stores it as the action's result; if
 * the listing throws, the result is null instead.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class ConnShareResAction : Action {

        private readonly string selectPath;

        public ConnShareResAction(string selectPath) 
        {
            this.selectPath = selectPath;
        }

        public override void DoExecute(Action act) 
        {
            try
            {
                var conn = new ConnShareRes();
                act.SetResult(conn.NetShareList(selectPath));
            }
            catch 
            {
                act.SetResult(null);
            }

        }

    }
}
