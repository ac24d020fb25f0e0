using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Common.Collect
{
    /// <summary>
    /// collect collecte data with known param
    /// </summary>
    public interface ICollectData
    {
        //获得收集到的信息
        string GetProperty(string key);

        /// <summary>
        /// Implementations may reject an empty key.
        /// </summary>
        void SetProperty(string key, string value);

        #region Add Sub CollectData for User&Group Object
        /// <summary>
        /// Child records, such as the member users of a group record.
        /// </summary>
        List<ICollectData> GetSubCollectData();
        #endregion

        /// <summary>
        /// The record's property map as key/value pairs.
        /// </summary>
        Dictionary<string, string> GetProperties();

        /// <summary>
        /// 获取打印机收集信息
        /// </summary>
        /// <returns>返回打印机列表</returns>
        List<IPrinter> GetPrinterCollectedData();
    }
}
