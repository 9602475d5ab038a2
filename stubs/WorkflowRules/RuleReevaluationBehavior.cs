// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
namespace System.Workflow.Activities.Rules
{
    public enum RuleReevaluationBehavior { Never = 0, Always = 1 }
}
