namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// 状态
    /// </summary>
    public interface IAggretateStatus
    {
        /// <summary>
        /// 特殊状态转换
        /// </summary>
        /// <param name="code">故障代码</param>
        /// <param name="isLevel">是否通知灯</param>
        /// <returns>json</returns>
        string GetPrinterStatusUtil(string code, bool isLevel);
    }
}
