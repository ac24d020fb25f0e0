namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// 汇总转换接口
    /// </summary>
    public interface ITransformer
    {
        /// <summary>
        /// 转换为设置时实时反映的数据
        /// </summary>
        /// <param name="data">查询源数据</param>
        /// <param name="options">转换处理其中用到的参数</param>
        /// <param name="resources">资源数据集</param>
        /// <param name="sessionId">登录状态ID</param>
        /// <returns>转换后的报表实时反映数据</returns>
        string Transform(DataTable data, Dictionary<string, string> options, Dictionary<string, string> resources, string sessionId);

        /// <summary>
        /// 转换为文件
        /// </summary>
        /// <param name="data">查询源数据</param>
        /// <param name="options">转换处理其中用到的参数</param>
        /// <param name="sessionId">登录状态ID</param>
        /// <returns>转换后的报表文件名</returns>
        string TransformToString(DataTable data, Dictionary<string, string> options, string sessionId);

        /// <summary>
        /// 转换为文件
        /// </summary>
        /// <param name="data">查询源数据</param>
        /// <param name="options">转换处理其中用到的参数</param>
        /// <param name="resources">资源数据集</param>
        /// <param name="language">语言</param>
        /// <returns>转换后的报表文件名</returns>
        string Transform2String(DataTable data, Dictionary<string, string> options, Dictionary<string, string> resources, string language);

        /// <summary>
        /// 通过字符串数字情况进行转换
        /// </summary>
        /// <param name="data">查询源数据</param>
        /// <param name="options">转换处理其中用到的参数</param>
        /// <param name="language">语言</param>
        /// <returns>转换后的报表文件名</returns>
        string TransformStringNum(DataTable data, Dictionary<string, string> options, string language);

        /// <summary>
        /// 根据jobLog转换
        /// </summary>
        /// <param name="data">查询源数据</param>
        /// <param name="options">转换处理其中用到的参数</param>
        /// <param name="language">语言</param>
        /// <returns>转换后的报表文件名</returns>
        string TransformJobLogString(DataTable data, Dictionary<string, string> options, string language);

        /// <summary>
        /// 获取报表的输出路径
        /// </summary>
        /// <returns>输出路径</returns>
        string GetOutputTableFullPath();

        /// <summary>
        /// 转换成可用的图表数据集
        /// </summary>
        /// <param name="sessionId">sessionId</param>
        /// <returns>图表数据集</returns>
        Dictionary<string, string> TransformToChart(string sessionId);

        /// <summary>
        /// 获取格式转换后的文件名称
        /// </summary>
        /// <returns>格式转换后的文件名称</returns>
        string GetResultFile();

        /// <summary>
        /// 获取格式转换后的字符串
        /// </summary>
        /// <returns>格式转换后的字符串</returns>
        string GetResultString();

        /// <summary>
        /// 获取报表输出的Html路径
        /// </summary>
        /// <returns>报表输出的Html路径</returns>
        string GetResultHtmlPath();

        /// <summary>
        /// 获取附加文件的名称
        /// </summary>
        /// <returns>附加文件的名称</returns>
        List<string> GetAttachedResult();
    }
}
