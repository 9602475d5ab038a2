// Stand-in for the DWG library: the base of graphical database objects.
using System;

namespace Teigha.DatabaseServices
{
    [Runtime.Wrapper("OdDbEntity")]
    public abstract class Entity : DBObject
    {
        protected internal Entity(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}
