// Stand-in for the UI control library: a separator line among the items of an image list box.
namespace Bentley.UI.Controls.WinForms
{
    public class SeparatorListBoxItem
    {
        /// <summary>Whether the line is highlighted under the mouse like a selectable item.</summary>
        public bool DrawHotOnMouseOver { get; set; }

        public override string ToString ()
        {
            return "-";
        }
    }
}
