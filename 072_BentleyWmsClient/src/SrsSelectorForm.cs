/*
 * Shows a dialog listing BaseGCSWrapper entries and returns the one the user picks. The
 * constructor calls InitializeComponent, which loads saved preferences into a FormLayout so the
 * size, position and column widths start where they were last left, then builds and lays out the
 * controls. It then fills the list with only the allowed entries, each row tagged with its
 * wrapper, and preselects the initial entry. SelectedSRS reads the tag of the selected row back
 * out. On disposal the current size, position and column widths are written back to the same
 * preference record.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bentley.WmsClient
    {
    public class SrsSelectorForm : Bentley.MicroStation.WinForms.Adapter
        {
        /// <summary>
        /// The list fills the client area above the bottom panel, which holds the OK and Cancel
        /// buttons; DoLayout sets all of these positions.
        /// </summary>
        Panel                               m_bottomPanel;
        System.Windows.Forms.ListView      m_listView;
        Button                              m_okButton;
        Button                              m_cancelButton;

        /// <summary>
        /// BTN_Y is the buttons' vertical offset inside the bottom panel. The panel width of 300 is
        /// only a starting value, because DoLayout replaces it with the client width right after
        /// setting it.
        /// </summary>
        static int BTN_Y            = 12;
        static int BOTTOMPANELWIDTH = 300;
        static int BOTTOMPANELHEIGHT = 40;

        /// <summary>
        /// Both values are passed unchanged to LoadUserPrefs and SaveUserPrefs, so the layout saved
        /// on disposal is the one read at the next construction.
        /// </summary>
        const uint UserPrefId             = 1465075056;
        const uint CurrentUserPrefVersion = 4;

        /// <summary>
        /// Column indexes in the list, set to 0 through 6 in InitializeSrsViewList; m_nColumns is
        /// their count. SaveLayout skips any index below zero, and SetSrsInfo subtracts one from
        /// each index to place the sub-items.
        /// </summary>
        int m_srsDescriptionColumn;
        int m_srsNameColumn;
        int m_srsUnitsColumn;
        int m_nColumns;
        int m_minLatColumn;
        int m_maxLatColumn;
        int m_minLongColumn;
        int m_maxLongColumn;


    /// <summary>
    /// Holds the dialog geometry: the constructor sets defaults, and ApplyUserPrefs overwrites any
    /// that have a saved value.
    /// </summary>
    private class FormLayout
        {
        public System.Drawing.Size      FormSize;
        public System.Drawing.Point     FormLocation;
        public int                      NameColumnWidth;
        public int                      DescriptionColumnWidth;
        public int                      UnitsColumnWidth;
        public int                      MinGCSColumnWidth;
        public int                      MaxGCSColumnWidth;
        public int                      MinLatColumnWidth;
        public int                      MinLongColumnWidth;
        public int                      MaxLatColumnWidth;
        public int                      MaxLongColumnWidth;


        public FormLayout ()
            {
            FormSize                = new System.Drawing.Size (900,600);
            FormLocation            = new System.Drawing.Point (100,100);
            NameColumnWidth         = 140;
            DescriptionColumnWidth  = 140;
            UnitsColumnWidth        = 80;
            MinLatColumnWidth       = 120;
            MinLongColumnWidth      = 120;
            MaxLatColumnWidth       = 120;
            MaxLongColumnWidth      = 120;
            }

        /// <summary>
        /// Each value is parsed with Convert.ToInt32, which gives 0 for a null string and throws
        /// FormatException for non-numeric text; that exception leaves the constructor, whose
        /// finally block then disposes the form. Only the form size and position and the name,
        /// description and units widths are read here. Other keys, including the latitude and
        /// longitude widths that SaveLayout writes, are ignored, so those columns start at their
        /// defaults.
        /// </summary>
        public void ApplyUserPrefs (System.Collections.Hashtable prefs)
            {
            String  value;

            foreach (System.Collections.DictionaryEntry entry in prefs)
                {
                string  key   = entry.Key as string;
                value = entry.Value as string;

                if      (key.Equals ("FormWidth"))
                    FormSize.Width = Convert.ToInt32(value);
                else if (key.Equals ("FormHeight"))
                    FormSize.Height = Convert.ToInt32(value);
                else if (key.Equals ("FormX"))
                    FormLocation.X = Convert.ToInt32(value);
                else if (key.Equals ("FormY"))
                    FormLocation.Y = Convert.ToInt32(value);
                else if (key.Equals ("NameColumnWidth"))
                    NameColumnWidth = Convert.ToInt32(value);
                else if (key.Equals ("DescriptionColumnWidth"))
                    DescriptionColumnWidth = Convert.ToInt32(value);
                else if (key.Equals ("UnitsColumnWidth"))
                    UnitsColumnWidth = Convert.ToInt32(value);
                }
            }
        }

        
    /// <summary>
    /// Writes each value as a decimal string under the key names that ApplyUserPrefs looks for. A
    /// column width is stored only when its index is zero or more; after InitializeSrsViewList all
    /// seven indexes are 0 to 6, so all seven widths are written.
    /// </summary>
    private void SaveLayout (Hashtable ht)
        {
        int             height;
        int             x;
        int             y;
        int             columnWidth;
                
        System.Drawing.Size     size = this.Size;
        ht["FormWidth"] = size.Width.ToString ();
        height = size.Height;
        ht["FormHeight"] = height.ToString ();
            
        System.Drawing.Point    p = Location;
        x = p.X;
        ht["FormX"] = x.ToString ();
        p = Location;
        y = p.Y;
        ht["FormY"] = y.ToString ();

        ListView.ColumnHeaderCollection columns = m_listView.Columns;
        int toBeRemoved;
        if (0 <= (toBeRemoved = m_srsNameColumn))
            {
            columnWidth = columns[toBeRemoved].Width;
            ht["NameColumnWidth"] = columnWidth.ToString ();
            }
        
        if (0 <= (toBeRemoved = m_srsDescriptionColumn))
            {
            columnWidth = columns[toBeRemoved].Width;
            ht["DescriptionColumnWidth"] = columnWidth.ToString ();
            }
        
        if (0 <= (toBeRemoved = m_srsUnitsColumn))
            {
            columnWidth = columns[toBeRemoved].Width;
            ht["UnitsColumnWidth"] = columnWidth.ToString ();
            }
        
        if (0 <= (toBeRemoved = m_minLatColumn))
            {
            columnWidth = columns[toBeRemoved].Width;
            ht["MinLatColumnWidth"] = columnWidth.ToString ();
            }
        
        if (0 <= (toBeRemoved = m_maxLatColumn))
            {
            columnWidth = columns[toBeRemoved].Width;
            ht["MaxLatColumnWidth"] = columnWidth.ToString ();
            }
        
        if (0 <= (toBeRemoved = m_minLongColumn))
            {
            columnWidth = columns[toBeRemoved].Width;
            ht["MinLongColumnWidth"] = columnWidth.ToString ();
            }
        
        if (0 <= (toBeRemoved = m_maxLongColumn))
            {
            columnWidth = columns[toBeRemoved].Width;
            ht["MaxLongColumnWidth"] = columnWidth.ToString ();
            }
        }

    /// <summary>
    /// Size must be set before ClientSize is read, because the panel and list positions are derived
    /// from the client area. Example with a client area of 800 by 561 and buttons 96 wide: the
    /// panel spans all 800 pixels at top 521, Cancel sits at x 684 (800-20-96), OK at x 574
    /// (684-96-14), and the list is 519 high (521-0-2). The anchors then keep the buttons at the
    /// right edge and the panel at the bottom while the list stretches as the form is resized.
    /// </summary>
    private void DoLayout (FormLayout layout)
        {
        Size            = layout.FormSize;
        Location        = layout.FormLocation;

        int             height;

        System.Drawing.Size     clientSize = ClientSize;
        m_bottomPanel.Size      = new System.Drawing.Size (BOTTOMPANELWIDTH, BOTTOMPANELHEIGHT);
        m_bottomPanel.Top       = clientSize.Height - m_bottomPanel.Height;
        m_bottomPanel.Width     = clientSize.Width;
        // Only OK's width is read after this call, and the positions below use that width for both
        // buttons.
        Utilities.SetButtonWidths (new Button[] { m_okButton, m_cancelButton }, m_okButton.Height, 96);
        int buttonWidth = m_okButton.Width;
        
        int buttonXPos = m_bottomPanel.Width - 20 - buttonWidth;
        m_cancelButton.Location = new System.Drawing.Point (buttonXPos, BTN_Y);
        m_okButton.Location     = new System.Drawing.Point (buttonXPos - buttonWidth - 14, BTN_Y);

        m_cancelButton.Anchor   = System.Windows.Forms.AnchorStyles.Right;
        m_okButton.Anchor       = System.Windows.Forms.AnchorStyles.Right;
        m_bottomPanel.Anchor    = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
        
        m_listView.Top = 0;
        m_listView.Left = 0;
        m_listView.Width = m_bottomPanel.Width;
        height = m_bottomPanel.Top - m_listView.Top - 2;
        m_listView.Height = height;

        m_listView.Anchor   = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        m_listView.View     = System.Windows.Forms.View.Details;
        }

    /// <summary>
    /// The header argument is a localization key passed to WmsClientLocalization, not display text.
    /// The new header is stored at columnIndex, so the array must already have that many slots.
    /// </summary>
    private void SetColumn (ColumnHeader[] listColumns, int columnIndex, string header, int width)
        {
        listColumns[columnIndex] = new ColumnHeader();
        listColumns[columnIndex].Text = WmsClientLocalization.GetLocalizedString (header);
        listColumns[columnIndex].Width = width;
        }

    /// <summary>
    /// Wires the selection, double-click and button events and builds the seven columns in index
    /// order 0 to 6; SetSrsInfo and SaveLayout both depend on this order. OK starts disabled, and
    /// only SetListViewButtons enables it once a row is selected.
    /// </summary>
    private void InitializeSrsViewList (FormLayout layout)
        {
        // The list is not docked, so the Top, Left, Width, Height and Anchor values that DoLayout
        // sets later on the list take effect.
        m_listView.Dock                 = DockStyle.None;
        m_listView.View                 = System.Windows.Forms.View.Details;
        m_listView.HideSelection        = false;
        m_listView.MultiSelect          = false;
        m_listView.FullRowSelect        = true;

        m_okButton.Enabled              = false;
        m_cancelButton.Enabled          = true;
        
        AcceptButton = m_okButton;
        CancelButton = m_cancelButton;

        m_listView.SelectedIndexChanged += new System.EventHandler (ListViewSelectedIndexChanged);
        m_listView.DoubleClick          += new System.EventHandler (ListViewDoubleClick);

        EventHandler buttonClicked = new System.EventHandler (ListViewButtonClicked);

        m_okButton.Click                += buttonClicked;
        m_cancelButton.Click            += buttonClicked;

        m_srsNameColumn                 = 0;
        m_srsDescriptionColumn          = 1;
        m_srsUnitsColumn                = 2;
        m_minLatColumn                  = 3;
        m_maxLatColumn                  = 4;
        m_minLongColumn                 = 5;
        m_maxLongColumn                 = 6;
        m_nColumns                      = 7;

        // AddRange adds the headers in array order, so each column's array slot becomes its
        // position in the list.
        ColumnHeader [] listColumns = new ColumnHeader[7];

        SetColumn (listColumns, 0, "Name", layout.NameColumnWidth);
        SetColumn (listColumns, m_srsDescriptionColumn, "Description", layout.DescriptionColumnWidth);
        SetColumn (listColumns, m_srsUnitsColumn, "Units", layout.UnitsColumnWidth);
        SetColumn (listColumns, m_minLatColumn, "MinimumLatitude", layout.MinLatColumnWidth);
        SetColumn (listColumns, m_maxLatColumn, "MaximumLatitude", layout.MaxLatColumnWidth);
        SetColumn (listColumns, m_minLongColumn, "MinimumLongitude", layout.MinLongColumnWidth);
        SetColumn (listColumns, m_maxLongColumn, "MaximumLongitude", layout.MaxLongColumnWidth);

        m_listView.Columns.AddRange (listColumns);
        }

    /// <summary>
    /// Column 0 holds the item's own text, so each other column's sub-item goes into slot column-1
    /// of a six-element array. The description at column 1 lands in slot 0, and the maximum
    /// longitude at column 6 lands in slot 5. The parameters list minimum latitude before minimum
    /// longitude, but the columns run minimum then maximum latitude, so each value is matched to
    /// its column by name. A null name, description or units value becomes an empty string; the
    /// four range strings are passed on as given.
    /// </summary>
    private ListViewItem SetSrsInfo (String srsName, String srsDescription, String srsUnits, string minimumLatitude, string minimumLongitude, string maximumLatitude, string maximumLongitude)
        {
        if (null == srsName)
            srsName = String.Empty;

        if (null == srsDescription)
            srsDescription = String.Empty;

        if (null == srsUnits)
            srsUnits = String.Empty;

        ListViewItem            srsItem = new ListViewItem (srsName);

        ListViewItem.ListViewSubItem[]  subItems = new ListViewItem.ListViewSubItem[m_nColumns-1];

        subItems[m_srsDescriptionColumn-1] = new ListViewItem.ListViewSubItem (srsItem, srsDescription);
        subItems[m_srsUnitsColumn - 1] = new ListViewItem.ListViewSubItem (srsItem, srsUnits);
        subItems[m_minLatColumn - 1] = new ListViewItem.ListViewSubItem (srsItem, minimumLatitude);
        subItems[m_maxLatColumn - 1] = new ListViewItem.ListViewSubItem (srsItem, maximumLatitude);
        subItems[m_minLongColumn - 1] = new ListViewItem.ListViewSubItem (srsItem, minimumLongitude);
        subItems[m_maxLongColumn - 1] = new ListViewItem.ListViewSubItem (srsItem, maximumLongitude);
        
        srsItem.SubItems.AddRange (subItems);

        return srsItem;
        }



    /// <summary>
    /// Replaces all rows. Entries whose Allowed is false are left out, so SelectedSRS can never
    /// return them. Each row's Tag keeps its wrapper, which SelectSRS and SelectedSRS use to map
    /// rows back to objects.
    /// </summary>
    private void PopulateListView (BaseGCSWrapper[] srss)
        {
        m_listView.Items.Clear();
        for (int i=0; i < srss.Length; i++)
            {
            BaseGCSWrapper          srs = srss[i];

            if (srs.Allowed)
                {
                ListViewItem        srsItem = SetSrsInfo (srs.Name, srs.Description, srs.Units, GeoUtilities.LatitudeToString (srs.MinimumLatitude), GeoUtilities.LongitudeToString (srs.MinimumLongitude), 
                                                GeoUtilities.LatitudeToString (srs.MaximumLatitude), GeoUtilities.LongitudeToString (srs.MaximumLongitude));
                srsItem.Tag         = srs;
                m_listView.Items.Add (srsItem);
                }
            }
        }

    /// <summary>
    /// Called at the end of InitializeComponent, while the list is still empty, and on every
    /// selection change, so OK is enabled exactly when a row is selected.
    /// </summary>
    private void SetListViewButtons ()
        {
        bool itemActive             = (0 < m_listView.SelectedIndices.Count);

        m_okButton.Enabled         = itemActive;
        }

    /// <summary>
    /// When the dialog is shown with ShowDialog, setting DialogResult closes it and returns OK,
    /// just as pressing the button would.
    /// </summary>
    private void ListViewDoubleClick (System.Object sender, System.EventArgs e)
        {
        DialogResult = DialogResult.OK;
        }

    private void ListViewSelectedIndexChanged (Object sender, EventArgs e)
        {
        SetListViewButtons ();
        }

    private void ListViewButtonClicked (Object sender, EventArgs e)
        {
        System.Windows.Forms.ListView.SelectedListViewItemCollection collection = m_listView.SelectedItems;
        }

    /// <summary>
    /// Tag is typed object, so == compares references: only the same wrapper instance that was
    /// passed to PopulateListView matches. A null, unlisted or disallowed initialSRS selects
    /// nothing, and OK stays disabled.
    /// </summary>
    private void SelectSRS (BaseGCSWrapper srs)
        {
        foreach (ListViewItem item in m_listView.Items)
            {
            if (item.Tag == srs)
                {
                item.Selected = true;
                break;
                }
            }
        }

    /// <summary>
    /// Preferences are loaded and applied before the columns are created, so the saved widths are
    /// used. Controls are added to the form before DoLayout runs, and layout is suspended around
    /// these steps so the new positions are applied together on resume.
    /// </summary>
    private void InitializeComponent ()
        {
        m_bottomPanel                           = new Panel();
        m_okButton                              = new System.Windows.Forms.Button();
        m_cancelButton                          = new System.Windows.Forms.Button();
        m_listView                              = new System.Windows.Forms.ListView();

        FormLayout formLayout                   = new FormLayout ();
        Hashtable userPrefs                     = Utilities.LoadUserPrefs (UserPrefId, CurrentUserPrefVersion);

        formLayout.ApplyUserPrefs (userPrefs);

        InitializeSrsViewList (formLayout);

        // Each button's DialogResult closes the dialog with that result when the button is
        // clicked, so no click handler has to set it.
        m_okButton.DialogResult                 = System.Windows.Forms.DialogResult.OK;
        m_okButton.TabIndex                     = 10;
        m_okButton.Text                         = WmsClientLocalization.GetLocalizedString ("Ok");

        m_cancelButton.DialogResult             = System.Windows.Forms.DialogResult.Cancel;
        m_cancelButton.TabIndex                 = 11;
        m_cancelButton.Text                     = WmsClientLocalization.GetLocalizedString ("Cancel");

        SuspendLayout ();

        m_bottomPanel.SuspendLayout ();

        m_bottomPanel.Controls.Add (m_okButton);
        m_bottomPanel.Controls.Add (m_cancelButton);

        Controls.Add (m_bottomPanel);

        Controls.Add (m_listView);

        DoLayout (formLayout);

        m_bottomPanel.ResumeLayout();
        ResumeLayout ();

        SetListViewButtons ();
        }

    private void FreeNativeResources ()
        {
        }

    /// <summary>
    /// If any step throws, the finally block disposes the form through base.Dispose. That call goes
    /// straight to the base implementation, skipping this class's override and the layout save in
    /// OnDispose, and the exception then propagates to the caller.
    /// </summary>
    internal SrsSelectorForm (BaseGCSWrapper[] srss, BaseGCSWrapper initialSRS)
        {
        bool    constructed = false;
        try
            {
            InitializeComponent ();
            PopulateListView (srss);
            String  msg = WmsClientLocalization.GetLocalizedString ("SelectSRS");
            Text = msg;
            SelectSRS (initialSRS);
            constructed = true;
            }
        finally
            {
            if (!constructed)
                base.Dispose (true);
            }
        }

    /// <summary>
    /// Returns the wrapper of the first selected row, or null when nothing is selected. MultiSelect
    /// is off, so at most one row can be selected.
    /// </summary>
    internal BaseGCSWrapper SelectedSRS
        {
        get
            {
            ListView.SelectedListViewItemCollection collection = m_listView.SelectedItems;
            return (0 < collection.Count) ? collection[0].Tag as BaseGCSWrapper : null;
            }
        }

    /// <summary>
    /// When disposing is true, OnDispose saves the layout, and the finally block still disposes the
    /// base even if saving throws. When disposing is false, only the base is disposed and nothing
    /// is saved.
    /// </summary>
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        if (disposing)
            {
            try
                {
                this.OnDispose();
                }
            finally
                {
                base.Dispose (true);
                }
            }
        else
            {
            try
                {
                }
            finally
                {
                base.Dispose (false);
                }
            }
        }

    /// <summary>
    /// The size, location and column widths are read at disposal time, so the last values the user
    /// left are saved under the same id and version used when loading.
    /// </summary>
    private void OnDispose ()
        {
        Hashtable ht = new Hashtable();
        SaveLayout (ht);
        Utilities.SaveUserPrefs (ht, UserPrefId, CurrentUserPrefVersion);

        }
    }
    }
