#region Using Declarations

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

#endregion

namespace Bentley.Civil.UI.Controls
{
    #region ListView Related Classes
    /// <summary>
    /// Derived ListView Component.
    /// </summary>
    /// <example>
    ///	// Usage:
    ///    // First, add a column header
    ///    ColumnHeader header = new ColumnHeader();
    ///    header.Text = "Options";
    ///    header.Width = 75; // Width in pixels
    ///    listView1.Columns.Add( header ); // Add Column Header
    ///
    ///    // Add 4 examples
    ///    string[] numbers = new String[2]{ "ListView", " Item " };
    ///    for( int i=0; i&lt;4; i++ )
    ///    {
    ///        string[] strings = new string[5];
    ///        strings[0] = numbers[0] + numbers[1] + i.ToString();
    ///        for( int j=1; j&lt;5; j++ )
    ///        {
    ///            strings[j] = "X" + i.ToString();
    ///        }
    ///        ListViewItem item = new ListViewItem( strings );
    ///        item.UseItemStyleForSubItems = false;
    ///        for( int j=1; j&lt;5; j++ )
    ///        {
    ///            item.SubItems[j].BackColor = System.Drawing.Color.White;
    ///            item.SubItems[j].Tag = new JavaType();
    ///        }
    ///        listView1.Items.Add( item );
    ///    }
    ///    listView1.SubItemClicked += new SubItemEventHandler( listView1_SubItemClicked );
    ///    listView1.StartEditing( new System.Windows.Forms.ComboBox(), listView1.Items[0], 1 );
    /// </example>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(Bentley.Civil.UI.Controls.ListViewEx), "ListViewControl.ListViewEx.ico")]
    public class ListViewEx : System.Windows.Forms.ListView
    {
        #region Private Members

        /// <summary>
        /// Win32 message codes. The sums give LVM_GETHEADER 0x101F and LVM_GETCOLUMNORDERARRAY
        /// 0x103B.
        /// </summary>
        private const int LVM_FIRST                 = 0x1000;      // ListView messages
        /// <summary>
        /// Declared long so it binds to the SendMessage overload taking long arguments, which
        /// GetHeaderBounds uses.
        /// </summary>
        private const long LVM_GETHEADER            = LVM_FIRST + 31;
        private const int LVM_GETCOLUMNORDERARRAY   = LVM_FIRST + 59;
        private const int WM_HSCROLL                = 0x0114;      // Windows messages
        private const int WM_VSCROLL                = 0x0115;
        private const int WM_SIZE                   = 0x0005;
        private const int WM_NOTIFY                 = 0x004e;
        /// <summary>
        /// Header notification codes are negative: HDN_BEGINDRAG is -310, HDN_ITEMCHANGINGA -300
        /// and HDN_ITEMCHANGINGW -320. WndProc matches them against NMHDR.code.
        /// </summary>
        private const int HDN_FIRST                 = -300;        // Header messages
        private const int HDN_BEGINDRAG             = HDN_FIRST-10;
        private const int HDN_ITEMCHANGINGA         = HDN_FIRST + 0;
        private const int HDN_ITEMCHANGINGW         = HDN_FIRST - 20;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Non-null while a cell edit is open. The control belongs to the caller: ending the edit
        /// hides it but never disposes it or removes it from its parent.
        /// </summary>
        private System.Windows.Forms.Control       m_editingControl       = null;
        private System.Windows.Forms.Control       m_editingHeaderControl = null;   

        private System.Windows.Forms.ListViewItem  m_editItem         = null;

        private bool                               m_doubleClickActivation;
        private bool                               m_columnSelect;
        private bool                               m_keepItemSelected;
        private bool                               m_offsetControl = true;
        /// <summary>
        /// -1 when no cell edit is open. Together with m_editItem it records what StartEditing
        /// opened, so EndEditing knows where to write the result.
        /// </summary>
        private int                                m_editSubItem = -1;
        private int                                m_editHeader = -1;
        /// <summary>
        /// An index into Columns/SubItems, set by a column-select click or a header click; -1 until
        /// one happens.
        /// </summary>
        private int                                m_selectedColumn = -1;
        /// <summary>
        /// Index of the row last clicked, or the first selected row; -1 after a click on an empty
        /// list. Clearing the selection leaves it unchanged, and KeepItemSelected paints from it.
        /// </summary>
        private int                                m_selectedRow;

        #region Events
        /// <summary>
        /// Event occurs when a sub item is clicked
        /// </summary>
        private SubItemEventHandler                m_subItemClicked;

        /// <summary>
        /// Event occuurs when begin editing sub item
        /// </summary>
        private SubItemEventHandler                m_subItemBeginEditing;

        /// <summary>
        /// Event occurs when end editing sub item
        /// </summary>
        private SubItemEndEditingEventHandler      m_subItemEndEditing;

        /// <summary>
        /// Event occurs when header is clicked
        /// </summary>
        private HeaderEventHandler                 m_headerClicked;

        /// <summary>
        /// Event occurs when begin editing header
        /// </summary>
        private HeaderEventHandler                 m_headerBeginEditing;

        /// <summary>
        /// Event occurs when end editing header
        /// </summary>
        private HeaderEndEditingEventHandler       m_headerEndEditing;

