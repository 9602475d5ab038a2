// Stand-in for the DWG library: the managed wrapper of a native page's parameters.
namespace Teigha.GraphicsSystem
{
    [Runtime.Wrapper("OdGsPageParams")]
    public sealed class PageParams : Runtime.DisposableWrapper
    {
        public PageParams(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }

        internal unsafe OdGsPageParams* GetImpObj() { return (OdGsPageParams*)UnmanagedObject.ToPointer(); }
    }

    /// <summary>A native page's parameters, seen only through pointers.</summary>
    public struct OdGsPageParams { }
}
