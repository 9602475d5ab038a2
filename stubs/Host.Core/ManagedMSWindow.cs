// Stand-in for the host program: a host window (a view or dialog) that document calls may be made for.
namespace Bentley.Internal.MicroStation
{
    public class MSWindow
    {
    }
}
