// Stand-in for the windowing framework's DockLocation: where a docked panel sits. Holds the spellings the parts use.
namespace Bentley.Windowing
{
    public enum DockLocation
    {
        Floating = 0,
        Undocked = 1,
        Left = 2,
        Right = 3,
        Top = 4,
        Bottom = 5,
        Tabbed = 6,
        Filler = 7,
        Content = 8,
        DockLeft = 9
    }
}
