using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.Internal.MicroStation.Interop;
using Bentley.MicroStation.WinForms;
using Bentley.Properties.Raster;
using Bentley.UI.Controls.WinForms;
using Bentley.Ustn.Raster;

namespace Bentley.RasterManager
{
    /// <summary>
    /// .NET Form containing a tree that displays all the raster attachments and their children and a property pane
    /// to allow the user to select the settings to be used when attaching rasters.
    /// </summary>
    public partial class AttachSettingsForm : Adapter
        {
        //  File status bit set when the raster could not be opened because of a password.
        private const int           FileStatusPasswordError = 32;

        private SplitContainer      m_SplitContainer = null;
        private Button              m_pAttachButton = null;
        private bool                m_ignoreSelectState = false;
        private Container           components = null;

        private AttachPropertyPane  m_pAttachPropertyPane;
        private MultiSelectTreeView m_pTreeView = null;

        unsafe private RasterAttachAgenda* m_pRasterAttachAgenda;

        #region Construction/Destruction/Initialization

        // ---------------------------------------------------------------------------------------
        // Constructor
        // ---------------------------------------------------------------------------------------
        unsafe public AttachSettingsForm (RasterAttachAgenda* attachAgendaP)
            {
            // The agenda pointer is not owned by this form. It must remain valid for the form's
            // lifetime, because nodes and callbacks dereference it.
            m_pRasterAttachAgenda = attachAgendaP;

            bool initialized = false;
            try
                {
                //This needs to be called before we AttachAsTopLevelForm. After we AttachAsTopLevelForm the UI framework will handle the resizing.
                InitializeComponent ();

                //  Setting AbsolutePosition to true actually does three things:
                //      1. the dialog location is based the corner of the application with coordinate 0,0
                //      2. the size won't be auto adjust when its child size is adjusted
                //      3. We don't want the framework to remember its position since it is popping up
                //         at various positions base on what is clicked
                AbsolutePosition = true;

                AllowTransparency = false;
                Modal = true;

                //  Attach the form to MicroStation, so that it stays on top of the application
                SetHelpInfo (MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPNAMESPACE"), MdlConfigVar.GetExpandedConfigVar ("_USTN_HELPTAG_RASTER_ATTACHMENTOPTIONS"));
                // AttachAsTopLevelForm uses Name, which InitializeComponent sets, so this call
                // must come after it.
                AttachAsTopLevelForm (RasterManager.Get(), true, Name);
                initialized = true;
                }
            finally
                {
                // If InitializeComponent or the attach step throws, the partly built form is
                // disposed before the exception propagates.
                if (!initialized)
                    Dispose (true);
                }
            }

        private void CleanupAndExit()
            {
            m_pAttachPropertyPane = null;
            m_pTreeView = null;

            //  Dispose all components
            if (null != components)
                components.Dispose();
            }

        #endregion

        #region Property Accessors

        private bool m_ignoreSelectStateChange 
            {
            get
                { return m_ignoreSelectState; }

            set
                { m_ignoreSelectState = value; }
            }
        #endregion

        #region Windows Form Designer generated code
        // ---------------------------------------------------------------------------------------
        //  Required method for Designer support - do not modify
        //  the contents of this method with the code editor.
        // ---------------------------------------------------------------------------------------
        private void InitializeComponent()
            {
            //  Create the tree and the property pane
            InitializeTree ();

            //  Create the SplitContainer
            m_SplitContainer = new SplitContainer ();

            //  Initialize the SplitContainer
            m_SplitContainer.Location = new Point (0, 0);
            m_SplitContainer.Name = "splitContainer";
            m_SplitContainer.Orientation = Orientation.Horizontal;
            m_SplitContainer.Dock = DockStyle.Fill;
            m_SplitContainer.Size = new Size (700, 700);
            m_SplitContainer.Panel1MinSize = 50;

            //  The expandable list (Tree) gets 70% of the height and the property pane gets 30%.
            m_SplitContainer.SplitterDistance = 70;

            Button cancelButton = new Button ();

            //  Create the "Attach" and "Cancel" buttons.
            m_pAttachButton = new Button ();
            m_pAttachButton.DialogResult = DialogResult.OK;
            m_pAttachButton.TabIndex = 1;
            m_pAttachButton.Text = RasterManager.GetLocalizedString ("Attach");
            m_pAttachButton.Focus ();

            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.TabIndex = 2;
            cancelButton.Text = RasterManager.GetLocalizedString ("Cancel");

            //  Arrange the Attach/Cancel buttons horizontally
            FlowLayoutPanel buttonsPanel = new FlowLayoutPanel ();
            buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonsPanel.Size = new Size (300, 40);
            buttonsPanel.Dock = DockStyle.Bottom;
            buttonsPanel.Padding = new Padding (6, 6, 6, 6);
            buttonsPanel.SuspendLayout ();
            buttonsPanel.Controls.Add (cancelButton);
            buttonsPanel.Controls.Add (m_pAttachButton);
            buttonsPanel.ResumeLayout ();

            //  Create the property pane
            m_pAttachPropertyPane = new AttachPropertyPane (false);
            m_pAttachPropertyPane.SuspendLayout ();   
            m_pAttachPropertyPane.Dock = DockStyle.Fill;

            //  Make sure the property pane shows the correct options.
            SetNodesSelection ();
            m_pAttachPropertyPane.ResumeLayout ();   

            //  Add the tree and the property pane to the panels of the SplitContainer
            m_SplitContainer.SuspendLayout ();
            m_SplitContainer.Panel1.Controls.Add (m_pTreeView);
            m_SplitContainer.Panel2.Controls.Add (m_pAttachPropertyPane);
            m_SplitContainer.ResumeLayout ();

            //  Make this form the parent. Make the form respond to keystrokes. 
            AcceptButton = m_pAttachButton;
            CancelButton = cancelButton;
            AutoScaleMode = AutoScaleMode.Font;

            //  Add our components
            Controls.Add (m_SplitContainer);
            Controls.Add (buttonsPanel);
            Size = new Size (640, 540);
            Name = "AttachSettingsForm";          
            Text = RasterManager.GetLocalizedString ("Raster Attachment Options");
            ResumeLayout (false);
            }

        unsafe private void InitializeTree()
            {
            //  Limit scope of tree
                {
                //  Create the tree
                m_pTreeView = new MultiSelectTreeView ();

                //  Initialize it
                m_pTreeView.Location = new Point (0, 0);
                m_pTreeView.Dock = DockStyle.Fill;
                m_pTreeView.Margin = new Padding (6);
                m_pTreeView.HideSelection = false;
                m_pTreeView.AllowMultiSelect = true;
                m_pTreeView.Name = "TreeView";
                m_pTreeView.BackColor = SystemColors.Window;
                m_pTreeView.ForeColor = SystemColors.WindowText;

                //  Create the image list for the tree
                ImageList imageList = new ImageList ();
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.ImageSize = new Size (16, 16);
                imageList.TransparentColor = Color.Transparent;
    
                //  Add the icons by name.
                Size size;
                Image img;

                // Size is passed by ref and may be changed by GetIconByName, so it is reset to
                // 16x16 before every lookup.
                size = imageList.ImageSize;
                img = RasterManager.GetIconByName ("RMAttachRaster", ref size);
                if (null != img)
                    {
                    imageList.Images.Add (img);
                    }
            
                size = imageList.ImageSize;
                img = RasterManager.GetIconByName ("Raster", ref size);
                if (null != img)
                    {
                    imageList.Images.Add (img);
                    }

                size = imageList.ImageSize;
                img = RasterManager.GetIconByName ("RMMultipage", ref size);
                if (null != img)
                    {
                    imageList.Images.Add (img);
                    }
            
                size = imageList.ImageSize;
                img = RasterManager.GetIconByName ("Error", ref size);
                if (null != img)
                    {
                    imageList.Images.Add (img);
                    }

                size = imageList.ImageSize;
                img = RasterManager.GetIconByName ("Warning", ref size);
                if (null != img)
                    {
                    imageList.Images.Add (img);
                    }

                size = imageList.ImageSize;
                img = RasterManager.GetIconByName ("Security", ref size);
                if (null != img)
                    {
                    imageList.Images.Add (img);
                    }

                //  Assign the image list to the tree.
                m_pTreeView.ImageList = imageList;

                //  Add the selected items to the tree
                AddNodesToTree (null);

                m_pTreeView.TabIndex = 0;
                m_pTreeView.MouseUp += new MouseEventHandler (MouseUpCallback);
                m_pTreeView.MultiSelectAdd += new MultiSelectTreeViewEventHandler (MultiSelectAddCallback);
                m_pTreeView.MultiSelectRemove += new MultiSelectTreeViewEventHandler (MultiSelectRemoveCallback);
                }
            }

        // ---------------------------------------------------------------------------------------
        //  Add =items from the already selected raster attachments to the tree. SelectdIndexes tells use which
        //  ones are already selected. If NULL they are all selected.
        // ---------------------------------------------------------------------------------------
        unsafe private void AddNodesToTree (uint[] selectedIndexes)
            {
            //  Add the "Root" to the tree. It will contain the attachments.
            TreeNode treeNodeRoot = new TreeNode ("Attachments");
            treeNodeRoot.Name = "Root";
            treeNodeRoot.Text = RasterManager.GetLocalizedString ("Attachments");
            treeNodeRoot.BackColor = SystemColors.Window;
            treeNodeRoot.ForeColor = SystemColors.WindowText;
            treeNodeRoot.ImageIndex = 0;
            
            m_pTreeView.Nodes.Add (treeNodeRoot);

            //  Now add all the attachments.
            for (uint i = 0; i < m_pRasterAttachAgenda->GetAttachItemCount(); i++)
                {
                AddNode (i);

                //  Did you already select an item?
                if (null != selectedIndexes)
                    {
                    for (int j = 0, jTop = selectedIndexes.Length; j < jTop; ++j)
                        {
                        if (selectedIndexes [j] == i)
                            {
                            //  This node is selected.
                            m_pTreeView.SelectedNodes.Add (m_pTreeView.Nodes [0].Nodes [m_pTreeView.Nodes [0].Nodes.Count - 1]);
                            break;
                            }
                        }
                    }
                }

            //  Expand the entire tree
            treeNodeRoot.Expand ();

            //  If there are not selected nodes yet, select the root. Curiously, if we call SetNodesSelection here it doesn't work, it only appears to work.
            if (null == selectedIndexes)
                m_pTreeView.SelectedNode = treeNodeRoot;
            }

        // ---------------------------------------------------------------------------------------
        //  Based on the Currently selected nodes determine the set of options to display for attachment
        // ---------------------------------------------------------------------------------------
         private void SetNodesSelection()
             {
             ArrayList treeNodeArray = new ArrayList ();

             foreach (TreeNode treeNode in m_pTreeView.SelectedNodes)
                {
                AddToList (treeNodeArray, treeNode);
                }

            //  Make sure the property pane is up-to-date
            m_pAttachPropertyPane.SetAttachOptionsList (treeNodeArray);

            // Attach is enabled only when at least one attachable raster item is selected.
            m_pAttachButton.Enabled = (treeNodeArray.Count != 0);
            }
        
        // ---------------------------------------------------------------------------------------
        //  Remove the current selection from the tree and from the underlying attachment agenda
        // ---------------------------------------------------------------------------------------
        private void RemoveNodes (SelectedTreeNodeCollection treeNodeCollection)
            {
            //  We store the indices of the nodes to remove and then pass that
            //  to the actual Removal code that modifies the raster attachment agenda.
            ArrayList indexList = new ArrayList ();

            //  Only remove selected attachments and not the multi-page nodes.
            foreach (TreeNode treeNode in treeNodeCollection)
                {
                // The root node has no Tag, so selecting it adds nothing to the removal list.
                if (null != treeNode.Tag)
                    {
                    //  Attachment or multi-page attachment?
                    RasterTag rasterTag = (RasterTag) treeNode.Tag;

                    // 9999999 is the index that AddNode gives to the group node it creates for a
                    // multi-page file. Removing a group therefore removes every page beneath it
                    // instead of the group itself.
                    if (rasterTag.Index == 9999999)
                        {
                        foreach (TreeNode nestedTreeNode in treeNode.Nodes)
                            {
                            if (null != nestedTreeNode.Tag)
                                {
                                //  Attachment or multi-page attachment?
                                RasterTag nestedRasterTag = (RasterTag) nestedTreeNode.Tag;

                                // Only page nodes carry real agenda indices. The group's own
                                // sentinel index must never reach RemoveNodes (ArrayList).
                                if (!indexList.Contains (nestedRasterTag.Index))
                                    indexList.Add (nestedRasterTag.Index);
                                }
                            }
                        }
                    else
                        {
                        if (!indexList.Contains (rasterTag.Index))
                            indexList.Add (rasterTag.Index);   
                        }
                    }
                }

            //  Now remove based on index
            RemoveNodes (indexList);
            }

        unsafe private void RemoveNodes (ArrayList indexList)
            {
            // Sorting first lets the reversal below yield a strictly descending order, whatever
            // order the selected nodes were visited in.
            indexList.Sort ();

            //  We must remove in descending order or the removal makes our stored indices off. When we remove item 3, item 4 becomes item 3.
            indexList.Reverse ();

            //  Now remove them in descending order
            foreach (uint index in indexList)
                {
                // Indices are removed from highest to lowest, so each removal shifts only entries
                // above the ones still pending. For example, removing 1 and 3 as 3 then 1 leaves
                // the correct items gone, while 1 then 3 would remove the item that was originally
                // 4.
                m_pRasterAttachAgenda->RemoveAttachment (index);
                }
            }

        // ---------------------------------------------------------------------------------------
        //  This method adds one attachment to the tree. It adds the currently selected attachment.
        // ---------------------------------------------------------------------------------------
        unsafe private void AddNode (uint index)
            {
            //  The "Root" node created in AddNodesToTree is the node we add our children to.
            TreeNode treeNodeRoot = m_pTreeView.Nodes [0];

            //  Our raster tag manages query/allocation/deallocation of DgnRasterP, and holds additional attachment information
            RasterTag rasterTag = new RasterTag (m_pRasterAttachAgenda, index);

            //  This will be our tree node
            TreeNode treeNode = new TreeNode ("RasterNode");
            treeNode.BackColor = SystemColors.Window;
            treeNode.ForeColor = SystemColors.WindowText;
            // Image indices follow the order icons are added in InitializeTree: 0 RMAttachRaster,
            // 1 Raster, 2 RMMultipage, 3 Error, 4 Warning, 5 Security. If an icon fails to load
            // and is skipped, the later indices shift.
            treeNode.ImageIndex = 1;

            //  If there's a problem loading this drawing we mark the tree node for that
            //  raster attachment with Red text.
            if (rasterTag.Item.HasError)
                {
                treeNode.ForeColor = Color.Red;

                //  If error is due to a password we show the locked icon.
                if ((rasterTag.Item.FileStatus & FileStatusPasswordError) != 0)
                    treeNode.ImageIndex = 5;
                else
                    treeNode.ImageIndex = 3;
                }
            else if (rasterTag.Item.HasWarning)
                {
                //  If there is a warning icon to indicate that
                treeNode.ImageIndex = 4;
                }

            //  This is the name of the file
            treeNode.Text = rasterTag.Item.Filespec;
            treeNode.Name = rasterTag.Item.Filespec;

            //  Check to see if there are multiple pages. If so we need to have separate subtrees.
            if (rasterTag.Item.MultipageRaster)
                {
                //  Create a unique string for the group of pages
               String treeNodeKey = "+" + rasterTag.Item.Filespec;

                //  Remember the image of the page.
                int selectedImageIndex = treeNode.ImageIndex;

                //  If this the first time we're getting this file with multiple pages. Create the tree node.
                if (!treeNodeRoot.Nodes.ContainsKey (treeNodeKey))
                    {

                    TreeNode treeNodeTemp = new TreeNode ("MultipageNode");
                    treeNodeTemp.BackColor = SystemColors.Window;
                    treeNodeTemp.ForeColor = SystemColors.WindowText;

                    //  Special image index to make a MultiPageIcon
                    treeNodeTemp.ImageIndex = 2;
                    treeNodeTemp.Text = rasterTag.Item.Filespec;
                    treeNodeTemp.Name = treeNodeKey;

                    //  Tag it a multipage
                    RasterTag levelTag = new RasterTag (m_pRasterAttachAgenda, 9999999);
                    treeNodeTemp.Tag = levelTag;

                    //  Add the group
                    treeNodeRoot.Nodes.Add (treeNodeTemp);
                    }

                //  Restore the image of the page.
                treeNode.ImageIndex = selectedImageIndex;
                treeNode.Name = rasterTag.Item.Filespec;

                //  Add it to the respective pages node
                int keyedIndex = treeNodeRoot.Nodes.IndexOfKey (treeNodeKey);

                //  Label the node with its page number
                uint pageNumber = rasterTag.Item.GetPageNumber (null) + 1;
                String labelTemplate = RasterManager.GetLocalizedString ("Page {0}");
                treeNode.Text = String.Format (labelTemplate, pageNumber);

                //  Attach the raster tag to tree node so we know how to manage it, and add it to the multipage node.
                treeNode.Tag = rasterTag;
                // keyedIndex cannot be -1 here, because the group with this key either already
                // existed or was added just above.
                treeNodeRoot.Nodes[keyedIndex].Nodes.Add (treeNode);

                //  Expand the multipage tree
                treeNodeRoot.Nodes[keyedIndex].Expand ();
                }
            else
                {
                //  Just attach the raster tag to tree node so we know how to manage it.
                treeNode.Tag = rasterTag;
                treeNodeRoot.Nodes.Add (treeNode); 
                }
            }

        // ---------------------------------------------------------------------------------------
        //  Passed list will be filled with list of active RasterItems in the agenda that is/will be attached
        // ---------------------------------------------------------------------------------------
        unsafe private void AddToList (ArrayList list, TreeNode node)
            {
            // Only leaf nodes map to agenda items. Selecting the root or a multi-page group
            // collects all the leaves under it recursively.
            if (0 == node.Nodes.Count)
                {
                RasterTag rasterTag = ((RasterTag) node.Tag);
                // Items without a DgnRasterP are left out. If no selected leaf has one, the list
                // stays empty and SetNodesSelection disables Attach.
                if (null != rasterTag && null != rasterTag.Item && null != rasterTag.Item.GetDgnRasterP ())
                    list.Add (rasterTag.Item);
                }
            else
                {
                foreach (TreeNode childNode in node.Nodes)
                    {
                    AddToList (list, childNode);
                    }
                }
            }
        #endregion 
        #region Event Callbacks
        // ---------------------------------------------------------------------------------------
        //  When multiple items are selected via a mouse cursor drag
        // ---------------------------------------------------------------------------------------
        private void MultiSelectAddCallback (object senderIn, MultiSelectTreeViewEventArgs eventArgsIn)
            {
            // Setting SelectedNodes can raise MultiSelectAdd and MultiSelectRemove again. This
            // flag stops SetNodesSelection from re-entering itself.
            if (!m_ignoreSelectStateChange)
                {
                m_ignoreSelectStateChange = true;

                //  If the selection has changed, show all the options that match the selection.
                SetNodesSelection ();

                m_ignoreSelectStateChange = false;
                }
            }

        // ---------------------------------------------------------------------------------------
        //  When we remove items
        // ---------------------------------------------------------------------------------------
        private void MultiSelectRemoveCallback (object senderIn, MultiSelectTreeViewEventArgs eventArgsIn)
            {
            // This uses the same re-entrancy guard as MultiSelectAddCallback.
            if (!m_ignoreSelectStateChange)
                {
                m_ignoreSelectStateChange = true;

                //  If the selection has changed, show all the options that match the selection.
                SetNodesSelection ();

                m_ignoreSelectStateChange = false;
                }
            }

            
        // ---------------------------------------------------------------------------------------
        //  When a mouse button is released over the tree
        // ---------------------------------------------------------------------------------------
        unsafe private void MouseUpCallback (object senderIn, MouseEventArgs eventArgsIn)
            {
            ContextMenu contextMenu;

            //  If the right mouse button was clicked
            if (MouseButtons.Right == eventArgsIn.Button)
                {
                // No menu is offered for the root or for an empty selection, since the root has no
                // Tag to act on.
                if (null == m_pTreeView.SelectedNode || "Root" == m_pTreeView.SelectedNode.Name)
                    return;

                RasterTag rasterTag;

                contextMenu = new ContextMenu ();

                MenuItem menuItem;

                foreach (TreeNode treeNode in m_pTreeView.SelectedNodes)
                    {
                    //  If one of the selections is protected we need the "Enter Password" option
                    RasterTag protectedItem = (RasterTag) treeNode.Tag;
                    // Group nodes are skipped because their Tag holds only the sentinel index.
                    // Only one password entry is added, for the first protected item found.
                    if (null != protectedItem && protectedItem.Index != 9999999 && (protectedItem.Item.FileStatus & FileStatusPasswordError) != 0)
                        {
                        //  Add the "Enter Password" menu item to the context menu
                        menuItem = new MenuItem (RasterManager.GetLocalizedString ("Enter Password dot-dot-dot"));
                        menuItem.Name = "Password";
                        menuItem.Tag = protectedItem;
                        menuItem.Click += new EventHandler (PasswordClickEvent);
                        contextMenu.MenuItems.Add (menuItem);
                        break;
                        }
                    }

                //  Select Pages is if there is a block, Error Details is an error
                if (1 == m_pTreeView.SelectedNodes.Count)
                    {
                    rasterTag = (RasterTag) m_pTreeView.SelectedNode.Tag;

                    // A sentinel index marks a multi-page group, which gets Page Selection in
                    // place of Error Detail.
                    if (9999999 == rasterTag.Index)
                        {
                        //  Add the Page Selection menu item to the context menu
                        menuItem = new MenuItem (RasterManager.GetLocalizedString ("Page Selection dot-dot-dot"));
                        menuItem.Name = "PageSelection";
                        menuItem.Click += new EventHandler (PageSelectionClickEvent);
                        contextMenu.MenuItems.Add (menuItem);
                        }
                    else
                        {
                        //  Add the "Error Detail" menu item to the context menu
                        if (null != rasterTag.Item)
                            {
                            if (rasterTag.Item.HasError || rasterTag.Item.HasWarning)
                                {
                                menuItem = new MenuItem (RasterManager.GetLocalizedString ("Error Detail dot-dot-dot"));
                                menuItem.Name = "ErrorDetail";
                                menuItem.Tag = rasterTag;
                                menuItem.Click += new EventHandler (ErrorDetailClickEvent);
                                contextMenu.MenuItems.Add (menuItem);
                                }
                            }
                        }
                    }

                //  Remove is an option for all nodes...the children of Root.
                menuItem = new MenuItem (RasterManager.GetLocalizedString ("Remove"));
                menuItem.Name = "Remove";
                menuItem.Click += new EventHandler (RemoveClickEvent);
                contextMenu.MenuItems.Add (menuItem);

                //  Show the context menu right at the position where the mouse was clicked
                Point point = new Point (eventArgsIn.X, eventArgsIn.Y);
                contextMenu.Show (m_pTreeView, point);
                }
            }

        // ---------------------------------------------------------------------------------------
        //  Remove all the selected nodes from the attachment agenda
        // ---------------------------------------------------------------------------------------
        unsafe private void RemoveClickEvent (object sender, EventArgs eventArgs)
            {
            // Clearing and rebuilding the tree fires selection events. The flag suppresses their
            // handlers until SetNodesSelection runs once below.
            m_ignoreSelectStateChange = true;

            RemoveNodes (m_pTreeView.SelectedNodes);

            //  Now clear/repopulate the tree and make sure the raster property pane is up-to-date.
            m_pTreeView.Nodes.Clear ();
            AddNodesToTree (null);
            SetNodesSelection ();

            m_ignoreSelectStateChange = false;
            }

        // ---------------------------------------------------------------------------------------
        //  Display the raster item status string that indicates what was wrong with the the attachment
        // ---------------------------------------------------------------------------------------
        private void ErrorDetailClickEvent (object sender, EventArgs eventArgs)
            {
            // Only menu items built in MouseUpCallback with a RasterTag in Tag are wired to this
            // handler.
            RasterTag rasterTag = (RasterTag) ((MenuItem) sender).Tag;

            //  By default we only have errors
            String errorString = RasterManager.GetLocalizedString ("Error");
            MessageBoxIcon icon = MessageBoxIcon.Hand;

            //  But we also have warnings
            if (rasterTag.Item.HasWarning == true)
                {
                errorString = RasterPropertiesEnablerApp.Get().GetLocalizedString ("Warning");
                icon = MessageBoxIcon.Warning;
                }

            MessageBox.Show (rasterTag.Item.StatusString, errorString, MessageBoxButtons.OK, icon);
            }       
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (Boolean disposing)
            {
            // Managed cleanup runs only on explicit disposal. base.Dispose always runs, even if
            // CleanupAndExit throws.
            if( disposing )
                {
                try
                    {
                    CleanupAndExit ();
                    }
                finally
                    {
                    base.Dispose (true);
                    }
                }
            else
                {
                base.Dispose (false);
                }
            }
        }

