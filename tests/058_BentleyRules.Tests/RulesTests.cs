using System.CodeDom;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Rules;
using CodeDomExpParser;
using Xunit;

namespace Bentley.Rules.Tests
{
    public class RulesTests
    {
        [Fact]
        public void RuleSchemaLoadsFromTheEmbeddedDeflatedResource()
        {
            IECSchema schema = RuleClasses.RuleSchema();
            Assert.Equal("ECRules", schema.Name);
            Assert.Equal("Rule", RuleClasses.Rule.Name);

            // A rule set holds rules as struct array members, each with its condition group.
            IECInstance ruleSet = RuleClasses.RuleSet.CreateInstance();
            IECArrayValue rules = (IECArrayValue)ruleSet["Rules"];
            ((IECStructValue)rules[0])["Name"].StringValue = "First";
            IECArrayValue conditions = (IECArrayValue)((IECStructValue)rules[0])["Conditions.Conditions"];
            ((IECStructValue)conditions[0])["CodeSnippet"].StringValue = "this.Count > 2";
            Assert.Equal("First", ruleSet["Rules[0].Name"].StringValue);
            Assert.Equal("this.Count > 2", ruleSet["Rules[0].Conditions.Conditions[0].CodeSnippet"].StringValue);
        }

        [Fact]
        public void ParserBuildsCodeDomWithPrecedenceImplicitThisAndTypes()
        {
            Parser parser = new Parser();
            parser.RecognizedTypes.Add("Math", new CodeTypeReference("System.Math", CodeTypeReferenceOptions.GlobalReference));

            // && binds tighter than ||; a bare name is a member of this; a recognized type is a type reference.
            CodeBinaryOperatorExpression or = (CodeBinaryOperatorExpression)parser.ParseExpression("Count > 2 || Math.Abs(-Width) < 1.5 && !Done");
            Assert.Equal(CodeBinaryOperatorType.BooleanOr, or.Operator);
            CodePropertyReferenceExpression count = (CodePropertyReferenceExpression)((CodeBinaryOperatorExpression)or.Left).Left;
            Assert.IsType<CodeThisReferenceExpression>(count.TargetObject);
            CodeBinaryOperatorExpression and = (CodeBinaryOperatorExpression)or.Right;
            Assert.Equal(CodeBinaryOperatorType.BooleanAnd, and.Operator);
            CodeMethodInvokeExpression abs = (CodeMethodInvokeExpression)((CodeBinaryOperatorExpression)and.Left).Left;
            Assert.Equal("System.Math", ((CodeTypeReferenceExpression)abs.Method.TargetObject).Type.BaseType);
            Assert.Equal(1.5, ((CodePrimitiveExpression)((CodeBinaryOperatorExpression)and.Left).Right).Value);
            Assert.Equal(false, ((CodePrimitiveExpression)((CodeBinaryOperatorExpression)and.Right).Right).Value);

            // Text after a complete expression and unknown characters are errors.
            Assert.Throws<UnexpectedTokenException>(() => parser.ParseExpression("Count 2"));
            Assert.Throws<InvalidTokenException>(() => parser.ParseExpression("Count # 2"));
        }
    }
}
