/*
 * Converts a user synchronization schedule between the GUI and Biz model types. Both methods copy
 * the same seven properties without validating or adjusting any value, so an out-of-range
 * SynchHour or SynchMinute passes through unchanged.
 */
using Ralmevex.Valronia.Gui.Models;
using BizSVC = Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Pre.Service;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class SynchronizeUserModelEx
    {
        /// <summary>
        /// A null obj throws NullReferenceException at the first property read; no property is
        /// defaulted.
        /// </summary>
        public static BizSVC.SynchronizeUserModel ToBizSynchronizeUserModel(this Ralmevex.Valronia.Gui.Models.SynchronizeUserModel obj)
        {
            BizSVC.SynchronizeUserModel m = new BizSVC.SynchronizeUserModel
            {
                IsAlive = obj.IsAlive,
                Repeat = obj.Repeat,
                SynchDate = obj.SynchDate,
                SynchHour = obj.SynchHour,
                SynchMinute = obj.SynchMinute,
                SchedulerType = obj.SchedulerType,
                SynchExecute = obj.SynchExecute,
            };

            return m;
        }

        /// <summary>
        /// Mirror of ToBizSynchronizeUserModel. Any property added to one initializer must be added
        /// to the other, or it is lost in that direction.
        /// </summary>
        public static Ralmevex.Valronia.Gui.Models.SynchronizeUserModel ToGuiSynchronizeUserModel(this BizSVC.SynchronizeUserModel obj)
        {
            Ralmevex.Valronia.Gui.Models.SynchronizeUserModel m = new Gui.Models.SynchronizeUserModel
            {
                IsAlive = obj.IsAlive,
                Repeat = obj.Repeat,
                SynchDate = obj.SynchDate,
                SynchHour = obj.SynchHour,
                SynchMinute = obj.SynchMinute,
                SchedulerType = obj.SchedulerType,
                SynchExecute = obj.SynchExecute,
            };
            return m;
        }

    }
}
