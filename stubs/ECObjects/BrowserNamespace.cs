// Stand-in for the EC framework: part 017 imports the namespace Bentley.EC.Controls.Browser and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.EC.Controls.Browser
{
    public static class BrowserNamespace
    {
    }
}
