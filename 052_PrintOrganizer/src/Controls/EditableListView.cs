/*
 * Extends ListView so that cells can be edited in place and rows can be added, deleted and
 * reordered by tool-strip commands whose enabled states and data changes are reported to an
 * EditableListViewControl parent. Each column carries an ELVColumn descriptor in its header Tag,
 * and that descriptor picks a text box, a plain combo box or a separator combo box as the editor.
 * A double-click restores the selection saved at mouse-down, finds the cell under the pointer and
 * shows the chosen editor over it; m_editor, m_editingItem and m_editingSubItemIndex then describe
 * the active edit until EndInplaceEditing clears them. Enter, Tab, leaving the editor or picking a
 * combo entry commits the text to the same column of every selected row, while Esc, scrolling,
 * resizing and header changes discard it. The column descriptor classes and a small edit-record
 * class follow the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrintOrganizer.Controls
{
    //+===============================================================================================
    public class EditableListView : ListView
    {
        #region Win32 - Class
        //===============================================================================================
        // Message Constants
        private const int WM_HSCROLL = 0x0114;
        /// <summary>
        /// Window messages that end any active edit in WndProc, because the editor would no longer
        /// sit over its cell after the view moves or changes size.
        /// </summary>
        private const int WM_VSCROLL = 0x0115;
        private const int WM_SIZE = 0x0005;
        private const int WM_NOTIFY = 0x004E;

        // Notifification Constants
        private const int NM_FIRST = 0;
        /// <summary>
        /// Common-control notification codes are negative offsets counted down from NM_FIRST.
        /// </summary>
        private const int NM_CLICK = NM_FIRST - 2;
        private const int NM_DBLCLICK = NM_FIRST - 3;
        private const int NM_RCLICK = NM_FIRST - 5;

        // Header Notification Constants
        private const int HDN_FIRST = -300;
        /// <summary>
        /// Header notifications for starting a column drag and for a pending column change, in both
        /// ANSI and Unicode forms, also end the active edit.
        /// </summary>
        private const int HDN_BEGINDRAG = HDN_FIRST - 10;
        private const int HDN_ITEMCHANGINGA = HDN_FIRST;
        private const int HDN_ITEMCHANGINGW = HDN_FIRST - 20;

        //+===========================================================================================
        private static EditableListView s_this;
        #endregion Win32 - Class --------------------------------------------------------------------

        //===========================================================================================
        private System.ComponentModel.IContainer components;

        // Reference for the parent control
        private EditableListViewControl m_parent;

        // Inplace editors
        private TextBox m_textboxInplaceEditor;
        /// <summary>
        /// Combo editor used when a combo column's DataSource holds at most one group of entries.
        /// </summary>
        private ComboBox m_comboboxInplaceEditor;
        /// <summary>
        /// Combo editor used when a combo column's DataSource holds more than one group, so that
        /// separators can be drawn between the groups.
        /// </summary>
        private SeparatorComboBox m_sepcomboboxInplaceEditor;
        /// <summary>
        /// Editors in the order TextBox, ComboBox, SepComboBox; GetEditor reaches them by casting
        /// ELVColumnType values, so this order and those enum values must agree.
        /// </summary>
        private List<Control> m_inplaceEditors;

        // Interaction variables
        private int m_mouseDownCount;   // To handle selection alteration on a second click
        private Control m_editor;		// Current editor
        private ListViewItem m_editingItem;	// Item being currently edited
        private int m_editingSubItemIndex;	// Index of column being currently edited
        /// <summary>
        /// Started by the first mouse-down on a selected item; after 500 ms it clears the saved
        /// selection, which bounds how long a double-click can take to use it.
        /// </summary>
        private System.Windows.Forms.Timer m_dblclickDetectTimer;
        private bool m_dblclickOcurred;
        /// <summary>
        /// Indexes of the items that were selected at the qualifying mouse-down, reapplied by
        /// OnDoubleClick after the base handling changes the selection.
        /// </summary>
        private List<int> m_selectedItemIndexList;

        //+===========================================================================================
        protected override void WndProc(ref Message msg)
        {
            // End inplace editing when the view is resized, scrolled or its header changes
            switch (msg.Msg)
            {
                case WM_SIZE:
                case WM_HSCROLL:
                case WM_VSCROLL:
                    EndInplaceEditing(false);
                    break;

                case WM_NOTIFY:
                    // The notification header is read from LParam only to get its code;
                    // notifications with other codes pass through untouched.
                    ELVNMHDR nmhdr = (ELVNMHDR)Marshal.PtrToStructure(msg.LParam, typeof(ELVNMHDR));
                    switch (nmhdr.code)
                    {
                        case HDN_BEGINDRAG:
                        case HDN_ITEMCHANGINGA:
                        case HDN_ITEMCHANGINGW:
                            EndInplaceEditing(false);
                            break;
                    }
                    break;
            }
            // Every message, including those that ended the edit, still reaches the base ListView.
            base.WndProc(ref msg);
        }

        //===========================================================================================
        // Constructor
        public EditableListView(EditableListViewControl parent)
        {
            // The editor fields are created inside InitializeComponent, so the editor list must be
            // built after it; adding them earlier would store nulls.
            s_this = this;
            m_parent = parent;

            InitializeComponent();

            // Interaction
            m_selectedItemIndexList = new List<int>();
            m_editor = null;
            m_editingItem = null;
            m_editingSubItemIndex = -1;
            m_mouseDownCount = 0;
            m_dblclickOcurred = false;
            m_dblclickDetectTimer = new System.Windows.Forms.Timer();
            // Double-click detection window in milliseconds.
            m_dblclickDetectTimer.Interval = 500;
            m_dblclickDetectTimer.Tick += new EventHandler(DblClickDetectTimer_Tick);

            // Inplace editors
            m_inplaceEditors = new List<Control>();
            m_inplaceEditors.Add(m_textboxInplaceEditor);
            m_inplaceEditors.Add(m_comboboxInplaceEditor);
            m_inplaceEditors.Add(m_sepcomboboxInplaceEditor);
        }

        //===========================================================================================
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //===========================================================================================
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+A and Delete are handled only while nothing is being edited; during an edit
            // they go to the base handling so they can act on the editor's text instead.
            if (m_editingItem == null)
            {
                // Check for CTRL-A
                if (keyData == (Keys.Control | Keys.A))
                {
                    SelectAll();
                    return true;
                }
                // Check for DELETE
                else if (keyData == Keys.Delete)
                {
                    // Runs the same deletion as the tool-strip Delete command, passing null event
                    // arguments.
                    ToolStripItemDelete_Click(this, null);
                    return true;
                }
            }

            // The base handling processes every other key combination.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        //===========================================================================================
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_textboxInplaceEditor = new System.Windows.Forms.TextBox();
            this.m_textboxInplaceEditor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_textboxInplaceEditor.Location = new System.Drawing.Point(32, 104);
            this.m_textboxInplaceEditor.Multiline = false;
            this.m_textboxInplaceEditor.Name = "m_textboxInplaceEditor";
            this.m_textboxInplaceEditor.Size = new System.Drawing.Size(80, 16);
            this.m_textboxInplaceEditor.TabIndex = 0;
            this.m_textboxInplaceEditor.Text = "";
            this.m_textboxInplaceEditor.Visible = false;

            this.m_comboboxInplaceEditor = new System.Windows.Forms.ComboBox();
            this.m_comboboxInplaceEditor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxInplaceEditor.IntegralHeight = false;
            this.m_comboboxInplaceEditor.ItemHeight = 13;
            this.m_comboboxInplaceEditor.Location = new System.Drawing.Point(32, 80);
            this.m_comboboxInplaceEditor.Name = "m_comboboxInplaceEditor";
            this.m_comboboxInplaceEditor.Size = new System.Drawing.Size(80, 21);
            this.m_comboboxInplaceEditor.TabIndex = 1;
            this.m_comboboxInplaceEditor.Visible = false;
            this.m_comboboxInplaceEditor.Sorted = false;
            this.m_comboboxInplaceEditor.SelectedIndexChanged += new EventHandler(editor_SelectedValueChanged);

            this.m_sepcomboboxInplaceEditor = new SeparatorComboBox();
            this.m_sepcomboboxInplaceEditor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_sepcomboboxInplaceEditor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_sepcomboboxInplaceEditor.IntegralHeight = false;
            this.m_sepcomboboxInplaceEditor.ItemHeight = 13;
            this.m_sepcomboboxInplaceEditor.Location = new System.Drawing.Point(32, 80);
            this.m_sepcomboboxInplaceEditor.Name = "m_sepcomboboxInplaceEditor";
            this.m_sepcomboboxInplaceEditor.Size = new System.Drawing.Size(80, 21);
            this.m_sepcomboboxInplaceEditor.TabIndex = 2;
            this.m_sepcomboboxInplaceEditor.Visible = false;
            this.m_sepcomboboxInplaceEditor.Sorted = false;
            this.m_sepcomboboxInplaceEditor.DropDownHeight = 15 * this.m_sepcomboboxInplaceEditor.ItemHeight + 2;
            this.m_sepcomboboxInplaceEditor.FormattingEnabled = true;
            this.m_sepcomboboxInplaceEditor.SelectedIndexChanged += new EventHandler(editor_SelectedValueChanged);
            this.m_sepcomboboxInplaceEditor.SeparatorColor = Color.Silver;
            this.m_sepcomboboxInplaceEditor.SeparatorHeight = 1;
            this.m_sepcomboboxInplaceEditor.SeparatorPadding = 0;
            this.m_sepcomboboxInplaceEditor.SeparatorMargin = 1;
            this.m_sepcomboboxInplaceEditor.SeparatorStyle = System.Drawing.Drawing2D.DashStyle.Solid;

            this.Controls.Add(this.m_textboxInplaceEditor);
            this.Controls.Add(this.m_comboboxInplaceEditor);
            this.Controls.Add(this.m_sepcomboboxInplaceEditor);
        }

        //===========================================================================================
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the first mouse-down of a possible double-click is examined; while
            // m_mouseDownCount is 1, further presses just pass to the base control.
            if (m_mouseDownCount == 0)
            {
                m_dblclickOcurred = false;
                ListViewItem item = GetItemAt(e.X, e.Y);
                if (item != null)
                {
                    // The selection is saved only when the pressed item is already selected,
                    // because clicking it would otherwise collapse a multi-item selection before
                    // the double-click starts editing it.
                    if (item.Selected)
                    {
                        // Save selection before calling the base method since it will cause its changed
                        SaveSelectedItems(m_selectedItemIndexList);
                        m_mouseDownCount++;
                        m_dblclickDetectTimer.Start();
                    }
                }
            }
            // Called after the save so that the saved list reflects the selection before the base
            // control alters it.
            base.OnMouseDown(e);
        }

        //===========================================================================================
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        //===========================================================================================
        protected override void OnDoubleClick(EventArgs e)
        {
            // Read by the timer tick; it is cleared on the next qualifying mouse-down or tick.
            m_dblclickOcurred = true;

            // The event carries no coordinates, so the current cursor position is converted to
            // client coordinates for the hit test.
            Point screenPoint = Control.MousePosition;
            Point clientPoint = this.PointToClient(screenPoint);

            bool found = false;
            // Any cell under an item counts as editable here; a point beyond the last column or
            // outside every item takes the else branch and drops the saved selection.
            if (EditableSubItemFoundAt(clientPoint))
            {
                // Editable area.
                // For some reason, the base class seems to do something in response to the DoubleClcik event
                // that causes the control to deselect (restore from selection state) the selected items.
                // Therefore, we restore the selected items after calling the base method for this event
                // by passing true as the second parameter (clearAfterRestore) so that the saved list is cleared
                // after being used.
                RestoreSelectedItems(m_selectedItemIndexList, true);
                found = true;
            }
            else
            {
                // Non-editable area
                m_selectedItemIndexList.Clear();
            }
            // Resetting the counter lets the next mouse-down save a selection again without
            // waiting for the timer.
            m_mouseDownCount = 0;
            base.OnDoubleClick(e);

            if (found)
            {
                // Edit only after calling the base method (to that the selected items are restored before editing.
                EditSubItemAt(clientPoint);
            }
        }

        //===========================================================================================
        public void AddColumn(ELVColumn elvColumn)
        {
            // A null descriptor adds no column.
            if (elvColumn == null)
                return;

            ColumnHeader header = new ColumnHeader();
            header.Width = elvColumn.Width;
            header.Text = elvColumn.Name;
            header.TextAlign = elvColumn.Alignment;
            // The descriptor kept in Tag is what ToolStripItemNew_Click and EditSubItemAt cast
            // back to ELVColumn, so every column that can be edited or filled must come from here.
            header.Tag = elvColumn;
            this.Columns.Add(header);
        }

        //===========================================================================================
        public IList<IList<string>> GetData()
        {
            // Returns one list per item holding the text of every subitem in order, with the
            // item's own text first.
            IList<IList<string>> data = new List<IList<string>>();
            IList<string> subItemStrings;

            foreach (ListViewItem lvi in this.Items)
            {
                subItemStrings = new List<string>();
                for (int i = 0; i < lvi.SubItems.Count; ++i)
                {
                    subItemStrings.Add(lvi.SubItems[i].Text);
                }
                data.Add(subItemStrings);
            }
            return data;
        }

        //===========================================================================================
        public void SetData(IList<IList<string>> data)
        {
            // Replaces every item; a row must hold at least one string for the first cell, and
            // strings beyond the current column count are dropped.
            this.Items.Clear();
            ListViewItem lvi;
            int index;
            foreach (IList<string> row in data)
            {
                lvi = new ListViewItem(row[(int)ELVSubItemIndex.Zero]);
                // For example, with 3 columns a row of 5 strings fills the first cell and two
                // subitems, and the last two strings are ignored.
                for (index = (int)ELVSubItemIndex.One; index < row.Count && index < this.Columns.Count; ++index)
                {
                    lvi.SubItems.Add(row[index]);
                }
                this.Items.Add(lvi);
            }
            // Loaded data counts as unmodified, so the parent's modified flag is reset and its
            // tool strip refreshed.
            m_parent.IsModified = false;
            m_parent.UpdateToolstripItems();
        }

        //===========================================================================================
        public void ClearData()
        {
            // Clearing also counts as unmodified, matching SetData.
            Items.Clear();
            m_parent.IsModified = false;
            m_parent.UpdateToolstripItems();
        }

        //===========================================================================================
        public void listview_ItemSelectionChanged(Object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Make sure the right tool strip items are enabled
            m_parent.UpdateToolstripItems();
        }

        //===========================================================================================
        public void ToolStripItemClicked()
        {
            // Callable from outside
            EndInplaceEditing(false);
        }

        //===========================================================================================
        public bool ToolStripItemNew_GetEnabledState()
        {
            return true;
        }

        //===========================================================================================
        public void ToolStripItemNew_Click(Object sender, EventArgs e)
        {
            // Builds a row from each column's NewItemValue in column Index order; with no columns
            // nothing is added.
            ListViewItem lvi;
            int columnCount = this.Columns.Count;
            if (columnCount > 0)
            {
                ColumnHeader header = this.Columns[(int)ELVColumnIndex.First];
                ELVColumn elvColumn = (ELVColumn)header.Tag;
                lvi = new ListViewItem(elvColumn.NewItemValue);
                for (int i = (int)ELVColumnIndex.Second; i < columnCount; ++i)
                {
                    header = this.Columns[i];
                    elvColumn = (ELVColumn)header.Tag;
                    lvi.SubItems.Add(elvColumn.NewItemValue);
                }
                this.Items.Add(lvi);
                this.Focus();

                // Select the newly created item,
                // Deselect all others currently selected.
                this.SelectedItems.Clear();
                SelectItem(this.Items.Count - 1, true);

                // Set the focus on the new element in the list
                this.Items[this.Items.Count - 1].Focused = true;

                // Make sure the UI state is consistent
                m_parent.DataChanged();
            }
        }

        //===========================================================================================
        public bool ToolStripItemDelete_GetEnabledState()
        {
            // Delete is enabled only when at least one item exists and at least one is selected.
            if (this.Items.Count == 0)
            {
                return false;
            }
            if (this.SelectedItems.Count <= 0)
            {
                return false;
            }
            return true;
        }

        //===========================================================================================
        public void ToolStripItemDelete_Click(Object sender, EventArgs e)
        {
            // Removes each selected row and then tells the parent the data changed.
            foreach (ListViewItem lvi in this.SelectedItems)
            {
                this.Items.Remove(lvi);
            }

            // Make sure the UI state is consistent
            m_parent.DataChanged();
        }

        //===========================================================================================
        public bool ToolStripItemMoveToTop_GetEnabledState()
        {
            // Move to top is disabled when the lowest and highest selected indexes form a block
            // starting at 0 with no gap; for example selections 0,1,2 give 2-0+1 = 3 = count and
            // disable it, while 0,2 gives 3 ≠ 2 and leaves it enabled.
            if ((Items.Count == 0) || (SelectedItems.Count == 0))
            {
                return false;
            }
            int selectionStartIndex = SelectedItems[0].Index;
            if (selectionStartIndex == 0)
            {
                int selectedCount = SelectedItems.Count;
                int selectionEndIndex = SelectedItems[selectedCount - 1].Index;
                if (selectionEndIndex - selectionStartIndex + 1 == selectedCount)
                {
                    return false;
                }
            }
            return true;
        }

        //===========================================================================================
        public void ToolStripItemMoveToTop_Click(Object sender, EventArgs e)
        {
            // Moves the k-th selected row to index k, so all selected rows end up at the top in
            // their original relative order.
            int count, iSelected;
            int selectedCount = SelectedIndices.Count;

            App.BeginWaitCursor();
            BeginUpdate();

            // For example, with rows 2 and 5 selected, the pass with iStarting 0 finds 2 and
            // shifts it up twice to 0, and the pass with iStarting 1 searches from 1, finds 5 and
            // shifts it up four times to 1.
            for (int iStarting = 0; iStarting < selectedCount; ++iStarting)
            {
                iSelected = GetSelectedItem(iStarting, true);
                // A selected row already at 0 needs no moves; this can only be true on the first
                // pass.
                if (iSelected != 0)
                {
                    count = iSelected - iStarting;
                    for (int i = 0; i < count; ++i)
                    {
                        // ShiftItem carries the selection along with the moved row, which is what
                        // lets the next pass find the next selected row by searching from
                        // iStarting.
                        ShiftItem(iSelected - i, false);
                    }
                }
            }

            EnsureVisible(0);
            EndUpdate();
            App.EndWaitCursor();

            // Make sure the UI state is consistent
            m_parent.DataChanged();
            m_parent.UpdateToolstripItems();
        }

        //===========================================================================================
        public bool ToolStripItemMoveUp_GetEnabledState()
        {
            // Move up is disabled when nothing is selected or when the first selected row is
            // already at the top.
            if ((Items.Count == 0) || (SelectedItems.Count == 0) || (SelectedItems[0].Index == 0))
            {
                return false;
            }
            return true;
        }

        //===========================================================================================
        public void ToolStripItemMoveUp_Click(Object sender, EventArgs e)
        {
            // Get the index of the first selected item.
            int iStartingLVI = GetSelectedItem(0, true);
            // When the first selected row is at 0, nothing moves, but the parent is still notified
            // below.
            if (iStartingLVI > 0)
            {
                int iEnsureVisible = iStartingLVI - 1;

                BeginUpdate();

                // Walks the selected rows from top to bottom, shifting each up one place; after a
                // shift the moved row is at iLVI-1, so the search resumes at iLVI+1 and skips the
                // unselected row that was swapped down into iLVI.
                for (int iLVI = iStartingLVI; iLVI != -1; iLVI = GetSelectedItem(iLVI + 1, true))
                {
                    ShiftItem(iLVI, false);
                }

                EnsureVisible(iEnsureVisible);
                EndUpdate();
            }
            // Make sure the UI state is consistent
            m_parent.DataChanged();
            m_parent.UpdateToolstripItems();
        }

        //===========================================================================================
        public bool ToolStripItemMoveDown_GetEnabledState()
        {
            // The variable named selectionStartIndex below holds the highest selected index, and
            // move down is disabled when that is already the last row.
            if ((Items.Count == 0) || (SelectedItems.Count == 0))
            {
                return false;
            }
            int selectedCount = SelectedItems.Count;
            int selectionStartIndex = SelectedItems[selectedCount - 1].Index;
            int lastIndex = Items.Count - 1;
            if (selectionStartIndex == lastIndex)
            {
                return false;
            }
            return true;
        }

        //===========================================================================================
        public void ToolStripItemMoveDown_Click(Object sender, EventArgs e)
        {
            // Get the total number of items in the control.
            // Count() returns the total number of items.
            int totalItemCount = Items.Count;

            // The object that is currently selected.
            int iStartingLVI = GetSelectedItem(totalItemCount - 1, false);

            if (iStartingLVI != -1 && iStartingLVI < totalItemCount)
            {
                int iEnsureVisible = iStartingLVI + 1;

                BeginUpdate();

                // Walks the selected rows from bottom to top, shifting each down one place, so a
                // lower row always moves before the row above it can reach its slot.
                for (int iLVI = iStartingLVI; iLVI != -1; iLVI = GetSelectedItem(iLVI - 1, false))
                {
                    ShiftItem(iLVI, true);
                }

                EnsureVisible(iEnsureVisible);
                EndUpdate();
            }

            // Make sure the UI state is consistent
            m_parent.DataChanged();
            m_parent.UpdateToolstripItems();
        }

        //===========================================================================================
        public bool ToolStripItemMoveToBottom_GetEnabledState()
        {
            // Mirrors the move-to-top check: disabled when the selection is one contiguous block
            // ending at the last row.
            if ((Items.Count == 0) || (SelectedItems.Count == 0))
            {
                return false;
            }
            int selectedCount = SelectedItems.Count;
            int selectionEndIndex = SelectedItems[selectedCount - 1].Index;
            if (selectionEndIndex == Items.Count - 1)
            {
                int selectionStartIndex = SelectedItems[0].Index;
                if (selectionEndIndex - selectionStartIndex + 1 == selectedCount)
                {
                    return false;
                }
            }
            return true;
        }

        //===========================================================================================
        public void ToolStripItemMoveToBottom_Click(Object sender, EventArgs e)
        {
            // Moves the i-th selected row counted from the bottom to index iLastLVI - i, keeping
            // the original relative order.
            int count, iSelected;
            int selectedCount = SelectedIndices.Count;
            int iLastLVI = Items.Count - 1;

            App.BeginWaitCursor();
            BeginUpdate();

            // For example, with 6 rows and rows 1 and 3 selected, pass 0 finds 3 and shifts it
            // down 5-3-0 = 2 times to 5, and pass 1 searches back from 4, finds 1 and shifts it
            // down 5-1-1 = 3 times to 4.
            for (int i = 0; i < selectedCount; ++i)
            {
                iSelected = GetSelectedItem(iLastLVI - i, false);
                // A selected row already in the last place needs no moves; this can only be true
                // on the first pass.
                if (iSelected != iLastLVI)
                {
                    count = iLastLVI - iSelected - i;
                    for (int j = 0; j < count; ++j)
                    {
                        ShiftItem(iSelected + j, true);
                    }
                }
            }

            EnsureVisible(iLastLVI);
            EndUpdate();
            App.EndWaitCursor();

            m_parent.DataChanged();
            m_parent.UpdateToolstripItems();
        }

        //===========================================================================================
        public void listview_DoubleClick(System.Object sender, System.EventArgs e)
        {
        }

        //===========================================================================================
        public bool IsItemSelected(int itemIndex)
        {
            // Indexes outside the item range count as not selected, so callers can probe past
            // either end.
            if ((itemIndex >= 0) && (itemIndex < Items.Count))
            {
                if (Items[itemIndex].Selected)
                {
                    return true;
                }
            }
            return false;
        }

        //===========================================================================================
        public int GetSelectedItem(int startItemIndex, bool bSearchForward)
        {
            // Returns the first selected index found from startItemIndex in the given direction,
            // or -1 when none exists; a start past the end, or below 0 when searching backward,
            // also gives -1.
            int indexFound = -1;

            if (bSearchForward)
            {
                for (int itemIndex = startItemIndex; itemIndex < Items.Count; ++itemIndex)
                {
                    if (IsItemSelected(itemIndex))
                    {
                        indexFound = itemIndex;
                        break;
                    }
                }
            }
            else
            {
                for (int itemIndex = startItemIndex; itemIndex >= 0; --itemIndex)
                {
                    if (IsItemSelected(itemIndex))
                    {
                        indexFound = itemIndex;
                        break;
                    }
                }
            }
            return indexFound;
        }

        //===========================================================================================
        // Shifts the item one position.
        public bool ShiftItem(int iItem, bool bShiftForward)
        {
            // Moves a row one place down (forward) or up and returns false without changing the
            // selection when the neighbor index is outside the list.
            bool bSwapped = false;
            int iTarget;        // the target position to shift the item

            if (bShiftForward)
            {
                iTarget = iItem + 1;
            }
            else
            {   // shift backward
                iTarget = iItem - 1;
            }

            // Moving the selection to iTarget only after a successful swap keeps it on the same
            // row data, which the move commands rely on when they search for the next selected
            // row.
            bSwapped = SwapItems(iItem, iTarget);

            if (bSwapped)
            {
                // mark as selected so that when we repeatedly call ShiftItem() from a for or while loop
                // we can get the next selected item.
                SelectItem(iTarget, true);

                // indicate that the item has the focus (outlines the text only, does not cause a commit/edit state)
                FocusItem(iTarget);

                // unmark old item
                SelectItem(iItem, false /* false = deselect */);
            }
            return bSwapped;
        }

        //===========================================================================================
        // Swaps the positions of two items contained in the collection.
        public bool SwapItems(int item1Index, int item2Index)
        {
            // Equal indexes count as a successful swap with nothing to do.
            if (item1Index == item2Index)   // no shifting is required, just return true
            {
                return true;
            }

            int lastIndex = Items.Count - 1;
            if ((item1Index >= 0) && (item1Index <= lastIndex) && (item2Index >= 0) && (item2Index <= lastIndex))
            {
                // Both rows are cloned and the clones written back, so the list then holds new
                // ListViewItem objects and any reference held to the old ones, such as
                // m_editingItem, no longer points into the list.
                ListViewItem lvi1 = (ListViewItem)Items[item1Index].Clone();
                ListViewItem lvi2 = (ListViewItem)Items[item2Index].Clone();
                Items[item1Index] = lvi2;
                Items[item2Index] = lvi1;
                return true;
            }

            // An index outside the list leaves the items unchanged and returns false.
            return false;
        }

        //===========================================================================================
        public bool FocusItem(int itemIndex)
        {
            // Returns true only when focus actually moved to this item; an out-of-range index or
            // an item that already has focus gives false.
            bool bFocused = false;

            if ((itemIndex >= 0) && (itemIndex < Items.Count))
            {
                bool bHasFocus = Items[itemIndex].Focused;
                if (bHasFocus == false)
                {
                    // focus item
                    Items[itemIndex].Focused = true;
                    bFocused = true;
                }
            }
            return bFocused;
        }

        //===========================================================================================
        public void ResetInplaceEditingVars()
        {
            // Clear interactive variables
            m_selectedItemIndexList.Clear();
            m_mouseDownCount = 0;
        }

        //===========================================================================================
        public int[] GetColumnOrder()
        {
            // This method returns an int array which contains the actual order of the columns.
            // Throughout this class, naming them index always means the Index property not DisplayIndex,
            // which means it stays the same unless you change it via code.
            // In other words, the Index always refer to the subitem index including the entry (the first) item.
            // DisplayIndex is used only when you need to know the actually displayed columns. Index is used in all other cases.

            // Returns the int array with the subitem indexes reordered by DisplayIndex.
            int[] columnOrder = new int[Columns.Count];
            foreach (ColumnHeader h in Columns)
            {
                columnOrder[h.DisplayIndex] = h.Index;
            }
            return columnOrder;
        }
        //===========================================================================================
        public int GetSubItemIndexAt(int clientX, int clientY, out ListViewItem item)
        {
            // Returns -1 with item null when no row is under the point.
            item = GetItemAt(clientX, clientY);
            if (item != null)
            {
                // Get the displayed order of the columns.
                int[] reIndex = GetColumnOrder();
                if (reIndex != null)
                {
                    // The row's left edge already reflects horizontal scrolling and can be
                    // negative, so column widths are added from there in display order.
                    Rectangle bounds = item.GetBounds(ItemBoundsPortion.Entire);
                    int left = bounds.Left;
                    //We can now use the array to determine which column is underneath the given coords
                    for (int i = 0; i < reIndex.Length; ++i)
                    {
                        ColumnHeader column = Columns[reIndex[i]];
                        // For example, with displayed widths 100 and 80 and a left edge at 0, x =
                        // 130 fails the first test, left becomes 100, and 130 < 180 returns the
                        // Index of the second displayed column; a point past all columns gives -1.
                        if (clientX < left + column.Width)
                        {
                            return column.Index;
                        }
                        left += column.Width;
                    }
                }
            }
            return -1;
        }
        //===========================================================================================
        public Rectangle GetSubItemBounds(ListViewItem item, int subItemIndex)
        {
            // Returns Rectangle.Empty when the subitem index is not below the column count or the
            // item is null; StartInplaceEditing does nothing for an empty rectangle.
            Rectangle subItemRect = Rectangle.Empty;
            int[] order = GetColumnOrder();
            if (order != null)
            {
                if (subItemIndex >= order.Length)
                    return subItemRect;
                if (item == null)
                    return subItemRect;
                Rectangle lviBounds = item.GetBounds(ItemBoundsPortion.Entire);
                int subItemX = lviBounds.Left;
                ColumnHeader col;
                int index;
                // Sums the widths of the columns displayed before the target column to find its
                // left edge.
                for (index = 0; index < order.Length; ++index)
                {
                    col = Columns[order[index]];
                    if (col.Index == subItemIndex)
                        break;
                    subItemX += col.Width;
                }
                // The cell is offset by the ELVCellMargin values and takes the target column's
                // width and the full row height.
                subItemRect = new Rectangle(subItemX + (int)ELVCellMargin.Left, lviBounds.Top + (int)ELVCellMargin.Top, Columns[order[index]].Width, lviBounds.Height);
            }
            return subItemRect;
        }
        //===========================================================================================
        // True if item is editable
        private bool EditableSubItemFoundAt(Point clientPoint)
        {
            // True for any cell under a row; the column type is not checked here.
            ListViewItem lvi;
            int subItemIndex = GetSubItemIndexAt(clientPoint.X, clientPoint.Y, out lvi);
            if ((lvi != null) && (subItemIndex != -1))
            {
                return true;
            }
            return false;
        }

        //===========================================================================================
        private Control GetEditor(ELVColumn elvColumn)
        {
            // Returns null for a descriptor that is neither a text box column nor a combo box
            // column.
            Control editor = null;

            // Check the type of the column currently located and get the appropriate editor
            if (elvColumn is ELVTextBoxColumn)
            {
                editor = m_inplaceEditors[(int)ELVColumnType.TextBox];
            }
            else if (elvColumn is ELVComboBoxColumn)
            {
                ELVComboBoxColumn c = elvColumn as ELVComboBoxColumn;

                // More than one group in the DataSource selects the separator combo box; a null
                // source or a single group uses the plain combo.
                if ((c.DataSource != null) && (c.DataSource.Count > 1))
                {
                    editor = m_inplaceEditors[(int)ELVColumnType.SepComboBox];
                }
                else
                {
                    editor = m_inplaceEditors[(int)ELVColumnType.ComboBox];
                }

                ComboBox cb = editor as ComboBox;
                // The shared combo editor is reset on every edit, taking the column's drop-down
                // style and a freshly filled item list.
                cb.DropDownStyle = c.DropDownStyle;
                cb.Items.Clear();

                // The sub item editor is a combo box
                if (c.DataSource != null)
                {
                    // (re)fill it w/ items if any in the bound collection
                    foreach (IList<string> items in c.DataSource)
                    {
                        // A separator is added before each non-empty group once earlier entries
                        // exist; for example groups [A, B], [], [C] give A, B, separator, C, and
                        // with a single group this branch is never reached, so the cast to
                        // SeparatorComboBox only runs for the separator editor.
                        if (cb.Items.Count > 0 && items.Count > 0)
                        {
                            SeparatorComboBox sepCB;
                            sepCB = editor as SeparatorComboBox;
                            sepCB.AddSeparator();
                        }
                        foreach (string item in items)
                        {
                            cb.Items.Add(item);
                        }
                    }
                }
            }
            return editor;
        }

        //===========================================================================================
        // Hit testing the clicked point against List View items to detect which one is clicked
        // after detecting the editable item, the clicked area needs to be checked to see if it's
        // within bounds of the desired column
        private void EditSubItemAt(Point clientPoint)
        {
            // Handles a click point: finds the row and column under it, picks the editor from the
            // column's descriptor in the header Tag and starts editing that cell.
            ListViewItem lvi;
            int subItemIndex = GetSubItemIndexAt(clientPoint.X, clientPoint.Y, out lvi);

            if ((lvi != null) && (subItemIndex != -1))
            {
                Control editor = null;

                // Use the column header to find which kind of column is clicked
                ColumnHeader lvc = Columns[subItemIndex];
                ELVColumn elvColumn = (ELVColumn)lvc.Tag;

                editor = GetEditor(elvColumn);

                StartInplaceEditing(editor, lvi, subItemIndex);
            }
        }

        //===========================================================================================
        // Goes directly to the editing function without looking for subitem
        private void EditSubItemAt(ListViewItem item, int subItemIndex)
        {
            // Same as the point overload but with the cell already known; Tab navigation calls it
            // to move to the next column.
            if ((item != null) && (subItemIndex != -1))
            {
                Control editor = null;

                // Use the column header to find which kind of column is edited
                ColumnHeader lvc = Columns[subItemIndex];
                ELVColumn elvColumn = (ELVColumn)lvc.Tag;

                editor = GetEditor(elvColumn);
                StartInplaceEditing(editor, item, subItemIndex);
            }
        }

        //===========================================================================================
        public void StartInplaceEditing(Control editor, ListViewItem item, int subItemIndex)
        {
            // Positions the editor over the cell, loads the cell text and records the edit; an
            // empty bounds rectangle starts nothing.
            Rectangle bounds = GetSubItemBounds(item, subItemIndex);
            if (!bounds.IsEmpty)
            {
                // Shift to left so that text aligns left
                if (bounds.X < 0)
                {
                    bounds.Width += bounds.X;
                    bounds.X = 0;
                }
                // Trim the width if it extends too far right
                if (bounds.X + bounds.Width > this.Width)
                {
                    bounds.Width = this.Width - bounds.Left;
                }

                // Assumes that List View is on a control (e.g. a form) and the editing
                // controls overlap List View. Also list view is outside itself
                bounds.Offset(this.Left, this.Top);

                Point parentPointZero = new Point(0, 0);

                Point parentScreen = this.Parent.PointToScreen(parentPointZero);

                Point editParentScreen = editor.Parent.PointToScreen(parentPointZero);

                const int widthOffset = 2;
                const int heightOffset = 1;

                // The difference between the screen origins of the view's parent and the editor's
                // parent converts the rectangle into the editor parent's coordinates, with a
                // 2-pixel right and 1-pixel down nudge that is taken back off the width.
                int xOffset = parentScreen.X - editParentScreen.X + widthOffset;
                int yOffset = parentScreen.Y - editParentScreen.Y + heightOffset;

                bounds.Offset(xOffset, yOffset);
                bounds.Width -= widthOffset;

                editor.Bounds = bounds;
                // For a drop-down list combo, setting Text selects the matching entry if one
                // exists.
                editor.Text = item.SubItems[subItemIndex].Text;
                editor.Visible = true;
                editor.BringToFront();
                editor.Focus();

                // m_editor is assigned only after Text is set, so a selection change raised while
                // loading the initial value sees m_editor as it was before, and a fresh edit is
                // not ended by its own starting value.
                m_editor = editor;
                // These handlers are attached on every start and removed only from whatever
                // m_editor holds when EndInplaceEditing runs, so each edit must be ended before
                // another is started.
                m_editor.Leave += new EventHandler(editor_Leave);
                m_editor.KeyPress += new KeyPressEventHandler(editor_KeyPress);
                m_editor.KeyUp += new KeyEventHandler(editor_KeyUp);

                m_editingItem = item;
                m_editingSubItemIndex = subItemIndex;
            }
        }

        //===========================================================================================
        public void EndInplaceEditing(bool acceptChanges)
        {
            // Safe to call repeatedly; without an active editor nothing happens.
            if (m_editor == null)
                return;

            if (acceptChanges)
            {
                // Commits before detaching because UpdateSelectionWithEditedData reads m_editor
                // and m_editingSubItemIndex, which are cleared below.
                UpdateSelectionWithEditedData();
            }

            // Detach the editor
            m_editor.Leave -= new EventHandler(editor_Leave);
            // Handlers are detached before hiding the editor and moving focus, so the Leave raised
            // by that focus change does not call back into this method.
            m_editor.KeyPress -= new KeyPressEventHandler(editor_KeyPress);
            m_editor.KeyUp -= new KeyEventHandler(editor_KeyUp);
            m_editor.Visible = false;
            m_editor = null;

            m_editingItem = null;
            m_editingSubItemIndex = -1;

            // Return focus back to the ListView
            this.Focus();
        }

        //===========================================================================================
        private void editor_Leave(Object sender, EventArgs e)
        {
            // Losing focus commits the edit.
            EndInplaceEditing(true);
        }

        //===========================================================================================
        private void editor_KeyPress(Object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                // Esc discards, Enter commits, and Tab commits and then opens the next column of
                // the same row.
                case (char)27: // Esc
                    EndInplaceEditing(false);
                    break;
                case (char)13: // CR
                    EndInplaceEditing(true);
                    break;
                case (char)9: // TAB
                              // Cycles editability of the next subitem to the right
                    ListViewItem item = m_editingItem;  // Save values before ending edit
                    // The item and next index are captured first because EndInplaceEditing clears
                    // m_editingItem and m_editingSubItemIndex; the next column is chosen by Index,
                    // not display order, and Tab in the last column just commits.
                    int nextSubItemIndex = m_editingSubItemIndex + 1;
                    EndInplaceEditing(true);
                    if (nextSubItemIndex < Columns.Count)
                    {
                        EditSubItemAt(item, nextSubItemIndex);
                    }
                    break;
            }
        }

        //===========================================================================================
        private void editor_KeyUp(Object sender, KeyEventArgs e)
        {
            // A second route for Esc through KeyUp; if KeyPress already ended the edit, this
            // handler has already been detached.
            if (e.KeyCode == Keys.Escape)
            {
                EndInplaceEditing(false);
            }
        }

        //===========================================================================================
        public void editor_SelectedValueChanged(Object sender, EventArgs e)
        {
            // Picking an entry in either combo editor commits at once; while no edit is active,
            // EndInplaceEditing returns without doing anything.
            EndInplaceEditing(true);
        }

        //===========================================================================================
        public void UpdateSelectionWithEditedData()
        {
            // Apply the same changes to all selected items
            foreach (ListViewItem i in this.SelectedItems)
            {
                // The edited text goes into the same column of every selected row, not only the
                // row under the editor; with no selection nothing changes and the parent is not
                // notified.
                i.SubItems[m_editingSubItemIndex].Text = m_editor.Text;

                // Make sure the UI state is consistent
                m_parent.DataChanged();
            }

            // Necessary to prevent the old text from being visible behind the editor
            this.RedrawItems(0, this.Items.Count - 1, true);
        }

        //===========================================================================================
        public void SelectAll()
        {
            // Selects every row one by one through SelectItem, which skips rows that are already
            // selected.
            for (int i = 0; i < Items.Count; ++i)
            {
                SelectItem(i, true);
            }
        }

        //===========================================================================================
        private void SaveSelectedItems(List<int> selectedItemIndexList)
        {
            // Stores indexes rather than items, so the saved list describes positions and not
            // particular rows.
            selectedItemIndexList.Clear();
            foreach (ListViewItem lvi in this.SelectedItems)
            {
                selectedItemIndexList.Add(lvi.Index);
            }
        }

        //===========================================================================================
        private void RestoreSelectedItems(List<int> selectedItemIndexList, bool clearAfterRestore)
        {
            // Adds selection to the saved indexes without deselecting others; SelectItem ignores
            // indexes that no longer exist.
            foreach (int itemIndex in selectedItemIndexList)
            {
                SelectItem(itemIndex, true);
            }

            if (clearAfterRestore)
            {
                selectedItemIndexList.Clear();
            }
        }

        //===========================================================================================
        public bool SelectItem(int itemIndex, bool bSelect)
        {
            // Returns whether the index is in range, not whether the selection changed; Selected
            // is only written when it differs from the requested state.
            bool lviFound = false;
            bool lviSelected = false;

            if ((itemIndex >= 0) && (itemIndex < Items.Count))
            {
                lviFound = true;
                ListViewItem lvi = Items[itemIndex];

                if (bSelect)
                {
                    if (lvi.Selected == false)
                    {
                        lviSelected = true;
                    }
                }
                else
                {
                    if (lvi.Selected == true)
                    {
                        lviSelected = true;
                    }
                }
                if (lviSelected)
                {
                    lvi.Selected = (lvi.Selected ? false : true);
                }
            }
            return lviFound;
        }

        //===========================================================================================
        private void DblClickDetectTimer_Tick(System.Object sender, System.EventArgs e)
        {
            // Single-shot: the timer is stopped on each tick and restarted only by a qualifying
            // mouse-down.
            m_dblclickDetectTimer.Stop();
            if (m_dblclickOcurred)
            {
                // Double click
                m_dblclickOcurred = false;
                // Ignore it
            }
            // Clearing the saved state 500 ms after the mouse-down means a double-click arriving
            // later no longer restores the earlier selection.
            ResetInplaceEditingVars();
        }

    } // EditableListView class

    //+=======================================================================================
    // Holds the column index and value of an edit
    internal sealed class ELVEditData
    {
        // Default constructor
        public ELVEditData()
        {
            // A column index of -1 and an empty value mark a record with nothing set.
            m_columnIndex = -1;
            m_editedValue = "";
        }

        public int ColumnIndex
        {
            get
            {
                return (m_columnIndex);
            }
            set
            {
                m_columnIndex = value;
            }
        }

        public String EditedValue
        {
            get
            {
                return (m_editedValue);
            }
            set
            {
                m_editedValue = value;
            }
        }

        //+=================================================================================================
        private int m_columnIndex;
        private String m_editedValue;
    } // ELVEditData

    //+=======================================================================================
    public abstract class ELVColumn
    {
        // Default constructor
        public ELVColumn()
        {
            // Defaults: id 0, empty name, default width, left alignment and an empty value for new
            // rows.
            m_id = 0;
            m_name = "";
            m_width = (int)ELVColumnWidth.Default;
            m_alignment = System.Windows.Forms.HorizontalAlignment.Left;
            m_newItemValue = "";
        }

        // init constructor
        public ELVColumn(String name)
        {
            m_id = 0;
            m_name = name;
            m_width = (int)ELVColumnWidth.Default;
            m_alignment = System.Windows.Forms.HorizontalAlignment.Left;
            m_newItemValue = "";
        }

        public int Id
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public String Name
        {
            get
            {
                return (m_name);
            }
            set
            {
                m_name = value;
            }
        }

        public int Width
        {
            get
            {
                return (m_width);
            }
            set
            {
                m_width = value;
            }
        }

        public System.Windows.Forms.HorizontalAlignment Alignment
        {
            get
            {
                return (m_alignment);
            }
            set
            {
                m_alignment = value;
            }
        }

        public String NewItemValue
        {
            get
            {
                return m_newItemValue;
            }
            set
            {
                m_newItemValue = value;
            }
        }
        private int m_id;
        private String m_name;
        private int m_width;
        private System.Windows.Forms.HorizontalAlignment m_alignment;
        /// <summary>
        /// Text placed in this column's cell when ToolStripItemNew_Click creates a row.
        /// </summary>
        private String m_newItemValue;    // value for a new item that occupies this column only (the rest of the columns are different)
    } // ELVColumn

    //+=======================================================================================
    public class ELVComboBoxColumn : ELVColumn
    {
        public ELVComboBoxColumn()
        {
            Name = "";
            Id = 0;
            Width = (int)ELVColumnWidth.Default;
            Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            NewItemValue = "";
            // A null DataSource gives the plain combo editor with no entries.
            m_dataSourceList = null;
            m_dropdownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }

        public ELVComboBoxColumn(String name)
        {
            Name = name;
            Id = 0;
            Width = (int)ELVColumnWidth.Default;
            Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            NewItemValue = "";
            m_dataSourceList = null;
            m_dropdownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Groups of entries for the combo editor; more than one group selects the separator combo,
        /// and separators are drawn between non-empty groups.
        /// </summary>
        public IList<IList<String>> DataSource
        {
            get
            {
                return m_dataSourceList;
            }
            set
            {
                m_dataSourceList = value;
            }
        }

        /// <summary>
        /// Copied onto the shared combo editor each time an edit starts in this column.
        /// </summary>
        public System.Windows.Forms.ComboBoxStyle DropDownStyle
        {
            get
            {
                return m_dropdownStyle;
            }
            set
            {
                m_dropdownStyle = value;
            }
        }

        //+=====================================================================================
        IList<IList<String>> m_dataSourceList;
        System.Windows.Forms.ComboBoxStyle m_dropdownStyle;
    }

    //+=======================================================================================
    public class ELVTextBoxColumn : ELVColumn
    {
        public ELVTextBoxColumn()
        {
            // Sets the same defaults as the ELVColumn constructor, through the public properties.
            Name = "";
            Id = 0;
            Width = (int)ELVColumnWidth.Default;
            Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            NewItemValue = "";
        }

        public ELVTextBoxColumn(String name)
        {
            Name = name;
            Id = 0;
            Width = (int)ELVColumnWidth.Default;
            Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            NewItemValue = "";
        }
    }
} // PrintOrganizer.Controls
