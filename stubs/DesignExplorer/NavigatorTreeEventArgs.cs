// Stand-in for the UI control library (design-explorer framework's tree): the node a tree event is about.
using Bentley.DesignExplorer;

namespace Bentley.UI.Controls.WinForms
{
    public class NavigatorTreeEventArgs : System.EventArgs
    {
        public readonly NavigatorNode Node;

        public NavigatorTreeEventArgs (NavigatorNode node)
        {
            Node = node;
        }
    }
}
