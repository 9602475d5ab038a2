// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
namespace System.Workflow.Activities.Rules
{
    public abstract class RuleCondition
    {
        public abstract string Name { get; set; }
        public abstract bool Validate(RuleValidation validation);
    }
}
