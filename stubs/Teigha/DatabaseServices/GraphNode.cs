// Stand-in for the DWG library: the managed wrapper of a native graph node.
namespace Teigha.DatabaseServices
{
    [Runtime.Wrapper("OdDbGraphNode")]
    public class GraphNode : Runtime.DisposableWrapper
    {
        protected internal GraphNode(System.IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete) { }
    }
}
