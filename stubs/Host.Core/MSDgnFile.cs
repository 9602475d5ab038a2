// Stand-in for the host program: the native design file, opaque to managed code. An MSDgnFile* is the handle of
// the file's model (ModelReference.MSDgnFileIntPtr).
namespace Bentley.Ustn
{
    public struct MSDgnFile
    {
    }
}
