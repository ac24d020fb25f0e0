/*
 * When run, the job computes a cutoff of today's midnight minus the keep days. It clears older
 * entries from each log named after an *.xml file in the xml\Log folder under Gaia.AbsPath, then
 * records Success or Error in ScheduleLog. The keep days come from the "day" of the first
 * DeleteLogScheduler config, so changing that schedule also changes this job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.LogComponent;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    /// <summary>
    /// Default daily job: deletes the rows of every log of the log DB path (xml\Log) that are older
    /// than the log-delete days ("day" of the DeleteLogScheduler, 30 when it is not set).
    /// </summary>
    [DataContract]
    public class AddDBClearByDaySchedulerAction : SchedulerAction
    {
        /// <summary>
        /// Days kept when no DeleteLogScheduler is set (the GUI's default).
        /// </summary>
        private const int DefaultKeepDays = 30;

        public AddDBClearByDaySchedulerAction()
        {
            // The job takes no parameters, so its action info is an empty dictionary.
            this.dic = new Dictionary<string, string>();
            SetActionInfo(dic);
            this.SetActionType("DBClearByDayScheduler");
        }

        /// <summary>
        /// Every day at 0:00.
        /// </summary>
        public override SchedulerObject GetSchedulerObj()
        {
            return new SchedulerObject
                       {
                           ExecuteData = DateTime.Now.ToString(),
                           ExecuteHour = "0",
                           ExecuteMinite = "0",
                           Repeat = RepeatUnit.Day.ToString(),
                           ActionType = "DBClearByDayScheduler"
                       };
        }

        public override void DoExecute(SchedulerAction act)
        {
            try
            {
                // Example: with 30 keep days, the cutoff is midnight 30 days before today. .Date
                // drops the current time, so the cutoff does not depend on when the job fires.
                DateTime before = DateTime.Now.Date.AddDays(-GetKeepDays());
                string absPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath");
                ILogComponent log = LogFactory.GetInstance().GetBasicComponent();
                // A missing folder or a failing ClearLog throws out of the loop. Later files are
                // then skipped, and the catch logs Error without the exception text.
                foreach (FileInfo file in new DirectoryInfo(Path.Combine(absPath, @"xml\Log")).GetFiles("*.xml"))
                {
                    log.ClearLog(new LogMeta(file).Name, null, before);
                }
                ScheduleLog.Log(DateTime.Now, "AddDBClearByDaySchedulerAction", ExecuteResult.Success, "");
            }
            catch (Exception)
            {
                ScheduleLog.Log(DateTime.Now, "AddDBClearByDaySchedulerAction", ExecuteResult.Error, "");
            }
        }

        private static int GetKeepDays()
        {
            List<IActionConfig> deleteLog = SchedulerFactory.GetInstance().GetComponent().GetActionConfigByType("DeleteLogScheduler");
            string day;
            int days;
            // The conditions short-circuit in order. A missing config, a missing "day" or a
            // non-numeric value all fall back to 30.
            if (deleteLog != null && deleteLog.Count != 0 && deleteLog[0].ActionInfo.TryGetValue("day", out day) && int.TryParse(day, out days))
            {
                return days;
            }
            return DefaultKeepDays;
        }
    }
}
