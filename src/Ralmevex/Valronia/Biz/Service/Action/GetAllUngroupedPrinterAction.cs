/*
 * Lists the printers that belong to no group. When a group ID is given, it also lists the printers
 * already in that group, so an edited group can show its current members next to the free
 * printers. All printers are fetched from the printer component and checked one by one, and the
 * list is stored on the action with SetResult.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 所有未分组的打印机列表
    /// </summary>
    public class GetAllUngroupedPrinterAction : Action
    {
        private readonly int? groupId;
        private readonly string sessionId = string.Empty;

        /// <summary>
        /// 获取所有未分组的打印机列表
        /// </summary>
        /// <param name="groupid">ID</param>
        /// <param name="sessionId">sessionID</param>
        public GetAllUngroupedPrinterAction(int? groupid, string sessionId)
        {
            this.sessionId = sessionId;

            if (groupid.HasValue)
            {
                this.groupId = groupid;
            }
        }

        /// <summary>
        /// 获取所有未分组的打印机列表
        /// </summary>
        public GetAllUngroupedPrinterAction()
        {
        }

        /// <summary>
        /// Executing the action
        /// </summary>
        /// <param name="act">Action Class</param>
        public override void DoExecute(Action act)
        {
            var retPrinters = new List<IPrinter>();
            IPrinterComponent component = PrinterFactory.GetInstance().GetComponent();
            var printerList = component.GetAllPrinters().GetPrinters();
            foreach (var item in printerList)
            {
                //未分组的打印机列表
                if (item.GetParents() == null || item.GetParents().Count == 0)
                {
                    retPrinters.Add(item);
                }

                //编辑组时需要把已经选中的打印机GetPrinters也传过来
                if (item.GetParents() != null && item.GetParents().Count != 0 && groupId.HasValue)
                {
                    // A printer is added once for each of its parent groups whose ID equals
                    // groupId.
                    foreach (IPrinterGroup pg in item.GetParents())
                    {
                        if (pg.GetGroupId() == groupId.GetValueOrDefault() &&
                            groupId.HasValue)
                        {
                            retPrinters.Add(item);
                        }
                    }
                }
            }

            act.SetResult(retPrinters);
        }
    }
}
