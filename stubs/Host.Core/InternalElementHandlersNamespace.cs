// Stand-in for the host program: part 008 imports the namespace Bentley.Internal.MicroStation.ElementHandlers and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Internal.MicroStation.ElementHandlers
{
    public static class InternalElementHandlersNamespace
    {
    }
}
