using System.Drawing;

namespace Bentley.ViewAttributesDialog
{
    internal sealed partial class Utils
    {
        /// <summary>
        /// The named icon at the requested size; the icons are not shipped, so it is a blank placeholder.
        /// </summary>
        public static Bitmap GetIconByName (string name, ref Size iconSize)
        {
            return new Bitmap (iconSize.Width, iconSize.Height);
        }
    }
}
