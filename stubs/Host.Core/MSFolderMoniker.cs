// Stand-in for the host program: a folder moniker block, opaque to managed code (only pointers to it are passed).
namespace Bentley.Internal.MicroStation
{
    public class MSFolderMoniker
    {
    }
}
