// Stand-in for the EC object framework: marks a class the framework finds and creates as an extension (a provider).
using System;

namespace Bentley.ECSystem.Extensibility
{
    [AttributeUsage (AttributeTargets.Class, Inherited = false)]
    public sealed class ECExtensionAttribute : Attribute
    {
    }
}
