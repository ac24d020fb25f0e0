using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
    [DataContract]
    public class AddCutOffDaySchedulerAction : SchedulerAction
    {
        private CutOffDayModel model;
        public AddCutOffDaySchedulerAction(CutOffDayModel model)
        {
            this.model = model;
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
            return new SchedulerObject()
            {
                ExecuteData = model.CutOffDay,
                ExecuteHour = "0",
                ExecuteMinite = "0",
                Repeat = RepeatUnit.Day.ToString(),
                ActionType = "CutOffDayScheduler",
            };
        }
    }
}
