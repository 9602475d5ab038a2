/*
 * A modal dialog that lists checked-out documents with checkboxes, lets the user pick which ones
 * to act on and choose what happens to them (check in, update the server copy, keep checked out,
 * or undo checkout), and collects a check-in comment. The constructor stores the caller's
 * dictionaries and fills the list. Load then checks every row through the select-all box. The
 * radio buttons set CheckInWhenClosed and resize the form. Rows for active documents are greyed
 * out, using an ActiveBorder fore colour as the marker. Three trigger flags keep the checkbox,
 * list and greying handlers from re-running each other. After OK, the caller reads SelectedItems,
 * checkInComment and CheckInWhenClosed.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using Microsoft.Win32;

namespace Bentley.MicroStation.StartPoint
    {
    /// <summary>
    /// Summary description for OrganizerDialog.
    /// </summary>
    public partial class OrganizerDialog : System.Windows.Forms.Form
        {
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Label orgLabel;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.ColumnHeader UrlclmHeader;
        private System.Windows.Forms.CheckBox selectCbx;
        private System.Windows.Forms.ToolTip toolTip1;
        private Panel CheckInPanel;
        private RichTextBox commentsRbx;
        private Label secondlineLabel;
        private Label commentsLabel;
        private Label Separator;
        private RadioButton checkinBtn;
        private RadioButton updatesvrcpyBtn;
        private RadioButton keepcheckoutBtn;
        private RadioButton undocheckoutBtn;
        private IContainer components;
        /// <summary>
        /// Checked-out documents keyed by URL; OkBtn_Click indexes it with the lower-cased URL, so
        /// a key that is not lower case makes that lookup throw.
        /// </summary>
        private Dictionary<string, SPManagedDocument> checkedOutItemList;
        /// <summary>
        /// Filled only by OkBtn_Click and cleared at Load, so it is empty until the user presses
        /// OK.
        /// </summary>
        private Dictionary<string, SPManagedDocument> m_selectedItems;
        private eCheckInType m_eCheckInType; // Not used yet...
        private string dialogTitle;
        private bool allowCancel;
        /// <summary>
        /// Number of greyed active rows, counted as if checked when ItemCheck decides whether every
        /// row is now ticked.
        /// </summary>
        private int nDisabledItems;
        /// <summary>
        /// Optional; a null value means no row is treated as active.
        /// </summary>
        private Dictionary<string, SPManagedDocument> activeItemList;
        private ArrayList activeItems;
        /// <summary>
        /// OK button position that the radio handler shifts from; Load may overwrite X to centre
        /// the button.
        /// </summary>
        private Point initialOKBtnLocation;
        /// <summary>
        /// Set while select-all is ticking rows, so listView1_ItemCheck ignores those programmatic
        /// changes.
        /// </summary>
        private bool checkboxTriggered;
        /// <summary>
        /// Set while ItemCheck updates the select-all box, so selectCbx_CheckedChanged does not
        /// re-tick every row.
        /// </summary>
        private bool listViewItemTriggered;
        /// <summary>
        /// Set by EnableActiveItems so that both checkbox handlers ignore the changes it causes.
        /// </summary>
        private bool updateServerCopyTriggered;
        private bool enableUpdateServerCopyOnly;
        private eCheckInOption m_eCheckInWhenClosed;
        private eCheckInType m_checkInType;

        public OrganizerDialog (
        string dialogTitle,
        bool allowCancel,
        Dictionary<string, SPManagedDocument> checkedOutItemList,
        Dictionary<string, SPManagedDocument> activeItemList )
            {
            // If initialisation throws, the partly built form is disposed before the exception is
            // rethrown, so its window handles are not left behind.
            try
                {
                this.dialogTitle = dialogTitle;
                this.allowCancel        = allowCancel;
                this.checkedOutItemList = checkedOutItemList;
                this.activeItemList     = activeItemList;

                m_selectedItems = new Dictionary<string, SPManagedDocument>();

                // Default action matches checkinBtn, which InitializeComponent creates already
                // selected.
                CheckInWhenClosed = eCheckInOption.CheckIn;
                activeItems  = new ArrayList();

                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // Must follow InitializeComponent, because it writes into listView1.
                PopulateListView();
                }
            catch
                {
                base.Dispose (true);
                throw;
                }
            }
        /// <summary>
        /// Parameterless form used by the designer; it leaves the dictionaries null, so it cannot
        /// populate or complete OK.
        /// </summary>
        public OrganizerDialog ()
            {
            try
                {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                }
            catch
                {
                base.Dispose (true);
                throw;
                }
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        void DisposeComponents ()
            {
            if ( components != null )
                {
                components.Dispose();
                }
            }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OrganizerDialog));
            this.listView1 = new System.Windows.Forms.ListView();
            this.UrlclmHeader = new System.Windows.Forms.ColumnHeader();
            this.selectCbx = new System.Windows.Forms.CheckBox();
            this.orgLabel = new System.Windows.Forms.Label();
            this.OkBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.CheckInPanel = new System.Windows.Forms.Panel();
            this.updatesvrcpyBtn = new System.Windows.Forms.RadioButton();
            this.keepcheckoutBtn = new System.Windows.Forms.RadioButton();
            this.undocheckoutBtn = new System.Windows.Forms.RadioButton();
            this.checkinBtn = new System.Windows.Forms.RadioButton();
            this.commentsRbx = new System.Windows.Forms.RichTextBox();
            this.secondlineLabel = new System.Windows.Forms.Label();
            this.commentsLabel = new System.Windows.Forms.Label();
            this.Separator = new System.Windows.Forms.Label();
            this.CheckInPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.AccessibleDescription = resources.GetString("listView1.AccessibleDescription");
            this.listView1.AccessibleName = resources.GetString("listView1.AccessibleName");
            this.listView1.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listView1.Alignment")));
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listView1.Anchor")));
            this.listView1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listView1.BackgroundImage")));
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.UrlclmHeader});
            this.listView1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listView1.Dock")));
            this.listView1.Enabled = ((bool)(resources.GetObject("listView1.Enabled")));
            this.listView1.Font = ((System.Drawing.Font)(resources.GetObject("listView1.Font")));
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listView1.ImeMode")));
            this.listView1.LabelWrap = ((bool)(resources.GetObject("listView1.LabelWrap")));
            this.listView1.Location = ((System.Drawing.Point)(resources.GetObject("listView1.Location")));
            this.listView1.Name = "listView1";
            this.listView1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listView1.RightToLeft")));
            this.listView1.Size = ((System.Drawing.Size)(resources.GetObject("listView1.Size")));
            this.listView1.TabIndex = ((int)(resources.GetObject("listView1.TabIndex")));
            this.listView1.Text = resources.GetString("listView1.Text");
            this.toolTip1.SetToolTip(this.listView1, resources.GetString("listView1.ToolTip"));
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Visible = ((bool)(resources.GetObject("listView1.Visible")));
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            // 
            // UrlclmHeader
            // 
            this.UrlclmHeader.Text = resources.GetString("UrlclmHeader.Text");
            this.UrlclmHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("UrlclmHeader.TextAlign")));
            this.UrlclmHeader.Width = ((int)(resources.GetObject("UrlclmHeader.Width")));
            // 
            // orgLabel
            // 
            this.orgLabel.AccessibleDescription = resources.GetString("orgLabel.AccessibleDescription");
            this.orgLabel.AccessibleName = resources.GetString("orgLabel.AccessibleName");
            this.orgLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("orgLabel.Anchor")));
            this.orgLabel.AutoSize = ((bool)(resources.GetObject("orgLabel.AutoSize")));
            this.orgLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("orgLabel.Dock")));
            this.orgLabel.Enabled = ((bool)(resources.GetObject("orgLabel.Enabled")));
            this.orgLabel.Font = ((System.Drawing.Font)(resources.GetObject("orgLabel.Font")));
            this.orgLabel.Image = ((System.Drawing.Image)(resources.GetObject("orgLabel.Image")));
            this.orgLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("orgLabel.ImageAlign")));
            this.orgLabel.ImageIndex = ((int)(resources.GetObject("orgLabel.ImageIndex")));
            this.orgLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("orgLabel.ImeMode")));
            this.orgLabel.Location = ((System.Drawing.Point)(resources.GetObject("orgLabel.Location")));
            this.orgLabel.Name = "orgLabel";
            this.orgLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("orgLabel.RightToLeft")));
            this.orgLabel.Size = ((System.Drawing.Size)(resources.GetObject("orgLabel.Size")));
            this.orgLabel.TabIndex = ((int)(resources.GetObject("orgLabel.TabIndex")));
            this.orgLabel.Text = resources.GetString("orgLabel.Text");
            this.orgLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("orgLabel.TextAlign")));
            this.toolTip1.SetToolTip(this.orgLabel, resources.GetString("orgLabel.ToolTip"));
            this.orgLabel.Visible = ((bool)(resources.GetObject("orgLabel.Visible")));
            // 
            // selectCbx
            // 
            this.selectCbx.AccessibleDescription = resources.GetString("selectCbx.AccessibleDescription");
            this.selectCbx.AccessibleName = resources.GetString("selectCbx.AccessibleName");
            this.selectCbx.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("selectCbx.Anchor")));
            this.selectCbx.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("selectCbx.Appearance")));
            this.selectCbx.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("selectCbx.BackgroundImage")));
            this.selectCbx.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("selectCbx.CheckAlign")));
            this.selectCbx.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("selectCbx.Dock")));
            this.selectCbx.Enabled = ((bool)(resources.GetObject("selectCbx.Enabled")));
            this.selectCbx.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("selectCbx.FlatStyle")));
            this.selectCbx.Font = ((System.Drawing.Font)(resources.GetObject("selectCbx.Font")));
            this.selectCbx.Image = ((System.Drawing.Image)(resources.GetObject("selectCbx.Image")));
            this.selectCbx.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("selectCbx.ImageAlign")));
            this.selectCbx.ImageIndex = ((int)(resources.GetObject("selectCbx.ImageIndex")));
            this.selectCbx.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("selectCbx.ImeMode")));
            this.selectCbx.Location = ((System.Drawing.Point)(resources.GetObject("selectCbx.Location")));
            this.selectCbx.Name = "selectCbx";
            this.selectCbx.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("selectCbx.RightToLeft")));
            this.selectCbx.Size = ((System.Drawing.Size)(resources.GetObject("selectCbx.Size")));
            this.selectCbx.TabIndex = ((int)(resources.GetObject("selectCbx.TabIndex")));
            this.selectCbx.Text = resources.GetString("selectCbx.Text");
            this.selectCbx.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("selectCbx.TextAlign")));
            this.toolTip1.SetToolTip(this.selectCbx, resources.GetString("selectCbx.ToolTip"));
            this.selectCbx.Visible = ((bool)(resources.GetObject("selectCbx.Visible")));
            this.selectCbx.CheckedChanged += new System.EventHandler(this.selectCbx_CheckedChanged);
            // 
            // OkBtn
            // 
            this.OkBtn.AccessibleDescription = resources.GetString("OkBtn.AccessibleDescription");
            this.OkBtn.AccessibleName = resources.GetString("OkBtn.AccessibleName");
            this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("OkBtn.Anchor")));
            this.OkBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("OkBtn.BackgroundImage")));
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("OkBtn.Dock")));
            this.OkBtn.Enabled = ((bool)(resources.GetObject("OkBtn.Enabled")));
            this.OkBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("OkBtn.FlatStyle")));
            this.OkBtn.Font = ((System.Drawing.Font)(resources.GetObject("OkBtn.Font")));
            this.OkBtn.Image = ((System.Drawing.Image)(resources.GetObject("OkBtn.Image")));
            this.OkBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OkBtn.ImageAlign")));
            this.OkBtn.ImageIndex = ((int)(resources.GetObject("OkBtn.ImageIndex")));
            this.OkBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("OkBtn.ImeMode")));
            this.OkBtn.Location = ((System.Drawing.Point)(resources.GetObject("OkBtn.Location")));
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("OkBtn.RightToLeft")));
            this.OkBtn.Size = ((System.Drawing.Size)(resources.GetObject("OkBtn.Size")));
            this.OkBtn.TabIndex = ((int)(resources.GetObject("OkBtn.TabIndex")));
            this.OkBtn.Text = resources.GetString("OkBtn.Text");
            this.OkBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("OkBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.OkBtn, resources.GetString("OkBtn.ToolTip"));
            this.OkBtn.Visible = ((bool)(resources.GetObject("OkBtn.Visible")));
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // CheckInPanel
            // 
            this.CheckInPanel.AccessibleDescription = resources.GetString("CheckInPanel.AccessibleDescription");
            this.CheckInPanel.AccessibleName = resources.GetString("CheckInPanel.AccessibleName");
            this.CheckInPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CheckInPanel.Anchor")));
            this.CheckInPanel.AutoScroll = ((bool)(resources.GetObject("CheckInPanel.AutoScroll")));
            this.CheckInPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("CheckInPanel.AutoScrollMargin")));
            this.CheckInPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("CheckInPanel.AutoScrollMinSize")));
            this.CheckInPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CheckInPanel.BackgroundImage")));
            this.CheckInPanel.Controls.Add(this.updatesvrcpyBtn);
            this.CheckInPanel.Controls.Add(this.keepcheckoutBtn);
            this.CheckInPanel.Controls.Add(this.undocheckoutBtn);
            this.CheckInPanel.Controls.Add(this.checkinBtn);
            this.CheckInPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CheckInPanel.Dock")));
            this.CheckInPanel.Enabled = ((bool)(resources.GetObject("CheckInPanel.Enabled")));
            this.CheckInPanel.Font = ((System.Drawing.Font)(resources.GetObject("CheckInPanel.Font")));
            this.CheckInPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CheckInPanel.ImeMode")));
            this.CheckInPanel.Location = ((System.Drawing.Point)(resources.GetObject("CheckInPanel.Location")));
            this.CheckInPanel.Name = "CheckInPanel";
            this.CheckInPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CheckInPanel.RightToLeft")));
            this.CheckInPanel.Size = ((System.Drawing.Size)(resources.GetObject("CheckInPanel.Size")));
            this.CheckInPanel.TabIndex = ((int)(resources.GetObject("CheckInPanel.TabIndex")));
            this.CheckInPanel.Text = resources.GetString("CheckInPanel.Text");
            this.toolTip1.SetToolTip(this.CheckInPanel, resources.GetString("CheckInPanel.ToolTip"));
            this.CheckInPanel.Visible = ((bool)(resources.GetObject("CheckInPanel.Visible")));
            // 
            // updatesvrcpyBtn
            // 
            this.updatesvrcpyBtn.AccessibleDescription = resources.GetString("updatesvrcpyBtn.AccessibleDescription");
            this.updatesvrcpyBtn.AccessibleName = resources.GetString("updatesvrcpyBtn.AccessibleName");
            this.updatesvrcpyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("updatesvrcpyBtn.Anchor")));
            this.updatesvrcpyBtn.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("updatesvrcpyBtn.Appearance")));
            this.updatesvrcpyBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("updatesvrcpyBtn.BackgroundImage")));
            this.updatesvrcpyBtn.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("updatesvrcpyBtn.CheckAlign")));
            this.updatesvrcpyBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("updatesvrcpyBtn.Dock")));
            this.updatesvrcpyBtn.Enabled = ((bool)(resources.GetObject("updatesvrcpyBtn.Enabled")));
            this.updatesvrcpyBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("updatesvrcpyBtn.FlatStyle")));
            this.updatesvrcpyBtn.Font = ((System.Drawing.Font)(resources.GetObject("updatesvrcpyBtn.Font")));
            this.updatesvrcpyBtn.Image = ((System.Drawing.Image)(resources.GetObject("updatesvrcpyBtn.Image")));
            this.updatesvrcpyBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("updatesvrcpyBtn.ImageAlign")));
            this.updatesvrcpyBtn.ImageIndex = ((int)(resources.GetObject("updatesvrcpyBtn.ImageIndex")));
            this.updatesvrcpyBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("updatesvrcpyBtn.ImeMode")));
            this.updatesvrcpyBtn.Location = ((System.Drawing.Point)(resources.GetObject("updatesvrcpyBtn.Location")));
            this.updatesvrcpyBtn.Name = "updatesvrcpyBtn";
            this.updatesvrcpyBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("updatesvrcpyBtn.RightToLeft")));
            this.updatesvrcpyBtn.Size = ((System.Drawing.Size)(resources.GetObject("updatesvrcpyBtn.Size")));
            this.updatesvrcpyBtn.TabIndex = ((int)(resources.GetObject("updatesvrcpyBtn.TabIndex")));
            this.updatesvrcpyBtn.Text = resources.GetString("updatesvrcpyBtn.Text");
            this.updatesvrcpyBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("updatesvrcpyBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.updatesvrcpyBtn, resources.GetString("updatesvrcpyBtn.ToolTip"));
            this.updatesvrcpyBtn.Visible = ((bool)(resources.GetObject("updatesvrcpyBtn.Visible")));
            this.updatesvrcpyBtn.CheckedChanged += new System.EventHandler(this.checkinBtn_CheckedChanged);
            // 
            // keepcheckoutBtn
            // 
            this.keepcheckoutBtn.AccessibleDescription = resources.GetString("keepcheckoutBtn.AccessibleDescription");
            this.keepcheckoutBtn.AccessibleName = resources.GetString("keepcheckoutBtn.AccessibleName");
            this.keepcheckoutBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("keepcheckoutBtn.Anchor")));
            this.keepcheckoutBtn.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("keepcheckoutBtn.Appearance")));
            this.keepcheckoutBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("keepcheckoutBtn.BackgroundImage")));
            this.keepcheckoutBtn.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("keepcheckoutBtn.CheckAlign")));
            this.keepcheckoutBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("keepcheckoutBtn.Dock")));
            this.keepcheckoutBtn.Enabled = ((bool)(resources.GetObject("keepcheckoutBtn.Enabled")));
            this.keepcheckoutBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("keepcheckoutBtn.FlatStyle")));
            this.keepcheckoutBtn.Font = ((System.Drawing.Font)(resources.GetObject("keepcheckoutBtn.Font")));
            this.keepcheckoutBtn.Image = ((System.Drawing.Image)(resources.GetObject("keepcheckoutBtn.Image")));
            this.keepcheckoutBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("keepcheckoutBtn.ImageAlign")));
            this.keepcheckoutBtn.ImageIndex = ((int)(resources.GetObject("keepcheckoutBtn.ImageIndex")));
            this.keepcheckoutBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("keepcheckoutBtn.ImeMode")));
            this.keepcheckoutBtn.Location = ((System.Drawing.Point)(resources.GetObject("keepcheckoutBtn.Location")));
            this.keepcheckoutBtn.Name = "keepcheckoutBtn";
            this.keepcheckoutBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("keepcheckoutBtn.RightToLeft")));
            this.keepcheckoutBtn.Size = ((System.Drawing.Size)(resources.GetObject("keepcheckoutBtn.Size")));
            this.keepcheckoutBtn.TabIndex = ((int)(resources.GetObject("keepcheckoutBtn.TabIndex")));
            this.keepcheckoutBtn.Text = resources.GetString("keepcheckoutBtn.Text");
            this.keepcheckoutBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("keepcheckoutBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.keepcheckoutBtn, resources.GetString("keepcheckoutBtn.ToolTip"));
            this.keepcheckoutBtn.Visible = ((bool)(resources.GetObject("keepcheckoutBtn.Visible")));
            this.keepcheckoutBtn.CheckedChanged += new System.EventHandler(this.checkinBtn_CheckedChanged);
            // 
            // undocheckoutBtn
            // 
            this.undocheckoutBtn.AccessibleDescription = resources.GetString("undocheckoutBtn.AccessibleDescription");
            this.undocheckoutBtn.AccessibleName = resources.GetString("undocheckoutBtn.AccessibleName");
            this.undocheckoutBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("undocheckoutBtn.Anchor")));
            this.undocheckoutBtn.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("undocheckoutBtn.Appearance")));
            this.undocheckoutBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("undocheckoutBtn.BackgroundImage")));
            this.undocheckoutBtn.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("undocheckoutBtn.CheckAlign")));
            this.undocheckoutBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("undocheckoutBtn.Dock")));
            this.undocheckoutBtn.Enabled = ((bool)(resources.GetObject("undocheckoutBtn.Enabled")));
            this.undocheckoutBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("undocheckoutBtn.FlatStyle")));
            this.undocheckoutBtn.Font = ((System.Drawing.Font)(resources.GetObject("undocheckoutBtn.Font")));
            this.undocheckoutBtn.Image = ((System.Drawing.Image)(resources.GetObject("undocheckoutBtn.Image")));
            this.undocheckoutBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("undocheckoutBtn.ImageAlign")));
            this.undocheckoutBtn.ImageIndex = ((int)(resources.GetObject("undocheckoutBtn.ImageIndex")));
            this.undocheckoutBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("undocheckoutBtn.ImeMode")));
            this.undocheckoutBtn.Location = ((System.Drawing.Point)(resources.GetObject("undocheckoutBtn.Location")));
            this.undocheckoutBtn.Name = "undocheckoutBtn";
            this.undocheckoutBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("undocheckoutBtn.RightToLeft")));
            this.undocheckoutBtn.Size = ((System.Drawing.Size)(resources.GetObject("undocheckoutBtn.Size")));
            this.undocheckoutBtn.TabIndex = ((int)(resources.GetObject("undocheckoutBtn.TabIndex")));
            this.undocheckoutBtn.Text = resources.GetString("undocheckoutBtn.Text");
            this.undocheckoutBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("undocheckoutBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.undocheckoutBtn, resources.GetString("undocheckoutBtn.ToolTip"));
            this.undocheckoutBtn.Visible = ((bool)(resources.GetObject("undocheckoutBtn.Visible")));
            this.undocheckoutBtn.CheckedChanged += new System.EventHandler(this.checkinBtn_CheckedChanged);
            // 
            // checkinBtn
            // 
            this.checkinBtn.AccessibleDescription = resources.GetString("checkinBtn.AccessibleDescription");
            this.checkinBtn.AccessibleName = resources.GetString("checkinBtn.AccessibleName");
            this.checkinBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkinBtn.Anchor")));
            this.checkinBtn.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkinBtn.Appearance")));
            this.checkinBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkinBtn.BackgroundImage")));
            this.checkinBtn.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkinBtn.CheckAlign")));
            this.checkinBtn.Checked = true;
            this.checkinBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkinBtn.Dock")));
            this.checkinBtn.Enabled = ((bool)(resources.GetObject("checkinBtn.Enabled")));
            this.checkinBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkinBtn.FlatStyle")));
            this.checkinBtn.Font = ((System.Drawing.Font)(resources.GetObject("checkinBtn.Font")));
            this.checkinBtn.Image = ((System.Drawing.Image)(resources.GetObject("checkinBtn.Image")));
            this.checkinBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkinBtn.ImageAlign")));
            this.checkinBtn.ImageIndex = ((int)(resources.GetObject("checkinBtn.ImageIndex")));
            this.checkinBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkinBtn.ImeMode")));
            this.checkinBtn.Location = ((System.Drawing.Point)(resources.GetObject("checkinBtn.Location")));
            this.checkinBtn.Name = "checkinBtn";
            this.checkinBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkinBtn.RightToLeft")));
            this.checkinBtn.Size = ((System.Drawing.Size)(resources.GetObject("checkinBtn.Size")));
            this.checkinBtn.TabIndex = ((int)(resources.GetObject("checkinBtn.TabIndex")));
            this.checkinBtn.TabStop = true;
            this.checkinBtn.Text = resources.GetString("checkinBtn.Text");
            this.checkinBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkinBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.checkinBtn, resources.GetString("checkinBtn.ToolTip"));
            this.checkinBtn.Visible = ((bool)(resources.GetObject("checkinBtn.Visible")));
            this.checkinBtn.CheckedChanged += new System.EventHandler(this.checkinBtn_CheckedChanged);
            // 
            // commentsRbx
            // 
            this.commentsRbx.AccessibleDescription = resources.GetString("commentsRbx.AccessibleDescription");
            this.commentsRbx.AccessibleName = resources.GetString("commentsRbx.AccessibleName");
            this.commentsRbx.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("commentsRbx.Anchor")));
            this.commentsRbx.AutoSize = ((bool)(resources.GetObject("commentsRbx.AutoSize")));
            this.commentsRbx.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("commentsRbx.BackgroundImage")));
            this.commentsRbx.BulletIndent = ((int)(resources.GetObject("commentsRbx.BulletIndent")));
            this.commentsRbx.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("commentsRbx.Dock")));
            this.commentsRbx.Enabled = ((bool)(resources.GetObject("commentsRbx.Enabled")));
            this.commentsRbx.Font = ((System.Drawing.Font)(resources.GetObject("commentsRbx.Font")));
            this.commentsRbx.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("commentsRbx.ImeMode")));
            this.commentsRbx.Location = ((System.Drawing.Point)(resources.GetObject("commentsRbx.Location")));
            this.commentsRbx.MaxLength = ((int)(resources.GetObject("commentsRbx.MaxLength")));
            this.commentsRbx.Multiline = ((bool)(resources.GetObject("commentsRbx.Multiline")));
            this.commentsRbx.Name = "commentsRbx";
            this.commentsRbx.RightMargin = ((int)(resources.GetObject("commentsRbx.RightMargin")));
            this.commentsRbx.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("commentsRbx.RightToLeft")));
            this.commentsRbx.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("commentsRbx.ScrollBars")));
            this.commentsRbx.Size = ((System.Drawing.Size)(resources.GetObject("commentsRbx.Size")));
            this.commentsRbx.TabIndex = ((int)(resources.GetObject("commentsRbx.TabIndex")));
            this.commentsRbx.Text = resources.GetString("commentsRbx.Text");
            this.toolTip1.SetToolTip(this.commentsRbx, resources.GetString("commentsRbx.ToolTip"));
            this.commentsRbx.Visible = ((bool)(resources.GetObject("commentsRbx.Visible")));
            this.commentsRbx.WordWrap = ((bool)(resources.GetObject("commentsRbx.WordWrap")));
            this.commentsRbx.ZoomFactor = ((float)(resources.GetObject("commentsRbx.ZoomFactor")));
            // 
            // secondlineLabel
            // 
            this.secondlineLabel.AccessibleDescription = resources.GetString("secondlineLabel.AccessibleDescription");
            this.secondlineLabel.AccessibleName = resources.GetString("secondlineLabel.AccessibleName");
            this.secondlineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("secondlineLabel.Anchor")));
            this.secondlineLabel.AutoSize = ((bool)(resources.GetObject("secondlineLabel.AutoSize")));
            this.secondlineLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("secondlineLabel.Dock")));
            this.secondlineLabel.Enabled = ((bool)(resources.GetObject("secondlineLabel.Enabled")));
            this.secondlineLabel.Font = ((System.Drawing.Font)(resources.GetObject("secondlineLabel.Font")));
            this.secondlineLabel.Image = ((System.Drawing.Image)(resources.GetObject("secondlineLabel.Image")));
            this.secondlineLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("secondlineLabel.ImageAlign")));
            this.secondlineLabel.ImageIndex = ((int)(resources.GetObject("secondlineLabel.ImageIndex")));
            this.secondlineLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("secondlineLabel.ImeMode")));
            this.secondlineLabel.Location = ((System.Drawing.Point)(resources.GetObject("secondlineLabel.Location")));
            this.secondlineLabel.Name = "secondlineLabel";
            this.secondlineLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("secondlineLabel.RightToLeft")));
            this.secondlineLabel.Size = ((System.Drawing.Size)(resources.GetObject("secondlineLabel.Size")));
            this.secondlineLabel.TabIndex = ((int)(resources.GetObject("secondlineLabel.TabIndex")));
            this.secondlineLabel.Text = resources.GetString("secondlineLabel.Text");
            this.secondlineLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("secondlineLabel.TextAlign")));
            this.toolTip1.SetToolTip(this.secondlineLabel, resources.GetString("secondlineLabel.ToolTip"));
            this.secondlineLabel.Visible = ((bool)(resources.GetObject("secondlineLabel.Visible")));
            // 
            // commentsLabel
            // 
            this.commentsLabel.AccessibleDescription = resources.GetString("commentsLabel.AccessibleDescription");
            this.commentsLabel.AccessibleName = resources.GetString("commentsLabel.AccessibleName");
            this.commentsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("commentsLabel.Anchor")));
            this.commentsLabel.AutoSize = ((bool)(resources.GetObject("commentsLabel.AutoSize")));
            this.commentsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("commentsLabel.Dock")));
            this.commentsLabel.Enabled = ((bool)(resources.GetObject("commentsLabel.Enabled")));
            this.commentsLabel.Font = ((System.Drawing.Font)(resources.GetObject("commentsLabel.Font")));
            this.commentsLabel.Image = ((System.Drawing.Image)(resources.GetObject("commentsLabel.Image")));
            this.commentsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("commentsLabel.ImageAlign")));
            this.commentsLabel.ImageIndex = ((int)(resources.GetObject("commentsLabel.ImageIndex")));
            this.commentsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("commentsLabel.ImeMode")));
            this.commentsLabel.Location = ((System.Drawing.Point)(resources.GetObject("commentsLabel.Location")));
            this.commentsLabel.Name = "commentsLabel";
            this.commentsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("commentsLabel.RightToLeft")));
            this.commentsLabel.Size = ((System.Drawing.Size)(resources.GetObject("commentsLabel.Size")));
            this.commentsLabel.TabIndex = ((int)(resources.GetObject("commentsLabel.TabIndex")));
            this.commentsLabel.Text = resources.GetString("commentsLabel.Text");
            this.commentsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("commentsLabel.TextAlign")));
            this.toolTip1.SetToolTip(this.commentsLabel, resources.GetString("commentsLabel.ToolTip"));
            this.commentsLabel.Visible = ((bool)(resources.GetObject("commentsLabel.Visible")));
            // 
            // Separator
            // 
            this.Separator.AccessibleDescription = resources.GetString("Separator.AccessibleDescription");
            this.Separator.AccessibleName = resources.GetString("Separator.AccessibleName");
            this.Separator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("Separator.Anchor")));
            this.Separator.AutoSize = ((bool)(resources.GetObject("Separator.AutoSize")));
            this.Separator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Separator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("Separator.Dock")));
            this.Separator.Enabled = ((bool)(resources.GetObject("Separator.Enabled")));
            this.Separator.Font = ((System.Drawing.Font)(resources.GetObject("Separator.Font")));
            this.Separator.Image = ((System.Drawing.Image)(resources.GetObject("Separator.Image")));
            this.Separator.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Separator.ImageAlign")));
            this.Separator.ImageIndex = ((int)(resources.GetObject("Separator.ImageIndex")));
            this.Separator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("Separator.ImeMode")));
            this.Separator.Location = ((System.Drawing.Point)(resources.GetObject("Separator.Location")));
            this.Separator.Name = "Separator";
            this.Separator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("Separator.RightToLeft")));
            this.Separator.Size = ((System.Drawing.Size)(resources.GetObject("Separator.Size")));
            this.Separator.TabIndex = ((int)(resources.GetObject("Separator.TabIndex")));
            this.Separator.Text = resources.GetString("Separator.Text");
            this.Separator.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("Separator.TextAlign")));
            this.toolTip1.SetToolTip(this.Separator, resources.GetString("Separator.ToolTip"));
            this.Separator.Visible = ((bool)(resources.GetObject("Separator.Visible")));
            // 
            // CancelBtn
            // 
            this.CancelBtn.AccessibleDescription = resources.GetString("CancelBtn.AccessibleDescription");
            this.CancelBtn.AccessibleName = resources.GetString("CancelBtn.AccessibleName");
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CancelBtn.Anchor")));
            this.CancelBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CancelBtn.BackgroundImage")));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CancelBtn.Dock")));
            this.CancelBtn.Enabled = ((bool)(resources.GetObject("CancelBtn.Enabled")));
            this.CancelBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("CancelBtn.FlatStyle")));
            this.CancelBtn.Font = ((System.Drawing.Font)(resources.GetObject("CancelBtn.Font")));
            this.CancelBtn.Image = ((System.Drawing.Image)(resources.GetObject("CancelBtn.Image")));
            this.CancelBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelBtn.ImageAlign")));
            this.CancelBtn.ImageIndex = ((int)(resources.GetObject("CancelBtn.ImageIndex")));
            this.CancelBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CancelBtn.ImeMode")));
            this.CancelBtn.Location = ((System.Drawing.Point)(resources.GetObject("CancelBtn.Location")));
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CancelBtn.RightToLeft")));
            this.CancelBtn.Size = ((System.Drawing.Size)(resources.GetObject("CancelBtn.Size")));
            this.CancelBtn.TabIndex = ((int)(resources.GetObject("CancelBtn.TabIndex")));
            this.CancelBtn.Text = resources.GetString("CancelBtn.Text");
            this.CancelBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CancelBtn.TextAlign")));
            this.toolTip1.SetToolTip(this.CancelBtn, resources.GetString("CancelBtn.ToolTip"));
            this.CancelBtn.Visible = ((bool)(resources.GetObject("CancelBtn.Visible")));
            // 
            // OrganizerDialog
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScale = false;
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.Separator);
            this.Controls.Add(this.commentsLabel);
            this.Controls.Add(this.secondlineLabel);
            this.Controls.Add(this.commentsRbx);
            this.Controls.Add(this.CheckInPanel);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.selectCbx);
            this.Controls.Add(this.orgLabel);
            this.Controls.Add(this.listView1);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "OrganizerDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OrganizerDialog_Load);
            this.CheckInPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void OrganizerDialog_Load (object sender, EventArgs e)
        {
            this.Text = dialogTitle;
            // Reads the designer-time OK position from the resources rather than the current one,
            // so later moves start from a fixed base.
            initialOKBtnLocation = (Point)(new System.Resources.ResourceManager (typeof (OrganizerDialog))).GetObject ("OkBtn.Location");

            // Raises selectCbx_CheckedChanged, which ticks every row that is not greyed and
            // enables the action controls.
            selectCbx.Checked = true;

            if ( enableUpdateServerCopyOnly )
                {
                checkinBtn.Enabled = false;
                keepcheckoutBtn.Enabled = false;
                undocheckoutBtn.Enabled = false;

                updatesvrcpyBtn.Checked = true;
                selectCbx.Checked = true;
                }

            if (this.allowCancel)
                {
                this.CancelBtn.Visible = true;
                // With no rows, or only greyed rows, select-all would have nothing to tick, so it
                // is disabled.
                if (this.listView1.Items.Count < 1 || this.nDisabledItems == this.listView1.Items.Count)
                    {
                    this.selectCbx.Enabled = false;
                    }
                }
            else
                {
                // Align Center bottom if there is no cancel button.
                Size size = this.ClientSize;
                int nWidthHalfOKBtn = this.OkBtn.Size.Width / 2;
                // Centres the button horizontally; e.g. a 400-pixel-wide client and an 80-pixel
                // button give X = 200 - 40 = 160.
                this.initialOKBtnLocation.X = size.Width / 2 - nWidthHalfOKBtn;
                Point point = this.OkBtn.Location;
                Point okPosition = new Point (this.initialOKBtnLocation.X, point.Y);
                this.OkBtn.Location = okPosition;
                }

            // Clear the select item list.
            m_selectedItems.Clear();
        }

        /// <summary>
        /// One row per checked-out document: its file name and its URL (the key OkBtn_Click reads
        /// back). Active documents are kept in activeItems so they can be greyed out.
        /// </summary>
        private void PopulateListView()
        {
            listView1.Items.Clear();
            activeItems.Clear();
            foreach (KeyValuePair<string, SPManagedDocument> item in checkedOutItemList)
            {
                // Falls back to the URL key when the document has no local file name, so the row
                // always shows some text.
                ListViewItem lvi = new ListViewItem(System.IO.Path.GetFileName(item.Value.LocalFilename ?? item.Key));
                lvi.SubItems.Add(item.Key);
                lvi.Tag = item.Value;
                listView1.Items.Add(lvi);
                // The row object itself is kept, so EnableActiveItems can recolour and untick it
                // later.
                if (null != activeItemList && activeItemList.ContainsKey(item.Key))
                    activeItems.Add(lvi);
            }
        }

        private void selectCbx_CheckedChanged(object sender, System.EventArgs e)
        {
            // Don't do this when triggered by listViewItem.
            if ( !listViewItemTriggered && !updateServerCopyTriggered )
                {
                checkboxTriggered = true;
                // Check all the items under listviewitem.
                bool bIsChecked = selectCbx.Checked;
                    foreach (ListViewItem lvi in listView1.Items)
                    {
                    Color color = lvi.ForeColor;
                    // Greyed active rows keep their current state and are never ticked by
                    // select-all.
                    if ( SystemColors.ActiveBorder != color )
                        {
                        lvi.Checked = bIsChecked;
                        }
                    }

                checkboxTriggered = false;

                // The action panel and comment box are usable only while at least one row is
                // ticked.
                if ( 0 == this.listView1.CheckedItems.Count )
                    {
                    this.EnableControl (false);
                    }
                else
                    {
                    this.EnableControl (true);
                    }
                }

        }

        private void OkBtn_Click(object sender, System.EventArgs e)
        {
            foreach ( ListViewItem lvi in this.listView1.CheckedItems )
                {
                // Sub-item 1 holds the URL that PopulateListView stored.
                string url = lvi.SubItems[1].Text;
                if (url != null && !m_selectedItems.ContainsKey (url.ToLower()) )
                    {
                    m_selectedItems.Add (url, checkedOutItemList[url.ToLower()]);
                    }
                }

        }


        public Dictionary<string, SPManagedDocument> SelectedItems
            {
            get
                {
                return m_selectedItems;
                }
            }

        public string checkInComment
            {
            get
                {
                return commentsRbx.Text;
                }
            }

        public eCheckInOption CheckInWhenClosed
            {
            get
                {
                return m_eCheckInWhenClosed;
                }
            set
                {
                m_eCheckInWhenClosed = value;
                }
            }

        public eCheckInType CheckInType
            {
            get
                {
                return m_checkInType;
                }
            set
                {
                m_checkInType = value;
                }
            }


        /// <summary>
        /// Shared by all four radio buttons, so it runs for both the button being cleared and the
        /// one being selected. Each call first greys the active rows again. It then rebuilds the
        /// layout from designer sizes, so repeated switching never accumulates offsets.
        /// </summary>
        private void  checkinBtn_CheckedChanged (object sender, EventArgs e)
        {
            // get point of initial location from designer.
            Size size = (Size)(new System.Resources.ResourceManager (typeof (OrganizerDialog))).GetObject ("$this.ClientSize");
            Point okPosition = this.initialOKBtnLocation;
            Point cancelPosition = (Point)(new System.Resources.ResourceManager (typeof (OrganizerDialog))).GetObject ("CancelBtn.Location");

            this.EnableActiveItems (false);

            if ( !this.checkinBtn.Checked && !this.updatesvrcpyBtn.Checked )
                {
                if ( this.keepcheckoutBtn.Checked )
                    this.CheckInWhenClosed = eCheckInOption.LeaveCheckedOut;
                else
                    if ( this.undocheckoutBtn.Checked )
                        this.CheckInWhenClosed = eCheckInOption.UndoCheckOut;

                // Keep and undo need no comment, so the form shrinks by 157 pixels and the buttons
                // move up with it. This hides the comment area, which the full designer size shows
                // again.
                size.Height -= 157;
                okPosition.Y -= 157;
                cancelPosition.Y -= 157;

                this.ClientSize = size;
                this.OkBtn.Location = okPosition;
                this.CancelBtn.Location = cancelPosition;

                commentsRbx.Visible = false;
                commentsLabel.Visible = false;
                }
            else
                {
                this.ClientSize = size;
                this.OkBtn.Location = okPosition;
                this.CancelBtn.Location = cancelPosition;

                commentsRbx.Visible = true;
                commentsLabel.Visible = true;
                if ( this.checkinBtn.Checked )
                    this.CheckInWhenClosed = eCheckInOption.CheckIn;
                else    // updatesvrcpyBtn.Checked
                    {
                    this.CheckInWhenClosed = eCheckInOption.UpdateServerCopy;
                    // Only updating the server copy may include active documents, so their rows
                    // are un-greyed for this choice alone.
                    this.EnableActiveItems (true);
                    }
                }

        }

        /// <summary>
        /// ItemCheck fires before the row's state changes, so CheckedItems still reflects the old
        /// selection here.
        /// </summary>
        private void listView1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // Don't do this when triggered by selectall.

            if ( !checkboxTriggered && !updateServerCopyTriggered )
                {
                // Don't allow active items to be checked.
                Color color = listView1.Items[e.Index].ForeColor;
                if ( SystemColors.ActiveBorder == color )
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(Utilities.GetLocalizedString("Warning_SharePoint_CheckIn"), listView1.Items[e.Index].Text), Utilities.GetLocalizedString("Caption_Warning"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                    // Vetoes the tick on a greyed row after warning the user.
                    e.NewValue = CheckState.Unchecked;
                    }
                else
                    {
                  listViewItemTriggered = true;

                    if ( e.NewValue == CheckState.Checked )
                        {
                        // *** This is not a good way to count checked items.
                        int nItems = nDisabledItems + listView1.CheckedItems.Count + 1;
                        if ( listView1.Items.Count == nItems )
                            {
                            this.selectCbx.Checked = true;
                            }
                        this.EnableControl (true);
                        }
                    else
                        if ( e.CurrentValue == CheckState.Checked )
                        {
                        this.selectCbx.Checked = false;
                        // One ticked row before this untick means none will remain, so the action
                        // controls are disabled.
                        if ( 1 == this.listView1.CheckedItems.Count )
                            this.EnableControl (false);
                        }
                    listViewItemTriggered = false;
                    }
                }


        }

/// <summary>
/// Turning the controls off resets the choice to CheckIn. The update-server-copy-only mode then
/// overrides whatever was set.
/// </summary>
private void EnableControl(bool enabled)
        {
            this.CheckInPanel.Enabled = enabled;
            this.commentsRbx.Enabled = enabled;

            if (enabled == false)
            {
                this.CheckInWhenClosed = eCheckInOption.CheckIn;
            }

            if (this.enableUpdateServerCopyOnly)
                this.CheckInWhenClosed = eCheckInOption.UpdateServerCopy;
        }

        #region ActiveItems Disabled

        /// <summary>
        /// Greys the active rows (enabled false) or restores them (enabled true), unticking them
        /// either way.
        /// </summary>
        private void  EnableActiveItems (bool enabled)
        {
            this.updateServerCopyTriggered = true;

            Color foreColor = SystemColors.ActiveBorder;
            if ( true == enabled )
                {
                foreColor = SystemColors.WindowText;
                if ( 0 < this.nDisabledItems )
                    {
                    this.nDisabledItems = 0;
                    // Rows that were greyed come back unticked, so select-all can no longer be
                    // ticked.
                    this.selectCbx.Checked = false;
                    }
                }
            else
                this.nDisabledItems = this.activeItems.Count;


            foreach ( ListViewItem lvi in activeItems)
                {
                lvi.ForeColor = foreColor;
                lvi.Checked = false;
                }

            this.updateServerCopyTriggered = false;
        }

        #endregion

        /// <summary>
        /// On the disposing path, the designer components are released first, and the base form is
        /// disposed even if that throws. The finaliser path goes straight to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose( true );
                }
                return;
            }
            base.Dispose( disposing );
        }
    }
}
