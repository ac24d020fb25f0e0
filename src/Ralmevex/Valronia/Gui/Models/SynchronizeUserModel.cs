/*
 * Holds the form values for one synchronization schedule as strings; SynchExecute reads "add"
 * whenever its backing field is null, including after null is assigned.
 */
using System.ComponentModel.DataAnnotations;

using Ralmevex.Valronia.Biz.Collect;
using Ralmevex.Valronia.Gui.Services.Printer;

namespace Ralmevex.Valronia.Gui.Models {
	// SynchronizeUserModel
	public class SynchronizeUserModel {
		private string synchExecute; // SynchExecute

        public string IsAlive { get; set; }
        public string Repeat { get; set; }
        public string SynchDate { get; set; }
        public string SynchHour { get; set; }
        public string SynchMinute { get; set; }
        public string SynchExecute
        {
            get { return synchExecute ?? "add"; }
            set { synchExecute = value; }
        }	// SynchExecute
        public string SchedulerType { get; set; }

    }
}
