// Stand-in for the DWG library: how an offset curve's gaps are closed.
namespace Teigha.Geometry
{
    public enum OffsetCurveExtensionType
    {
        Fillet = 0,
        Chamfer = 1,
        Extend = 2
    }
}
