// Stand-in for the DWG library: the managed wrapper of a native block reference.
namespace Teigha.DatabaseServices
{
    [Runtime.Wrapper("OdDbBlockReference")]
    public class BlockReference : Entity
    {
        protected internal BlockReference(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}
