// Stand-in for the DWG library: names the native class a managed wrapper stands for.
namespace Teigha.Runtime
{
    [System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = true)]
    public sealed class WrapperAttribute : System.Attribute
    {
        public WrapperAttribute(string wrappedClass) { WrappedClass = wrappedClass; }

        public string WrappedClass { get; }
    }
}
