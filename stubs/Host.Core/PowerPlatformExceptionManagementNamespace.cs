// Stand-in for the host program: part 008 imports the namespace Bentley.PowerPlatform.ExceptionManagement and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.PowerPlatform.ExceptionManagement
{
    public static class PowerPlatformExceptionManagementNamespace
    {
    }
}
