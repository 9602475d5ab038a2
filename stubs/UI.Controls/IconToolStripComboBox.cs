// Stand-in for the UI control library: a tool strip combo box whose items (IconComboItem) show an image before their
// text.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class IconToolStripComboBox : ToolStripComboBox
    {
        public IconToolStripComboBox ()
        {
            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBox.DrawItem += HandleDrawItem;
        }

        /// <summary>The selected item; setting it selects that item.</summary>
        public IconComboItem CurrentItem
        {
            get { return SelectedItem as IconComboItem; }
            set { SelectedItem = value; }
        }

        private void HandleDrawItem (object sender, DrawItemEventArgs e)
        {
            e.DrawBackground ();
            if (e.Index >= 0)
            {
                object item = Items[e.Index];
                IconComboItem iconItem = item as IconComboItem;
                int x = e.Bounds.Left + (null == iconItem ? 0 : iconItem.Indent * 8);
                if (null != iconItem && null != iconItem.Image)
                {
                    e.Graphics.DrawImage (iconItem.Image, x, e.Bounds.Top, 16, 16);
                    x += 18;
                }
                TextRenderer.DrawText (e.Graphics, item.ToString (), e.Font, new System.Drawing.Point (x, e.Bounds.Top), e.ForeColor);
            }
            e.DrawFocusRectangle ();
        }
    }
}
