// Stand-in for the EC framework: part 100 imports the namespace Bentley.EC.Controls.ECBrowser and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.EC.Controls.ECBrowser
{
    public static class ECBrowserNamespace
    {
    }
}
