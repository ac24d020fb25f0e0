/*
 * Stores an ordered list of key/value pairs in which keys may repeat, serialized as a data
 * contract through the private list. Lookups return the value of the first entry with a matching
 * key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 自定义属性
    /// </summary>
    [DataContract]
    public class PrinterJobLogProperty
    {
        /// <summary>
        /// 用于存放属性列表
        /// </summary>
        [DataMember]
        private readonly List<KeyValuePair<string,object>> objList;

        /// <summary>
        /// 构造方法
        /// </summary>
        internal PrinterJobLogProperty()
        {
            objList = new List<KeyValuePair<string, object>>();
        }

        internal PrinterJobLogProperty(string key,object value)
        {
            // Calling GetType throws NullReferenceException when value is null, so this
            // constructor refuses a null value.
            value.GetType();
            objList = new List<KeyValuePair<string, object>>();
            objList.Add(new KeyValuePair<string, object>(key, value));
            // Capacity is shrunk to the single entry just added.
            objList.TrimExcess();
        }

        #region 增删改查

        /// <summary>
        /// 取得所有属性
        /// </summary>
        public List<KeyValuePair<string,object>> GetAllKeyAndValues()
        {
            return objList;
        }

        /// <summary>
        /// 根据属性Key取得单个实例
        /// </summary>
        /// <param name="propertyKey">属性key</param>
        public object GetProperty(string propertyKey)
        {
            // Returns the first matching entry's value, or null when the key is absent.
            return objList.Where(obj => obj.Key == propertyKey).Select(obj => obj.Value).FirstOrDefault();
        }
        
        /// <summary>
        /// 根据属性Key删除实例
        /// </summary>
        /// <param name="key">属性key</param>
        internal void DeleteProperty(string key,object property)
        {
            // Removes only the first entry equal in both key and value; the value is compared with
            // Equals, so the same or an equal value must be passed.
            objList.Remove(new KeyValuePair<string, object>(key, property));
        }

        /// <summary>
        /// 删除所有属性
        /// </summary>
        internal void DeleteAllProperty()
        {
            objList.Clear();
        }

        internal void AddProperty(string key,object property)
        {
            // Duplicate keys are not checked; a later entry with an existing key is never returned
            // by GetProperty.
            objList.Add(new KeyValuePair<string,object>(key,property));
        }
        #endregion

    }
}
