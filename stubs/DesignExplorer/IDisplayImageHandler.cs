// Stand-in for the design-explorer framework: what gives a node's image.
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public interface IDisplayImageHandler
    {
        int GetImageIndex (NavigatorNode nodeIn, Bentley.UI.Controls.WinForms.ImageType imageTypeIn);
    }
}
