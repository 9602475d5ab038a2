// Stand-in for the UI control library (design-explorer framework's tree): an image list whose images are found by name.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class NamedImageList
    {
        private readonly ImageList m_imageList = new ImageList ();
        private readonly Dictionary<string, int> m_indexByName = new Dictionary<string, int> ();

        public ImageList ImageList { get { return m_imageList; } }

        /// <summary>The index of the named image; -1 when it is not in the list.</summary>
        public int GetImageIndex (string name)
        {
            int index;
            return m_indexByName.TryGetValue (name, out index) ? index : -1;
        }

        public int AddNamedImage (string name, System.Drawing.Image image)
        {
            m_imageList.Images.Add (image);
            return m_indexByName[name] = m_imageList.Images.Count - 1;
        }

        public int AddNamedIcon (string name, System.Drawing.Icon icon)
        {
            m_imageList.Images.Add (icon);
            return m_indexByName[name] = m_imageList.Images.Count - 1;
        }
    }
}
