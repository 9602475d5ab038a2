// Stand-in for the civil graphics library: a colour with transparency.
namespace Bentley.Civil.Graphics
{
    public struct TransparentColor
    {
    }
}
