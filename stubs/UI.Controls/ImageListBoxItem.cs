// Stand-in for the UI control library: an item of an image list box: its text, image and the caller's data.
namespace Bentley.UI.Controls.WinForms
{
    public class ImageListBoxItem
    {
        private string m_text;

        public ImageListBoxItem () : this (string.Empty)
        {
        }

        public ImageListBoxItem (string text)
        {
            m_text = text;
            ImageIndex = -1;
            Indent = true;
        }

        public ImageListBoxItem (string text, int imageIndex) : this (text)
        {
            ImageIndex = imageIndex;
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        /// <summary>Drawn in bold.</summary>
        public bool Emphasize { get; set; }

        public object Tag { get; set; }

        /// <summary>Releases what the item holds; the plain item holds nothing.</summary>
        public virtual void Dispose ()
        {
        }

        public object UserData { get; set; }

        public bool Indent { get; set; }

        public int ImageIndex { get; set; }

        public override string ToString ()
        {
            return m_text;
        }
    }
}
