/*
 * Abstract base for scheduled actions. The session constructor reads the user and language from
 * the session and copies the schedule object's settings into a string dictionary. Subclasses
 * implement DoExecute and read that dictionary plus the list-valued Condtions. Execute runs
 * DoExecute through a delegate, then for some action types writes one schedule-log entry per
 * affected printer; errors go to a text log and the schedule log. Helper methods turn a
 * sample-range setting and a configured cut-off day into begin/end date strings.
 */
using System;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Action;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Models;

using Ralmevex.Valronia.Biz.Printer;
using System.Collections.Generic;
using System.ServiceModel.Dispatcher;
using System.Linq;
using System.Net.NetworkInformation;

using System.IO;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.ComApi;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data;

namespace Ralmevex.Valronia.Biz.Service.Action {
    /// <summary>
    /// ScheduleのAction主幹
    /// </summary>
    [DataContract]
    public abstract class SchedulerAction : IExecuteInfo, IExecute
    {
        #region Attribute
        /// <summary>
        /// Holds whatever DoExecute passes to SetResult; GetResult and GetData read it back.
        /// </summary>
        public object result;
        /// <summary>
        /// Not a data member, so it is absent after deserialization; Execute recreates it when it
        /// is null.
        /// </summary>
        public SchedulerActionHandler actionHandler;
        public ActionObserver observer;
        public GaiaException exception;
        public SchedulerObject obj = null;
        /// <summary>
        /// actionType, dic and Condtions are the only members marked for data-contract
        /// serialization.
        /// </summary>
        [DataMember]
        public string actionType;
        [DataMember]
        public Dictionary<string, string> dic;
        /// <summary>
        /// The first entries under "searchKey", "collectFlag" and "reportID" are read by
        /// GetScheduleComment and GetScheduleType, so those keys must exist for the action types
        /// that use them.
        /// </summary>
        [DataMember]
        public Dictionary<string, List<string>> Condtions;

        #endregion
        #region Init

        public abstract void DoExecute(SchedulerAction act);

        /// <summary>
        /// Only wires the handler; dic, Condtions and obj stay null until they are set.
        /// </summary>
        public SchedulerAction()
        {
            actionHandler = new SchedulerActionHandler(DoExecute);
        }

        #endregion
        #region Init

        /// <summary>
        /// スケジュールを起動すると同時にスケジュールのActionを初期化
        /// </summary>
        /// <param name="sessionId"></param>
        public SchedulerAction(SchedulerObject obj, string sessionId)
        {
            SessionFactory sessionFactory = SessionFactory.GetInstance();
            ISessionComponent sessionComponent = sessionFactory.GetComponent();
            // The session must exist and hold an IUser under "User"; the cast throws otherwise.
            ISession session = sessionComponent.GetSession(sessionId);
            IUser user = (IUser)session.GetProperty("User");
            string sessionLanguage = (string)session.GetProperty("Language");

            #region Prepare Parameter

            this.actionHandler = new SchedulerActionHandler(this.DoExecute);
            this.obj = obj;

            // Subclasses read these keys later; for example, JobLogAggSchedulerAction reads
            // "protocol", "mail" and "comment".
            this.dic = new Dictionary<string, string>()
            {
                {"protocol", obj.Protocol},
                {"TimeDefineType", obj.TimeDefineType},
                {"repeat", obj.Repeat},
                {"mail", obj.MailAddress},
                {"comment", obj.Comment},
                {"infoRange", obj.InfoRange},
                {"infoRangeUnit", obj.InfoRangeUnit},
                {"repeatTimes", obj.RepeatTimes},
                {"user", user.GetUserID().ToString()},
                {"language", sessionLanguage}
            };

            SetActionInfo(dic);
            // The action type is later used as the mail template key in
            // JobLogAggSchedulerAction.SendMail.
            SetActionType(obj.ActionType);

            #endregion
        }
        /// <summary>
        /// Static, so one lock serializes ScheduleLog.txt appends across all instances and threads.
        /// </summary>
        private static volatile object fileLock = new object();

