/*
 * Holds the results of one collection as a string key/value map, a list of printer objects and a
 * list of child results. Only the map and the printer list carry DataMember, so only they are
 * serialized through the data contract; the child list is not. Callers fill the object through
 * SetProperty, SetPropertyList, SetPrinterCollectedData or AddSubCollectData and read it back
 * through the getters. The getters return the stored collections themselves, so changes a caller
 * makes to them change this object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Collect
{
    [DataContract]
    public class CollectDataImpl : ICollectData
    {
        [DataMember]//用来收集打印机信息
        private Dictionary<string, string> dataList = new Dictionary<string, string>();

        [DataMember]//用来存放打印机属性
        private List<IPrinter> printerDataList = new List<IPrinter>();

        private List<ICollectData> subData = null;

        /// <summary>
        /// Throws GaiaException when the key is null or empty, or when it has not been stored, so
        /// callers wanting an optional value should check GetProperties first.
        /// </summary>
        public string GetProperty(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("the key is Null", GaiaError.SystemError, GaiaLevel.Error);
            }
            if (!dataList.ContainsKey(key))
            {
                throw new GaiaException("the key is Null", GaiaError.SystemError, GaiaLevel.Error);
            }
            else
            {
                return this.dataList[key].ToString();
            }
        }

        public void SetProperty(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("the key is Null", GaiaError.SystemError, GaiaLevel.Error);
            }
            //a key associate a value
            this.dataList[key] = value;
        }

        public Dictionary<string, string> GetProperties()
        {
            return this.dataList;
        }
        
        /// <summary>
        /// Unlike SetProperty, Dictionary.Add throws when the key is already present, and it does
        /// not reject an empty key.
        /// </summary>
        public void SetPropertyList(string key, string value)
        {
            dataList.Add(key, value);
        }

        public List<IPrinter> GetPrinterCollectedData()
        {
            return this.printerDataList;
        }

        public void SetPrinterCollectedData(List<IPrinter> list)
        {
            this.printerDataList = list;
        }

        public void AddSubCollectData(ICollectData data)
        {
            if (subData == null)
            {
                subData = new List<ICollectData>();
            }
            subData.Add(data);
        }

        /// <summary>
        /// Creates the list on first call, so callers never get null here.
        /// </summary>
        public List<ICollectData> GetSubCollectData()
        {
            if (subData == null)
            {
                subData = new List<ICollectData>();
            }
            return subData;
        }
    }
}
