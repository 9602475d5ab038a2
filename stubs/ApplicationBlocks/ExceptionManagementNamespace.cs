// Stand-in for the exception management application block: part 017 imports the namespace
// Microsoft.ApplicationBlocks.ExceptionManagement and calls none of its members; this type only makes the namespace exist.
namespace Microsoft.ApplicationBlocks.ExceptionManagement
{
    public static class ExceptionManagementNamespace
    {
    }
}
