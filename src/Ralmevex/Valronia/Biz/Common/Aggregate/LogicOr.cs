/*
 * Validates input as a logical OR: true when any contained operation accepts it, false when none
 * do or none are set.
 */
using System.Linq;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    public class LogicOr:Logic
    {
        #region logicInterface method
        public override bool Validate(string inner)
        {
            if (operations == null)
            {
                return false;
            }
            return operations.Any(p=>p.Validate(inner));
        }
        #endregion
    }
}
