// Stand-in for the host program's COM-style object model: the events a locate command receives: each data point locates an element, the filter accepts it or not, then Accept.
namespace Bentley.Interop.MicroStationDGN
{
    public interface ILocateCommandEvents
    {
        void Start ();
        void LocateFilter (Element Element, ref Point3d Point, ref bool Accepted);
        void LocateReset ();
        void LocateFailed ();
        void Dynamics (ref Point3d Point, View View, MsdDrawingMode DrawMode);
        void Cleanup ();
        void Accept (Element Element, ref Point3d Point, View View);
    }
}
