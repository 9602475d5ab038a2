// Stand-in for the UI control library: a list box whose items may carry an image from its image list.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class ImageListBox : ListBox
    {
        public ImageList ImageList { get; set; } = new ImageList ();
    }
}
