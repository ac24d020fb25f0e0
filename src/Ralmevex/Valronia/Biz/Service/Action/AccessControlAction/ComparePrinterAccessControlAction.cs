/*
 * Compares a printer access-control model against the stored restrictions. The model is serialized
 * to XML and handed to the access-control component's CompareRestriction, and its answer becomes
 * the result.
 */
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    public class ComparePrinterAccessControlAction : Action
    {
        private readonly PrinterAccessControlModel printerAccessModel;

        public ComparePrinterAccessControlAction(PrinterAccessControlModel model)
        {
            this.printerAccessModel = model;
        }

        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            var ele = printerAccessModel.ToXmlElement();
            var objAccessCtrlFactory = AccessControlFactory.GetInstance();
            var componentAccessCtrl = objAccessCtrlFactory.GetComponent();
            // The result goes on act, the action passed in, not on this instance.
            act.SetResult(componentAccessCtrl.CompareRestriction(ele));
        }
    }
}
