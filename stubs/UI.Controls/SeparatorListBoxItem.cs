// Stand-in for the UI control library: a separator line among the items of an image list box.
namespace Bentley.UI.Controls.WinForms
{
    public class SeparatorListBoxItem
    {
        public override string ToString ()
        {
            return "-";
        }
    }
}
