/*
 * Holds a named group of Property entries; PropertyList starts as an empty list, so it is non-null
 * until a caller assigns null.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Collect
{
    //采集条件（condition节点）
    public class PropertyInfo
    {
        private string _name;
        private List<Property> _propertyList = new List<Property>();
        public string Name { get => _name; set => _name = value; }
        public List<Property> PropertyList { get => _propertyList; set => _propertyList = value; }
    }
}
