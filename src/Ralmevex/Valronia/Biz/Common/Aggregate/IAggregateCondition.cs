using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// 汇总条件接口类
    /// </summary>
    public interface IAggregateCondition
    {
        /// <summary>
        /// 获取查询条件
        /// </summary>
        /// <returns>默认领域查询条件字典</returns>
        Dictionary<string, List<string>> GetCondition();

        /// <summary>
        /// 获取大数据集查询条件
        /// </summary>
        /// <returns>大数据集相关信息</returns>
        List<Dictionary<string, string>> GetData();

        /// <summary>
        /// 设置查询条件
        /// </summary>
        /// <param name="condition">查询条件</param>
        void SetCondition(Dictionary<string, List<string>> condition);

        /// <summary>
        /// 设置查询条件
        /// </summary>
        /// <param name="condition">查询条件</param>
        void SetCondition(Dictionary<string, string> condition);

        /// <summary>
        /// 添加查询条件
        /// </summary>
        /// <param name="key">list字段名</param>
        /// <param name="value">list字段内容</param>
        void Add(string key, List<string> value);

        /// <summary>
        /// 添加查询条件
        /// </summary>
        /// <param name="key">list字段名</param>
        /// <param name="value">list字段内容</param>
        void Add(string key, string value);

        /// <summary>
        /// 返回特定字段检索的条件集合
        /// </summary>
        /// <param name="key">条件集合搜索键</param>
        /// <returns>条件集合</returns>
        List<string> Get(string key);
    }
}
