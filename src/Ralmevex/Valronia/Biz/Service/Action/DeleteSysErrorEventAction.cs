using System;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Authentication;
using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Action for Delete one log informations on database.
    /// </summary>
    public class DeleteSysErrorEventAction : Service.Action.Action
    {
        private readonly string actionName;

        /// <summary>
        /// Construct method.
        /// </summary>
        /// <param name="actionName">The Action of To be deleted.</param>
        public DeleteSysErrorEventAction(string actionName)
        {
            // The value is kept as given and passed unchanged to DeleteInformEntity; it is not
            // checked for null or empty here.
            this.actionName = actionName;
        }
        
        /// <summary>
        /// Execute the Action.
        /// </summary>
        /// <param name="act">The Action.</param>
        public override void DoExecute(Action act)
        {
            // The inform component both holds stored events and sends mail, so removal goes
            // through it instead of a separate store.
            IInformComponent informComponent = InformFactory.GetInstance().GetComponent();

            ///To delete one specified log informations.
            informComponent.DeleteInformEntity(this.actionName);
        }
    }
}
