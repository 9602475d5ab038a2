using System;

namespace Bentley.GlobalPosition
{
    /// <summary>
    /// Attribute used to decorate a class that must have an instance
    /// Initialized SHortly after the GPS is loaded
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class InstanceOnLoadAttribute: Attribute
    {        
        // cTor
        public InstanceOnLoadAttribute() : base()
        {
        }
    }
}
