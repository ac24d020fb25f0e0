/*
 * Abstract base for managing access restrictions tied to a target printer. Subclasses supply the
 * upper limit, the ACL registrations and the acquire, delete, add and modify operations on
 * restriction lists. The base class holds the printer, the limit and two lists that start empty,
 * and offers a helper that records a result and an exception message in a dictionary.
 */
namespace Ralmevex.Valronia.Biz.AccessControl {
    using System.Collections.Generic;

    public abstract class RestrictionManager {
        protected AccessControl.TargetPrinter printer;
        /// <summary>
        /// Nothing here assigns this field, so a subclass decides whether GetUpperLimit returns it.
        /// </summary>
        protected int upperLimit;

        public TargetPrinter GetPrinter() {
            return printer;
        }

        public abstract int GetUpperLimit();
        public abstract List<AclRegistration> GetAclRestriction(bool bConnect);

        public abstract List<AccessRestriction> AcquireList();
        public abstract void DeleteList(List<AccessRestriction> arList);
        public abstract void AddList(List<AccessRestriction> arList);
        public abstract void ModifyList(List<AccessRestriction> arList);

        /// <summary>
        /// Inserts or overwrites both keys. If both category names are equal, the exception value
        /// wins because it is written second.
        /// </summary>
        public void CreateResult(Dictionary<string, string> dict,
                                                        string category_result, string result,
                                                        string category_exception, string exception) {
            if (dict.ContainsKey(category_result)) {
                dict[category_result] = result;
            }
            else {
                dict.Add(category_result, result);
            }

            if (dict.ContainsKey(category_exception)) {
                dict[category_exception] = exception;
            }
            else {
                dict.Add(category_exception, exception);
            }
        }

        protected List<AccessRestriction> realRestrictions = new List<AccessRestriction>();
        protected List<AclRegistration> registrations = new List<AclRegistration>();

        /// <summary>
        /// A null printer leaves the field null, so GetPrinter then returns null.
        /// </summary>
        public RestrictionManager(TargetPrinter prn) {
            if (prn != null) {
                this.printer = prn;
            }
        }

        ~RestrictionManager() {
        }
    }
}
