// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
namespace System.Workflow.ComponentModel.Compiler
{
    public interface ITypeProvider
    {
        Type GetType(string name);
    }
}
