// Stand-in for the UI control library: an item of an image list box: its text, image and the caller's data.
namespace Bentley.UI.Controls.WinForms
{
    public class ImageListBoxItem
    {
        private readonly string m_text;

        public ImageListBoxItem (string text)
        {
            m_text = text;
            ImageIndex = -1;
            Indent = true;
        }

        public string Text
        {
            get { return m_text; }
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
