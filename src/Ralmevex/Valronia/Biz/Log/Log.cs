#region using

using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.LogComponent;

#endregion

namespace Ralmevex.Valronia.Biz.Log
{
    /// <summary>
    /// 日志类
    /// </summary>
    public class Log
    {
        internal const string LogColumnCreateTime = "CreateTime";
        private readonly Dictionary<string, object> dataList;
        private readonly LogMeta meta;

        /// <summary>
        ///   构造日志对象
        /// </summary>
        /// <param name="meta"> 日志元数据对象 </param>
        public Log(LogMeta meta)
        {
            this.meta = meta;
            this.dataList = new Dictionary<string, object>();
        }

        /// <summary>
        /// 构造日志对象
        /// </summary>
        /// <param name="meta">日志元数据对象</param>
        /// <param name="dataList">日志数据</param>
        public Log(LogMeta meta, Dictionary<string, object> dataList)
        {
            this.meta = meta;
            this.dataList = dataList;
        }

        /// <summary>
        /// 构造日志对象
        /// </summary>
        /// <param name="meta">日志元数据名称</param>
        /// <param name="dataList">日志数据</param>
        public Log(string meta, Dictionary<string, object> dataList)
        {
            this.meta = LogMetaParser.GetInstance().GetMeta(meta);
            this.dataList = dataList;
        }

        /// <summary>
        ///   保存日志到Log数据库
        /// </summary>
        /// <returns> 日志保存结果 </returns>
        public LoggerResult Save()
        {
            // Stamps the current local time unless the caller set CreateTime; this needs dataList,
            // which the single-argument constructor starts empty.
            if (!dataList.ContainsKey(LogColumnCreateTime))
            {
                dataList.Add(LogColumnCreateTime, DateTime.Now);
            }
            return LogDataBaseAccesser.GetInstance().AddLog(meta, dataList);
        }
    }
}
