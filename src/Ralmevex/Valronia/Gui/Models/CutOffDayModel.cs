/*
 * Form model for a cut-off day setting, its notification protocol and address, and two job-log
 * flags, all held as strings.
 */
using System.Web;

namespace Ralmevex.Valronia.Gui.Models
{
    //截止日期记录模型
    public class CutOffDayModel
    {
        public string CutOffDay { get; set; }
        public string CutToNextMonth { get; set; }
        public string Protocol { get; set; }
        public string MailAddress { get; set; }
        public string Comment { get; set; }
        private string execute;
        public string Execute
        {
            // An unset or null Execute reads as "add".
            get { return execute == null ? "add" : execute; }
            set { execute = value; }
        }
        public string CollectDeviceJobLogsGet { get; set; }
        public string CollectDeviceJobLogsDis { get; set; }
    }
}
