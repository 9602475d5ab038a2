// Stand-in for the host program's COM-style object model: the events a primitive (placement) command receives.
namespace Bentley.Interop.MicroStationDGN
{
    public interface IPrimitiveCommandEvents
    {
        void Start ();
        void DataPoint (ref Point3d point, View view);
        void Dynamics (ref Point3d point, View view, MsdDrawingMode drawMode);
        void Reset ();
        void Cleanup ();
        void Keyin (string keyin);
    }
}
