/*
 * Lets the user pick one print style and hands back its name and a clone of the style. On load it
 * creates a print style manager, removes duplicate names, and fills a two-column list with one
 * bold or regular row per style. OK and double-click both go through btnOK_Click, which records
 * the choice. Cancel, OK and the FormClosed event all call OnClose, which clears the lists and
 * closes the manager. Callers should read SelectedPrintStyle and SelectedPrintStyleName after the
 * dialog returns, because the manager is closed by then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.MicroStation.Print;

namespace PrintOrganizer
    {
    internal class ApplyPrintStyleDialog : Form
        {
        // instance variables
        IPrintStyle             m_currentPrintStyle = null;
        /// <summary>
        /// Set from the selected row's Tag in btnOK_Click.
        /// </summary>
        PrintStyleName          m_currentPrintStyleName = null;
        /// <summary>
        /// Created in the Load handler and used by PopulateList and btnOK_Click. OnClose closes it
        /// and sets it to null, so a second OnClose skips the Close call.
        /// </summary>
        IPrintStyleManager      m_printStyleManager = null;
        /// <summary>
        /// Names as the manager returned them, which may include duplicates; PopulateList reduces
        /// them to unique entries.
        /// </summary>
        ICollection<PrintStyleName>  m_printStyleNames = null;
        /// <summary>
        /// Holds the sort column and direction that listviewNames_ColumnClick changes. It starts at
        /// column 0 with SortOrder.None, and in that state Compare returns 0, so rows keep their
        /// insertion order until a header is clicked.
        /// </summary>
        ListViewItemsComparer   m_itemsComparer;

        // controls
        private IContainer      components = null;
        private ListView        m_listViewNames;
        private ColumnHeader    m_columnHeaderPrintStyleName;
        private ImageList       m_imageList;
        private Label           m_labelSelectPrintStyle;
        private Button          m_btnOK;
        private Button          m_btnCancel;
        private ColumnHeader    m_columnHeaderSourceFilename;
        private Label           m_labelNoPrintStylesFound;

        /// <summary>
        /// The constructor for the ApplyPrintStyle Dialog.
        /// </summary>
        public ApplyPrintStyleDialog ()
            {
            // Must run first, because the comparer below needs m_listViewNames, which is created
            // here.
            InitializeComponent();

            HelpRequested += new HelpEventHandler(ApplyPrintStyleDialog_HelpRequested);
            // Closing from the title bar runs no button handler, so this handler is what makes
            // OnClose run on that exit.
            FormClosed += new FormClosedEventHandler(ApplyPrintStyleDialog_FormClosed);
			// Create an instance of a ListViewItem comparer.
			m_itemsComparer = new ListViewItemsComparer(m_listViewNames);

			// Set the ListViewItem comparer for sorting purposes.
			m_listViewNames.ListViewItemSorter = m_itemsComparer;
            }

        // Returns the selected print style.
        public IPrintStyle SelectedPrintStyle
            {
            get
                {
                // Null until OK or a double-click finds a selected row; Cancel sets it back to
                // null.
                return m_currentPrintStyle;
                }
            }

        // Returns the selected print style name.
        public PrintStyleName SelectedPrintStyleName
            {
            get
                {
                return m_currentPrintStyleName;
                }
            }

        private void ApplyPrintStyleDialog_HelpRequested (object sender, HelpEventArgs hlpevent)
            {
            // The string is the help topic key passed to Utilities.ShowDialogHelp.
            Utilities.ShowDialogHelp (this, "PrintOrganizerApplyPrintStyleDialog");
            // Set the Handled property to true to indicate the 
            // help event is handled.
            hlpevent.Handled = true;
            }

        private void ApplyPrintStyleDialog_Load (object sender, EventArgs e)
            {
            // The size after resources are applied becomes the minimum, so the user can enlarge
            // the dialog but not shrink it.
            this.MinimumSize = this.Size;
            // Splits the list width evenly; for example, a width of 405 gives (405-5)/2 = 200 for
            // each of the two columns.
            SetColumnWidths ();

            // Both image slots get the same image. Slot 1 marks read-only styles and slot 0
            // writable ones; only the font weight set in PopulateList tells them apart.
            Size size = new System.Drawing.Size(16, 16);
            m_imageList.Images[0] = Utilities.GetNamedImage("PrintStyle", size);
            m_imageList.Images[1] = Utilities.GetNamedImage("PrintStyle", size);

            // Get The list of PrintStyles.  
            m_printStyleManager = App.PrintManager.CreatePrintStyleManager();
            // PopulateList removes duplicates from this list.
            m_printStyleNames = m_printStyleManager.GetPrintStyleNames (true, true);
            
            // Must follow the manager's creation, because PopulateList asks the manager for each
            // style and its read-only state.
            PopulateList();

            // show 'not found' or the list
            if (m_listViewNames.Items.Count > 0)
                m_labelNoPrintStylesFound.Visible = false;
            else
                {
                // The label is shown over the empty list, so its background is matched to the
                // list's.
                m_labelNoPrintStylesFound.BackColor = m_listViewNames.BackColor;
                m_labelNoPrintStylesFound.Visible = true;
                }

            // disable 'apply' if none selected
            SetStateOkButton();
            }

        /// <summary>
        /// Handles the ColumnClick event of the listviewNames control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ColumnClickEventArgs"/> instance containing the event data.</param>
        private void listviewNames_ColumnClick (object sender, ColumnClickEventArgs e)
            {
            // A second click on the sort column flips the direction; any other column starts
            // ascending. On the first click on column 0, the order is None, which is not
            // Ascending, so the else branch sets Ascending.
            if (e.Column == m_itemsComparer.SortColumn)
                {
                // Reverse the current sort direction for this column.
                if (m_itemsComparer.SortingOrder == SortOrder.Ascending)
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
                // Set the column number that is to be sorted; default to ascending.
                m_itemsComparer.SortColumn = e.Column;
                m_itemsComparer.SortingOrder = SortOrder.Ascending;
                }

            // Perform the sort with these new sort options.
            m_listViewNames.Sort ();
            }

        private void listviewNames_DoubleClick (object sender, EventArgs e)
            {
            // btnOK_Click already runs OnClose. Close then raises FormClosed, which runs OnClose
            // again, and the null check on the manager keeps that second call from closing it
            // twice.
            btnOK_Click (sender, e);

            // act like clicking 'ok' on the dialog
            this.DialogResult = DialogResult.OK;
            this.Close ();
            }

        private void listViewNames_ItemSelectionChanged (object sender, ListViewItemSelectionChangedEventArgs e)
            {
            // Fires on deselection too, so OK is disabled again when the selection is cleared.
            SetStateOkButton ();
            }

        /// <summary>
        /// m_btnOK.DialogResult is OK, so the form closes after this handler returns.
        /// </summary>
        private void btnOK_Click (object sender, EventArgs e)
            {
            // get the selected PrintStyle
            if (m_listViewNames.SelectedItems.Count > 0)
                {
                // MultiSelect is off, so index 0 is the only possible selection.
                ListViewItem item = m_listViewNames.SelectedItems[0];
                if (item != null)
                    {
                    // The Tag is the PrintStyleName that PopulateList stored.
                    m_currentPrintStyleName = (PrintStyleName)item.Tag;
                    IPrintStyle printStyle = m_printStyleManager.GetPrintStyleByName (m_currentPrintStyleName);

                    // Throws InvalidCastException if the style does not implement ICloneable. The
                    // caller gets this clone rather than the manager's instance.
                    m_currentPrintStyle = (IPrintStyle)((ICloneable)printStyle).Clone();
                    }
                }

            // Closes the manager while the form is still open; the FormClosed call that follows
            // finds the manager already null.
            OnClose ();
            }

        private void ApplyPrintStyleDialog_FormClosed (object sender, FormClosedEventArgs e)
            {
            OnClose ();
            }

        private void btnCancel_Click (object sender, EventArgs e)
            {
            m_currentPrintStyle = null;
            OnClose ();
            }

        private void SetColumnWidths ()
            {
            int width = (m_listViewNames.Width-5) / 2;
            m_listViewNames.Columns[0].Width = m_listViewNames.Columns[1].Width = width;
            }

        private void SetStateOkButton ()
            {
            m_btnOK.Enabled = (m_listViewNames.SelectedItems.Count > 0);
            }

        private void OnClose ()
            {
            m_listViewNames.Items.Clear ();
            // Throws if the dialog is closed before the Load handler has assigned the list,
            // because it is still null then.
            m_printStyleNames.Clear ();
            // Requires the manager to be non-null, so it is closed only once even though OnClose
            // runs on several paths.
            if (m_printStyleManager != null)    // print style manager is opened upon entering, and closed when exiting
                {
                 m_printStyleManager.Close();
                 m_printStyleManager = null;
                }
            }

        private bool PrintStyleNameInList (List<PrintStyleName> printStyleNameList, PrintStyleName inPrintStyleName)
            {
            if (printStyleNameList == null || printStyleNameList.Count == 0)
                return false;

            foreach (PrintStyleName printStyleName in printStyleNameList)
                {
                // Both fields are compared ignoring case in the current culture; for example,
                // "Draft" from "Styles.dgnlib" matches "draft" from "styles.DGNLIB".
                if (String.Compare (printStyleName.Name, inPrintStyleName.Name, true) == 0
                    && String.Compare (printStyleName.SourceFileName, inPrintStyleName.SourceFileName, true) == 0)
                    return true;
                }
            return false;
            }

        private void PopulateList ()
            {
            m_listViewNames.Items.Clear();       // clear out any existing items

            List<PrintStyleName> totalNames = new List<PrintStyleName>();

            // remove any duplicates from the list //
            foreach (PrintStyleName printStyleName in m_printStyleNames)
                {
                // A linear scan for each name, so the first occurrence wins and the original order
                // is kept.
                if (!PrintStyleNameInList (totalNames, printStyleName))
                    totalNames.Add (printStyleName);
                }

            // iterate though PrintStyles and populate the ListView
            foreach (PrintStyleName printStyleName in totalNames)
                {
                IPrintStyle printStyle = m_printStyleManager.GetPrintStyleByName (printStyleName);
                bool isReadOnly = m_printStyleManager.IsPrintStyleReadOnly (printStyle);

                // Image index 1 marks a read-only style and 0 a writable one.
                ListViewItem item = new ListViewItem(printStyleName.Name, isReadOnly ? 1 : 0);
                // Without this, the file-name subitem would take the item's font, so writable rows
                // would show the file name in bold too.
                item.UseItemStyleForSubItems = false;
                item.Font = new Font(item.Font, isReadOnly ? FontStyle.Regular : FontStyle.Bold);
                // btnOK_Click reads this Tag back to find the selected style's name.
                item.Tag = printStyleName;
                string fileName = Bentley.Print.FUTools.GetUfsNameExt (printStyleName.SourceFileName);
                item.SubItems.Add (fileName, item.ForeColor,item.BackColor, new Font (item.Font, FontStyle.Regular));
                m_listViewNames.Items.Add (item);
                }

            totalNames.Clear ();
            }

        protected override void Dispose (bool disposing)
            {
            // components owns m_imageList, so disposing it releases the image list.
            if (disposing && components != null)
                components.Dispose ();
            base.Dispose (disposing);
            }

        private void InitializeComponent ()
            {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ApplyPrintStyleDialog));
            this.m_listViewNames = new ListView();
            this.m_columnHeaderPrintStyleName = new ColumnHeader();
            this.m_columnHeaderSourceFilename = new ColumnHeader();
            this.m_imageList = new ImageList(this.components);
            this.m_labelSelectPrintStyle = new Label();
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.m_labelNoPrintStylesFound = new Label();
            this.SuspendLayout();
            // 
            // m_listViewNames
            // 
            resources.ApplyResources(this.m_listViewNames, "m_listViewNames");
            this.m_listViewNames.Columns.AddRange(new ColumnHeader[] {
                this.m_columnHeaderPrintStyleName,
                this.m_columnHeaderSourceFilename});
            this.m_listViewNames.FullRowSelect = true;
            // Single selection is what lets btnOK_Click use SelectedItems[0].
            this.m_listViewNames.MultiSelect = false;
            this.m_listViewNames.Name = "m_listViewNames";
            this.m_listViewNames.ShowGroups = false;
            this.m_listViewNames.SmallImageList = this.m_imageList;
            this.m_listViewNames.UseCompatibleStateImageBehavior = false;
            this.m_listViewNames.View = View.Details;
            this.m_listViewNames.DoubleClick += new EventHandler(this.listviewNames_DoubleClick);
            this.m_listViewNames.ColumnClick += new ColumnClickEventHandler(this.listviewNames_ColumnClick);
            this.m_listViewNames.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.listViewNames_ItemSelectionChanged);
            // 
            // m_columnHeaderPrintStyleName
            // 
            resources.ApplyResources(this.m_columnHeaderPrintStyleName, "m_columnHeaderPrintStyleName");
            // 
            // m_columnHeaderSourceFilename
            // 
            resources.ApplyResources(this.m_columnHeaderSourceFilename, "m_columnHeaderSourceFilename");
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "CadFile16.bmp");
            this.m_imageList.Images.SetKeyName(1, "CadFile16.bmp");
            // 
            // m_labelSelectPrintStyle
            // 
            resources.ApplyResources(this.m_labelSelectPrintStyle, "m_labelSelectPrintStyle");
            this.m_labelSelectPrintStyle.Name = "m_labelSelectPrintStyle";
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            // Clicking OK sets the form's DialogResult and closes it after the Click handler runs.
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // m_labelNoPrintStylesFound
            // 
            this.m_labelNoPrintStylesFound.AutoEllipsis = true;
            resources.ApplyResources(this.m_labelNoPrintStylesFound, "m_labelNoPrintStylesFound");
            this.m_labelNoPrintStylesFound.Name = "m_labelNoPrintStylesFound";
            this.m_labelNoPrintStylesFound.UseMnemonic = false;
            // 
            // ApplyPrintStyleDialog
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_labelNoPrintStylesFound);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_labelSelectPrintStyle);
            this.Controls.Add(this.m_listViewNames);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplyPrintStyleDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            // The Load handler fills the list; the constructor only sets up the controls.
            this.Load += new EventHandler(this.ApplyPrintStyleDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
            }
        }
    }
