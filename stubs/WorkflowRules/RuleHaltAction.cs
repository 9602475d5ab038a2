// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
namespace System.Workflow.Activities.Rules
{
    public class RuleHaltAction : RuleAction
    {
        public override bool Validate(RuleValidation validator) { return true; }
        public override string ToString() { return "Halt"; }
    }
}