    /// <summary>
    /// Simple User Control to synch up with Document page
    /// </summary>
    internal partial class PreviewControl : UserControl
        {
        String              m_filename;
        Bitmap[]            m_bitmaps;
        Bitmap              m_drawBitmap;

        int                 m_functionHandle;

        //  Handle synchro of thumbnail
        bool                m_previewOn;

        /// <summary>
        /// Constructor
        /// </summary>
        public PreviewControl (String filename, int nbPages)
            {
            //  Save off the file info
            m_filename = filename;
            m_previewOn = true;

            bool initialized = false;
            try
                {
                //  Create a bitmap container for each page in the supplied file.
                m_bitmaps = new Bitmap[nbPages];

                //  This method was generated by .NET
                InitializeComponent();

                //  Set user paint since we use the Paint event, so with have it called when anyobject
                //  draws on top of our user paint control.
                SetStyle (
                        ControlStyles.UserPaint
                        | ControlStyles.ResizeRedraw
                        | ControlStyles.AllPaintingInWmPaint 
                        | ControlStyles.DoubleBuffer,
                        true);
                initialized = true;
                }
            finally
                {
                // A failed construction disposes the control instead of leaving it half built.
                if (!initialized)
                    base.Dispose (true);
                }
            }

        /// <summary>
        /// Generated by .NET
        /// </summary>
        private void InitializeComponent()
            {
            this.SuspendLayout();
            this.BackColor = System.Drawing.Color.FromKnownColor (System.Drawing.KnownColor.Control);
            this.Paint += new System.Windows.Forms.PaintEventHandler (this.OnPaint);
            this.ResumeLayout(false);
            }

