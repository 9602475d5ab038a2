// Stand-in for the DWG library: the managed wrapper of a native drawing database.
namespace Teigha.DatabaseServices
{
    [Runtime.Wrapper("OdDbDatabase")]
    public sealed class Database : Runtime.DisposableWrapper
    {
        public Database(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }

        internal unsafe OdDbDatabase* GetImpObj() { return (OdDbDatabase*)UnmanagedObject.ToPointer(); }
    }

    /// <summary>The native drawing database, seen only through pointers.</summary>
    public struct OdDbDatabase { }
}