        #endregion

        #region Method

        public void SetResult(object res)
        {
            this.result = res;
        }

        /// <summary>
        /// get result of action
        /// </summary>
        /// <typeparam name="T">type of result</typeparam>
        /// <returns></returns>
        public T GetResult<T>()
        {
            // A direct cast: a stored result of another type throws InvalidCastException.
            return (T)this.result;
        }


        public void Initialize()
        {
        }

        public void Release()
        {
        }

        public object GetData()
        {
            return this.result;
        }

        /// <summary>
        /// Action実行
        /// </summary>
        /// <param name="actionEvent"></param>
        /// <param name="executeTime"></param>
        public void Execute(AbstractActionEvent actionEvent, DateTime executeTime)
        {
            // The runtime subclass name serves as the schedule id written to the schedule log.
            string scheduleID = this.GetType().Name;
            string scheduleType = string.Empty;

            try
            {
                // An instance created by deserialization may not have run a constructor, leaving
                // the handler null.
                if (this.actionHandler == null)
                {
                    this.actionHandler = new SchedulerActionHandler(this.DoExecute);
                }

                this.actionHandler.Invoke(this);

                // The substring test selects the per-printer logging. Example: a type named
                // AddPrinterStatusSchedulerAction gets "(getinfo)" appended, and that exact name
                // matches the all-printers case in GetScheduleComment.
                if (scheduleID.Contains("DeviceInfoSchedulerAction") || scheduleID.Contains("PrinterStatusSchedulerAction") || scheduleID.Contains("AddSchedulerAction"))
                {
                    scheduleID += GetScheduleType(scheduleID);
                    GetScheduleComment(scheduleID);
                }
            }
            catch (Exception ex)
            {
                // Failures are written to the schedule log for every schedule, AD refresh
                // schedules included.
                logger("ScheduleLog=========>", ex.Message);
                ScheduleLog.Log(executeTime, scheduleID, ExecuteResult.Error, "");
            }
        }

