// Stand-in for the DWG library: the exception its wrappers throw, carrying an error status.
namespace Teigha.Runtime
{
    public class Exception : System.Exception
    {
        public Exception() : this(ErrorStatus.OK) { }

        public Exception(ErrorStatus value) : base(value.ToString()) { ErrorStatus = value; }

        public Exception(ErrorStatus value, string message) : base(message) { ErrorStatus = value; }

        public ErrorStatus ErrorStatus { get; }
    }
}
