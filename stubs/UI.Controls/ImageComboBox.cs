// Stand-in for the UI control library: a combo box whose items show an image from its image list (an item's
// ImageIndex when it has one) before their text.
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class ImageComboBox : ComboBox
    {
        private readonly ImageList m_imageList = new ImageList ();

        public ImageComboBox ()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>The images the items show.</summary>
        public ImageList ImageList
        {
            get { return m_imageList; }
        }

        /// <summary>Whether an item's text may wrap onto more lines.</summary>
        public bool AllowItemTextWrapping { get; set; }

        protected override void OnDrawItem (DrawItemEventArgs e)
        {
            e.DrawBackground ();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                System.Reflection.PropertyInfo indexProperty = item.GetType ().GetProperty ("ImageIndex");
                int imageIndex = null == indexProperty ? -1 : (int)indexProperty.GetValue (item);
                int left = e.Bounds.Left + 2;
                if (imageIndex >= 0 && imageIndex < m_imageList.Images.Count)
                    e.Graphics.DrawImage (m_imageList.Images[imageIndex], left, e.Bounds.Top + (e.Bounds.Height - m_imageList.ImageSize.Height) / 2);
                left += m_imageList.ImageSize.Width + 4;
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | (AllowItemTextWrapping ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                TextRenderer.DrawText (e.Graphics, GetItemText (item), e.Font, new Rectangle (left, e.Bounds.Top, e.Bounds.Right - left, e.Bounds.Height), e.ForeColor, flags);
            }
            e.DrawFocusRectangle ();
            base.OnDrawItem (e);
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing)
                m_imageList.Dispose ();
            base.Dispose (disposing);
        }
    }
}
