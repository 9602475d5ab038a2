// Stand-in for the UI control library: an item of an icon combo box: its text, indent, image and the caller's data.
using System.Drawing;

namespace Bentley.UI.Controls.WinForms
{
    public class IconComboItem
    {
        public IconComboItem (string text, int indent, Image image, object tag)
        {
            Text = text;
            Indent = indent;
            Image = image;
            Tag = tag;
        }

        public string Text { get; set; }

        public int Indent { get; set; }

        public Image Image { get; set; }

        public object Tag { get; set; }

        public override string ToString ()
        {
            return Text;
        }
    }
}
