// Stand-in for the DWG library: the managed wrapper of a native dynamic-block property.
namespace Teigha.DatabaseServices
{
    [Runtime.Wrapper("OdDbDynBlockReferenceProperty")]
    public sealed class DynamicBlockReferenceProperty : Runtime.DisposableWrapper
    {
        internal DynamicBlockReferenceProperty(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}
