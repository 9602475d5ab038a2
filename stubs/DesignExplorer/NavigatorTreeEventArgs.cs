// Stand-in for the UI control library (design-explorer framework's tree): the node a tree event is about.
using Bentley.DesignExplorer;

namespace Bentley.UI.Controls.WinForms
{
    public class NavigatorTreeEventArgs : System.EventArgs
    {
        public readonly NavigatorNode Node;
        /// <summary>The nodes the event is about (the one node, or none).</summary>
        public readonly System.Collections.Generic.List<NavigatorNode> Nodes;

        public NavigatorTreeEventArgs (NavigatorNode node)
        {
            Node = node;
            Nodes = new System.Collections.Generic.List<NavigatorNode> ();
            if (null != node)
                Nodes.Add (node);
        }

        public NavigatorTreeEventArgs (System.Collections.Generic.List<NavigatorNode> nodes)
        {
            Nodes = nodes;
            Node = 0 < nodes.Count ? nodes[0] : null;
        }
    }
}
