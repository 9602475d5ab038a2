using System.CodeDom;
using System.Workflow.Activities.Rules;
using Bentley.ECObjects.Instance;
using Bentley.Rules;
using Xunit;

namespace Bentley.Rules.Tests
{
    public class RuleTarget
    {
        public int Count;
        public bool Done;
    }

    public class RuleJobTests
    {
        // A rule instance of the shipped schema: if {_1_} > 2 then Done = true, with parameter 1 = this.Count.
        internal static IECInstance CreateRuleInstance(string conditionSnippet, string parameterSnippet)
        {
            IECInstance rule = RuleClasses.Rule.CreateInstance();
            rule["Name"].StringValue = "CountRule";
            rule["Priority"].IntValue = 5;
            rule["Active"].NativeValue = true;
            IECStructValue condition = (IECStructValue)((IECArrayValue)rule["Conditions.Conditions"])[0];
            condition["Name"].StringValue = "CountAbove";
            condition["CodeSnippet"].StringValue = conditionSnippet;
            IECStructValue action = (IECStructValue)((IECArrayValue)rule["ThenActions.Actions"])[0];
            action["Name"].StringValue = "SetDone";
            action["LeftCodeSnippet"].StringValue = "this.Done";
            action["RightCodeSnippet"].StringValue = "true";
            action["IsAssignment"].NativeValue = true;
            IECStructValue parameter = (IECStructValue)((IECArrayValue)rule["CodeReplacements"])[0];
            parameter["ReplacementId"].IntValue = 1;
            parameter["ReplacementName"].StringValue = "Count";
            parameter["ReplacementType"].StringValue = "System.Int32";
            parameter["CodeSnippet"].StringValue = parameterSnippet;
            return rule;
        }

        [Fact]
        public void RuleModelReadsInstanceAndWritesItBack()
        {
            ECRule rule = new ECRule(CreateRuleInstance("{_1_} > 2", "this.Count"));
            Assert.Equal("CountRule", rule.Name);
            Assert.Equal(5, rule.Priority);
            Assert.True(rule.Active);
            SnippetStatement condition;
            Assert.True(rule.TryGetCondition(0, out condition));
            Assert.Equal(0, rule.GetIndexOfThenAction("SetDone"));
            Assert.True(rule.HasAllParametersSet());

            ECRule copy = new ECRule(rule.ConstructRuleInstance());
            Assert.True(copy.IsEqualTo(rule));
            copy.Priority = 1;
            Assert.False(copy.IsEqualTo(rule));
        }

        // A condition put first joins the old first one with And; a group's parameters used only in its text are
        // renumbered to the rule's free ids (its own parameter is 0 once loaded), and its text follows them.
        [Fact]
        public void ConditionsInsertedFirstOrAsAGroupStayJoinedAndNumbered()
        {
            ECRule rule = new ECRule(CreateRuleInstance("{_1_} > 2", "this.Count"));
            IECInstance first = RuleClasses.RuleConditionStatement.CreateInstance();
            first["Name"].StringValue = "Positive";
            first["CodeSnippet"].StringValue = "this.Count > 0";
            rule.InsertCondition(0, new SnippetStatement(first), true);
            SnippetStatement condition;
            Assert.True(rule.TryGetCondition(1, out condition));
            Assert.Equal(CombinationOperator.And, condition.Operator);

            IECInstance grouped = RuleClasses.RuleConditionStatement.CreateInstance();
            grouped["Name"].StringValue = "Between";
            grouped["CodeSnippet"].StringValue = "{_5_} < {_6_}";
            rule.AddStatementsAsGroup(new[] { new SnippetStatement(grouped) }, null, null);
            Assert.True(rule.TryGetCondition(2, out condition));
            Assert.Equal("{_1_} < {_2_}", condition.Statement["CodeSnippet"].StringValue);
        }

        [Fact]
        public void CompileFillsPlaceholdersAndBuildsCodeDom()
        {
            Rule rule = RuleFactory.CreateRule(new ECRule(CreateRuleInstance("{_1_} > 2", "this.Count")));
            Assert.Equal("CountRule", rule.Name);
            Assert.Equal(5, rule.Priority);
            CodeBinaryOperatorExpression test = (CodeBinaryOperatorExpression)((RuleExpressionCondition)rule.Condition).Expression;
            Assert.Equal(CodeBinaryOperatorType.GreaterThan, test.Operator);
            Assert.Equal("Count", ((CodePropertyReferenceExpression)test.Left).PropertyName);
            CodeAssignStatement assign = (CodeAssignStatement)((RuleStatementAction)rule.ThenActions[0]).CodeDomStatement;
            Assert.Equal(true, ((CodePrimitiveExpression)assign.Right).Value);
        }

        [Fact]
        public void ValidateAcceptsSoundRuleAndReportsUnknownName()
        {
            ECRuleValidationInformation info;
            bool valid = ECRuleValidationHelper.ValidateRule(new ECRule(CreateRuleInstance("{_1_} > 2", "this.Count")), new RuleValidation(typeof(RuleTarget), null), false, out info);
            Assert.True(valid, null == info ? null : info.ToString());

            Assert.False(ECRuleValidationHelper.ValidateRule(new ECRule(CreateRuleInstance("{_1_} > 2", "this.Missing")), new RuleValidation(typeof(RuleTarget), null), false, out info));
            Assert.Contains("Missing", info.ToString());
        }
    }
}
