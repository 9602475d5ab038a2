// Stand-in for the design-explorer framework: the dialog that shows the trees of its providers, a WinForms control
// named for the form it sits in, with an optional property grid. Each enabled provider shows its tool box above its
// tree, on a tab of its own or in a group panel of a stacked layout; the layout and the providers' enabled states are
// the dialog's user preferences (kept for the session, by form name).
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.General;

namespace Bentley.DesignExplorer
{
    public class DesignExplorerDialog : UserControl
    {
        public enum BrowseLayout
        {
            Tab = 1,
            GroupPanel = 2,
        }

        private readonly ProviderManager m_providerManager = new ProviderManager ();
        private NavigatorPropertyGrid m_propertyGrid;
        private static readonly Dictionary<string, Dictionary<string, bool>> s_enabledPrefs = new Dictionary<string, Dictionary<string, bool>> ();
        private static readonly Dictionary<string, BrowseLayout> s_layoutPrefs = new Dictionary<string, BrowseLayout> ();

        public DesignExplorerDialog (string formNameIn)
        {
            Name = formNameIn;
            DialogBrowseLayout = BrowseLayout.Tab;
        }

        /// <summary>The name of the form the dialog sits in.</summary>
        public string FormName
        {
            get { return Name; }
        }

        public ProviderManager ProviderManager
        {
            get { return m_providerManager; }
        }

        public BrowseLayout DialogBrowseLayout { get; set; }

        /// <summary>The grid of the selected nodes' properties; null while ShowPropertyGrid is off.</summary>
        public NavigatorPropertyGrid PropertyGrid
        {
            get
            {
                if (null == m_propertyGrid && ShowPropertyGrid)
                    m_propertyGrid = new NavigatorPropertyGrid (new Bentley.Properties.PropertyPane (Bentley.Properties.PropertyManager.Instance.PropertyFilters, Bentley.Properties.PropertyManager.Instance.MenuProviders, FormName, true, false, false, null, 0));
                return m_propertyGrid;
            }
        }

        /// <summary>Whether the dialog's form is showing.</summary>
        public bool IsDisplayed ()
        {
            GuiForm form = FormManager.Instance.GetForm (FormName);
            return null != form && null != form.WinformsControl && form.WinformsControl.Visible;
        }

        /// <summary>Lays the enabled providers out in the dialog and puts the dialog in the form.</summary>
        public void AddControlsToForm (GuiForm form, IStringLocalizer stringLocalizer)
        {
            Controls.Clear ();
            List<AbstractTreeProvider> providers = new List<AbstractTreeProvider> ();
            for (int i = 0; i < m_providerManager.GetProviderCount (); i++)
            {
                AbstractTreeProvider provider = m_providerManager.GetProvider (i) as AbstractTreeProvider;
                if (null != provider && provider.IsEnabled)
                    providers.Add (provider);
            }

            if (BrowseLayout.Tab == DialogBrowseLayout)
            {
                TabControl tabs = new TabControl ();
                tabs.Dock = DockStyle.Fill;
                foreach (AbstractTreeProvider provider in providers)
                {
                    TabPage page = new TabPage (provider.LocalizedName);
                    page.Controls.Add (CreateProviderView (provider));
                    tabs.TabPages.Add (page);
                }
                Controls.Add (tabs);
            }
            else
            {
                TableLayoutPanel stack = new TableLayoutPanel ();
                stack.Dock = DockStyle.Fill;
                stack.ColumnCount = 1;
                stack.RowCount = providers.Count;
                foreach (AbstractTreeProvider provider in providers)
                {
                    stack.RowStyles.Add (new RowStyle (SizeType.Percent, 100f / providers.Count));
                    GroupBox group = new GroupBox ();
                    group.Text = provider.LocalizedName;
                    group.Dock = DockStyle.Fill;
                    group.Controls.Add (CreateProviderView (provider));
                    stack.Controls.Add (group);
                }
                Controls.Add (stack);
            }

            if (null != PropertyGrid)
            {
                Control grid = PropertyGrid.WinformsControl;
                grid.Dock = DockStyle.Bottom;
                Controls.Add (grid);
            }
            form.RemoveAllControls ();
            form.AddControl (this);
        }

        /// <summary>The provider's tool box above its tree; the provider's Visible follows the view's.</summary>
        private Control CreateProviderView (AbstractTreeProvider provider)
        {
            Panel view = new Panel ();
            view.Dock = DockStyle.Fill;
            Control tree = provider.NavigatorTree.WinformsControl;
            tree.Dock = DockStyle.Fill;
            view.Controls.Add (tree);
            if (null != provider.ToolBoxHandler)
            {
                ToolStrip toolBox = provider.ToolBoxHandler.CreateToolBox (provider);
                toolBox.Dock = DockStyle.Top;
                view.Controls.Add (toolBox);
            }
            view.VisibleChanged += delegate
            {
                provider.Visible = view.Visible;
                ProviderVisibilityChanged (provider);
            };
            return view;
        }

        /// <summary>Reloads the trees of the enabled providers.</summary>
        public void Reload ()
        {
            for (int i = 0; i < m_providerManager.GetProviderCount (); i++)
            {
                AbstractTreeProvider provider = m_providerManager.GetProvider (i) as AbstractTreeProvider;
                if (null != provider && provider.IsEnabled)
                    provider.NavigatorTree.Reload ();
            }
        }

        public void SaveSettingsToUserPref ()
        {
            Dictionary<string, bool> enabled = new Dictionary<string, bool> ();
            for (int i = 0; i < m_providerManager.GetProviderCount (); i++)
                enabled[m_providerManager.GetProvider (i).Name] = m_providerManager.GetProvider (i).IsEnabled;
            s_enabledPrefs[FormName] = enabled;
            s_layoutPrefs[FormName] = DialogBrowseLayout;
        }

        /// <summary>Applies the settings saved last for the form, if any.</summary>
        public void ReadSettingsFromUserPref ()
        {
            BrowseLayout layout;
            if (s_layoutPrefs.TryGetValue (FormName, out layout))
                DialogBrowseLayout = layout;
            Dictionary<string, bool> enabled;
            if (!s_enabledPrefs.TryGetValue (FormName, out enabled))
                return;
            for (int i = 0; i < m_providerManager.GetProviderCount (); i++)
            {
                IProvider provider = m_providerManager.GetProvider (i);
                bool isEnabled;
                if (!enabled.TryGetValue (provider.Name, out isEnabled) || isEnabled == provider.IsEnabled)
                    continue;
                if (isEnabled)
                    provider.Enable ();
                else
                    provider.Disable ();
            }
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
