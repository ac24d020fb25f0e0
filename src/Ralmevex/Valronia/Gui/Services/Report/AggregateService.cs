/*
 * Passes report requests to an imported aggregation part, which MEF must set before use. The three
 * Transform overloads differ only in the shape of the condition, a map of value lists or of single
 * values, and in whether a view-format name is added; each returns the part's string unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Report.Interface;

namespace Ralmevex.Valronia.Gui.Services.Report
{
    /// <summary>
    /// 统计服务类
    /// </summary>
    public class AggregateService : CommonService, IAggregateService
    {
        #region プロパティ
        /// <summary>
        /// 统计服务器
        /// </summary>
        [Import]
        public IExecuteAggregate Aggregateer { get; set; }
        #endregion

        #region IAggregater メンバ

        /// <summary>
        /// 编辑器管理器 
        /// </summary>
        /// <param name="reportId">报表ID</param>
        /// <param name="condition">条件</param>
        /// <returns>原始查询数据[XML]</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Aggregate", Justification = "快照监控变换报表")]
        public string Transform(string reportId, Dictionary<string, List<string>> condition)
        {
            // The list-valued condition map is forwarded as is, with no check here.
            return this.Aggregateer.Transform(reportId, condition);
        }

        /// <summary>
        /// 编辑器管理器 
        /// </summary>
        /// <param name="reportId">报表ID</param>
        /// <param name="conditon">条件</param>
        /// <returns>原始查询数据[XML]</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Aggregate", Justification = "快照监控变换报表")]
        public string Transform(string reportId, Dictionary<string, string> conditon)
        {
            // The single-valued overload; C# picks it by the dictionary's value type, so a
            // Dictionary<string, string> argument lands here.
            return this.Aggregateer.Transform(reportId, conditon);
        }

        /// <summary>
        /// 编辑器管理器 
        /// </summary>
        /// <param name="reportId">报表ID</param>
        /// <param name="condition">条件</param>
        /// <param name="viewFormat">报表格式化样式名称</param>
        /// <returns>经报表格式化过的数据[XML]</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Aggregate", Justification = "快照监控变换报表")]
        public string Transform(string reportId, Dictionary<string, List<string>> condition, string viewFormat)
        {
            // Adds viewFormat, the name of the formatting style, and returns the formatted result
            // from the part.
            return this.Aggregateer.Transform(reportId, condition, viewFormat);
        }
        #endregion
    }
}
