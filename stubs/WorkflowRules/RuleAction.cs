// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
namespace System.Workflow.Activities.Rules
{
    public abstract class RuleAction
    {
        public abstract bool Validate(RuleValidation validator);
    }
}
