/*
 * Defines a scheduled job that rediscovers printers whose MAC addresses are already stored and
 * logs which of them now answer at a different IP. GetBroadcasts gathers the discovery targets.
 * SynchronizePrinters runs a discovery over them, matches the results to stored printers by MAC,
 * rediscovers each matched address and writes the IP changes to the schedule log. GetSchedulerObj
 * turns the model into a daily or custom-hour schedule.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class AddPrinterSynchSchedulerAction : SchedulerAction
    {
        #region private member variable

        private readonly CollectionIntervalModel _model;
        #endregion

        public AddPrinterSynchSchedulerAction(CollectionIntervalModel m)
        {
            _model = m;
            dic = new Dictionary<string, string>();
            SetActionInfo(dic);
            SetActionType("PrinterSynchScheduler");
        }

        #region private method
        private static void SynchronizePrinters()
        {
            var ips = GetBroadcasts();

            IPrinterComponent pc = PrinterFactory.GetInstance().GetComponent();
            var disPrinters = pc.Discovery(ips);
            string log = string.Empty;
            if (disPrinters != null)
            {
                var changedPrinters = new List<string>();
                // Stored MACs are read once, before the loop. A discovered printer counts only if
                // its MAC is among them and its Port text parses as an IP address.
                var dbMacs = pc.GetAllPrinters().GetPrinters().Select(dbPrinter => dbPrinter.GetProperty("Mac").ToString()).ToList();
                foreach (var disPrinter in disPrinters)
                {
                    IPAddress temp;
                    if (dbMacs.Contains(disPrinter.MacAddress) && IPAddress.TryParse(disPrinter.Port, out temp))
                    {
                        // Every matched address is queued for rediscovery, whether or not it
                        // differs from the stored IP. Only a differing IP adds a log entry of the
                        // form ModelClass(oldIP to: newIP).
                        changedPrinters.Add(disPrinter.Port);
                        var printers = pc.GetAllPrinters().GetPrinters();
                        var pp = printers.Find(p => p.GetBasicProperty("Mac") == disPrinter.MacAddress);
                        if (pp != null)
                        {
                            if (pp.GetBasicProperty("IP") != temp.ToString())
                            {
                                log += pp.GetProperty("ModelClass") + "(" + pp.GetBasicProperty("IP") + " to: " + temp + ") ";
                            }
                        }
                    }
                }
                foreach (var ip in changedPrinters)
                {
                    // Each queued address gets its own Discovery call, made after the scan over
                    // the first results has finished.
                    pc.Discovery(ip);
                }
            }
   
            // A run with no IP changes, or with no discovery result at all, is logged as
            // (Nomodify) with status Done.
            if (log == string.Empty)
            {
                ScheduleLog.Log(DateTime.Now, "AddPrinterSynchSchedulerAction(Nomodify)", ExecuteResult.Done, "");
            }
            else
            {
                ScheduleLog.Log(DateTime.Now, "AddPrinterSynchSchedulerAction", ExecuteResult.Done, log);
            }
        }

        private static List<string> GetBroadcasts()
        {
            var addList = new List<string>();
            IUserComponent uc = UserFactory.GetInstance().GetComponent();
            var users = uc.GetUser(UserType.IT);
            users.AddRange(uc.GetUser(UserType.Administrator));
            foreach (var user in users)
            {
                string userAddresses = user.GetUserSetting("DiscoveryList");
                if (!string.IsNullOrEmpty(userAddresses))
                {
                    var ipList = userAddresses.Split(',').ToList();
                    foreach (string ip in ipList)
                    {
                        if (!string.IsNullOrEmpty(ip) && !addList.Contains(ip)) addList.Add(ip);
                    }
                }
            }
            if (!addList.Contains("255.255.255.255")) addList.Add("255.255.255.255");
            return addList;
        }

        #endregion

        #region public method
        public override void DoExecute(SchedulerAction act)
        {
            SynchronizePrinters();           
        }

        public override SchedulerObject GetSchedulerObj()
        {
            SchedulerObject so = new SchedulerObject
            {
                ExecuteData = "0"
            };
            // With no hour interval, the absolute time is parsed as a TimeSpan, so "02:30" gives
            // hour "2", minute "30" and a daily repeat. An unparsable time leaves ts at zero,
            // which gives 0:00.
            if (string.IsNullOrEmpty(_model.TimePrinterSynchHour))
            {
                TimeSpan ts;
                TimeSpan.TryParse(_model.AbsoultTimePrinterSynch, out ts);
                so.ExecuteHour = ts.Hours.ToString(CultureInfo.InvariantCulture);
                so.ExecuteMinite = ts.Minutes.ToString(CultureInfo.InvariantCulture);
                so.Repeat = RepeatUnit.Day.ToString();
            }
            else
            {
                // With an hour interval, the minute is fixed at "0" and the repeat is Custom.
                so.ExecuteHour = _model.TimePrinterSynchHour;
                so.ExecuteMinite = "0";
                so.Repeat = RepeatUnit.Custom.ToString();
            }
            so.IsAlive = bool.Parse(_model.IsAlivePrinterSynch);
            so.ActionType = "PrinterSynchScheduler";
            return so;
        }
        #endregion

    }
}
