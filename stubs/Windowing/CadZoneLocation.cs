// Stand-in for the windowing/docking framework: the CAD zones of the host window. The edges share the host's dock
// codes (left 1, right 2, top 3, bottom 4, centre 6).
namespace Bentley.Windowing.Docking
{
    public enum CadZoneLocation
    {
        LeftCadZone = 1,
        RightCadZone = 2,
        TopCadZone = 3,
        BottomCadZone = 4,
        Content = 6,
        ClientArea = 7,
        Viewspace = 8,
    }
}
