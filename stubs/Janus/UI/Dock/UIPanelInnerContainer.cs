// Stand-in for the Janus docking panels: the client area of a panel, where its controls go.
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
    public class UIPanelInnerContainer : Panel
    {
    }
}
