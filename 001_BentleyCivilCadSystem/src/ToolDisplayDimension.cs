/*
 * Selects whether a tool shows in 2D, 3D or both.
 */
namespace Bentley.Civil.CadSystem
{
    public enum ToolDisplayDimension
    {
        Both = 0,
        Only2d = 2,
        Only3d = 3,
    }
}
