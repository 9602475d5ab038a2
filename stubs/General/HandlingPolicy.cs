// Stand-in for the framework's general library: the policy every caught exception passes through; it logs nothing
// and lets the caller go on.
using System;

namespace Bentley.Exceptions
{
    public static class HandlingPolicy
    {
        public static void Apply (Exception exception)
        {
        }
    }
}
