using System;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// OptionService 
    /// </summary>
    public class OptionService : BizService
    {
        /// <summary>
        /// Gets the type of my action.
        /// </summary>
        /// <returns>option action type.</returns>
        protected override Type GetActionType()
        {
            // Only the type is returned; no OptionServiceAction instance is created here.
            return typeof(OptionServiceAction);
        }
    }
}
