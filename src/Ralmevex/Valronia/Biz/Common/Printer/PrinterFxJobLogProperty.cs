/*
 * Keeps an ordered list of key/value pairs for one job log entry, exposed to data contract
 * serialization. Internal code fills it through a constructor or AddProperty, and callers read it
 * back by key or as the whole list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    [DataContract]
    public class PrinterFxJobLogProperty
    {
        [DataMember]
        private readonly List<KeyValuePair<string, object>> objList;

        internal PrinterFxJobLogProperty()
        {
            objList = new List<KeyValuePair<string, object>>();
        }

        internal PrinterFxJobLogProperty(string key, object value)
        {
            objList = new List<KeyValuePair<string, object>> {new KeyValuePair<string, object>(key, value)};
        }

        public List<KeyValuePair<string, object>> GetAllKeyAndValues()
        {
            return objList;
        }

        public object GetProperty(string propertyKey)
        {
            // Keys may repeat, so the earliest added pair wins. A missing key gives null.
            return objList.Where(obj => obj.Key == propertyKey).Select(obj => obj.Value).FirstOrDefault();
        }

        internal void AddProperty(string key, object property)
        {
            objList.Add(new KeyValuePair<string, object>(key, property));
        }
    }
}
