// Stand-in for the windowing/docking framework: how a content zone is placed.
namespace Bentley.Windowing.Docking
{
    public enum ZoneState
    {
        Floating = 0,
        Docked = 1,
        Nested = 2,
        Filler = 3,
        /// <summary>Docked in a CAD zone of the host window.</summary>
        CadDocked = Docked,
    }
}
