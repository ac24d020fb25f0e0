/*
 * Defines a daily scheduled job that rediscovers known printers and records IP address changes.
 * The constructor stores the interval model and registers the run time along with the action type
 * AbsolutePrinterSynchScheduler, and GetSchedulerObj turns the same model into a daily schedule.
 * On each run, discovery targets are gathered from operator settings plus the limited broadcast
 * address. Discovered printers are then matched to stored ones by MAC, and changed addresses are
 * collected into a log message. Each matched printer is then discovered again by its address to
 * refresh its stored data.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class AddAbsolutePrinterSynchSchedulerAction : SchedulerAction
    {
        private CollectionIntervalModel model;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="m"></param>
        public AddAbsolutePrinterSynchSchedulerAction(CollectionIntervalModel m)
        {
            model = m;

            // The time value comes from the model's absolute printer-sync time and becomes the
            // action's info.
            dic = new Dictionary<string, string>
            {
                { "time", model.AbsoultTimePrinterSynch},
            };
            SetActionInfo(dic);
            SetActionType("AbsolutePrinterSynchScheduler");
        }

        /// <summary>
        /// 実行処理
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(SchedulerAction act)
        {
            SynchronizePrinters();
        }

        /// <summary>
        /// printer Synchronize
        /// </summary>
        private void SynchronizePrinters()
        {
            List<string> destinationIPAddreses = GetBroadcasts();
            IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
            List<PrinterInfo> discoveredPrinters = printerComponent.Discovery(destinationIPAddreses);

            string ipModifyMessage = string.Empty;

            if (discoveredPrinters != null)
            {
                List<string> onlinedPrinters = new List<string>();
                List<string> macs = printerComponent.GetAllPrinters().GetPrinters().Select(dbPrinter => dbPrinter.GetProperty("Mac").ToString()).ToList();

                foreach (PrinterInfo disPrinter in discoveredPrinters)
                {
                    IPAddress addr;
                    // A discovered printer counts only if its MAC is already stored and its Port
                    // text parses as an IP address.
                    if (macs.Contains(disPrinter.MacAddress) && IPAddress.TryParse(disPrinter.Port, out addr))
                    {
                        onlinedPrinters.Add(disPrinter.Port);

                        var printers = printerComponent.GetAllPrinters().GetPrinters();
                        // The stored printer list is fetched again for each match and searched by
                        // MAC.
                        IPrinter printer = printers.Find(p => p.GetBasicProperty("Mac") == disPrinter.MacAddress);
                        if (printer != null && printer.GetBasicProperty("IP") != addr.ToString())
                        {
                            ipModifyMessage += printer.GetProperty("ModelClass") + "(" + printer.GetBasicProperty("IP") + " to: " + addr + ") ";
                        }
                    }
                }

                foreach (String ipAddr in onlinedPrinters)
                {
                    // Discovery of this single address updates the stored printer information.
                    printerComponent.Discovery(ipAddr); //update printer information
                }
            }

            if (ipModifyMessage != string.Empty)
            {
                ScheduleLog.Log(DateTime.Now, "AddAbsolutePrinterSynchSchedulerAction", ExecuteResult.Done, ipModifyMessage);
                return;
            }

            // With no IP change, the entry uses a separate schedule type ending in (Nomodify) and
            // an empty message.
            ScheduleLog.Log(DateTime.Now, "AddAbsolutePrinterSynchSchedulerAction(Nomodify)", ExecuteResult.Done, "");
        }

        /// <summary>
        /// get Broadcasts
        /// </summary>
        /// <returns></returns>
        private List<String> GetBroadcasts()
        {
            List<String> addresses = new List<String>();

            IUserComponent userComponent = UserFactory.GetInstance().GetComponent();
            List<IUser> administrators = userComponent.GetUser(UserType.FactoryOperator);
            administrators.AddRange(userComponent.GetUser(UserType.ServiceOperator));
            foreach (IUser user in administrators)
            {
                string discoveryList = user.GetUserSetting("DiscoveryList");
                if (!string.IsNullOrEmpty(discoveryList))
                {
                    List<String> discoveryIpList = discoveryList.Split(',').ToList();
                    foreach (String ip in discoveryIpList)
                    {
                        if (!string.IsNullOrEmpty(ip) && !addresses.Contains(ip))
                        {
                            addresses.Add(ip);
                        }
                    }
                }
            }

            // The limited broadcast address is always added once, so discovery has a target even
            // when no operator has settings.
            if (!addresses.Contains("255.255.255.255"))
            {
                addresses.Add("255.255.255.255");
            }

            return addresses;
        }

        /// <summary>
        /// get SchedulerObj
        /// </summary>
        /// <returns></returns>
        public override SchedulerObject GetSchedulerObj()
        {
            // Runs daily at the model's printer-sync hour and minute; bool.Parse on
            // IsAlivePrinterSynch throws FormatException for anything but true or false text.
            return new SchedulerObject
            {
                ExecuteData = "0",
                ExecuteHour = model.TimePrinterSynchHour,
                ExecuteMinite = model.TimePrinterSynchMinute,
                IsAlive = bool.Parse(model.IsAlivePrinterSynch),
                Repeat = RepeatUnit.Day.ToString(),
                ActionType = "AbsolutePrinterSynchScheduler"
            };
        }
    }
}
