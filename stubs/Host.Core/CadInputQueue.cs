// Stand-in for the host program's COM-style object model: the input queue keyins are sent to; the
// stand-in runs a sent keyin at once through the loaded keyin tables.
namespace Bentley.Interop.MicroStationDGN
{
    public class CadInputQueue
    {
        public void SendKeyin (string keyin)
        {
            Bentley.Internal.MicroStation.HostSession.ProcessKeyin (keyin);
        }

        /// <summary>Queues a data point (master units of the active model) in a view (1 is the first view), as a click there.</summary>
        public void SendDataPoint (Point3d point, int view = 1)
        {
            Bentley.Internal.MicroStation.CadInputQueue.CadInput.SendDataPoint (point.ToUors (Bentley.Internal.MicroStation.ModelReference.Active), view);
        }
    }
}
