// Stand-in for the DWG library: the managed wrapper of a native run-time class description.
using System;

namespace Teigha.Runtime
{
    [Wrapper("OdRxClass")]
    public class RXClass : RXObject
    {
        protected internal RXClass(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }

        internal new unsafe OdRxClass* GetImpObj() { return (OdRxClass*)UnmanagedObject.ToPointer(); }
    }

    /// <summary>The native run-time class, seen only through pointers.</summary>
    public struct OdRxClass { }
}
