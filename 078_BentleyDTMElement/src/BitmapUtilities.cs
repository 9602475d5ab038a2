using System.Drawing;
using Bentley.DesignExplorer;
using Bentley.UI.Controls.WinForms;

namespace Bentley.Civil.DTM.Element
{
    /// <summary>
    /// The terrain nodes' images in the tree's named image list. The images are blank placeholders: the shown one,
    /// and a lighter one for a hidden component.
    /// </summary>
    internal static class BitmapUtilities
    {
        /// <summary>The index of the image in the node's tree; -1 when the node is in no tree.</summary>
        internal static int GetImageIndex (NavigatorNode node, ImageType imageType, string imageName, bool visible)
        {
            if (null == node || null == node.NavigatorTree || null == imageName)
                return -1;
            NamedImageList images = node.NavigatorTree.NamedImageList;
            string name = visible ? imageName : imageName + "Hidden";
            int index = images.GetImageIndex (name);
            if (-1 != index)
                return index;
            Bitmap bitmap = new Bitmap (16, 16);
            using (Graphics graphics = Graphics.FromImage (bitmap))
                graphics.Clear (visible ? Color.White : Color.Gainsboro);
            return images.AddNamedImage (name, bitmap);
        }
    }
}
