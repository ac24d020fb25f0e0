using System;

namespace Ralmevex.Valronia.Biz.Models
{
    /// <summary>
    /// Plain data holder. The reset day, attachment size and attachment count are all kept as
    /// strings. Nothing here validates or parses them, so callers must convert and range-check
    /// them.
    /// </summary>
    public class SendMailModel
    {
        /// <summary>
        /// 获取或设置 邮件重置日/账户计算中间日
        /// </summary>
        public string ResetDay { get; set; }

        /// <summary>
        /// 获取或设置 邮件模板名
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// 获取或设置 是否限制附件大小
        /// </summary>
        public bool IsAttachmentLimit { get; set; }

        /// <summary>
        /// 获取或设置 可发送附件最大容量
        /// </summary>
        public string MaxAttachmentSize { get; set; }

        /// <summary>
        /// 获取或设置 可发送附件最大张数
        /// </summary>
        public string MaxAttachmentCount { get; set; }

        /// <summary>
        /// 获取或设置 每日报标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 获取或设置 邮件标题内容
        /// </summary>
        public string HeadContent { get; set; }

        /// <summary>
        /// 获取或设置 邮件脚内容
        /// </summary>
        public string Footer { get; set; }

        /// <summary>
        /// 获取或设置 硬件信息日报
        /// </summary>
        public string DeviceInfoReport { set; get; }
        /// <summary>
        /// 获取或设置 打印页数日报
        /// </summary>
        public string PrintPageReport { set; get; }
        public string ReportLog { set; get; }
        /// <summary>
        /// 获取或设置 打印机登录信息
        /// </summary>
        public string PrinterLogon { set; get; }
        /// <summary>
        /// 获取或设置 打印机状态信息
        /// </summary>
        public string PrinterStatus { set; get; }
        /// <summary>
        /// 获取或设置 作业总结信息
        /// </summary>
        public String TotalResult { set; get; }
        /// <summary>
        /// 获取或设置 作业取得状态
        /// </summary>
        public string AcquisitionStatus { set; get; }
        /// <summary>
        /// 获取或设置 超过匯率报警
        /// </summary>
        public String ExceededTheRemitValue { set; get; }
        /// <summary>
        /// 获取或设置 超过利用限制报警
        /// </summary>
        public String ExceedUseLimit { set; get; }
        /// <summary>
        /// 获取或设置 利用状况日报	
        /// </summary>
        public string UsageStatus { set; get; }
    }
}
