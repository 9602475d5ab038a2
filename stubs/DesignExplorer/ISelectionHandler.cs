// Stand-in for the design-explorer framework: a provider that keeps the host's selection set in step with the
// nodes selected in its tree.
using System.Collections.Generic;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer
{
    public interface ISelectionHandler
    {
        void ClearSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn);
        void AddToSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn);
        void RemoveFromSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn);
        void SynchToSelectionSet ();
    }
}
