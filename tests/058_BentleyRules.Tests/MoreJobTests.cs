using System.Collections.Generic;
using System.Workflow.Activities.Rules;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Rules;
using Xunit;

namespace Bentley.Rules.Tests
{
    public class MoreJobTests
    {
        static ECRule Rule(string name, int priority)
        {
            ECRule rule = new ECRule(RuleJobTests.CreateRuleInstance("{_1_} > 2", "this.Count"));
            rule.Name = name;
            rule.Priority = priority;
            return rule;
        }

        [Fact]
        public void OrderingSortsByPriorityThenNameAndInsertRenumbers()
        {
            ECRuleSet set = new ECRuleSet("Set", "", RuleChainingBehavior.Full,
                new List<ECRule> { Rule("B", 5), Rule("C", 9), Rule("A", 5) });
            Assert.Equal(new[] { "C", "A", "B" }, new[] { set.Rules[0].Name, set.Rules[1].Name, set.Rules[2].Name });

            ECRule inserted = Rule("D", 0);
            set.Rules.Insert(2, inserted);
            Assert.Equal(2, set.Rules.IndexOf(inserted));
            Assert.True(set.Rules[1].Priority > inserted.Priority && inserted.Priority > set.Rules[3].Priority);
            Assert.True(set.Rules[0].Priority > set.Rules[1].Priority);
        }

        [Fact]
        public void RuleSetChainingSurvivesItsInstance()
        {
            ECRuleSet set = new ECRuleSet("Set", "", RuleChainingBehavior.Full, new List<ECRule> { Rule("A", 5) });
            Assert.Equal(RuleChainingBehavior.Full, new ECRuleSet(set.ConstructRuleSetInstance()).ChainingBehavior);
        }

        [Fact]
        public void ParametersContextReadWrittenAndValueSetOnStatement()
        {
            string context = ParameterSelectorContextHelper.SetSchemaName("", "ECRules.01.00");
            context = ParameterSelectorContextHelper.SetClassName(context, "Rule");
            context = ParameterSelectorContextHelper.SetClassName(context, "RuleSet");
            string value;
            Assert.True(ParameterSelectorContextHelper.TryGetSchemaName(context, out value));
            Assert.Equal("ECRules.01.00", value);
            Assert.True(ParameterSelectorContextHelper.TryGetClassName(context, out value));
            Assert.Equal("RuleSet", value);
            Assert.False(ParameterSelectorContextHelper.TryGetPropertyName(context, out value));

            IECInstance rule = RuleJobTests.CreateRuleInstance("{_1_} > 2", "this.Count");
            IECNamedValueContainer parameter = (IECStructValue)((IECArrayValue)rule["CodeReplacements"])[0];
            Assert.True(ParameterSelectorHelper.TrySetParameterValue(ref parameter, "this.Total", null));
            Assert.Equal("this.Total", System.Linq.Enumerable.First(new ECRule(rule).GetParameterEnumerator)["CodeSnippet"].StringValue);
            Assert.False(ParameterSelectorHelper.TrySetParameterValue(ref parameter, "", "x"));
        }

        [Fact]
        public void RuleCodeComparesWithToleranceAndReadsValues()
        {
            ECClass segment = new ECClass("Segment");
            segment.Add(new ECProperty("Width", Bentley.ECObjects.ECObjects.DoubleType));
            IECInstance a = segment.CreateInstance();
            IECInstance b = segment.CreateInstance();
            a["Width"].DoubleValue = 2.0;
            b["Width"].DoubleValue = 2.05;
            Assert.True(InstanceHelper.PropertyValuesAreEqual(a["Width"], b["Width"], 0.1, false));
            Assert.False(InstanceHelper.PropertyValuesAreEqual(a["Width"], b["Width"], 0.01, false));
            Assert.Equal(2.05, PropertyValueHelper.GetValue(b, "Width", null, -1.0));
            Assert.Equal(-1.0, PropertyValueHelper.GetValue(b, "Height", null, -1.0));
        }

        [Fact]
        public void RuleCodeSetsAValueByItsBarePropertyName()
        {
            ECClass pier = new ECClass("Pier");
            pier.Add(new ECProperty("Depth", Bentley.ECObjects.ECObjects.DoubleType));
            IECInstance instance = pier.CreateInstance();
            PropertyValueHelper.SetPropertyValue(instance, "Depth", null, 3.5);
            Assert.Equal(3.5, instance["Depth"].DoubleValue);
        }
    }
}
