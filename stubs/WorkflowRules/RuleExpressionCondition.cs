// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
using System.CodeDom;
using System.Workflow.ComponentModel.Compiler;

namespace System.Workflow.Activities.Rules
{
    public class RuleExpressionCondition : RuleCondition
    {
        string m_name;

        public RuleExpressionCondition() { }
        public RuleExpressionCondition(CodeExpression expression) { Expression = expression; }
        public RuleExpressionCondition(string conditionName, CodeExpression expression) { m_name = conditionName; Expression = expression; }

        public CodeExpression Expression { get; set; }
        public override string Name { get { return m_name; } set { m_name = value; } }

        public override bool Validate(RuleValidation validation)
        {
            int before = validation.Errors.Count;
            Type type = validation.TypeOf(Expression);
            if (type != null && type != typeof(bool))
                validation.Errors.Add(new ValidationError("Condition expression must be of type Boolean, found " + type.Name + ".", 0x54C));
            return validation.Errors.Count == before;
        }
    }
}
