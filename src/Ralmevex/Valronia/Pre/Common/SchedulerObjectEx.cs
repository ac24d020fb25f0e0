/*
 * Maps a scheduler object between its Gui and Biz forms, in both directions, by assigning each
 * listed property across. Both methods use the same property list, split into the same two groups.
 * A Biz object converted to Gui and back therefore keeps every listed value. A property missing
 * from one initializer is left at its default on that side.
 */
using BizSchedulerObject = Ralmevex.Valronia.Biz.Models.SchedulerObject;
using GuiSchedulerObject = Ralmevex.Valronia.Gui.Models.SchedulerObject;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class SchedulerObjectEx
    {
        /// <summary>
        /// Creates a new Biz object from the Gui one. A null obj throws NullReferenceException.
        /// Values such as ExecuteHour, ExecuteMinite, Interval and RepeatTimes are passed as they
        /// are, with no range check here.
        /// </summary>
        public static BizSchedulerObject ToBizSchedulerObject(this GuiSchedulerObject obj)
        {
            // The property order matches ToGuiSchedulerObject, which makes it easy to compare the
            // two lists when one of them changes.
            BizSchedulerObject model = new BizSchedulerObject
            {
                Parallelism = obj.Parallelism,
                TimerType = obj.TimerType,
                TimerBase = obj.TimerBase,
                ExecuteData = obj.ExecuteData,
                ExecuteHour = obj.ExecuteHour,
                ExecuteMinite = obj.ExecuteMinite,
                Repeat = obj.Repeat,
                SingleExecuteDate = obj.SingleExecuteDate,
                MailAddress = obj.MailAddress,
                Comment = obj.Comment,
                InfoRange = obj.InfoRange,
                InfoRangeUnit = obj.InfoRangeUnit,
                Protocol = obj.Protocol,

                TimeDefineType = obj.TimeDefineType,
                ActionType = obj.ActionType,
                ActionName = obj.ActionName,
                Interval = obj.Interval,
                PrinterID = obj.PrinterID,
                UserID = obj.UserID,
                RepeatTimes = obj.RepeatTimes,
                Usb = obj.Usb,
                NetWork = obj.NetWork,
                BroadCastIP = obj.BroadCastIP,
                ExceptionIpData = obj.ExceptionIpData,
                SnmpCommunityData = obj.SnmpCommunityData,
                DefaultCommunity = obj.DefaultCommunity,
                DataDic = obj.DataDic,
                Condition = obj.Condition,

            };
            return model;
        }

        /// <summary>
        /// Mirror of ToBizSchedulerObject. A property added to the scheduler models must be added
        /// to both initializers, in either group, or it is dropped on conversion.
        /// </summary>
        public static GuiSchedulerObject ToGuiSchedulerObject(this BizSchedulerObject obj)
        {
            // The source object is only read. The returned model is a new instance.
            GuiSchedulerObject model = new GuiSchedulerObject
            {
                Parallelism = obj.Parallelism,
                TimerType = obj.TimerType,
                TimerBase = obj.TimerBase,
                ExecuteData = obj.ExecuteData,
                ExecuteHour = obj.ExecuteHour,
                ExecuteMinite = obj.ExecuteMinite,
                Repeat = obj.Repeat,
                SingleExecuteDate = obj.SingleExecuteDate,
                MailAddress = obj.MailAddress,
                Comment = obj.Comment,
                InfoRange = obj.InfoRange,
                InfoRangeUnit = obj.InfoRangeUnit,
                Protocol = obj.Protocol,

                TimeDefineType = obj.TimeDefineType,
                ActionType = obj.ActionType,
                ActionName = obj.ActionName,
                Interval = obj.Interval,
                PrinterID = obj.PrinterID,
                UserID = obj.UserID,
                RepeatTimes = obj.RepeatTimes,
                Usb = obj.Usb,
                NetWork = obj.NetWork,
                BroadCastIP = obj.BroadCastIP,
                ExceptionIpData = obj.ExceptionIpData,
                SnmpCommunityData = obj.SnmpCommunityData,
                DefaultCommunity = obj.DefaultCommunity,
                DataDic = obj.DataDic,
                Condition = obj.Condition,

            };
            return model;
        }
    }
}
