/*
 * Shows the contents of the tree view's selected node in a WinForms list and turns list commands
 * into tree operations. Moves, reversal, column sorts, renames, deletes and drops change the
 * attached TreeNode objects through AppTreeView, and PopulateList then rebuilds every ListViewItem
 * from the tree. Each item's Tag holds its node's TreeNodeData, so a selection that must survive a
 * rebuild is saved as node ids by SaveSelectedItems and reapplied by RestoreSelectedItems. Cell
 * text comes from per-definition UI data providers, both for display and for in-place editing: one
 * editor control at a time is laid over a cell, and its text is written back to the selected print
 * definitions. Drag and drop sorts incoming data into DragDropType cases and places an insertion
 * mark from the pointer position. View mode, grouping, column widths and column positions are kept
 * in persistent settings between sessions.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PrintOrganizer.CadProvider;

using Bentley.Print;
using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using BentleyMicroStationPrint = Bentley.MicroStation.Print; 


namespace PrintOrganizer
{
    /// <summary>
    /// The list keeps no model of its own: every item carries a TreeNodeData in its Tag, and
    /// GetItemData, GetAttachedNode and GetItemType read that Tag to reach the tree node. Code that
    /// changes order or names works on the tree and then rebuilds the items, so ListViewItem
    /// references do not outlive a PopulateList call.
    /// </summary>
    internal sealed class AppListView : ListView
    {
        #region Private Constants

        /// <summary>
        /// Width given to column 1 when View All is on and grouping is off; COLUMN_HIDE_WIDTH,
        /// zero, is how that column is hidden in every other combination.
        /// </summary>
        private const int FOLDER_WIDTH = 150;
        private const int COLUMN_HIDE_WIDTH = 0;

        /// <summary>
        /// These window messages move or resize the cells an in-place editor is laid over, so
        /// WndProc ends any open edit without saving when one arrives.
        /// </summary>
        private const int WM_HSCROLL = 0x0114;              // horizontal scroll
        private const int WM_VSCROLL = 0x0115;              // vertical scroll
        private const int WM_SIZE = 0x0005;                 // size change
        private const int WM_NOTIFY = 0x004E;               // notify

        private const int NM_FIRST = 0;
        private const int NM_CLICK = (NM_FIRST - 2);        // click
        private const int NM_DBLCLICK = (NM_FIRST - 3);     // double click
        private const int NM_RCLICK = (NM_FIRST - 5);       // right click

        /// <summary>
        /// Header notification codes are counted down from HDN_FIRST = -300: begin-drag is -310,
        /// the ANSI item-changing code is -300 and the wide item-changing code is -320. WndProc
        /// compares the code field of an incoming NMHDR with these three to close an open editor
        /// when a column is dragged or resized.
        /// </summary>
        private const int HDN_FIRST = (0 - 300);
        private const int HDN_BEGINDRAG = (HDN_FIRST - 10);
        private const int HDN_ITEMCHANGINGA = (HDN_FIRST - 0);
        private const int HDN_ITEMCHANGINGW = (HDN_FIRST - 20);

        #endregion

        #region Private Static Variables

        /// <summary>
        /// Set to the most recently constructed instance and returned by GetInstance; a second
        /// construction replaces it.
        /// </summary>
        private static AppListView s_this = null;

        #endregion

        #region Private Variables

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Form whose closing, toolbar-click and menu-click events the constructor subscribes to.
        /// </summary>
        private AppForm m_parentForm;

        /// <summary>
        /// When true, PopulateList lists every print definition found recursively under the
        /// selected folder instead of only its direct children. Assigning the ViewAll property also
        /// resizes the folder column and repopulates; writing this field directly does neither.
        /// </summary>
        public bool m_viewAll;
        /// <summary>
        /// Mirrored into the base ShowGroups property by the ShowInGroups setter. It also decides
        /// whether column 1 may be shown and how GetTopItemIndex and SetTopItem find the top row.
        /// </summary>
        private bool m_showInGroups;

        /// <summary>
        /// Groups built by CreateGroupTable, one for each run of consecutive items whose group
        /// header matches case-insensitively. AssignItemsToGroups copies this list into Groups, and
        /// UpdateGroups removes empty groups from both.
        /// </summary>
        private List<ListViewGroup> m_groupList;

        /// <summary>
        /// While true, PopulateList returns at once and the list keeps its current items.
        /// </summary>
        private bool m_ignoreNotifications;

        /// <summary>
        /// Column descriptions in the order the columns were created. Initialize adds Columns in
        /// this order and AddItemsToList fills SubItems in the same order, so index i refers to the
        /// same column in all three; GetColumnValueByIndex depends on this.
        /// </summary>
        private List<ColumnInfo> m_displayedColumnList;
        
        /// <summary>
        /// Node ids, not items, of the selection saved before a rebuild, because PopulateList
        /// replaces every ListViewItem. The mouse-down and double-click code also keeps the
        /// multi-selection here while an edit gesture is pending.
        /// </summary>
        private List<int> m_selectedItemIdList;

        /// <summary>
        /// Insertion mark for the current drag, recreated by listView_ItemDrag and
        /// listView_DragEnter. Setting its Item to null hides the mark, and its Position holds the
        /// LocationHints used when the items are dropped.
        /// </summary>
        private AppListViewInsertionMark  m_insertionMark;
        /// <summary>
        /// Item that was under the pointer at the previous DragOver. Comparing with it lets
        /// DragOver reassign the mark only when the item or its location hint changes.
        /// </summary>
        private ListViewItem              m_previousDropItem;
        /// <summary>
        /// Runs every 200 ms while a drag is over the list and scrolls when the pointer nears the
        /// top or bottom edge.
        /// </summary>
        private Timer                     m_scrollTimer;
        /// <summary>
        /// Pointer position at the previous MouseMove, compared with the new one to set
        /// m_mouseMovingUp.
        /// </summary>
        private Point                     m_previousMouseMovePoint;

        private bool                      m_mouseMovingUp;

        /// <summary>
        /// Item whose new name AppTreeView rejected. listView_QueryContinueDrag checks it,
        /// reselects that item and cancels any drag in progress.
        /// </summary>
        private ListViewItem              m_labelEditErrorItem;
        /// <summary>
        /// Menu shown for right clicks on items; listView_MouseDown swaps it in over items and
        /// removes any menu over empty space.
        /// </summary>
        private ContextMenuStrip          m_contextMenuStrip;
        /// <summary>
        /// Menu restored by listView_MouseLeave, so it is the active one for right clicks that do
        /// not raise listView_MouseDown.
        /// </summary>
        private ContextMenuStrip          m_headerContextMenuStrip;
        /// <summary>
        /// Last click position in client coordinates. listView_BeforeLabelEdit uses it to allow
        /// renaming only when that click fell in column 0.
        /// </summary>
        private Point                     m_mouseClickPoint;

        /// <summary>
        /// The three editors are created hidden by InitializeComponent and added to this list's
        /// Controls. They are shared by every edit, and only one is visible at a time.
        /// </summary>
        private TextBox                   m_textboxInplaceEditor;
        private ComboBox                  m_comboboxInplaceEditor;
        private ComboBox                  m_EditableComboboxInplaceEditor;
        /// <summary>
        /// Order matters: EditSubItemAt picks editors by position, with 0 the text box, 1 the
        /// drop-down list and 2 the editable combo box.
        /// </summary>
        private List<Control>             m_inplaceEditors;

        /// <summary>
        /// Is 0, or 1 after a mouse-down on an already selected item has saved the selection and
        /// started the double-click timer. OnDoubleClick and the timer tick put it back to 0.
        /// </summary>
        private int                       m_mouseDownCount;
        /// <summary>
        /// Editor of the open editing session, or null when no session is open; EndInplaceEditing
        /// returns early while it is null.
        /// </summary>
        private Control                   m_editor;
        /// <summary>
        /// Item and logical column index being edited, with -1 as the index when no session is
        /// open. EndInplaceEditing uses the index to find the column id to write.
        /// </summary>
        private ListViewItem              m_editingItem;
        private int                       m_editingSubItemIndex;
  
        /// <summary>
        /// Runs for 500 ms after the first mouse-down on a selected item, and its tick discards the
        /// saved selection if no double click arrived in time.
        /// </summary>
        private Timer                     m_dblclickDetectTimer;
        private bool                      m_dblclickOcurred;
    
        /// <summary>
        /// Comparer used by the column sorts. It raises CompareItemsEvent so that
        /// ItemsComparer_CompareItemsEventHandler can give numeric order for some columns.
        /// </summary>
        private ListViewItemsComparer     m_itemsComparer;

        #endregion

        #region Operations

        /// <summary>
        /// Any of these messages ends an open edit before the base list view handles it, discarding
        /// the typed text. base.WndProc still runs for every message, so scrolling, sizing and
        /// header notifications keep working.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            switch ( msg.Msg )
            {
            case WM_SIZE:
            case WM_HSCROLL:
            case WM_VSCROLL:
                    EndInplaceEditing(false);
                    break;
            case WM_NOTIFY:
                    // WM_NOTIFY arrives for any child notification; only the header begin-drag and
                    // item-changing codes end the edit, and every other code passes through
                    // untouched.
                    NMHDR hdr = (NMHDR)Marshal.PtrToStructure( msg.LParam, typeof(NMHDR) );
                    if ( hdr.code == HDN_BEGINDRAG || hdr.code == HDN_ITEMCHANGINGA || hdr.code == HDN_ITEMCHANGINGW )
                    {
                        EndInplaceEditing(false);
                    }
                    break;
            default:
                    break;
            }

            base.WndProc( ref msg );
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Construction registers the instance, creates the editors and timers and subscribes to
        /// form events. Columns, persisted modes and document events are set up later by
        /// Initialize.
        /// </summary>
        public AppListView( AppForm parentForm )
        {
            // Registered first so that code reaching AppListView.GetInstance during the rest of
            // construction already sees this instance.
            s_this = this;

            m_parentForm = parentForm;

            // Required designer variable.
            InitializeComponent();

            m_ignoreNotifications = false;
            
            m_viewAll = false;

            m_selectedItemIdList = new List<int>();

            m_displayedColumnList = new List<ColumnInfo>();

            // The comparer gets a back reference to this list and raises an event here for each
            // comparison, so the numeric ordering stays in this class.
            m_itemsComparer = new ListViewItemsComparer(this);            
            m_itemsComparer.CompareItemsEvent += new ListViewItemsComparer.CompareHandler(ItemsComparer_CompareItemsEventHandler); 

            m_showInGroups = false;
            // The base ShowGroups is kept equal to the flag from the start; later changes go
            // through the ShowInGroups setter.
            ShowGroups = m_showInGroups;
            m_groupList = new List<ListViewGroup>();

            m_previousDropItem = null;
            // Created stopped; DragDropInitialize and DragDropUninitialize switch it on and off
            // around a drag.
            m_scrollTimer = new Timer();
            m_scrollTimer.Interval = 200;
            m_scrollTimer.Tick += new EventHandler(ScrollTimer_Tick);

            m_previousMouseMovePoint = new Point(0, 0);
            m_mouseMovingUp = false;

            m_editor = null;
            m_editingItem = null;
            m_editingSubItemIndex = -1;
            m_mouseDownCount = 0;
            m_dblclickOcurred = false;
            // 500 ms is the window in which a second click must follow a mouse-down on a selected
            // item for OnDoubleClick to restore the saved multi-selection.
            m_dblclickDetectTimer = new Timer();
            m_dblclickDetectTimer.Interval = 500;
            m_dblclickDetectTimer.Tick += new EventHandler(DblClickDetectTimer_Tick);

            // Filled only after InitializeComponent has created the three editors, in the index
            // order EditSubItemAt expects.
            m_inplaceEditors = new List<Control>();
            m_inplaceEditors.Add(m_textboxInplaceEditor);
            m_inplaceEditors.Add(m_comboboxInplaceEditor);
            m_inplaceEditors.Add(m_EditableComboboxInplaceEditor);

            // Closing saves the view settings; toolbar and menu clicks close any open cell editor
            // without saving its text.
            m_parentForm.FormIsClosing += new EventHandler(FormIsClosingHandler);
            m_parentForm.ToolbarItemClickedEvent += new EventHandler(ToolbarItemClickedEventHandler);
            m_parentForm.MenuItemClickedEvent += new EventHandler(MenuItemClickedEventHandler);
        }

        #endregion

        #region Destructor

        // Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            // components is created by InitializeComponent and is disposed only on the explicit
            // dispose path, before the base list view releases its handle.
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            m_textboxInplaceEditor = new TextBox();
            m_textboxInplaceEditor.BorderStyle = BorderStyle.FixedSingle;
            m_textboxInplaceEditor.Location = new System.Drawing.Point(32,104);
            m_textboxInplaceEditor.Multiline = false;
            m_textboxInplaceEditor.Name = "m_textboxInplaceEditor";
            m_textboxInplaceEditor.Size = new System.Drawing.Size(80, 16);
            m_textboxInplaceEditor.TabIndex = 0;
            m_textboxInplaceEditor.Text = "";
            m_textboxInplaceEditor.Visible = false;

            m_comboboxInplaceEditor = new ComboBox();
            m_comboboxInplaceEditor.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboboxInplaceEditor.IntegralHeight = false;
            m_comboboxInplaceEditor.ItemHeight = 13;
            m_comboboxInplaceEditor.Location = new System.Drawing.Point(32, 80);
            m_comboboxInplaceEditor.Name = "m_comboboxInplaceEditor";
            m_comboboxInplaceEditor.Size = new System.Drawing.Size(80, 21);
            m_comboboxInplaceEditor.TabIndex = 1;
            m_comboboxInplaceEditor.Visible = false;
            m_comboboxInplaceEditor.Sorted = false;
            m_comboboxInplaceEditor.SelectedIndexChanged += new EventHandler(editor_SelectedValueChanged);

            
            m_EditableComboboxInplaceEditor = new ComboBox();
            m_EditableComboboxInplaceEditor.DropDownStyle = ComboBoxStyle.DropDown;
            m_EditableComboboxInplaceEditor.IntegralHeight = false;
            m_EditableComboboxInplaceEditor.ItemHeight = 13;
            m_EditableComboboxInplaceEditor.Location = new System.Drawing.Point(32, 148);
            m_EditableComboboxInplaceEditor.Name = "m_EditableComboboxInplaceEditor";
            m_EditableComboboxInplaceEditor.Size = new System.Drawing.Size(80, 21);
            m_EditableComboboxInplaceEditor.TabIndex = 2;
            m_EditableComboboxInplaceEditor.Visible = false;
            m_EditableComboboxInplaceEditor.Sorted = false;
            m_EditableComboboxInplaceEditor.SelectedIndexChanged += new EventHandler(editor_SelectedValueChanged);

            Controls.Add(m_textboxInplaceEditor);
            Controls.Add(m_comboboxInplaceEditor);
            Controls.Add(m_EditableComboboxInplaceEditor);
        }

        /// <summary>
        /// While a cell is being edited, Delete clears a text-box editor and does nothing in a
        /// combo box. Returning true marks the key handled, so it reaches neither the list view nor
        /// any Delete shortcut that would delete the selected items.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ( m_editingItem != null && keyData == Keys.Delete )
            {
                if ( m_editor is TextBox )
                {
                    TextBox textBox = m_editor as System.Windows.Forms.TextBox;
                    if ( textBox != null )
                    {
                        textBox.Clear();
                    }
                }
                return true;
            }

            return base.ProcessCmdKey( ref msg, keyData );
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Handlers for toolbar, menu, document-open and new-document events all close an open
        /// editor and drop its text, so a command never runs while the editor is still laid over
        /// the cell.
        /// </summary>
        public void ToolbarItemClickedEventHandler(object sender, System.EventArgs e)
        {
            EndInplaceEditing(false);
        }

        public void MenuItemClickedEventHandler(object sender, System.EventArgs e)
        {
            EndInplaceEditing(false);
        }

        public void OpenDocumentEventHandler(object sender, System.EventArgs e)
        {
            EndInplaceEditing(false);
        }

        public void NewDocumentEventHandler(object sender, System.EventArgs e)
        {
            EndInplaceEditing(false);
        }

        /// <summary>
        /// Runs only when raised by an AppForm. It unsubscribes itself, then stores the view mode
        /// as View.ToString(), which gives "Details" or "List" for Initialize to compare, along
        /// with both flags. Each column's width and display position are stored under keys built
        /// from its column id, so column id 5 gives "Column5Width" and "Column5Position".
        /// Initialize reads the width keys back, and CreateDisplayedColumnList reads the position
        /// keys back.
        /// </summary>
        public void FormIsClosingHandler(object sender, System.EventArgs e)
        {
            if (sender is AppForm)
            {
                App.Form.FormIsClosing -= new EventHandler(FormIsClosingHandler);

                App app = App.GetInstance();
                app.PersistentSettings.SetStringValue("AppListViewListMode", View.ToString());
                app.PersistentSettings.SetBoolValue("AppListViewShowAll", m_viewAll);
                app.PersistentSettings.SetBoolValue( "AppListViewShowInGroups", m_showInGroups );

                foreach(ColumnHeader column in Columns)
                {
                    ColumnInfo columnInfo = (ColumnInfo)column.Tag;

                    string key = string.Format( "Column{0}Width", columnInfo.Id );
                    app.PersistentSettings.SetIntValue(key, column.Width);

                    key = string.Format( "Column{0}Position", columnInfo.Id );
                    app.PersistentSettings.SetIntValue(key, column.DisplayIndex);
                }
            }
        }

        #endregion

        #region GetInstance

        /// <summary>
        /// Returns whichever instance was constructed last, or null before any construction.
        /// </summary>
        public static AppListView GetInstance()
        {
            return s_this;
        }

        #endregion

        #region Properties

        public bool IgnoreNotifications
        {
            get
            {
                return m_ignoreNotifications;
            }

            set
            {
                m_ignoreNotifications = value;
            }
        }

        public ListViewItemsComparer ItemsComparer
        {
            get
            {
                return m_itemsComparer;
            }
        }

        /// <summary>
        /// Setting the value resizes column 1 and rebuilds the list. Column 1 gets FOLDER_WIDTH
        /// (150) only when View All is on and grouping is off; otherwise it gets width 0, because
        /// the group headers already show the folder.
        /// </summary>
        public bool ViewAll
        {
            get
            {
                return m_viewAll;
            }

            set
            {
                m_viewAll = value;

                if (m_viewAll && !m_showInGroups)
                {
                    Columns[1].Width = FOLDER_WIDTH;
                }
                else // View Folder column is visible only when m_viewAll is on and m_showInGroups is false.
                {
                    Columns[1].Width = COLUMN_HIDE_WIDTH;
                }
                
                // PopulateList runs on every assignment, even when the value is unchanged.
                PopulateList();
            }
        }

        /// <summary>
        /// Switches grouping and rebuilds the list. Column 1's width changes only while View All is
        /// on: it is hidden when grouping is switched on and set to 150 when grouping is switched
        /// off. With View All off, column 1 stays as the ViewAll setter left it, which is hidden.
        /// </summary>
        public bool ShowInGroups
        {
            get
            {
                return m_showInGroups;
            }

            set
            {
                m_showInGroups = value; 

                if (m_showInGroups)
                {
                    ShowGroups = true;
                    if (m_viewAll) 
                    { 
                        Columns[1].Width = COLUMN_HIDE_WIDTH; 
                    } // View Folder column is visible only when m_viewAll is on and m_showInGroups is false.
                }
                else
                {
                    ShowGroups = false;
                    if (m_viewAll)
                    {
                        Columns[1].Width = FOLDER_WIDTH;
                    } // View Folder column is visible only when m_viewAll is on and m_showInGroups is false.
                }

                PopulateList();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the item menu and makes it the active menu at once.
        /// </summary>
        public void SetContextMenu( ContextMenuStrip ctxMenu )
        {
            m_contextMenuStrip = ctxMenu;
            this.ContextMenuStrip = m_contextMenuStrip;
        }

        /// <summary>
        /// Stores the header menu and also makes it active, replacing whatever menu SetContextMenu
        /// installed until the next right mouse-down over an item.
        /// </summary>
        public void SetHeaderContextMenu(ContextMenuStrip ctxMenu)
        {
            m_headerContextMenuStrip = ctxMenu;
            this.ContextMenuStrip = m_headerContextMenuStrip;
        }

        /// <summary>
        /// Sets menu visibility in three tiers. With an empty list only Paste shows. With items but
        /// no selection only Show In Groups and its separator can show, and only when View All is
        /// on and there are at least two groups. With a selection, print commands take their
        /// enabled state from DocumentManager, Cut, Copy, Paste and Create PDF stay hidden, and a
        /// single selected folder also hides Properties. A multi-selection also hides Rename.
        /// </summary>
        public void ContextMenuOpening(object sender, CancelEventArgs e,
                                       ToolStripMenuItem menuItemPrint, ToolStripMenuItem menuItemPrintPreview,
                                       ToolStripMenuItem menuItemCreatePDF,
                                       ToolStripSeparator menuItemSeparator1,
                                       ToolStripMenuItem menuItemCut, ToolStripMenuItem menuItemCopy, ToolStripMenuItem menuItemPaste,
                                       ToolStripSeparator menuItemSeparator2,
                                       ToolStripMenuItem menuItemDelete, ToolStripMenuItem menuItemRename,
                                       ToolStripSeparator menuItemSeparator3,
                                       ToolStripMenuItem menuItemShowInGroups,
                                       ToolStripSeparator menuItemSeparator4,
                                       ToolStripMenuItem menuItemProperties)
        {
            if (Items.Count == 0)
            {
                menuItemPrint.Visible = false;
                menuItemPrintPreview.Visible = false;
                menuItemCreatePDF.Visible = false;
                menuItemSeparator1.Visible = false;

                menuItemCut.Visible = false;
                menuItemCopy.Visible = false;
                menuItemPaste.Visible = true;
                menuItemSeparator2.Visible = false;

                menuItemDelete.Visible = false;
                menuItemRename.Visible = false;
                menuItemSeparator3.Visible = false;

                menuItemShowInGroups.Visible = false;
                menuItemSeparator4.Visible = false;

                menuItemProperties.Visible = false;

                return;
            }


            // Everything is first reset to the full selected-item layout, and the later branches
            // hide entries from it. This way no visibility left over from the previous opening
            // survives.
            menuItemPrint.Visible = true;
            menuItemPrint.Enabled = true;

            menuItemPrintPreview.Visible = true;
            menuItemPrintPreview.Enabled = true;
            
            menuItemCreatePDF.Visible = false;
            menuItemCreatePDF.Enabled = true;
            
            menuItemSeparator1.Visible = true;

            menuItemCut.Visible = false;
            menuItemCut.Enabled = false;

            menuItemCopy.Visible = false;
            menuItemCopy.Enabled = false;

            menuItemPaste.Visible = false;
            menuItemPaste.Enabled = false;

            menuItemSeparator2.Visible = false;

            menuItemDelete.Visible = true;
            menuItemDelete.Enabled = true;

            menuItemRename.Visible = true;
            menuItemRename.Enabled = true;

            menuItemSeparator3.Visible = true;

            menuItemShowInGroups.Visible = true;
            menuItemShowInGroups.Enabled = true;

            menuItemSeparator4.Visible = true;

            menuItemProperties.Visible = true;
            menuItemProperties.Enabled = true;

            int selectedCount = SelectedItems.Count;
            if ( selectedCount == 0 )
            {
                menuItemPrint.Visible = false;
                menuItemPrintPreview.Visible = false;
                menuItemCreatePDF.Visible = false;
                menuItemSeparator1.Visible = false;

                menuItemRename.Visible = false;
                menuItemDelete.Visible = false;
                menuItemSeparator3.Visible = false;
                
                // More than one group means the selection can span folders; with a single group,
                // grouping would show nothing new, so the toggle is hidden.
                if ( m_viewAll && (m_groupList.Count > 1) )
                {
                    menuItemShowInGroups.Checked = ( m_showInGroups ) ? true : false;
                }
                else
                {
                    // Show only when m_viewAll is set and there are at least 2 groups.
                    menuItemShowInGroups.Visible = false;
                    menuItemSeparator4.Visible = false;
                }
                
                menuItemProperties.Visible = false;

                return;
            }

            // Reached only with at least one selected item; the document manager decides which
            // print commands are enabled.
            DocumentManager docManager = DocumentManager.GetInstance();
            menuItemPrint.Enabled = docManager.OnUpdateItemPrint();
            menuItemPrintPreview.Enabled = docManager.OnUpdateItemPrintPreview();
            menuItemCreatePDF.Enabled = docManager.OnUpdateItemCreatePDF();

            menuItemSeparator3.Visible = false;
            menuItemShowInGroups.Visible = false;

            if (selectedCount == 1)
            {
                if (GetItemType(SelectedItems[0]) == PrintSetItemType.Folder)
                {
                    menuItemSeparator4.Visible = false;
                    menuItemProperties.Visible = false;
                }
            }
            else
            {
                menuItemPaste.Visible = false;
                menuItemRename.Visible = false;
            }
        }

        /// <summary>
        /// Renaming works on one item at a time, through the list's label editing.
        /// </summary>
        public bool OnUpdateItemRename()
        {
            if ( SelectedItems.Count == 1 )
            {
                return true;
            }
            return false;
        }

        public bool OnUpdateItemRenameByExpression()
        {
            return AreCadPrintDefinitionsSelected();
        }

        public bool OnConvertToCADPrintDefinitions()
        {
            return AreQueryPrintDefinitionsSelected();
        }

        /// <summary>
        /// BeginEdit raises listView_BeforeLabelEdit, which cancels the edit unless the last
        /// recorded mouse click lay in column 0. A rename started from a menu is therefore judged
        /// by that earlier click.
        /// </summary>
        public void OnItemRename()
        {
            if ( SelectedItems.Count == 1 )
            {
                SelectedItems[0].BeginEdit();
            }
        }

        /// <summary>
        /// Collects the tree nodes behind the selected items and hands them, with the naming
        /// expression, to AppTreeView, which does the renaming. A null expression or an empty
        /// selection does nothing.
        /// </summary>
        public void OnItemRenameByExpression(Bentley.MicroStation.Print.PrintDefNameExpression printDefExpr)
        {
            if (printDefExpr == null)
            {
                return;
            }

            if ( SelectedItems.Count <= 0 )
            {
                return;
            }

            List<TreeNode> selectedNodeList = new List<TreeNode>();
            TreeNode node;
            foreach ( ListViewItem item in SelectedItems )
            {
                node = GetAttachedNode(item);
                selectedNodeList.Add(node);
            }

            // Pass to AppTreeView.
            AppTreeView.GetInstance().RenameNodes(selectedNodeList, printDefExpr);         
        }

        public bool OnUpdateItemDelete()
        {
            if ( SelectedItems.Count <= 0 )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The nodes are deleted through the tree view. The document's whole selection set is then
        /// cleared, not just the deleted entries, and toolbar state is recomputed afterwards.
        /// </summary>
        public void OnItemDelete()
        {
            if ( SelectedItems.Count > 0 )
            {
                List<TreeNode> selectedNodeList = new List<TreeNode>();
                foreach ( ListViewItem item in SelectedItems )
                {
                    selectedNodeList.Add( GetAttachedNode(item) );
                }
                // Pass to AppTreeView for updating its selected nodes.
                AppTreeView.GetInstance().DeleteNodes(selectedNodeList);
                
                // Remove corresponding PrintDefs from selection set, if already present.
                DocumentManager.GetInstance().ClearSelectionSet();

                // Affects toolbar items sensitivity.
                App.Form.UpdateToolbarItems();
            }
        }

        public bool OnUpdateItemCut()
        {
            return true;
        }

        public void OnItemCut()
        {
            MessageHandler.ShowNotImplementedMessage();
        }

        public bool OnUpdateItemCopy()
        {
            return true;
        }
        
        public void OnItemCopy()
        {
            MessageHandler.ShowNotImplementedMessage();
        }

        public bool OnUpdateItemPaste()
        {
            return true;
        }

        public void OnItemPaste()
        {
            MessageHandler.ShowNotImplementedMessage();
        }

        /// <summary>
        /// Only the first selected item is tested, so the command is enabled whenever that item's
        /// node can move up in its folder.
        /// </summary>
        public bool OnUpdateItemMoveUp()
        {
            if (SelectedItems.Count == 0)
            {
                return false;
            }

            ListViewItem lvItem = SelectedItems[0];
            return AppTreeView.GetInstance().CanMoveUp(GetAttachedNode(lvItem));
        }

        /// <summary>
        /// Each selected node moves one place up within its own folder, scanning the list forward.
        /// For selected nodes at 2 and 3 of five, node 2 goes to 1 and then node 3 goes to 2, so
        /// the block shifts up together and keeps its order. A node already at index 0 is skipped
        /// by the range check. Afterwards the list is rebuilt, the selection is reapplied by node
        /// id, and the previous top row is kept where possible.
        /// </summary>
        public void OnItemMoveUp()
        {
            int index = -1;
            int topItemIndex = -1;

            AppTreeView treeView = AppTreeView.GetInstance();
            
            if (SelectedItems.Count == 0)
            {
                return;
            }
            if ( !treeView.CanMoveUp(GetAttachedNode(SelectedItems[0])))
            {
                return;
            }

            // Starting a resource-intensive operation.
            App.BeginWaitCursor();

            // Read before any change, because PopulateList resets scrolling and MakeItemVisible
            // needs the old top row.
            topItemIndex = GetTopItemIndex();
            SaveSelectedItems(m_selectedItemIdList);

            treeView.BeginUpdate();
            index = GetSelectedItem(0, true);
            // GetSelectedItem returns -1 after the last selected index, which ends the loop;
            // starting each search at index + 1 visits every selected item once.
            while ( index != -1 )
            {
                TreeNode node = GetAttachedNode( Items[index] );
                int   dstIndex = node.Index - 1;
                if ( dstIndex >= 0 && dstIndex < node.Parent.Nodes.Count )
                {
                    treeView.MoveNodeWithinFolder( node, dstIndex );
                }
                index = GetSelectedItem( index + 1, true );
            }
            treeView.EndUpdate();
            // List drawing is suspended across the rebuild and the restoring of the selection, so
            // the intermediate empty list is not painted.
            BeginUpdate();

            PopulateList();
            RestoreSelectedItems(m_selectedItemIdList, true);

            EndUpdate();
            
            MakeItemVisible(GetSelectedItem(0, true), topItemIndex);

            m_selectedItemIdList.Clear();
            
            // Stopping a resource-intensive operation.
            App.EndWaitCursor();

            // Affects toolbar item sensitivity.
            App.Form.UpdateToolbarItems();
        }

        public bool OnUpdateItemMoveToTop()
        {
            return OnUpdateItemMoveUp();
        }

        /// <summary>
        /// Moves the selected nodes to the front of their folder in list order, with dstIndex
        /// counting up from 0. For a folder with nodes A, B, C, D, E and B and D selected, B goes
        /// to 0 (giving B, A, C, D, E) and then D goes to 1 (giving B, D, A, C, E), so the moved
        /// nodes keep their relative order.
        /// </summary>
        public void OnItemMoveToTop()
        {
            int index = -1;
            int topItemIndex = -1;

            AppTreeView treeView = AppTreeView.GetInstance();

            if (SelectedItems.Count == 0)
            {
                return;
            }
            if ( !treeView.CanMoveUp(GetAttachedNode(SelectedItems[0])))
            {
                return;
            }

            // Starting a resource-intensive operation.
            App.BeginWaitCursor();

            topItemIndex = GetTopItemIndex();
            SaveSelectedItems(m_selectedItemIdList);

            treeView.BeginUpdate();
            int dstIndex = 0;
            index = GetSelectedItem(0, true);
            while ( index != -1 )
            {
                TreeNode node = GetAttachedNode( Items[index] );
                treeView.MoveNodeWithinFolder( node, dstIndex );
                dstIndex++;
                index = GetSelectedItem( index + 1, true );
            }
            treeView.EndUpdate();
            BeginUpdate();

            PopulateList();
            RestoreSelectedItems(m_selectedItemIdList, true);

            EndUpdate();
            
            MakeItemVisible(GetSelectedItem(0, true), topItemIndex);

            m_selectedItemIdList.Clear();

            // Stopping a resource-intensive operation.
            App.EndWaitCursor();

            // Affects toolbar item sensitivity.
            App.Form.UpdateToolbarItems();
        }

        /// <summary>
        /// Mirrors OnUpdateItemMoveUp, but tests the last selected item, because it is the one that
        /// meets the bottom of the folder first.
        /// </summary>
        public bool OnUpdateItemMoveDown()
        {
            if (SelectedItems.Count == 0)
            {
                return false;
            }

            ListViewItem lvItem = SelectedItems[SelectedItems.Count - 1];
            return AppTreeView.GetInstance().CanMoveDown(GetAttachedNode(lvItem));
        }

        /// <summary>
        /// Scans selected items from the end backwards, so the lower node moves first and does not
        /// land on a node still waiting to move. For selected nodes at 2 and 3 of five, node 3 goes
        /// to 4 and then node 2 goes to 3. The range check skips a node already at the last index
        /// of its parent.
        /// </summary>
        public void OnItemMoveDown()
        {
            int index = -1;
            int topItemIndex = -1;

            AppTreeView treeView = AppTreeView.GetInstance();

            if (SelectedItems.Count == 0)
            {
                return;
            }
            if ( !treeView.CanMoveDown(GetAttachedNode(SelectedItems[SelectedItems.Count - 1])))
            {
                return;
            }
            
            // Starting a resource-intensive operation.
            App.BeginWaitCursor();

            topItemIndex = GetTopItemIndex();
            SaveSelectedItems(m_selectedItemIdList);

            treeView.BeginUpdate();
            // Searching backwards from the last index gives the highest selected item first, and
            // each later search starts just above the previous hit.
            index = GetSelectedItem(Items.Count - 1, false);
            while ( index != -1 )
            {
                TreeNode node  = GetAttachedNode( Items[index] );
                int      dstIndex = node.Index + 1;
                if ( dstIndex >= 0 && dstIndex < node.Parent.Nodes.Count )
                {
                    treeView.MoveNodeWithinFolder( node, dstIndex );
                }
                index = GetSelectedItem( index - 1, false );
            }
            treeView.EndUpdate();
            BeginUpdate();

            PopulateList();
            RestoreSelectedItems(m_selectedItemIdList, true);

            EndUpdate();
            
            // Uses the last selected item, so the rows that moved down are the ones scrolled into
            // view.
            MakeItemVisible(GetSelectedItem(Items.Count - 1, false), topItemIndex);

            m_selectedItemIdList.Clear();

            // Stopping a resource-intensive operation.
            App.EndWaitCursor();

            // Affects toolbar item sensitivity.
            App.Form.UpdateToolbarItems();           
        }

        public bool OnUpdateItemMoveToBottom()
        {
            return OnUpdateItemMoveDown();
        }

        /// <summary>
        /// Moves the selected nodes to the end of a folder, walking them from the last one back and
        /// filling slots from the end of the folder. For nodes A, B, C, D, E with B and D selected,
        /// D goes to 4 (giving A, B, C, E, D) and then B goes to 3 (giving A, C, E, B, D), so their
        /// relative order is kept.
        /// </summary>
        public void OnItemMoveToBottom()
        {
            int index = -1;
            int topItemIndex = -1;

            AppTreeView treeView = AppTreeView.GetInstance();

            if (SelectedItems.Count == 0)
            {
                return;
            }
            if ( !treeView.CanMoveDown(GetAttachedNode(SelectedItems[SelectedItems.Count - 1])))
            {
                return;
            }

            // Starting a resource-intensive operation.
            App.BeginWaitCursor();

            topItemIndex = GetTopItemIndex();
            SaveSelectedItems(m_selectedItemIdList);

            treeView.BeginUpdate();
            index = GetSelectedItem(Items.Count - 1, false);
            TreeNode node = GetAttachedNode( Items[index] );
            // The starting slot is the last index of the folder holding the last selected item,
            // and it is decremented once per moved node.
            int   dstIndex = node.Parent.Nodes.Count - 1;
            while ( index != -1 )
            {
                TreeNode srcNode = GetAttachedNode( Items[index] );
                treeView.MoveNodeWithinFolder( srcNode, dstIndex );
                dstIndex--;
                index = GetSelectedItem( index - 1, false );
            }
            treeView.EndUpdate();
            BeginUpdate();

            PopulateList();
            RestoreSelectedItems(m_selectedItemIdList, true);

            EndUpdate();
            
            MakeItemVisible(GetSelectedItem(Items.Count - 1, false), topItemIndex);

            m_selectedItemIdList.Clear();

            // Stopping a resource-intensive operation.
            App.EndWaitCursor();

            // Affects toolbar item sensitivity.
            App.Form.UpdateToolbarItems();  
        }

        /// <summary>
        /// Groups list items by folder. Each ListViewGroup's Tag is the folder node set by
        /// CreateGroupTable, and groups with the same folder are merged. For groups G1 and G3 of
        /// folder A and G2 of folder B, the result is one list with the items of G1 then G3, and
        /// one list with the items of G2. When selectedItems is true, only selected items are kept,
        /// and folders that end up with no items give no list.
        /// </summary>
        private List< ArrayList > CreateGroupedItemLists(bool selectedItems)
        {
            int groupCount = this.Groups.Count;

            AppTreeView treeView = AppTreeView.GetInstance();
            List< TreeNode > treeNodeHashTable = new List< TreeNode >();
            List< ArrayList > groupedItemLists = new List<ArrayList>(groupCount);

            TreeNode groupNode;

            for ( int groupIndex = 0; groupIndex < groupCount; groupIndex++ )
            {
                ArrayList groupItemList = new ArrayList();
                groupNode = (TreeNode)Groups[groupIndex].Tag;

                // treeNodeHashTable records folders already handled, so a later group of a folder
                // that was merged earlier is not collected twice.
                if ( treeNodeHashTable.Contains(groupNode) )
                {
                    continue;
                }

                if ( !treeNodeHashTable.Contains(groupNode) )
                {
                    foreach ( ListViewItem item in this.Groups[groupIndex].Items )
                    {
                        if ( !selectedItems || item.Selected )
                        {
                            groupItemList.Add(item);
                        }
                    }
                }

                // Only groups after the current one can share its folder, because every earlier
                // group's folder was either handled already or differed.
                for ( int jj = (groupIndex + 1); jj < groupCount; jj++ )
                {
                    if ( groupNode == (TreeNode)Groups[jj].Tag )
                    {
                        foreach ( ListViewItem item in this.Groups[jj].Items )
                        {
                            if ( !selectedItems || item.Selected )
                            {
                                groupItemList.Add(item);
                            }
                        }
                    }
                }

                if ( groupItemList.Count > 0 )
                {
                    groupedItemLists.Add(groupItemList);
                }

                treeNodeHashTable.Add(groupNode);
            }

            treeNodeHashTable.Clear();

            return groupedItemLists;
        }

        public bool OnUpdateItemReverse()
        {
            if (SelectedItems.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reverses the selected items inside each folder by swapping items from the outer ends
        /// inward. For five selected items at list positions p0 to p4, half is 2, so p0 is swapped
        /// with p4 and p1 with p3, and p2 stays in place. A folder with one selected item is
        /// skipped, and the list is rebuilt once after all swaps.
        /// </summary>
        public void OnItemReverse()
        {
            if (SelectedItems.Count == 0)
            {
                return;
            }

            // Built from the list's groups, so selected items from different folders are never
            // swapped with each other.
            List< ArrayList > groupedItemLists = CreateGroupedItemLists(true);

            if ( groupedItemLists.Count > 0 )
            {
                SaveSelectedItems(m_selectedItemIdList);

                // Starting a resource-intensive operation.
                App.BeginWaitCursor();

                AppTreeView.GetInstance().BeginUpdate();

                foreach ( ArrayList arrayList in groupedItemLists )
                {
                    int halfArrayLength = ( arrayList.Count/2 );
                    if ( halfArrayLength > 0 )
                    {
                        int startIndex = 0;
                        int endIndex = ( arrayList.Count - 1 );

                        int startItemIndex = ( (ListViewItem)arrayList[startIndex] ).Index;
                        int endItemIndex = ( (ListViewItem)arrayList[endIndex] ).Index;

                        // The loop also stops if the two ends meet, in which case an item would be
                        // swapped with itself.
                        for ( int ii = 0; ( ( startItemIndex != endItemIndex ) && ( ii < halfArrayLength ) ); ii++ )
                        {
                            // SwapItems swaps the two tree nodes inside the folder of the first
                            // item, using the nodes' current indices.
                            SwapItems(startItemIndex, endItemIndex);
                            startItemIndex = ( (ListViewItem)arrayList[++startIndex] ).Index;
                            endItemIndex = ( (ListViewItem)arrayList[--endIndex] ).Index;
                        }
                    }
                }

                AppTreeView.GetInstance().EndUpdate();

                BeginUpdate();

                PopulateList();
                RestoreSelectedItems(m_selectedItemIdList, true);

                EndUpdate();

                // End of resource-intensive operation.
                App.EndWaitCursor();

                // Affects toolbar item sensitivity.
                App.Form.UpdateToolbarItems();
            }
        }

        public bool OnUpdateItemSelectAll ()
        {
            if ( Items.Count <= 0 )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Selects items one by one through SelectItem and then focuses the list, making it the
        /// form's active view.
        /// </summary>
        public void OnSelectAll ()
        {
            for (int ii = 0; ii < Items.Count; ii++)
            {
                SelectItem(ii, true);
            }
            SetFocus();
        }

        /// <summary>
        /// Any selection of two or more items enables Properties. A single item enables it only if
        /// its node is a print definition, so a lone folder does not.
        /// </summary>
        public bool OnUpdateItemProperties()
        {
            bool bEnable = false;

            if (SelectedItems.Count > 0)
            {
                bEnable = true;
                if (SelectedItems.Count == 1)
                {
                    TreeNode treeNode = GetAttachedNode(SelectedItems[0]);
                    if (AppTreeView.GetInstance().GetNodeType(treeNode) != PrintSetItemType.PrintDefinition)
                    {
                        bEnable = false;
                    }
                }
            }

            return bEnable;
        }

        /// <summary>
        /// True when the print definitions of the selected nodes, as reported by
        /// AppTreeView.GetSelectedTypes, come in more than one type.
        /// </summary>
        public bool OnUpdateItemMixedProperties()
        {
            List< TreeNode > nodes = new List<TreeNode>();
            TreeNode node;
            foreach ( ListViewItem item in SelectedItems )
            {
                node = GetAttachedNode(item);
                nodes.Add(node);
            }

            List<PrintDefinitionType> definitionTypeList = AppTreeView.GetInstance().GetSelectedTypes(nodes);
            if (definitionTypeList != null &&
                definitionTypeList.Count > 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Passes the selected nodes and the requested definition type to AppTreeView, which opens
        /// and applies the property editing.
        /// </summary>
        public void OnItemProperties(BentleyMicroStationPrint.PrintDefinitionType type)
        {
            if (SelectedItems.Count == 0)
            {
                return;
            }

            List< TreeNode > nodes = new List<TreeNode>();
            TreeNode node;
            foreach ( ListViewItem item in SelectedItems )
            {
                node = GetAttachedNode(item);
                nodes.Add(node);
            }

            AppTreeView.GetInstance().EditProperties(nodes, type);
        }

        /// <summary>
        /// An empty style is rejected before any nodes are gathered; otherwise the tree view
        /// applies the style to the selected nodes and its result is returned.
        /// </summary>
        public bool ApplyPrintStyle(IPrintStyle printStyle)
        {
            if (printStyle.IsEmpty)
            {
                // nothing to apply
                return false;
            }

            List< TreeNode > nodes = new List<TreeNode>();
            foreach ( ListViewItem item in SelectedItems )
            {
                nodes.Add(GetAttachedNode(item));
            }

            return AppTreeView.GetInstance().ApplyPrintStyle(nodes, printStyle);
        }

        /// <summary>
        /// The List View entry shows as checked whenever the view is anything but Details, and is
        /// enabled whenever the view is not already List. The Details View methods below mirror
        /// this.
        /// </summary>
        public bool OnSetCheckItemListView()
        {
            if (View != View.Details)
            {
                return true;
            }

            return false;
        }
        
        public bool OnUpdateItemListView()
        {
            if (View != View.List)
            {
                return true;
            }
           
            return false;
        }
        
        public void OnItemListView()
        {
            View = View.List;

            // Affects toolbar items sensitivity.
            App.Form.UpdateToolbarItems();
        }

        public bool OnSetCheckItemDetailsView()
        {
            if (View != View.List)
            {
                return true;
            }
           
            return false;
        }

        public bool OnUpdateItemDetailsView()
        {
            if (View != View.Details)
            {
                return true;
            }
           
            return false;
        }
        
        public void OnItemDetailsView()
        {
            View = View.Details;

            // Affects toolbar items sensitivity.
            App.Form.UpdateToolbarItems();
        }

        public bool OnSetCheckItemViewAllFiles()
        {
            if (!ViewAll)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Toggles through the property so that the folder column and the list contents are updated
        /// as well.
        /// </summary>
        public void OnItemViewAllFiles()
        {
            bool viewAll = ViewAll;
            ViewAll = !viewAll;
        }

        public bool OnSetCheckItemShowInGroups()
        {
            if (!ShowInGroups)
            {
                return false;
            }

            return true;
        }

        public void OnItemShowInGroups()
        {
            bool showInGroups = ShowInGroups;
            ShowInGroups = !showInGroups;
        }

        #endregion

        #region Handler Methods

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
        }

        /// <summary>
        /// A first press on an already selected item saves the selection by node id and starts the
        /// double-click timer. The base press may then reduce the selection to the clicked item,
        /// and OnDoubleClick can put the whole selection back, so an edit then reaches all the
        /// originally selected definitions.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if ( m_mouseDownCount == 0 )
            {
                m_dblclickOcurred = false;
                ListViewItem item = GetItemAt(e.X, e.Y);
                if ( ( item != null ) && ( item.Selected ) )
                {
                    SaveSelectedItems(m_selectedItemIdList);
                    m_mouseDownCount++;
                    m_dblclickDetectTimer.Start();
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// A double click on an editable cell restores the saved multi-selection and opens an
        /// editor; anywhere else it drops the saved ids. The editor is opened only after
        /// base.OnDoubleClick has raised DoubleClick, so it is created last and keeps focus.
        /// </summary>
        protected override void OnDoubleClick(System.EventArgs e)
        {
            m_dblclickOcurred = true;
            Point clientPoint = this.PointToClient(Control.MousePosition);

            bool editorFound = false;
            if ( EditableSubItemFoundAt (clientPoint ) )
            {
                RestoreSelectedItems(m_selectedItemIdList, true);
                editorFound = true;
            }
            else
            {
                m_selectedItemIdList.Clear();
            }

            m_mouseDownCount = 0;

            base.OnDoubleClick(e);

            if ( editorFound )
            {
                EditSubItemAt(clientPoint);
            }
        }

        /// <summary>
        /// This method is the "Enter" handler for the ListView class.
        /// </summary>
        public void listView_Enter(object sender, EventArgs e)
        {
            // Registers this list as the form's active view and recomputes toolbar state for it.
            App.Form.ActiveView = this;
            App.Form.UpdateToolbarItems();
        }

        /// <summary>
        /// This method handles "ListView Click" events.
        /// </summary>
        public void listView_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This method handles MouseDoubleClick events.
        /// </summary>
        public void listView_DoubleClick(object sender, EventArgs e)
        {
            // Acts only on a single selection. On a print definition, a double click on column 0,
            // or on the folder column in View All mode, opens properties; other cells are handled
            // by OnDoubleClick's in-place editing. On a folder, the folder is selected in the
            // tree.
            if (SelectedItems.Count == 1)
            {
                TreeNodeData selectedItemData = GetItemData(SelectedItems[0]);
                if ( selectedItemData.PrintSetItem.ItemType == PrintSetItemType.PrintDefinition )
                {
                    Point clientPoint = this.PointToClient(Control.MousePosition);

                    ListViewItem lvItem;
                    int subItemIndex = GetSubItemIndexAt(clientPoint.X, clientPoint.Y, out lvItem);

                    if ( ( lvItem != null ) && ( subItemIndex != -1 ) )
                    {
                        ColumnHeader column = Columns[subItemIndex];
                        ColumnInfo columnInfo = (ColumnInfo)column.Tag;
                        // A double click on the name column, or on the folder column in
                        // View All mode, opens properties instead of editing the cell.
                        // EditableSubItemFoundAt excludes the same cells.
                        if ( ( subItemIndex == 0 ) ||
                               ( m_viewAll && ( columnInfo.Id == ColumnId.Folder ) ) )
                        {
                            OnItemProperties( PrintDefinitionType.Unknown );
                            return;
                        }
                    }
                }
                else if ( selectedItemData.PrintSetItem.ItemType == PrintSetItemType.Folder )
                {
                    // In case of Folders, select the folder in the tree if it is not already selected.
                    AppTreeView.GetInstance().SelectNode( selectedItemData.Owner );
                }
            }
        }

        /// <summary>
        /// Sorts some columns by number instead of by text. For values 9 and 10 a text comparison
        /// puts "10" first, while this handler returns -1 for 9 against 10. If either item is a
        /// folder, Handled stays false and the comparer uses its default comparison.
        /// </summary>
        public void ItemsComparer_CompareItemsEventHandler(object comparer, ListViewCompareItemsEventArgs e)
        {
            e.Handled = false;

            if (  GetItemType(e.Item1) == PrintSetItemType.Folder ||
                  GetItemType(e.Item2) == PrintSetItemType.Folder )
            {
                // Use the default comparison.
                return;
            }

            // Determine sort order for columns that need to be sorted in numerical order instead
            // of default alphanumeric order.
        	ColumnHeader column = Columns[e.ColumnIndex];
            // The column is found from the column index the comparer passes in, and its ColumnInfo
            // id decides whether numeric ordering applies.
            ColumnInfo columnInfo = (ColumnInfo)column.Tag;
            if ( columnInfo.Id == ColumnId.OriginX ||
                 columnInfo.Id == ColumnId.OriginY ||
                 columnInfo.Id == ColumnId.Rotation ||
                 columnInfo.Id == ColumnId.Scale ||
                 columnInfo.Id == ColumnId.SizeX ||
                 columnInfo.Id == ColumnId.SizeY )
            {
                TreeNode node1 = GetAttachedNode(e.Item1);
                TreeNode node2 = GetAttachedNode(e.Item2);

                string value1 = GetColumnValueById(node1, columnInfo.Id);
                string value2 = GetColumnValueById(node2, columnInfo.Id);

                Double doubleValue1 = 0.0, doubleValue2 = 0.0;
                // Scale strings are converted by CadProvider.IsScale, and its first out value is
                // used as the number to compare. The other columns are parsed with the invariant
                // culture, so their provider strings must use '.' as the decimal separator.
                if ( columnInfo.Id == ColumnId.Scale )
                {
                    Double valueInDouble;
                    CadProvider.CadProvider.IsScale(value1, out doubleValue1, out valueInDouble);
                    CadProvider.CadProvider.IsScale(value2, out doubleValue2, out valueInDouble);
                }
                else 
                {
                    doubleValue1 = Double.Parse(value1, System.Globalization.NumberFormatInfo.InvariantInfo);
                    doubleValue2 = Double.Parse(value2, System.Globalization.NumberFormatInfo.InvariantInfo);
                }

                // Only the sign of Result carries meaning, and Handled = true tells the comparer
                // to use it instead of its default.
                if (doubleValue1 > doubleValue2)
                {
                    e.Result = 1;
                }
                else if (doubleValue1 < doubleValue2)
                {
                    e.Result = -1;
                }
                else
                {
                    e.Result = 0;
                }

                e.Handled = true;
            }	
        }

        /// <summary>
        /// Clicking the current sort column flips between ascending and descending; clicking
        /// another column makes it the sort column in ascending order. Indices outside the
        /// displayed columns are ignored.
        /// </summary>
        private void SetSortingOrder(int columnIndex)
        {
            if ( ( columnIndex < 0 ) || ( columnIndex >= m_displayedColumnList.Count ) )
            {
                return;
            }

            if ( columnIndex == m_itemsComparer.SortColumn )
            {
                if ( m_itemsComparer.SortingOrder == SortOrder.Ascending )
                {
                    m_itemsComparer.SortingOrder = SortOrder.Descending;
                }
                else
                {
                    m_itemsComparer.SortingOrder = SortOrder.Ascending;
                }
            }
            else
            {
                m_itemsComparer.SortColumn = columnIndex;
                m_itemsComparer.SortingOrder = SortOrder.Ascending;
            }
        }

        /// <summary>
        /// In View All mode the items come from several folders, so each folder's items are sorted
        /// separately and written back into that folder. Within the folder's children, each
        /// print-definition slot, walked in order, receives the next sorted item, while subfolders
        /// keep their slots. For children F, P3, P1, P2 sorted to P1, P2, P3, slot 1 swaps with P1
        /// (giving F, P1, P3, P2), slot 2 swaps with P2 (giving F, P1, P2, P3), and slot 3 already
        /// holds P3.
        /// </summary>
        private bool DoViewAllColumnSort(object sender, ColumnClickEventArgs e)
        {
            if ( Items.Count <= 1 )
            {
                return true;
            }

            AppTreeView treeView = AppTreeView.GetInstance();
            List< ArrayList > groupedItemLists = CreateGroupedItemLists(false);

            if ( groupedItemLists.Count > 0 )
            {
                SetSortingOrder(e.Column);
                AppTreeView.GetInstance().BeginUpdate();

                foreach ( ArrayList arrayList in groupedItemLists )
                {
                    SortList(arrayList, m_itemsComparer);
                    int arrayListIndex = 0;
                    // Owner.Parent of the first item is the folder all items of this list share,
                    // because CreateGroupedItemLists grouped them by that folder.
                    TreeNode parentFolder = GetItemData((ListViewItem)(arrayList[0])).Owner.Parent;
                    int nodeCount = parentFolder.GetNodeCount(false);
                    for (int ii=0; ii < nodeCount; ii++)
                    {
                        TreeNode node = parentFolder.Nodes[ii];
                        PrintSetItemType itemType = treeView.GetNodeType(node);
                        if ( itemType == PrintSetItemType.PrintDefinition )
			            {
				            ListViewItem lvItem = (ListViewItem)arrayList[arrayListIndex];
                            TreeNodeData nodeData = GetItemData(lvItem);
				            TreeNode itemNode = nodeData.Owner;
				            // itemNode.Index is read at each step, because earlier swaps may have
				            // moved the node.
				            treeView.SwapNodes( parentFolder, itemNode.Index, ii );
				            arrayListIndex++;
			            }
                    }
				    arrayList.Clear();
                }

                AppTreeView.GetInstance().EndUpdate();
                BeginUpdate();

                PopulateList();

                EndUpdate();
                groupedItemLists.Clear();
            }

	        return true;
        }

        /// <summary>
        /// Without View All, all items belong to one folder. After sorting, position 0, 1, 2 and so
        /// on of that folder is given to the next sorted node by swapping it into place. Folders
        /// are included, and comparisons involving a folder use the comparer's default ordering.
        /// </summary>
        private bool DoColumnSort(object sender, ColumnClickEventArgs e)
        {
            if ( Items.Count <= 1 )
            {
                return true;
            }

            ArrayList arrayList = new ArrayList();
            int       index = 0;

            AppTreeView treeView = AppTreeView.GetInstance();

            foreach ( ListViewItem item in Items )
            {
                arrayList.Add(item);
            }

            SetSortingOrder(e.Column);
            SortList(arrayList, m_itemsComparer);

            treeView.BeginUpdate();
            // Every swap puts the sorted node at index and pushes the node that was there to the
            // sorted node's old slot, which a later step will fill. After n steps the folder holds
            // exactly the sorted order.
            foreach ( ListViewItem item in arrayList )
            {
                TreeNodeData nodeData = GetItemData(item);
                TreeNode node = nodeData.Owner;
                AppTreeView.GetInstance().SwapNodes(node.Parent, node.Index, index);
                index++;
            }
            treeView.EndUpdate();
            BeginUpdate();

            PopulateList();

            EndUpdate();

            return true;
        }

        /// <summary>
        /// This method handles "ListView ColumnClick" events.
        /// </summary>
        public void listview_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Sorting zero or one item changes nothing, so the tree is left untouched.
            if ( Items.Count <= 1 )
            {
                return;
            }

            if ( !m_viewAll )
            {
                DoColumnSort(sender, e);
                return;
            }

            DoViewAllColumnSort(sender, e);
        }

        /// <summary>
        /// This method handles MouseMove events for the Dragging operation.
        /// </summary>
        public void listView_MouseMove(object sender, MouseEventArgs e)
        {
            // Records the vertical direction of the last pointer move and then stores the new
            // position for the next comparison.
            m_mouseMovingUp = (e.Y < m_previousMouseMovePoint.Y) ? true : false;

            m_previousMouseMovePoint.X = e.X;
            m_previousMouseMovePoint.Y = e.Y;
        }

        /// <summary>
        /// A right press on empty space removes the context menu, so no menu opens there; a right
        /// press on an item installs the item menu.
        /// </summary>
        public void listView_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (GetItemAt(e.X, e.Y) == null)
                {
                    this.ContextMenuStrip = null;
                    return;
                }
                this.ContextMenuStrip = m_contextMenuStrip;
            }
        }

        /// <summary>
        /// Leaving the list restores the header menu, which then stays active until a right press
        /// lands on an item.
        /// </summary>
        public void listView_MouseLeave(object sender, EventArgs e)
        {
            this.ContextMenuStrip = m_headerContextMenuStrip;
        }

        /// <summary>
        /// Recorded so that listView_BeforeLabelEdit can tell which column the click that started a
        /// rename fell in.
        /// </summary>
        public void listView_MouseClick(object sender, MouseEventArgs e)
        {
            m_mouseClickPoint.X = e.X;
            m_mouseClickPoint.Y = e.Y;
        }

        /// <summary>
        /// This method handles column width changing.
        /// </summary>
        public void listView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Not permitted to change the View Folder column width when m_viewAll mode is off.
            if ( ( e.ColumnIndex == 1 ) && ( !m_viewAll ) )
            {
                // Do nothing. Return the column width back to zero.
                e.NewWidth = COLUMN_HIDE_WIDTH;
                // Cancelling and forcing the width back to 0 keeps column 1 hidden while View All
                // is off, even if the user drags its divider.
                e.Cancel   = true;
            }
        }

        /// <summary>
        /// This method handles column reordering.
        /// </summary>
        public void listView_ColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            // Not permitted to shift these two columns.
            if ( ( e.OldDisplayIndex == 0 ) || ( e.OldDisplayIndex == 1 ) ||
                 ( e.NewDisplayIndex == 0 ) || ( e.NewDisplayIndex == 1 ) )
            {
                // Do nothing.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Selection changes alter which commands are enabled and the selected count shown in the
        /// status bar.
        /// </summary>
        public void listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            App.Form.UpdateToolbarItems();
            UpdateItemInfoInStatusBar();
        }

        /// <summary>
        /// Label editing is allowed only when the last recorded click fell in column 0. A click on
        /// any other column, or outside any item, gives an index other than 0 and cancels the edit.
        /// </summary>
        public void listView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            ListViewItem lvItem;
            int          subItemIndex = GetSubItemIndexAt(m_mouseClickPoint.X, m_mouseClickPoint.Y, out lvItem );
            e.CancelEdit = !( subItemIndex == 0 );
        }

        /// <summary>
        /// A null label means the edit was abandoned, and an unchanged label needs no work. A valid
        /// new name is applied to the tree node, and the list keeps the text it already shows. An
        /// invalid name is refused, the item is remembered for listView_QueryContinueDrag, and
        /// editing restarts at once so the user can correct it.
        /// </summary>
        public void listView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if ( e.Label == null )
            {
                return;
            }

            ListViewItem lvItem = Items[e.Item];

            if ( string.Compare(e.Label, lvItem.Text) == 0  )
            {
                return;
            }

            AppTreeView treeView = AppTreeView.GetInstance();
            TreeNode treeNode = GetAttachedNode(lvItem);

            if ( treeView.LabelIsValid(treeNode, e.Label) )
            {
                treeView.SetNodeName(treeNode, e.Label, true);
            }
            else
            {
                // Cancel the update of the corresponding ListView item name. ListView takes care of it.
                e.CancelEdit = true;

                // Remember the item being edited.
                m_labelEditErrorItem = lvItem;

                // Allow further editing.
                lvItem.BeginEdit();
            }
        }

        #endregion

        #region Inplace Editing

        /// <summary>
        /// Forgets the saved multi-selection and the pending mouse-down, so the next click on a
        /// selected item starts a new edit gesture.
        /// </summary>
        public void ResetInplaceEditingVars()
        {
            m_selectedItemIdList.Clear();
            m_mouseDownCount = 0;
        }

        /// <summary>
        /// Maps display position to column index. For three columns where column 2 was dragged to
        /// the front, the DisplayIndex values are 1, 2 and 0, which gives the array 2, 0, 1. Each
        /// column writes into the slot named by its DisplayIndex, so the array has no gaps.
        /// </summary>
        public int[] GetColumnOrder()
        {
            int[] displayOrder = new int[Columns.Count];

            foreach ( ColumnHeader column in Columns )
            {
                displayOrder[column.DisplayIndex] = column.Index;
            }

            return displayOrder;
        }

        /// <summary>
        /// Walks the columns in display order from the item's left edge, adding widths until
        /// clientX falls inside one. With widths 100, 150 and 80 and the item starting at x = 0, a
        /// click at x = 260 passes 100 and 250 and stops below 330, giving the third displayed
        /// column's index. Hidden columns of width 0 can never match. The result is -1 when no item
        /// is under the point or the point lies past the last column.
        /// </summary>
        public int GetSubItemIndexAt(int clientX, int clientY, out ListViewItem item)
        {
            item = GetItemAt(clientX, clientY);

            if ( item != null )
            {
                int[] displayOrder = GetColumnOrder();
                if ( displayOrder != null )
                {
                    Rectangle itemRect = item.GetBounds( ItemBoundsPortion.Entire );

                    int xStart = itemRect.Left;
                    // itemRect.Left is negative when the list is scrolled horizontally, so the
                    // running sum stays in client coordinates.
                    for ( int index = 0; index < displayOrder.Length; index++ )
                    {
                        ColumnHeader column = Columns[displayOrder[index]];
                        if ( clientX < ( xStart + column.Width ) )
                        {
                            return column.Index;
                        }

                        xStart += column.Width;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Uses the same display-order walk as GetSubItemIndexAt, but stops at a known column index
        /// and returns that cell's rectangle in client coordinates. An index at or beyond the
        /// column count, or a null item, gives Rectangle.Empty.
        /// </summary>
        public Rectangle GetSubItemBounds(ListViewItem item, int subItemIndex)
        {
            Rectangle subItemRect = Rectangle.Empty;

            int[] displayOrder = GetColumnOrder();
            if ( displayOrder != null )
            {
                //  This subItemIndex is the actual subitem index as was returned by GetSubItemIndexAt( ... ).
                if ( subItemIndex >= displayOrder.Length)
                {
                    return subItemRect;
                }

                if ( item == null )
                {
                    return subItemRect;
                }

                Rectangle itemRect = item.GetBounds( ItemBoundsPortion.Entire );

                int xStart = itemRect.Left;
                int index = 0;
                for ( ; index < displayOrder.Length; index++ )
                {
                    ColumnHeader column = Columns[displayOrder[index]];
                    if ( column.Index == subItemIndex )
                    {
                        break;
                    }

                    xStart += column.Width;
                }

                subItemRect = new Rectangle(xStart, itemRect.Top, Columns[displayOrder[index]].Width, itemRect.Height);
            }

            return subItemRect;
        }

        /// <summary>
        /// A cell can be edited when it belongs to a print definition and is neither column 0 nor
        /// the column whose id is 2.
        /// </summary>
        private bool EditableSubItemFoundAt(System.Drawing.Point clientPoint)
        {
            ListViewItem lvItem;
            int subItemIndex = GetSubItemIndexAt(clientPoint.X, clientPoint.Y, out lvItem);
        
            if ( ( lvItem != null ) && ( subItemIndex != -1 ) &&
                 ( GetItemType(lvItem) == PrintSetItemType.PrintDefinition ) )
            {
                ColumnHeader column = Columns[subItemIndex];
                ColumnInfo columnInfo = (ColumnInfo)column.Tag;
                if ( ( subItemIndex != 0 ) && ( columnInfo.Id != 2 ) )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The provider's value range for the cell decides the editor. An empty range means the
        /// cell gets no editor. One value uses the preferred editor, with the text box as fallback.
        /// Two or more values use the editable combo box if it is preferred and the drop-down list
        /// otherwise, so with values "A3" and "A4" and no preference the drop-down list opens.
        /// </summary>
        private void EditSubItemAt(Point clientPoint)
        {
            ListViewItem lvItem;
            int subItemIndex = GetSubItemIndexAt(clientPoint.X, clientPoint.Y, out lvItem);

            if ( ( lvItem != null ) && ( subItemIndex != -1 ) )
            {
                IPrintSetItem printSetItem = GetItemData(lvItem).PrintSetItem;
                if ( printSetItem.ItemType == PrintSetItemType.PrintDefinition )
                {
                    ColumnHeader column = Columns[subItemIndex];
                    ColumnInfo columnInfo = (ColumnInfo)column.Tag;

                    ProviderManager providerManager = ProviderManager.GetInstance();

                    List< string > fieldRange = new List<string>();
                    Control editor = null;

                    IUiDataProvider uiDataProvider = providerManager.GetProvider((IPrintDefinition)printSetItem);
                    PreferredInplaceEditor preferredEditor;
                    fieldRange = uiDataProvider.GetColumnValueRange((IPrintDefinition)printSetItem, columnInfo.Id, out preferredEditor);

                    switch ( fieldRange.Count )
                    {
                        case 1:
                            if ( PreferredInplaceEditor.ComboBox == preferredEditor )
                            {
                                editor = m_inplaceEditors[1]; // ComboBox Editor
                            }
                            else if ( PreferredInplaceEditor.EditableComboBox == preferredEditor )
                            {
                                editor = m_inplaceEditors[2]; // Editable Combox Editor
                            }
                            else 
                            {
                                editor = m_inplaceEditors[0]; // TextBox Editor
                            }
                            break;
                        case 0:
                            break;
                        default:
                            if ( PreferredInplaceEditor.EditableComboBox == preferredEditor )
                            {
                                editor = m_inplaceEditors[2]; // Editable Combox Editor
                            }
                            else
                            {
                                editor = m_inplaceEditors[1]; // ComboBox Editor
                            }
                            break;
                    }

                    if ( editor != null )
                    {
                        if ( editor is ComboBox )
                        {
                            // Combo boxes are shared between edits, so their items are cleared and
                            // refilled with this cell's range before the editor is shown.
                            ComboBox comboboxes = editor as ComboBox;
                            // Seed the combobox.
                            comboboxes.Items.Clear();
                            foreach( string fieldItem in fieldRange )
                            {
                                comboboxes.Items.Add( fieldItem );
                            }
                        }

                        StartInplaceEditing(editor, lvItem, subItemIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Lays the editor over a cell and starts a session. The cell is clipped to the list's
        /// width: X = -30 with width 100 becomes X = 0 with width 70, and X = 300 with width 200 in
        /// a 400-wide list becomes width 100. The rectangle is moved by Left and Top into the
        /// parent's space, then by the difference between the screen origins of the list's parent
        /// and the editor's parent, which gives coordinates in the editor's parent. An empty
        /// rectangle opens nothing.
        /// </summary>
        public void StartInplaceEditing(Control editor, ListViewItem item, int subItemIndex)
        {
            Rectangle subItemRect = GetSubItemBounds(item, subItemIndex);
            
            if ( !subItemRect.IsEmpty )
            {
                if ( subItemRect.X < 0 )
                {
                    subItemRect.Width += subItemRect.X;
                    subItemRect.X = 0;
                }

                if ( ( subItemRect.X + subItemRect.Width ) > Width )
                {
                    subItemRect.Width = Width - subItemRect.Left;
                }

                // Make the coordinates relative to the top-left corner of the client rect.
                subItemRect.Offset( Left, Top );
                
                Point origin = new Point(0, 0);
                Point parentOrigin = Parent.PointToScreen(origin);
                Point editorParentOrigin = editor.Parent.PointToScreen(origin);
                subItemRect.Offset(parentOrigin.X - editorParentOrigin.X, parentOrigin.Y - editorParentOrigin.Y);

                editor.Bounds = subItemRect;
                // m_editor is still unset at this point, so a SelectedIndexChanged raised while
                // the combo box takes its text reaches EndInplaceEditing while no session is open
                // and ends nothing.
                editor.Text = item.SubItems[subItemIndex].Text;
                editor.Visible = true;
                editor.BringToFront();
                editor.Focus();

                m_editor = editor;

                // Subscribe to editor closing events.
                m_editor.Leave    += new EventHandler(editor_Leave);
                // Leave, Enter, Escape and a new combo selection are the ways a session ends;
                // EndInplaceEditing removes these handlers again.
                m_editor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(editor_KeyPress);
                m_editor.KeyUp    += new System.Windows.Forms.KeyEventHandler(editor_KeyUp);

                // Keep track of the item and the subitem being edited.
                m_editingItem = item;
                m_editingSubItemIndex = subItemIndex;
            }
        }

        /// <summary>
        /// Closes the open session and does nothing if none is open. When changes are accepted, the
        /// editor's text is written through each definition's provider to every print definition
        /// under the selected items, including those inside selected folders, and those rows are
        /// redrawn. The handlers are removed before the editor is hidden and focus returns to the
        /// list, so the focus change cannot call editor_Leave and end the session a second time.
        /// </summary>
        public void EndInplaceEditing(bool acceptChanges)
        {
            if ( m_editor == null )
            {
                return;
            }

            if ( acceptChanges )
            {
                ColumnHeader column = Columns[m_editingSubItemIndex];
                ColumnInfo columnInfo = (ColumnInfo)column.Tag;

                ProviderManager providerManager = ProviderManager.GetInstance();

                IUiDataProvider uiDataProvider;
                ICollection< IPrintDefinition > printDefinitions = null;
                printDefinitions = GetPrintDefinitions(true);

                // The column id comes from the column being edited, but the value goes to every
                // selected definition, which is why OnDoubleClick restores a multi-selection
                // before an edit.
                foreach ( IPrintDefinition printDef in printDefinitions )
                {
                    uiDataProvider = providerManager.GetProvider(printDef);
                    uiDataProvider.SetColumnValue(printDef, columnInfo.Id, m_editor.Text);
                }

                RedrawSelection();
            }

            // Stop subscribing to editor closing events.
            m_editor.Leave    -= new EventHandler(editor_Leave);
            // Removal with new delegate instances works because delegates that name the same
            // method on the same object compare equal.
            m_editor.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(editor_KeyPress);
            m_editor.KeyUp    -= new System.Windows.Forms.KeyEventHandler(editor_KeyUp);

            m_editor.Visible = false;
            m_editor = null;
            m_editingItem = null;
            m_editingSubItemIndex = -1;

            // Set focus to the ListView.
            this.Focus();
        }

        /// <summary>
        /// Moving focus away, for example by clicking elsewhere in the list, saves the edit.
        /// </summary>
        private void editor_Leave(object sender, System.EventArgs e)
        {
            // Terminates inplace editing.
            // This event is raised when the editor loses focus.
            EndInplaceEditing(true);
        }

         /// <summary>
         /// Escape discards and Enter saves. After either, m_editor is null, so any later key or
         /// focus event for the same editor is ignored.
         /// </summary>
         private void editor_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch ( e.KeyChar )
            {
	            case (Char)Keys.Escape:
                    // Terminates inplace editing without accepting changes.
                    EndInplaceEditing(false);
                    break;
                case (Char)Keys.Enter:
                    // Terminates inplace editing accepting changes.
                    EndInplaceEditing(true);
                    break;
                default:
                    break;
            }
        }

        private void editor_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The KeyUp event is essential when dealing with certain keys such as Backspace, Delete etc.
            // that are not captured by an editor's (specifically the TextBox) KeyPress handler and that might
            // cause unexpected behaviour.
            if ( e.KeyCode == Keys.Escape )
            {
                // Terminates inplace editing without accepting changes.
                EndInplaceEditing(false);
            }
        }

        /// <summary>
        /// Picking an entry in either combo box saves it and closes the editor at once, without
        /// waiting for Enter or a focus change.
        /// </summary>
        public void editor_SelectedValueChanged(object sender, System.EventArgs e)
        {
            EndInplaceEditing(true);
        }

        /// <summary>
        /// Fires 500 ms after a first press on a selected item. Whether or not a double click came,
        /// the timer stops and the saved selection and press count are cleared, ending the gesture.
        /// </summary>
        private void DblClickDetectTimer_Tick(object sender, EventArgs e)
        {
            m_dblclickDetectTimer.Stop();

            if ( m_dblclickOcurred )
            {   // Complete the corresponding editing session in progress, if any.
                m_dblclickOcurred = false;
            }

            ResetInplaceEditingVars();
        }

        #endregion

        #region Inplace Editing: ItemDrag events

        /// <summary>
        /// This method handles the start of the ItemDrag operation.
        /// </summary>
        public void listView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Starts dragging the selected items with Move as the only effect. The data passed is
            // the SelectedListViewItemCollection, whose format name GetDragDropType matches to
            // recognise a drag from this list.
            if ( SelectedItems.Count > 0 )
            {
                m_insertionMark = new AppListViewInsertionMark(DragDropType.ListViewItemsDrop, SelectedItems);
                DragDropInitialize();

                DoDragDrop(SelectedItems, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// This method handles the DragEnter events.
        /// </summary>
        public void listView_DragEnter(object sender, DragEventArgs e)
        {
            // Drops from outside become copies with an insertion mark that has no item list. A
            // drag of list items becomes a move and starts the scroll timer. Tree nodes get a mark
            // so DragOver can keep refusing them, and any other data is refused.
            e.Effect = e.AllowedEffect;

            DragDropType dragDropType = GetDragDropType(e);
            switch ( dragDropType )
            {
                case DragDropType.FileDrop:
                case DragDropType.PrintDefinitionDrop:
                case DragDropType.ProjectLinksDrop:
                case DragDropType.PrintSetDrop:
                case DragDropType.MicroStationModelsDialogDrop:
                    m_insertionMark = new AppListViewInsertionMark(dragDropType, null);
                    e.Effect = DragDropEffects.Copy;
                    return;
                default:
                    break;
            }

            if ( dragDropType == DragDropType.ListViewItemsDrop )
            {
                m_insertionMark = new AppListViewInsertionMark(dragDropType, SelectedItems);
                e.Effect = DragDropEffects.Move;

                DragDropInitialize();

                return;
            }
            else if ( dragDropType == DragDropType.TreeNodeDrop )
            {
                m_insertionMark = new AppListViewInsertionMark(dragDropType, null);
                e.Effect = DragDropEffects.None;
                return;
            }
           
            // Unknown item dropped onto the ListView.
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// This method handles the DragLeave events.
        /// </summary>
        public void listView_DragLeave(Object sender, EventArgs e)
        {
            // Hides the mark and stops the scroll timer; the drop-data field on the form is
            // cleared as well.
            if ( m_insertionMark != null )
            {
                m_insertionMark.Item = null;
            }

            DragDropUninitialize();
        }

        /// <summary>
        /// This method handles the DragOver events.
        /// </summary>
        public void listView_DragOver(Object sender, DragEventArgs e)
        {
            // Works only after DragEnter has created a mark. Over an item, a drag of list items
            // shows the mark with the location hint for the pointer, and other known drops show a
            // copy cursor. Tree nodes, and a pointer over no item in a non-empty list, are
            // refused. With an empty list, e.Effect is left as it is, and the mark is hidden
            // whenever no item is found.
            if ( m_insertionMark == null )
            {
                return;
            }

            Point dropPoint = PointToClient( new Point( e.X, e.Y ) );
            ListViewItem dropItem = m_insertionMark.NearestDropItem(dropPoint);

            DragDropType dragDropType = GetDragDropType(e);

            if ( dragDropType == DragDropType.Unknown )   // Unknown item dropped onto the ListView.
            {
                e.Effect = DragDropEffects.None;
                m_insertionMark.Item = null;
                return;
            }
            else if ( dropItem != null )
            {
                if ( dragDropType == DragDropType.ListViewItemsDrop )
                { 
                    e.Effect = DragDropEffects.Move;
                    // When the pointer stays over the same item, the mark is reassigned only if
                    // the hint changed, such as moving from the upper to the lower half of a
                    // folder row.
                    if ( dropItem.Equals(m_previousDropItem) )
                    {
                        LocationHints locationHints = GetLocationHints(dropItem, dropPoint);
                        if ( m_insertionMark.Position != locationHints )
                        {
                            m_insertionMark.Position = locationHints;
                            m_insertionMark.Item = dropItem;
                        }
                    }
                    else
                    {
                        m_insertionMark.Position = GetLocationHints(dropItem, dropPoint);
                        m_insertionMark.Item = dropItem;
                    }

                    m_previousDropItem = dropItem; 
                    return;
                }
                else  // for FileDrop, PrintDefinitionDrop, ProjectLinksDrop and PrintSetDrop
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            else if ( dragDropType == DragDropType.TreeNodeDrop )
            {
                e.Effect = DragDropEffects.None;
            }
            else if ( Items.Count > 0 )
            {   // Not on any list view item. Then prevent drag and drop.
                e.Effect = DragDropEffects.None;
            }

            // Do not show the insert mark, because the mouse pointer is not on any list view item.
            m_insertionMark.Item = null;
        }

        /// <summary>
        /// This method handles the QueryContinueDrag events.
        /// </summary>
        public void listView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Reacts only when a rename was refused during this drag: the refused item is selected
            // again, the drag is cancelled and the mark and timer are cleaned up, so editing can
            // continue.
            AppListView listView = sender as AppListView;
            if ( ( listView != null ) && ( m_labelEditErrorItem != null ) )
            {
                // Don't allow dragging any more. No further data dropped when the name
                // that is set by user is not accepted by the underlying provider.
                // This selects the item in the list view so allow us to provide
                // the user more editing opportunities.
                SelectItem( m_labelEditErrorItem.Index, true );
                m_labelEditErrorItem = null;

                e.Action = DragAction.Cancel;

                if ( m_insertionMark != null )
                {
                    m_insertionMark.Item = null;
                }
                DragDropUninitialize();
            }
        }

        /// <summary>
        /// This method handles the DragDrop events.
        /// </summary>
        public void listView_DragDrop(Object sender, DragEventArgs e)
        {
            // What is being dropped?
            DragDropType dragDropType = GetDragDropType(e);

            // Handles each recognised drop type. Files and linked objects are queued for the tree
            // view, dropped definitions and print sets go to Utilities, and model-dialog objects
            // go to the tree view. Items dragged within the list move their nodes beside the node
            // under the mark. DragDropUninitialize runs at the end on every path.
            if ( dragDropType == DragDropType.FileDrop )
            {
                DoFileDrop( ( string[] )e.Data.GetData( DataFormats.FileDrop ) );
            }
            else if ( dragDropType == DragDropType.ProjectLinksDrop )
            {
                List< DropObject > dropObjects = e.Data.GetData("Bentley.MicroStation.Print.ProjectLinksDropObjectList") as List< DropObject >;
                DoProjectLinksDrop(dropObjects);
            }
            else if ( dragDropType == DragDropType.PrintDefinitionDrop )
            {
                List< IPrintDefinition > printDefinitions = e.Data.GetData("Bentley.MicroStation.Print.IPrintDefinitionList") as List< IPrintDefinition >;
                Utilities.DoPrintDefDrop ( printDefinitions );
            }
            else if ( dragDropType == DragDropType.PrintSetDrop )
            {
                string[] fileNames = ( string[] )e.Data.GetData( DataFormats.FileDrop );
                // GetDragDropType returns PrintSetDrop only when exactly one file is dropped, so
                // the first name is the print set.
                Utilities.DoPrintSetDrop(fileNames[0]);
            }
            else if ( dragDropType == DragDropType.MicroStationModelsDialogDrop )
            {
                // The dialog's objects are read from the drag data when present, and otherwise
                // from the copy held in App.Form.MstnDropData, which is cleared once used.
                if ( e.Data.GetDataPresent("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList") )
                {
                    List< DropObject > dropObjects = e.Data.GetData("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList") as List< DropObject >;
                    DoMicroStationModelsDialogDrop(dropObjects);
                }
                else
                {
                    List< DropObject > dropObjects = App.Form.MstnDropData.GetData("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList") as List< DropObject >;
                    DoMicroStationModelsDialogDrop(dropObjects);
                    App.Form.MstnDropData = null;
                }
            }
            else if ( dragDropType == DragDropType.ListViewItemsDrop )
            {
                // Moves only when the mark points at an item. Selection is saved by node id and
                // the top row is noted, because the rebuild after the move replaces every item.
                if ( m_insertionMark != null && SelectedItems.Count != 0 )
                {
                    ListViewItem dropItem = m_insertionMark.Item;
                    if ( dropItem != null )
                    {
                        SaveSelectedItems(m_selectedItemIdList);
                        int topItemIndex = GetTopItemIndex();

                        // What is the node that "dropItem" item is attached to?
                        TreeNode dropNode = GetAttachedNode(dropItem);

                        // Gather the nodes that the selected list view items are attached to.
                        List<TreeNode> selectedNodes = new List<TreeNode>();
                        foreach ( ListViewItem item in SelectedItems )
                        {
                            TreeNode node = GetAttachedNode(item);
                            selectedNodes.Add(node);
                        }

                        // Start of resource-intensive operation.
                        AppTreeView treeView = AppTreeView.GetInstance();
                        treeView.BeginUpdate();

                        // The tree view moves all selected nodes relative to the drop node, using
                        // the before, into or after hint last set by DragOver.
                        treeView.MoveNodes( dropNode, selectedNodes, m_insertionMark.Position );

                        treeView.EndUpdate();

                        selectedNodes.Clear();
                       
                        m_insertionMark.Item = null;

                        BeginUpdate();

                        PopulateList();
                        RestoreSelectedItems(m_selectedItemIdList, true);

                        EndUpdate();

                        MakeItemVisible(GetSelectedItem(0, true), topItemIndex);

                        m_selectedItemIdList.Clear();

                        // End of resource-intensive operation.

                        // Affects toolbar item sensitivity.
                        App.Form.UpdateToolbarItems();
                    }
                }
            }

            DragDropUninitialize();
        }

        /// <summary>
        /// Starts the edge-scroll timer and treats the first selected item as the item last under
        /// the pointer.
        /// </summary>
        private void DragDropInitialize()
        {
            if ( SelectedItems.Count > 0 )
            {
                m_previousDropItem = SelectedItems[0];
            }
            m_scrollTimer.Enabled = true;
        }

        /// <summary>
        /// Stops scrolling and forgets both the last drop item and any drop data held on the form.
        /// </summary>
        private void DragDropUninitialize()
        {
            m_previousDropItem = null;
            m_scrollTimer.Enabled = false;
            App.Form.MstnDropData = null;
        }

        /// <summary>
        /// Classifies a drag. For files, a single print set or job file is PrintSetDrop; otherwise
        /// any entry that is not a directory gives FileDrop, so "a.dgn" with a folder gives
        /// FileDrop and a lone folder falls through to Unknown. Other data is matched by named
        /// formats, then by HTML or Unicode text that carries the application's formats, and last
        /// by the format names of dragged tree nodes or list items.
        /// </summary>
        public DragDropType GetDragDropType(DragEventArgs e)
        {
            if ( e.Data.GetDataPresent( DataFormats.FileDrop ) )
            {
                string[] Filenames = ( string[] )e.Data.GetData( DataFormats.FileDrop );
                // Only the first name is checked as a print set or job file, and only that check
                // uses FileSpec.
                FileSpec fileSpec = new FileSpec(Filenames[0].Trim(), true);

                // If only a single *.pset or *.psetpro is being dragged then
                // all other files added into this print set.
                if ( Filenames.Length == 1 )
                {
                    if ( App.PrintManager.IsPsetFile(fileSpec) || App.PrintManager.IsJobFile(fileSpec) )
                    {
                        return DragDropType.PrintSetDrop;
                    }
                }

                foreach ( string file in Filenames )
                {
                    if ( !Directory.Exists(file) )
                    {
                        return DragDropType.FileDrop;
                    }
                }
            }
            else
            {
                if ( e.Data.GetDataPresent( "Bentley.MicroStation.Print.ProjectLinksDropObjectList" ) )
                {
                    return DragDropType.ProjectLinksDrop;
                }
                else if ( e.Data.GetDataPresent( "Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList" ) )
                {
                    return DragDropType.MicroStationModelsDialogDrop;
                }
                else if ( App.Form.MstnDropData != null &&
                          App.Form.MstnDropData.GetDataPresent( "Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList" ) )
                {
                    return DragDropType.MicroStationModelsDialogDrop;
                }
                else if ( e.Data.GetDataPresent(DataFormats.Html) || e.Data.GetDataPresent(DataFormats.UnicodeText) )
                {
                    /* Our special processing to only pick up MicroStation data when we handle HTML data was causing infinite loops and
                    ** the application would hang.  We realized that testing for MicroStation data should only be required of unicode
                    ** data since the MicroStation data is saved as part of that format. 
                    */
                    if ( !Utilities.DataObjectHasValidMicroStationFormats(e.Data) )
                    {
                        return DragDropType.Unknown;
                    }

                    // HTML is preferred when both text formats are present. Link-set data is tried
                    // first, then model-dialog data, and text input is never reported as a print
                    // definition drop.
                    string format = e.Data.GetDataPresent(DataFormats.Html) ? DataFormats.Html : DataFormats.UnicodeText; 

                    DragDropType dragDropType = Utilities.ExtractLinkSetDragData(e, format);
                    if ( dragDropType == DragDropType.Unknown )
                    {
                        dragDropType = Utilities.ExtractMicroStationModelsDialogDragData(e, format);
                    }

                    // Just to be safe - we should never return PrintDefinitionDrop
                    // since we are handling TEXT input.
                    if ( dragDropType == DragDropType.PrintDefinitionDrop )
                    {
                        dragDropType = DragDropType.Unknown;
                    }

                    return dragDropType;
                }

                // The format names are the type names WinForms uses for dragged TreeNode objects
                // and for the collection passed by listView_ItemDrag.
                string[] formats = e.Data.GetFormats();
                int formatCount = formats.Length;
                for ( int ii = 0; ii < formatCount; ii++ )
                {
                    if ( formats[ii].Equals( "System.Windows.Forms.TreeNode" ) )
                    {
                        return DragDropType.TreeNodeDrop;
                    }

                    if ( formats[ii].Equals( "System.Windows.Forms.ListView+SelectedListViewItemCollection" ) )
                    {
                        return DragDropType.ListViewItemsDrop;
                    }
                }
            }

            // Unknown drop.
            return DragDropType.Unknown;
        }

        /// <summary>
        /// Tests whether the item is the first member of any group. GetLocationHints uses this to
        /// decide where dropping before an item is offered.
        /// </summary>
        private bool IsItemFirstInGroup(ListViewItem item)
        {
            foreach ( ListViewGroup group in Groups )
            {
                if ( item.Equals(group.Items[0]) )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Directories are skipped, and the remaining paths replace the form's dropped-object list.
        /// Adding the files is posted with BeginInvoke, so it runs after the drop event has
        /// returned, and OnAddFiles reads that list.
        /// </summary>
        private void DoFileDrop(string[] filenames)
        {
            if ( filenames == null || filenames.Length < 1 )
            {
                return;
            }

            App.Form.DroppedObjectList.Clear();

            foreach ( string Filename in filenames )
            {
                if ( !Directory.Exists(Filename) )
                {
                    App.Form.DroppedObjectList.Add( new DropObject(Filename) );
                }
            }

            AppTreeView appTreeView = AppTreeView.GetInstance();
            // remember to cleanup the list later to avoid adding extra drop objects when
            // the tree is refreshed.
            this.BeginInvoke(new AddPrintDefDelegate (appTreeView.OnAddFiles));
        }

        /// <summary>
        /// Copies the dropped objects into the form's list and posts the add to the tree view after
        /// the drop has returned; a null or empty list does nothing.
        /// </summary>
        private void DoProjectLinksDrop(List< DropObject > dropObjects)
        {
            if ( dropObjects == null || dropObjects.Count < 1 )
            {
                return;
            }

            App.Form.DroppedObjectList.Clear();
            foreach ( DropObject dropObject in dropObjects )
            {
                App.Form.DroppedObjectList.Add(dropObject);
            }

            AppTreeView appTreeView = AppTreeView.GetInstance();
            // remember to cleanup the list later to avoid adding extra drop objects when
            // the tree is refreshed.
            this.BeginInvoke(new AddPrintDefDelegate (appTreeView.OnAddFiles));
        }

        /// <summary>
        /// This method handles the Drop events from the MicroStation Models Dialog.
        /// It is only called after a successful attachment of the model file and
        /// is always done on the main thread, so no need for BeginInvoke.
        /// </summary>
        private void DoMicroStationModelsDialogDrop(List< DropObject > dropObjects)
        {   // Pass to AppTreeView for further processing.
            AppTreeView.GetInstance().DoMicroStationModelsDialogDropObjectsDrop(dropObjects, null);
        }

        private bool IsItemInSelectedItemList(ListViewItem item)
        {
            bool bFound = false;

            foreach ( ListViewItem selectedItem in SelectedItems )
            {
                if ( selectedItem.Equals(item) )
                {
                    bFound = true;
                    break;
                }
            }

            return bFound;
        }

        /// <summary>
        /// The timer is switched off while it works so that ticks do not stack, and switched on
        /// again afterwards. When the pointer is over an item within 30 px of the top or 40 px of
        /// the bottom, the neighbouring item is scrolled into view. With a 400-pixel list and the
        /// pointer at y = 370 over item 7 of 20, item 8 is made visible, which gives one row of
        /// scrolling per 200 ms tick.
        /// </summary>
        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            m_scrollTimer.Enabled = false;

            Point clientPoint = this.PointToClient(Control.MousePosition);
            ListViewItem item = GetItemAt(clientPoint.X, clientPoint.Y);
            if ( item != null )
            {
                // Scroll up or down when the mouse pointer is close to the top or bottom edge.
                if ( ( clientPoint.Y < 30 ) && ( item.Index > 0 ) )
                {
                    item = Items[item.Index - 1];
                    EnsureVisible(item.Index);
                }
                else if ( ( clientPoint.Y > this.Size.Height - 40 ) && ( item.Index < Items.Count - 1 ) )
                {
                    item = Items[item.Index + 1];
                    EnsureVisible(item.Index);
                }
            }

            m_scrollTimer.Enabled = true;
        }

        /// <summary>
        /// Splits the label rectangle at its middle. With a top of 100 and a height of 16 the
        /// middle is 108, so y = 104 over a folder gives IntoItem and y = 112 gives AfterItem. The
        /// first item of a group gives BeforeItem in its upper half; every other item gives
        /// AfterItem.
        /// </summary>
        public LocationHints GetLocationHints(ListViewItem dropItem, Point dropPoint)
        {
            Rectangle itemRect = GetItemRect(dropItem.Index, ItemBoundsPortion.Label);
            int middleY = itemRect.Bottom - itemRect.Height / 2;

            if ( GetItemType(dropItem) == PrintSetItemType.Folder )
            {
                return ( dropPoint.Y < middleY ) ? LocationHints.IntoItem : LocationHints.AfterItem;
            }

            if ( IsItemFirstInGroup(dropItem) )
            {
                return ( dropPoint.Y < middleY ) ? LocationHints.BeforeItem : LocationHints.AfterItem;
            }

            return LocationHints.AfterItem;
        }

        /// <summary>
        /// Empty groups are collected first and removed afterwards, because removing from Groups
        /// during its own enumeration would break the loop. Each removal is mirrored in m_groupList
        /// so that the two lists stay in step.
        /// </summary>
        private void UpdateGroups()
        {
            List< ListViewGroup > emptyGroups = new List<ListViewGroup>();
            foreach ( ListViewGroup group in Groups )
            {
                if ( group.Items.Count == 0 )
                {
                    emptyGroups.Add(group);
                }
            }

            foreach ( ListViewGroup group in emptyGroups )
            {
                int index = Groups.IndexOf(group);
                if ( index >= 0 && index < Groups.Count )
                {
                    Groups.RemoveAt(index);
                }

                index = m_groupList.IndexOf(group);
                if ( index >= 0 && index < m_groupList.Count )
                {
                    m_groupList.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// The header is the node's value for column id 2. An empty value is shown as the localised
        /// root label.
        /// </summary>
        private string GetGroupHeader(TreeNode node)
        {
            string header = GetColumnValueById(node, 2);
            if ( string.IsNullOrEmpty(header) )
            {
                header = LocalizableStrings.LABEL_GroupHeaderRoot;
            }

            return header;
        }

        /// <summary>
        /// Relies on m_groupList having been built by CreateGroupTable from the same items in the
        /// same order, so a header change means moving to the next group. For headers A, A, B, A
        /// the groups are A, B, A, and the items go to groups 0, 0, 1, 2. The header comparison
        /// ignores case, as it does when the groups are built.
        /// </summary>
        private void AssignItemsToGroups()
        {
            Groups.Clear();

            if ( m_groupList.Count > 0 )
            {
                Groups.AddRange( m_groupList.ToArray() );

                int groupIndex = 0;
                foreach ( ListViewItem item in Items )
                {
                    TreeNode node = GetAttachedNode(item);
                    string header = GetGroupHeader(node);

                    if ( string.Compare(header, m_groupList[groupIndex].Header, true) == 0 )
                    {
                        item.Group = m_groupList[groupIndex];
                    }
                    else
                    {
                        item.Group = m_groupList[groupIndex + 1];
                        groupIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one item per node: column 0 becomes the item text and each further displayed
        /// column becomes a subitem in m_displayedColumnList order. The image index is 0 for
        /// folders, 1 for CAD definitions, 2 for query definitions and 0 for any other kind. All
        /// items are added in one AddRange, and a null or empty node list adds nothing.
        /// </summary>
        private void AddItemsToList(List<TreeNode> nodeList)
        {
            if ( nodeList == null || nodeList.Count == 0 )
            {
                return;
            }

            List< ListViewItem > items = new List<ListViewItem>();

            TreeNodeData nodeData;
            foreach ( TreeNode node in nodeList )
            {
                nodeData = AppTreeView.GetInstance().GetNodeData(node);
                int imageIndex = 0;

                string first_col_val = GetColumnValueByIndex(node, 0);

                if ( nodeData.PrintSetItem.ItemType == PrintSetItemType.Folder )
                {
                    imageIndex = 0;
                }
                else
                {
                    IPrintDefinition printDef = nodeData.PrintSetItem as IPrintDefinition;
                    if ( printDef is ICadPrintDefinition )
                    {
                        imageIndex = 1;
                    }
                    else if ( printDef is IQueryPrintDefinition )
                    {
                        imageIndex = 2;
                    }
                }

                ListViewItem listViewItem = new ListViewItem( first_col_val, imageIndex );
                // GetItemData and everything built on it read this Tag back, so every item must
                // carry its node's TreeNodeData.
                listViewItem.Tag = nodeData;

                for ( int ii = 1; ii < m_displayedColumnList.Count; ii++ )
                {
                    string col_val = GetColumnValueByIndex(node, ii);
                    listViewItem.SubItems.Add( col_val );
                }

                items.Add(listViewItem);
            }

            if ( items.Count > 0 )
            {
                Items.AddRange( items.ToArray() );
            }
        }

        /// <summary>
        /// Starts a new group whenever an item's header differs, ignoring case, from the last
        /// group's header. Groups are named "1", "2" and so on in creation order. Headers A, A, B,
        /// A therefore give three groups, and the two A groups stay separate.
        /// </summary>
        private void CreateGroupTable()
        {
            int groupId = 1;

            m_groupList.Clear();

            foreach ( ListViewItem item in Items )
            {
                TreeNode node = GetAttachedNode(item);
                string header = GetGroupHeader(node);

                bool bAddNew = true;

                int groupCount = m_groupList.Count;
                if ( 0 != groupCount )
                {
                    ListViewGroup group = m_groupList[m_groupList.Count - 1];
                    if ( string.Compare(header, group.Header, true) == 0 )
                    {
                        bAddNew = false;
                    }
                }

                if ( bAddNew )
                {
                    ListViewGroup newGroup = new ListViewGroup(header, HorizontalAlignment.Left);
                    newGroup.Name = (groupId).ToString();
                    // CreateGroupedItemLists reads this Tag to merge groups that belong to the
                    // same folder.
                    newGroup.Tag = node.Parent; // Folder that the corresponding print def node belongs to.

                    m_groupList.Add( newGroup );

                    groupId++;
                }
            }
        }

        /// <summary>
        /// Orders the provider's columns by their saved positions with an insertion sort, then
        /// places columns with no saved position at the provider's preferred index, or at the end.
        /// For saved positions A = 2, B = 0, D = 1 and C unsaved: A is appended, B goes before it,
        /// and D goes between them, giving B, D, A. C is then inserted at its preferred index. The
        /// entries are clones of the provider's ColumnInfo objects.
        /// </summary>
        private void CreateDisplayedColumnList()
        {            
            App app = App.GetInstance();
            ProviderManager providerManager = ProviderManager.GetInstance();

            int nColumns = providerManager.GetTotalColumns();

            // Current highest position.
            int currentHighestPosition = -1;

            // Collection of the ordered indices.
            List< int > orderedIndices = new List< int >();

            // List of columns with unknown positions.
            List< ColumnInfo > columnsToConfigure = new List< ColumnInfo >();

            for ( int ii = 0; ii < nColumns; ii++ )
            {
                ColumnInfo providerColumnInfo = providerManager.GetColumnInfo(ii);

                ColumnInfo columnInfo = (ColumnInfo)providerColumnInfo.Clone();

                string key = string.Format( "Column{0}Position", providerColumnInfo.Id );
                int position = app.PersistentSettings.GetIntValue(key, -1);
                if ( -1 == position )
                {
                    columnsToConfigure.Add(columnInfo);
                    continue;
                }

                // A position below the highest seen so far is inserted before the first stored
                // position that is greater or equal, which keeps orderedIndices sorted in step
                // with the column list.
                if ( position < currentHighestPosition )
                {
                    // Iterate thru existing indices to get the right position.
                    int nextHighestPosition = 0;
                    for ( int jj = 0; jj < orderedIndices.Count; jj++ )
                    {
                        if ( position <= orderedIndices[jj] )
                        {
                            nextHighestPosition = jj;
                            break;
                        }
                    }

                    m_displayedColumnList.Insert( nextHighestPosition, columnInfo );

                    // Add to the ordered indices list.
                    orderedIndices.Insert( nextHighestPosition, position );
                }
                else
                {
                    m_displayedColumnList.Add( columnInfo );

                    // Add to the ordered indices list.
                    orderedIndices.Add( position );

                    currentHighestPosition = position;
                }
            }

            for ( int ii = 0; ii < columnsToConfigure.Count; ii++ )
            {
                // Try to obtain the best postion available given the current list of columns.
                int columnIndex = providerManager.GetPreferredColumnIndex(columnsToConfigure[ii]);

                // Add the column at the preferred position or at the end of the current list.
                if ( ( -1 != columnIndex ) && ( columnIndex < m_displayedColumnList.Count ) )
                {
                    m_displayedColumnList.Insert( columnIndex, columnsToConfigure[ii] );
                }
                else
                {
                    m_displayedColumnList.Add( columnsToConfigure[ii] );
                }
            }

            columnsToConfigure.Clear();
            orderedIndices.Clear();
        }

        /// <summary>
        /// Signature of AppTreeView.OnAddFiles, used to post it with BeginInvoke after a drop.
        /// </summary>
        private delegate bool AddPrintDefDelegate();

        /// <summary>
        /// This method initializes AppListView.
        /// </summary>
        public void Initialize()
        {
            // Must run once after construction, because columns are created here and later code
            // depends on Columns matching m_displayedColumnList. Saved positions take effect
            // through the order in which the columns are added, not through DisplayIndex. The
            // ShowInGroups and ViewAll setters below each rebuild the list.
            App app = App.GetInstance();

            DocumentManager document = DocumentManager.GetInstance();
            document.OpenDocumentEvent += new EventHandler(OpenDocumentEventHandler);
            document.NewDocumentEvent  += new EventHandler(NewDocumentEventHandler);

            CreateDisplayedColumnList();

            for ( int ii = 0; ii < m_displayedColumnList.Count; ii++ )
            {
                ColumnInfo columnInfo = m_displayedColumnList[ii];

                // A saved width for the column id replaces this default, so a folder column the
                // user widened comes back at that width.
                int width = columnInfo.Width;
                // The folder column starts hidden unless View All is on. A saved width still overrides
                // this default.
                if ( columnInfo.Id == ColumnId.Folder && (!m_viewAll) )
                {
                    width = COLUMN_HIDE_WIDTH; // Shoud be hidden
                }

                ColumnHeader newColumn = new ColumnHeader();
                
                string key = string.Format( "Column{0}Width", columnInfo.Id ); 
                newColumn.Width = app.PersistentSettings.GetIntValue(key, width);

                newColumn.Text = columnInfo.Name;
                newColumn.TextAlign = columnInfo.Alignment;

                newColumn.Tag = columnInfo;

                // Add column to the collection.
                Columns.Add(newColumn);
            }

            ShowInGroups = app.PersistentSettings.GetBoolValue("AppListViewShowInGroups", false);

            // Should be called after ShowInGroups is called so that it can obtain m_showInGroups from persistent store.
            ViewAll = app.PersistentSettings.GetBoolValue("AppListViewShowAll", false);

            string mode = app.PersistentSettings.GetStringValue("AppListViewListMode", "Details");
            // The saved text comes from View.ToString(); the comparison is case-sensitive, and any
            // value other than "Details" selects List.
            if ( string.Compare(mode, "Details", false) == 0 )
            {
                View = View.Details;
            }
            else
            {
                View = View.List;
            }
        }

        /// <summary>
        /// This method performs the final initialization once the
        /// view is created.
        /// </summary>
        public void OnInitialUpdate()
        {
            // Refreshes toolbar state and the item counts in the status bar once the view exists.
            App.Form.UpdateToolbarItems();
            UpdateItemInfoInStatusBar();
        }

        /// <summary>
        /// This method updates the view due to modifications in the
        /// main document.
        /// This method does not work: DocumentChanged event gets fired multiple times and it seems
        /// that no additional DocumentChanged events have any information to pass into this method.
        /// So, this method serves no purpose at the moment.
        /// </summary>
        public void OnUpdate(Object sender)
        {
        }

        #endregion

        #region Lowlevel View Operations

        /// <summary>
        /// Rebuilds every item from the tree's selected node. A selected print definition gives a
        /// single item. With View All on, every print definition found recursively under the node's
        /// children is listed; otherwise the node's direct children, folders included, are listed.
        /// Groups are built only when App.IsRunningOnXpOrLater is true. Nothing changes while
        /// notifications are ignored or no tree node is selected.
        /// </summary>
        public void PopulateList()
        {
            if ( m_ignoreNotifications )
            {
                return;
            }

            AppTreeView appTreeView = AppTreeView.GetInstance();
            TreeNode selectedNode = appTreeView.SelectedNode;
            if ( selectedNode == null )
            {
                return;
            }

            // Starting time-intensive operation.
            App.BeginWaitCursor();

            BeginUpdate();

            // All existing items are discarded, so references and selection held by callers are
            // gone afterwards; callers save node ids first for that reason.
            DeleteContents();

            List< TreeNode > treeNodes = new List<TreeNode>();
            TreeNodeData  nodeData;

            PrintSetItemType itemType = appTreeView.GetNodeType(selectedNode);
            if ( itemType == PrintSetItemType.PrintDefinition )
            {
                treeNodes.Add(selectedNode);
            }
            else if ( m_viewAll )
            {
                foreach ( TreeNode node in selectedNode.Nodes )
                {
                    appTreeView.GetPrintDefinitionNodes(node, true, treeNodes);
                }
            }
            else
            {
                foreach ( TreeNode node in selectedNode.Nodes )
                {
                    treeNodes.Add(node);
                }
            }

            AddItemsToList(treeNodes);

            if ( App.IsRunningOnXpOrLater)
            {                
                CreateGroupTable();
                AssignItemsToGroups();
            }

            EndUpdate();

            // End of time-intensive operation.
            App.EndWaitCursor();

            // Affects toolbar items sensitivity.
            App.Form.UpdateToolbarItems();

            UpdateItemInfoInStatusBar();
        }

        public void DeleteContents()
        {
            Items.Clear();

            UpdateItemInfoInStatusBar();
        }

        private void UpdateItemInfoInStatusBar()
        {
            // The localised format receives the total item count and the selected count as its two
            // arguments.
            string statusBarText = string.Format(LocalizableStrings.LABEL_StatusBarItemInfo, Items.Count, SelectedItems.Count);
            App.Form.UpdateStatusBar(StatusBarPanelItem.ItemsInfo, statusBarText);
        }

        /// <summary>
        /// Gives the list focus, makes it the form's active view and recomputes toolbar state.
        /// </summary>
        private void SetFocus()
        {
            App app = App.GetInstance();
            Focus();

            App.Form.ActiveView = this;

            App.Form.UpdateToolbarItems();
        }

        /// <summary>
        /// Stores node ids instead of items, because the items are replaced on rebuild while the
        /// ids still identify the same tree nodes.
        /// </summary>
        private void SaveSelectedItems(List<int> selectedItemIdList)
        {
            selectedItemIdList.Clear();

            foreach ( ListViewItem selectedItem in SelectedItems )
            {
                TreeNodeData nodeData = GetItemData(selectedItem);
                selectedItemIdList.Add(nodeData.NodeId);
            }
        }

        /// <summary>
        /// Selects, for each saved id, the first item whose node id matches; ids with no matching
        /// item, such as deleted nodes, are skipped. Each id needs a linear scan, so restoring m
        /// ids in n items takes up to m × n comparisons. The list is cleared afterwards when
        /// clearAfterRestore is true.
        /// </summary>
        private void RestoreSelectedItems(List<int> selectedItemIdList, bool clearAfterRestore)
        {
            foreach ( int selectedItemId in selectedItemIdList )
            {
                bool bFound = false;
                int itemIndex = -1;

                for (int ii = 0; ii < Items.Count && !bFound; ii++)
                {
                    ListViewItem item = Items[ii];

                    int cptrItemId = GetItemData(item).NodeId;
                    if ( selectedItemId == cptrItemId )
                    {
                        bFound = true;
                        itemIndex = ii;
                    }
                }

                if ( bFound )
                {
                    SelectItem(itemIndex, true);
                }
            }

            if ( clearAfterRestore )
            {
                selectedItemIdList.Clear();
            }
        }
       
        /// <summary>
        /// Maps a column position to its column id through m_displayedColumnList; an out-of-range
        /// position returns null instead of a value.
        /// </summary>
        public string GetColumnValueByIndex(TreeNode node, int columnIndex)
        {
            if ( ( columnIndex < 0 ) || ( columnIndex >= m_displayedColumnList.Count ) )
            {
                return null;
            }

            ColumnInfo columnInfo = m_displayedColumnList[columnIndex];

            return GetColumnValueById(node, columnInfo.Id);
        }

        /// <summary>
        /// Returns a folder's own name for the name column, the parent path without its first
        /// segment for the folder column, and a print definition's provider value for any other
        /// column. Folders give an empty string for other columns, as does a null node or a
        /// definition with no provider.
        /// </summary>
        public string GetColumnValueById(TreeNode node, int columnId)
        {
            string valueStr = String.Empty;

            AppTreeView appTreeView = AppTreeView.GetInstance();

            if ( node != null )
            {
                IPrintSetItem item = appTreeView.GetNodeData(node).PrintSetItem;

	            // The name column of a folder shows the folder's name. The folder column shows the parent folder
	            // path without its first segment. For a parent path "Set\A\B" it shows "A\B", and
	            // for a node directly under the root it shows an empty string.
	            if ( ( columnId == ColumnId.Name ) && (item.ItemType == PrintSetItemType.Folder) )
		        {
                    IFolder folder = item as IFolder;
                    valueStr = folder.Name;
	            }
                else if ( ColumnId.Folder == columnId )
                {
                    string fullPath = null;

                    //If m_viewAll is true, the data needed for this column already exists in the parent's full path string
                    if ( node.Parent != null )
                    {
                        fullPath = node.Parent.FullPath;                      
                    }
                    else
                    {
                        fullPath = node.FullPath;
                    }

                    // Only a separator after the first character counts; with no separator, or
                    // only a leading one, the value stays empty.
                    int pos = fullPath.IndexOf(appTreeView.PathSeparator);
                    if ( pos > 0 )
                    {
                        valueStr = fullPath.Substring(pos + 1);
                    }
                }
                else if ( item.ItemType == PrintSetItemType.PrintDefinition )
                {
                    IPrintDefinition printDef = (IPrintDefinition)item;

                    ProviderManager providerManager = ProviderManager.GetInstance();
                    IUiDataProvider uiDataProvider = providerManager.GetProvider(printDef);
                    if ( uiDataProvider != null )
                    {
                        valueStr = uiDataProvider.GetColumnValue( printDef, columnId );
                    }
                }
            }

            return valueStr;
        }

        /// <summary>
        /// Returns null for a null item; otherwise the node recorded in the item's TreeNodeData.
        /// </summary>
        public TreeNode GetAttachedNode(ListViewItem item)
        {
            if ( item == null )
            {
                return null;
            }

            return GetItemData(item).Owner;
        }

        private TreeNodeData GetItemData(ListViewItem item)
        {
            if ( item == null )
            {
                return null;
            }

            return (TreeNodeData)item.Tag;
        }

        /// <summary>
        /// A null item gives the enum's zero value.
        /// </summary>
        private PrintSetItemType GetItemType(ListViewItem item)
        {
            if ( item == null )
            {
                return 0;
            }

            return ((TreeNodeData)item.Tag).PrintSetItem.ItemType;
        }

        private bool ItemIndexIsValid(int itemIndex)
        {
            return ( (itemIndex >= 0) && (itemIndex < Items.Count) );
        }

        /// <summary>
        /// Without groups the item becomes the first visible row. With groups, the list only
        /// scrolls as far as needed to show the item.
        /// </summary>
        public void SetTopItem(ListViewItem item)
        {
            if ( item == null )
            {
                return;
            }

            if ( !m_showInGroups )
            {
                TopItem = item;
            }
            else
            {
                // Of the item is visible no need to do anything.
                // Otherwise ensure that it is placed at the top of the group.
                EnsureVisible(item.Index);
            }
        }

        /// <summary>
        /// Keeps the old scroll position when the item is below the old top row and otherwise makes
        /// the item the top row, and then ensures the item is visible. With a top row of 10, item
        /// 25 keeps row 10 at the top before scrolling to 25, while item 4 becomes the top row.
        /// Either index being invalid skips both steps.
        /// </summary>
        private void MakeItemVisible(int itemIndex, int topItemIndex)
        {
            if ( ItemIndexIsValid(itemIndex) && ItemIndexIsValid(topItemIndex) )  
            {
                if ( itemIndex > topItemIndex )
                {
                    TopItem = Items[topItemIndex];
                }
                else
                {
                    TopItem = Items[itemIndex];
                }

                EnsureVisible(itemIndex);
            }
        }
 
        /// <summary>
        /// Returns the item under the point or, failing that, the first item found by probing in
        /// half-item steps in one direction. The step is half the height of item 0's label. For a
        /// downward search the first probe is half a step above the point: with 16-pixel rows and y
        /// = 200 the probes are 192, 200, 208 and so on. The search stops at the client rectangle's
        /// edge and returns null if nothing is hit or the list is empty.
        /// </summary>
        public ListViewItem FindNearestItemAt(int clientX, int clientY, bool searchDown)
        {
            // No item, return nothing.
            if ( Items.Count == 0 )
            {
                return null;
            }

            ListViewHitTestInfo hitInfo = HitTest(clientX,clientY);
            if ( hitInfo.Item != null )
            {
                return hitInfo.Item;
            }

            Point point = new Point(clientX, clientY);
            Rectangle rect0 = GetItemRect(0, ItemBoundsPortion.Label);
            int halfItemHeight = rect0.Height/2;
            point.Y = (searchDown) ? point.Y - halfItemHeight : point.Y + halfItemHeight;

            while ( ( point.Y > ClientRectangle.Top ) && ( point.Y < ClientRectangle.Bottom ) )
            {
                hitInfo = HitTest(point.X, point.Y);
                if ( hitInfo.Item != null )
                {
                    return hitInfo.Item;
                }

                point.Y = (searchDown) ? point.Y + halfItemHeight : point.Y - halfItemHeight;
            }

            return null;
        }
        
        /// <summary>
        /// When the point is over no item, compares the nearest items below and above by the
        /// distance from the point to each item's top edge, and a tie goes to the item below. At y
        /// = 100, with the item below starting at 108 and the item above at 84, the distances are 8
        /// and 16, so the item below wins.
        /// </summary>
        public ListViewItem FindNearestItemAt(int clientX, int clientY)
        {
            ListViewItem nearestItem = null;
            ListViewItem item, itemBelow, itemAbove;
            
            item = GetItemAt(clientX, clientY);
            if ( item != null )
            {
                return item;
            }

            itemBelow = FindNearestItemAt(clientX, clientY, true);
            itemAbove = FindNearestItemAt(clientX, clientY, false);
            if ( ( itemBelow == null ) && ( itemAbove == null ) )
            {
                nearestItem = null;
            }
            else if ( ( itemBelow != null ) && ( itemAbove == null ) )
            {
                nearestItem = itemBelow;
            }
            else if ( ( itemBelow == null ) && ( itemAbove != null ) )
            {
                nearestItem = itemAbove;
            }
            else
            {
                Rectangle itemBelowRect = GetItemRect(itemBelow.Index, ItemBoundsPortion.Label);
                Rectangle itemAboveRect = GetItemRect(itemAbove.Index, ItemBoundsPortion.Label);

                int cyTItem1 = itemBelowRect.Top;
                int cyBItem2 = itemAboveRect.Top;

                int ddT = cyTItem1 - clientY;
                int ddB = clientY - cyBItem2;
                if ( ddT <= ddB )
                {
                    nearestItem = itemBelow;
                }
                else
                {
                    nearestItem = itemAbove;
                }
            }

            return nearestItem;
        }

        /// <summary>
        /// Without groups, TopItem supplies the index; with groups, the index comes from the item
        /// nearest a probe 1 px in and 18 px down from the client area's top-left corner. -1 is
        /// returned when grouped and no item is found.
        /// </summary>
        public int GetTopItemIndex()
        {
            if ( !m_showInGroups )
            {
                return TopItem.Index;
            }
            else
            {
                Rectangle rect = ClientRectangle;
                ListViewItem item = FindNearestItemAt(rect.Left+1, rect.Top+18);
                if ( item != null )
                {
                    return item.Index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Removes a single item without rebuilding, then updates the counts and drops any group
        /// left empty.
        /// </summary>
        public void DeleteItem(ListViewItem item)
        {
            if ( item == null )
            {
                return;
            }

            Items.Remove(item);

            UpdateItemInfoInStatusBar();

            UpdateGroups();
        }

        /// <summary>
        /// Searches by node id, because ids stay the same across rebuilds while items do not;
        /// returns null if no item matches.
        /// </summary>
        public ListViewItem FindItem(int itemId)
        {
            for ( int ii = 0; ii < Items.Count; ii++ )
            {
                if ( GetItemData(Items[ii]).NodeId == itemId )
                {
                    return Items[ii];
                }
            }

            return null;  
        }

        /// <summary>
        /// Rewrites the text and each subitem from the node's current values. SubItems must hold
        /// one entry per displayed column, as AddItemsToList creates them.
        /// </summary>
        public void UpdateItem(ListViewItem item)
        {
            if ( item == null )
            {
                return;
            }

            TreeNode node = GetAttachedNode(item);
            item.Text = GetColumnValueByIndex(node, 0);

            for ( int jj = 1; jj < m_displayedColumnList.Count; jj++ )
            {
               item.SubItems[jj].Text = GetColumnValueByIndex(node, jj);
            }
        }

        public void RedrawAll()
        {
            if ( Items.Count <= 0 )
            {
                return;
            }

            foreach ( ListViewItem item in Items )
            {
                UpdateItem(item);
            }

            // Every item is refreshed from its node before the repaint, so the painted text
            // matches the tree.
            RedrawItems(0, (Items.Count - 1), true);
        }

        public void RedrawSelection()
        {
            foreach ( ListViewItem item in SelectedItems )
            {
                RedrawItem( item.Index );
            }
        }

        /// <summary>
        /// Out-of-range indices are ignored; otherwise one row is refreshed from its node and
        /// repainted.
        /// </summary>
        public void RedrawItem(int itemIndex)
        {
            if ( ( itemIndex < 0 ) || ( itemIndex >= Items.Count ) )
            {
                return;
            }

            UpdateItem( Items[itemIndex] );

            RedrawItems(itemIndex, itemIndex, true);
        }

        /// <summary>
        /// An item drawn in the list's own text colour gets the system highlight background. An
        /// item with its own text colour uses that colour as background, so the colour cue remains.
        /// Either way the text becomes the highlight text colour.
        /// </summary>
        public void HighlightItem(ListViewItem item)
        {
            if ( item == null )
            {
                return;
            }

            if ( ForeColor.ToArgb() == item.ForeColor.ToArgb() )
            {
                item.BackColor = SystemColors.Highlight;
            }
            else
            {
                item.BackColor = item.ForeColor;
            }

            item.ForeColor = SystemColors.HighlightText;
        }

        /// <summary>
        /// Reverses HighlightItem. A system-highlight background returns the text to the list's
        /// colour; any other background was the item's own colour and goes back to the text. A red
        /// item therefore shows a red background while highlighted and red text again afterwards.
        /// </summary>
        public void DeHighlightItem(ListViewItem item)
        {
            if ( item == null )
            {
                return;
            }

            // If item background color is highlighted.
            if ( item.BackColor.ToArgb() == SystemColors.Highlight.ToArgb() )
            {
                item.ForeColor = ForeColor;
            }
            else
            {
                item.ForeColor = item.BackColor;
            }
            item.BackColor = BackColor;
        }

        /// <summary>
        /// Range-checked, so indices outside the list count as not selected.
        /// </summary>
        public bool IsItemSelected(int itemIndex)
        {
            if ( itemIndex < 0 || itemIndex >= Items.Count )
            {
                return false;
            }
            return Items[itemIndex].Selected;
        }

        /// <summary>
        /// Returns the first selected index at or after startIndex when searching forward, or at or
        /// before it when searching backward, and -1 if none is found. With items 1 and 4 selected,
        /// a forward search from 2 gives 4 and a backward search from 3 gives 1.
        /// </summary>
        public int GetSelectedItem(int startIndex, bool searchForward)
        {
            int ii;
            int itemIndex = -1;

            bool bFound = false;

            if ( searchForward )
            {
                for ( ii = startIndex; ii < Items.Count && !bFound; ii++ )
                {
                    if ( IsItemSelected(ii) )
                    {
                        bFound = true;
                        itemIndex = ii;
                    }
                }
            }
            else
            {
                for ( ii = startIndex; ii >= 0 && !bFound; ii-- )
                {
                    if ( IsItemSelected(ii) )
                    {
                        bFound = true;
                        itemIndex = ii;
                    }
                }
            }

            return itemIndex;
        }

        /// <summary>
        /// Returns true only when focus actually moved to a valid item that did not already have
        /// it.
        /// </summary>
        public bool FocusItem(int itemIndex)
        {
            bool bChaged = false;

            if ( itemIndex >= 0 && itemIndex < Items.Count )
            {
                bool bFocused = Items[itemIndex].Focused;

                if ( !bFocused )
                {
                    Items[itemIndex].Focused = true;
                    bChaged = true;
                }
            }

            return bChaged;
        }

        /// <summary>
        /// insertPosition -1 means before, 0 means at and any other value means after the target.
        /// The same offset is applied once to the target node's index in the tree and once to the
        /// target item's list index, which was read before the source was removed. With the target
        /// node at 4 and insertPosition 1, the node goes to 5. The item takes the target's group
        /// unless the two groups share a name, and the selection follows the moved item.
        /// </summary>
        public bool MoveItem(ListViewItem lvItem1, ListViewItem lvItem2, int insertPosition)
        {
            bool bMoved = false;

            if ( lvItem1 != null && lvItem2 != null )
            {
                int srcLVItemIndex      = lvItem1.Index;
                ListViewGroup srcLVItemGroup = lvItem1.Group;
                TreeNode srcNode             = GetAttachedNode(lvItem1);

                int dstLVItemIndex      = lvItem2.Index;
                ListViewGroup dstLVItemGroup = lvItem2.Group;
                TreeNode dstNode             = GetAttachedNode(lvItem2);

                int dstIndex = 0;
                if ( -1 == insertPosition )
                {
                    dstIndex = dstNode.Index - 1;
                }
                else if ( 0 == insertPosition )
                {
                    dstIndex = dstNode.Index;
                }
                else
                {
                    dstIndex = dstNode.Index + 1;
                }

                bMoved = AppTreeView.GetInstance().MoveNodeWithinFolder( srcNode, dstIndex );
                if ( bMoved )
                {
                    // Move list view item.
                    Items.Remove(lvItem1);
                    if ( -1 == insertPosition )
                    {
                        dstIndex = dstLVItemIndex - 1;
                    }
                    else if ( 0 == insertPosition )
                    {
                        dstIndex = dstLVItemIndex;
                    }
                    else
                    {
                        dstIndex = dstLVItemIndex + 1;
                    }

                    Items.Insert(dstIndex, lvItem1);

                    if ( string.Compare(srcLVItemGroup.Name, dstLVItemGroup.Name, true) == 0 )
                    {
                        lvItem1.Group = srcLVItemGroup;
                    }
                    else
                    {
                        lvItem1.Group = dstLVItemGroup;
                    }

                    SelectItem(dstIndex, true);
                    FocusItem(dstIndex);
                    SelectItem(srcLVItemIndex, false);
                }
            }

            return bMoved;
        }

        /// <summary>
        /// Swaps the item's node with its neighbour inside the same folder, forward meaning one
        /// index higher. A node at index 0 cannot shift back, and a node at the folder's last index
        /// cannot shift forward.
        /// </summary>
        public bool ShiftItem(int itemIndex, bool shiftForward)
        {
            bool bShifted = false;

            ListViewItem lvItem = Items[itemIndex];
            TreeNode node = GetAttachedNode(lvItem);
            int srcIndex = node.Index;
            int dstIndex = (shiftForward) ? ( srcIndex + 1 ) : ( srcIndex - 1 );
            int jj = node.Parent.Nodes.Count - 1;
            if ( ( dstIndex >= 0 ) && ( dstIndex <= jj ) )
            {
                bShifted = AppTreeView.GetInstance().SwapNodes(node.Parent, srcIndex, dstIndex );
            }

            return bShifted;
        }

        /// <summary>
        /// Both indices must be valid list positions. The nodes are swapped inside the first item's
        /// parent using each node's own index, so both items must belong to the same folder.
        /// </summary>
        public bool SwapItems(int item1Index, int item2Index)
        {
            bool bSwapped = false;
            int itemCount = Items.Count - 1;

            if ( item1Index >= 0 && item1Index <= itemCount &&
                 item2Index >= 0 && item2Index <= itemCount )
            {
                ListViewItem lvItem = Items[item1Index];
                TreeNode node = GetAttachedNode(lvItem);

                ListViewItem adjacentLVItem = Items[item2Index];
                TreeNode adjacentNode = GetAttachedNode(adjacentLVItem);

                bSwapped = AppTreeView.GetInstance().SwapNodes(node.Parent, node.Index, adjacentNode.Index );
            }

            return bSwapped;
        }

        /// <summary>
        /// Changes the item only when its state differs from the requested one. The return value
        /// reports whether the index was valid, not whether anything changed.
        /// </summary>
        public bool SelectItem(int itemIndex, bool bSelect)
        {
            bool bSuccess = false;
            bool bChanged = false;

            if ( itemIndex >= 0 && itemIndex < Items.Count )
            {
                bSuccess = true;
                ListViewItem item = Items[itemIndex];

                if ( bSelect )
                {
                    if ( !item.Selected )
                    {
                        bChanged = true;
                    }
                }
                else
                {
                    if ( item.Selected )
                    {
                        bChanged = true;
                    }
                }

                if ( bChanged )
                {
                    item.Selected = ( item.Selected == true ) ? false : true;
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Determines whether the selected set of ListViewItem's contains any PrintDefinition.
        /// </summary>
        /// <returns></returns>
        public bool ArePrintDefinitionsSelected()
        {
            // Stops at the first selected print definition, or at the first selected folder that
            // contains any print definition at any depth.
            foreach ( ListViewItem item in SelectedItems )
            {
                TreeNode node = GetAttachedNode(item);
                TreeNodeData treeNodeData = AppTreeView.GetInstance().GetNodeData(node);

                if ( treeNodeData.PrintSetItem.ItemType == PrintSetItemType.PrintDefinition )
                {
                    return true;
                }
                else if ( treeNodeData.PrintSetItem.ItemType == PrintSetItemType.Folder )
                {
                    List<IPrintDefinition> printDefList = AppTreeView.GetInstance().GetPrintDefinitions( treeNodeData.Owner, true );
                    if (printDefList.Count > 0)
                    {
                        return true;
                    }
                }

            }

            return false;
        }

        public bool AreCadPrintDefinitionsSelected()
        {
            return IsPrintDefinitionTypeSelected(PrintDefinitionType.Cad);
        }

        public bool AreQueryPrintDefinitionsSelected()
        {
            return IsPrintDefinitionTypeSelected(PrintDefinitionType.Query);
        }

        /// <summary>
        /// True as soon as a selected print definition, or any definition found recursively in a
        /// selected folder, has the requested type. Items without a node or node data are skipped.
        /// </summary>
        public bool IsPrintDefinitionTypeSelected(PrintDefinitionType definitionType)
        {
            foreach (ListViewItem item in SelectedItems)
            {
                TreeNode node = GetAttachedNode(item);
                if (node != null)
                {
                    TreeNodeData treeNodeData = AppTreeView.GetInstance().GetNodeData(node);
                    if (treeNodeData != null && treeNodeData.PrintSetItem != null)
                    {
                        IPrintDefinition printDef = treeNodeData.PrintSetItem as IPrintDefinition;
                        if (printDef != null && printDef.PrintDefinitionType == definitionType)
                        {
                            return true;
                        }

                        if (PrintSetItemType.Folder == treeNodeData.PrintSetItem.ItemType)
                        {
                            List<IPrintDefinition> printDefList = AppTreeView.GetInstance().GetPrintDefinitions(treeNodeData.Owner, true);
                            foreach(IPrintDefinition eachDef in printDefList)
                            {
                                if (eachDef.PrintDefinitionType == definitionType)
                                {
                                    return true;
                                }                                
                            }
                        }
                    }
                }
            }
            return false; // To be compiler-safe
        }

        /// <summary>
        /// Collects the definitions AppTreeView returns, recursing, for each listed item's node, or
        /// only for selected items when selection is true. The order follows the list order of the
        /// items.
        /// </summary>
        public List< IPrintDefinition > GetPrintDefinitions(bool selection)
        {
            List< IPrintDefinition > printDefArray = new List< IPrintDefinition >();

            AppTreeView treeView;
            TreeNodeData nodeData;
            List< IPrintDefinition > printDefinitions;

            foreach ( ListViewItem item in Items )
            {
                if ( selection == false || item.Selected )
                {
                    treeView = AppTreeView.GetInstance();
                    nodeData = GetItemData(item);
                    printDefinitions = treeView.GetPrintDefinitions(nodeData.Owner, true);
                    foreach ( IPrintDefinition printDef in printDefinitions )
                    {
                        printDefArray.Add(printDef);
                    }

                    printDefinitions.Clear();
                }
            }

            return printDefArray;
        }

        /// <summary>
        /// Adds, for each listed or selected item, the print-definition nodes AppTreeView finds
        /// under that item's node into the caller's list; a null list does nothing.
        /// </summary>
        public void GetPrintDefinitionTreeNodes(bool selection, bool recurse, List< TreeNode > treeNodes)
        {
            if ( treeNodes == null )
            {
                return;
            }

            foreach ( ListViewItem item in Items )
            {
                if ( selection == false || item.Selected )
                {
                    AppTreeView appTreeView = AppTreeView.GetInstance();

                    // item's tag member points to its attached print def's AppTreeView's TreeNode.
                    TreeNodeData nodeData = GetItemData(item);
                    appTreeView.GetPrintDefinitionNodes(nodeData.Owner, recurse, treeNodes);
                }
            }
        }

        /// <summary>
        /// This method sorts a specified list of "ListViewItem" objects with
        /// a provided comparer.
        /// </summary>
        public void SortList(ArrayList arrayList, IComparer comparer)
        {
            // Empty input or a missing comparer leaves the list as it is.
            if ( arrayList == null || arrayList.Count <= 0 || comparer == null )
            {
                return;
            }

            // By default the items are copied to an array, sorted with Utilities.MergeSort and
            // copied back. Setting the configuration variable to true switches to ArrayList.Sort,
            // which is not a stable sort.
            if ( !Utilities.GetConfigVarBoolValue("MS_PRINTORGANIZER_COLUMNCLICK_DEFAULTSORT", false) )
            {
                // Use merge sort instead of system's default sorting algorithm
                int size = arrayList.Count;
                object[] arr = new Object[size];
                arrayList.CopyTo(arr);
                Utilities.MergeSort( arr, 0, arr.GetLength(0) - 1, comparer );
                arrayList.Clear();
                arrayList.AddRange(arr);
            }
            else
            {
                arrayList.Sort(comparer);
            }
        }

        #endregion
    }
}
