#region using

using System;
using System.Data;

#endregion

namespace Ralmevex.Valronia.Biz.Common.Log
{
    /// <summary>
    /// 日志组件接口
    /// </summary>
    public interface ILogComponent
    {
        /// <summary>
        ///   添加指定类型的日志
        /// </summary>
        /// <param name="metaData"> 日志元数据对象 </param>
        /// <param name="dataList"> 日志数据 </param>
        /// <returns> 日志添加结果 </returns>
        int AddLog(string metaData, System.Collections.Generic.Dictionary<string,object> dataList);

        /// <summary>
        ///   清除指定时间内指定类型的日志
        /// </summary>
        /// <param name="metaData"> 日志元数据对象 </param>
        /// <param name="startTime"> 查询开始时间 </param>
        /// <param name="endTime"> 查询结束时间 </param>
        /// <returns> 日志清除结果 </returns>
        int ClearLog(string metaData, DateTime? startTime, DateTime? endTime);

        /// <summary>
        ///   查询指定条件下的日志
        /// </summary>
        /// <param name="metaData"> 日志元数据对象 </param>
        /// <param name="startTime"> 查询开始时间 </param>
        /// <param name="endTime"> 查询结束时间 </param>
        /// <returns> 查询结果 </returns>
        DataTable GetLog(string metaData, DateTime? startTime, DateTime? endTime);

        /// <summary>
        /// get a logger to print debug information.
        /// </summary>
        IDebugLogger GetDebugLogger();
    }
}
