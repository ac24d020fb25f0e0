/*
 * Places a child printer group under a parent group and reports the parent, freshly read by ID, on
 * the passed-in action. If the parent already contains the child, nothing changes. Otherwise the
 * child is removed from the first group found holding it, then added to the parent.
 */
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class AddSubPrinterGroupToPrinterGroupAction : Action
    {
        private readonly int parentGroupId;
        private readonly int childGroupId;

        public AddSubPrinterGroupToPrinterGroupAction(int parentGroupId, int childGroupId)
        {
            this.parentGroupId = parentGroupId;
            this.childGroupId = childGroupId;
        }

        #region Action implementation
        public override void DoExecute(Action act)
        {
            var component = PrinterFactory.GetInstance().GetComponent();
            var parentGroup = component.GetPrinterGroup(parentGroupId);
            var childGroup = component.GetPrinterGroup(childGroupId);

            //如果已经加入过一次 需要进行移除。再添加进去
            var ls = component.GetPrinterGroup().SelectMany(group => group.GetSubGroup(), (@group, subGroup) => new {group, subGroup}).Where(c=>c.subGroup.GetGroupId()==this.childGroupId).Select(c=>c.group);
            // Only the first containing group is examined. The loop either returns or deletes and
            // then breaks, so later containers are neither checked nor changed.
            foreach (var f in ls)
            {
                if (f.GetGroupId() == this.parentGroupId)
                {
                    act.SetResult(component.GetPrinterGroup(this.parentGroupId));
                    return;
                }
                f.DeletePrinterGroup(childGroup);
                break;
            }

            // Reloaded after the possible removal, so AddPrinterGroup receives the group's current
            // state.
            childGroup = component.GetPrinterGroup(childGroupId);
            
            parentGroup.AddPrinterGroup(childGroup);

            act.SetResult(component.GetPrinterGroup(this.parentGroupId));
        }
        #endregion
    }
}
