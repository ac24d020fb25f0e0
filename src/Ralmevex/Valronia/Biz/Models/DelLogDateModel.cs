/*
 * Holds schedule settings as strings; only Execute has logic, and it reads as "add" until a value
 * is set.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public class DelLogDateModel
    {
        private string execute;

        public string IsAlive { set; get; }
        public string DelLogDate { set; get; }
        public string SchedulerType { set; get; }

        public string Execute
        {
            // Assigning null brings the "add" default back, because the getter checks the backing
            // field on every read.
            get { return execute ?? "add"; }
            set { execute = value; }
        }
    }
}
