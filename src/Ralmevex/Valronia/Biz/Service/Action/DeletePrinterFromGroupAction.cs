/*
 * Removes one printer from one printer group. DoExecute gets the printer component, looks up the
 * group and the printer by their stored ids, and asks the group to delete that printer. No result
 * is set on either action, and nothing here saves the group afterwards.
 */
using System;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.ServiceModel;
namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 从组中删除Printer
    /// </summary>
    public class DeletePrinterFromGroupAction : Action
    {
        #region 成员属性

        /// <summary>
        /// 组的ID
        /// </summary>
        private readonly int gGroupID;

        /// <summary>
        /// 删除Printer的ID
        /// </summary>
        private readonly int dPrinterID;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="gGroupID"></param>
        /// <param name="dPrinterID"></param>
        public DeletePrinterFromGroupAction(int gGroupID, int dPrinterID)
        {
            // Neither id is checked here. Both are read only by the lookups in DoExecute.
            this.gGroupID = gGroupID;
            this.dPrinterID = dPrinterID;
        }
        #endregion

        #region DoExecute
        /// <summary>
        /// 操作
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {
            // 取工场和组件(Printer)
            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            // 取组
            IPrinterGroup printerGroup = printerComponent.GetPrinterGroup(gGroupID);
            // 取Printer
            IPrinter printer = printerComponent.GetPrinter(dPrinterID);
            // 从组中删除Printer
            printerGroup.DeletePrinter(printer);
        }
        #endregion
    }
}
