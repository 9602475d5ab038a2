// Stand-in for the DWG library: the managed wrapper of a native lightweight polyline.
namespace Teigha.DatabaseServices
{
    [Runtime.Wrapper("OdDbPolyline")]
    public class Polyline : Entity
    {
        protected internal Polyline(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}