        /// <summary>
        /// Our picture changed
        /// </summary>
        void OnPaint (Object sender, PaintEventArgs eventArgs)
            {
            //  Are we in preview mode and have something to redraw?
            if (m_previewOn && null != m_drawBitmap)
                {
                //  Draw the page bitmap
                Rectangle r = eventArgs.ClipRectangle;
                // Drawing into the clip rectangle stretches the bitmap to whatever area is being
                // repainted. ResizeRedraw makes a resize repaint the whole control.
                eventArgs.Graphics.DrawImage (m_drawBitmap, r);
                }
            else
                {
                //  Clear the control
                Color color = Color.FromKnownColor(KnownColor.Control);
                eventArgs.Graphics.Clear (color);
                }
            }
        }

    /// <summary>
    /// List box to use for multi-page attachment to display list of choices and allow pick.
    /// </summary>
    public class MultiPageForm : Adapter
        {
        protected String m_Filespec;

        protected bool[] m_attachPages;
        protected bool m_onTransaction;

        private System.ComponentModel.Container components = null;

        private CheckBox           previewToggle;
        private ListBox            pagelistBox;
        private PreviewControl     previewControl;

        /// <summary>
        /// Constructs the form with the provided file
        /// </summary>
        public MultiPageForm (String Filespec, bool[] attachPages)
            {
            //  Save off the file info
            m_Filespec = Filespec;
            // The page flag array is kept by reference and updated in place by
            // PageList_SelectedIndexChanged, so the caller sees the chosen pages after the dialog
            // closes.
            m_attachPages = attachPages;

            bool initialized = false;
            try
                {
                InitializeComponent();

                //  Setting AbsolutePosition to true actually does three things:
                //      1. the dialog location is based the corner of the application with coordinate 0,0
                //      2. the size won't be auto adjust when its child size is adjusted
                //      3. We don't want the framework to remember its position since it is popping up
                //         at various positions base on what is clicked
                AbsolutePosition = true;
                Modal = true;
                AllowTransparency = false;

                //  Attach the form to MicroStation, so that it stays on top of the application
                AttachAsTopLevelForm (RasterManager.Get(), true, Name);
                initialized = true;
                }
            finally
                {
                // A failed construction disposes the form before the exception propagates.
                if (!initialized)
                    base.Dispose (true);
                }
            }

