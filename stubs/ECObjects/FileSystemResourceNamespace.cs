// Stand-in for the EC framework: part 017 imports the namespace Bentley.EC.Persistence.FileSystemResource and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.EC.Persistence.FileSystemResource
{
    public static class FileSystemResourceNamespace
    {
    }
}
