using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Collect;

namespace Ralmevex.Valronia.Biz.Collect
{
    //采集条件设定（按下标保存条件的副本）
    public class CollectConditionSettingImpl : ICollectConditionSetting
    {
        private int _index;
        private List<PropertyInfo> _conditon = new List<PropertyInfo>();
        public int Index { get => _index; set => _index = value; }
        public List<PropertyInfo> Conditon { get => _conditon; set => _conditon = value; }

        /// <summary>
        /// The value of the first property named key, in any condition; null when there is none.
        /// </summary>
        public string GetProperty(string key)
        {
            Property property = _conditon.SelectMany(info => info.PropertyList).FirstOrDefault(p => p.Name == key);
            return property == null ? null : property.Value;
        }

        /// <summary>
        /// Sets the property named key in every condition, adding it where it is missing.
        /// </summary>
        public void SetProperty(string key, string value)
        {
            foreach (PropertyInfo info in _conditon)
            {
                Property property = info.PropertyList.FirstOrDefault(p => p.Name == key);
                if (property == null)
                {
                    property = new Property { Name = key };
                    info.PropertyList.Add(property);
                }
                property.Value = value;
            }
        }
    }
}
