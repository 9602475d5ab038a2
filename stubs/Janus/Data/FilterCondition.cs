// Stand-in for the Janus controls: a condition comparing a text with a value, joined with further conditions by
// And/Or in the order they were added.
using System;
using System.Collections.Generic;
using Janus.Windows.GridEX;

namespace Janus.Data
{
    public abstract class FilterCondition
    {
        private readonly List<KeyValuePair<LogicalOperator, FilterCondition>> conditions = new List<KeyValuePair<LogicalOperator, FilterCondition>> ();

        protected FilterCondition (ConditionOperator conditionOperator, object value1)
        {
            ConditionOperator = conditionOperator;
            Value1 = value1;
        }

        public ConditionOperator ConditionOperator { get; private set; }

        public object Value1 { get; private set; }

        public void AddCondition (LogicalOperator logicalOperator, FilterCondition condition)
        {
            conditions.Add (new KeyValuePair<LogicalOperator, FilterCondition> (logicalOperator, condition));
        }

        public bool Evaluate (object row)
        {
            bool result = Test (row);
            foreach (var item in conditions)
                result = item.Key == LogicalOperator.And ? result && item.Value.Evaluate (row) : result || item.Value.Evaluate (row);
            return result;
        }

        protected abstract bool Test (object row);

        protected bool Compare (string text, bool ignoreCase)
        {
            string value = Convert.ToString (Value1);
            StringComparison comparison = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
            switch (ConditionOperator)
            {
                case ConditionOperator.Equal: return string.Equals (text, value, comparison);
                case ConditionOperator.NotEqual: return !string.Equals (text, value, comparison);
                case ConditionOperator.Contains: return text.IndexOf (value, comparison) >= 0;
                case ConditionOperator.BeginsWith: return text.StartsWith (value, comparison);
                default: return text.EndsWith (value, comparison);
            }
        }
    }
}
