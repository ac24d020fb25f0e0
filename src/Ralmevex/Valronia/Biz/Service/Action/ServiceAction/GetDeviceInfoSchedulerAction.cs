/*
 * Reports which of six fixed scheduler types have a registered configuration, and the alive state
 * of each, as a string dictionary passed back through act.SetResult. The scheduler component is
 * fetched once and then queried by type name, one type after another, in a fixed order. A null
 * list and an empty list are treated the same, so that type's keys are simply absent. Each present
 * type adds a marker key named after the type and an "isAlive…" key holding its flag.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Service.ServiceLog;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Takes no constructor arguments, so every execution reports the same six types.
    /// </summary>
    public class GetDeviceInfoSchedulerAction : Action
    {
        public override void DoExecute(Ralmevex.Valronia.Biz.Service.Action.Action act)
        {
            // Each scheduler type adds two keys only when a configuration exists. A missing type
            // leaves both keys out, and "false" is never written.
            Dictionary<String, String> dict = new Dictionary<String, String>();

            // One component instance serves all six lookups below.
            IScheduler component = SchedulerFactory.GetInstance().GetComponent();
            List<IActionConfig> deviceInfo = component.GetActionConfigByType("DeviceInfoScheduler");
            if (deviceInfo !=null && deviceInfo.Count != 0)
            {
                // Only the first configuration of each type is reported.
                IActionConfig printer = deviceInfo[0];
                dict.Add("DeviceInfoScheduler", "true");
                dict.Add("isAliveDeviceInfo", printer.IsAlive.ToString());
            }

            // Each block writes its own distinct pair of keys, so Dictionary.Add cannot throw on a
            // duplicate key within one call.
            List<IActionConfig> printJob = component.GetActionConfigByType("PrintJobScheduler");
            if (printJob != null && printJob.Count != 0)
            {
                IActionConfig printer = printJob[0];
                dict.Add("PrintJobScheduler", "true");
                dict.Add("isAlivePrintJob", printer.IsAlive.ToString());
            }

            List<IActionConfig> adReFresh = component.GetActionConfigByType("ADRefreshScheduler");
            if (adReFresh != null && adReFresh.Count != 0)
            {
                IActionConfig printer = adReFresh[0];
                dict.Add("ADRefreshScheduler", "true");
                dict.Add("isAliveADRefresh", printer.IsAlive.ToString());
            }

            List<IActionConfig> printerSynch = component.GetActionConfigByType("PrinterSynchScheduler");
            if (printerSynch != null && printerSynch.Count != 0)
            {
                IActionConfig printer = printerSynch[0];
                dict.Add("PrinterSynchScheduler", "true");
                dict.Add("isAlivePrinterSynch", printer.IsAlive.ToString());
            }

            List<IActionConfig> accessControl = component.GetActionConfigByType("AccessControlScheduler");
            if (accessControl != null && accessControl.Count != 0)
            {
                IActionConfig printer = accessControl[0];
                dict.Add("AccessControlScheduler", "true");
                dict.Add("isAliveAccessControl", printer.IsAlive.ToString());
            }

            List<IActionConfig> printerStatus = component.GetActionConfigByType("PrinterStatusScheduler");
            if (printerStatus != null && printerStatus.Count != 0)
            {
                IActionConfig printer = printerStatus[0];
                dict.Add("PrinterStatusScheduler", "true");
                dict.Add("isAlivePrinterStatus", printer.IsAlive.ToString());
            }
            
            // If no type is configured the caller gets an empty dictionary, not null. If all six
            // are configured it holds twelve entries.
            act.SetResult(dict);
        }
    }
}
