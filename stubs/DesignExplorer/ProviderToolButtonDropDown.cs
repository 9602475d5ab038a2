// Stand-in for the design-explorer framework: a tool button with a drop-down list of actions (an action with no name
// is a separator); the button runs its own action, an entry runs its action.
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.MicroStation.General;

namespace Bentley.DesignExplorer
{
    public class ProviderToolButtonDropDown : ProviderToolItem
    {
        private readonly ToolStripSplitButton m_button = new ToolStripSplitButton ();
        private readonly List<ProviderToolAction> m_actions;

        public ProviderToolButtonDropDown (IProvider providerIn, ProviderToolAction actionIn, List<ProviderToolAction> dropDownActions)
            : base (providerIn, actionIn)
        {
            m_actions = new List<ProviderToolAction> (dropDownActions);
            m_button.Name = actionIn.Name;
            m_button.Text = string.IsNullOrEmpty (actionIn.Label) ? LocalizedText (actionIn.ToolTip) : LocalizedText (actionIn.Label);
            m_button.ToolTipText = LocalizedText (actionIn.ToolTip);
            m_button.ButtonClick += delegate { Execute (); };
            foreach (ProviderToolAction action in dropDownActions)
            {
                if (string.IsNullOrEmpty (action.Name) && string.IsNullOrEmpty (action.Label))
                {
                    m_button.DropDownItems.Add (new ToolStripSeparator ());
                    continue;
                }
                ProviderToolAction entryAction = action;
                ToolStripMenuItem item = new ToolStripMenuItem (null == action.StringLocalizer ? action.Label : action.StringLocalizer.GetLocalizedString (action.Label));
                item.Name = action.Name;
                item.Click += delegate { Execute (entryAction); };
                m_button.DropDownItems.Add (item);
            }
        }

        public override ToolStripItem ToolItem { get { return m_button; } }

        /// <summary>The drop-down's actions, in order.</summary>
        public List<ProviderToolAction> Actions { get { return m_actions; } }

        public IList<ToolStripItem> DropDownItems
        {
            get
            {
                List<ToolStripItem> items = new List<ToolStripItem> ();
                foreach (ToolStripItem item in m_button.DropDownItems)
                    items.Add (item);
                return items;
            }
        }

        private int Execute (ProviderToolAction action)
        {
            INavigatorTreeProvider treeProvider = Provider as INavigatorTreeProvider;
            List<NavigatorNode> nodes = null == treeProvider || null == treeProvider.NavigatorTree ? new List<NavigatorNode> () : treeProvider.NavigatorTree.GetSelectedNavigatorNodes ();
            return action.Execute (nodes);
        }
    }
}
