// Stand-in for the EC framework's UI: the shared small image list of repository items; each image id gets a slot
// (a blank 16x16 placeholder) the first time it is asked for.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Controls
{
    public static class ImageServiceImageList
    {
        private static readonly ImageList s_smallImageList = new ImageList { ImageSize = new Size (16, 16) };
        private static readonly List<string> s_imageIds = new List<string> ();

        public static ImageList SmallImageList
        {
            get { return s_smallImageList; }
        }

        public static int GetImageIndex (RepositoryConnection connection, string imageId)
        {
            int index = s_imageIds.IndexOf (imageId ?? "");
            if (index >= 0)
                return index;
            s_imageIds.Add (imageId ?? "");
            s_smallImageList.Images.Add (new Bitmap (16, 16));
            return s_imageIds.Count - 1;
        }
    }
}
