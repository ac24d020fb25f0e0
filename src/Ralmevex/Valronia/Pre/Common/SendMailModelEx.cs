/*
 * Converts a mail template setting between the GUI and Biz model types, copying eighteen
 * properties each way. The two directions are not mirror images. Only the conversion to the GUI
 * model replaces a null, empty or whitespace AcquisitionStatus with a fixed label, so a Biz model
 * with an empty status that goes to the GUI and back returns with that label stored.
 */
using BizSVC=Ralmevex.Valronia.Biz.Models;
using GuiSvc=Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class SendMailModelEx
    {

        /// <summary>
        /// Copies every property as given, including a blank AcquisitionStatus; a null obj throws
        /// NullReferenceException.
        /// </summary>
        public static BizSVC.SendMailModel ToBizSendMailModel(this Ralmevex.Valronia.Gui.Models.SendMailModel obj)
        {
            BizSVC.SendMailModel m = new BizSVC.SendMailModel
            {
                TemplateName = obj.TemplateName,
                IsAttachmentLimit = obj.IsAttachmentLimit,
                MaxAttachmentSize = obj.MaxAttachmentSize,
                MaxAttachmentCount = obj.MaxAttachmentCount,
                Title = obj.Title,
                HeadContent = obj.HeadContent,
                Footer = obj.Footer,
                DeviceInfoReport = obj.DeviceInfoReport,
                PrintPageReport = obj.PrintPageReport,
                ReportLog = obj.ReportLog,
                PrinterLogon = obj.PrinterLogon,
                PrinterStatus = obj.PrinterStatus,
                TotalResult = obj.TotalResult,
                AcquisitionStatus = obj.AcquisitionStatus,
                ExceededTheRemitValue= obj.ExceededTheRemitValue,
                ExceedUseLimit= obj.ExceedUseLimit,
                UsageStatus= obj.UsageStatus,
                ResetDay = obj.ResetDay,
            };
            return m;
        }

        /// <summary>
        /// A null obj throws NullReferenceException in the initializer, before the default check
        /// below is reached.
        /// </summary>
        public static Ralmevex.Valronia.Gui.Models.SendMailModel ToGuiSendMailModel(this BizSVC.SendMailModel obj)
        {
            Ralmevex.Valronia.Gui.Models.SendMailModel m = new Gui.Models.SendMailModel
            {
                TemplateName = obj.TemplateName,
                IsAttachmentLimit = obj.IsAttachmentLimit,
                MaxAttachmentSize = obj.MaxAttachmentSize,
                MaxAttachmentCount = obj.MaxAttachmentCount,
                Title = obj.Title,
                HeadContent = obj.HeadContent,
                Footer = obj.Footer,
                DeviceInfoReport = obj.DeviceInfoReport,
                PrintPageReport = obj.PrintPageReport,
                ReportLog = obj.ReportLog,
                PrinterLogon = obj.PrinterLogon,
                PrinterStatus = obj.PrinterStatus,
                TotalResult = obj.TotalResult,
                AcquisitionStatus = obj.AcquisitionStatus,
                ExceededTheRemitValue = obj.ExceededTheRemitValue,
                ExceedUseLimit = obj.ExceedUseLimit,
                UsageStatus = obj.UsageStatus,
                ResetDay = obj.ResetDay,
            };
            // Checked after the copy so that the default only replaces missing text. For example,
            // null, "" or "   " becomes "Acquisition status", while a value such as "Done" is kept
            // unchanged.
            if (string.IsNullOrWhiteSpace(m.AcquisitionStatus))
            {
                m.AcquisitionStatus = "Acquisition status";
            }
            return m;
        }

    }
}
