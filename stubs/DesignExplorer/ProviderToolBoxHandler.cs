// Stand-in for the design-explorer framework: a provider's tool box, a ToolStrip of the handler's tool items and
// its panel (a list: under a drop-down button).
using System;
using System.Windows.Forms;
using Bentley.MicroStation.General;

namespace Bentley.DesignExplorer
{
    public abstract class ProviderToolBoxHandler : IProviderToolBoxHandler, IDisposable
    {
        protected ProviderToolItem[] m_toolItems;

        protected virtual ProviderToolItem[] CreateProviderToolItems (IProvider providerIn)
        {
            return new ProviderToolItem[0];
        }

        /// <summary>The items of the tool box made last (made now when there is none yet).</summary>
        public ProviderToolItem[] GetProviderToolItems (IProvider providerIn)
        {
            if (null == m_toolItems)
                m_toolItems = CreateProviderToolItems (providerIn) ?? new ProviderToolItem[0];
            return m_toolItems;
        }

        protected virtual Control CreateProviderPanel (IProvider providerIn)
        {
            return null;
        }

        public ToolStrip CreateToolBox (IProvider providerIn)
        {
            ToolStrip toolStrip = new ToolStrip ();
            m_toolItems = CreateProviderToolItems (providerIn) ?? new ProviderToolItem[0];
            foreach (ProviderToolItem item in m_toolItems)
                toolStrip.Items.Add (item.ToolItem);
            Control panel = CreateProviderPanel (providerIn);
            TreeView list = panel as TreeView;
            if (null != list)
            {
                // A list (a drop-down handler's tree) opens at its own size under a drop-down button, which names the
                // entry picked and closes.
                ToolStripDropDownButton dropDownButton = new ToolStripDropDownButton ();
                dropDownButton.DropDown = new ToolStripDropDown ();
                // The drop-down, which the button leaves, goes with it: the list's host is not left to the finalizer.
                dropDownButton.Disposed += delegate { dropDownButton.DropDown.Dispose (); };
                dropDownButton.DropDownItems.Add (new ToolStripControlHost (list));
                list.AfterSelect += delegate (object sender, TreeViewEventArgs e)
                {
                    dropDownButton.Text = e.Node.Text;
                    dropDownButton.HideDropDown ();
                };
                toolStrip.Items.Add (dropDownButton);
            }
            else if (null != panel)
            {
                // The panel wraps to a row of its own where the tools leave it no room, not into the hidden overflow.
                toolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
                toolStrip.Items.Add (new ToolStripControlHost (panel));
            }
            SetProviderToolItemsEnableStatus (providerIn);
            return toolStrip;
        }

        /// <summary>Enables every tool item; handlers enable them by the provider's state.</summary>
        public virtual void SetProviderToolItemsEnableStatus (IProvider providerIn)
        {
            if (null != m_toolItems)
                foreach (ProviderToolItem item in m_toolItems)
                    item.Enable = true;
        }

        protected virtual void Dispose (bool disposing)
        {
            if (disposing && null != m_toolItems)
                foreach (ProviderToolItem item in m_toolItems)
                    item.ToolItem.Dispose ();
        }

        public void Dispose ()
        {
            Dispose (true);
            GC.SuppressFinalize (this);
        }
    }
}