        /// <summary>
        /// Occurs when ListViewItem is selected
        /// </summary>
        [Description("ListView Item has been selected.")]
        [Category("ListViewEx")]
        public event SubItemEventHandler SubItemClicked
        {
            // Synchronized locks on the control instance, so concurrent add and remove calls on
            // these events run one at a time.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_subItemClicked += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_subItemClicked -= value;
            }
        }
        /// <summary>
        /// Occurs when an edit event is started on a ListView Item
        /// </summary>
        /// <example>
        ///private void listView1_SubItemBeginEditing(object sender, SubItemEventArgs e)
        ///{
        ///   if( e.SubItem == 1 )
        ///   {
        ///      System.Windows.Forms.ComboBox combo = new System.Windows.Forms.ComboBox();
        ///      combo.Items.AddRange( new object[] { "Runs A:" , "Runs B:" } );
        ///      listView1.StartEditing( combo, e.Item, e.SubItem );
        ///   }
        ///   else
        ///   {
        ///      System.Windows.Forms.TextBox box = new System.Windows.Forms.TextBox();
        ///      listView1.StartEditing( box, e.Item, e.SubItem );
        ///   }
        ///   return;
        ///}
        /// </example>
        [Category("ListViewEx")]
        [Description("Begin Edit event for ListView Item.")]
        public event SubItemEventHandler SubItemBeginEditing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_subItemBeginEditing += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_subItemBeginEditing -= value;
            }
        }
        /// <summary>
        /// Occurs when an edit session is ended on a ListView Item
        /// </summary>
        [Category("ListViewEx")]
        [Description("End Edit event for ListView Item.")]
        public event SubItemEndEditingEventHandler SubItemEndEditing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_subItemEndEditing += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_subItemEndEditing -= value;
            }
        }
        /// <summary>
        /// Occurs when the Header is clicked
        /// Header can be determined from HeaderEventArgs.Header
        /// </summary>
        [Description("Header Item has been selected.")]
        [Category("ListViewEx")]
        public event HeaderEventHandler HeaderClicked
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_headerClicked += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_headerClicked -= value;
            }
        }
        /// <summary>
        /// Occurs when an edit event is started on a Header Item
        /// </summary>
        [Category("ListViewEx")]
        [Description("Begin Edit event for Header Item.")]
        public event HeaderEventHandler HeaderBeginEditing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_headerBeginEditing += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_headerBeginEditing -= value;
            }
        }
        /// <summary>
        /// Occurs when an edit session is ended on a Header Sub Item
        /// </summary>
        [Description("End Edit event for Header Item.")]
        [Category("ListViewEx")]
        public event HeaderEndEditingEventHandler HeaderEndEditing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_headerEndEditing += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_headerEndEditing -= value;
            }
        }
        #endregion

        #region Interop
        // Common used dll function to send messages
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wPar, IntPtr lPar);

        // Custom dll function to get column order
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Ansi)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int len, ref int[] order);

        // Custom dll function to get the header window
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hwnd, long wMsg, long wParam, long lParam);

        // Custom dll function to get the header window locations
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        static extern bool GetWindowRect(HandleRef hwnd, out RECT lpRect);

        // Used in GetWindowRect for Window locations
        [Serializable, StructLayout(LayoutKind.Sequential)]
        public struct RECT { public int Left, Top, Right, Bottom; }

        // Used in WndProc for notification message headers
        [StructLayout(LayoutKind.Sequential)]
	    private struct  NMHDR 
		{ 
			/// <summary>
			/// Only code is read, in WndProc, from the NMHDR that a WM_NOTIFY lParam points to.
			/// </summary>
			public IntPtr hwndFrom; 
			public IntPtr idFrom; 
			public int    code; 
		} 
        #endregion

        #endregion

        #region Public Members
        // Constructor
        /// <summary>
        /// Constructor for ListViewEx Component
        /// </summary>
        public ListViewEx()
        {
            InitializeComponent();
            // Setting ColumnSelect later turns FullRowSelect off; turning ColumnSelect off again
            // does not restore it.
            FullRowSelect = true;
            View = View.Details;
            AllowColumnReorder = true;
            // With OwnerDraw on, sub-item and header painting go through the two handlers below.
            // Column and row highlighting depend on this.
            OwnerDraw = true;
            this.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler( this.ListViewEx_DrawSubItem );
            this.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler( this.ListViewEx_DrawColumnHeader );
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			SelectedIndexChanged += new System.EventHandler(this.ListViewEx_SelectedIndexChanged);
			this.ResumeLayout(false);
		}
		#endregion

        // Properties
        /// <summary>
        /// Indicates whether ListViewItems may be edited with single or double click behavior
        /// </summary>
        /// <example>
        /// To edit single click, set DoubleClickActivation to False
        /// </example>
        [Description("Is Double Click required to edit a ListView Item")]
        [Category("ListViewEx")]
        public bool DoubleClickActivation
        {
            get { return m_doubleClickActivation; }
            set { m_doubleClickActivation = value; }
        }
        /// <summary>
        /// Enables selecting a column.  All items are selected when user selects ListViewItem in a column
        /// </summary>
        /// <example>
        /// To set Column Select
        ///	ColumnHeader header = new ColumnHeader();
        /// header.Text = "Options";
        ///	header.Width = 75; // Width in pixels
        ///	listView1.Columns.Add( header ); // Add Column Header
        /// ....
        ///	ListViewItem item = new ListViewItem( strings );
        ///	item.UseItemStyleForSubItems = false;  // <-- Required to select all subitems in a Column
        ///	for( int j=1; j&lt;5; j++ )
        ///	{
        ///	   item.SubItems[j].BackColor = System.Drawing.Color.White;  // <-- Required to select any items in a Column
        ///	   item.SubItems[j].Tag = new JavaType();
        ///	}
        /// listView1.Items.Add( item );
        /// </example>
        [Category("ListViewEx")]
        [Description("Select all items in a Column.  Must add each ListView Item with UseItemStyleForSubItems set.")]
        public bool ColumnSelect
        {
            get { return m_columnSelect; }
            set
            {
                m_columnSelect = value;
                // Full-row selection would highlight the whole row and hide the single-column
                // highlight.
                if( m_columnSelect )
                {
                    FullRowSelect = false;
                }
            }
        }
        /// <summary>
        /// Modify positioning on edit control to line up more closely with text
        /// </summary>
        [Category("ListViewEx")]
        [Description("Offset edit control to match text position")]
        public bool OffsetControl
        {
            get { return m_offsetControl; }
            set { m_offsetControl = value; }
        }
        /// <summary>
        /// Maintains at least one item selected
        /// </summary>
        [Category("ListViewEx")]
        [Description("Keep at least one listview item selected")]
        public bool KeepItemSelected
        {
            get { return m_keepItemSelected; }
            set { m_keepItemSelected = value; }
        }

        /// <summary>
        /// Get the selected column (when using ColumnSelect), must call OnMouseDown() first.
        /// </summary>
        [ToolboxItem( false )]
        public int SelectedColumn
        {
            // Reports 0, not the stored index, while ColumnSelect is off, even though header
            // clicks still update m_selectedColumn.
            get { return m_columnSelect ? m_selectedColumn : 0; }
        }

        /// <summary>
        /// Get the selected row, must call OnMoustDown first.
        /// </summary>
        [ToolboxItem( false )]
        public int SelectedRow
        {
            get { return m_selectedRow; }
        }

        /// <summary>
        /// Get the current column order of All items in the list view, including the header (the header is not scolled).
        /// Must call OnMouseDown() first.
        /// </summary>
        public int[] GetColumnOrder()
        {
            // Allocate memory to retrieve the column order array.
            IntPtr lpOrderArray = Marshal.AllocHGlobal( Marshal.SizeOf( typeof( int ) ) * this.Columns.Count );
            // Create and send the message
            IntPtr wParam = new IntPtr( this.Columns.Count );
            IntPtr lpArray = lpOrderArray;
            // The control fills lpArray with Columns.Count column indices in display order. After
            // the third of three columns is dragged to the front, the result is {2, 0, 1}.
            IntPtr retval = SendMessage( this.Handle, LVM_GETCOLUMNORDERARRAY, wParam, lpArray );
            // Now confirm. It must return non zero for success.
            if( retval == System.IntPtr.Zero )
            {
                // The buffer is freed on both paths. A zero return leaves the buffer unread, and
                // the caller gets null.
                Marshal.FreeHGlobal( lpOrderArray );
                return null;
            }
            // Copy the retrieved data into new array
            int[] columnIndices = new int[ this.Columns.Count ];
            Marshal.Copy( lpOrderArray, columnIndices, 0, Columns.Count );
            Marshal.FreeHGlobal( lpOrderArray );
            // Return order results.
            return columnIndices;
        }

        /// <summary>
        /// Use this to get a Sub Item at a given x, y.
        /// Must call OnMouseDown() first.
        /// </summary>
        public int GetSubItemAt( int x, int y, out ListViewItem item )
        {
            item = null;
            // Click on point
            item = this.GetItemAt( x, y );
            if( item != null )
            {
                // Get the sub items of the row
                int[] columns = this.GetColumnOrder();
                // Get the bounds of the sub rect
                Rectangle r = item.GetBounds( ItemBoundsPortion.Entire );
                // Process each item, including the main item
                int left = r.Left;
                // Walks the columns in display order, adding widths from the item's left edge,
                // which goes negative when the list is scrolled right. Example: display order {1,
                // 0}, widths 50 and 80, left 0, x 60. Column 1 covers 0-49 and column 0 covers
                // 50-129, so 0 is returned.
                for( int i = 0; i < columns.Length; i++ )
                {
                    ColumnHeader h = this.Columns[ columns[i] ];
                    if( x < left + h.Width )
                    {
                        // Returns the Columns index, not the display position.
                        return h.Index;
                    }
                    left += h.Width;
                }
            }
            // -1 when no row is under the point or x lies past the last column. In the second case
            // item stays set.
            return -1;
        }

        /// <summary>
        /// Use this to get the bounds for any subitem row in a listview.
        /// Must call OnMouseDown() first.
        /// </summary>
        /// <param name="Item">Row in List View to get bounds</param>
        /// <param name="SubItem">Sub Item of Row to get bounds of</param>
        public Rectangle GetSubItemBounds( ListViewItem Item, int SubItem )
        {
            // Uses the same display-order walk as GetSubItemAt. The rectangle is in list view
            // client coordinates, with the row's top and height.
            int[] columns = this.GetColumnOrder();
            Rectangle r = Rectangle.Empty;
            // SubItem is a Columns index, so it is checked against the column count.
            if( SubItem >= columns.Length )
                throw new IndexOutOfRangeException( "SubItem " + SubItem + " out of range" );
            if( Item == null )
                throw new ArgumentNullException( "Item" );
            // Initiate locations
            Rectangle lvIR = Item.GetBounds( ItemBoundsPortion.Entire );    // Left and top location of item
            int nLeft = lvIR.Left;                                          // Calculated left position
            // Find which column it is located on
            ColumnHeader ch;
            int i=0;
            for( ; i < columns.Length; i++ )
            {
                ch = this.Columns[columns[i]];
                if( ch.Index == SubItem )
                {
                    break;
                }
                nLeft += ch.Width;
            }
            r = new Rectangle( nLeft, lvIR.Top, Columns[columns[i]].Width, lvIR.Height );
            // Return layout
            return r;
        }

        /// <summary>
        /// Use this to get the bounds for any header in a listview.
        /// Must call OnMouseDown() if Location argument not set first.
        /// </summary>
        /// <param name="header">Header in List View to get bounds of, first Header is at index 0</param>
        public Rectangle GetHeaderBounds( int header )
        {
            int vLeft = 0;
            RECT c;
            c = new RECT();
            // Initiate locations
            IntPtr hdr = SendMessage( this.Handle, LVM_GETHEADER, 0, 0 );
            // The header window's screen rectangle supplies only the height.
            GetWindowRect( new HandleRef(null,hdr), out c );
            // Find which column it is located on
            for( int i = 0; i < header; i ++ )
            {
                // Widths are summed in Columns collection order, starting from x = 0. Example:
                // widths 60 and 90 give header 2 a left edge of 150.
                vLeft += this.Columns[i].Width;
            }
            // Return layout
            return new Rectangle( vLeft, 0, Columns[header].Width, c.Bottom - c.Top );
        }
        #endregion
        #region Protected Methods
        // Re-Position the Edit Control if visible
        /// <summary>
        /// Process windows messages, reposition edit control if visible.
        /// </summary>
        protected override void WndProc( ref System.Windows.Forms.Message msg )
        {
            switch( msg.Msg )
            {
                // The edit control is placed once, in its parent's coordinates, and does not
                // follow the list. Resizing or scrolling therefore ends the edit without accepting
                // the typed text.
                case WM_SIZE :
                case WM_HSCROLL:
                case WM_VSCROLL:
                    this.EndEditing( false );
                    break;
                case WM_NOTIFY :
                    // WM_NOTIFY's lParam points to an NMHDR; its code identifies the header
                    // notification.
                    NMHDR nmhdr = (NMHDR) Marshal.PtrToStructure( msg.LParam, typeof( NMHDR ) );
                    // Starting a column drag, or a header item change, also ends the edit without
                    // accepting it.
                    if( nmhdr.code == HDN_BEGINDRAG || nmhdr.code == HDN_ITEMCHANGINGA  )
                    {
                        this.EndEditing( false );
                    }
                    break;
            }
            // Every message, including those handled above, still reaches the base list view.
            base.WndProc( ref msg );
        }

        // Process mouse down to determine item selection for editing
        /// <summary>
        /// Track mouse down.
        /// </summary>
        protected override void OnMouseDown( MouseEventArgs e )
        {
            int xPoint = e.X;
            // Base handling runs first, so the native selection change is done before the hit test
            // below.
            base.OnMouseDown( e );
            // Control doesn't care about columns, it will catch an item even if slightly off of left side (so only top and bottom is used)
            if( !m_columnSelect )
            {
                // With x pinned to 1, the hit test finds the row at e.Y wherever the click fell
                // horizontally, including blank space right of the last column.
                xPoint = 1;
            }
            ListViewHitTestInfo hit = this.HitTest( xPoint, e.Y );
            if( hit.Item != null )
            {
                // Keep track of item that is clicked even if sub item is not hit tested
                m_selectedRow = hit.Item.Index;
                // Select entire column of items if m_ColumnSelect = true
                if( m_columnSelect )
                {
                    if( hit.SubItem != null )
                    {
                        for( int i=0; i<hit.Item.SubItems.Count; i++ )
                        {
                            Rectangle r = hit.Item.SubItems[i].Bounds;
                            // Matching on the left edge maps the hit sub-item back to its SubItems
                            // index. DrawSubItem compares that index against e.ColumnIndex.
                            if( r.Left == hit.SubItem.Bounds.Left )
                            {
                                m_selectedColumn = i;
                                // Refresh repaints at once so the new column highlight shows.
                                this.Refresh();
                                break;
                            }
                        }
                    }
                }
                else // Select entire row of items because m_SelectFullRow = true
                {
                    // A second hit test at the real x tells whether the click missed every cell.
                    // If it did, the row found at x = 1 is selected explicitly, so a click in
                    // blank space still selects a row.
                    ListViewHitTestInfo hitSpot = this.HitTest( e.X, e.Y );
                    if( hitSpot.Item == null )
                    {
                        m_selectedRow = hit.Item.Index;
                        hit.Item.Selected = true;
                    }
                }
            }
            else
            {
                // A miss on a non-empty list leaves m_selectedRow as it was.
                if( Items.Count <= 0 )
                {
                    m_selectedRow = -1;
                }
            }
        }

        /// <summary>
        /// Call SubItemClick Event.
        /// </summary>
        protected override void OnMouseUp( MouseEventArgs e )
        {
            base.OnMouseUp( e );
            // Sub Item Mouse up
            if( this.DoubleClickActivation == true )
            {
                // With DoubleClickActivation off, every mouse-up over a cell raises
                // SubItemClicked.
                return;
            }
            EditSubitemAt( new Point( e.X, e.Y ) );
        }

        /// <summary>
        /// Header selection click.
        /// </summary>
        protected override void OnColumnClick( ColumnClickEventArgs e )
        {
            base.OnColumnClick( e );
            // Call Header Event
            this.OnHeaderClicked( new HeaderEventArgs( e.Column ) );
        }

        /// <summary>
        /// Call SubItemClick Event.
        /// </summary>
        protected override void OnDoubleClick( EventArgs e )
        {
            base.OnDoubleClick( e );
            // Sub Item has been selected summon event
            if( this.DoubleClickActivation == false )
            {
                return;
            }
            // EventArgs carries no position, so the cursor position is read and converted to
            // client coordinates.
            Point clickPoint = this.PointToClient( Cursor.Position );
            EditSubitemAt( clickPoint );
        }
