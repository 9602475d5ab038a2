// Stand-in for the workflow rules library (System.Workflow): Mono ships only empty placeholder assemblies.
namespace System.Workflow.ComponentModel.Compiler
{
    public sealed class ValidationError
    {
        public ValidationError(string errorText, int errorNumber) { ErrorText = errorText; ErrorNumber = errorNumber; }
        public string ErrorText { get; private set; }
        public int ErrorNumber { get; private set; }
        public bool IsWarning { get; set; }
        public string PropertyName { get; set; }
        public override string ToString() { return string.Format("error {0}: {1}", ErrorNumber, ErrorText); }
    }
}
