// Stand-in for the Janus controls: where a group box draws its caption.
namespace Janus.Windows.EditControls
{
    public enum TextAlignment
    {
        Near, Center, Far
    }
}
