using System.Linq;
using Ralmevex.Valronia.Biz;

namespace Ralmevex.Valronia.Pre.Common
{
    /// <summary>
    /// Maps the scheduler model between the GUI and business layers field by field; a field added
    /// to either model must be mapped in both methods.
    /// </summary>
    public static class JobLogSchedulerModelEx
    {
        ///<summary>
        ///convert from gui model to biz model
        ///</summary>
        ///<param name="obj"></param>
        ///<returns></returns>
        public static Biz.Model.JobLogSchedulerModel ToBizModel(this Ralmevex.Valronia.Gui.Models.JobLogSchedulerModel obj)
        { 
            // A null obj throws NullReferenceException at the first field read.
            var model = new Ralmevex.Valronia.Biz.Model.JobLogSchedulerModel();
            // Lists are assigned as they are, with no copy made here, so both models see later
            // changes to them.
            model.schedulerList = obj.SchedulerList;
            model.timeList = obj.TimeList;
            model.updataTimeList = obj.UpdataTimeList;
            return model;
        }

        ///<summary>
        ///convert from biz model to gui model
        ///</summary>
        ///<param name="obj"></param>
        ///<returns></returns>
        public static Ralmevex.Valronia.Gui.Models.JobLogSchedulerModel ToGuiModel(this Ralmevex.Valronia.Biz.Model.JobLogSchedulerModel obj)
        {
            var model = new Gui.Models.JobLogSchedulerModel();
            model.SchedulerList = obj.schedulerList;
            model.TimeList = obj.timeList;
            model.UpdataTimeList = obj.updataTimeList;
            return model;
        }
    }

}
