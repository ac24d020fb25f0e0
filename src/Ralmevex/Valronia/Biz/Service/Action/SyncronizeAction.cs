/*
 * Does nothing when executed: DoExecute leaves act untouched and sets no result.
 */
using System;
using Ralmevex.Valronia.Biz.Common.AccessControl;


namespace Ralmevex.Valronia.Biz.Service.Action
{
	public class  SyncronizeAction : Action{

		public SyncronizeAction()
		{
		}

		public override void DoExecute(Action act)
		{

		}
	}
}