        /// <summary>
        /// Saves the preview setting and disposes the components.
        /// </summary>
        private void CleanupAndExit()
            {
            //  Save preview switch state.
            RasterManagerDotNetAddin.pubDlgSettings_setRasterPreview (previewToggle.Checked ? 1 : 0);

            if (null != components)
                {
                components.Dispose();
                }
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
            {
            if( disposing )
                {
                try
                    {
                    // CleanupAndExit reads previewToggle, so it must run before base.Dispose tears
                    // down the controls.
                    CleanupAndExit ();
                    }
                finally
                    {
                    base.Dispose (true);
                    }
                }
            else
                {
                base.Dispose (false);
                }
            }

        

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MultiPageForm));
            resources.ApplyResources (this, "MultiPageForm");

            components = new System.ComponentModel.Container();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Text = "MultiPageForm";

            this.Text = RasterManager.GetLocalizedString ("Select Pages");

            //  Make sure there is no border
            this.Padding = new Padding (0);

            //  Force no scaling...
            this.AutoScaleMode = AutoScaleMode.None;

            previewToggle = new CheckBox();
            pagelistBox = new ListBox ();
            previewControl = new PreviewControl (m_Filespec, m_attachPages.Length);

            resources.ApplyResources(previewToggle, "previewToggle");
            previewToggle.Name = "previewToggle";
            previewToggle.TabIndex = 0;
            previewToggle.Text = RasterManager.GetLocalizedString ("Page Preview");
            previewToggle.Checked = (RasterManagerDotNetAddin.pubDlgSettings_getRasterPreview() != 0);
            previewToggle.CheckedChanged += new EventHandler (PreviewToggle_CheckedChanged);

