// Stand-in for the design-explorer framework: the package's entry point: images by name and localized strings.
using System.Resources;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer.DesignExplorerPackage
{
    public class DesignExplorer
    {
        private static readonly DesignExplorer s_instance = new DesignExplorer ();

        public static DesignExplorer Get ()
        {
            return s_instance;
        }

        /// <summary>The index of the named image, added by the handler on first use; -1 when it has none.</summary>
        public int GetImageIndexFromName (NamedImageList imageList, IImageHandler imageHandler, string name)
        {
            if (null == imageList)
                return -1;
            int index = imageList.GetImageIndex (name);
            if (-1 == index && null != imageHandler)
                index = imageHandler.AddNamedImage (imageList, name);
            return index;
        }

        /// <summary>The text of the key in the resources; the key itself when they hold none.</summary>
        public string GetLocalizedString (ResourceManager resources, string key)
        {
            string text = null == resources || null == key ? null : resources.GetString (key);
            return text ?? key;
        }
    }
}
