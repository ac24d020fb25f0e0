/*
 * Holds the filter conditions for one aggregation as a map from each key to a list of values, plus
 * a separate list of data rows. The setters store the caller's objects by reference, without
 * copying them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Aggregate;

namespace Ralmevex.Valronia.Biz.Aggregate
{
    public class AggregateCondition : IAggregateCondition
    {
        Dictionary<string, List<string> > conditions = new Dictionary<string, List<string> >();

        private List<Dictionary<string, string>> _data = new List<Dictionary<string, string>>();

        public void SetCondition(Dictionary<String, List<String> > condition)
        {
            conditions = condition;
        }

        public List<Dictionary<string, string>> GetData()
        {
            return _data;
        }

        public void SetData(List<Dictionary<string, string>> data)
        {
            _data = data;
        }

        public void SetCondition(Dictionary<string, string> condition)
        {
            // Each value is wrapped in a one-element list, so {"Area":"North"} becomes
            // {"Area":["North"]}. The new dictionary replaces every condition held before.
            SetCondition(condition.ToDictionary(con => con.Key, con => new List<string> { con.Value }));
        }

        public Dictionary<String, List<String> > GetCondition()
        {
            return conditions;
        }

        public void Add(String key, List<String> value)
        {
            // Dictionary.Add throws ArgumentException when the key already exists, so adding the
            // same key twice fails instead of merging the two lists.
            conditions.Add(key, value);
        }

        public void Add(String key, String value)
        {
            List<String> listValue = new List<String> { value };
            this.Add(key, (listValue));
        }

        public List<String> Get(String key)
        {
            // A missing key gives a new list holding one empty string, never null, so callers can
            // read element 0 without a check.
            if (conditions.ContainsKey(key))
                return conditions[key];
            return new List<String> { String.Empty };
        }
    }
}
