// Stand-in for the design-explorer framework: a node or provider that takes pasted or dropped data.
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer
{
    public interface IClipboardTargetHandler
    {
        DataObjectAcceptLocation CanAcceptDataObject (NavigatorTree treeIn, NavigatorNode nodeIn, IDataObject dataObjectIn, double acceptPositionIn, DataObjectAcceptEffect effectIn);
        int AcceptData (NavigatorTree treeIn, NavigatorNode nodeIn, IDataObject dataObjectIn, DataObjectAcceptLocation acceptLocationIn, DataObjectAcceptEffect effectIn);
    }
}
