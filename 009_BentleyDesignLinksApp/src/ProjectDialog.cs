/*
 * Runs the project link-set panel of a navigator dialog. A combo box picks the active link set, a
 * tool list offers create and delete keyins, and drag, drop and clipboard requests go to the link
 * tree provider. A change of selection in the picker goes through ActivateSelectedProject to
 * SendKeyinActivateProject. SynchProjectPicker does the reverse and pulls the selection back from
 * the link manager's active project. While the code itself moves the selection,
 * m_ignoreProjectChanged keeps the change handler from firing again. Clipboard data from another
 * tree is copied or moved under the project tree's root, and both trees are written back; tasks
 * queued with PushTreeReloadTask run once on the next tree reload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.DesignLinks;
using Bentley.UI.Controls.WinForms;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Internal.MicroStation;

namespace Bentley.DesignLinksApp
{
    partial class ProjectDialog : TreeDialogBase, IClipboardTargetHandler, IClipboardSourceHandler
    {
    #region Fields

        private IActionGenerator m_actionGenerator;
        private ComboBox m_projectPicker;
        private ToolBar m_projectToolBar;
        private Button m_projectBrowse;
        /// <summary>
        /// Set only around code that changes the picker's selection itself, so that ProjectChanged
        /// does not send an activate request for it.
        /// </summary>
        private bool m_ignoreProjectChanged;
        /// <summary>
        /// Work queued by PushTreeReloadTask; ReloadTreeCallback drains it and CleanUp discards it.
        /// </summary>
        private List<TreeDialogTask> m_taskList;

    #endregion

    #region Methods

    /// <summary>
    /// Drops any queued reload tasks so they never run after disposal, and closes a balloon tooltip
    /// if one is open.
    /// </summary>
    private void CleanUp()
		{
			this.m_taskList.Clear();
			c.Module1.mdlWindow_closeBalloonTooltip();
		}

		private void ProjectChanged(object sender, EventArgs e)
		{
			if (!this.m_ignoreProjectChanged)
			{
				this.ActivateSelectedProject();
			}
		}

		/// <summary>
		/// Owner-draw handler for the picker: it draws image 1 of the app image list, then the
		/// spec's tree name to the right of the image. Items that are not ILinkTreeSpec are left
		/// undrawn.
		/// </summary>
		private void ComboBoxDrawItemCallback(object sender, DrawItemEventArgs e)
		{
			int imageWidth;
			Rectangle recordBounds = e.Bounds;
			int iRecord = e.Index;
			if (iRecord >= 0)
			{
				ILinkTreeSpec spec = this.m_projectPicker.Items[iRecord] as ILinkTreeSpec;
				if (spec != null)
				{
					Graphics g = e.Graphics;
					g.SmoothingMode = SmoothingMode.HighQuality;
					g.PixelOffsetMode = PixelOffsetMode.HighQuality;
					ImageList iml = DesignLinksApp.Get().GetImageList();
					if (iml != null)
					{
						imageWidth = iml.ImageSize.Width;
					}
					else
					{
						imageWidth = 0;
					}
					// Subtracting a negative quarter moves the item right: for a 16-pixel image, X
					// grows by 4.
					recordBounds.X -= (int)(imageWidth * -0.25);
					e.DrawBackground();
					if (iml != null)
					{
						iml.Draw(g, recordBounds.X, recordBounds.Y, 1);
						// The text starts 2 pixels past the image; with no image list it starts at
						// the shifted X.
						recordBounds.X += imageWidth + 2;
					}
					RectangleF layoutRectangle = recordBounds;
					Color foreColor = e.ForeColor;
					Font recordFont = e.Font;
					g.DrawString(spec.GetTreeName(), recordFont, new SolidBrush(foreColor), layoutRectangle);
				}
			}
		}

		/// <summary>
		/// Pastes clipboard nodes into the project tree. Each moniker's full path is looked up in
		/// the source ("opposite") tree. Each node found is optionally dropped from its source
		/// parent, copied when needed, renamed to be unique, and appended under the project root.
		/// </summary>
		private void ClipboardDataCallback(string fileName, string treeName, ECInstanceList monikerInstanceListIn, object userArgIn)
		{
			if (monikerInstanceListIn != null)
			{
				DgnLinkNodeClipboardProcessArgs args = userArgIn as DgnLinkNodeClipboardProcessArgs;
				if (args != null)
				{
					ILinkTree projectLinkTree = DesignLinksApp.Get().ProjectTree;
					if (projectLinkTree != null)
					{
						ILinkManager manager = Bentley.DesignLinks.DesignLinks.GetManager();
						ILinkTree oppositeTree = null;
						// If the source is the project tree itself, the loaded instance is reused
						// rather than read again. The name check is case-sensitive.
						if ((0 == String.Compare(projectLinkTree.GetOwningFile(), fileName)) && (0 == String.Compare(projectLinkTree.GetName(), treeName)))
						{
							oppositeTree = projectLinkTree;
						}
						else
						{
							ILinkTreeSpec spec = manager.FindProjectTree(treeName, fileName);
							if (spec == null)
							{
								// If the source tree can't be found, nothing is pasted and nothing
								// is written.
								return;
							}
							oppositeTree = manager.ReadLinkTree(spec, false);
						}
						if (oppositeTree != null)
						{
							bool needToWrite = false;
							IEnumerator enumerator = monikerInstanceListIn.GetEnumerator();
							if (enumerator.MoveNext())
							{
								do
								{
									ECInstance instance = enumerator.Current as ECInstance;
									if (instance != null)
									{
										string fullPath = instance.GetPropertyValue(Bentley.DesignLinks.DesignLinks.XMLTAG_LinkTreeFullPath).StringValue;
										ILinkTreeNode lTreeNode = oppositeTree.FindNode(fullPath, true);
										if ((lTreeNode != null) && (lTreeNode.GetTree() != null))
										{
											ILinkTreeBranch parent = lTreeNode.GetParent();
											// Root nodes have no parent and are skipped.
											if (parent != null)
											{
												ILinkTreeLeaf leaf = lTreeNode as ILinkTreeLeaf;
												if (leaf != null)
												{
													ILink link = leaf.GetLink();
													string target = null;
													// A leaf whose link target is not fully qualified is
													// skipped; continue jumps to the loop's MoveNext
													// test.
													if (!link.IsTargetFullyQualified(ref target))
													{
														continue;
													}
												}
												int indexInParent = parent.FindChildIndex(lTreeNode);
												if (indexInParent >= 0)
												{
													// On a move the node is removed from its source
													// parent. The source tree is marked for writing only
													// when DropChild returns 0.
													if ((DataObjectAcceptEffect.DropMove == args.DataObjectEffect) && (0 == parent.DropChild(indexInParent)))
													{
														needToWrite = true;
													}
													LinkTreeKey oppositeKey = lTreeNode.GetTree().GetTypeKey();
													// A copy is made for a copy paste, for a node from a
													// project-type tree, or for any source other than
													// the loaded project tree. So only a move within
													// this same tree re-adds the original node object.
													// Branches are deep-copied so their children come
													// along.
													if (((DataObjectAcceptEffect.DropCopy == args.DataObjectEffect) || (LinkTreeKey.PROJECT == oppositeKey)) || (oppositeTree != projectLinkTree))
													{
														ILinkTreeNode localTreeNode = lTreeNode.Copy(projectLinkTree.GetTreeSpec());
														ILinkTreeBranch localTreeBranch = lTreeNode as ILinkTreeBranch;
														if (localTreeBranch != null)
														{
															localTreeNode = localTreeBranch.DeepCopy(projectLinkTree.GetTreeSpec());
														}
														localTreeNode.SetName(lTreeNode.GetName());
														lTreeNode = localTreeNode;
													}
													ILinkTreeBranch newParent = projectLinkTree.GetRoot();
													string tryName;
													// Leaves from a project-type tree get a name
													// suggested by their link for the new parent;
													// everything else keeps its own name.
													if ((LinkTreeKey.PROJECT == oppositeKey) && (null != (lTreeNode as ILinkTreeLeaf)))
													{
														tryName = (lTreeNode as ILinkTreeLeaf).GetLink().BuildSuggestedName(newParent, false);
													}
													else
													{
														tryName = lTreeNode.GetName();
													}
													string uniqueName = newParent.GetUniqueChildName(tryName);
													lTreeNode.SetName(uniqueName);
													// Index -1 is passed, so the node is added after the
													// existing children of the root.
													newParent.AddChild(lTreeNode, -1);
												}
											}
										}
									}
								}
								while (enumerator.MoveNext());
								if (needToWrite)
								{
									manager.WriteLinkTree(oppositeTree);
								}
							}
							// The project tree is written whenever the source tree was found, even
							// if the moniker list was empty.
							manager.WriteLinkTree(projectLinkTree);
						}
					}
				}
			}
		}

		protected override ILinkTree GetLinkTree(bool reload)
		{
			if (reload)
			{
				return DesignLinksApp.Get().ReloadProjectTree();
			}
			return DesignLinksApp.Get().ProjectTree;
		}

		protected override IActionGenerator GetActionGenerator()
		{
			// Created on first request; the same generator is returned for the rest of the
			// dialog's life.
			if (null == this.m_actionGenerator)
			{
				this.m_actionGenerator = new ProjectActionGenerator();
			}
			return this.m_actionGenerator;
		}

		internal virtual void DoCustomInitialization()
		{
		}

		public static ProjectDialog Get()
		{
			// Returns null when the explorer dialog does not exist.
			ProjectExplorerDialog dialog = ProjectExplorerDialog.Get();
			if (null != dialog)
			{
				return dialog.ProjectLinkDialog;
			}
			return null;
		}

		public static ProjectDialog Create()
		{
			ProjectDialog dialog = new ProjectDialog();
			// AddComponents runs right after construction, so callers get a dialog with its
			// controls in place.
			dialog.AddComponents();
			return dialog;
		}

		public override void AddNavigatorTree(NavigatorTree tree)
		{
			if (null != tree)
			{
                // Select, add and remove all go to SelectChangeCallback, so every selection change
                // refreshes the tool enable states.
                tree.SelectChanged += new NavigatorTreeEventHandler(this.SelectChangeCallback);
				tree.SelectAdd += new NavigatorTreeEventHandler(this.SelectChangeCallback);
				tree.SelectRemove += new NavigatorTreeEventHandler(this.SelectChangeCallback);
				tree.RegisterNode += new NavigatorTreeEventHandler(this.RegisterNodeCallback);
				tree.CollapseNode += new NavigatorTreeEventHandler(this.CollapseNodeCallback);
				tree.ReloadTree += new NavigatorTreeEventHandler(this.ReloadTreeCallback);
				tree.WinformsControl.KeyDown += new KeyEventHandler(this.KeyDownCallback);
			}
		}

		public void ActivateSelectedProject()
		{
			ILinkTreeSpec spec = this.m_projectPicker.SelectedItem as ILinkTreeSpec;
			DesignLinksApp.Get().SendKeyinActivateProject(spec);
		}

		/// <summary>
		/// Rebinds the picker to the sorted tree-spec list of the active source. Then it either
		/// activates the first-bound selection, or (setActiveProject false) moves the picker to the
		/// manager's active project. Last, it rebuilds the tooltip.
		/// </summary>
		public void ReloadProjectPicker(bool setActiveProject)
		{
			ArrayList projectList;
			string sTooltip;
			ITreeListSource treesource = DesignLinksApp.Get().ActiveTreeListSource;
			if (null != treesource)
			{
				projectList = treesource.GetTreeSpecList();
				if (null != projectList)
				{
					projectList.Sort();
				}
				// Binding a new DataSource changes the selection; the guard stops that change from
				// sending an activate request.
				this.m_ignoreProjectChanged = true;
				this.m_projectPicker.DataSource = projectList;
				this.m_projectPicker.DisplayMember = "TreeName";
				this.m_ignoreProjectChanged = false;
				if (setActiveProject)
				{
					this.ActivateSelectedProject();
				}
				else
				{
					this.SynchProjectPicker();
				}
				this.SetControlsEnabledStates();
				string sResource = DesignLinksApp.GetResourceString("TOOLTIP_LinkSetSelector");
				sTooltip = sResource;
				sTooltip = sTooltip + Environment.NewLine;
				sTooltip = sTooltip + treesource.ToString();
				// An empty picker adds a blank line and the no-link-sets note to the tooltip.
				if (0 >= this.m_projectPicker.Items.Count)
				{
					sTooltip = sTooltip + Environment.NewLine;
					sTooltip = sTooltip + Environment.NewLine;
					sTooltip = sTooltip + DesignLinksApp.GetResourceString("TOOLTIP_NoLinkSets");
				}
				this.m_toolTip.SetToolTip(this.m_projectPicker, sTooltip);
			}
		}

		public void ReloadLinkTree()
		{
			base.ReloadLinkTree();
			this.SetControlsEnabledStates();
		}

		/// <summary>
		/// Makes the picker show the link manager's active project without sending an activate
		/// request. If no entry matches, it resets the manager's active project instead.
		/// </summary>
		public void SynchProjectPicker()
		{
			int nIndex;
			ILinkTreeSpec nextSpec;
			ILinkManager manager = Bentley.DesignLinks.DesignLinks.GetManager();
			ArrayList projectList = this.m_projectPicker.DataSource as ArrayList;
			int nProjectListCount;
			if (null != projectList)
			{
				nProjectListCount = projectList.Count;
			}
			else
			{
				nProjectListCount = 0;
			}
			if (0 < nProjectListCount)
			{
				ILinkTreeSpec activeProject = manager.GetActiveProject();
				if (null != activeProject)
				{
					if (this.m_projectPicker.SelectedIndex >= 0)
					{
						ILinkTreeSpec currentSpec = projectList[this.m_projectPicker.SelectedIndex] as ILinkTreeSpec;
						// If the current selection already equals the active project, nothing
						// changes.
						if (0 == currentSpec.CompareTo(activeProject))
						{
							return;
						}
					}
					for (nIndex = 0; nIndex < nProjectListCount; nIndex++)
					{
						// Entries are matched by tree name, ignoring case. For example, with
						// entries [A, B], index 0 selected and active "b", index 1 is selected.
						if (((nIndex != this.m_projectPicker.SelectedIndex) && (null != (nextSpec = projectList[nIndex] as ILinkTreeSpec))) && (0 == String.Compare(nextSpec.GetTreeName(), activeProject.GetTreeName(), true)))
						{
							this.m_ignoreProjectChanged = true;
							this.m_projectPicker.SelectedItem = projectList[nIndex];
							this.m_ignoreProjectChanged = false;
							return;
						}
					}
				}
			}
			// Reached when the list is empty, when there is no active project, or when no entry
			// matches. The first entry becomes active, or null for an empty list.
			nextSpec = null;
			if (0 < nProjectListCount)
			{
				nextSpec = projectList[0] as ILinkTreeSpec;
			}
			manager.SetActiveProject(nextSpec);
		}

		public override void SelectChangeCallback(object senderIn, NavigatorTreeEventArgs eArgsIn)
		{
			base.SelectChangeCallback(senderIn, eArgsIn);
			this.SetControlsEnabledStates();
		}

		public void ReloadTreeCallback(object senderIn, NavigatorTreeEventArgs eArgsIn)
		{
			// Runs each queued task once, in the order it was pushed. The list is then cleared, so
			// the tasks will not run on a later reload.
			using (List<TreeDialogTask>.Enumerator enumerator = this.m_taskList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					TreeDialogTask task = enumerator.Current;
					task.DoWork();
				}
			}
			this.m_taskList.Clear();
		}

		/// <summary>
		/// Builds the picker panel: an owner-drawn drop-down list on the left that stretches with
		/// the panel, and a browse button at a fixed right-hand position. It also keeps both
		/// controls and the tooltip in fields for later use.
		/// </summary>
		public override Panel CreatePickerPanel()
		{
			Panel pickerPanel = new Panel();
			ComboBox boxProjectPicker = new ComboBox();
			BButton boxProjectBrowse = new BButton();
			ImageList imageStrip = DesignLinksApp.Get().GetImageList();
			ToolTip toolTip1 = new ToolTip();
			this.m_toolTip = toolTip1;
			this.m_toolTip.ShowAlways = true;
			// The picker is 153 by 21 at (1, 2); the browse button sits at x 157, just past it,
			// inside a 180 by 25 panel.
			Point ptLocation = new Point(1, 2);
			boxProjectPicker.Location = ptLocation;
			Size sizeButton = new Size(0x99, 0x15);
			boxProjectPicker.Size = sizeButton;
			boxProjectPicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			boxProjectPicker.DrawMode = DrawMode.OwnerDrawFixed;
			boxProjectPicker.DropDownStyle = ComboBoxStyle.DropDownList;
			boxProjectPicker.SelectedIndexChanged += new EventHandler(this.ProjectChanged);
			boxProjectPicker.DrawItem += new DrawItemEventHandler(this.ComboBoxDrawItemCallback);
			ptLocation = new Point(0x9d, 1);
			boxProjectBrowse.Location = ptLocation;
			sizeButton = DesignLinksApp.ButtonSizeFromImage(imageStrip);
			boxProjectBrowse.Size = sizeButton;
			boxProjectBrowse.Anchor = AnchorStyles.Right;
			boxProjectBrowse.BImageList = imageStrip;
			boxProjectBrowse.ImageIndex = 0;
			boxProjectBrowse.MouseUp += new MouseEventHandler(this.LinkTreeBrowseMouseUpCallback);
			boxProjectBrowse.FlatStyle = FlatStyle.System;
			string toolTip = DesignLinksApp.GetResourceString("TOOLTIP_LinkSetBrowse");
			this.m_toolTip.SetToolTip(boxProjectBrowse, toolTip);
			sizeButton = new Size(180, 0x19);
			pickerPanel.Size = sizeButton;
			// The picker's list is bound (DataSource): the panel binds on its own, wherever the tool strip puts it.
			pickerPanel.BindingContext = new BindingContext();
			pickerPanel.Controls.Add(boxProjectPicker);
			pickerPanel.Controls.Add(boxProjectBrowse);
			this.m_projectPicker = boxProjectPicker;
			this.m_projectBrowse = boxProjectBrowse;
			return pickerPanel;
		}

		public unsafe override ArrayList CreateToolArray()
		{
            ArrayList projectTools = new ArrayList();
            // Returns no tools when the feature aspect is allowed and the active model is
            // read-only.
            if (Bentley.PowerPlatform.FeatureAspects.IsAllowed(unchecked((Bentley.PowerPlatform.AspectID)(-1435583807))) && (c.Module1.mdlModelRef_isReadOnly(c.Module1.mdlModelRef_getActive()) != 0))
			{
				return projectTools;
			}
			Size enabledSize = new Size(0x17, 0x17);
			// Six keyin items for the link-creation drop-down, with a separator after the first
			// two.
			ToolStripItem[] linkToolItems = new ToolStripItem[] { new KeyinToolMenuItem("File", enabledSize, "MENU_FromFile", "PROJECT CREATE LINK FROMFILE"), new KeyinToolMenuItem("ExternalFolderLink", enabledSize, "MENU_FromFolder", "PROJECT CREATE LINK FOLDER"), new ToolStripSeparator(), new KeyinToolMenuItem("Keyin", enabledSize, "MENU_KeyinLink", "PROJECT CREATE LINK KEYIN"), new KeyinToolMenuItem("NewLinkURL", enabledSize, "MENU_URLLink", "PROJECT CREATE LINK URL"), new KeyinToolMenuItem("LinksetFolderLink", enabledSize, "MENU_LinkSetLink", "PROJECT CREATE LINK LINKSET"), new KeyinToolMenuItem("ConfigVarFolderLink", enabledSize, "MENU_CfgVarLink", "PROJECT CREATE LINK CONFIGVAR") };
			// Clicking the drop-down button itself runs the same create-from-file keyin as its
			// first item.
			projectTools.Add(new MenuDropDownToolDef("NewLink", enabledSize, "TOOLTIP_CreateLink", "PROJECT CREATE LINK FROMFILE", linkToolItems));
			projectTools.Add(new ToolDef("NewFolder", enabledSize, "TOOLTIP_CreateFolder", "PROJECT CREATE LINKFOLDER"));
			projectTools.Add(new ToolDef("Delete", enabledSize, "TOOLTIP_DeleteLink", "PROJECT DELETE"));
			return projectTools;
		}

		/// <summary>
		/// Enables each tool button only if its keyin is allowed in the current context. Then it
		/// sets whether the tree may be modified. Nothing changes when there is no toolbox handler
		/// or item list.
		/// </summary>
		public void SetControlsEnabledStates()
		{
			DgnLinkTreeProvider provider = this.m_linkTreeProvider;
			IProviderToolBoxHandler toolBoxHandler = provider.ToolBoxHandler;
			if (null != toolBoxHandler)
			{
				ProviderToolItem[] toolBoxItems = toolBoxHandler.GetProviderToolItems(provider);
				if (null != toolBoxItems)
				{
					CommandAllowedContext context = new CommandAllowedContext(null);
					for (int i = 0; i < toolBoxItems.Length; i++)
					{
						ProviderToolItem toolItem = toolBoxItems[i];
						ProviderToolButtonDropDown dropDownToolItem = toolItem as ProviderToolButtonDropDown;
						KeyinAction action = null;
						if (null != dropDownToolItem)
						{
							// A drop-down is judged by its first action's keyin only.
							action = dropDownToolItem.Actions[0] as KeyinAction;
						}
						else
						{
							action = toolItem.Action as KeyinAction;
						}
						if (null != action)
						{
							if (null != toolItem.ToolItem)
							{
								toolItem.ToolItem.Enabled = context.IsCommandAllowed(action.Keyin);
							}
						}
					}
					this.m_linkTreeProvider.AllowModify = context.IsTreeModifyAllowed();
				}
			}
		}

		public static unsafe ArrayList ProcessDesignLinksTargetPicker()
		{
			// The picker starts in the directory of the master design file.
			string strDefBasePath = Path.GetDirectoryName(new string(c.Module1.dgnFileObj_wGetName(c.Module1.mdlDgnFileObj_getMasterFile())));
			TargetPickerState state = new TargetPickerState();
			state.allowMultiSelect = true;
			state.fileOpenDialogTitle = DesignLinksApp.GetResourceString("FORM_NAME_CreateLink");
			state.fileOpenDefaultDir = "MS_DEF";
			state.fileOpenBasePath = strDefBasePath;
			DesignLinksTargetPicker dlPicker = new DesignLinksTargetPicker(state, DesignLinksApp.Get());
			// Returns the selected nodes, or null when the picker is cancelled or nothing was
			// selected.
			if (DialogResult.Cancel != dlPicker.OpenDialog())
			{
				ArrayList alTargets = state.selectedNodesOut;
				if ((null != alTargets) && (0 != alTargets.Count))
				{
					return state.selectedNodesOut;
				}
			}
			return null;
		}

		public string GetFileForNewProject()
		{
			ITreeListSource treesource = DesignLinksApp.Get().ActiveTreeListSource;
			if (null == treesource)
			{
				return null;
			}
			return treesource.GetFileNameForNewProject();
		}

		/// <summary>
		/// Decides where, if anywhere, dragged data may land. A move from another session is
		/// treated as a copy. Drops on proxy nodes are refused, as are drops with no modifiable
		/// active tree and drops with an Auto effect. Model and named-view lists and file drops are
		/// accepted here; all other data is left to the provider.
		/// </summary>
		public virtual DataObjectAcceptLocation CanAcceptDataObject(NavigatorTree treeIn, NavigatorNode nodeIn, IDataObject dataObjectIn, double acceptPositionIn, DataObjectAcceptEffect effectIn)
		{
			if (!this.IsSourceFromSameSession(dataObjectIn) && (DataObjectAcceptEffect.DropMove == effectIn))
			{
				effectIn = DataObjectAcceptEffect.DropCopy;
			}
			if (null != nodeIn)
			{
				NavDgnLinkNode dAdapter = nodeIn.DomainAdapter as NavDgnLinkNode;
				if (null != dAdapter)
				{
					if (dAdapter.IsProxyNode())
					{
						return DataObjectAcceptLocation.CannotAccept;
					}
				}
			}
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsTreeModifyAllowed() || !context.HaveActiveTree())
			{
				return DataObjectAcceptLocation.CannotAccept;
			}
			if (DataObjectAcceptEffect.Auto == effectIn)
			{
				return DataObjectAcceptLocation.CannotAccept;
			}
			DataObjectAcceptLocation locationRet = DataObjectAcceptLocation.CannotAccept;
			if ((null != nodeIn) && (null != (nodeIn.DomainAdapter as NavDgnLinkBranch)))
			{
				// A branch takes the drop onto itself. Over a leaf or empty space, a position
				// below 0.5 means Before; for example 0.3 gives Before and 0.7 gives After.
				locationRet = DataObjectAcceptLocation.OnTo;
			}
			else if (acceptPositionIn < 0.5)
			{
				locationRet = DataObjectAcceptLocation.Before;
			}
			else
			{
				locationRet = DataObjectAcceptLocation.After;
			}
			// Model or named-view lists are accepted here only when no design-links list is in the
			// data as well; a design-links list goes to the provider.
			if ((Bentley.Internal.MicroStation.DragDrop.IsCustomFormatAvailable(dataObjectIn, "MicroStation Model List v2") && !Bentley.Internal.MicroStation.DragDrop.IsCustomFormatAvailable(dataObjectIn, "MicroStation Design Links List")) || (Bentley.Internal.MicroStation.DragDrop.IsCustomFormatAvailable(dataObjectIn, "MicroStation Named View List") && !Bentley.Internal.MicroStation.DragDrop.IsCustomFormatAvailable(dataObjectIn, "MicroStation Design Links List")))
			{
				return locationRet;
			}
			if (dataObjectIn.GetDataPresent(DataFormats.FileDrop))
			{
				return locationRet;
			}
			return this.m_linkTreeProvider.CanAcceptDataObject(treeIn, nodeIn, dataObjectIn, acceptPositionIn, effectIn);
		}

		/// <summary>
		/// Data dragged in from another session is copied, as CanAcceptDataObject offered it; the link tree
		/// provider inserts it.
		/// </summary>
		public virtual int AcceptData(NavigatorTree treeIn, NavigatorNode nodeIn, IDataObject dataObjectIn, DataObjectAcceptLocation acceptLocationIn, DataObjectAcceptEffect effectIn)
		{
			if (!this.IsSourceFromSameSession(dataObjectIn) && (DataObjectAcceptEffect.DropMove == effectIn))
				effectIn = DataObjectAcceptEffect.DropCopy;
			return this.m_linkTreeProvider.AcceptData(treeIn, nodeIn, dataObjectIn, acceptLocationIn, effectIn);
		}

		public virtual List<string> GetDataObjectNames(NavigatorNode nodeIn)
		{
			// Node names come from the node's domain adapter; null when the adapter cannot act as
			// a clipboard source.
			IClipboardSourceHandler dHandler = nodeIn.DomainAdapter as IClipboardSourceHandler;
			if (dHandler != null)
			{
				return dHandler.GetDataObjectNames(nodeIn);
			}
			return null;
		}

		public virtual bool CanBeClipboardCopied(NavigatorNode nodeIn)
		{
			CommandAllowedContext context = new CommandAllowedContext(nodeIn);
			IClipboardSourceHandler dHandler = nodeIn.DomainAdapter as IClipboardSourceHandler;
			if (dHandler != null)
			{
				return dHandler.CanBeClipboardCopied(nodeIn);
			}
			return false;
		}

		public virtual bool CanBeClipboardCut(NavigatorNode nodeIn)
		{
			CommandAllowedContext context = new CommandAllowedContext(nodeIn);
			// In library mode nodes can't be cut, whatever the adapter says.
			if (context.IsLibraryMode())
			{
				return false;
			}
			IClipboardSourceHandler dHandler = nodeIn.DomainAdapter as IClipboardSourceHandler;
			if (dHandler != null)
			{
				return dHandler.CanBeClipboardCut(nodeIn);
			}
			return false;
		}

		public override int SetName(NavigatorNode nodeIn, string nameIn)
		{
			int retval;
			NavDgnLinkNode navNode = nodeIn.DomainAdapter as NavDgnLinkNode;
			// A nonzero result from the rename is returned as it is, and the tree is not written.
			retval = DesignLinksApp.Get().SetLinkName(navNode.LinkTreeNode, nameIn);
			if (0 != retval)
			{
				return retval;
			}
			Bentley.DesignLinks.DesignLinks.GetManager().WriteLinkTree(navNode.LinkTreeNode.GetTree());
			// After the tree is written, the rename is journalled as a keyin with the new name.
			DesignLinksApp.Get().JournalKeyin("PROJECT RENAME " + nameIn);
			return 0;
		}

		public override bool CanBeRenamed(NavigatorNode node)
		{
			if (null == node)
			{
				return false;
			}
			// Renaming follows the same permission check as the rename keyin.
			CommandAllowedContext context = new CommandAllowedContext(node);
			return context.IsCommandAllowed("PROJECT RENAME");
		}

		public void PushTreeReloadTask(TreeDialogTask task)
		{
			this.m_taskList.Add(task);
		}

		protected override void Dispose(bool b)
		{
			if (b)
			{
				// CleanUp is in a try block so that base disposal still runs if CleanUp throws.
				try
				{
					this.CleanUp();
				}
				finally
				{
				    base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

		#endregion

	}
}
