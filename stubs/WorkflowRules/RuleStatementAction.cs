// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
using System.CodeDom;

namespace System.Workflow.Activities.Rules
{
    public class RuleStatementAction : RuleAction
    {
        public RuleStatementAction() { }
        public RuleStatementAction(CodeStatement codeDomStatement) { CodeDomStatement = codeDomStatement; }
        public RuleStatementAction(CodeExpression codeDomExpression) { CodeDomStatement = new CodeExpressionStatement(codeDomExpression); }

        public CodeStatement CodeDomStatement { get; set; }

        public override bool Validate(RuleValidation validator)
        {
            int before = validator.Errors.Count;
            validator.CheckStatement(CodeDomStatement);
            return validator.Errors.Count == before;
        }
    }
}
