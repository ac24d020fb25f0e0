/*
 * Gives the GUI one entry point for printer and group access control, user cost lookups and
 * job-log and restriction schedules. It does this by forwarding each call to one of two imported
 * services: AccessControlService for access models, passwords and intervals, and SchedulerEditor
 * for schedule entries. Both are filled in by MEF through [Import] properties, so the object must
 * be composed before any method runs. The four per-entry lookups share one id rule: a value
 * starting with "g." names a printer group and any other value names a printer, matching the
 * "g."-prefixed values in the printer-and-group select list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Gui.Models;
using Ralmevex.Valronia.Gui.Services.Interface;
using System.ComponentModel.Composition;
using Ralmevex.Valronia.Gui.Services;
using Ralmevex.Valronia.Gui.Controllers;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
    /// <summary>
    /// Forwards access-control requests to AccessControlService and schedule requests to
    /// SchedulerEditor, and adds the "g." id parsing used by the per-entry lookups below.
    /// </summary>
    public class PrinterAccessController : CommonService, IPrinterAccessController
    {
        #region DI

        /// <summary>
        /// Every access-control, password, interval and cost method below dereferences this import,
        /// so calling one before composition throws NullReferenceException.
        /// </summary>
        [Import]
        public IAccessControlService AccessControlService { get; set; }

        [Import]
        public IGetSystemSetting SystemSetting { get; set; }
    
        /// <summary>
        /// All job-log and restriction scheduler calls, including the delete-by-action-type call,
        /// go to this import rather than to AccessControlService.
        /// </summary>
        [Import]
        public ISchedulerEditor SchedulerEditor { get; set; }
        #endregion

        public PrinterAccessControlResult SetPrinterAccess(PrinterAccessControlModel model)
        {
           // The model is passed through unchanged, and the backend's result object is returned as
           // is.
           return AccessControlService.SetPrinterAccess(model);
           
        }

        public PrinterAccessControlResult SetPrinterGroupAccess(PrinterAccessControlModel model)
        {
            return AccessControlService.SetPrinterGroupAccess(model);
        }

        public bool GetPrinterJobLogOff(string type, int printerID)
        {
            return AccessControlService.GetPrinterJobLogOff(type, printerID);
        }

        /// <summary>
        /// The syncronize flag is passed through as given, while the per-entry lookups further down
        /// always call this with false.
        /// </summary>
        public PrinterAccessControlModel GetPrinterAccess(int printerID, bool syncronize)
        {
            return AccessControlService.GetPrinterAccess(printerID, syncronize);
        }

        public PrinterAccessControlModel GetPrinterGroupAccess(int groupID)
        {
            return AccessControlService.GetPrinterGroupAccess(groupID);
        }

        public PrinterAccessControlModel GetDefaultPrinterGroupAccess(string mode)
        {
            return AccessControlService.GetDefaultPrinterGroupAccess(mode);
        }

        public bool ComparePrinterAccess(PrinterAccessControlModel model)
        {
            return AccessControlService.ComparePrinterAccess(model);
        }

        #region KK
        /// <summary>
        /// Both ids are strings here and are handed to the backend without parsing, unlike the int
        /// ids taken by the access getters above.
        /// </summary>
        public bool ComparePrinterServerID(string PrinterID, string serverID)
        {
            return AccessControlService.ComparePrinterServerID(PrinterID, serverID);
        }

        public  bool SetPrinterPassWord(string printerID, string passWord)
        {
            return AccessControlService.SetPrinterPassWord(printerID, passWord);
        }
        
        public List<string> GetKaKinProperty(string property)
        {
            return AccessControlService.GetKaKinProperty(property);
        }
        #endregion

        public List<string> GetComputerName(string adPath, string loginName, string adPassword)
        {
            return AccessControlService.GetComputerName(adPath, loginName, adPassword);
        }

        public List<string> GetComputerUserName(string computerName)
        {
            return AccessControlService.GetComputerUserName(computerName);
        }

        /// <summary>
        /// An id of the form "g.N" reads group N's access model, a bare "g." reads group 0, and any
        /// other id is parsed as a printer id, so a non-numeric id throws FormatException. Printer
        /// models are read with syncronize set to false.
        /// </summary>
        public UserAccessControlModel GetUserAccessControlModel(string printerId, string userId)
        {
            PrinterAccessControlModel model;
            // Worked ids: "g.12" reads group 12, "g." reads group 0, and "7" reads printer 7.
            // StartsWith without a StringComparison argument uses the current culture.
            if (printerId.StartsWith("g."))
            {
                // The bare prefix is checked separately because stripping "g." from it would leave
                // an empty string, which int.Parse rejects.
                if (printerId != "g.")
                {
                    // Replace strips every "g." in the string, not only the prefix.
                    var groupid = int.Parse(printerId.Replace("g.", ""));
                    model = AccessControlService.GetPrinterGroupAccess(groupid);
                }
                else
                {
                    model = AccessControlService.GetPrinterGroupAccess(0);
                }
            }
            else
            {
                 // A negative or non-numeric printer id is not checked here; whatever int.Parse
                 // accepts goes straight to the backend.
                 model = AccessControlService.GetPrinterAccess(int.Parse(printerId), false);
            }
            // This returns null when no entry matches the user, and it throws if the backend
            // returns a null model.
            return model.UserAccessControlModels.FirstOrDefault(m => m.UserID == userId);
        }

        /// <summary>
        /// Uses the same id rules as GetUserAccessControlModel and matches the entry on AppName.
        /// </summary>
        public AppAccessControlModel GetAppAccessControlModel(string printerId, string appName)
        {
            // The branching is the same as in GetUserAccessControlModel, so the same ids give the
            // same model.
            PrinterAccessControlModel model;
            if (printerId.StartsWith("g."))
            {
                if (printerId != "g.")
                {
                    var groupid = int.Parse(printerId.Replace("g.", ""));
                    model = AccessControlService.GetPrinterGroupAccess(groupid);
                }
                else
                {
                    model = AccessControlService.GetPrinterGroupAccess(0);
                }
            }
            else
            {
                model = AccessControlService.GetPrinterAccess(int.Parse(printerId), false);
            }
            // Names are compared with ==, so the match is ordinal and case-sensitive, and only the
            // first matching entry is returned when duplicates exist.
            return model.AppAccessControlModels.FirstOrDefault(m => m.AppName == appName);
        }

        /// <summary>
        /// Uses the same id rules and matches the entry on DocName.
        /// </summary>
        public DocAccessControlModel GetDocAccessControlModel(string printerId, string docName)
        {
            // The group or printer model is chosen by the same "g." rule before the document list
            // is searched.
            PrinterAccessControlModel model;
            if (printerId.StartsWith("g."))
            {
                if (printerId != "g.")
                {
                    var groupid = int.Parse(printerId.Replace("g.", ""));
                    model = AccessControlService.GetPrinterGroupAccess(groupid);
                }
                else
                {
                    model = AccessControlService.GetPrinterGroupAccess(0);
                }
            }
            else
            {
                model = AccessControlService.GetPrinterAccess(int.Parse(printerId), false);
            }
            // If no entry matches the document name, the result is null rather than an exception.
            return model.DocAccessControlModels.FirstOrDefault(m => m.DocName == docName);
        }

        /// <summary>
        /// Uses the same id rules and matches the entry on HostName.
        /// </summary>
        public HostAccessControlModel GetHostAccessControlModel(string printerId, string hostName)
        {
            // The group or printer model is chosen by the same "g." rule before the host list is
            // searched.
            PrinterAccessControlModel model;
            if (printerId.StartsWith("g."))
            {
                if (printerId != "g.")
                {
                    var groupid = int.Parse(printerId.Replace("g.", ""));
                    model = AccessControlService.GetPrinterGroupAccess(groupid);
                }
                else
                {
                    model = AccessControlService.GetPrinterGroupAccess(0);
                }
            }
            else
            {
                model = AccessControlService.GetPrinterAccess(int.Parse(printerId), false);
            }
            // Host names must match exactly, including case, for an entry to be found.
            return model.HostAccessControlModels.FirstOrDefault(m => m.HostName == hostName);
        }

        #region IDisposable Members

        /// <summary>
        /// SchedulerEditor is not disposed here, while SystemSetting and AccessControlService are.
        /// </summary>
        public new void Dispose()
        {
            // The base class is disposed first, and each import is null-checked so that an
            // instance whose composition never finished can still be disposed.
            base.Dispose();

            if (SystemSetting != null)
            {
                SystemSetting.Dispose();
            }

            if (AccessControlService != null)
            {
                AccessControlService.Dispose();
            }
        }

        #endregion


        //时间控制 --start
        public bool NotifyPrinterTime(string printerId)
        {
            // This call takes the printer id as a string, while the interval and refresh calls
            // below take an int pid.
            return AccessControlService.NotifyPrinterTime(printerId);
        }

        public void AddJobLogScheduler(SchedulerObject obj, List<string> addTimeList)
        {
            // The time list is forwarded without validation or de-duplication; the scheduler
            // decides what each entry means.
            SchedulerEditor.AddJobLogScheduler(obj, addTimeList); 
        }

        public void AddRestrictionScheduler(SchedulerObject obj, List<string> addTimeList)
        {
            SchedulerEditor.AddRestrictionScheduler(obj, addTimeList);
        }

        public void UpdataJobLogScheduler(SchedulerObject obj, bool isAlive, List<string> timeList)
        {
            // isAlive and the new time list are passed together in one call.
            SchedulerEditor.UpdataJobLogScheduler(obj, isAlive, timeList);
        }

        public List<string> GetJobLogScheduler(string actionType, string PrinterID)
        {
            // Lookups are keyed by action type plus printer id, and the same pair is used by
            // DeleteSchedulerByActionType.
            return SchedulerEditor.GetJobLogScheduler(actionType, PrinterID);
        }

        public List<string> GetRestrictionScheduler(string actionType, string PrinterID)
        {
            return SchedulerEditor.GetRestrictionScheduler(actionType, PrinterID);
        }

        public void DeleteJobLogScheduler(List<string> deleteTimeList, string PrinterID)
        {
            // Only the listed times are removed for the printer; DeleteSchedulerByActionType below
            // removes entries by action type instead.
            SchedulerEditor.DeleteJobLogScheduler(deleteTimeList, PrinterID);
        }

        public void DeleteRestrictionScheduler(List<string> deleteTimeList, string PrinterID)
        {
            SchedulerEditor.DeleteRestrictionScheduler(deleteTimeList, PrinterID);
        }

        public Dictionary<string, int> GetLogReasonableInterval(int pid)
        {
            // The returned map of interval values comes straight from AccessControlService and is
            // not copied or checked here.
            return AccessControlService.GetLogReasonableInterval(pid);
        }

        public Dictionary<string, int> GetRestrictionReasonableInterval(string actionType, int pid)
        {
            // The restriction intervals are keyed by action type as well as printer id, unlike the
            // log intervals above.
            return AccessControlService.GetRestrictionReasonableInterval(actionType, pid);
        }


        public bool RefreshRestrictionNow(int pid)
        {
            // The boolean result of the backend refresh is returned unchanged.
            return AccessControlService.RefreshRestrictionNow(pid);
        }

        public void DeleteSchedulerByActionType(string actionType, string printerID)
        {
            // The scheduled entries for this action type on the printer are deleted through
            // SchedulerEditor.
            SchedulerEditor.DeleteSchedulerByActionType(actionType, printerID);
        }
        public string GetUserCost(string userid)
        {
            // The user id is passed through as given, and the backend's cost string is returned
            // unchanged.
            return AccessControlService.GetUserCost(userid);
        }

        //时间控制 --end
        #region Debug KK
        public string GetDebugAcessControlMessage(Dictionary<string, string> message)
        {
            // The message dictionary is forwarded whole, and the backend's formatted string is
            // returned.
            return AccessControlService.GetDebugAcessControlMessage(message);
        }
        #endregion
    }
}
