// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
namespace System.Workflow.Activities.Rules
{
    public enum RuleChainingBehavior { None = 0, UpdateOnly = 1, Full = 2 }
}
