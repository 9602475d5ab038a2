// Stand-in for the civil base system: the product's named toolbar images. The images themselves are not here: each
// name gets its own blank 16x16 placeholder, the same one each time it is asked for.
using System.Collections.Generic;
using System.Drawing;

namespace Bentley.Civil.BCSystem.ResourceManager
{
    public class NamedImageManager
    {
        private static readonly NamedImageManager s_instance = new NamedImageManager ();
        private readonly Dictionary<string, Image> m_images = new Dictionary<string, Image> ();

        public static NamedImageManager Instance
        {
            get { return s_instance; }
        }

        public Image GetImage (string name)
        {
            Image image;
            lock (m_images)
                if (!m_images.TryGetValue (name, out image))
                    m_images[name] = image = new Bitmap (16, 16);
            return image;
        }
    }
}
