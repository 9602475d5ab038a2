// Stand-in for the framework's general library: the policy every throw passes through; it hands the exception back.
using System;

namespace Bentley.Exceptions
{
    public static class ThrowingPolicy
    {
        public static T Apply<T> (T exception) where T : Exception
        {
            return exception;
        }
    }
}
