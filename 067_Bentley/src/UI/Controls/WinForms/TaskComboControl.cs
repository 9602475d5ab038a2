using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
    {
    /// <summary>
    /// Raised both for mouse-up on a node's label and for a user-driven AfterSelect, so a
    /// subscriber can be called twice for one click.
    /// </summary>
    public delegate void TaskComboControlTreeNodeSelectEventHandler(object sender, EventArgs eventArgs);

    public class TaskComboControl : System.Windows.Forms.UserControl
        {
        /// <summary>
        /// Button that allows you to change the ComboBox width
        /// </summary>
        private class ResizeGrip : System.Windows.Forms.Label
            {
            /// <summary>
            /// User painting with double buffering keeps the grip from flickering while the
            /// drop-down is being resized.
            /// </summary>
            public ResizeGrip()
                {
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                }

            protected override void OnPaint (System.Windows.Forms.PaintEventArgs eventArgsIn)
                {
                base.OnPaint(eventArgsIn);
                Graphics graphics = eventArgsIn.Graphics;
                Color color = Color.Black;
                int x = 1;
                int y = 0;
                int width = this.Size.Width;
                Size size = this.Size;
                int height = size.Height;
                // The grip is drawn starting at x = 1, so it sits one pixel in from the left edge
                // of the label.
                ControlPaint.DrawSizeGrip(graphics, color, x, y, width, height);
                }
            }
       
        /// <summary>
        /// Button that drops down/up the treeview list
        /// </summary>
        private class ComboButton : System.Windows.Forms.Button
            {
            internal ComboButton ()
                {
                }

            protected override bool ShowFocusCues
                {
                get
                    {
                    return false;
                    }
                }
            }

        #region Enumeration
        /// <summary>
        /// Sets the mode for showing/hiding the drop-down symbol.
        /// </summary>
        public enum ShowDropDownSymbolMode
            {
            /// <summary>
            /// Always shows the drop-down symbol.
            /// </summary>
            Always,

            /// <summary>
            /// Shows the drop-down symbol only when the cursor is over it.
            /// </summary>
            WhenMouseOver,

            /// <summary>
            /// Doesn't show the drop-down symbol.
            /// </summary>
            Never
            }
        #endregion // Enumeration

        #region Constructor

        /// <summary>
        /// Constructs a new instance of the TaskComboControl.
        /// </summary>
        public TaskComboControl()
            {
            System.Windows.Forms.TreeView treeViewIn = new TreeView();
            treeViewIn.ShowLines = true;
            treeViewIn.ShowPlusMinus = true;
            treeViewIn.ShowRootLines = true;

            // The default tree shows lines, plus/minus glyphs and root lines. A caller-supplied
            // tree keeps whatever settings it already has.
            InitializeComponent(treeViewIn);
            }

        /// <summary>
        /// Constructs a new instance of the TaskComboControl.
        /// This method allows you to pass in a TreeView that can be preordered
        /// with nodes or will be populated later.
        /// </summary>
		/// <param name="treeViewIn">Reference to tree view control.</param>
		public TaskComboControl(TreeView treeViewIn)
			{
			InitializeComponent(treeViewIn);
			}

		#endregion // Constructor
		
        /// <summary>
        /// Inits the view
        /// </summary>
        private void InitializeComponent (TreeView treeViewIn)
            {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TaskComboControl));
            m_button = new ComboButton();
            m_backPanel = new System.Windows.Forms.Panel();

            m_button.MouseHover += new EventHandler(MouseHoverCallback);
            m_backPanel.SuspendLayout();
            this.SuspendLayout();

            m_backPanel.Controls.AddRange(new System.Windows.Forms.Control[] {m_button});
            m_backPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_backPanel.AutoScroll = false;
            m_backPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            m_backPanel.Location = new System.Drawing.Point(0, 0);

            m_button.Dock = System.Windows.Forms.DockStyle.Fill;
            m_button.Location = new System.Drawing.Point(0, 0);
            m_button.Click += new EventHandler(ButtonClickCallback);
            m_button.Image = (System.Drawing.Image)(resources.GetObject("m_button.Image"));
            m_button.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_button.AutoEllipsis = true;
            this.Controls.Add(m_backPanel);

            m_dropDownGrip = new ResizeGrip();
            m_dropDownGrip.Size = new Size(9,9);
            m_dropDownGrip.BackColor = Color.Transparent;
            m_dropDownGrip.Cursor = Cursors.SizeNWSE;

            m_dropDownGrip.MouseMove += new MouseEventHandler(SizingGripMouseMoveCallback);
            m_dropDownGrip.MouseDown += new MouseEventHandler(SizingGripMouseDownCallback);

            m_treeView = treeViewIn;
            m_treeView.LabelEdit = false;
            // Layout and collapse of the tree both recompute the drop-down's width and position,
            // so the popup follows changes in content.
            m_treeView.Layout += new LayoutEventHandler(TreeViewLayoutCallback);
            // Expanding by keyboard or mouse is cancelled. Only code can expand nodes.
            m_treeView.BeforeExpand += new TreeViewCancelEventHandler(TreeViewNodeExpandCallback);
            m_treeView.AfterCollapse += new TreeViewEventHandler(TreeViewNodeAfterCollapseCallback);
            m_treeView.AfterSelect += new TreeViewEventHandler(TreeViewNodeSelectCallback);
            m_treeView.MouseUp += new MouseEventHandler(TreeViewMouseUpCallback);
            m_treeView.Location = new Point(0, 0);
            // Losing focus hides the popup, except when the cursor is over the button. The
            // button's own click then toggles it, so the popup is not hidden and immediately
            // reshown.
            m_treeView.LostFocus += new EventHandler(TreeViewLostFocusCallback);

            m_treePanel = new Panel();
            m_treePanel.BorderStyle = BorderStyle.FixedSingle;
            m_treePanel.BackColor = Color.White;

            // Floating window for the TreeView
            m_treeViewForm = new Form();
            // The drop-down is a separate borderless form that stays out of the taskbar. It is
            // positioned by hand in screen coordinates, so its Location is never chosen by the
            // system.
            m_treeViewForm.FormBorderStyle = FormBorderStyle.None;
            m_treeViewForm.StartPosition = FormStartPosition.Manual;
            m_treeViewForm.ShowInTaskbar = false;
            m_treeViewForm.BackColor = SystemColors.Control;
            // The tree, panel and grip are only parented into the form when it first loads.
            // ShowDropDownGrip therefore has to be set before the first drop-down to take effect.
            m_treeViewForm.Load += new EventHandler(TreeViewFormLoadCallback);

            this.Name = "TaskComboControl";

            // Set default showing and path information
            ShowDropDownGrip = false;
            AutoUpdateDropDownWidth = true;
            DropDownHeight = 100;
            ShowPathInToolTip = true;
            // The setter keeps only the first character. Every path lookup below splits on that
            // one character.
            PathDelimiter = "\\";
            ShowMinimalPath = true;
            IgnoreRootInPath = false;
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            
            m_toolTip = new ToolTip();
            m_toolTip.ShowAlways = true;

            m_backPanel.ResumeLayout();
            this.ResumeLayout();
            }
        
        #region Events
        public event TaskComboControlTreeNodeSelectEventHandler TreeNodeSelect;

        /// <summary>
        /// Sends a tree node the change event.
        /// </summary>
        private void SendTreeNodeSelectEvent (EventArgs eventArgsIn)
            {
            if (TreeNodeSelect != null)
                {
                TreeNodeSelect(this, eventArgsIn);
                }
            }

        #endregion //Events

        /// <summary>
        /// Moves the sizing handle on the resizing the TreeView window.
        /// </summary>
        private void SetGripLocation ()
            {
            // Keeps the grip one pixel inside the form's bottom-right corner. This must be called
            // after every change to the form's size.
            m_dropDownGrip.Top =  m_treeViewForm.Height - m_dropDownGrip.Height - 1;
            m_dropDownGrip.Left = m_treeViewForm.Width - m_dropDownGrip.Width - 1;
            }

        /// <summary>
        /// Calculates the maximum width for the tree.
        /// </summary>
        private int CalculateMaxWidthForNodeCollection (TreeNodeCollection nodesIn, int currMaxWidthIn, int indentIn)
            {
            if (null == nodesIn)
                return currMaxWidthIn;
            
            int maxWidth = currMaxWidthIn;

            Graphics graphics = this.CreateGraphics();
            foreach (TreeNode treeNode in nodesIn)
                {
                TreeNode node = treeNode;
                // i don't know if there is a better way to find this width information....
                SizeF sizeF = graphics.MeasureString(node.Text, m_treeView.Font);
                int nodeWidth = (int)sizeF.Width + 32 + indentIn;
                if (null != m_treeView.ImageList)
                    nodeWidth += m_treeView.ImageList.ImageSize.Width;
                maxWidth = Math.Max(nodeWidth, maxWidth);
                if (treeNode.IsExpanded)
                    {
                    maxWidth = this.CalculateMaxWidthForNodeCollection(node.Nodes, maxWidth, m_treeView.Indent + indentIn);
                    }
                }
            graphics.Dispose();

            return maxWidth;
            }

        private void UpdateDropDownWidth ()
            {
            // The starting width is the button panel's width, so the drop-down is never narrower
            // than the control. When the text needs more room, a 10-pixel margin is added.
            int width = this.CalculateMaxWidthForNodeCollection(m_treeView.Nodes, m_backPanel.Width, 0);
            if (width != m_backPanel.Width)
                width += 10;

            Rectangle bounds = Screen.GetWorkingArea (m_treeView);
            // The width is capped at the working area of the screen holding the tree, so a very
            // long node cannot push the popup off screen.
            int realWidth = Math.Min(bounds.Width, width);
            m_treeViewForm.Width = realWidth;
            m_treePanel.Width = realWidth;
            m_treeView.Width = realWidth;
            }

        /// <summary>
        /// Gets the number of visible nodes
        /// </summary>
        private int GetVisibleNodeCount(TreeNodeCollection nodes)
            {
            int visibleItemCount = 0;

            foreach(TreeNode node in nodes)
                {
                visibleItemCount++;
                if(node.IsExpanded)
                    {
                    visibleItemCount += GetVisibleNodeCount(node.Nodes);
                    }
                }
            return visibleItemCount;
            }

        /// <summary>
        /// One item height is added as padding, doubled when the grip is shown. For example, 6
        /// visible nodes at 16 pixels with the grip give 6*16+32 = 128. DropDownHeight acts as the
        /// minimum, and it is also the value used when the tree is empty.
        /// </summary>
        private int GetPreferredDropDownHeight()
            {
            int height = m_dropDownHeight;

            if(m_treeView.Nodes.Count > 0)
                {
                int itemHeight = m_treeView.ItemHeight;
                int totalItemHeight = itemHeight;
                if (this.ShowDropDownGrip)
                    totalItemHeight += totalItemHeight;
                
                int visibleItemCount = GetVisibleNodeCount(m_treeView.Nodes);
                height = (visibleItemCount * itemHeight) + (totalItemHeight);

                if(height < m_dropDownHeight)
                    height = m_dropDownHeight;
                }

            return height;
            }

        /// <summary>
        /// Calculates the position of the floating TreeView window.
        /// </summary>
        private void UpdateDropDownLocation()
            {
            int y;
            int x;
            int dropDownWidth;
            int height;

            Rectangle bounds = this.RectangleToScreen(this.ClientRectangle);
            Screen screen = Screen.FromPoint(this.PointToScreen(this.Location));

            dropDownWidth = screen.WorkingArea.Right;
            height = screen.WorkingArea.Bottom;
            x = bounds.X;
            y = bounds.Y;

            // Calc preferred height
            int preferredDropDownHeight = GetPreferredDropDownHeight();

            // Restrict height so it doesn't go off the top or bottom of the screen. Otherwise
            // scrollbars don't show up on the treeview.
            const int Border = 200;     // The minimum margin size.
            // Height is capped at the working area's bottom minus 200 pixels. For example, a
            // bottom of 1040 allows at most 840. Without this cap the tree would not be given
            // scrollbars.
            if (preferredDropDownHeight > height - Border)
                preferredDropDownHeight = height - Border;

            // An upward popup is limited to the space above the control.
            if (height - y < y && preferredDropDownHeight > y)
                preferredDropDownHeight = y;

            // Reposition the floating window
            m_treeViewForm.Size = new Size(m_treeViewForm.Width, preferredDropDownHeight);
            m_treePanel.Size = m_treeViewForm.Size;

            // Set the size of the TreeView
            m_treeView.Width = m_treeViewForm.Width;
            m_treeView.Height = m_treeViewForm.Height;
            if(this.ShowDropDownGrip)
                {
                // The grip's width is subtracted from both width and height, so the grip is
                // assumed to be square.
                m_treeView.Width -= m_dropDownGrip.Width;
                m_treeView.Height -= m_dropDownGrip.Width;
                }

            SetGripLocation();

            // The popup opens upward when there is more space above the control than below it. If
            // it would then pass the top of the screen, the form is shortened by the overflow and
            // pinned at y = 0.
            if(height - y < y)
                {
                y = y-m_treeViewForm.Height;
                if(y < 0)
                    {
                    m_treeViewForm.Height += y;
                    y = 0;
                    }
                }
            else
                {
                y = y + m_backPanel.Height;
                }

            // Pulls the popup back so its right edge, plus 2 pixels, stays inside the working
            // area.
            if (x > dropDownWidth - m_treeViewForm.Width)
                x = dropDownWidth - (m_treeViewForm.Width + 2);

            if (y > height - m_treeViewForm.Height)
                y = height - (m_treeViewForm.Height + 2);

            m_treeViewForm.Location = new Point (x, y);
            }

        /// <summary>
        /// Toggles the showing/hiding of the TreeView control
        /// </summary>
        private void ToggleTreeView()
            {
            // Bring up TreeView if its not already visible
            if(false == m_treeViewForm.Visible)
                {
                // Update the position of the Treeview
                if (AutoUpdateDropDownWidth)
                    this.UpdateDropDownWidth();
                UpdateDropDownLocation();
                m_treeViewForm.Show();
                m_treeViewForm.BringToFront();
                this.SetGripLocation();
                }

            // Otherwise hide the Treeview form
            else
                m_treeViewForm.Hide();
            }

        // Find a node given a path
        /// <summary>
        /// Find a node in the tree given a path.
        /// </summary>
        public TreeNode FindNodeByPath(string path)
            {
            int i;
            TreeNode node = null;
            bool node_found;
            String[] path_parts;
            TreeNodeCollection nodes;

            // Only the delimiter's first character is used, and matching against node Text is
            // exact and case-sensitive. The search descends one level for each path part. If any
            // part fails to match, null is returned.
            path_parts = path.Split(new Char[] {m_pathDelimiter.ToCharArray()[0]});
            nodes = m_treeView.Nodes;

            // Start at the root
            for (int j=0; j < path_parts.Length; j++)
            {
                node_found = false;
                String node_name = path_parts[j];

                for (i=0; i< nodes.Count; i++)
                    {
                    if (nodes[i].Text == node_name)
                        {
                        node = nodes[i];
                        node_found = true;
                        nodes = nodes[i].Nodes;
                        break;
                        }
                    }
                if (node_found == false)
                    return null;
                }  

            return node;
            }

        /// <summary>
        /// Attempts to find a matching node in a collection of TreeNodes.
        /// </summary>
        /// <param name="path">Path (separated with m_pathDelimiter) to the node.</param>
        /// <param name="nodes">Collection of nodes to search (non-recursively).</param>
        /// <returns>A reference to the node or null if no node could be found.</returns>
        public TreeNode FindNodeInCollectionByPath(string path, TreeNodeCollection nodes)
            {
            int i;
            //Found the node
            TreeNode found_node = null;
            bool node_found = false;

            String[] path_parts;
            path_parts = path.Split(new Char[] {m_pathDelimiter.ToCharArray()[0]});

            // Start at the root
            for (int j=0; j < path_parts.Length; j++)
                {
                node_found = false;
                String node_name = path_parts[j];

                for (i=0; i< nodes.Count; i++)
                    {
                    if (nodes[i].Text == node_name)
                        {
                        found_node = nodes[i];
                        node_found = true;
                        nodes = nodes[i].Nodes;
                        break;
                        }
                    }
                if (node_found == false)
                    return null;
                }

            return found_node;
            }

        /// <summary>
        /// Generates a path string from a node
        /// </summary>
        private string GeneratePathText ()
            {
            // With a minimal path, only the selected node's own text is shown, and
            // IgnoreRootInPath and the delimiter have no effect.
            if (ShowMinimalPath)
                {
                if (m_treeView.SelectedNode == null)
                    return null;
                
                return m_treeView.SelectedNode.Text;
                }

            if (m_treeView.SelectedNode == null)
                return null;

            string newPathString = m_treeView.SelectedNode.FullPath;

            if (IgnoreRootInPath)
                {
                // FullPath is read here as using a backslash. The root segment is removed only
                // when at least one separator is present, so selecting the root node itself leaves
                // its text unchanged.
                int index = newPathString.IndexOf("\\");
                if ((index >= 0) && (index < newPathString.Length))
                    {
                    newPathString = newPathString.Substring(index + 1);
                    }
                }

            if (m_pathDelimiter.CompareTo("\\") != 0)
                {
                newPathString = newPathString.Replace("\\", m_pathDelimiter);
                }

            return newPathString;
            }

        #region TaskSelectionControl Callbacks
        /// <summary>
        /// Combo Box Button Dropdown
        /// </summary>
        private void ButtonClickCallback(object senderIn, System.EventArgs eventArgsIn)
            {
            ToggleTreeView();
            }

        /// <summary>
        /// Handles the MouseHover event to display tool tips.
        /// </summary>
        private void MouseHoverCallback (object senderIn, System.EventArgs eventArgsIn)
            {
            if (this.ShowPathInToolTip)
                {
                if (m_treeView.SelectedNode != null)
                    {
                    string path = m_treeView.SelectedNode.FullPath;
                    // Unlike the button text, the tooltip always shows the full path, including
                    // the root, with the configured delimiter.
                    path = path.Replace("\\", m_pathDelimiter);

                    if (path != null && path.Length > 0)
                        m_toolTip.SetToolTip(m_button, path);
                    }
                }
            }

        /// <summary>
        /// Sizing grip behavior
        /// </summary>
        private void SizingGripMouseMoveCallback(object senderIn, System.Windows.Forms.MouseEventArgs eventArgsIn)
            {
            if (eventArgsIn.Button != MouseButtons.Left)
                return;

            Point cursorPosition = Cursor.Position;
            Point treeViewFormLocation = m_treeViewForm.Location;
            // The new size is the cursor's distance from the form's origin, plus the offset
            // captured on mouse-down. This keeps the corner from jumping to the cursor. Each side
            // is clamped to at least 50 pixels.
            int x = m_dragOffset.X + (cursorPosition.X - treeViewFormLocation.X );
            int y = m_dragOffset.Y + (cursorPosition.Y - treeViewFormLocation.Y);

            if(x < 50)
                x = 50;
            if(y < 50)
                y = 50;

            m_treeViewForm.Size = new Size(x,y);
            m_treePanel.Size = m_treeViewForm.Size;
            m_treeView.Size = new Size(m_treeViewForm.Size.Width - m_dropDownGrip.Width, m_treeViewForm.Size.Height - m_dropDownGrip.Width);
            this.SetGripLocation();
            }

        /// <summary>
        /// Start Dragging the TreeView
        /// </summary>
        private void SizingGripMouseDownCallback(object senderIn, System.Windows.Forms.MouseEventArgs eventArgsIn)
            {
            if (eventArgsIn.Button != MouseButtons.Left)
                return;

            Point cursorPosition = Cursor.Position;
            Rectangle formClientBounds = m_treeViewForm.RectangleToScreen(m_treeViewForm.ClientRectangle);
            // Records how far the cursor is from the form's bottom-right corner when dragging
            // starts, so the drag can keep that distance.
            int offsetX = Math.Abs(cursorPosition.X - formClientBounds.Right);
            cursorPosition = Cursor.Position;
            formClientBounds = m_treeViewForm.RectangleToScreen(m_treeViewForm.ClientRectangle);
            int offsetY = Math.Abs(cursorPosition.Y - formClientBounds.Bottom);
            m_dragOffset = new Point(offsetX, offsetY);
            }

        private void TreeViewFormLoadCallback(object senderIn, System.EventArgs eventArgsIn)
            {
            m_treePanel.Controls.Add(m_treeView);
            if (ShowDropDownGrip)
                m_treePanel.Controls.Add(m_dropDownGrip);
            m_treeViewForm.Controls.Add(m_treePanel);
            }

        private void TreeViewLostFocusCallback(object sender, System.EventArgs eventArgsIn)
            {
            // Hide the TreeView form
            Rectangle bounds = m_button.RectangleToScreen(m_button.ClientRectangle);
            if (bounds.Contains(Cursor.Position))
                return;
            m_treeViewForm.Hide();
            }

        /// <summary>
        /// When the tree layout changes update the width/height of tree.
        /// </summary>
        private void TreeViewLayoutCallback(object senderIn, System.Windows.Forms.LayoutEventArgs eventArgsIn)
            {
            // While the grip is being dragged, the user sets the size.
            if (m_dropDownGrip.Capture)
                return;

            if (AutoUpdateDropDownWidth)
                this.UpdateDropDownWidth();

            this.UpdateDropDownLocation();
            }

        /// <summary>
        /// When a node collapses update the width/height of tree.
        /// </summary>
        private void TreeViewNodeAfterCollapseCallback (object senderIn, System.Windows.Forms.TreeViewEventArgs eventArgsIn)
            {
            if (AutoUpdateDropDownWidth)
                this.UpdateDropDownWidth();

            this.UpdateDropDownLocation();
            }

        private void TreeViewNodeExpandCallback (object senderIn, System.Windows.Forms.TreeViewCancelEventArgs eventArgsIn)
            {
            if (TreeViewAction.ByKeyboard == eventArgsIn.Action ||
                    TreeViewAction.ByMouse == eventArgsIn.Action)
                {
                eventArgsIn.Cancel = true;
                }
            }

        /// <summary>
        /// Callback from clicking on a node.
        /// </summary>
        private void TreeViewMouseUpCallback(object senderIn, System.Windows.Forms.MouseEventArgs eventArgsIn)
            {
            if(m_treeView.SelectedNode == null)
                return;

            // Prevents a user from selecting a node by clicking on the '+'/'-' symbol
            Rectangle nodeBounds = m_treeView.SelectedNode.Bounds;
            if(nodeBounds.Contains(eventArgsIn.Location) == false)
                return;
            
            // Do not allow this node to be selected and hide the tree view
            if(m_selectLeafNodesOnly)
                {
                // When only leaves can be selected, a node with children leaves the button text
                // unchanged, raises no event and keeps the popup open.
                if (m_treeView.SelectedNode.Nodes.Count != 0)
                    return;
                }

            m_button.Text = GeneratePathText();
            // Notify clients that a change has happened
            SendTreeNodeSelectEvent(eventArgsIn);

            if(m_treeViewForm.Visible)
                m_treeViewForm.Hide();
            }

        /// <summary>
        /// This method catches changes to the selected node through the SelectedNode property or
        /// the TreeView.SelectedNode property.
        /// </summary>
        private void TreeViewNodeSelectCallback(object senderIn, TreeViewEventArgs eventArgsIn)
            {
            // Ignore selections that were not made by the user
            if (TreeViewAction.Unknown == eventArgsIn.Action)
                return;

            // Do not allow this node to be selected and hide the tree view
            if(m_selectLeafNodesOnly)
                {
                // When only leaves can be selected, a node with children leaves the button text
                // unchanged, raises no event and keeps the popup open.
                if (m_treeView.SelectedNode.Nodes.Count != 0)
                    return;
                }

            m_button.Text = GeneratePathText();
            // Notify clients that a change has happened
            SendTreeNodeSelectEvent(eventArgsIn);

            // Hide the TreeView form
            if(m_treeViewForm.Visible)
                m_treeViewForm.Hide();
            }                     
        #endregion

        private void ComboBoxTreeLayoutCallback(object senderIn, System.Windows.Forms.LayoutEventArgs eventArgsIn)
            {
            // Calc preferred height
            int preferredDropDownHeight = m_dropDownHeight;
            
            if(false == ShowDropDownGrip)
                {
                if(m_treeView.Nodes.Count > 0)
                    {
                        int itemHeight = m_treeView.ItemHeight;
                        int totalItemHeight = m_treeView.ItemHeight;
                        if (this.ShowDropDownGrip)
                            totalItemHeight += totalItemHeight;

                        itemHeight = m_treeView.ItemHeight;
                        int nodeCount = m_treeView.GetNodeCount(false);
                        int visibleCount;

                        if (m_treeView.VisibleCount <= nodeCount)
                            visibleCount = nodeCount;
                        else
                            visibleCount = (m_treeView.VisibleCount);

                        int visibleItemCount = visibleCount;
                        preferredDropDownHeight = (visibleItemCount * itemHeight) + (totalItemHeight);

                        if(preferredDropDownHeight < m_dropDownHeight)
                            preferredDropDownHeight = m_dropDownHeight;
                    }
                }

            // Reposition the floating window
            m_treeViewForm.Size = new Size(this.Width, preferredDropDownHeight);
            m_treePanel.Size = m_treeViewForm.Size;

            // Update size of Treeview
            m_treeView.Width = m_treeViewForm.Width;
            m_treeView.Height = m_treeViewForm.Height;          
            if(true == ShowDropDownGrip)
                {
                m_treeView.Width -= m_dropDownGrip.Width;
                m_treeView.Height -= m_dropDownGrip.Width;
                }

            SetGripLocation();
            }        
        #region Properties
        /// <summary>
        /// TreeView tree node collection
        /// </summary>
        [Browsable(true), 
        Category("TreeView"),
        Description("Gets the TreeView Nodes collection"),
        Editor(typeof(System.Windows.Forms.TreeNodeCollection),typeof(System.Windows.Forms.TreeNodeCollection)),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TreeNodeCollection Nodes
            {
            get
                {
                return m_treeView.Nodes;
                }
            }

        /// <summary>
        /// Gets/Set the selected node
        /// </summary>
        [Browsable(true), 
        Category("TreeView"),
        Description("Gets or sets the TreeView's Selected Node")]
        public TreeNode SelectedNode
            {
            get
                {
                return m_treeView.SelectedNode;
                }

            set      
                {
                // Update the TreeView's selected node
                m_treeView.SelectedNode = value;

                // Update the ComboBox text field to match the new node's path
                if(ShowMinimalPath)
                    {
                    if (m_treeView.SelectedNode != null)
                        m_button.Text = m_treeView.SelectedNode.Text;
                    else
                        m_button.Text = string.Empty;

                    // With a minimal path, the button shows just the node's text, or is emptied
                    // when the selection is cleared.
                    return;
                    }
                // Update the ComboBox text field with the full path
                m_button.Text = this.GeneratePathText();
                }
            }
        
        /// <summary>
        /// Gets/Sets the flag that determines if root path is removed from path text
        /// </summary>
        [Browsable(true),
        Category("TreeView"),
        Description("If true Root path is remove from all paths but the root path. Ignored if ShowMinimalPath is set")]
        public bool IgnoreRootInPath
            {
            get
                {
                return m_ignoreRootInPath;
                }

            set
                {
                m_ignoreRootInPath = value;
                }
            }
        
        /// <summary>
        /// Gets/Sets the height of the dropdown list.
        /// </summary>
	    [Browsable(true), 
	    Category("TreeView"), 
	    Description("Gets or sets the ComboBox initial dropdown list height")]
	    public int DropDownHeight 
		    {
		    get 
			    {
			    return m_dropDownHeight;
		        }
		    set 
			    {
			    m_dropDownHeight = value;
		        }
		    }

        /// <summary>
        /// Gets/Sets the flag that allows the user to resize the dropdown list.
        /// </summary>
        [Browsable(true), 
        Category ("Behavior"), 
        Description ("Gets or sets the flag to allows the drop-down tree to be resized")]
        public bool ShowDropDownGrip
            {
            get
                {
                return m_showDropDownGrip;
                }

            set
                {
                m_showDropDownGrip = value;
                }
            }

        /// <summary>
        /// Gets/Sets the flag that determines if the dropdown list's width should be
        /// calculated based upon the width of the widest nodes.
        /// </summary>
        [Browsable(true), 
        Category ("Behavior"), 
        Description ("Gets or sets the flag that allows the drop-down tree's width to be calculated automatically")]
        public bool AutoUpdateDropDownWidth
            {
            get
                {
                return m_autoUpdateDropDownWidth;
                }

            set
                {
                m_autoUpdateDropDownWidth = value;
                }
            }

        /// <summary>
        /// Gets/Sets the text of the ComboBox to match the path.
        /// </summary>
        [Browsable(true),
        Category ("Appearance"), 
        Description ("The text in the text field")]
        public override string Text
            {
            get
                {
                return m_button.Text;
                }

            set
                {
                // A path that matches no node leaves both the selection and the text unchanged. In
                // full-path mode, the button shows the value exactly as given, not a regenerated
                // path.
                TreeNode node = this.FindNodeByPath(value);
                if (null == node)
                    {
                    return;
                    }

                this.m_treeView.SelectedNode = (node);

                if (this.ShowMinimalPath)
                    {
                    m_button.Text = node.Text;
                    return;
                    }
                m_button.Text = value;
                }
            }

        /// <summary>
        /// Gets/Sets the path delimiter character.
        /// </summary>
        [Browsable(true), 
        Category ("Appearance"), 
        Description ("Gets or sets the delimiter for the selected node path")]
        public string PathDelimiter
            {
            get
                {
                return m_pathDelimiter;
                }

            set
                {
                // An empty value is ignored and the previous delimiter is kept.
                if (value.Length > 0)
                    m_pathDelimiter = value.Substring(0,1);
                }
            }
       
        /// <summary>
        /// Gets/Sets the flag to show/hide minimal path in text box
        /// </summary>
        [Browsable(true), 
        Category ("Behavior"), 
        Description ("Gets or sets the flag to show minimal path in textbox")]
        public bool ShowMinimalPath
            {
            get
                {
                return m_showMinimalPath;
                }
            
            set
                {
                m_showMinimalPath = value;
                }
            }

        /// <summary>
        /// Gets/Sets the flag to show/hide full path in tool tip.
        /// </summary>
        [Browsable(true), 
        Category ("Behavior"), 
        Description ("Gets or sets the flag to show full path in tooltip")]
        public bool ShowPathInToolTip
            {
            get
                {
                return m_showPathInToolTip;
                }
            set
                {
                m_showPathInToolTip = value;
                }
            }
        
        /// <summary>
        /// Gets/Sets the flag to allow selection of only leaf child nodes. (Default = false)
        /// </summary>
        [Browsable(true), 
        Category ("Behavior"), 
        Description ("Gets or sets the flag that only allows leaf nodes to be selected")]
        public bool SelectLeafNodesOnly
            {
            get
                {
                return m_selectLeafNodesOnly;
                }

            set
                {
                m_selectLeafNodesOnly = value;
                }
            }
        #endregion // Properties

        public bool IsDropDownTreeVisible
            {
            get
                {
                return m_treeViewForm.Visible;
                }
            }
        
        public void HideDropDownTree()
            {
            m_treeViewForm.Hide();
            }

        #region Overrides
        protected override bool ShowFocusCues
            {
            get
                {
                return false;
                }
            }
        #endregion

        #region Fields
        private Panel           m_backPanel;

        private ComboButton     m_button;

        /// <summary>
        /// TreeView container
        /// </summary>
        private Panel           m_treePanel;

        /// <summary>
        /// TreeView used to display path navigation.
        /// </summary>
        private TreeView        m_treeView;

        /// <summary>
        /// Allows user to resize the tree view control
        /// </summary>
        private ResizeGrip      m_dropDownGrip;

        /// <summary>
        /// Floating window for the TreeView.
        /// </summary>
        private Form            m_treeViewForm;

        /// <summary>
        /// Tooltip 
        /// </summary>
        private ToolTip m_toolTip;

        private string          m_pathDelimiter;

        private bool            m_selectLeafNodesOnly;

        private bool            m_showPathInToolTip;

        private bool            m_ignoreRootInPath;

        private bool            m_showMinimalPath;

        /// <summary>
        /// Default dropdow height.
        /// </summary>
        private int             m_dropDownHeight;

        private bool            m_showDropDownGrip;

        private bool            m_autoUpdateDropDownWidth;

        private Point           m_dragOffset;

        #endregion
        }
    }
