/*
 * Schedules a daily job built from a CutOffDayModel. The constructor stores five model values as
 * the action's info under fixed keys, builds the schedule object and registers the type
 * CutOffDayScheduler. When the job runs, two of the stored values are written as system settings
 * and the outcome is logged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class AddCutOffDaySchedulerAction : SchedulerAction
    {
        private CutOffDayModel model;
        public AddCutOffDaySchedulerAction(CutOffDayModel model)
        {
            this.model = model;
            // GetSchedulerObj reads model, so that field has to be assigned before this call.
            obj = GetSchedulerObj();
            dic = new Dictionary<string, string>()
            {
                {"cutOffDay",model.CutOffDay},
                {"cutToNextMonth",model.CutToNextMonth},
                {"protocol",model.Protocol},
                {"mailAddress",model.MailAddress},
                {"comment",model.Comment}
            };
            SetActionInfo(dic);
            SetActionType("CutOffDayScheduler");
        }

        public override SchedulerObject GetSchedulerObj()
        {
            // The job runs at 00:00 and repeats daily, passing the cut-off day as ExecuteData.
            return new SchedulerObject()
            {
                ExecuteData = model.CutOffDay,
                ExecuteHour = "0",
                ExecuteMinite = "0",
                Repeat = RepeatUnit.Day.ToString(),
                ActionType = "CutOffDayScheduler",
            };
        }

        /// <summary>
        /// Stores the persisted cut-off day and next-month flag as system settings.
        /// </summary>
        public override void DoExecute(SchedulerAction act)
        {
            // Failures while reading the stored info or saving either setting are logged as errors
            // rather than thrown. If the first setting is saved and the second fails, the first
            // one stays changed.
            try
            {
                ISetting isetting = SettingFactory.GetInstance().GetComponent();
                isetting.SetSystemSetting("CutOffDay", GetActionInfo()["cutOffDay"]);
                isetting.SetSystemSetting("CutToNextMonth", GetActionInfo()["cutToNextMonth"]);
                ScheduleLog.Log(DateTime.Now, "AddCutOffDaySchedulerAction", ExecuteResult.Success, "");
            }
            catch
            {
                ScheduleLog.Log(DateTime.Now, "AddCutOffDaySchedulerAction", ExecuteResult.Error, "");
            }
        }
    }
}
