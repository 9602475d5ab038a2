/*
 * Presents source EC schemas as a checkable, editable tree. Checking or unchecking a node filters
 * it, and editing a label renames it. Each change is passed to a TransformManager, which is built
 * in the constructor and fills the tree when the control loads. Callers then read the results
 * through PopulateMapSchemaSettingsListFromUI and GenerateTargetSchemasFromUI, which both read
 * only m_treeViewSchemas. The panel shows either that full tree or a pruned clone listing only
 * modified or only unmodified nodes. Changes made in a clone are mirrored back into the full tree,
 * so it stays the tree the results come from. Multi-selection with Ctrl, highlight painting, and
 * per-node undo, redo and revert are handled here on top of ECNode and TransformManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Persistence;
using Bentley.ECSystem.Repository;
using System.Collections;
using Bentley.Exceptions;
using Bentley.MicroStation.PublishDgn.Common;


namespace Bentley.MicroStation.PublishDgn.TransformationControls
    {
    public class FilterOrRenameSchemaControl : UserControl
        {

        #region Private variables
        private Panel pnlSchema;
        /// <summary>
        /// Full tree of every schema; the map settings and generated schemas are always read from
        /// this tree, whichever view is on screen.
        /// </summary>
        private CustomTreeView m_treeViewSchemas;
        /// <summary>
        /// Latest clone built for the modified-only view; a new one replaces it each time that view
        /// is chosen.
        /// </summary>
        private CustomTreeView m_tvModifiedOnlyMode;
        /// <summary>
        /// Latest clone built for the unmodified-only view; a new one replaces it each time that
        /// view is chosen.
        /// </summary>
        private CustomTreeView m_tvUnModifiedOnlyMode;
        /// <summary>
        /// Nodes of the active tree taken part in the current multi-selection, built by
        /// Ctrl-clicks; checks, reverts, undo and redo apply to every node in it.
        /// </summary>
        private ArrayList m_selectedNodesCollection;
        private ContextMenuStrip navigateContextMenuStrip;
        private ToolStripMenuItem navigateToToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripMenuItem redoToolStripMenuItem;

        private TransformManager m_tranformManager;
        /// <summary>
        /// Set when a label edit starts and cleared when it ends, so ProcessCmdKey leaves the
        /// Delete key to the edit box meanwhile.
        /// </summary>
        bool m_isLabelEditMode;
        private Button btnFilterAll;
        private Button btnFilterNone;
        private Label lblDirections;
        private RadioButton rdoBtnShowAll;
        private RadioButton rdoBtnShowModifiedOnly;
        private RadioButton rdoBtnShowUnmodifiedOnly;
        private ToolTip toolTipFilterRenameControl;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem showAllToolStripMenuItem;
        private ToolStripMenuItem showModifiedOnlyToolStripMenuItem;
        private ToolStripMenuItem showUnmodifiedOnlyToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem revertToolStripMenuItem;
        private ImageList treeViewImageList;
        private IContainer components;
        #endregion

        #region Public properties

        public bool IsDirty
            {
            get
                {
                // Dirty state is kept entirely by the TransformManager; the control holds no flag
                // of its own.
                return m_tranformManager.IsDirty;
                }
            }

        #endregion

        #region Constructors

        /// <summary>
        /// Same as the other constructor with true passed for hideItemTypesWithNoItems.
        /// </summary>
        public FilterOrRenameSchemaControl(RepositoryConnection currentECConnection, List<IECSchema> sourceSchemas, List<MapSchemaSettings> mapSchemaSettingsList, string workingDir)
            {
            try
                {
                InitializeComponent();

                // The designer-built image list is handed over here, so InitializeComponent must
                // run before this line.
                m_tranformManager = new TransformManager(currentECConnection, sourceSchemas, mapSchemaSettingsList, workingDir, true, treeViewImageList);
                m_selectedNodesCollection = new ArrayList();
                }
            catch
                {
                // If setup throws, the partly built control and its components are released before
                // the exception is rethrown to the caller.
                base.Dispose(true);
                throw;
                }
            }

        /// <summary>
        /// Lets the caller choose the hideItemTypesWithNoItems flag that the other constructor
        /// fixes at true.
        /// </summary>
        public FilterOrRenameSchemaControl(RepositoryConnection currentECConnection, List<IECSchema> sourceSchemas, List<MapSchemaSettings> mapSchemaSettingsList, string workingDir,bool hideItemTypesWithNoItems)
            {
            try
                {
                InitializeComponent();
               
                m_tranformManager = new TransformManager(currentECConnection, sourceSchemas, mapSchemaSettingsList, workingDir, hideItemTypesWithNoItems, treeViewImageList);
                m_selectedNodesCollection = new ArrayList();
                }
            catch 
                {
                base.Dispose(true);
                throw;
                }
            }

        /// <summary>
        /// Shows or hides the direction label and both filter buttons; label editing on the full
        /// tree is switched off whatever value is passed.
        /// </summary>
        public void EdiatableConrolsVisibility(bool visible)
            {
            lblDirections.Visible = visible;
            btnFilterAll.Visible = visible;
            btnFilterNone.Visible = visible;

            // Only the full tree is affected; clones made later by InitializeTreeView turn
            // LabelEdit back on for themselves.
            m_treeViewSchemas.LabelEdit = false;
            }

        #endregion

        #region Public Methods

        public void PopulateMapSchemaSettingsListFromUI(List<MapSchemaSettings> mapSchemaSettingsList)
            {
            // The caller's list is emptied in place and then refilled, so any entries it held
            // before are lost.
            mapSchemaSettingsList.Clear();
            // The full tree is read even if a filtered view is showing, because changes made in
            // clones are mirrored into it.
            m_tranformManager.PopulateMapSchemaSettingsList(m_treeViewSchemas, mapSchemaSettingsList);
            }

        public void GenerateTargetSchemasFromUI()
            {
            // The previous cursor is saved so it can be put back after the possibly long
            // generation.
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            m_tranformManager.GenerateTransformedSchemas(m_treeViewSchemas);
            Cursor.Current = cursor;
            }

        #endregion

        #region Private methods

        /// <summary>
        /// TreeView has no built-in multi-selection, so the nodes in m_selectedNodesCollection are
        /// marked by giving each the system highlight background.
        /// </summary>
        private void PaintSelectedNodes()
            {
            foreach (TreeNode tvNode in m_selectedNodesCollection)
                {
                Color color = SystemColors.Highlight;
                tvNode.BackColor = color;
                }
            }
        /// <summary>
        /// Resets every painted node to its tree's background colour, taken from the first node's
        /// TreeView; with an empty collection nothing happens. Call it before the collection is
        /// changed, or nodes that were taken out stay painted.
        /// </summary>
        private void RemovePaintFromNodes()
            {
            if (m_selectedNodesCollection.Count != 0)
                {
                Color backColor = (m_selectedNodesCollection[0] as TreeNode).TreeView.BackColor;

                foreach (TreeNode tvNode in m_selectedNodesCollection)
                    {
                    tvNode.BackColor = backColor;
                    }
                }
            }

        /// <summary>
        /// The panel holds exactly one tree at a time, either the full tree or a clone added by
        /// InitializeTreeView, so the first control is the one on screen.
        /// </summary>
        private TreeView GetActiveTreeView()
            {
            return pnlSchema.Controls[0] as TreeView;
            }

        /// <summary>
        /// Applies a filter or rename to the node and to its derived-class nodes in the node's own
        /// tree. When the node belongs to a clone, the same change is also copied into the full
        /// tree so that the results read from it stay current. strDisplayLabel is null for filter
        /// actions.
        /// </summary>
        private void TriggerNodeChanges(ECNode ecNode, string strDisplayLabel, ActionType actionType)
            {
            CustomTreeView schemasTreeView = m_treeViewSchemas;
            
            m_tranformManager.ApplyNodeChanges(ecNode, strDisplayLabel, actionType);
            m_tranformManager.ApplyNodeChangesForDerivedClassesNodes(ecNode, strDisplayLabel, ecNode.TreeView, actionType);

            if (ecNode.TreeView != schemasTreeView)
                {
                m_tranformManager.SynchronizeTreeNodes(ecNode, strDisplayLabel, schemasTreeView, actionType);
                }
            }
        
        #endregion
       
        #region windows controls

        /// <summary>
        /// Designer-generated layout and event wiring; the handlers attached to m_treeViewSchemas
        /// here must match the ones InitializeTreeView attaches to cloned trees, or the views will
        /// act differently.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterOrRenameSchemaControl));
            this.pnlSchema = new System.Windows.Forms.Panel();
            this.m_treeViewSchemas = new Bentley.MicroStation.PublishDgn.TransformationControls.CustomTreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.revertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.showAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showModifiedOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showUnmodifiedOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.btnFilterAll = new System.Windows.Forms.Button();
            this.btnFilterNone = new System.Windows.Forms.Button();
            this.lblDirections = new System.Windows.Forms.Label();
            this.rdoBtnShowAll = new System.Windows.Forms.RadioButton();
            this.rdoBtnShowModifiedOnly = new System.Windows.Forms.RadioButton();
            this.rdoBtnShowUnmodifiedOnly = new System.Windows.Forms.RadioButton();
            this.toolTipFilterRenameControl = new System.Windows.Forms.ToolTip(this.components);
            this.navigateContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.navigateToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlSchema.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.navigateContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlSchema
            // 
            resources.ApplyResources(this.pnlSchema, "pnlSchema");
            this.pnlSchema.Controls.Add(this.m_treeViewSchemas);
            this.pnlSchema.Name = "pnlSchema";
            // 
            // m_treeViewSchemas
            // 
            this.m_treeViewSchemas.CheckBoxes = true;
            this.m_treeViewSchemas.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.m_treeViewSchemas, "m_treeViewSchemas");
            this.m_treeViewSchemas.ImageList = this.treeViewImageList;
            this.m_treeViewSchemas.LabelEdit = true;
            this.m_treeViewSchemas.Name = "m_treeViewSchemas";
            this.m_treeViewSchemas.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.m_treeViewSchemas_NodeMouseDoubleClick);
            this.m_treeViewSchemas.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvSchema_AfterCheck);
            this.m_treeViewSchemas.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvSchema_AfterLabelEdit);
            this.m_treeViewSchemas.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeViewSchemas_AfterSelect);
            this.m_treeViewSchemas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_treeViewSchemas_MouseMove);
            this.m_treeViewSchemas.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_treeViewSchemas_KeyPress);
            this.m_treeViewSchemas.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.m_treeViewSchemas_NodeMouseClick);
            this.m_treeViewSchemas.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeViewSchemas_BeforeCheck);
            this.m_treeViewSchemas.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.m_treeViewSchemas_BeforeLabelEdit);
            this.m_treeViewSchemas.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_treeViewSchemas_BeforeSelect);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameToolStripMenuItem,
            this.revertToolStripMenuItem,
            this.toolStripSeparator,
            this.showAllToolStripMenuItem,
            this.showModifiedOnlyToolStripMenuItem,
            this.showUnmodifiedOnlyToolStripMenuItem,
            this.toolStripSeparator1,
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // renameToolStripMenuItem
            // 
            resources.ApplyResources(this.renameToolStripMenuItem, "renameToolStripMenuItem");
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // revertToolStripMenuItem
            // 
            resources.ApplyResources(this.revertToolStripMenuItem, "revertToolStripMenuItem");
            this.revertToolStripMenuItem.Name = "revertToolStripMenuItem";
            this.revertToolStripMenuItem.Click += new System.EventHandler(this.reverToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // showAllToolStripMenuItem
            // 
            this.showAllToolStripMenuItem.Checked = true;
            this.showAllToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showAllToolStripMenuItem.Name = "showAllToolStripMenuItem";
            resources.ApplyResources(this.showAllToolStripMenuItem, "showAllToolStripMenuItem");
            this.showAllToolStripMenuItem.Click += new System.EventHandler(this.showAllToolStripMenuItem_Click);
            // 
            // showModifiedOnlyToolStripMenuItem
            // 
            this.showModifiedOnlyToolStripMenuItem.Name = "showModifiedOnlyToolStripMenuItem";
            resources.ApplyResources(this.showModifiedOnlyToolStripMenuItem, "showModifiedOnlyToolStripMenuItem");
            this.showModifiedOnlyToolStripMenuItem.Click += new System.EventHandler(this.showModifiedOnlyToolStripMenuItem_Click);
            // 
            // showUnmodifiedOnlyToolStripMenuItem
            // 
            this.showUnmodifiedOnlyToolStripMenuItem.Name = "showUnmodifiedOnlyToolStripMenuItem";
            resources.ApplyResources(this.showUnmodifiedOnlyToolStripMenuItem, "showUnmodifiedOnlyToolStripMenuItem");
            this.showUnmodifiedOnlyToolStripMenuItem.Click += new System.EventHandler(this.showUnmodifiedOnlyToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // undoToolStripMenuItem
            // 
            resources.ApplyResources(this.undoToolStripMenuItem, "undoToolStripMenuItem");
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            resources.ApplyResources(this.redoToolStripMenuItem, "redoToolStripMenuItem");
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // treeViewImageList
            // 
            this.treeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeViewImageList.ImageStream")));
            this.treeViewImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.treeViewImageList.Images.SetKeyName(0, "ECSchema.ico");
            this.treeViewImageList.Images.SetKeyName(1, "ECClass.ico");
            this.treeViewImageList.Images.SetKeyName(2, "ECRelationshipClass.ico");
            this.treeViewImageList.Images.SetKeyName(3, "ECInstance.ico");
            this.treeViewImageList.Images.SetKeyName(4, "ECRelationship.ico");
            this.treeViewImageList.Images.SetKeyName(5, "ECProperty.ico");
            this.treeViewImageList.Images.SetKeyName(6, "ECTeee.ico");
            this.treeViewImageList.Images.SetKeyName(7, "ReadOnlyLockedNode.ico");
            // 
            // btnFilterAll
            // 
            resources.ApplyResources(this.btnFilterAll, "btnFilterAll");
            this.btnFilterAll.Name = "btnFilterAll";
            this.btnFilterAll.UseVisualStyleBackColor = true;
            this.btnFilterAll.Click += new System.EventHandler(this.btnFilterAll_Click);
            // 
            // btnFilterNone
            // 
            resources.ApplyResources(this.btnFilterNone, "btnFilterNone");
            this.btnFilterNone.Name = "btnFilterNone";
            this.btnFilterNone.UseVisualStyleBackColor = true;
            this.btnFilterNone.Click += new System.EventHandler(this.btnFilterNone_Click);
            // 
            // lblDirections
            // 
            resources.ApplyResources(this.lblDirections, "lblDirections");
            this.lblDirections.Name = "lblDirections";
            // 
            // rdoBtnShowAll
            // 
            resources.ApplyResources(this.rdoBtnShowAll, "rdoBtnShowAll");
            this.rdoBtnShowAll.Checked = true;
            this.rdoBtnShowAll.Name = "rdoBtnShowAll";
            this.rdoBtnShowAll.TabStop = true;
            this.rdoBtnShowAll.UseVisualStyleBackColor = true;
            this.rdoBtnShowAll.CheckedChanged += new System.EventHandler(this.rdoBtnShowAll_CheckedChanged);
            // 
            // rdoBtnShowModifiedOnly
            // 
            resources.ApplyResources(this.rdoBtnShowModifiedOnly, "rdoBtnShowModifiedOnly");
            this.rdoBtnShowModifiedOnly.Name = "rdoBtnShowModifiedOnly";
            this.rdoBtnShowModifiedOnly.UseVisualStyleBackColor = true;
            this.rdoBtnShowModifiedOnly.CheckedChanged += new System.EventHandler(this.rdoBtnShowModifiedOnly_CheckedChanged);
            // 
            // rdoBtnShowUnmodifiedOnly
            // 
            resources.ApplyResources(this.rdoBtnShowUnmodifiedOnly, "rdoBtnShowUnmodifiedOnly");
            this.rdoBtnShowUnmodifiedOnly.Name = "rdoBtnShowUnmodifiedOnly";
            this.rdoBtnShowUnmodifiedOnly.UseVisualStyleBackColor = true;
            this.rdoBtnShowUnmodifiedOnly.CheckedChanged += new System.EventHandler(this.rdoBtnShowUnmodifiedOnly_CheckedChanged);
            // 
            // navigateContextMenuStrip
            // 
            this.navigateContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.navigateToToolStripMenuItem});
            this.navigateContextMenuStrip.Name = "navigateContextMenuStrip";
            resources.ApplyResources(this.navigateContextMenuStrip, "navigateContextMenuStrip");
            // 
            // navigateToToolStripMenuItem
            // 
            resources.ApplyResources(this.navigateToToolStripMenuItem, "navigateToToolStripMenuItem");
            this.navigateToToolStripMenuItem.Name = "navigateToToolStripMenuItem";
            this.navigateToToolStripMenuItem.Click += new System.EventHandler(this.navigateToToolStripMenuItem_Click);
            // 
            // FilterOrRenameSchemaControl
            // 
            this.Controls.Add(this.rdoBtnShowUnmodifiedOnly);
            this.Controls.Add(this.rdoBtnShowModifiedOnly);
            this.Controls.Add(this.rdoBtnShowAll);
            this.Controls.Add(this.lblDirections);
            this.Controls.Add(this.pnlSchema);
            this.Controls.Add(this.btnFilterAll);
            this.Controls.Add(this.btnFilterNone);
            this.Name = "FilterOrRenameSchemaControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.FilterOrRenameSchemaControl_Load);
            this.pnlSchema.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.navigateContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        private void FilterOrRenameSchemaControl_Load(object sender, EventArgs e)
            {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Fills the full tree from the source schemas; this is the first point at which the
            // tree has nodes.
            m_tranformManager.LoadSchema(m_treeViewSchemas);
            // Any selection gathered before loading refers to nodes that are no longer in the
            // tree.
            m_selectedNodesCollection.Clear();

            Cursor.Current = cursor;
            }

        /// <summary>
        /// Shows the hovered node's ToolTipText as the tree's tooltip; the empty string clears it
        /// when the pointer is over blank space or a node without text.
        /// </summary>
        private void m_treeViewSchemas_MouseMove(object sender, MouseEventArgs e)
            {
            TreeView tv = sender as TreeView;
            if (tv != null)
                {
                TreeNode node = tv.GetNodeAt(e.X, e.Y);
                if (node != null)
                    {
                    if (node.ToolTipText != null)
                        {
                        // The tooltip is reset only when the text changes, so moving within one
                        // node does not restart it.
                        if (node.ToolTipText.ToString() != toolTipFilterRenameControl.GetToolTip(tv))
                            {
                            toolTipFilterRenameControl.SetToolTip(tv, node.ToolTipText.ToString());
                            }
                        }
                    else
                        {
                        toolTipFilterRenameControl.SetToolTip(tv, "");
                        }
                    }
                else
                    {
                    toolTipFilterRenameControl.SetToolTip(tv, "");
                    }
                }
            }

        /// <summary>
        /// Validates a user check change before it happens and records each affected node's state
        /// for undo. Changes made in code come with Action Unknown and skip all of this, including
        /// the check cascades done by TransformManager and by AfterCheck.
        /// </summary>
        private void m_treeViewSchemas_BeforeCheck(object sender, TreeViewCancelEventArgs e)
            {
            if (e.Action != TreeViewAction.Unknown)
                {
                ECNode ecNode = e.Node as ECNode;

                if (ecNode.Type == NodeType.PropertyNode)
                    {
                    IECProperty prp = ecNode.Tag as IECProperty;
                    // A required property must stay included, so toggling it is refused with a
                    // message.
                    if (m_tranformManager.IsRequiredProperty(prp))
                        {
                        string strErrorMessage = string.Format(m_tranformManager.GetLocalizedString("MSGID_Instance_Label_Specification"), prp.DisplayLabel);
                        TransformUtils.DisplayMessage(11, strErrorMessage, 0);
                        e.Cancel = true;
                        return;
                        }
                    }

                if (m_tranformManager.IsInherited(ecNode))
                    {
                    e.Cancel = true;
                    }
                // Schema nodes may only be toggled in the full tree, because the reference test
                // below reads the top-level nodes of m_treeViewSchemas.
                if (ecNode.Type == NodeType.SchemaNode)
                    {
                    if (GetActiveTreeView() != m_treeViewSchemas)
                        {
                        e.Cancel = true;
                        return;
                        }
                    
                    IECSchema targetSchema = ecNode.Tag as IECSchema;
                    List<IECSchema> existSchemaList = new List<IECSchema>();

                    // Gathers every other checked top-level schema; if any of them references the
                    // target, unchecking the target is refused. For example, if B is checked and
                    // references A, unchecking A is cancelled.
                    foreach (ECNode node in m_treeViewSchemas.Nodes)
                        {
                        if (node == ecNode)
                            {
                            continue;
                            }
                        if (!node.Checked)
                            {
                            continue;
                            }
                        IECSchema refSchema = node.Tag as IECSchema;
                        existSchemaList.Add(refSchema);
                        }
                    if (m_tranformManager.IsSchemaBeingReferenced(targetSchema, existSchemaList))
                        {
                        string message = string.Format(m_tranformManager.GetLocalizedString("MSGID_Referenced_Schema"), targetSchema.DisplayLabel);
                        TransformUtils.DisplayMessage(11, message, 0); 
                        e.Cancel = true;
                        }

                    }

                // A selection of zero or one records only the clicked node; a larger selection
                // records every selected node, because AfterCheck will change all of them.
                if (m_selectedNodesCollection.Count <= 1)
                    {
                    ecNode.TrackNodeChanges();
                    }
                else
                    {
                    foreach (ECNode node in m_selectedNodesCollection)
                        {
                        node.TrackNodeChanges();
                        }
                    }
                
                }
            }

        /// <summary>
        /// Copies the clicked node's new check state to the whole selection. The assignment in the
        /// loop is made in code, so it does not re-enter the validation in BeforeCheck.
        /// </summary>
        private void tvSchema_AfterCheck(object sender, TreeViewEventArgs e)
            {
            if (e.Action != TreeViewAction.Unknown)
                {
                TreeNode selectedNode = e.Node;

                if (!m_selectedNodesCollection.Contains(e.Node))
                    {
                    // Clicking a checkbox outside a one-node selection replaces that selection
                    // with the clicked node. With two or more nodes selected, the clicked node is
                    // added, so all of them take its state: with A and C selected, checking B
                    // changes A, B and C.
                    if (m_selectedNodesCollection.Count == 1 && (m_selectedNodesCollection[0] as ECNode) != e.Node)
                        {
                        m_selectedNodesCollection.Clear();
                        e.Node.TreeView.SelectedNode = null;
                        }

                    m_selectedNodesCollection.Add(e.Node);
                    }
                foreach (ECNode ecNode in m_selectedNodesCollection)
                    {
                    ecNode.Checked = e.Node.Checked;
                    TriggerNodeChanges(ecNode, null, ActionType.Filter);                    
                    }
                }
            }

        /// <summary>
        /// Accepts a rename only when the new label is non-empty, does not start with a space and
        /// differs from the current text once both are trimmed. Otherwise the edit is cancelled and
        /// the old text stays.
        /// </summary>
        private void tvSchema_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
            {
            string strDisplayLabel = e.Label;
            m_isLabelEditMode = false;
            // e.Label is null when the user leaves the edit without changing the text.
            if (string.IsNullOrEmpty(strDisplayLabel))
                {
                e.CancelEdit = true;
                }
            else if (strDisplayLabel[0] == (char)32) //check if begin with spaces
                {
                TransformUtils.DisplayMessage(11, m_tranformManager.GetLocalizedString("MSGID_Display_Label_Space"), 0);
                e.CancelEdit = true;
                }
            else if (!string.IsNullOrEmpty(strDisplayLabel.Trim()) && string.Compare(e.Node.Text.Trim(), strDisplayLabel.Trim()) != 0)
                {
                ECNode ecNode = e.Node as ECNode;
                ecNode.TrackNodeChanges();
                TriggerNodeChanges(ecNode, strDisplayLabel, ActionType.Rename);                
                }
            else
                {
                e.CancelEdit = true;
                }
            }

        /// <summary>
        /// A Ctrl-click on a node that is already selected removes it from the multi-selection and
        /// cancels the change in the tree's own selection.
        /// </summary>
        private void m_treeViewSchemas_BeforeSelect(object sender, TreeViewCancelEventArgs e)
            {
            if (ModifierKeys == Keys.Control && m_selectedNodesCollection.Contains(e.Node))
                {
                e.Cancel = true;
                // The paint is cleared before the removal so the deselected node loses its
                // highlight, then the remaining nodes are painted again.
                RemovePaintFromNodes();
                m_selectedNodesCollection.Remove(e.Node);
                PaintSelectedNodes();
                }
            }

        /// <summary>
        /// Picks the context menu for the new node and updates the multi-selection. Derived class
        /// and derived property nodes get the navigate menu and never join the selection.
        /// </summary>
        private void m_treeViewSchemas_AfterSelect(object sender, TreeViewEventArgs e)
            {
            ECNode node;
            // Selections made in code, such as the right-click in NodeMouseClick, come here with
            // Action Unknown; the menu is chosen from the tree's selected node.
            if (e.Action == TreeViewAction.Unknown)
                {
                if (GetActiveTreeView().SelectedNode != null)
                    {
                    ECNode ecNode = GetActiveTreeView().SelectedNode as ECNode;
                    if (ecNode.Type == NodeType.DerivedClassNode || ecNode.Type == NodeType.DerivedPropertyNode)
                        {
                        e.Node.TreeView.ContextMenuStrip = navigateContextMenuStrip;
                        }
                    else
                        {
                        e.Node.TreeView.ContextMenuStrip = contextMenuStrip;
                        }
                    }
                }

            if (m_tranformManager.IsInherited(e.Node as ECNode))
                {
                node = e.Node as ECNode;
                if (node.Type == NodeType.DerivedClassNode || node.Type == NodeType.DerivedPropertyNode)
                    {
                    e.Node.TreeView.ContextMenuStrip = navigateContextMenuStrip;
                    }
                }
            else
                {
                e.Node.TreeView.ContextMenuStrip = contextMenuStrip;
                if (e.Node.TreeView.SelectedNode != null)
                    {
                    // With Ctrl held, clicking toggles the node's place in the selection; a plain
                    // click resets the selection to just this node.
                    if (ModifierKeys == Keys.Control)
                        {
                        if (!m_selectedNodesCollection.Contains(e.Node))
                            {
                            m_selectedNodesCollection.Add(e.Node);
                            }
                        else
                            {
                            RemovePaintFromNodes();
                            m_selectedNodesCollection.Remove(e.Node);
                            }
                        PaintSelectedNodes();
                        }
                    else
                        {
                        if (m_selectedNodesCollection.Count > 0)
                            {
                            RemovePaintFromNodes();
                            m_selectedNodesCollection.Clear();
                            }
                        m_selectedNodesCollection.Add(e.Node);
                        }
                    }
                }
            }

        /// <summary>
        /// Prepares a cloned tree to stand in for the full tree: same image keys, same handlers,
        /// same context menu and layout. It then puts the clone in the panel, which makes it the
        /// tree GetActiveTreeView returns.
        /// </summary>
        private void InitializeTreeView(TreeView treeView)
            {
            treeView.CheckBoxes = true;
            treeView.LabelEdit = true;

            ComponentResourceManager resources = new ComponentResourceManager(typeof(FilterOrRenameSchemaControl));
            ImageList imageList1 = new ImageList();
            // A separate image list is loaded from the same resource. The key names must match the
            // designer's, because the copied nodes refer to images by key.
            imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("treeViewImageList.ImageStream")));
            imageList1.TransparentColor = Color.Magenta;
            imageList1.Images.SetKeyName(0, "ECSchema.ico");
            imageList1.Images.SetKeyName(1, "ECClass.ico");
            imageList1.Images.SetKeyName(2, "ECRelationshipClass.ico");
            imageList1.Images.SetKeyName(3, "ECInstance.ico");
            imageList1.Images.SetKeyName(4, "ECRelationship.ico");
            imageList1.Images.SetKeyName(5, "ECProperty.ico");
            imageList1.Images.SetKeyName(6, "ECTeee.ico");
            imageList1.Images.SetKeyName(7, "ReadOnlyLockedNode.ico");
            treeView.ImageList = imageList1;

            treeView.AfterCheck += new TreeViewEventHandler(tvSchema_AfterCheck);
            treeView.AfterLabelEdit += new NodeLabelEditEventHandler(tvSchema_AfterLabelEdit);
            treeView.AfterSelect += new TreeViewEventHandler(m_treeViewSchemas_AfterSelect);
            treeView.MouseMove += new MouseEventHandler(m_treeViewSchemas_MouseMove);
            treeView.BeforeCheck += new TreeViewCancelEventHandler(m_treeViewSchemas_BeforeCheck);
            treeView.BeforeSelect += new TreeViewCancelEventHandler(m_treeViewSchemas_BeforeSelect);
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(m_treeViewSchemas_NodeMouseClick);
            treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(m_treeViewSchemas_NodeMouseDoubleClick);
            treeView.KeyPress += new KeyPressEventHandler(m_treeViewSchemas_KeyPress);
            treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(m_treeViewSchemas_BeforeLabelEdit);
            
            pnlSchema.Controls.Clear();
            pnlSchema.Controls.Add(treeView);

            treeView.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(treeView, "m_treeViewSchemas");

            // Selected nodes belong to the tree that was just removed from the panel, so the
            // selection is dropped.
            m_selectedNodesCollection.Clear();
            }

        /// <summary>
        /// CheckedChanged also fires when the button is unchecked, so the body runs only when this
        /// view is being chosen.
        /// </summary>
        private void rdoBtnShowAll_CheckedChanged(object sender, EventArgs e)
            {
            if (rdoBtnShowAll.Checked == true && rdoBtnShowAll.Checked == true)
                {
                // The current clone is taken out of the panel and the full tree goes back in; the
                // full tree already holds every change mirrored from the clone.
                pnlSchema.Controls.Clear();
                pnlSchema.Controls.Add(m_treeViewSchemas);
                m_selectedNodesCollection.Clear();

                showAllToolStripMenuItem.Checked = true;
                showModifiedOnlyToolStripMenuItem.Checked = false;
                showUnmodifiedOnlyToolStripMenuItem.Checked = false;

                m_treeViewSchemas.CollapseAll();
                m_treeViewSchemas.Visible = true;
                btnFilterAll.Enabled = true;
                btnFilterNone.Enabled = true;
                }
            }

        /// <summary>
        /// Builds a new clone of the full tree and prunes it down to filtered or renamed nodes and
        /// the branches that lead to them.
        /// </summary>
        private void rdoBtnShowModifiedOnly_CheckedChanged(object sender, EventArgs e)
            {
            if (rdoBtnShowModifiedOnly.Checked == true)
                {
                CustomTreeView treeView = new CustomTreeView();

                this.m_tvModifiedOnlyMode = treeView;

                CloneTreeView(m_treeViewSchemas, treeView);
                InitializeTreeView(treeView);

                treeView.CollapseAll();

                // Top-level nodes are visited from last to first so that RemoveAt does not shift
                // indices not yet visited. RecursiveDelete runs first, so the child count below is
                // the count after pruning.
                for (int i = treeView.Nodes.Count - 1; i >= 0; i--)
                    {
                    RecursiveDelete(treeView.Nodes[i]);

                    ECNode node = treeView.Nodes[i] as ECNode;

                    if (!node.IsFiltered && node.Nodes.Count == 0)
                        {
                        treeView.Nodes.RemoveAt(i);
                        }
                    else if (!node.IsRenamed && node.Nodes.Count == 0)
                        {
                        treeView.Nodes.RemoveAt(i);
                        }
                    }

                treeView.Name = "tvModifiedOnly";

                showAllToolStripMenuItem.Checked = false;
                showModifiedOnlyToolStripMenuItem.Checked = true;
                showUnmodifiedOnlyToolStripMenuItem.Checked = false;
                // The full tree is no longer in the panel; the filter buttons are disabled while a
                // partial view is showing.
                m_treeViewSchemas.Visible = false;
                btnFilterAll.Enabled = false;
                btnFilterNone.Enabled = false;
                }
            }

        /// <summary>
        /// Prunes, from the bottom up, children that are neither filtered nor renamed and whose
        /// remaining children are all inherited. Derived-types nodes are always kept and not looked
        /// into.
        /// </summary>
        private void RecursiveDelete(TreeNode rootNode)
            {
            for (int i = rootNode.Nodes.Count - 1; i >= 0; i--)
                {
                ECNode currentNode = rootNode.Nodes[i] as ECNode;

                // skipping all DerivedTypesNode
                if (currentNode.Type == NodeType.DerivedTypesNode)
                    {
                    continue;
                    }

                if (rootNode.Nodes[i].Nodes.Count > 0)
                    {
                    RecursiveDelete(rootNode.Nodes[i]);
                    }

                // A modified node is always kept, which also keeps the path from the root down to
                // it.
                if (currentNode.IsFiltered || currentNode.IsRenamed)
                    {
                    continue;
                    }
                // The check is true when there are no children at all, so an unmodified leaf is
                // removed. An unmodified parent whose children were all pruned is removed too.
                bool isAllNodesInherited = true;
                foreach(ECNode  node in currentNode.Nodes)
                    { 
                    if(m_tranformManager.IsInherited(node))
                        continue;

                    isAllNodesInherited = false;
                    }
                if(isAllNodesInherited == true)
                    rootNode.Nodes.RemoveAt(i);
               }
            }

        // Cloning treeView
        private void CloneTreeView(TreeView sourceTreeView, TreeView targetTreeView)
            {
            // Copies the tree node by node, depth first, into new ECNode objects. Tag holds the
            // same schema objects as the originals, so TransformManager can match clone nodes back
            // to full-tree nodes.
            TreeNode newNode;
            ECNode originalNode;

            foreach (TreeNode node in sourceTreeView.Nodes)
                {
                originalNode = (ECNode)node;
                newNode = new ECNode(originalNode.Text);
                CloneNodeProperties((ECNode)newNode, originalNode);
                targetTreeView.Nodes.Add(newNode);
                IterateTreeNodes(originalNode, newNode, targetTreeView);
                }
            }

        /// <summary>
        /// Copies the display, check, type and change-tracking state, including the undo and redo
        /// stacks, so a clone node answers IsModified and undo the same way as its original.
        /// </summary>
        private void CloneNodeProperties(ECNode newNode, ECNode originalNode)
            {
            newNode.DisplayLabel = originalNode.DisplayLabel;
            newNode.ToolTipText = originalNode.ToolTipText;
            System.Drawing.Color color = originalNode.ForeColor;
            newNode.ForeColor = color;
            newNode.Checked = originalNode.Checked;
            newNode.NodeFont = originalNode.NodeFont;
            newNode.Tag = originalNode.Tag;
            newNode.ImageKey = originalNode.ImageKey;
            newNode.SelectedImageKey = originalNode.SelectedImageKey;
            newNode.Type = originalNode.Type;
            newNode.IsFiltered = originalNode.IsFiltered;
            newNode.IsRenamed = originalNode.IsRenamed;
            newNode.UndoStack = originalNode.UndoStack;
            newNode.RedoStack = originalNode.RedoStack;
            }

        /// <summary>
        /// Recursively copies each child of originalNode under rootNode, keeping child order.
        /// </summary>
        private void IterateTreeNodes(TreeNode originalNode, TreeNode rootNode, TreeView targetTreeView)
            {
            TreeNode childNode;
            ECNode currentNode;

            foreach (TreeNode node in originalNode.Nodes)
                {
                currentNode = (ECNode)node;
                childNode = new ECNode(currentNode.Text);
                CloneNodeProperties((ECNode)childNode, currentNode);
                rootNode.Nodes.Add(childNode);
                IterateTreeNodes(currentNode, childNode, targetTreeView);
                }
            }

        /// <summary>
        /// Counts checked top-level nodes in the full tree, whatever view is showing. For example,
        /// three schemas with two checked returns 2.
        /// </summary>
        public int NumberOfSelectedSchemas()
            {
            int nSelectedSchemas = 0;
            foreach (TreeNode node in m_treeViewSchemas.Nodes)
                {
                if (node.Checked)
                    {
                    nSelectedSchemas++;
                    }
                }
            return nSelectedSchemas;
            }

        // Removes the checked leaf nodes
        private void GetCheckedFiles(TreeNode node, List<TreeNode> treeNodes)
            {
            if (node.Nodes.Count == 0)
                {
                if (node.Checked)
                    {
                    node.Remove();
                    }
                }
            else
                {
                foreach (TreeNode childNode in node.Nodes)
                    {
                    GetCheckedFiles(childNode, treeNodes);
                    }
                }
            }

        /// <summary>
        /// Builds a new clone of the full tree and prunes away filtered schemas and every filtered
        /// or renamed node below the others.
        /// </summary>
        private void rdoBtnShowUnmodifiedOnly_CheckedChanged(object sender, EventArgs e)
            {
            if (rdoBtnShowUnmodifiedOnly.Checked)
                {
                CustomTreeView treeView = new CustomTreeView();

                this.m_tvUnModifiedOnlyMode = treeView;

                CloneTreeView(m_treeViewSchemas, treeView);
                InitializeTreeView(treeView);

                treeView.CollapseAll();

                for (int i = treeView.Nodes.Count - 1; i >= 0; i--)
                    {
                    ECNode node = treeView.Nodes[i] as ECNode;

                    // removing the schema if it is filtered
                    if (node.IsFiltered == true)
                        {
                        treeView.Nodes.RemoveAt(i);
                        }
                    //If any changes are made to schema Name(Renamed),removing the schema
                    else if (node.IsRenamed == true && treeView.Nodes.Count == 0)
                        {
                        treeView.Nodes.RemoveAt(i);
                        }
                    else
                        {
                        // The schema itself is kept, and its modified descendants are removed
                        // together with their subtrees.
                        RecursiveDeleteUnmodified(treeView.Nodes[i]);
                        }
                    }

                treeView.Name = "m_tvUnModifiedOnlyMode";
                showAllToolStripMenuItem.Checked = false;
                showModifiedOnlyToolStripMenuItem.Checked = false;
                showUnmodifiedOnlyToolStripMenuItem.Checked = true;
                btnFilterAll.Enabled = false;
                btnFilterNone.Enabled = false;
                }
            }

        // Removes all the nodes that have been modified
        private void RecursiveDeleteUnmodified(TreeNode rootNode)      
            {
            for (int i = rootNode.Nodes.Count - 1; i >= 0; i--)
                {
                ECNode currentNode = rootNode.Nodes[i] as ECNode;

                if (currentNode.IsFiltered || currentNode.IsRenamed)
                    {
                    rootNode.Nodes.RemoveAt(i);
                    }
                else
                    {
                    RecursiveDeleteUnmodified(rootNode.Nodes[i]);
                    }
                }
            }
    
        /// <summary>
        /// Unchecks every top-level node and, through CheckAllChildNodes, their children. These
        /// assignments are made in code, so the required-property and reference checks in
        /// BeforeCheck are skipped.
        /// </summary>
        private void btnFilterAll_Click(object sender, EventArgs e)
            {
            // to enable or disable all nodes
            TreeView treeView = GetActiveTreeView();
            foreach (ECNode ecNode in treeView.Nodes)
                {
                ecNode.Checked = false;                
                m_tranformManager.ChangeNodeProperties(ecNode, ActionType.Filter);
                m_tranformManager.CheckAllChildNodes(ecNode, false, true);
                }

            CustomTreeView schemaTreeView = m_treeViewSchemas;

            // When a clone is showing, the same change is made directly on the full tree so the
            // two stay in step.
            if (treeView != schemaTreeView)
                {
                foreach (ECNode ecNode in schemaTreeView.Nodes)
                    {
                    ecNode.Checked = false;                    
                    m_tranformManager.ChangeNodeProperties(ecNode, ActionType.Filter);
                    m_tranformManager.CheckAllChildNodes(ecNode, false, true);
                    }
                }            
           
            }

        /// <summary>
        /// Mirror of btnFilterAll_Click: checks every node in the active tree and, when a clone is
        /// showing, in the full tree too.
        /// </summary>
        private void btnFilterNone_Click(object sender, EventArgs e)
            {
            TreeView treeView = GetActiveTreeView();
            foreach (ECNode ecNode in treeView.Nodes)
                {
                ecNode.Checked = true;
                m_tranformManager.ChangeNodeProperties(ecNode, ActionType.Filter);
                m_tranformManager.CheckAllChildNodes(ecNode, true, true);
                }

            CustomTreeView schemaTreeView = m_treeViewSchemas;
            if (treeView != schemaTreeView)
                {
                foreach (ECNode ecNode in schemaTreeView.Nodes)
                    {
                    ecNode.Checked = true;
                    m_tranformManager.ChangeNodeProperties(ecNode, ActionType.Filter);
                    m_tranformManager.CheckAllChildNodes(ecNode, true, true);
                    }
                }
            }

        /// <summary>
        /// Menu item that chooses a view through the radio buttons; their CheckedChanged handler
        /// performs the switch.
        /// </summary>
        private void showAllToolStripMenuItem_Click(object sender, EventArgs e)
            {
            showAllToolStripMenuItem.Checked = true;
            showModifiedOnlyToolStripMenuItem.Checked = false;
            showUnmodifiedOnlyToolStripMenuItem.Checked = false;
            rdoBtnShowAll.Checked = true;
            rdoBtnShowModifiedOnly.Checked = false;
            rdoBtnShowUnmodifiedOnly.Checked = false;
            }

        /// <summary>
        /// Menu item whose radio-button change builds the modified-only clone.
        /// </summary>
        private void showModifiedOnlyToolStripMenuItem_Click(object sender, EventArgs e)
            {
            showAllToolStripMenuItem.Checked = false;
            showModifiedOnlyToolStripMenuItem.Checked = true;
            showUnmodifiedOnlyToolStripMenuItem.Checked = false;
            rdoBtnShowAll.Checked = false;
            rdoBtnShowModifiedOnly.Checked = true;
            rdoBtnShowUnmodifiedOnly.Checked = false;
            }

        /// <summary>
        /// Menu item whose radio-button change builds the unmodified-only clone.
        /// </summary>
        private void showUnmodifiedOnlyToolStripMenuItem_Click(object sender, EventArgs e)
            {
            showAllToolStripMenuItem.Checked = false;
            showModifiedOnlyToolStripMenuItem.Checked = false;
            showUnmodifiedOnlyToolStripMenuItem.Checked = true;
            rdoBtnShowAll.Checked = false;
            rdoBtnShowModifiedOnly.Checked = false;
            rdoBtnShowUnmodifiedOnly.Checked = true;
            }

        /// <summary>
        /// Starts an edit on the selected node; BeforeLabelEdit still decides whether the edit is
        /// allowed.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
            {
            TreeView treeView = GetActiveTreeView();
            if (treeView.SelectedNode != null)
                {
                treeView.SelectedNode.BeginEdit();
                }
            }

        /// <summary>
        /// A right-click first selects the node so the menu acts on it. The state of the rename,
        /// revert, undo and redo items then follows from the selection, and only when the full
        /// context menu is attached.
        /// </summary>
        private void m_treeViewSchemas_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
            {
            if (e.Button == MouseButtons.Right)
                {
                e.Node.TreeView.SelectedNode = e.Node;
                if (e.Node.TreeView.ContextMenuStrip == contextMenuStrip)
                    {
                    ECNode node = e.Node as ECNode;
                    bool isSchemaSelected = false;

                    if (m_selectedNodesCollection.Count <= 1 && node.Type == NodeType.SchemaNode)
                        {
                        isSchemaSelected = true;
                        }
                    else if (m_selectedNodesCollection.Count > 1)
                        {
                        foreach (ECNode nd in m_selectedNodesCollection)
                            {
                            if (nd.Type == NodeType.SchemaNode)
                                {
                                isSchemaSelected = true;
                                break;
                                }
                            }
                        }

                    TreeView treeView = GetActiveTreeView();

                    // Schema nodes in a partial view allow none of these actions.
                    if (isSchemaSelected && treeView != m_treeViewSchemas)
                        {
                        renameToolStripMenuItem.Enabled = false;
                        revertToolStripMenuItem.Enabled = false;
                        undoToolStripMenuItem.Enabled = false;
                        redoToolStripMenuItem.Enabled = false;
                        return;
                        }
                    else if (m_selectedNodesCollection.Count <= 1)
                        {
                        // Rename uses the same rule as BeforeLabelEdit: only checked,
                        // non-inherited, non-schema nodes may be renamed.
                        if (m_tranformManager.IsInherited(node) || node.Type == NodeType.SchemaNode || node.Checked == false)
                            {
                            renameToolStripMenuItem.Enabled = false;
                            }
                        else
                            {
                            renameToolStripMenuItem.Enabled = true;
                            }
                        if (m_tranformManager.IsModified(node))
                            {
                            revertToolStripMenuItem.Enabled = true;
                            }
                        else
                            {
                            revertToolStripMenuItem.Enabled = false;
                            }
                        if (node.UndoStackCount == 0)
                            {
                            undoToolStripMenuItem.Enabled = false;
                            }
                        else
                            {
                            undoToolStripMenuItem.Enabled = true;
                            }

                        if (node.RedoStackCount == 0)
                            {
                            redoToolStripMenuItem.Enabled = false;
                            }
                        else
                            {
                            redoToolStripMenuItem.Enabled = true;
                            }
                        }
                    else
                        {
                        // With several nodes, rename is never offered. Revert is offered only if
                        // every selected node is modified, while undo and redo are offered if any
                        // node has an entry.
                        renameToolStripMenuItem.Enabled = false;
                        revertToolStripMenuItem.Enabled = true;
                        undoToolStripMenuItem.Enabled = false;
                        redoToolStripMenuItem.Enabled = false;

                        foreach (ECNode nd in m_selectedNodesCollection)
                            {
                            if (!m_tranformManager.IsModified(nd))
                                {
                                revertToolStripMenuItem.Enabled = false;
                                }
                            if (nd.UndoStackCount > 0)
                                {
                                undoToolStripMenuItem.Enabled = true;
                                }
                            if (nd.RedoStackCount > 0)
                                {
                                redoToolStripMenuItem.Enabled = true;
                                }
                            }
                        }
                    }
                }
            }

        /// <summary>
        /// Reverts every selected node and, when a clone is showing, makes the same revert in the
        /// full tree.
        /// </summary>
        private void reverToolStripMenuItem_Click(object sender, EventArgs e)
            {
            TreeView treeView = GetActiveTreeView();
            foreach (ECNode node in m_selectedNodesCollection)
                {
                m_tranformManager.RevertNodeChanges(node, ActionType.Revert);

                CustomTreeView schemaTreeView = m_treeViewSchemas;
                if (treeView != schemaTreeView)
                    {
                    m_tranformManager.SynchronizeTreeNodes(node, node.ToolTipText, schemaTreeView, ActionType.Revert);
                    }
                revertToolStripMenuItem.Enabled = false;
                }
            }

        /// <summary>
        /// The Delete key reverts the whole selection when the selected node is modified and no
        /// label is being edited. The key is then still passed to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
            TreeView treeView = GetActiveTreeView();
            ECNode currentNode = treeView.SelectedNode as ECNode;
            if (keyData == Keys.Delete && m_tranformManager.IsModified(currentNode) && !m_isLabelEditMode)
                {
                foreach (ECNode node in m_selectedNodesCollection)
                    {
                    m_tranformManager.RevertNodeChanges(node, ActionType.Revert);

                    CustomTreeView schemaTreeView = m_treeViewSchemas;
                    if (treeView != schemaTreeView)
                        {
                        m_tranformManager.SynchronizeTreeNodes(node, node.ToolTipText, schemaTreeView, ActionType.Revert);
                        }
                    }
                }
            revertToolStripMenuItem.Enabled = false;
            return base.ProcessCmdKey(ref msg, keyData);
            }

        /// <summary>
        /// Double-clicking a node asks the TransformManager to find and show the node it refers to.
        /// </summary>
        private void m_treeViewSchemas_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
            {
            ECNode node = e.Node as ECNode;
            m_tranformManager.FindAndNavigate(node);
            }

        private void navigateToToolStripMenuItem_Click(object sender, EventArgs e)
            {
            ECNode node = GetActiveTreeView().SelectedNode as ECNode;
            m_tranformManager.FindAndNavigate(node);
            }

        /// <summary>
        /// Undo and redo from the keyboard act only on the tree's selected node, unlike the menu
        /// items, which act on the whole selection. KeyChar 26 runs undo and 25 runs redo.
        /// </summary>
        private void m_treeViewSchemas_KeyPress(object sender, KeyPressEventArgs e)
            {
            if (ModifierKeys == Keys.Control)
                {
                TreeView activeTreeView = GetActiveTreeView();

                if (activeTreeView.SelectedNode != null)
                    {
                    ECNode ecNode = activeTreeView.SelectedNode as ECNode;
                    bool isExecuted = false;
                    if (e.KeyChar == 26)
                        {
                        isExecuted = ecNode.ExecuteUndo();
                        }
                    else if (e.KeyChar == 25)
                        {
                        isExecuted = ecNode.ExecuteRedo();
                        }
                    // After a step, a checked node whose text no longer matches its DisplayLabel
                    // has the rename applied again. The filter is always applied again so the
                    // check state is passed on.
                    if (isExecuted)
                        {
                        if (ecNode.Text.Trim() != ecNode.DisplayLabel.Trim() && ecNode.Checked)
                            {
                            TriggerNodeChanges(ecNode, ecNode.Text, ActionType.Rename);
                            }

                        TriggerNodeChanges(ecNode, null, ActionType.Filter);                        
                        }
                    }
                }
            }

        /// <summary>
        /// Blocks edits on inherited nodes, schema nodes and unchecked nodes. The flag is set in
        /// every case and cleared again in AfterLabelEdit.
        /// </summary>
        private void m_treeViewSchemas_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
            {
            ECNode ecNode = e.Node as ECNode;
            if (m_tranformManager.IsInherited(ecNode) || ecNode.Type == NodeType.SchemaNode || ecNode.Checked == false)
                {
                e.CancelEdit = true;
                }
            m_isLabelEditMode = true;
            }

        /// <summary>
        /// Undoes one step on every selected node. Whether the node counts as renamed is decided by
        /// comparing Text with DisplayLabel before the undo runs.
        /// </summary>
        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (GetActiveTreeView().SelectedNode != null)
                {
                foreach (ECNode ecNode in m_selectedNodesCollection)
                    {
                    bool isRename = false;
                    if (ecNode.Text.Trim() != ecNode.DisplayLabel.Trim())
                        {
                        isRename = true;
                        }
                    bool isExecuted = ecNode.ExecuteUndo();
                    if (isExecuted)
                        {
                        if (isRename && ecNode.Checked)
                            {
                            TriggerNodeChanges(ecNode, ecNode.Text, ActionType.Rename);
                            }

                        TriggerNodeChanges(ecNode, null, ActionType.Filter);                        
                        }
                    }
                }
            }

        /// <summary>
        /// Redoes one step on every selected node. Here the rename test is made after the redo, on
        /// the restored text.
        /// </summary>
        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
            {
            if (GetActiveTreeView().SelectedNode != null)
                {

                foreach (ECNode ecNode in m_selectedNodesCollection)
                    {
                    bool isRename;
                    bool isExecuted = ecNode.ExecuteRedo();
                    isRename = false;
                    if (ecNode.Text.Trim() != ecNode.DisplayLabel.Trim())
                        {
                        isRename = true;
                        }

                    if (isExecuted)
                        {
                        if (isRename && ecNode.Checked)
                            {
                            TriggerNodeChanges(ecNode, ecNode.Text, ActionType.Rename);
                            }
                        TriggerNodeChanges(ecNode, null, ActionType.Filter);
                        }
                    }
                }
            }
        #endregion       

        #region dispose controls
        /// <summary>
        /// For an explicit dispose, the designer components are released and then the base class is
        /// disposed, even if releasing them throws. The finalizer path only reaches the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing)
                {
                try
                    {
                    Disposecontrols();
                    }
                finally
                    {
                    base.Dispose(true);
                    }
                }
            else
                {
                base.Dispose(false);
                }
            }

        private void Disposecontrols()
            {
            // components is null only if InitializeComponent never got far enough to create it.
            if (components != null)
                {
                components.Dispose();
                }
            }
        #endregion
        }
    }
