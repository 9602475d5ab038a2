// Stand-in for the host program: the native design file, opaque to managed code (only pointers to it are passed).
namespace Bentley
{
    public struct DgnFile
    {
        public int FileId;
    }
}
