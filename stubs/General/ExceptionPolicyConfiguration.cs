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

        public static IDisposable StartIgnoringExceptions ()
        {
            return new Scope ();
        }
    }
}
