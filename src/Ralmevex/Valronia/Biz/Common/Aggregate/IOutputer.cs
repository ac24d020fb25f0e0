using System.Collections.Generic;
using System.Data;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
   /// <summary>
   /// OutputData其接口类（有针对客户需求新增内容，请注意）
   /// </summary>
    public interface IOutputer
    {
        /// <summary>
        /// 数据处理分发
        /// </summary>
        /// <param name="icondition">查询数据库相关参数</param>
        /// <returns>查询后数据json格式字符串</returns>
        string OutputData(IAggregateCondition icondition);

        /// <summary>
        /// 处理大数据结果集的分发
        /// </summary>
        /// <param name="icondition">查询数据库相关参数</param>
        /// <returns>查询后数据json格式字符串</returns>
        string OutputLargeData(IAggregateCondition icondition);

        /// <summary>
        /// 处理大数据结果集的分发
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="data">查询结果集</param>
        /// <returns>查询后数据json格式字符串</returns>
        string OutputLargeData(IAggregateCondition condition, List<Dictionary<string, string>> data);

        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <param name="sessionId">sessionId</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json格式字符串</returns>
        string OutputData(DataTable dt, string sessionId, IAggregateCondition condition);
        
        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <param name="isAjax">是否ajax</param>
        /// <param name="sessionId">sessionId</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json格式字符串</returns>
        string OutputData(DataTable dt, bool isAjax, string sessionId, IAggregateCondition condition);
        
        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <param name="viewList">列详细</param>
		/// <param name="sessionId">用ID</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json格式字符串</returns>
        string OutputData(DataTable dt, List<ColumnView> viewList, string sessionId, IAggregateCondition condition);

        /// <summary>
        /// 将多结果集报表数据转换成DataTable，结果为转换后的json串
        /// </summary>
        /// <param name="dataTables">多结果集报表查询</param>
        /// <param name="viewList">要显示的列</param>
        /// <param name="sessionId">sessionId</param>
        /// <param name="condition">查询条件</param>
        /// <returns>json字符串</returns>
        string OutputData(List<DataTable> dataTables, List<ColumnView> viewList, string sessionId, IAggregateCondition condition);

        /// <summary>
        /// 设置数据转化实例
        /// </summary>
        /// <param name="idataformat">格式转化实例</param>
        void SetFormat(IFormater idataformat);
    }
}
