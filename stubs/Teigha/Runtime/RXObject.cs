// Stand-in for the DWG library: the managed wrapper of the native run-time object.
using System;

namespace Teigha.Runtime
{
    [Wrapper("OdRxObject")]
    public abstract class RXObject : DisposableWrapper
    {
        protected RXObject() { }

        protected internal RXObject(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }

        internal unsafe OdRxObject* GetImpObj() { return (OdRxObject*)UnmanagedObject.ToPointer(); }
    }

    /// <summary>The native run-time object, seen only through pointers.</summary>
    public struct OdRxObject { }
}
