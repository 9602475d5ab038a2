using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrintOrganizer
{
    /// <summary>
    /// Lets the user show, hide and reorder the columns of another ListView. Column state lives in
    /// static fields, so it outlasts each dialog instance until ClearCustomColumnList is called.
    /// </summary>
    internal class ColumnsDialog : Form
    {
        /// <summary>
        /// Shared by every instance and matched to headers by their text, so two headers with the
        /// same text would share one entry.
        /// </summary>
        static List<CustomColumnInfo> m_lstCustomColumn;
        /// <summary>
        /// Static, so whichever dialog was constructed last decides the list view that every
        /// instance reads and updates.
        /// </summary>
        static ListView m_listView;
        static List<string> m_lstSkippedList;
        static List<string> m_lstSkippedContextMenuList;
        /// <summary>
        /// Number of fixed columns listed in the dialog. Move Up and Move Down treat rows below
        /// this index as locked, and nothing may move above them.
        /// </summary>
        int m_visisbleSkippedLidtCount;

        bool m_listView_ViewAllMode;
        bool m_listView_ShowInGroups;

        /// <summary>
        /// True only while PopulateCheckedListBox adds an item, so the ItemChecked that adding
        /// raises does not flip CustomShow.
        /// </summary>
        bool m_ignoreNotifications;

        private IContainer components;
        private Button m_btnCancel;
        private Button m_btnOk;
        private Button m_btnMoveUp;
        private Button m_btnMoveDown;
        private ListView m_listViewColumn;
        private Label m_labelShowHideColumns;

        public ColumnsDialog(ListView listView)   {   
            InitializeComponent();
            HelpRequested += new HelpEventHandler(ColumnsDialog_HelpRequested);
            PopulateSkippedList();
            m_listViewColumn.View = View.Details; // Tell our ListView that it should display Columns
            m_listViewColumn.CheckBoxes = true;
            // Must be assigned before PopulateCustomColInfoList, which reads this list view's
            // headers.
            m_listView = listView;
            PopulateCustomColInfoList();
            m_visisbleSkippedLidtCount = 0;
            m_listView_ViewAllMode = false;
            m_listView_ShowInGroups = false;
            MinimumSize = Size;
            m_ignoreNotifications = false;
        }
        
        void ColumnsDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            Utilities.ShowDialogHelp(this, "PrintOrganizerColumnsDialog");
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Leaves item unchanged when no list has been built yet, and sets it to null when no entry
        /// has that name.
        /// </summary>
        public void GetCustomColItem(ref CustomColumnInfo item, string name)
        {
            if (null != m_lstCustomColumn)
            {
                item = m_lstCustomColumn.Find(c => { return c.CustomName.Equals(name); });
            }
        }

        /// <summary>
        /// Refreshes the entries from the live headers first. The shared list itself is sorted and
        /// returned, so a caller's changes alter the dialog's state.
        /// </summary>
        public List<CustomColumnInfo> GetCustomColList()
        {
            PopulateCustomColInfoList();
            // Sort the custom column infos as per the DisplayIndex.
            m_lstCustomColumn.Sort(delegate(CustomColumnInfo c1, CustomColumnInfo c2) { return c1.CustomDisplayIndex.CompareTo(c2.CustomDisplayIndex); });
            return m_lstCustomColumn;
        }

        /// <summary>
        /// Makes the next PopulateCustomColInfoList rebuild every entry from the headers instead of
        /// updating the old ones.
        /// </summary>
        public static void ClearCustomColumnList()
        {
            m_lstCustomColumn = null;
        }

        public List<string> GetSkippedContextMenuList()
        {
            return m_lstSkippedContextMenuList;
        }

        public List<string> GetSkippedColumnList()
        {
            return m_lstSkippedList;
        }

        /// <summary>
        /// Goes through display positions 0..n-1. For each entry found at a position, it finds the
        /// header with the same text and sets its order and width. A width of 0 is how a column is
        /// hidden.
        /// </summary>
        public void UpdateListView()
        {
            int colCount = m_listView.Columns.Count;
            CustomColumnInfo item;
            for (int index = 0; index < colCount; index++)
            {
                item = m_lstCustomColumn.Find(c => { return c.CustomDisplayIndex == index; });
                if (null != item)
                {
                    for (int i = 0; i < colCount; i++)
                    {
                        ColumnHeader column = m_listView.Columns[i];
                        if (column.Text.Equals(item.CustomName))
                        {
                            // column.Tag is meta data which will be used to restore the initial values.
                            column.DisplayIndex = item.CustomDisplayIndex;
                            if (item.CustomShow)
                            {
                                // A stored width of 0 means the column was hidden when the entry
                                // was created. For example, a column built at width 0 and then
                                // checked takes its width from the ColumnInfo in Tag, so every
                                // header's Tag must hold one.
                                column.Width = 0 < item.CustomWidth ? item.CustomWidth : ((ColumnInfo)(column.Tag)).Width;
                                break;
                            }
                            else
                            {
                                column.Width = 0;
                                break;
                            }
                        }
                    }
                }
            }

            m_listView.Invalidate();
        }
        /// <summary>
        /// The first call builds one entry per header. Later calls only refresh existing entries by
        /// name, so headers added since then get no entry.
        /// </summary>
        void PopulateCustomColInfoList()
        {
            if (null == m_lstCustomColumn)
            {
                m_lstCustomColumn = new List<CustomColumnInfo>();

                foreach (ColumnHeader header in m_listView.Columns)
                {
                    CustomColumnInfo info = new CustomColumnInfo(header.Text);
                    info.CustomName = header.Text;
                    info.CustomWidth = header.Width;
                    info.CustomDisplayIndex = header.DisplayIndex;
                    info.CustomIndex = header.Index;

                    if (0 < info.CustomWidth)
                    {
                        info.CustomShow = true;
                        info.Checked = true;
                    }
                    else
                    {
                        info.CustomShow = false;
                        info.Checked = false;
                    }
                    m_lstCustomColumn.Add(info);
                }
            }
            else
            {
                foreach (ColumnHeader header in m_listView.Columns)
                {
                    CustomColumnInfo c = m_lstCustomColumn.Find(delegate(CustomColumnInfo item) { return item.CustomName.Equals(header.Text); });
                    if (null != c)
                    {
                        c.CustomName = header.Text;
                        c.CustomDisplayIndex = header.DisplayIndex;
                        c.CustomIndex = header.Index;
                        // If width is more than 0, it means its visible.
                        if (0 < header.Width)
                        {
                            // A hidden column keeps its last visible width, so showing it again
                            // brings that width back.
                            c.CustomWidth = header.Width;
                            c.CustomShow = true;
                            c.Checked = true;
                        }
                        else
                        {
                            c.CustomShow = false;
                            c.Checked = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fixed columns are recognised by their localized header text. They always stay in the
        /// list and cannot be checked, unchecked or moved.
        /// </summary>
        void PopulateSkippedList()
        {
            // Populate the List for SKIPPED columns.
            m_lstSkippedList = new List<string>();
            m_lstSkippedList.Add(LocalizableStrings.LABEL_ColumnHeaderName);
            m_lstSkippedList.Add(LocalizableStrings.LABEL_ColumnHeaderFolder);
            m_lstSkippedList.Add(LocalizableStrings.LABEL_PrintStyleName);

            m_lstSkippedContextMenuList = new List<string>();
        }
        /// <summary>
        /// Entries are ListViewItems, and a ListViewItem can belong to only one ListView at a time.
        /// They must therefore be detached before they are added again.
        /// </summary>
        void PopulateCheckedListBox()
        {
            // Clear items from earlier if any.
            if (0 < m_listViewColumn.Columns.Count)
            {
                m_listViewColumn.Columns.RemoveAt(0);
            }
            m_listViewColumn.Items.Clear();
            m_listViewColumn.Columns.Clear();
            m_listViewColumn.Clear();
            foreach( CustomColumnInfo item in m_lstCustomColumn)
            {
                m_listViewColumn.Items.Remove(item);
            }

            // Picks up widths and order the user changed in the main list view since the last time
            // the dialog was shown.
            PopulateCustomColInfoList();

            {
                // Creating a column for the list view.
                ColumnHeader column = new ColumnHeader();
                column.Text = LocalizableStrings.LABEL_ShowHideColumns;
                column.TextAlign = HorizontalAlignment.Left;
                column.Width = 187;  // Width will fit the surface size.
                column.AutoResize(ColumnHeaderAutoResizeStyle.None);
                m_listViewColumn.Columns.Add(column);

                // Sort the custom column infos as per the DisplayIndex.
                m_lstCustomColumn.Sort(delegate(CustomColumnInfo c1, CustomColumnInfo c2) { return c1.CustomDisplayIndex.CompareTo(c2.CustomDisplayIndex); });
                // Counted again on every rebuild. The move and selection logic assumes the fixed
                // columns are the first rows after the sort by display index.
                m_visisbleSkippedLidtCount = 0;
                foreach (CustomColumnInfo item in m_lstCustomColumn)
                {
                    if (m_lstSkippedList.Contains(item.CustomName))
                    {
                        // A hidden fixed column is left out of the list unless view-all mode is on
                        // and grouping is off.
                        if (!item.CustomShow &&
                            !(m_listView_ViewAllMode &&
                               !m_listView_ShowInGroups))
                        {
                            continue;
                        }
                        ++m_visisbleSkippedLidtCount;
                        // For SKIPPED column, disable it i.e. set color as grayyed out.
                        item.ForeColor = SystemColors.GrayText;
                    }
                    // Here's a hack to prevent the ItemChecked notification
                    // from being processed. It would naturally fire when we add the item
                    // below, however, m_ignoreNotifications has been
                    // set True at this time.
                    m_ignoreNotifications = true;
                    m_listViewColumn.Items.Add(item);
                    m_ignoreNotifications = false;
                }

                // A width of -1 makes the ListView size the column to its longest item text.
                m_listViewColumn.Columns[0].Width = -1;
            }
        }

        private void ColumnsDialog_Load(object sender, EventArgs e)
        {
            PopulateCheckedListBox();
        }

        /// <summary>
        /// Assumes the list has at least one item, because Items[0] throws on an empty list. The
        /// buttons are disabled after the selection so that they override the state set by the
        /// selection handler.
        /// </summary>
        private void ColumnsDialog_Shown(object sender, EventArgs e)
        {
            m_listViewColumn.Items[0].Selected = true;
            m_listViewColumn.Items[0].EnsureVisible();

            m_btnMoveUp.Enabled = false;
            m_btnMoveDown.Enabled = false;
        }
        /// <summary>
        /// Copies the checklist state onto the shared entries, matching by name, then applies it to
        /// the main list view.
        /// </summary>
        private void m_btnOk_Click(object sender, EventArgs e)
        {
            // Update the m_lstCustomColumn.
            foreach (CustomColumnInfo item in m_listViewColumn.Items)
            {
                CustomColumnInfo temp = m_lstCustomColumn.Find(c => { return c.CustomName.Equals(item.CustomName); });
                if (null != temp)
                {
                    temp.CustomWidth = item.CustomWidth;
                    temp.CustomShow = item.CustomShow;
                    temp.CustomDisplayIndex = item.CustomDisplayIndex;
                }
            }
            // Do the required modifications.
            // Update the changes on the listview.
            UpdateListView();

            // Clear all the items from the checked listview.
            // Otherwise at later stage if the Columns dialog comes up then it may have previous items instead of having the Sorted list.
            // Also full item list may not come up if somehow skipped list is not cleared.
            m_listViewColumn.Items.Clear();
            // Detaches the entries so the next PopulateCheckedListBox can add them again.
            m_listViewColumn.Columns.Clear();
            m_listViewColumn.Clear();
            foreach (CustomColumnInfo item in m_lstCustomColumn)
            {
                m_listViewColumn.Items.Remove(item);
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Checks and moves made here have already changed the shared entries, and the main list
        /// view is left untouched. The next PopulateCustomColInfoList resets order and visibility
        /// from the headers.
        /// </summary>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Clear all the items from the checked listview.
            // Otherwise at later stage if the Columns dialog comes up then it may have previous items instead of having the Sorted list.
            // Also full item list may not come up if somehow skipped list is not cleared.
            m_listViewColumn.Items.Clear();
            m_listViewColumn.Columns.Clear();
            m_listViewColumn.Clear();
            foreach (CustomColumnInfo item in m_lstCustomColumn)
            {
                m_listViewColumn.Items.Remove(item);
            }
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is handled. For example, with two fixed rows, row
        /// 3 moves to 2 and row 2 stays put. The two display indexes are swapped before the row
        /// itself moves.
        /// </summary>
        private void m_btnMoveUp_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = m_listViewColumn.SelectedItems;

            foreach (CustomColumnInfo item in selectedItems)
            {
                int index = item.Index;

                if (m_visisbleSkippedLidtCount > index)
                    return;
                if (m_visisbleSkippedLidtCount == index)
                {
                    m_listViewColumn.Focus();
                    return;
                }
                // Set new index for selected item. 
                item.CustomDisplayIndex = item.CustomDisplayIndex - 1;

                // Get the above item and set its index accordingly.
                CustomColumnInfo temp = (CustomColumnInfo)m_listViewColumn.Items[index - 1];
                temp.CustomDisplayIndex = temp.CustomDisplayIndex + 1;

                // Remove the current item from the listview.
                m_listViewColumn.Items.RemoveAt(index);

                // Insert teh selected item at one previous location.
                m_listViewColumn.Items.Insert(index - 1, item);


                // Removing the row cleared its selection.
                m_listViewColumn.Items[index - 1].Selected = true;  // Need to select it as its deselected whil removing.
                m_listViewColumn.Items[index - 1].EnsureVisible();  // TO avoid scrolling.
            }
            // Set the focus on the list view.
            m_listViewColumn.Focus();
        }

        /// <summary>
        /// Works like Move Up. Fixed rows and the last row do not move, and the neighbour below
        /// takes the vacated display index.
        /// </summary>
        private void m_btnMoveDown_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = m_listViewColumn.SelectedItems;

            foreach (CustomColumnInfo item in selectedItems)
            {
                int index = item.Index;
                // Do not let MoveDown on the SKIPPED items
                if (m_visisbleSkippedLidtCount > index)
                    return;
                if (m_listViewColumn.Items.Count - 1 == index)
                {
                    m_listViewColumn.Focus();
                    return;
                }
                // Set new index for selected item. 
                item.CustomDisplayIndex = item.CustomDisplayIndex + 1;


                // Get the Next item and set its index accordingly.
                CustomColumnInfo temp = (CustomColumnInfo)m_listViewColumn.Items[index + 1];
                temp.CustomDisplayIndex = temp.CustomDisplayIndex - 1;

                // Remove the current item.
                m_listViewColumn.Items.RemoveAt(index);

                // Insert this at one next location.
                m_listViewColumn.Items.Insert(index + 1, item);


                m_listViewColumn.Items[index + 1].Selected = true;  // Need to select it as its deselected whil removing.
                m_listViewColumn.Items[index + 1].EnsureVisible();  // TO avoid scrolling.
            }
            // Set the focus on the list view.
            m_listViewColumn.Focus();
        }

        private void m_listViewColumn_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Only CustomColumnInfo items are ever added, so this cast always succeeds.
            CustomColumnInfo tag = (CustomColumnInfo)(e.Item);

            if (null == tag)
            {
                return;
            }

            // Fixed columns have their check box reset to their current visibility. This runs
            // before the guard below, so it also applies while items are being added.
            if (null != m_lstSkippedList &&
                m_lstSkippedList.Exists(delegate(string s) { return s.Equals(tag.CustomName); }))
            {
                // Cant uncheck/(check) the SKIPPED items
                // so just add it back to the checked list box
                tag.Checked = tag.CustomShow;
                return;
            }

            //  Select the item which gets checked/unchecked irrespective of the checked state
            tag.Selected = true;

            // We don't want to do any processing in case we're restoring
            // checkbox states.
            // If we don't do this, we get caught in an endless loop due to 
            // recursion.
            if (m_ignoreNotifications) return;

            // Find and set the column as show/hide as per the change in the Check state.
            if (tag.CustomShow)
            {
                tag.CustomShow = false;
            }
            else
            {
                tag.CustomShow = true;
            }
        }

        /// <summary>
        /// Move Up is disabled on fixed rows and on the first movable row. Move Down is disabled on
        /// fixed rows and on the last row. For example, with two fixed rows, row 2 can move only
        /// down.
        /// </summary>
        private void m_listViewColumn_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            ListView.SelectedListViewItemCollection selectedItems = m_listViewColumn.SelectedItems;

            foreach (CustomColumnInfo item in selectedItems)
            {
                int index = item.Index;

                if (m_visisbleSkippedLidtCount >= index)
                    m_btnMoveUp.Enabled = false;
                else
                    m_btnMoveUp.Enabled = true;

                if (m_listViewColumn.Items.Count - 1 == index || m_visisbleSkippedLidtCount > index)
                    m_btnMoveDown.Enabled = false;
                else
                    m_btnMoveDown.Enabled = true;
            }
        }

        /// <summary>
        /// Read only in PopulateCheckedListBox, so it must be set before the dialog loads to take
        /// effect.
        /// </summary>
        public bool ViewAllMode
        {
            set
            {
                m_listView_ViewAllMode = value;
            }
        }

        /// <summary>
        /// Together with ViewAllMode, this decides whether hidden fixed columns are listed.
        /// </summary>
        public bool ShowInGroups
        {
            set
            {
                m_listView_ShowInGroups = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ColumnsDialog));
            m_btnCancel = new Button();
            m_btnOk = new Button();
            m_btnMoveUp = new Button();
            m_btnMoveDown = new Button();
            m_listViewColumn = new ListView();
            m_labelShowHideColumns = new Label();
            SuspendLayout();
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(m_btnCancel, "m_btnCancel");
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Name = "m_btnCancel";
            m_btnCancel.UseVisualStyleBackColor = true;
            m_btnCancel.Click += new EventHandler(m_btnCancel_Click);
            // 
            // m_btnOk
            // 
            resources.ApplyResources(m_btnOk, "m_btnOk");
            m_btnOk.Name = "m_btnOk";
            m_btnOk.UseVisualStyleBackColor = true;
            m_btnOk.Click += new EventHandler(m_btnOk_Click);
            // 
            // m_btnMoveUp
            // 
            resources.ApplyResources(m_btnMoveUp, "m_btnMoveUp");
            m_btnMoveUp.Name = "m_btnMoveUp";
            m_btnMoveUp.UseVisualStyleBackColor = true;
            m_btnMoveUp.Click += new EventHandler(m_btnMoveUp_Click);
            // 
            // m_btnMoveDown
            // 
            resources.ApplyResources(m_btnMoveDown, "m_btnMoveDown");
            m_btnMoveDown.Name = "m_btnMoveDown";
            m_btnMoveDown.UseVisualStyleBackColor = true;
            m_btnMoveDown.Click += new EventHandler(m_btnMoveDown_Click);
            // 
            // m_listViewColumn
            // 
            m_listViewColumn.AccessibleRole = AccessibleRole.None;
            resources.ApplyResources(m_listViewColumn, "m_listViewColumn");
            m_listViewColumn.AutoArrange = false;
            m_listViewColumn.CheckBoxes = true;
            m_listViewColumn.FullRowSelect = true;
            m_listViewColumn.HeaderStyle = ColumnHeaderStyle.None;
            m_listViewColumn.HideSelection = false;
            m_listViewColumn.MultiSelect = false;
            m_listViewColumn.Name = "m_listViewColumn";
            m_listViewColumn.UseCompatibleStateImageBehavior = false;
            m_listViewColumn.View = View.Details;
            m_listViewColumn.ItemChecked += new ItemCheckedEventHandler(m_listViewColumn_ItemChecked);
            m_listViewColumn.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(m_listViewColumn_ItemSelectionChanged);
            // 
            // m_labelShowHideColumns
            // 
            resources.ApplyResources(m_labelShowHideColumns, "m_labelShowHideColumns");
            m_labelShowHideColumns.Name = "m_labelShowHideColumns";
            // 
            // ColumnsDialog
            // 
            AcceptButton = m_btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_btnCancel;
            ControlBox = false;
            Controls.Add(m_labelShowHideColumns);
            Controls.Add(m_listViewColumn);
            Controls.Add(m_btnMoveDown);
            Controls.Add(m_btnMoveUp);
            Controls.Add(m_btnOk);
            Controls.Add(m_btnCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ColumnsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Shown += new EventHandler(ColumnsDialog_Shown);
            Load += new EventHandler(ColumnsDialog_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }

    // Class for holding the custom column info.
    internal class CustomColumnInfo : ListViewItem
    {
        /// <summary>
        /// The base item text is set at construction; CustomName, set separately, is what all
        /// matching uses.
        /// </summary>
        string m_name;      
        /// <summary>
        /// Zero means no remembered visible width.
        /// </summary>
        int m_width;
        int m_displayIndex;
        int m_index;
        bool m_bShow;

        public CustomColumnInfo(string str)
            : base(str)
        {
        }

        public string CustomName    {
            set {  m_name = value;  }
            get {   return m_name;  }
        }
        public int CustomWidth {
            set {   m_width = value;    }
            get {   return m_width; }
        }
        public int CustomDisplayIndex  {
            set {   m_displayIndex = value; }
            get {   return m_displayIndex;  }
        }
        public int CustomIndex {
            set {   m_index = value;    }
            get {   return m_index; }
        }
        public bool CustomShow {
            set {   m_bShow = value;    }
            get {   return m_bShow; }
        }
    }
}
