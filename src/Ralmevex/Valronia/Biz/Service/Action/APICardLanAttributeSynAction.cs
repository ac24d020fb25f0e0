/*
 * Runs a user-directory synchronization through the shared user component, passing string.Empty,
 * and reports the outcome as a string result: empty on success and "failed" if the call throws.
 */
using System;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class APICardLanAttributeSynAction : Action
    {
        private readonly string _attributeLan;

        private readonly string _attributeCard;


        public APICardLanAttributeSynAction(string attributeLan, string attributecard)
        {
            _attributeLan = attributeLan;
            _attributeCard = attributecard;
        }

        public override void DoExecute(Action act)
        {
            string result = string.Empty;

            var userCompo = UserFactory.GetInstance().GetComponent();

            try
            {

                userCompo.SynchronizeADUserNew(string.Empty);

            }
            catch (Exception)
            {
                // The exception itself is discarded, so only this marker reaches the caller.
                result = "failed";
            }

            SetResult(result);
        }
    }
}
