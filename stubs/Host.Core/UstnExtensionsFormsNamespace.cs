// Stand-in for the host program: part 008 imports the namespace Bentley.UstnExtensions.Interfaces.Windows.Forms and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.UstnExtensions.Interfaces.Windows.Forms
{
    public static class UstnExtensionsFormsNamespace
    {
    }
}
