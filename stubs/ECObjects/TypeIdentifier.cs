// Stand-in for the EC object framework's expressions: names the .NET type whose static methods a symbol calls.
using System;

namespace Bentley.ECObjects.Expressions
{
    public class TypeIdentifier
    {
        public TypeIdentifier (Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
