// Stand-in for the DWG library: the managed wrapper of a native DWF page's data.
namespace Teigha.Export_Import
{
    [Runtime.Wrapper("DwfPageData")]
    public sealed class DWFPageData : Runtime.DisposableWrapper
    {
        public DWFPageData(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }

        internal unsafe DwfPageData* GetImpObj() { return (DwfPageData*)UnmanagedObject.ToPointer(); }
    }

    /// <summary>A native DWF page's data, seen only through pointers.</summary>
    public struct DwfPageData { }
}