        /// <summary>
        /// Appends one line of the form "time:milliseconds,funcName,message" to ScheduleLog.txt,
        /// placed under the folder built from the Gaia.AbsPath and SystemMonitor.Log.Path system
        /// values.
        /// </summary>
        public static void logger(string strFuncName, string message)
        {
            FileStream fs = null;
            lock (fileLock)
            {
                try
                {
                    SystemMonitorFactory sysF = SystemMonitorFactory.GetInstance();
                    ISystemMonitorComponent sysCom = sysF.GetSystemMonitorComponent();
                    ISystemEditor sysEditor = sysCom.GetSystemEditor();
                    string absolutePath = sysEditor.GetValue("Gaia.AbsPath").GetSystemConfigValue();
                    string driverFilePath = sysEditor.GetValue("SystemMonitor.Log.Path").GetSystemConfigValue();
                    string myDriverPath = Path.Combine(absolutePath, driverFilePath);

                    string strFileName = myDriverPath + @"\ScheduleLog.txt";
                    // OpenOrCreate followed by a seek to the end makes each write an append.
                    fs = new FileStream(strFileName, FileMode.OpenOrCreate);
                    using (StreamWriter streamWriter = new StreamWriter(fs))
                    {
                        // Once the writer owns the stream, fs is cleared so the catch and finally
                        // blocks do not dispose it a second time.
                        fs = null;
                        streamWriter.BaseStream.Seek(0, SeekOrigin.End);
                        streamWriter.Write("{0}:{1},{2},{3}\r\n", DateTime.Now, DateTime.Now.Millisecond, strFuncName, message);
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                }
                catch (Exception ex)
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Writes one schedule-log entry per affected printer. A printer whose connect status
        /// contains "CantConnection" is logged as an error with a trailing ":"; any other printer
        /// is logged as a success.
        /// </summary>
        private void GetScheduleComment(string stype)
        {
            string result = string.Empty;
            IPrinterComponent prinComp = PrinterFactory.GetInstance().GetComponent();
            List<IPrinter> printerL = new List<IPrinter>();
            switch (stype)
            {
                case "AddDeviceInfoSchedulerAction":
                case "AddAbsoluteDeviceInfoSchedulerAction":
                case "AddPrinterStatusSchedulerAction(getinfo)":
                case "AddAbsolutePrinterStatusSchedulerAction(getinfo)":
                    printerL = prinComp.GetAllPrinters().GetPrinters();
                    foreach (IPrinter p in printerL)
                    {
                        // result is rebuilt on each iteration, so every printer gets its own
                        // entry.
                        result = "Allprinters(" + p.GetBasicProperty("IP") + "(" + p.GetProperty("ModelClass") + ")) ";
                        if (!p.GetConnectStatus().Contains("CantConnection"))
                            ScheduleLog.Log(DateTime.Now, stype, ExecuteResult.Success, result);
                        else
                            ScheduleLog.Log(DateTime.Now, stype, ExecuteResult.Error, result + ":");
                    }
                    break;

                default:

                    string searchKey = this.Condtions["searchKey"][0];
                    if (searchKey.Contains("P"))
                    {
                        // The printer id is the text after the last underscore; for example,
                        // "P_12" selects printer 12.
                        IPrinter iPrinter = prinComp.GetPrinter(int.Parse(searchKey.Substring(searchKey.LastIndexOf("_") + 1)));
                        result = iPrinter.GetBasicProperty("IP") + "(" + iPrinter.GetProperty("ModelClass") + ")";
                        if (!iPrinter.GetConnectStatus().Contains("CantConnection"))
                            ScheduleLog.Log(DateTime.Now, stype, ExecuteResult.Success, result);
                        else
                            ScheduleLog.Log(DateTime.Now, stype, ExecuteResult.Error, result + ":");
                    }
                    else
                    {
                        string groupName = string.Empty;
                        // A key containing none of "P", "G" or "SQL_ALL_VALUE" leaves printerL
                        // empty, so nothing is logged.
                        if (searchKey.Contains("G") || searchKey.Contains("SQL_ALL_VALUE"))
                        {
                            if (searchKey.Contains("G"))
                            {
                                IPrinterGroup printerGroup = prinComp.GetPrinterGroup(int.Parse(searchKey.Substring(searchKey.LastIndexOf("_") + 1)));
                                groupName = printerGroup.GetGroupName();
                                printerL = printerGroup.GetPrinters();
                            }
                            else
                            {
                                groupName = "ALLPrinters";
                                printerL = prinComp.GetAllPrinters().GetPrinters();
                            }
                        }

                        foreach (IPrinter p in printerL)
                        {
                            result = groupName + "(" + p.GetBasicProperty("IP") + "(" + p.GetProperty("ModelClass") + ")) ";
                            if (!p.GetConnectStatus().Contains("CantConnection"))
                                ScheduleLog.Log(DateTime.Now, stype, ExecuteResult.Success, result);
                            else
                                ScheduleLog.Log(DateTime.Now, stype, ExecuteResult.Error, result + ":");
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the suffix that GetScheduleComment matches on; types with no case return an empty
        /// string.
        /// </summary>
        private string GetScheduleType(string stype)
        {
            string result = string.Empty;
            switch (stype)
            {
                case "AddSchedulerAction":
                    // The suffix is built only when collectFlag is exactly "True". The later
                    // checks overwrite the earlier ones, so a reportID containing both "Supply"
                    // and "StatusLog" yields "(StatusLog)(getinfo)".
                    if (this.Condtions["collectFlag"][0] == "True")
                    {
                        string objectID = this.Condtions["reportID"][0];
                        if (objectID.Contains("PrinterInfo"))
                            result = "(PrinterInfo)";
                        if (objectID.Contains("Supply"))
                            result = "(Supply)";
                        if (objectID.Contains("Page") || objectID.Contains("A4LetterTotal") || objectID.Contains("MFPFaxReceiveCount"))
                            result = "(PageCount)";
                        if (objectID.Contains("StatusLog"))
                            result = "(StatusLog)";
                        result += "(getinfo)";
                    }
                    break;

                case "AddPrinterStatusSchedulerAction":
                case "AddAbsolutePrinterStatusSchedulerAction":
                    result = "(getinfo)";
                    break;
            }
            return result;
        }

        #endregion

        #region Action Info

        /// <summary>
        /// get the Observer of this action
        /// </summary>
        /// <returns></returns>
        public ActionObserver GetObserver()
        {
            // Loops ten times and sleeps 100 ms on each pass while the observer has no exception,
            // so it waits about one second at most; once an exception appears, the remaining
            // passes do not sleep.
            for (int i = 0; i < 10; i++)
            {
                if (this.observer.Exception == null)
                {
                    Thread.Sleep(100);
                }
            }
            return this.observer;
        }

        /// <summary>
        /// 自分のActionType
        /// </summary>
        /// <param name="actType"></param>
        public string GetActionType()
        {
            return actionType;
        }

        /// <summary>
        /// 自分のActionType
        /// </summary>
        /// <param name="actType"></param>
        public void SetActionType(string actType)
        {
            actionType = actType;
        }

        /// <summary>
        /// Actionに関する情報を取得
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="actionInfo"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetActionInfo()
        {
            return this.dic;
        }

        public Dictionary<string, List<string>> GetActionInfoL()
        {
            return this.Condtions;
        }

        /// <summary>
        /// Actionに関する情報を設定する
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="actionInfo"></param>
        public void SetActionInfo(Dictionary<string, string> actionInfo)
        {
            this.dic = actionInfo;
        }

        /// <summary>
        /// Actionに関する情報を設定する
        /// </summary>
        /// <param name="actionType"></param>
        /// <param name="actionInfo"></param>
        public void SetActionInfoL(Dictionary<string, List<string>> actionInfo)
        {
            this.Condtions = actionInfo;
        }

        /// <summary>
        /// Merge other dictionary to action info
        /// </summary>
        /// <param name="actionInfo"></param>
        public void MargeDictionary(Dictionary<string, string> actionInfo)
        {
            // Keys already present keep their values; only new keys from actionInfo are added.
            foreach (KeyValuePair<string, string> kvp in actionInfo)
            {
                if (!this.dic.ContainsKey(kvp.Key))
                {
                    this.dic.Add(kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Get value from dictionary by key
        /// </summary>
        /// <returns></returns>
        public string GetDictionaryValueByKey(Dictionary<string, string> dictionary, string key)
        {
            // Returns an empty string when the dictionary is null or the key is missing.
            string result = string.Empty;

            if (dictionary != null && dictionary.ContainsKey(key))
            {
                result = dictionary[key];
            }

            return result;
        }

        /// <summary>
        /// get schedulerobject
        /// </summary>
        public virtual SchedulerObject GetSchedulerObj()
        {
            return this.obj;
        }

        /// <summary>
        /// get the start and end time for analyzing infomation
        /// </summary>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public List<string> DateRange(string beginDate, string endDate, string type, string lenth, string unit)
        {
            // With type "DataRangeSampleSetting", begin and end are computed from lenth and unit
            // relative to now. Any other type uses the given strings.
            DateTime dtn = DateTime.Now;
            int infoRange = 0;
            if (type == "DataRangeSampleSetting")
            {
                if (!string.IsNullOrEmpty(lenth))
                {
                    // A value that fails to parse leaves infoRange at 0.
                    int.TryParse(lenth, out infoRange);
                }

                if (unit.ToLowerInvariant().Equals("day"))
                {
                    // Example: lenth "3" gives a begin of midnight two days ago and an end of
                    // midnight tomorrow.
                    beginDate = dtn.Date.AddDays(-1 * (infoRange - 1)).ToString();
                    endDate = dtn.Date.AddDays(1).ToString();
                }

                if (unit.ToLowerInvariant().Equals("week"))
                {
                    // DayOfWeek counts Sunday as 0. Example: on a Wednesday (3) with lenth 2,
                    // begin is the Sunday of the previous week and end is this week's Saturday.
                    beginDate = dtn.Date.AddDays(-Convert.ToInt32(dtn.DayOfWeek) - (infoRange - 1) * 7).ToString();
                    endDate = dtn.Date.AddDays(6 - Convert.ToInt32(dtn.DayOfWeek)).ToString();
                }
                if (unit.ToLowerInvariant().Equals("month"))
                {
                    int.TryParse(lenth, out infoRange);
                    DateTime monthLast = dtn.AddMonths(-infoRange);
                    // Example: with cut-off day 20 and lenth 1, begin is the 21st of last month
                    // and end is the 20th of this month.
                    beginDate = CalculateCutOffDate(monthLast.Year, monthLast.Month).AddDays(1).ToString();
                    endDate = CalculateCutOffDate(dtn.Year, dtn.Month).ToString();
                }
            }

            List<string> reList = new List<string>();
            // Under the sample setting with infoRange 0, the strings come back unformatted,
            // exactly as computed or passed in.
            if (type != "DataRangeSampleSetting" || (type == "DataRangeSampleSetting" && infoRange > 0))
            {
                beginDate = this.PrepareDateTime(beginDate, "begin");
                endDate = this.PrepareDateTime(endDate, "end");
            }

            reList.Add(beginDate);
            reList.Add(endDate);
            return reList;
        }

        /// <summary>
        /// A missing begin becomes DateTime.MinValue and a missing end becomes now. The result is
        /// formatted as year-month-day hours:minutes:seconds.
        /// </summary>
        private string PrepareDateTime(string date, string type)
        {
            DateTime datetime = DateTime.Now;

            if (type.Equals("begin", StringComparison.CurrentCultureIgnoreCase))
            {
                datetime = DateTime.MinValue;
            }

            if (!string.IsNullOrEmpty(date))
            {
                // A failed TryParse sets datetime to DateTime.MinValue, for begin and end alike.
                DateTime.TryParse(date, out datetime);
            }

            // An end exactly at midnight is moved to 23:59:59 of that day, so the whole day is
            // included; a begin is left at midnight.
            if (datetime.Hour == 0 && datetime.Minute == 0 && datetime.Second == 0)
            {
                if (type.Equals("end", StringComparison.CurrentCultureIgnoreCase))
                {
                    TimeSpan span = new TimeSpan(23, 59, 59);
                    datetime = datetime.Add(span);
                }
            }

            return datetime.ToString("yyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Month lengths indexed by month - 1, so month must be 1 to 12.
        /// </summary>
        private static int[] leapYear = new int[] { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        private static int[] averageYear = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        private DateTime CalculateCutOffDate(int year, int month)
        {
            // Falls back to 31 when CutOffDay is not set; a non-numeric setting makes int.Parse
            // throw.
            int cutOffDay = int.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting("CutOffDay") ?? "31");
            int dateTime = cutOffDay;
            // Gregorian leap rule: the cut-off is clamped to the month's length; for example,
            // cut-off 31 in February gives 29 in a leap year and 28 otherwise.
            if ((year % 4 == 0 && year % 100 != 0) || year % 400 == 0)
            {
                if (cutOffDay > leapYear[month - 1])
                {
                    dateTime = leapYear[month - 1];
                }
            }
            else
            {
                if (cutOffDay > averageYear[month - 1])
                {
                    dateTime = averageYear[month - 1];
                }
            }

            return new DateTime(year, month, dateTime, 0, 0, 0);
        }

        #endregion
    }
}
