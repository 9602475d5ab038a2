// Stand-in for the host program: a class the host creates once when its add-in's assembly is loaded.
using System;

namespace Bentley.Properties
{
    [AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class InstanceOnLoadAttribute : Attribute
    {
    }
}