            resources.ApplyResources (pagelistBox, "pagelistBox");
            pagelistBox.FormattingEnabled = true;
            pagelistBox.Name = "pagelistBox";
            pagelistBox.TabIndex = 1;
            pagelistBox.SelectionMode = SelectionMode.MultiExtended;

            //  Populate the box
            String displayString = RasterManager.GetLocalizedString ("Page");
            int activePageTreeIndex = 0;

            for (int i = 0; i < m_attachPages.Length; i++)
                {
                int label = i+1;
                pagelistBox.Items.Add (displayString + " " + label.ToString ());
                if (true == m_attachPages[i])
                    {
                    pagelistBox.SetSelected (i, true);
                    activePageTreeIndex = i; 
                    }
                }
            pagelistBox.SelectedIndexChanged += new EventHandler (PageList_SelectedIndexChanged);

            resources.ApplyResources (previewControl, "previewControl");
            previewControl.Name = "previewControl";
            previewControl.BorderStyle = BorderStyle.Fixed3D;
            previewControl.SynchPreview (activePageTreeIndex, previewToggle.Checked);

            Button okButton = new Button ();
            Button cancelButton = new Button ();

            //  Create the "Ok" and "Cancel" buttons.
            resources.ApplyResources (okButton, "pOkButton");
            okButton.DialogResult = DialogResult.OK;
            okButton.TabIndex = 1;
            okButton.Text = RasterManager.GetLocalizedString ("Ok");
            okButton.Focus ();

