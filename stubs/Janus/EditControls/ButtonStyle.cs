// Stand-in for the Janus controls: the kind of a push button (plain or with a drop-down).
namespace Janus.Windows.EditControls
{
    public enum ButtonStyle
    {
        Normal, Button, DropDown, Split
    }
}
