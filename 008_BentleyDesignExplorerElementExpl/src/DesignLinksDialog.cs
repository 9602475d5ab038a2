namespace Bentley.DesignExplorer.ElementExplorer
{
    using System;
    using System.Collections.Generic;
    using Bentley.DesignLinks;
    using Bentley.UI.Controls.WinForms;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Bentley.MicroStation.WinForms;
    using System.Collections;

    public partial class DesignLinksDialog : ITopLevelFormCreator, IDisposable
	{
		#region association/aggregation
		// aggregations
        private DgnLinkTreeProvider m_linkTreeProvider;
		private FormManager m_formManager;

		/// <summary>
		/// Assigned by ShowDialog and cleared by DestroyTopLevelForm. AddCustomControls and
		/// VisibleChangedHandler depend on it.
		/// </summary>
		protected GuiForm m_form;
		protected GuiControl m_projectIndexControl;
        private GuiControl m_propertyGridControl;
        
		// association to a link tree, set at construction time.
		protected Bentley.DesignLinks.ILinkTree m_linktree;

		private DialogType m_dialogType;
		private OnSelectTreeNode m_selectTreeNode;
		private NavigatorNode m_currentNode;
		private DesignLinksShowNodeType m_showNodeType;
		private DesignLinksPickType m_pickableNodeType;
		private DesignLinksPickTree m_pickableTreeType;
		/// <summary>
		/// Read each time nodes register, so changing it affects only nodes registered afterwards.
		/// </summary>
		private bool m_showProxyTrees;
		
		protected string m_formName;
		#endregion

        /// <summary>
        /// Constructor used when dialog is created by the UI
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="dlgTyp"></param>
        /// <param name="reserved"></param>
        public unsafe DesignLinksDialog(ILinkTree tree, DialogType dlgTyp, string reserved)
		{
			this.m_dialogType = dlgTyp;
			this.m_selectCallback = 0;

			// Every instance uses this same name as its FormManager key.
			this.m_formName = "_POPUP_DESIGNLINKS_PICKER_";
			m_linktree = tree;
        }

        /// <summary>
        /// Walks the ancestors, not the node itself, and returns the nearest one with a proxy
        /// adapter. Returns null once the root is passed.
        /// </summary>
        private NavigatorNode GetProxyParent(NavigatorNode navNode)
        {
            NavigatorNode parent = navNode.Parent;
            while (null != parent)
            {
                if (null != parent.ProxyDomainAdapter)
                {
                    return parent;
                }
                parent = parent.Parent;
            }
            return null;
        }

        private unsafe int HarvestLeafInfo(char* nodePath, ILinkTreeNode linkTreeNode, NavigatorNode navNode)
        {
            NavDgnLinkLeaf leaf = navNode.DomainAdapter as NavDgnLinkLeaf;
            // Returns ERROR when the node is not a link leaf or has no tree leaf.
            if (null != leaf && null != leaf.TreeLeaf)
            {
                string hybridPath = leaf.GetHybridPath(navNode);
                // nodePath must point to a buffer of at least 512 wide characters.
                Module1.CopyToWideCharBuffer(nodePath, 512, hybridPath);
                return ( int ) StatusInt.SUCCESS;
            }
            return ( int ) StatusInt.ERROR;
        }

        private void DisposeOf()
        {
			if (null != this.m_linkTreeProvider)
			{
				this.m_linkTreeProvider.Dispose();
				// Cleared after disposal so a second Dispose does not dispose the provider again.
				this.m_linkTreeProvider = null;
			}
        }

        private void FormDisposedCallback(object senderIn, EventArgs eventArgsIn)
        {
            // Disposing the hosting window disposes this dialog, so the dialog's resources live
            // only as long as its window.
            this.Dispose();
        }

		#region ITopLevelFormCreator Members

		/// <summary>
		/// Called by FormManager.GetOrCreateForm() from ShowDialog() to create
		/// the top level form window that hosts the link tree.
		/// </summary>
		public virtual Form CreateTopLevelForm ( GuiForm formIn )
		{
			Bentley.MicroStation.WinForms.Adapter win0rman = new Bentley.MicroStation.WinForms.Adapter ();           
			// Initial popup size in pixels: 500 wide, 200 high.
			win0rman.Size = new System.Drawing.Size ( 500, 200 );
			win0rman.AttachToPopupWindow(Bentley.MicroStation.SystemAddIn.Instance);
			// Hooked here so the window's disposal reaches FormDisposedCallback.
			win0rman.Disposed += new EventHandler(this.FormDisposedCallback);
			return win0rman;
		}

		/// <summary>
		/// Do not use</summary>
		public virtual ToolBar GetToolBarForTopLevelForm ( GuiForm formIn )
		{
			return null;
		}

		/// <summary>
		/// Do not use</summary>
		public virtual MainMenu GetMainMenuForTopLevelForm ( GuiForm formIn )
		{
			return null;
		}

		#endregion

		/// <summary>
		/// Returns the dialog type.
		/// </summary>
		public DialogType GetDialogType()
		{
			return m_dialogType;
		}

		protected virtual int AddCustomControls()
		{
			// The tree comes from the constructor. When it is null, no control is added to the
			// form.
			ILinkTree tree = m_linktree;

			// get the project Index tree data source
			if ( null == tree)
			{
				return ( int ) StatusInt.ERROR;
			}

			// create the link tree node provider
			DgnLinkTreeProvider ltProvider = new DgnLinkTreeProvider(null, "DgnLinkTree", ElementExplorer.Get (),tree);
			
			m_linkTreeProvider = ltProvider;

			if ( null == ltProvider)
			{
				return ( int ) StatusInt.ERROR;
			}

			// create the GUI control for the navigator tree
			GuiControl control = BuildControlForNavigatorProvider ( ltProvider );
			m_projectIndexControl = control;

			if ( null == control)
			{
				return ( int ) StatusInt.ERROR;
			}

			// Create the Navigator tree and add event hooks
			AddNavigatorTree ( m_linkTreeProvider.NavigatorTree );

			// and populate it
			m_linkTreeProvider.NavigatorTree.Reload ();

			// disable drag and drop
			m_form.WinformsControl.AllowDrop = false;
			m_projectIndexControl.WinformsControl.AllowDrop = false;

			// add to the form, so it is displayed in the dialog
			m_form.AddControl ( m_projectIndexControl );


			return ( int ) StatusInt.SUCCESS;
		}


		/// <summary>
		/// The ShowDialog method displays the control you have created in a modeless dialog.
		/// </summary>
		/// <returns></returns>
		public virtual int ShowDialog()
		{
			// get the form manager
			FormManager fMgr = FormManager.Instance;

			m_formManager = fMgr;

			if ( null == fMgr)
			{
				return ( int ) StatusInt.ERROR;
			}

			// ask the form manager for the form with the specified form name
			GuiForm gForm = fMgr.GetOrCreateForm ( m_formName, this, "" );

			m_form = gForm;

			if ( null == gForm)
			{
				return ( int ) StatusInt.ERROR;
			}

            // add event handlers to respond if the user closes the window
            // via the window close button.
            m_form.WinformsControl.VisibleChanged += new EventHandler(this.VisibleChangedHandler);

			// Add custom controls
			m_form.WinformsControl.SuspendLayout ();

			AddCustomControls ();

			// Layout is suspended around AddCustomControls so adding the control does not relayout
			// piecemeal. Passing false to ResumeLayout does not force an immediate layout pass.
			m_form.WinformsControl.ResumeLayout (false);

			return ( int ) StatusInt.SUCCESS;
		}
		
        private void VisibleChangedHandler(object sender, System.EventArgs e)
        {
            // Only the change to visible is handled. Hiding the window does nothing here.
            if ((null != m_form) && (null != m_form.WinformsControl) && m_form.WinformsControl.Visible)
            {
                m_form.Show();
            }
        }

		/// <summary>
		/// Called when the selection in the navigator tree changes. Passes the link tree
		/// node of the first selected navigator node to the callback.
		/// </summary>
        public void SelectChangeCallback(Object senderIn, NavigatorTreeEventArgs ignore)
        {
            // Both SelectAdd and SelectRemove route here. Only the first node in the event's list
            // is used, and a node that does not map to a pickable link node leaves m_currentNode
            // unchanged.
            List<NavigatorNode> nodeList = ignore.Nodes;
            if (null != nodeList && nodeList.Count >= 1)
            {
                NavigatorNode nn = nodeList[0];
                if(null != nn)
                {
                    ILinkTreeNode node = GetLinkTreeNodeFromNavNode(nn);
                    if (null != node)
                    {
                        // Set before the callback runs, so SelectedNavNode already returns the new
                        // node inside it.
                        this.m_currentNode = nn;
                        ReturnDataToCallback(node);
                    }
                }
            }
        }

        public void RegisterNodeCallback(object senderIn, NavigatorTreeEventArgs ignore)
        {
            // When proxy trees are off, registered nodes are left as they are.
            if (m_showProxyTrees)
            {
                List<NavigatorNode> nodeList = ignore.Nodes;
                if (null != nodeList)
                {
                    // Add a proxy tree to display link properties
                    IEnumerator ie = nodeList.GetEnumerator();
                    if (ie.MoveNext())
                    {
                        do
                        {
                            NavigatorNode nn = (NavigatorNode)ie.Current;
                            NavDgnLinkLeaf leaf = nn.DomainAdapter as NavDgnLinkLeaf;
                            if (null != leaf)
                            {
                                IBookmarkProvider bp = null;
                                ILink link = (null != leaf.TreeLeaf) ? leaf.TreeLeaf.GetLink() : null;
                                if (null != link)
                                {
                                    // Only links that implement IBookmarkProvider get a proxy
                                    // header.
                                    bp = link as IBookmarkProvider;
                                }
                                if (null != bp)
                                {
                                    // Defaults to false when there is no provider to inherit from.
                                    bool showProgress = false;

                                    // Inherit user option
                                    if ((null != m_linkTreeProvider))
                                        showProgress = m_linkTreeProvider.ShowProgress;

                                    nn.ProxyDomainAdapter = new NavDgnLinkHeader(bp, showProgress);
                                    nn.ProxyChildHints = ProxyHints.RemoveOriginalChildren;
                                }
                            }
                        }
                        while (ie.MoveNext());
                    }
                }
            }
        }

		#region CancelDrag

		/// <summary>
		/// This function immediately cancels a drag operation when the UI is drag and drop
		/// and the user does something like press escape while holding the left mouse button, 
		/// and dragging something.
		/// </summary>
		public void CancelDrag(Object senderIn, QueryContinueDragEventArgs ignore)
		{
			// Every QueryContinueDrag is cancelled, so no drag started from this tree ever
			// proceeds.
			ignore.Action = DragAction.Cancel;
		}

		#endregion

		#region AddNavigatorTree

		/// <summary>
		/// This function adds event call back handlers.
		/// </summary>
		public void AddNavigatorTree ( NavigatorTree tree )
		{

			// Add event handling
			if ( null != tree)
			{
				tree.SelectAdd += new NavigatorTreeEventHandler(this.SelectChangeCallback);
				// Removing from the selection raises the same callback as adding to it.
				tree.SelectRemove += new NavigatorTreeEventHandler(this.SelectChangeCallback);
                tree.RegisterNode += new NavigatorTreeEventHandler(this.RegisterNodeCallback);

				// Cancel mouse-down-and-drag to show "no drag" cursor.
				tree.WinformsControl.QueryContinueDrag += new QueryContinueDragEventHandler(this.CancelDrag);
			}

		}

		#endregion

		#region BuildControlForNavigatorProvider

		/// <summary>
		/// This function retrieves the actual TreeView Control from the navigator tree within
		/// the navigator tree provider.
		/// </summary>
		public GuiControl BuildControlForNavigatorProvider ( INavigatorTreeProvider provider )
		{
			if ( null == provider)
			{
				return null;
			}
			NavigatorTree tree = provider.NavigatorTree;
			if ( null == tree)
			{
				return null;
			}
			// Label editing is turned off so picker entries cannot be renamed in place.
			tree.TreeView.LabelEdit = false;
			GuiControl control = new GuiControl ();

			if ( null == control)
			{
				return null;
			}

			// The tree's own WinForms control is reused, so the GuiControl and the tree share one
			// window.
			control.WinformsControl = tree.WinformsControl;
			
			return control;
		}


		#endregion

		#region DestroyTopLevelForm

		/// <summary>
		/// This function destroys the top level GUI form created by the UI, or
		/// any other part of the framework.
		/// </summary>
		public void DestroyTopLevelForm()
		{
			FormManager fMgr = FormManager.Instance;
			m_formManager = fMgr;
			if ( null != fMgr)
			{
				GuiForm gForm = m_form;

				// Dispose of the form data in the list left by GetOrCreateForm(...).
				if(gForm != null)
				{
					if(gForm.WinformsControl != null)
					{
						Bentley.MicroStation.WinForms.Adapter win0rman = gForm.WinformsControl;
						if (null != win0rman)
						{
							// The form is detached from the host application before it is closed.
							win0rman.DetachFromMicroStation ();
							win0rman.Close();
						}

					}
					// Removing the form releases the shared form name held by FormManager.
					fMgr.RemoveForm ( gForm );
					// Cleared so a repeated call, and VisibleChangedHandler, find no form.
					m_form = null;
				}
			}
		}

		#endregion


		/// <summary>
		/// Returns the link tree node of the given NavigatorNode, according to the pickable node type.
		/// </summary>
		public Bentley.DesignLinks.ILinkTreeNode GetLinkTreeNodeFromNavNode(NavigatorNode node)
		{
			// A pick type outside the three handled values yields null.
			switch(m_pickableNodeType)
			{
				case DesignLinksPickType.Branch:
					return GetLinkTreeBranchFromNavNode(node);

				case DesignLinksPickType.Leaf:
					// Passing 1 applies the pickable-tree filter. Passing 0 would skip it.
					return GetLinkTreeLeafFromNavNode(node, 1);

				case DesignLinksPickType.Both:
				{
					// In Both mode a leaf adapter picks the leaf path, and any other node is tried
					// as a branch.
					if(node.DomainAdapter is NavDgnLinkLeaf)
					{
						return GetLinkTreeLeafFromNavNode(node, 1);
					}
					else
					{
						return GetLinkTreeBranchFromNavNode(node);
					}
				}

				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// Given a NavigatorNode which is a leaf, try to cast to a NavDgnLinkLeaf, and
		/// return its ILinkTreeNode if it belongs to the pickable tree.
		/// </summary>
		/// <returns>ILinkTreeNode (if a leaf) or null if not</returns>
		public Bentley.DesignLinks.ILinkTreeNode GetLinkTreeLeafFromNavNode(NavigatorNode navNode, int usePickableTreeCriteria)
		{
			NavDgnLinkLeaf leaf = navNode.DomainAdapter as NavDgnLinkLeaf;
			if (null == leaf)
			{
				return null;
			}

			ILinkTreeNode treeNode = leaf.TreeLeaf;
			if (null == treeNode)
			{
				return null;
			}

			// Zero returns the leaf without checking which tree it belongs to. Any other value
			// applies the filter below.
			if(usePickableTreeCriteria == 0)
				return treeNode;

			// An unhandled tree type falls through and returns null.
			switch(this.m_pickableTreeType)
			{
				case DesignLinksPickTree.ProjectIndex:
				{
					if (treeNode.GetTree().GetTypeKey() == LinkTreeKey.HierarchicalLinkTree)
					{
						return treeNode;
					}
					break;
				}

				case DesignLinksPickTree.Bookmarks:
				{
					if (treeNode.GetTree().GetTypeKey() == LinkTreeKey.BookmarkTree)
					{
						return treeNode;
					}

					break;
				}

				case DesignLinksPickTree.Any:
					return treeNode;
			}

			return null;
		}


		/// <summary>
		/// Given a NavigatorNode which is a branch, try to cast to a NavDgnLinkBranch, and as a NavDgnLinkHeader,
		/// and return its ILinkTreeNode if it belongs to the pickable tree.
		/// </summary>
		/// <returns>ILinkTreeNode (if a branch) or null if not</returns>
		public Bentley.DesignLinks.ILinkTreeNode GetLinkTreeBranchFromNavNode(NavigatorNode navNode)
		{
			Bentley.DesignLinks.ILinkTreeNode treeNode;

			// Plain branches are tried first, then proxy headers such as those attached in
			// RegisterNodeCallback.
			NavDgnLinkBranch nav = navNode.DomainAdapter as NavDgnLinkBranch;
			if (null != nav)
			{
				treeNode = nav.TreeBranch;
			}
			else
			{
				NavDgnLinkHeader navHeader = navNode.DomainAdapter as NavDgnLinkHeader;
				if (null == navHeader)
				{
					return null;
				}
				treeNode = navHeader.TreeBranch;
			}

			if (null == treeNode)
			{
				return null;
			}

			switch(this.m_pickableTreeType)
			{
				case DesignLinksPickTree.ProjectIndex:
				{
					if (treeNode.GetTree().GetTypeKey() == LinkTreeKey.HierarchicalLinkTree)
					{
						return treeNode;
					}
					break;
				}

				case DesignLinksPickTree.Bookmarks:
				{
					if (treeNode.GetTree().GetTypeKey() == LinkTreeKey.BookmarkTree)
					{
						return treeNode;
					}

					break;
				}

				case DesignLinksPickTree.Any:
					return treeNode;
			}

			return null;
		}

		/// <summary>
		/// Gets the embedded NavigatorTree.
		/// </summary>
		public Bentley.UI.Controls.WinForms.NavigatorTree NavTree
		{
			get
			{
				// Throws NullReferenceException until AddCustomControls has created the provider,
				// and again after DisposeOf clears it.
				return this.m_linkTreeProvider.NavigatorTree;
			}
		}

		#region Various getters and setters.

		/// <summary>
		/// Gets or sets the currently selected NavigatorNode.
		/// </summary>
		public NavigatorNode SelectedNavNode
		{
			get { return m_currentNode; }
			set	{ this.m_currentNode = value; }
		}

		/// <summary>
		/// Controls what types of tree nodes (leaves or branches) are visible when first loaded.
		/// </summary>
		public DesignLinksShowNodeType ShowNodeType
		{
			get
			{
				return m_showNodeType;
			}
			set
			{
				m_showNodeType = value;
			}

		}

		public DesignLinksPickType PickableNodeType
		{
			get
			{
				return m_pickableNodeType;
			}
			set
			{
				m_pickableNodeType = value;
			}
		}

		public DesignLinksPickTree PickableTree
		{
			get
			{
				return m_pickableTreeType;
			}
			set
			{
				m_pickableTreeType = value;
			}
		}

		/// <summary>
		/// Determines whether bookmark links are given proxy trees showing their bookmarks.
		/// </summary>
		public bool ShowProxyTrees
		{
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get
			{
				return this.m_showProxyTrees;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set
			{
				m_showProxyTrees = value;
			}
		}

		/// <summary>
		/// This property stores a delegate pointer to a function which should be called when
		/// a link tree node is selected.
		/// </summary>
		public OnSelectTreeNode TreeNodeSelected
		{
			get
			{
				return this.m_selectTreeNode;
			}
			set
			{
				this.m_selectTreeNode = value;
			}
		}

		#endregion

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before
        /// the <see cref="DesignLinksDialog"/> is reclaimed by garbage
        /// collection.
        /// </summary>
		~DesignLinksDialog()
        {
			Dispose(false);
        }

		/// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        protected virtual void Dispose([MarshalAs (UnmanagedType.U1)] bool disposing)
        {
			if (disposing)
            {
                // Only the explicit Dispose path releases the link tree provider.
                DisposeOf();
                // We must dispose managed resources if called from Dispose()
            }
            else
            {
                // We're being Finalized, so do NOT touch any managed objects!!!
            }
        }

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or
		/// resetting unmanaged resources.
		/// </summary>
		public void Dispose ()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

	}
}
