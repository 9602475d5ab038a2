// Stand-in for the host program: part 092 imports the namespace Bentley.Memory and calls none of its members; this
// type only makes the namespace exist.
namespace Bentley.Memory
{
    public static class MemoryNamespace
    {
    }
}
