/*
 * Holds the scheduler settings edited in the web form and converts them to and from
 * SchedulerObject. It also fills the recipient list with users and groups and derives cut-off
 * dates from the CutOffDay system setting. GetScheduleObj builds the object to save, while
 * SetSchedulerInfo loads a stored one (or defaults when it is null) and normalises its fields for
 * display. The date helpers turn quick-button choices or typed strings into inclusive from/to
 * ranges, where a month means the period ending on the cut-off day rather than the calendar month.
 * Each read of the cut-off day creates a new SystemSetting, so results follow the setting's
 * current value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using System.Xml.Serialization;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.User;

namespace Ralmevex.Valronia.Gui.Models
{
    [Serializable]
    public class Basicinfo
    {
        /// <summary>
        ///The valid day of cutOffDay
        /// </summary>
        private static readonly int[] LeapYear = { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        /// <summary>
        ///The normal day of cutOffDay
        /// </summary>
        private static readonly int[] AverageYear = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        public string Protocol { get; set; }

        public string TimeDefineType { get; set; }

        public string ExecuteData { get; set; }

        public string ExecuteHour { get; set; }

        public string ExecuteMinite { get; set; }

        public bool Repeatable { get; set; }
        public string Repeat { get; set; }

        public string RepeatTimes { get; set; }

        public string MailAddress { get; set; }

        public string Comment { get; set; }

        public string InfoRange { get; set; }

        public string InfoRangeUnit { get; set; }

        public string ActionType { get; set; }

        public string ActionName { get; set; }

        /// <summary>
        /// SelectListItem entries are kept out of XML serialization; the list is rebuilt by
        /// GetUserList in the constructor and in SetSchedulerInfo.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IList<SelectListItem> Users { get; set; }
        public string CutOffDay { get; set; }

        public string NextDayOfCutOffDay { get; set; }

        /// <summary>
        /// ctor
        /// </summary>
        public Basicinfo()
        {
            Users = GetUserList();
            // CutOffDay here comes from GetCutOffDay, so an unset setting shows as "31", and
            // NextDayOfCutOffDay is computed at once from the current date.
            this.CutOffDay = this.GetCutOffDay().ToString(CultureInfo.InvariantCulture);
            this.NextDayCutOffDate();
        }

        /// <summary>
        /// Creata .net Scheduler object to save
        /// </summary>
        /// <returns></returns>
        public SchedulerObject GetScheduleObj()
        {
            // Repeatable is stored as its string form, and when it is false Repeat is saved as
            // None whatever the form held, which lets SetSchedulerInfo recover Repeatable from
            // Repeat.
            var scheObj = new SchedulerObject
            {
                Protocol = Protocol,
                TimeDefineType = TimeDefineType,
                ActionName = ActionName,
                ExecuteData = ExecuteData,
                ExecuteHour = ExecuteHour,
                ExecuteMinite = ExecuteMinite,
                Repeatable = Repeatable.ToString(),
                RepeatTimes = RepeatTimes,
                Repeat = Repeatable ? Repeat : RepeatUnit.None.ToString(),
                MailAddress = MailAddress,
                Comment = Comment,
                InfoRange = InfoRange,
                InfoRangeUnit = InfoRangeUnit,
                ActionType = ActionType
            };
            // The cut-off type is matched case-insensitively and overrides Repeat with CutoffDate,
            // so a cut-off schedule is saved with that unit even when Repeatable was true.
            if (this.TimeDefineType.ToLower() == "cutoffdayConfig".ToLower())
            {
                scheObj.Repeat = RepeatUnit.CutoffDate.ToString();
            }
            return scheObj;
        }
        /// <summary>
        /// Set scheduler parameter by scheduler object loaded from file
        /// </summary>
        /// <param name="obj">object load from file</param>
        /// <param name="actionName"> action name (local type)</param>
        public void SetSchedulerInfo(SchedulerObject obj, string actionName)
        {
            // A missing stored object gives the form defaults; ActionName, Users and the info
            // range fields are then left unchanged.
            if (obj == null)
            {
                this.GetScheduleDefult();
                return;
            }
            var systemSetting = new SystemSetting();
            Protocol = obj.Protocol;
            TimeDefineType = obj.TimeDefineType;
            // For a cut-off schedule the explicit date and time fields are cleared and Repeatable
            // is off, as the run time is then tied to the cut-off day.
            if (TimeDefineType == "cutoffdayConfig")
            {
                ExecuteData = string.Empty;
                ExecuteHour = string.Empty;
                ExecuteMinite = string.Empty;
                Repeatable = false;
            }
            else
            {
                ExecuteData = obj.ExecuteData;
                ExecuteHour = obj.ExecuteHour;
                ExecuteMinite = obj.ExecuteMinite;
                // Reverses GetScheduleObj: a saved Repeat of None means the schedule was not
                // repeatable.
                Repeatable = obj.Repeat != RepeatUnit.None.ToString();
            }
            // Null fields get fallbacks here and empty ones get the checks below; for example a
            // null MailAddress becomes "admin" but an empty one becomes "1".
            RepeatTimes = obj.RepeatTimes ?? "1";
            Repeat = obj.Repeat ?? "Month";
            MailAddress = obj.MailAddress ?? "admin";
            Comment = obj.Comment;
            InfoRange = obj.InfoRange;
            InfoRangeUnit = obj.InfoRangeUnit;
            ActionType = obj.ActionType;
            ActionName = actionName;
            // Unlike the constructor, an unset setting leaves CutOffDay empty instead of "31".
            CutOffDay = systemSetting.GetSystemSetting("CutOffDay") == null ? "" : systemSetting.GetSystemSetting("CutOffDay").ToString();
            Users = GetUserList();//fiil user list
            if (string.IsNullOrEmpty(MailAddress))
            {
                MailAddress = "1";
            }
            if (string.IsNullOrEmpty(RepeatTimes))
            {
                RepeatTimes = "1";
            }
            // CutoffDate and None are written by GetScheduleObj in place of a repeat unit, so for
            // display they fall back to Month; Repeatable and TimeDefineType already carry their
            // meaning.
            if (string.IsNullOrEmpty(Repeat) || Repeat == "CutoffDate" || Repeat == "None")
            {
                Repeat = "Month";
            }
            //init NextDayOfCutOffDay
            NextDayCutOffDate();
        }
        /// <summary>
        /// Set parameter default
        /// </summary>
        private void GetScheduleDefult()
        {
            // Defaults select mail to recipient value "1" on the cut-off schedule, with no
            // explicit run time and Repeat preset to Month.
            var systemSetting = new SystemSetting();
            Protocol = "mail";
            MailAddress = "1";
            Comment = string.Empty;
            TimeDefineType = "cutoffdayConfig";
            ExecuteData = string.Empty;
            ExecuteHour = string.Empty;
            ExecuteMinite = string.Empty;
            Repeatable = false;
            RepeatTimes = "1";
            Repeat = "Month";
            CutOffDay = systemSetting.GetSystemSetting("CutOffDay") == null ? "" : systemSetting.GetSystemSetting("CutOffDay").ToString();
        }
        /// <summary>
        /// Get all user 
        /// </summary>
        /// <returns>user list</returns>
        private static IList<SelectListItem> GetUserList()
        {
            IUserService userService = new UserService();
            // Accounts of the SysEvatic type and two fixed account names are left out of the list.
            List<IUser> users = userService.GetAllUser().FindAll(p => p.GetUserType() != Biz.Common.User.UserType.SysEvatic && p.GetUserName() != "spsvevaticadmin" //filter system user
                                                   && p.GetUserName() != "spsvmpsadmin");
            List<IUserGroup> userGroups = userService.GetAllUserGroup();
            List<SelectListItem> userList = users.Select(user => new SelectListItem { Text = user.GetUserName(), Value = user.GetUserID().ToString(CultureInfo.InvariantCulture) }).ToList();
            // Groups follow the users, and their values get a "g." prefix, which keeps a group ID
            // apart from a user ID with the same number.
            userList.AddRange(userGroups.Select(userGroup => new SelectListItem { Text = userGroup.GetGroupName(), Value = "g." + userGroup.GetGroupID() }));
            return userList;
        }
        /// <summary>
        /// Calculate from and to date by quickbutton
        /// </summary>
        /// <param name="due">Date type</param>
        /// <param name="range">Count</param>
        /// <param name="fromDate">from date</param>
        /// <param name="toDate">to date</param>
        public void CalcDueDayQuick(string due, string range, out DateTime fromDate, out DateTime toDate)
        {
            int number;
            // A missing or non-numeric count is treated as 1.
            if (!int.TryParse(range, out number))
            {
                number = 1;
            }

            switch (due)
            {
                case "Day":
                case "day": //Day
                    // The range ends at the last millisecond of today and starts at midnight
                    // number-1 days earlier; with range "3" it spans the day before yesterday
                    // 00:00 through today 23:59:59.999.
                    toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59, 999);
                    fromDate = toDate.AddDays(1 - number);
                    fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0, 0);
                    break;
                case "Week":
                case "week":
                    toDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                    // DayOfWeek runs from Sunday (0) to Saturday (6), so this moves toDate to the
                    // coming Saturday; on a Wednesday it adds 3 days.
                    toDate = toDate.AddDays(6 - Convert.ToInt32(toDate.DayOfWeek));
                    // Going back 7*number-1 days lands on a Sunday; with number 2 that is Saturday
                    // minus 13 days, so the range covers this Sunday-to-Saturday week and the one
                    // before it.
                    fromDate = toDate.AddDays(1 - 7 * number);
                    fromDate = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0);
                    break;
                case "Month":
                case "month": //Month
                    // Months are cut-off periods: with cut-off day 20, today the 10th and range 1,
                    // toDate is the 20th of this month at 23:59:59.999 and fromDate is 00:00 on
                    // the 21st of last month.
                    fromDate = CalcCutOffDateAfter(DateTime.Now.AddMonths(1 - number));
                    toDate = CalcCutOffDate(DateTime.Now);
                    break;

                // Any other value, including null, gives the widest possible range.
                default: //All
                    toDate = DateTime.MaxValue;
                    fromDate = DateTime.MinValue;
                    break;
            }
        }
        /// <summary>
        /// the from and to dateTime by sampleDateTime from restfulClinet
        /// </summary>
        /// <param name="from">from date</param>
        /// <param name="to">to date</param>
        /// <param name="fromDate">start of the from date</param>
        /// <param name="toDate">end of the to date</param>
        public void CalcDueDay(string from, string to, out DateTime fromDate, out DateTime toDate)
        {
            // Each bound stays open (MinValue or MaxValue) when its string is empty or fails to
            // parse in the current culture; parsed dates keep only the date part, widened to the
            // start or end of that day.
            fromDate = DateTime.MinValue;
            toDate = DateTime.MaxValue;
            DateTime value;
            if (!string.IsNullOrEmpty(from))
            {
                if (DateTime.TryParse(from, out value))
                {
                    fromDate = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0, 0);
                }
            }

            if (string.IsNullOrEmpty(to))
            {
                return;
            }

            if (!DateTime.TryParse(to, out value))
            {
                return;
            }

            toDate = new DateTime(value.Year, value.Month, value.Day, 23, 59, 59, 999);
        }
        /// <summary>
        ///  Get cutoffDate
        /// </summary>
        /// <returns>cutoffDay</returns>

        public int GetCutOffDay()
        {
            var systemSetting = new SystemSetting();
            // An unset or non-numeric value falls back to 31.
            var strCutoffDay = Convert.ToString(systemSetting.GetSystemSetting("CutOffDay"), CultureInfo.InvariantCulture);
            var cutofftDay = 0;
            if (!int.TryParse(strCutoffDay, out cutofftDay))//convert
            {
                cutofftDay = 31;//default
            }
            // No range check is made here; the cut-off calculations clamp values above a month's
            // length.
            return cutofftDay;
        }
        /// <summary>
        /// Calculate cutoffDate by current month and cutoffDay
        /// </summary>
        /// <param name="theDate">theDate</param>
        /// <returns>cutoffday</returns>
        public DateTime CalcCutOffDate(DateTime theDate)
        {
            // The result is the end (23:59:59.999) of the cut-off day in theDate's month, clamped
            // to that month's length, or of next month's cut-off day if theDate is already past
            // it; with cut-off 31, a date in February gives February's last day.
            var cutOff = this.GetCutOffDay();
            var tempday = cutOff;
            if (tempday > DateTime.DaysInMonth(theDate.Year, theDate.Month))//set the max day
            {
                tempday = DateTime.DaysInMonth(theDate.Year, theDate.Month);
            }

            var ret = new DateTime(theDate.Year, theDate.Month, tempday, 23, 59, 59, 999);
            if (theDate > ret)
            {
                ret = ret.AddMonths(1);
                // Next month is clamped against its own length; with cut-off 30 and theDate the
                // 31st of January, the result is the end of the last day of February.
                tempday = cutOff;
                if (tempday > DateTime.DaysInMonth(ret.Year, ret.Month))//set the max day
                {
                    tempday = DateTime.DaysInMonth(ret.Year, ret.Month);
                }

                ret = new DateTime(ret.Year, ret.Month, tempday, 23, 59, 59, 999);
            }

            return ret;
        }
        /// <summary>
        /// Last month cutoffday basis on current month and cutoffday
        /// </summary>
        /// <param name="theDate">theDate</param>
        /// <returns>recent cutoffDate</returns>
        public DateTime CalcCutOffDateAfter(DateTime theDate)
        {
            // Steps one month back from the cut-off that ends theDate's period, then adds 1 ms to
            // get the period's first instant; with cut-off 20 and theDate the 10th, this is 00:00
            // on the 21st of the previous month.
            return this.CalcCutOffDate(this.CalcCutOffDate(theDate).AddMonths(-1)).AddMilliseconds(1);
        }
        /// <summary>
        /// Calculate current cutoffdate
        /// </summary>
        /// <returns>cutoffDate</returns>
        private DateTime CalcCutOffDate()
        {
            // Returns midnight of the cut-off day in the current month, clamped to the month
            // length through the LeapYear and AverageYear tables indexed by month minus one;
            // unlike the public overload it does not roll over once the day has passed.
            var today = DateTime.Now;
            var day = new DateTime(today.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);//current time 
            var setting = new SystemSetting();
            // An absent setting means 31 here, as in GetCutOffDay.
            var cutoff = setting.GetSystemSetting("CutOffDay") == null ? 31 : int.Parse(setting.GetSystemSetting("CutOffDay").ToString());
            var tempday = cutoff;
            if ((day.Year % 4 == 0 && day.Year % 100 != 0) || (day.Year % 400 == 0))//judge leap year
            {
                if (cutoff > LeapYear[day.Month - 1])
                {
                    tempday = LeapYear[day.Month - 1];
                }
            }
            else
            {
                if (cutoff > AverageYear[day.Month - 1])
                {
                    tempday = AverageYear[day.Month - 1];
                }
            }
            return new DateTime(day.Year, day.Month, tempday, 0, 0, 0);
        }
        /// <summary>
        /// get next lot cutoff day
        /// </summary>
        private void NextDayCutOffDate()
        {
            // The day after a cut-off is when the next period starts: with cut-off 15 and today
            // the 20th, this month's cut-off has passed, so the value is the 16th of next month;
            // on the 10th it is the 16th of this month, and the time part always shows 00:00.
            var nextLot = CalcCutOffDate();
            if (nextLot.Day < DateTime.Now.Day)
            {
                NextDayOfCutOffDay = nextLot.AddMonths(1).AddDays(1).ToString("yyyy/M/d HH:mm"); //if the cutoff day of this month is already past, use the one of next month
            }
            else
            {
                NextDayOfCutOffDay = CalcCutOffDate().AddDays(1).ToString("yyyy/M/d HH:mm");
            }
        }
    }
}
