using System.Collections.Generic;
using System.Data;
namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    /// <summary>
    /// 格式化接口类
    /// </summary>
    public interface IFormater
    {
        /// <summary>
        /// 单条数据格式化
        /// </summary>
        /// <param name="data">需转换的数据表</param>
        /// <param name="list">列详细</param>
        /// <param name="sessionid">userid</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json格式的字符串</returns>
        string FormatData(DataTable data, List<ColumnView> list, string sessionid, IAggregateCondition condition);

        /// <summary>
        /// 单条数据格式化
        /// </summary>
        /// <param name="data">需转换的数据表</param>
        /// <param name="xmlId">相关格式转换xml文件的ID</param>
        /// <param name="sessionid">sessionid</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json格式的字符串</returns>
        string FormatData(DataTable data, string xmlId, string sessionid, IAggregateCondition condition);

        /// <summary>
        /// 单条数据格式化
        /// </summary>
        /// <param name="data">需转换的数据表</param>
        /// <param name="xmlId">相关格式转换xml文件的ID</param>
        /// <param name="sessionid">sessionid</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json格式的字符串</returns>
        string FormatDataShow(DataTable data, string xmlId, string sessionid, IAggregateCondition condition);

        /// <summary>
        /// 格式化数据
        /// </summary>
        /// <param name="dt">结果集</param>
        /// <param name="p">报表ID</param>
        /// <param name="isAjax">是否ajax</param>
        /// <param name="sessionId">sessionId</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json字符串</returns>
        string FormatData(DataTable dt, string p, bool isAjax, string sessionId, IAggregateCondition condition);

        /// <summary>
        /// 将多个结果集转换为单个结果集
        /// </summary>
        /// <param name="dataTables">数据表集合</param>
        /// <param name="viewList">列详细</param>
        /// <param name="sessionId">sessionId</param>
        /// <param name="condition">查询条件</param>
        /// <returns>Json字符串</returns>
        string FormatData(List<DataTable> dataTables, List<ColumnView> viewList, string sessionId, IAggregateCondition condition);
    }
}
