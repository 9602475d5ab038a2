// Stand-in for the host program's COM-style object model: a point of three coordinates.
namespace Bentley.Interop.MicroStationDGN
{
    public struct Point3d
    {
        public double X;
        public double Y;
        public double Z;
    }
}
