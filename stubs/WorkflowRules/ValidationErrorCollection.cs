// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
using System.Collections.ObjectModel;

namespace System.Workflow.ComponentModel.Compiler
{
    public sealed class ValidationErrorCollection : Collection<ValidationError>
    {
        public bool HasErrors { get { foreach (ValidationError e in this) if (!e.IsWarning) return true; return false; } }
    }
}
