using System.Collections.Generic;
using System.Data;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// Implementations return a DataTable for a mapped data-source file. The batch overload also
    /// receives the per-batch data list alongside the condition.
    /// </summary>
    public interface IDataRequester
    {
        /// <summary>
        /// 数据请求
        /// </summary>
        /// <param name="filepath">数据库连接文件路径</param>
        /// <param name="condition">相关查询条件</param>
        /// <returns>返回的是DataTable数据集</returns>
        DataTable RequesterData(string filepath, IAggregateCondition condition);

        /// <summary>
        /// 数据请求
        /// </summary>
        /// <param name="filepath">数据库连接文件路径</param>
        /// <param name="data">分批查询的数据</param>
        /// <param name="condition">相关查询条件</param>
        /// <returns>返回的是DataTable数据集</returns>
        DataTable RequesterData(string filepath, List<Dictionary<string, string>> data, IAggregateCondition condition);
    }
}
