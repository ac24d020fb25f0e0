/*
 * Passes the string list to the user component's AddADUsers and sets a boolean result in the
 * finally block. The result is true when the call returns and false when it throws, and the
 * exception itself is discarded.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
	public class RegisterAdUserAction:Action
	{
		private List<string> list;
        private bool resultFlag;
		
		public RegisterAdUserAction(List<string> list)
		{
           this.list = list;
		}

        public override void DoExecute(Action act)
		{
		    try
            {
		        IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
		        userComponent.AddADUsers(list);
                resultFlag = true;
            }
		    catch (Exception)
		    {
		        resultFlag = false;
            }
            finally
            {
                SetResult(resultFlag);
            }
			
		}
	}
    
}
