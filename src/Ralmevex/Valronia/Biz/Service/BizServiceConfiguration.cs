/*
 * Holds a service's Class and Assembly names and a list of named string properties. SetProperty
 * appends without replacing, so with duplicate names GetProperty returns the first value added.
 * GetProperty returns null when no name matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Service
{
    public class BizServiceConfiguration
    {
        private readonly List<BizProperty> propertyList;

        public string Class { get; set; }
        public string Assembly { get; set; }

        public BizServiceConfiguration()
        {
            propertyList = new List<BizProperty>();
        }

        public string GetProperty(string name)
        {
            return (from property in propertyList where property.Name == name select property.Value).FirstOrDefault();
        }

        internal void SetProperty(string name, string value)
        {
            propertyList.Add(new BizProperty() { Name = name, Value = value });
        }
    }
}
