/*
 * Applies a set of named property values to one printer group, saves it, and returns the reloaded
 * group as the result of the calling action.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class EditPrinterGroupAction : Action
    {
        private readonly int _groupId;

        private readonly Dictionary<string, string> _properties;

        public EditPrinterGroupAction(int groupId, Dictionary<string, string> properties)
        {
            this._groupId = groupId;
            this._properties = properties;
            // WebPassword is replaced by the output of Action.DecryptedPasswordData. Because
            // _properties is the caller's own dictionary, the caller sees the new value too.
            if (properties.ContainsKey("WebPassword"))
            {
                _properties["WebPassword"] = Action.DecryptedPasswordData(properties["WebPassword"]);
            }
        }

        public override void DoExecute(Action act)
        {
            IPrinterComponent printerCtrl = PrinterFactory.GetInstance().GetComponent();
            IPrinterGroup group = printerCtrl.GetPrinterGroup(_groupId);
            group.SetProperty(_properties);
            //map 的处理
            string map;
            _properties.TryGetValue("Map", out map);
            // A missing or empty Map gives 0. A non-numeric Map makes int.Parse throw after
            // SetProperty but before Save.
            group.SetMap(string.IsNullOrEmpty(map) ? 0 : int.Parse(map));
            group.Save();
            // The group is fetched again after Save, and the result is set on act rather than on
            // this action.
            act.SetResult(printerCtrl.GetPrinterGroup(_groupId));
        }
    }
}
