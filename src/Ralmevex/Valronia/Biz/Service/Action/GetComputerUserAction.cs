/*
 * Looks up the login names tied to one computer through the AD manager from the COM API factory
 * and returns that list as the action's result.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetComputerUserAction : Action
    {
        private string computerName;
        public GetComputerUserAction(string computerName)
        {
            this.computerName = computerName;
        }
        public override void DoExecute(Action act)
        {
            // Because the list starts empty, a lookup that throws leaves an empty list as the
            // result.
            List<string> loginNameList = new List<string>();
            try
            {

                IComAdManager adManager = ComApiFactory.GetInstance().GetComponent().GetAdManager();
                loginNameList = adManager.GetADComputerUserName(computerName);
            }
            catch 
            {
                
            }
          // The list is always set as the result, even after an exception.
          act.SetResult(loginNameList);       
        }
    }
}
