// Stand-in for the design-explorer framework: a tool box button that runs its action when clicked.
using System.Windows.Forms;
using Bentley.MicroStation.General;

namespace Bentley.DesignExplorer
{
    public class ProviderToolButton : ProviderToolItem
    {
        private readonly ToolStripButton m_button = new ToolStripButton ();

        public ProviderToolButton (IProvider providerIn, ProviderToolAction actionIn)
            : base (providerIn, actionIn)
        {
            m_button.Name = actionIn.Name;
            m_button.Text = string.IsNullOrEmpty (actionIn.Label) ? LocalizedText (actionIn.ToolTip) : LocalizedText (actionIn.Label);
            m_button.ToolTipText = LocalizedText (actionIn.ToolTip);
            m_button.Click += delegate { Execute (); };
        }

        public override ToolStripItem ToolItem { get { return m_button; } }
    }
}
