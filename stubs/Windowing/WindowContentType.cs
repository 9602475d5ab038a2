// Stand-in for the windowing/docking framework: what a panel holds.
namespace Bentley.Windowing
{
    public enum WindowContentType
    {
        Window = 0,
        Toolbar = 1,
    }
}
