namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// 报表类接口
    /// </summary>
    public interface IAggregateComponent
    {
        /// <summary>
        /// 创建报表类
        /// </summary>
        /// <param name="reportId">xml文件ID</param>
        /// <returns>实例化的报表类</returns>
        IAggregateObject CreateAggregateObject(string reportId);
        /// <summary>
        /// 创建数据转换类
        /// </summary>
        /// <param name="reportId">xml文件ID</param>
        /// <returns>实例化的转换类</returns>
        ITransformer CreateXslTransformer(string reportId);
    }
}
