// Stand-in for the civil base system: the attribute that marks a plug-in class; derived attributes name a kind of
// plug-in and the plug-in manager creates every class that carries one.
using System;

namespace Bentley.Civil.BCSystem
{
    [AttributeUsage (AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class CivilPlugInAttribute : Attribute
    {
    }
}