            resources.ApplyResources (cancelButton, "pCancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.TabIndex = 2;
            cancelButton.Text = RasterManager.GetLocalizedString ("Cancel");


            //  Create a panel for the Ok/Cancel buttons for the form
            //  The reason for this is to make them stick to the bottom of the dialog and size properly
            Panel buttonPanel = new Panel ();
            resources.ApplyResources (buttonPanel, "pButtonPanel");
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.SuspendLayout ();
            buttonPanel.Controls.Add (okButton);
            buttonPanel.Controls.Add (cancelButton);
            buttonPanel.ResumeLayout ();

            //  Add our components
            this.SuspendLayout();

            //  Make this form the parent. Make the form respond to keystrokes. 
            AcceptButton = okButton;
            CancelButton = cancelButton;

            Controls.Add (pagelistBox);
            Controls.Add (previewToggle);
            Controls.Add (previewControl);
            Controls.Add (buttonPanel);

            this.ResumeLayout (false);
            }

        /// <summary>
        /// Selection mode of the page list; also updates the form title.
        /// </summary>
        public SelectionMode SelectionMode 
            {
            get
                { return pagelistBox.SelectionMode; }

            set
                {
                // The list box's selection mode is changed first. The title then follows it,
                // singular only for SelectionMode.One.
                pagelistBox.SelectionMode = value;
                if (SelectionMode.One == value)
                    this.Text = RasterManager.GetLocalizedString ("Select Page");
                else
                    this.Text = RasterManager.GetLocalizedString ("Select Pages"); 
                }
            }
        #region CallBackFunctions
        
