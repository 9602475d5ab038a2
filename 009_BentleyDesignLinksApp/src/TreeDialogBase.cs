/*
 * Builds a navigator tree over a DesignLinks link tree and turns tree events into MicroStation
 * key-ins and bookmark-proxy updates. AddComponents creates a DgnLinkTreeProvider for m_linktree,
 * adds the deriver's action generator, wraps the provider's navigator tree in a GuiControl, hands
 * the tree to the AddNavigatorTree hook and reloads it. SelectChangeCallback journals PROJECT
 * SELECTION key-ins for the selected node paths. The populate and collapse callbacks install or
 * remove bookmark proxies on the nodes they receive. Dispose releases the provider.
 */
using System;
using System.Windows.Forms;
using Bentley.Internal.MicroStation.Interop;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using System.Collections;
using Bentley.DesignLinks;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.WinForms;
using Bentley.UI.Controls.WinForms;
using static Bentley.PowerPlatform.FeatureAspects.ProjectNavigation;



namespace Bentley.DesignLinksApp
{
    //=======================================================================================
    //=======================================================================================
    internal abstract class TreeDialogBase : Bentley.DesignExplorer.ISetNameHandler, IDisposable
        {
        private const int ERROR = 32768;

        protected ToolTip m_toolTip = null;						// does nothing, but may use to initialize buttons
        /// <summary>
        /// Created in AddComponents. NavTree and ReloadLinkTree use it without a check, so they
        /// need AddComponents to have run first; ClearSelection and ClearSelectionWithHistory do
        /// nothing while it is null.
        /// </summary>
        protected DgnLinkTreeProvider m_linkTreeProvider;
        /// <summary>
        /// AddComponents passes the provider whatever this field holds at that moment, so derivers
        /// assign it before calling the base method.
        /// </summary>
        protected ILinkTree m_linktree = null;					// in this context, this is trhe tree with any customizations due to project like internal links
        /// <summary>
        /// Persists across selection events. When a node's trimmed path equals it, the selection
        /// loop stops.
        /// </summary>
        protected string m_lastNodePathSelected;
           

        protected abstract ILinkTree GetLinkTree (bool reload);
        protected abstract IActionGenerator GetActionGenerator();
        public abstract int SetName(NavigatorNode nodeIn, string nameIn);
        public abstract bool CanBeRenamed(NavigatorNode node);

        protected virtual int AddComponents ()
            {
            DesignLinksApp app = DesignLinksApp.Get();

            m_linkTreeProvider = new DgnLinkTreeProvider(this, "DgnLinkTree", app, m_linktree);

            m_linkTreeProvider.ShowProgress = true;
            m_linkTreeProvider.ColorizeInvalidNodes = true;
            m_linkTreeProvider.ColorizeProxyNodes = true;

            // Each AddComponents call adds the generator supplied by the deriver through
            // GetActionGenerator.
            m_linkTreeProvider.ActionGeneratorManager.AddActionGenerator(GetActionGenerator());

            // If this returns ERROR, the provider is already stored in the field, so Dispose still
            // releases it.
            Bentley.UI.Controls.WinForms.GuiControl navGui = this.BuildControlForNavigatorProvider(m_linkTreeProvider);
            if (null == navGui)
                return ERROR;

            // The hook receives the tree before its first Reload, so derivers can attach handlers
            // before any nodes are populated.
            this.AddNavigatorTree(m_linkTreeProvider.NavigatorTree);
            m_linkTreeProvider.NavigatorTree.Reload();

            return 0;
            }

        protected TreeDialogBase(): base ()
			{
			}

		#region cleanup objects created here and when disposed
		private void disposeObjects ()
			{
            if (null != m_linkTreeProvider)
                {
                m_linkTreeProvider.Dispose();
                // Clearing the field makes repeated Dispose calls skip the provider.
                m_linkTreeProvider = null;
                }
			}
		#endregion cleanup objects created here and when disposed
		

        public NavigatorTree NavTree
            {get { return m_linkTreeProvider.NavigatorTree;} }

        public DgnLinkTreeProvider LinkTreeProvider
            { get { return m_linkTreeProvider; } }
  
        public virtual System.Collections.ArrayList CreateToolArray()
            {
            return null;
            }

