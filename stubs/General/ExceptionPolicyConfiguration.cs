// Stand-in for the framework's general library: a scope in which the exception policies ignore exceptions; the
// policies here never act, so the scope only has to be disposable.
using System;

namespace Bentley.Exceptions
{
    public static class ExceptionPolicyConfiguration
    {
        private sealed class Scope : IDisposable
        {
            public void Dispose ()
            {
            }
        }

        /// <summary>Appends the messages of the exception's inner exceptions, one per line.</summary>
        public static void AppendInnerExceptionMessage (ref string message, Exception exception)
        {
            for (Exception inner = exception.InnerException; null != inner; inner = inner.InnerException)
                message += Environment.NewLine + inner.Message;
        }

        public static IDisposable StartIgnoringExceptions ()
        {
            return new Scope ();
        }
    }
}
