// Stand-in for the windowing/docking framework: where a panel docked into a zone goes.
namespace Bentley.Windowing.Docking
{
    public enum ZoneLocationType
    {
        Floating = 0,
        DockLeft = 1,
        DockBottom = 2,
        IntoZoneHostCad = 3,
        IntoZoneHostToolbar = 4,
        IntoZoneHostAutoHide = 5,
    }
}