        public virtual Panel CreatePickerPanel()
            { return null; }


        /// <summary>
        /// For each node with a path, everything before the first backslash is dropped; for
        /// example, "C:\proj\a.dgn" becomes "\proj\a.dgn", and a path without a backslash is kept
        /// whole. If the trimmed path equals the last one seen, break ends the whole loop, so the
        /// later nodes in that event are skipped too. Otherwise the path is recorded and journaled
        /// as "PROJECT SELECTION ADD \proj\a.dgn".
        /// </summary>
        public virtual void SelectChangeCallback(object senderIn, NavigatorTreeEventArgs e)
            {
            bool firstFile = true;
            foreach (NavigatorNode node in e.Nodes)
                {
                string path = node.PathName;
                if (string.IsNullOrEmpty(path))
                    continue;

                // remove the first '2 chars' the drive letter and colon, did not want to improve LinkPath object at this time
                int firstSlash = path.IndexOf("\\");
                if (firstSlash != -1)
                    path = path.Substring(firstSlash);

                // somehow we are getting 2 of each, so this fixes this problem
                // issue is we don't always get 2, so we still need a clear after each too+++++
                if (m_lastNodePathSelected != null)
                    {
                    if (m_lastNodePathSelected.Equals(path))
                        break;
                    }

                m_lastNodePathSelected = path;
                // "PROJECT SELECTION CLEAR" is issued once per event, just before the first ADD,
                // so an event whose nodes are all skipped clears nothing.
                if (firstFile)
                    {
                    DesignLinksApp.Get().JournalKeyin("PROJECT SELECTION CLEAR");
                    firstFile = false;
                    }

                DesignLinksApp.Get().JournalKeyin("PROJECT SELECTION ADD " + path);
                }
            }

        // This gets called for ALL nodes that get populated, unlike the expanding event which only gets fired when a node is specifically expanded.
        public void RegisterNodeCallback(object senderIn, NavigatorTreeEventArgs e)
            {
            DesignLinksTargetPicker.InstallBookmarkProxies(e.Nodes);
            }

        // Note: this is registered to the navigatorTree not the provider
        public void CollapseNodeCallback(object senderIn, NavigatorTreeEventArgs e)
            {
            DesignLinksApp.UnfillBookmarkProxies(e.Nodes);
            }

        public virtual void AddNavigatorTree(NavigatorTree navTree)
            {
            }

/*-----------------------------------------------------------------------*//**
@description Control handling for which pane controlers have been added.
+---------------+---------------+---------------+---------------+---------------+------*/
        public Bentley.UI.Controls.WinForms.GuiControl BuildControlForNavigatorProvider (INavigatorTreeProvider providerIn)
            {
            if (null == providerIn)
                return null;

            NavigatorTree navTcl = providerIn.NavigatorTree;
            if (null == navTcl)
                return null;
            // Hides the root, so its children appear as the top level of the tree.
            navTcl.IsRootNodeInvisible = true;

            Bentley.UI.Controls.WinForms.GuiControl ctl = new Bentley.UI.Controls.WinForms.GuiControl();
            if (null == ctl)
                return null;

            // The GuiControl only wraps the navigator's existing WinForms control; it does not
            // create a new view.
            ctl.WinformsControl = navTcl.WinformsControl;
            return ctl;
            }

        public void ReloadLinkTree()
            {
            // Only the provider gets the freshly loaded tree; m_linktree keeps its old value.
            m_linkTreeProvider.LinkTree = GetLinkTree(true);
            }

        public void ClearSelection()
            {
            if (null != m_linkTreeProvider)
                m_linkTreeProvider.NavigatorTree.ClearSelection();
            }

        public void ClearSelectionWithHistory()
            {
            if (null != m_linkTreeProvider)
                m_linkTreeProvider.NavigatorTree.ClearSelectionWithHistory();
            }

        #region cleanup objects created here and when disposed
        protected virtual void Dispose(bool disposing)
            {
            // Dispose(false) releases nothing; only the public Dispose path frees the provider.
            if (true == disposing)
                {
                disposeObjects();
                }
            }

        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }
        #endregion cleanup objects created here and when disposed
        }
    }
