/*
 * Collects job-log property lists keyed by name and keeps the first list seen for each key.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// fxjoblog属性保存容器
    /// </summary>
    public class PrinterFxJobLog
    {
        /// <summary>
        /// GetObjects hands this out directly, so callers share and can modify this same
        /// dictionary.
        /// </summary>
        private readonly Dictionary<string, List<PrinterFxJobLogProperty>> objList;

        /// <summary>
        /// 构造函数
        /// </summary>
        internal PrinterFxJobLog() {
            objList = new Dictionary<string, List<PrinterFxJobLogProperty>>();
        }

        /// <summary>
        /// 追加属性到容器的方法
        /// </summary>
        /// <param name="property">追加属性</param>
        internal void  AddProperty(Dictionary<string, List<PrinterFxJobLogProperty>> property)
        {
            // A key that is already present keeps its old list, and the new list is dropped rather
            // than merged; a null argument makes the foreach throw.
            foreach (var keyValue in property)
            {
                if(!objList.ContainsKey(keyValue.Key))
                    objList.Add(keyValue.Key,keyValue.Value);
            }
        }

        /// <summary>
        /// 获取容器内所有属性值
        /// </summary>
        /// <returns>属性</returns>
        internal Dictionary<string, List<PrinterFxJobLogProperty>> GetObjects()
        {
            return objList;
        }
    }
}
