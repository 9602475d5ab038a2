// Stand-in for the DWG library: a growable list of polylines for a drawing context.
namespace Teigha.GraphicsInterface
{
    public class PolylineCollection : System.Collections.ObjectModel.Collection<Polyline>
    {
    }
}
