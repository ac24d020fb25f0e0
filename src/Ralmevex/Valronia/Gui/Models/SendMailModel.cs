/*
 * Form model for a mail template: its name, attachment limits, title, header and footer text, and
 * which reports and logs are attached. The report choices and the attachment limits are strings,
 * not booleans or numbers, so callers compare and parse them as text.
 */
using System.Web;
namespace Ralmevex.Valronia.Gui.Models
{
    //邮件模版模型
    public class SendMailModel
    {
        /// <summary>
        /// A public field, not a property, so the MVC default model binder does not set it from a
        /// post.
        /// </summary>
        public string type;
        public string TemplateName { get; set; }
        public bool IsAttachmentLimit { get; set; }
        public string MaxAttachmentSize { get; set; }
        public string MaxAttachmentCount { get; set; }
        public string Title { get; set; }
        public string HeadContent { get; set; }
        public string Footer { get; set; }
        //是否勾选设备信息读取报告
        public string DeviceInfoReport { get; set; }
        //是否勾选打印张数履历日志
        public string PrintPageReport { get; set; }
        //是否勾选统计数据输出
        public string ReportLog { get; set; }
        //是否在报告日志中附加使用者登陆日志
        public string PrinterLogon { get; set; }
        //是否在报告日志中附加设备异常警告日志
        public string PrinterStatus { get; set; }

        public string TotalResult { get; set; }
        public string AcquisitionStatus { get; set; }
        public string ExceededTheRemitValue { get; set; }

        public string ExceedUseLimit { get; set; }

        public string UsageStatus { get; set; }

        public string ResetDay { get; set; }
    }
}
