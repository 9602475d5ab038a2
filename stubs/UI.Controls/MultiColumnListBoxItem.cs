// Stand-in for the UI control library: an item of a multi-column list box: per column a label, an image and a
// tool tip.
using System.Drawing;

namespace Bentley.UI.Controls.WinForms
{
    public class MultiColumnListBoxItem
    {
        public MultiColumnListBoxItem (int columnCount)
        {
            DisplayLabels = new string[columnCount];
            Images = new Image[columnCount];
            ToolTipStrings = new string[columnCount];
        }

        public string[] DisplayLabels { get; private set; }
        public Image[] Images { get; private set; }
        public string[] ToolTipStrings { get; private set; }

        /// <summary>Releases what the item holds; the plain item holds nothing.</summary>
        public virtual void Dispose ()
        {
        }
    }
}