#endregion
        #region Private Methods

        // Support for Custom header
        private void ListViewEx_DrawColumnHeader( object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e )
        {
            // Headers keep native drawing under OwnerDraw.
            e.DrawDefault = true;
        }

        // Support for Column Select
        private void ListViewEx_DrawSubItem( object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e )
        {
            System.Drawing.Brush brush = null;
            if( m_columnSelect )
            {
                if( m_selectedColumn == e.ColumnIndex )
                {
                    // BackColor is written onto the sub-item itself, so the item keeps this color
                    // between paints; DrawBackground then fills with it.
                    e.SubItem.BackColor = System.Drawing.SystemColors.Highlight;
                    brush = System.Drawing.SystemBrushes.HighlightText;
                }
                else
                {
                    e.SubItem.BackColor = System.Drawing.SystemColors.Window;
                    brush = System.Drawing.SystemBrushes.ControlText;
                }
                e.DrawBackground();
                // Text is drawn left-aligned within the cell bounds, in the control's font.
                e.Graphics.DrawString(e.SubItem.Text, this.Font, brush, e.Bounds );
            }

            else if( m_keepItemSelected )
            {
                // Highlights the remembered row whether or not it is still selected. This keeps a
                // row marked after the selection is cleared.
                if( m_selectedRow == e.Item.Index )
                {
                    e.SubItem.BackColor = System.Drawing.SystemColors.Highlight;
                    brush = System.Drawing.SystemBrushes.HighlightText;
                }
                else
                {
                    e.SubItem.BackColor = System.Drawing.SystemColors.Window;
                    brush = System.Drawing.SystemBrushes.ControlText;
                }
                e.DrawBackground();
                e.Graphics.DrawString(e.SubItem.Text, this.Font, brush, e.Bounds );
            }
            else
            {
                // Neither mode is on, so the list view paints the sub-item itself.
                e.DrawDefault = true;
            }
        }

        private void ListViewEx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if( this.SelectedItems != null && this.SelectedItems.Count > 0 )
            {
                // Only the first selected item is tracked; an empty selection keeps the previous
                // row.
                m_selectedRow = this.SelectedItems[0].Index;
            }
        }

        // Test if a sub item is clicked
        private void EditSubitemAt( System.Drawing.Point p )
        {
            ListViewItem item;
            int subItem = GetSubItemAt( p.X, p.Y, out item );
            // Clicks outside every cell raise no event.
            if( subItem >= 0 )
            {
                OnSubItemClicked( new SubItemEventArgs( item, subItem ) );
            }
        }

        // Determine begin edit event
        /// <summary>
        /// Call the important occurance event when sub item begins editing.
        /// </summary>
        protected void OnSubItemBeginEditing( SubItemEventArgs e )
        {
            if( m_subItemBeginEditing != null )
            {
                m_subItemBeginEditing( this, e );
            }
        }

        // Determine when end editing
        /// <summary>
        /// Call the important occurance event when sub item finishes editing.
        /// </summary>
        protected void OnSubItemEndEditing( SubItemEndEditingEventArgs e )
        {
            if( m_subItemEndEditing != null )
            {
                m_subItemEndEditing( this, e );
            }
        }

        // Determine when end of header select is called
        /// <summary>
        /// Call the important occurance event when sub item is clicked.
        /// </summary>
        protected void OnSubItemClicked( SubItemEventArgs e )
        {
            if( m_subItemClicked != null )
            {
                m_subItemClicked( this, e );
            }
        }

        // Control starting the edit control
        /// <summary>
        /// Start Editing a ListViewItem.
        /// </summary>
        /// <param name="c">Editing Control</param>
        /// <param name="Item">ListView item to edit</param>
        /// <param name="SubItem">Subitem</param>
        public void StartEditing( System.Windows.Forms.Control c, System.Windows.Forms.ListViewItem Item, int SubItem )
        {
            // Call Begin Edit Event for use to determine when and what should start edit
            OnSubItemBeginEditing( new SubItemEventArgs( Item, SubItem ) );
            // Get Bounds where edit control should go
            Rectangle r = GetSubItemBounds( Item, SubItem );
            // Left most item is -1 so reset it to 0 for grabbing bounds
            if( r.X < 0 )
            {
                // Clip at the left edge. Example: X -20 and width 100 become X 0 and width 80.
                r.Width += r.X;     // Subtract negative valute by adding
                r.X = 0;
            }
            // Don't let the edit control go outside the listview
            if( r.X + r.Width > this.Width )
            {
                // Clip at the right edge. Example: list width 300, X 250 and width 100 become
                // width 50.
                r.Width = this.Width - r.Left;
            }
            // Converts from list client coordinates to the list's parent.
            r.Offset( this.Left, this.Top );
            // Get the control locations
            System.Drawing.Point p = new System.Drawing.Point( 0, 0 );
            System.Drawing.Point p1 = this.Parent.PointToScreen( p );
            System.Drawing.Point p2 = c.Parent.PointToScreen( p );
            // Then converts into c's parent, using the difference between the two parents' screen
            // origins. Example: list parent at screen (100, 200) and c's parent at (90, 150) shift
            // the rectangle by (10, 50). Both this.Parent and c.Parent must be set.
            r.Offset( p1.X - p2.X, p1.Y - p2.Y );
            // Offset edit control to better fit the text positon - this is not perfect but close
            if( this.m_offsetControl )
            {
                // Pixel nudges that line the editor's text up with the cell text.
                if( c is TextBox )
                {
                    r.Height = r.Height + 3;
                    r.X = r.X + 6;
                }
                else if ( c is ComboBox )
                {
                    r.X = r.X + 4;
                    r.Y = r.Y - 2;
                }
            }
            else
            {
                if( c is TextBox )
                {
                    r.Height = r.Height + 3;
                }
            }
            // Setup control to edit text as needed for items and subitems
            c.Bounds = r;
            // An out-of-range SubItem leaves c.Text as it was.
            if( SubItem >= 0 && SubItem < Item.SubItems.Count )
            {
                c.Text = Item.SubItems[ SubItem ].Text;
            }
            c.Visible = true;
            c.BringToFront();
            // Focus comes after the control is made visible, since a hidden control cannot take
            // focus.
            c.Focus();
            m_editingControl = c;
            // Handlers are added on every start and removed only when EndEditing closes the edit.
            // Each start must be paired with a closing end, or handlers stack up on a reused
            // control.
            m_editingControl.Validating += new System.ComponentModel.CancelEventHandler( m_editingControl_Validating );
            m_editingControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.m_editingControl_KeyPress );
            // Keep track of Edit item/sub item for use in EndEdit
            m_editItem = Item;
            // Recorded last, after the begin event has run, for EndEditing to write the result
            // back to.
            m_editSubItem = SubItem;
        }

        private void m_editingControl_Validating( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // Keeps focus in the editor while a handler keeps Cancel set on an accepting end.
            e.Cancel = !this.EndEditing(true);
        }

        private void m_editingControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)27 : // Escape
                    // Escape always closes the edit, leaving the original text unless a handler
                    // changes DisplayText.
                    this.EndEditing( false );
                    break;
                case (char)13 : // Return
                    // Handled stops the Return character from reaching the editor.
                    e.Handled = true;
                    this.EndEditing( true );
                    break;
            }
        }

        /// <summary>
        /// End editing event on current edit listview item (call only once a StartEditing is called, this utilizes Editing time variables).
        /// </summary>
        /// <remarks>
        /// Remember SubItemEndEditingEventArgs.Cancel is set to true in the Begin Edit Event, this must be set to false and call EndEditing again for edit to take place.
        /// </remarks>
        public bool EndEditing( bool acceptChanges )
        {
            if( this.m_editingControl != null )
            {
                // Call EndEdit Event for user to determine where and what to process on the edit control
                SubItemEndEditingEventArgs e = new SubItemEndEditingEventArgs( m_editItem, m_editSubItem, acceptChanges ? m_editingControl.Text : m_editItem.SubItems[ m_editSubItem ].Text, !acceptChanges );
                OnSubItemEndEditing( e );
                // When acceptChanges = false, meaning don't change the item, process anyway because the event 
                // sets the user item to what it should be if it has been changed (SET).
                // Handle Cancel - User cancels in begin edit event until they decide it's okay to edit
                if( !e.Cancel || !acceptChanges )
                {
                    // Reached unless a handler set Cancel on an accepting end; a discarding end
                    // always closes. Handlers come off before the control is hidden, so the focus
                    // change from hiding does not call back in through Validating. Removing with
                    // new delegate instances works because delegates compare by target and method.
                    m_editingControl.Validating -= new System.ComponentModel.CancelEventHandler(m_editingControl_Validating);
                    m_editingControl.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(m_editingControl_KeyPress);
                    m_editingControl.Visible = false;
                    // The control is only hidden here; the caller still owns it.
                    m_editingControl = null;
                    if( m_editItem != null )
                    {
                        // Set what the user what the edited item to be
                        if( m_editSubItem >= 0 && m_editSubItem < m_editItem.SubItems.Count )
                        {
                            // DisplayText is written back when discarding too, so a handler may
                            // replace the text either way.
                            m_editItem.SubItems[ m_editSubItem ].Text = e.DisplayText;
                        }
                    }
                    m_editItem = null;
                    m_editSubItem = -1;
                    return true;
                }
                // The edit stays open and the caller gets false.
                return false;
            }
            else
            {
                // With no cell edit open, a header edit is ended instead. Returns true when
                // nothing is open at all.
                if( m_editingHeaderControl != null )
                    return this.EndHeaderEditing( acceptChanges );
                return true;
            }
        }

        // Determine begin edit event
        /// <summary>
        /// Call the important occurance event when header begins editing.
        /// </summary>
        protected void OnHeaderBeginEditing( HeaderEventArgs e )
        {
            if( m_headerBeginEditing != null )
            {
                m_headerBeginEditing( this, e );
            }
        }

        // Determine when end editing
        /// <summary>
        /// Call the important occurance event when header finishes editing.
        /// </summary>
        protected void OnHeaderEndEditing( HeaderEndEditingEventArgs e )
        {
            if( m_headerEndEditing != null )
            {
                m_headerEndEditing( this, e );
            }
        }

        // Determine when end of sub select is called
        /// <summary>
        /// Call the important occurance event when header is clicked.
        /// </summary>
        protected void OnHeaderClicked( HeaderEventArgs e )
        {
            if( m_headerClicked != null )
            {
                m_headerClicked( this, e );
            }
            // Set after the handlers run, so HeaderClicked handlers still see the previous column.
            this.m_selectedColumn = e.Header;
            this.Invalidate();
        }

        // Control starting the edit control
        /// <summary>
        /// Start editing a header column.
        /// </summary>
        public void StartHeaderEditing( System.Windows.Forms.Control c, int header )
        {
            // Same placement steps as StartEditing, but the bounds come from GetHeaderBounds.
            OnHeaderBeginEditing( new HeaderEventArgs( header ) );
            Rectangle r = GetHeaderBounds( header );
            // Left most item is -1 so reset it to 0 for grabbing bounds
            if( r.X < 0 )
            {
                r.Width += r.X;     // Subtract negative valute by adding
                r.X = 0;
            }
            // Don't let the edit control go outside the listview
            if( r.X + r.Width > this.Width )
            {
                r.Width = this.Width - r.Left;
            }
            r.Offset( this.Left, this.Top );
            // Get the control locations
            System.Drawing.Point p = new System.Drawing.Point( 0, 0 );
            System.Drawing.Point p1 = this.Parent.PointToScreen( p );
            System.Drawing.Point p2 = c.Parent.PointToScreen( p );
            r.Offset( p1.X - p2.X, p1.Y - p2.Y );
            // Offset edit control to better fit the text positon - this is not perfect but close
            if( this.m_offsetControl )
            {
                if( c is TextBox )
                {
                    r.Height = r.Height + 3;
                    r.X = r.X + 6;
                }
                else if ( c is ComboBox )
                {
                    r.X = r.X + 4;
                    r.Y = r.Y - 2;
                }
            }
            // Setup control to edit text as needed for items and subitems
            c.Bounds = r;
            c.Text = this.Columns[ header ].Text;
            c.Visible = true;
            c.BringToFront();
            c.Focus();
            m_editingHeaderControl = c;
            m_editingHeaderControl.Validating += new CancelEventHandler( m_editingHeaderControl_Validating );
            m_editingHeaderControl.KeyPress += new KeyPressEventHandler( this.m_editingHeaderControl_KeyPress );
            // Keep track of Edit item/sub item
            m_editHeader = header;
        }

        private void m_editingHeaderControl_Validating( object sender, System.ComponentModel.CancelEventArgs e )
        {
            e.Cancel = !this.EndHeaderEditing(true);
        }

        private void m_editingHeaderControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)27 : // Escape
                    this.EndHeaderEditing( false );
                    break;
                case (char)13 : // Return
                    e.Handled = true;
                    this.EndHeaderEditing( true );
                    break;
            }
        }

        /// <summary>
        /// Finish editing a header column.
        /// </summary>
        public bool EndHeaderEditing( bool acceptChanges )
        {
            if( this.m_editingHeaderControl != null )
            {
                // Call EndEdit Event for user to determine where and what to process in the edit control
                HeaderEndEditingEventArgs e = new HeaderEndEditingEventArgs( m_editHeader, acceptChanges ? m_editingHeaderControl.Text : this.Columns[ m_editHeader ].Text, !acceptChanges );
                OnHeaderEndEditing( e );
                // When acceptChanges = false, meaning don't change the item, process anyway because the event 
                // sets the user item to what it should be if it has been changed.
                // Handle Cancel - User cancels in begin edit event until they decide it's okay to edit
                if( !e.Cancel || !acceptChanges )
                {
                    m_editingHeaderControl.Validating -= new CancelEventHandler( m_editingHeaderControl_Validating );
                    m_editingHeaderControl.KeyPress -= new KeyPressEventHandler( this.m_editingHeaderControl_KeyPress );
                    m_editingHeaderControl.Visible = false;
                    m_editingHeaderControl = null;
                    // Set what the user item to be
                    this.Columns[ m_editHeader ].Text = e.DisplayText;
                    m_editHeader = -1;
                    return true;
                }
                return false;
            }
            else
            {
                // With no header edit open, a cell edit is ended instead. Returns true when
                // nothing is open.
                if( m_editingControl != null )
                    return this.EndEditing( acceptChanges );
                return true;
            }
        }
        #endregion
    }
    #endregion
    #region Event Callback Methods
    /// <summary>
    /// Raised when a SubItem has been clicked or end edited
    /// </summary>
    public delegate void SubItemEventHandler( object sender, SubItemEventArgs e );

    /// <summary>
    /// Raised when a SubItem has ended the edit timeframe before it told to by the user call to EndEdit
    /// </summary>
    public delegate void SubItemEndEditingEventHandler( object sender, SubItemEndEditingEventArgs e );

    /// <summary>
    /// Raised once a header has called end edit and event 
    /// </summary>
    public delegate void HeaderEventHandler( object sender, HeaderEventArgs e );

    /// <summary>
    /// Raised once a header has ended the edit
    /// </summary>
    public delegate void HeaderEndEditingEventHandler( object sender, HeaderEndEditingEventArgs e );
    #endregion
    #region Event Arguments
    /// <summary>
    /// Provides event data on Begin edit action or Click action
    /// </summary>
    public class SubItemEventArgs : System.EventArgs
    {
        private System.Windows.Forms.ListViewItem m_item;
        /// <summary>
        /// Index into Item.SubItems; it matches the Columns index that GetSubItemAt returns.
        /// </summary>
        private int m_subItemIndex = -1;

        /// <summary>
        /// Constructor for SubItemEventArgs passing a ListView item and subItem in the row
        /// </summary>
        /// <param name="item"></param>
        /// <param name="subItem"></param>
        public SubItemEventArgs( System.Windows.Forms.ListViewItem item, int subItem )
        {
            m_item = item;
            m_subItemIndex = subItem;
        }

        /// <summary>
        /// Gets the ListView Item
        /// </summary>
        public System.Windows.Forms.ListViewItem Item
        {
            get{ return m_item; }
        }

        /// <summary>
        /// Gets the Sub Item index
        /// </summary>
        public int SubItem
        {
            get{ return m_subItemIndex; }
        }
    }

    /// <summary>
    /// Provides event data on Sub Item End Edit event
    /// </summary>
    public class SubItemEndEditingEventArgs : SubItemEventArgs
    {
        private string m_text = String.Empty;
        /// <summary>
        /// The constructor always overwrites this default. EndEditing passes !acceptChanges.
        /// </summary>
        private bool m_cancel = true;

        /// <summary>
        /// Constructor for SubItemEndEditingEventArgs
        /// </summary>
        /// <remarks>
        /// If Cancel property is true, the edit is cancelled, otherwise it's allowed.  Changes to the edited live inline text should be made to the DisplayText property.
        /// </remarks>
        /// <param name="item">ListView Item to start edit mode</param>
        /// <param name="subItem">Sub Item in above ListView Item</param>
        /// <param name="display">Edit effect on item list</param>
        /// <param name="cancel">Whether begin edit event occured and was cancelled.</param>
        public SubItemEndEditingEventArgs( System.Windows.Forms.ListViewItem item, int subItem, string display, bool cancel ) : base( item, subItem )
        {
            m_text = display;
            m_cancel = cancel;
        }

        /// <summary>
        /// Gets or Sets the string that must be diplayed as the Sub Item
        /// </summary>
        public string DisplayText
        {
            get{ return m_text; }
            set{ m_text = value; }
        }

        /// <summary>
        /// Gets the Cancel status of the edit event of a sub item
        /// </summary>
        /// <remarks>
        /// When Cancel property is false, edit action is allowed.  Otherwise it's cancelled.
        /// </remarks>
        public bool Cancel
        {
            get{ return m_cancel; }
            // Setting true on an accepting end keeps the editor open. The value is ignored on a
            // discarding end.
            set{ m_cancel = value; }
        }
    }

    /// <summary>
    /// Provides event data on Select or Edit action on a Header item
    /// </summary>
    public class HeaderEventArgs : System.EventArgs
    {
        private int m_headerIndex = -1;

        /// <summary>
        /// Constructor for HeaderEventArgs
        /// </summary>
        public HeaderEventArgs( int header )
        {
            m_headerIndex = header;
        }

        /// <summary>
        /// Gets the Header item
        /// </summary>
        public int Header
        {
            get{ return m_headerIndex; }
        }
    }

    /// <summary>
    /// Provides event data on Edit end event on a header item
    /// </summary>
    public class HeaderEndEditingEventArgs : HeaderEventArgs
    {
        private string m_text = String.Empty;
        private bool m_cancel = true;

        /// <summary>
        /// Constructor for HeaderEndEditingEventArgs
        /// </summary>
        /// <remarks>
        /// If Cancel property is true, the edit is cancelled, otherwise it's allowed.  Changes to the edited live inline text should be made to the DisplayText property.
        /// </remarks>
        /// <param name="header">Header item in ListView to start edit mode</param>
        /// <param name="display">Edit effect on item list</param>
        /// <param name="cancel">Whether begin edit event occured and was cancelled.</param>
        public HeaderEndEditingEventArgs( int header, string display, bool cancel ) : base( header )
        {
            m_text = display;
            m_cancel = cancel;
        }

        /// <summary>
        /// Gets or Sets the value of the header item that is being edited
        /// </summary>
        public string DisplayText
        {
            get{ return m_text; }
            set{ m_text = value; }
        }

        /// <summary>
        /// Gets the cancel status of the edit event of a header
        /// </summary>
        /// <remarks>
        /// When Cancel property is false, edit action is allowed.  Otherwise it's cancelled.
        /// </remarks>
        public bool Cancel
        {
            get{ return m_cancel; }
            // Setting true on an accepting end keeps the header editor open. The value is ignored
            // on a discarding end.
            set{ m_cancel = value; }
        }
    }
    #endregion
}