        /// <summary>
        /// Refreshes the preview when it is switched on.
        /// </summary>
        void PreviewToggle_CheckedChanged (Object sender, System.EventArgs eventArgs)
            {
            // SelectedIndices[0] assumes at least one page is selected.
            // PageList_SelectedIndexChanged restores the agenda's pages whenever the selection
            // becomes empty.
            if (previewToggle.Checked)
                previewControl.SynchPreview (pagelistBox.SelectedIndices[0], previewToggle.Checked);
            }

        /// <summary>     
        /// Changes made to list box cause the underlying attachment list
        /// to either include or exclude page from attachment
        /// </summary>
        private void PageList_SelectedIndexChanged (object sender, System.EventArgs eventArgs)
            {
            //  Filter out events generated by this method making changes to the list.
            if (!m_onTransaction)
                {
                ListBox.SelectedIndexCollection selectedPages = pagelistBox.SelectedIndices;

                // An empty selection is not accepted. The list is reset to the pages passed in,
                // with m_onTransaction set so the resulting events are ignored.
                if (selectedPages.Count == 0)
                    {
                    //  Make sure to indicate that we caused the change
                    m_onTransaction = true;

                    //  If nothing is selected (initialization), select all pages that
                    //  were passed in from our agenda.

                    for (int i = 0; i < m_attachPages.Length; i++)
                        {
                        bool selected = m_attachPages[i];
                        pagelistBox.SetSelected (i, selected);
                        }

                    m_onTransaction = false;
                    }
                else
                    {
                    //  Early selected index is our closest.
                    int earliestSelection = selectedPages[0];

                    //  Mark all indices
                    for (int i = 0; i < m_attachPages.Length; i++)
                        {
                        // Every flag is rewritten from the list box, so deselected pages are
                        // cleared as well as new ones set.
                        if (selectedPages.Contains (i))
                            {
                            if (false == m_attachPages[i])
                                earliestSelection = i;
                            m_attachPages[i] = true;
                            }
                        else
                            m_attachPages[i] = false;
                        }

                    previewControl.SynchPreview (earliestSelection, previewToggle.Checked);
                    }
                }
            }
        #endregion
        }
}
