// Stand-in for the windowing/docking framework: the kinds of host zone.
namespace Bentley.Windowing.Docking
{
    public enum ZoneHostType
    {
        ToolbarHost = 0,
        AutoHideHost = 1,
        FloatingHost = 2,
        DocumentHost = 3,
        Toolbox = 4,
        SingleRight = 5,
        SingleBottom = 6,
        MultiTab = 7,
        /// <summary>An edge (or the centre) of the host window.</summary>
        CadHost = 8,
    }
}
