// Stand-in for the host program's COM-style object model: a handler called when the host's input
// loop goes idle.
namespace Bentley.Interop.MicroStationDGN
{
    public interface IEnterIdleEvent
    {
        void EnterIdle (int reserved);
    }
}
