using System.Collections.Generic;
using System.Data;

namespace Ralmevex.Valronia.Biz.Common.Aggregate
{
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// 汇总输出接口
    /// </summary>
    public interface IAggregateObject
    {
        /// <summary>
        /// 执行输出处理
        /// </summary>
        /// <returns>输出结果，为json格式字符串</returns>
        string Execute();

        /// <summary>
        /// 执行输出处理
        /// </summary>
        /// <returns>输出结果，为json格式字符串</returns>
        string ExecuteEx();

        /// <summary>
        /// 执行数据输入处理
        /// </summary>
        /// <returns>数据输入结果</returns>
        string ExecuteInputData();

        /// <summary>
        /// 执行输出处理
        /// </summary>
        /// <param name="icondition">汇总查询条件</param>
        /// <returns>输出结果，为json格式字符串</returns>
        string Execute(IAggregateCondition icondition);

        /// <summary>
        /// 转换表格数据
        /// </summary>
        /// <param name="datatable">表格的数据</param>
        /// <param name="sessionId">需要的sessionId</param>
        /// <returns>json字符串</returns>
        string Execute(DataTable datatable, string sessionId);

        /// <summary>
        /// 将报表数据转换成DataTable，结果为转换后的json串
        /// </summary>
        /// <param name="datatable">返回查询数据的DataTable数据</param>
        /// <param name="viewList">要显示的列</param>
        /// <param name="sessionId">sessionId</param>
        /// <returns>json字符串</returns>
        string Execute(DataTable datatable, List<ColumnView> viewList, string sessionId);

        /// <summary>
        /// 将多结果集报表数据转换成DataTable，结果为转换后的json串
        /// </summary>
        /// <param name="dataTables">多结果集报表查询</param>
        /// <param name="viewList">要显示的列</param>
        /// <param name="sessionId">sessionId</param>
        /// <returns>json字符串</returns>
        string Execue(List<DataTable> dataTables, List<ColumnView> viewList, string sessionId);

        /// <summary>
        /// 设置查询条件
        /// </summary>
        /// <param name="condition">查询条件</param>
        void SetAggregateCondition(IAggregateCondition condition);

        /// <summary>
        /// 初期化OutputData类
        /// </summary>
        /// <param name="formatClass">数据转换类</param>
        void InitOutputFormater(string formatClass);
    }
}
