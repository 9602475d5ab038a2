// Stand-in for the design-explorer framework: the dialog that shows the trees of its providers, a WinForms control
// named for the form it sits in, with an optional property grid.
using System.Windows.Forms;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.General;

namespace Bentley.DesignExplorer
{
    public class DesignExplorerDialog : UserControl
    {
        public DesignExplorerDialog (string formNameIn)
        {
            Name = formNameIn;
        }

        /// <summary>Whether the property grid shows below the trees.</summary>
        public bool ShowPropertyGrid { get; set; }

        /// <summary>The pane that shows the selected node's properties; none in the base.</summary>
        public virtual ECPropertyPane PropertyPane
        {
            get { return null; }
        }

        /// <summary>Told when a provider's tree is shown or hidden.</summary>
        protected virtual void ProviderVisibilityChanged (AbstractTreeProvider provider)
        {
        }

        /// <summary>The tool buttons a provider's panel carries; none in the base.</summary>
        protected virtual ProviderToolItem[] CreateProviderToolItems (IProvider providerIn)
        {
            return new ProviderToolItem[0];
        }

        /// <summary>The panel a provider's tree is shown in: a plain panel in the base.</summary>
        protected virtual Control CreateProviderPanel (IProvider providerIn)
        {
            return new Panel ();
        }
    }
}
