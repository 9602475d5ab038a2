// Stand-in for the design-explorer framework: one item of a provider's tool box, running its action on the nodes
// selected in the provider's tree.
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.MicroStation.General;

namespace Bentley.DesignExplorer
{
    public abstract class ProviderToolItem
    {
        private readonly IProvider m_provider;
        private readonly ProviderToolAction m_action;

        protected ProviderToolItem (IProvider providerIn, ProviderToolAction actionIn)
        {
            m_provider = providerIn;
            m_action = actionIn;
        }

        public IProvider Provider { get { return m_provider; } }
        public ProviderToolAction Action { get { return m_action; } }
        public abstract ToolStripItem ToolItem { get; }

        public bool Enable
        {
            get { return ToolItem.Enabled; }
            set { ToolItem.Enabled = value; }
        }

        /// <summary>Runs the action on the nodes selected in the provider's tree; -1 when the item is disabled.</summary>
        public int Execute ()
        {
            if (!Enable || null == m_action)
                return -1;
            INavigatorTreeProvider treeProvider = m_provider as INavigatorTreeProvider;
            List<NavigatorNode> nodes = null == treeProvider || null == treeProvider.NavigatorTree ? new List<NavigatorNode> () : treeProvider.NavigatorTree.GetSelectedNavigatorNodes ();
            return m_action.Execute (nodes);
        }

        protected string LocalizedText (string text)
        {
            return null == m_action.StringLocalizer || string.IsNullOrEmpty (text) ? text : m_action.StringLocalizer.GetLocalizedString (text);
        }
    }
}
