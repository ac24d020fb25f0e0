/*
 * Combines Operation checks on one input string. Operations are attached to or detached from a
 * list created on first attach, and LogicAnd passes only when every attached operation validates.
 */
namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    using System.Collections.Generic;
    using System.Linq;

    public abstract class Logic
    {
        protected List<Operation> operations;

        public abstract bool Validate(string inner);

        /// <summary>
        /// Duplicates are allowed, and each DetachOperation call removes one occurrence.
        /// </summary>
        public void AtachOperation(Operation operation)
        {
            if (operations == null)
            {
                operations = new List<Operation>();
            }

            operations.Add(operation);
        }

        public void DetachOperation(Operation operation)
        {
            if (operations == null)
            {
                return;
            }

            if (operations.Contains(operation))
            {
                operations.Remove(operation);
            }
        }
    }

    public class LogicAnd : Logic
    {
        public override bool Validate(string inner)
        {
            // Never attaching gives false, but attaching and then detaching every operation leaves
            // an empty list, for which All returns true.
            if (operations == null)
            {
                return false;
            }

            return operations.All(p => p.Validate(inner));
        }
    }
}
