using System;
using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Services.Report.Interface
{
    /// <summary>
    /// Aggregation. The first argument p selects what is aggregated, and the overloads differ in
    /// condition shape.
    /// </summary>
    public interface IAggregateService : IDisposable
    {
        /// <summary>
        /// Get Aggregate
        /// </summary>
        /// <param name="p"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        string Transform(string p, Dictionary<string, List<string>> condition);
        
        /// <summary>
        /// Get Aggregate
        /// </summary>
        /// <param name="p"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        string Transform(string p, Dictionary<string, string> conditon);
        

        /// <summary>
        /// 获取集计信息，并根据格式化字符串诶变化额产出展现内容
        /// </summary>
        /// <param name="p"></param>
        /// <param name="condition"></param>
        /// <param name="viewFomart"></param>
        /// <returns></returns>
        string Transform(string p, Dictionary<string, List<string>> condition, string viewFomart);
    }
}
