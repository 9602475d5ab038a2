// Stand-in for the Janus controls: how a group box draws its frame.
namespace Janus.Windows.EditControls
{
    public enum FrameStyle
    {
        Group, None, Top, Left, RightBottom, Etched, Flat, Thin
    }
}
