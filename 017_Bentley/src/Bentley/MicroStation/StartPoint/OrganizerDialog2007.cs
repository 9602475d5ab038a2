/*
 * Shows a modal Windows Forms dialog with a tree of document groups, a checkable file list, radio
 * groups for the check-in option and the version kind, and a comment box. The form keeps no
 * document data of its own. It raises events so a subscriber fills the tree (session files or all
 * checked-out files), fills the list for the selected node, accepts or refuses each check, decides
 * whether versioning is enabled, and carries out Apply and OK. On Load it records the starting
 * layout and then fills the tree. Selecting the first node fills the list through AfterSelect, and
 * checking an option radio button resizes the dialog. Shared fields hold the select-all state, the
 * last refused list item and the scale ratio used for the resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.MicroStation.StartPoint
{
    public class OrganizerDialog2007 : Form
    {
        #region dialog control variables
        private System.Windows.Forms.Label orgLabel;
        private System.Windows.Forms.Label separator;
        private System.Windows.Forms.GroupBox checkinoptionGrp;
        private System.Windows.Forms.Label commentsLabel;
        private System.Windows.Forms.RichTextBox commentsRbx;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button ApplyBtn;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.RadioButton updatesvrcpyBtn;
        private System.Windows.Forms.RadioButton checkinBtn;
        private System.Windows.Forms.RadioButton undocheckoutBtn;
        private System.Windows.Forms.RadioButton minorVerBtn;
        private System.Windows.Forms.RadioButton majorVerBtn;
        private System.Windows.Forms.RadioButton overwriteVerBtn;
        private System.Windows.Forms.GroupBox versioningGroup;
        private System.Windows.Forms.RadioButton keepcheckoutBtn;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader filenameHdr;
        private System.Windows.Forms.ColumnHeader curverHdr;
        private System.Windows.Forms.ColumnHeader newverHdr;
        /// <summary>
        /// First column header. Its image shows the select-all state, and clicking column 0 toggles
        /// the check on every item.
        /// </summary>
        private System.Windows.Forms.ColumnHeader selectAllCheckboxHdr;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Keys used both to add the embedded images and to look up the header icon index in
        /// SetCheckAllIcon.
        /// </summary>
        public static string CONST_UNCHECKBOX = "uncheckbox";
        public static string CONST_CHECKBOX = "checkbox";
        /// <summary>
        /// Shown only when the root tree node is right-clicked. It switches the tree between
        /// session files and all checked-out files.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip mnuFiles;
        private System.Windows.Forms.ToolStripMenuItem mnuSessionFiles;
        private System.Windows.Forms.ToolStripMenuItem mnuAllFiles;
        private System.Windows.Forms.ToolTip toolTip;
        #endregion

        #region dialog ratio and location
        /// <summary>
        /// Captured in InitializePositions at Load. checkinBtn_CheckedChanged always starts from
        /// these values, so repeated option changes never shrink the dialog more than once.
        /// </summary>
        Size initialDialogSize;
        Point initialOKBtnLocation;
        Point initialCancelBtnLocation;
        Point initialApplyBtnLocation;
        Point initialStatusLabelLocation;
        /// <summary>
        /// Runtime client width divided by the designed width from resources. It scales the fixed
        /// 108-pixel shrink: a designed width of 400 and a runtime width of 500 give 1.25, so the
        /// shrink becomes 135.
        /// </summary>
        double actualBaseRatio;
        #endregion

        #region SFM dialog flag variables
         /// <summary>
         /// Chooses which populate event fills the tree. It is set by the context menu and read
         /// again when Apply refills the dialog.
         /// </summary>
         bool displayAllCheckedOutDocuments;
        /// <summary>
        /// Cleared whenever an item is unchecked by the user. Set when a fill leaves every item
        /// checked or when the header toggles it.
        /// </summary>
        bool selectAllCheckBoxFlag;
        /// <summary>
        /// Last value the list populate handler returned for the selected node. EnableControl reads
        /// it.
        /// </summary>
        bool enableVersioningGroup;        
        /// <summary>
        /// Item whose latest check request was refused. ItemCheck ignores the uncheck of this item,
        /// and ItemChecked unchecks it if it ends up checked.
        /// </summary>
        ListViewItem refusedItem;
        /// <summary>
        /// Only UpdateServerCopy changes behaviour. Any other value makes FillOrganizerDialog2007
        /// select the check-in option.
        /// </summary>
        private SFM_CheckInOption m_initialCheckInOption;
        #endregion

        #region delegates
        public delegate void OKButtonClickHandler(ListView.CheckedListViewItemCollection checkedLvItems);
        public event OKButtonClickHandler OnOKButtonClick;
        /// <summary>
        /// Each raise_ helper invokes its event only when it has a subscriber. A helper with an out
        /// value reports false when there is none.
        /// </summary>
        protected void raise_OnOKButtonClick(ListView.CheckedListViewItemCollection value0)
        {
            if ((OnOKButtonClick != null))
            {
                OnOKButtonClick(value0);
            }
        }

        /// <summary>
        /// allApply reports whether the checked items could all be handled. Without a subscriber it
        /// stays false, so ApplyBtn_Click shows the error message.
        /// </summary>
        public delegate void ApplyButtonClickHandler(ListView.CheckedListViewItemCollection checkedLvItems, out bool allApply);
        public event ApplyButtonClickHandler OnApplyButtonClick;
        protected void raise_OnApplyButtonClick(ListView.CheckedListViewItemCollection value0, out bool value1)
        {
            bool allApply = false;

            if ((OnApplyButtonClick != null))
            {
                OnApplyButtonClick(value0, out allApply);
            }

            value1 = allApply;
        }

        public delegate void PopulateTreeViewHandler(TreeView treeView);
        public event PopulateTreeViewHandler OnPopulateTreeView;
        protected void raise_OnPopulateTreeView(TreeView value0)
        {
            if ((OnPopulateTreeView != null))
            {
                OnPopulateTreeView(value0);
            }
        }

        /// <summary>
        /// The subscriber adds the items for the node to the list and reports whether the
        /// versioning group applies to them.
        /// </summary>
        public delegate void PopulateListViewHandler(TreeNode selectedNode, ListView listView, out bool enableVersioningGroup);
        public event PopulateListViewHandler OnPopulateListView;
        protected void raise_OnPopulateListView(TreeNode value0, ListView value1, out bool value2)
        {
            bool enableVersioning = false;

            if ((OnPopulateListView != null))
            {
                OnPopulateListView(value0, value1, out enableVersioning);
            }

            value2 = enableVersioning;
        }

        /// <summary>
        /// The subscriber decides whether an item may be checked. With no subscriber the out value
        /// is false, so every check is refused.
        /// </summary>
        public delegate void ListViewItemCheckHandler(ListViewItem listViewItem, out bool @checked);
        public event ListViewItemCheckHandler OnListViewItemCheck;
        protected void raise_OnListViewItemCheck(ListViewItem value0, out bool value1)
        {
            bool isChecked = false;

            if ((OnListViewItemCheck != null))
            {
                OnListViewItemCheck(value0, out isChecked);
            }

            value1 = isChecked;
        }

        public delegate void VersionBtnCheckedHandler(ListView listView);
        public event VersionBtnCheckedHandler OnVersionBtnChecked;
        protected void raise_OnVersionBtnChecked(ListView value0)
        {
            if ((OnVersionBtnChecked != null))
            {
                OnVersionBtnChecked(value0);
            }
        }

        public delegate void AdjustCheckedItemsHandler(ListView.CheckedListViewItemCollection checkedItems);
        public event AdjustCheckedItemsHandler OnAdjustCheckedItems;
        protected void raise_OnAdjustCheckedItems(ListView.CheckedListViewItemCollection value0)
        {
            if ((OnAdjustCheckedItems != null))
            {
                OnAdjustCheckedItems(value0);
            }
        }

        /// <summary>
        /// Raised on every check-in option change so the versioning group can be enabled or
        /// disabled for the selected node.
        /// </summary>
        public delegate void AdjustVersioningGroupDisplayHandler(TreeNode selectedNode, out bool enableVersioningGroup);
        public event AdjustVersioningGroupDisplayHandler AdjustVersioningGroupDisplay;
        protected void raise_AdjustVersioningGroupDisplay(TreeNode value0, out bool value1)
        {
            bool enableVersioning = false;

            if ((AdjustVersioningGroupDisplay != null))
            {
                AdjustVersioningGroupDisplay(value0, out enableVersioning);
            }

            value1 = enableVersioning;
        }

        public delegate void PopulateTreeViewForAllFilesHandler(TreeView treeView);
        public event PopulateTreeViewForAllFilesHandler OnPopulateTreeViewForAllFiles;
        protected void raise_OnPopulateTreeViewForAllFiles(TreeView value0)
        {
            if ((OnPopulateTreeViewForAllFiles != null))
            {
                OnPopulateTreeViewForAllFiles(value0);
            }
        }
        #endregion

        #region properties

        public String Title
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public TreeNode SelectedNode
        {
            get
            {
                return treeView1.SelectedNode;
            }
            set
            {
                treeView1.SelectedNode = value;
            }
        }

        public enum SFM_CheckInType
        {
            Default = 0,
            MinorCheckIn = 1,
            MajorCheckIn = 2,
            Overwrite = 3,
        }

        /// <summary>
        /// Never returns Default. If neither minor nor major is checked, including when no version
        /// button is checked, the result is Overwrite.
        /// </summary>
        public SFM_CheckInType CheckInType
        {
            get
            {
                SFM_CheckInType SFM_CheckInType;

                if (minorVerBtn.Checked)
                {
                    SFM_CheckInType = SFM_CheckInType.MinorCheckIn;
                }
                else
                {
                    if (majorVerBtn.Checked)
                    {
                        SFM_CheckInType = SFM_CheckInType.MajorCheckIn;
                    }
                    else
                    {
                        SFM_CheckInType = SFM_CheckInType.Overwrite;
                    }
                }

                return SFM_CheckInType;
            }
        }

        public String CheckInComment { get { return commentsRbx.Text; } }

        public enum SFM_CheckInOption
        {
            Default = 0,
            CheckIn = 1,
            LeaveCheckedOut = 2,
            UndoCheckOut = 3,
            UpdateServerCopy = 4,
        }

        /// <summary>
        /// Tests the buttons in a fixed order and returns Default only when none of the four option
        /// buttons is checked.
        /// </summary>
        public SFM_CheckInOption CheckInOption
        {
            get
            {
                SFM_CheckInOption SFM_CheckInOption = SFM_CheckInOption.Default;

                if (checkinBtn.Checked)
                {
                    SFM_CheckInOption = SFM_CheckInOption.CheckIn;
                }
                else
                {
                    if (updatesvrcpyBtn.Checked)
                    {
                        SFM_CheckInOption = SFM_CheckInOption.UpdateServerCopy;
                    }
                    else
                    {
                        if (keepcheckoutBtn.Checked)
                        {
                            SFM_CheckInOption = SFM_CheckInOption.LeaveCheckedOut;
                        }
                        else
                        {
                            if (undocheckoutBtn.Checked)
                            {
                                SFM_CheckInOption = SFM_CheckInOption.UndoCheckOut;
                            }
                        }
                    }
                }

                return SFM_CheckInOption;
            }
        }

        public Boolean ShowCancelButton
        {
            get
            {
                return CancelBtn.Visible;
            }
            set
            {
                CancelBtn.Visible = value;
            }
        }

        public SFM_CheckInOption InitialCheckInOption
        {
            get
            {
                return m_initialCheckInOption;
            }
            set
            {
                m_initialCheckInOption = value;
            }
        }

        /// <summary>
        /// Read-only. It reflects the last choice made in the tree's context menu.
        /// </summary>
        public bool ForAllCheckedOutDocuments 
        {
            get
            {
                return displayAllCheckedOutDocuments;
            }    
        }
        #endregion

        #region designer
        /// <summary>
        /// Applies sizes, texts and positions from resources. All four option radios share
        /// checkinBtn_CheckedChanged and all three version radios share minorVerBtn_CheckedChanged.
        /// Cancel closes the dialog through its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizerDialog2007));
            this.orgLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.separator = new System.Windows.Forms.Label();
            this.checkinoptionGrp = new System.Windows.Forms.GroupBox();
            this.undocheckoutBtn = new System.Windows.Forms.RadioButton();
            this.keepcheckoutBtn = new System.Windows.Forms.RadioButton();
            this.updatesvrcpyBtn = new System.Windows.Forms.RadioButton();
            this.checkinBtn = new System.Windows.Forms.RadioButton();
            this.versioningGroup = new System.Windows.Forms.GroupBox();
            this.overwriteVerBtn = new System.Windows.Forms.RadioButton();
            this.majorVerBtn = new System.Windows.Forms.RadioButton();
            this.minorVerBtn = new System.Windows.Forms.RadioButton();
            this.commentsLabel = new System.Windows.Forms.Label();
            this.commentsRbx = new System.Windows.Forms.RichTextBox();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.ApplyBtn = new System.Windows.Forms.Button();
            this.OKBtn = new System.Windows.Forms.Button();
            this.mnuFiles = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSessionFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAllFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listView1 = new System.Windows.Forms.ListView();
            this.selectAllCheckboxHdr = new System.Windows.Forms.ColumnHeader();
            this.filenameHdr = new System.Windows.Forms.ColumnHeader();
            this.curverHdr = new System.Windows.Forms.ColumnHeader();
            this.newverHdr = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkinoptionGrp.SuspendLayout();
            this.versioningGroup.SuspendLayout();
            this.mnuFiles.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // orgLabel
            // 
            resources.ApplyResources(this.orgLabel, "orgLabel");
            this.orgLabel.Name = "orgLabel";
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // separator
            // 
            resources.ApplyResources(this.separator, "separator");
            this.separator.Name = "separator";
            // 
            // checkinoptionGrp
            // 
            this.checkinoptionGrp.Controls.Add(this.undocheckoutBtn);
            this.checkinoptionGrp.Controls.Add(this.keepcheckoutBtn);
            this.checkinoptionGrp.Controls.Add(this.updatesvrcpyBtn);
            this.checkinoptionGrp.Controls.Add(this.checkinBtn);
            resources.ApplyResources(this.checkinoptionGrp, "checkinoptionGrp");
            this.checkinoptionGrp.Name = "checkinoptionGrp";
            this.checkinoptionGrp.TabStop = false;
            // 
            // undocheckoutBtn
            // 
            resources.ApplyResources(this.undocheckoutBtn, "undocheckoutBtn");
            this.undocheckoutBtn.Name = "undocheckoutBtn";
            this.undocheckoutBtn.CheckedChanged += new System.EventHandler(this.checkinBtn_CheckedChanged);
            // 
            // keepcheckoutBtn
            // 
            resources.ApplyResources(this.keepcheckoutBtn, "keepcheckoutBtn");
            this.keepcheckoutBtn.Name = "keepcheckoutBtn";
            this.keepcheckoutBtn.CheckedChanged += new System.EventHandler(this.checkinBtn_CheckedChanged);
            // 
            // updatesvrcpyBtn
            // 
            resources.ApplyResources(this.updatesvrcpyBtn, "updatesvrcpyBtn");
            this.updatesvrcpyBtn.Name = "updatesvrcpyBtn";
            this.updatesvrcpyBtn.CheckedChanged += new System.EventHandler(this.checkinBtn_CheckedChanged);
            // 
            // checkinBtn
            // 
            resources.ApplyResources(this.checkinBtn, "checkinBtn");
            this.checkinBtn.Name = "checkinBtn";
            this.checkinBtn.TabStop = true;
            this.checkinBtn.CheckedChanged += new System.EventHandler(this.checkinBtn_CheckedChanged);
            // 
            // versioningGroup
            // 
            this.versioningGroup.Controls.Add(this.overwriteVerBtn);
            this.versioningGroup.Controls.Add(this.majorVerBtn);
            this.versioningGroup.Controls.Add(this.minorVerBtn);
            resources.ApplyResources(this.versioningGroup, "versioningGroup");
            this.versioningGroup.Name = "versioningGroup";
            this.versioningGroup.TabStop = false;
            // 
            // overwriteVerBtn
            // 
            resources.ApplyResources(this.overwriteVerBtn, "overwriteVerBtn");
            this.overwriteVerBtn.Name = "overwriteVerBtn";
            this.overwriteVerBtn.CheckedChanged += new System.EventHandler(this.minorVerBtn_CheckedChanged);
            // 
            // majorVerBtn
            // 
            resources.ApplyResources(this.majorVerBtn, "majorVerBtn");
            this.majorVerBtn.Name = "majorVerBtn";
            this.majorVerBtn.CheckedChanged += new System.EventHandler(this.minorVerBtn_CheckedChanged);
            // 
            // minorVerBtn
            // 
            resources.ApplyResources(this.minorVerBtn, "minorVerBtn");
            this.minorVerBtn.Name = "minorVerBtn";
            this.minorVerBtn.TabStop = true;
            this.minorVerBtn.CheckedChanged += new System.EventHandler(this.minorVerBtn_CheckedChanged);
            // 
            // commentsLabel
            // 
            resources.ApplyResources(this.commentsLabel, "commentsLabel");
            this.commentsLabel.Name = "commentsLabel";
            // 
            // commentsRbx
            // 
            resources.ApplyResources(this.commentsRbx, "commentsRbx");
            this.commentsRbx.Name = "commentsRbx";
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            // 
            // ApplyBtn
            // 
            resources.ApplyResources(this.ApplyBtn, "ApplyBtn");
            this.ApplyBtn.Name = "ApplyBtn";
            this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
            // 
            // OKBtn
            // 
            resources.ApplyResources(this.OKBtn, "OKBtn");
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // mnuFiles
            // 
            this.mnuFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSessionFiles,
            this.mnuAllFiles});
            this.mnuFiles.Name = "mnuFiles";
            resources.ApplyResources(this.mnuFiles, "mnuFiles");
            // 
            // mnuSessionFiles
            // 
            this.mnuSessionFiles.Name = "mnuSessionFiles";
            resources.ApplyResources(this.mnuSessionFiles, "mnuSessionFiles");
            this.mnuSessionFiles.Click += new System.EventHandler(this.mnuSessionFiles_Click);
            // 
            // mnuAllFiles
            // 
            this.mnuAllFiles.Name = "mnuAllFiles";
            resources.ApplyResources(this.mnuAllFiles, "mnuAllFiles");
            this.mnuAllFiles.Click += new System.EventHandler(this.mnuAllFiles_Click);
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.HideSelection = false;
            this.treeView1.ItemHeight = 16;
            this.treeView1.Name = "treeView1";
            this.treeView1.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCollapse);
            this.treeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseUp);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.selectAllCheckboxHdr,
            this.filenameHdr,
            this.curverHdr,
            this.newverHdr});
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_SelectAllClick);
            this.listView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseMove);
            // 
            // selectAllCheckboxHdr
            // 
            resources.ApplyResources(this.selectAllCheckboxHdr, "selectAllCheckboxHdr");
            this.selectAllCheckboxHdr.Width = 30;
            // 
            // filenameHdr
            // 
            resources.ApplyResources(this.filenameHdr, "filenameHdr");
            // 
            // curverHdr
            // 
            resources.ApplyResources(this.curverHdr, "curverHdr");
            // 
            // newverHdr
            // 
            resources.ApplyResources(this.newverHdr, "newverHdr");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listView1);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.treeView1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // OrganizerDialog2007
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.orgLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.OKBtn);
            this.Controls.Add(this.ApplyBtn);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.commentsRbx);
            this.Controls.Add(this.commentsLabel);
            this.Controls.Add(this.versioningGroup);
            this.Controls.Add(this.checkinoptionGrp);
            this.Controls.Add(this.separator);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrganizerDialog2007";
            this.Load += new System.EventHandler(this.OrganizerDialog2007_Load);
            this.checkinoptionGrp.ResumeLayout(false);
            this.versioningGroup.ResumeLayout(false);
            this.mnuFiles.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region constructors
        public OrganizerDialog2007()
        {
            
                // Stays false if either initialization step throws, so the finally block disposes
                // the partly built form before the exception propagates.
                bool init = false;
                try
                {
                    InitializeComponent();                   
                    CustomInitialization();
                    init = true;
                }
                finally
                {
                    if (!init)
                    {
                        base.Dispose(true);
                    }
                }
           
        }
        /// <summary>
        /// Selects the session-files menu item and minor versioning. Checking minor fires
        /// minorVerBtn_CheckedChanged, but no handler can be attached before the constructor
        /// returns, so nothing is raised.
        /// </summary>
        private void CustomInitialization()
        {
            // dialog change ratio base to scale the dialogue
            actualBaseRatio = 1;

            // initial statud of the filterchok
            mnuSessionFiles.Checked = true;
            mnuAllFiles.Checked = false;

            //initial check the minor version 
            minorVerBtn.Checked = true;
            selectAllCheckBoxFlag = false;
            treeView1.ImageList = Bentley.EC.Controls.ImageServiceImageList.SmallImageList;
            // Clearing first means both lookups below find nothing and add their images. The list
            // then holds the unchecked image at index 0 and the checked image at index 1.
            this.imageList1.Images.Clear();
            if (null == this.imageList1.Images[CONST_UNCHECKBOX])
            {
                this.imageList1.Images.Add(CONST_UNCHECKBOX, this.GetEmbeddedImage(CONST_UNCHECKBOX));
            }
            if (null == this.imageList1.Images[CONST_CHECKBOX])
            {
                this.imageList1.Images.Add(CONST_CHECKBOX, this.GetEmbeddedImage(CONST_CHECKBOX));
            }
            // SetCheckAllIcon looks the header icon up through this list, so it must be assigned
            // before that call.
            this.listView1.SmallImageList = this.imageList1;
            SetCheckAllIcon(selectAllCheckBoxFlag);
        }

        /// <summary>
        /// Builds the manifest resource name as the key plus ".png", for example "checkbox.png". If
        /// no resource has that name the stream is null and the Bitmap constructor throws, which
        /// the constructor's finally block handles.
        /// </summary>
        Image GetEmbeddedImage(string iconTypeID)
        {

            String strName = iconTypeID + ".png";
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            return new Bitmap(myAssembly.GetManifestResourceStream(strName));
        }
        #endregion

        #region dispose
        /// <summary>
        /// components owns the context menu, the tooltip and the image list. The base dispose still
        /// runs if disposing them throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region user interface events
        /// <summary>
        /// Finds the icon index by key rather than by position, so it does not depend on the order
        /// in which the images were added.
        /// </summary>
        private void SetCheckAllIcon(bool selectAll)
        {
            if (selectAll)
            {
                selectAllCheckboxHdr.ImageIndex = listView1.SmallImageList.Images.IndexOfKey(CONST_CHECKBOX);
            }
            else
            {
                selectAllCheckboxHdr.ImageIndex = listView1.SmallImageList.Images.IndexOfKey(CONST_UNCHECKBOX);
            }
        }

        /// <summary>
        /// Only column 0 acts as select-all. Setting each item's Checked fires ItemCheck, so when
        /// checking all, the subscriber can still refuse single items. The status text is written
        /// after the loop because ItemCheck clears it for every item.
        /// </summary>
        private void listView1_SelectAllClick(object sender, ColumnClickEventArgs e)
        {
            if (0 == e.Column)
            {
                selectAllCheckBoxFlag = !selectAllCheckBoxFlag;
                foreach (ListViewItem lvlItem in listView1.Items)
                {
                    if (selectAllCheckBoxFlag)
                    {
                        lvlItem.Checked = true;
                    }
                    else
                    {
                        lvlItem.Checked = false;
                    }
                }
                SetCheckAllIcon(selectAllCheckBoxFlag);

                if (selectAllCheckBoxFlag)
                {
                    statusLabel.Text = Utilities.GetLocalizedString("Message_AllSelected");
                }
                else
                {
                    statusLabel.Text = Utilities.GetLocalizedString("Message_AllUnSelected");
                }
            }
        }
        #endregion
        /// <summary>
        /// Mirrors PopulateControls but uses the all-files populate event. If no node is selected
        /// after the refill, it selects the first child of the first root, or the root itself. The
        /// selection fires AfterSelect, which fills the list.
        /// </summary>
        private void PopulateControlsForAllFiles() 
        {
            PopulateTreeNodesForAllFiles();
            if (null == this.SelectedNode && 0 < treeView1.Nodes.Count)
            {
                if (0 < treeView1.Nodes[0]. Nodes.Count)
                {
                    treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0];
                }
                else
                {
                    treeView1.SelectedNode = treeView1.Nodes[0];
                }
            }
            treeView1.ExpandAll();
        }


        /// <summary>
        /// Session-files variant. If the first root has no children, selecting it clears the list,
        /// because AfterSelect shows no files for the root.
        /// </summary>
        private void PopulateControls()
        {
            PopulateTreeNodes();
            if (null == this.SelectedNode && 0 < treeView1.Nodes.Count)
            {
                if (0 < treeView1.Nodes[0].Nodes.Count)
                {
                    treeView1.SelectedNode = treeView1.Nodes[0].Nodes[0];
                }
                else
                {
                    treeView1.SelectedNode = treeView1.Nodes[0];
                }
            }
            treeView1.ExpandAll();
        }

        /// <summary>
        /// fill the list view items for selected node
        /// </summary>
        /// <param name="SelectedNode"></param>
        /// <param name="enableVersioningGroup"></param>
        private void PopulateListItems(TreeNode SelectedNode, out bool enableVersioningGroup)
        {
            // Cleared before raising so the subscriber always adds to an empty list.
            listView1.Items.Clear();
            raise_OnPopulateListView(SelectedNode, listView1, out enableVersioningGroup);
            // Checks every item the subscriber added. Each check goes through ItemCheck, where the
            // subscriber may refuse it.
            foreach (ListViewItem lvlItem in listView1.Items)
            {
                lvlItem.Checked = true;
            }
            // With 3 items and 1 refused, 2 of 3 are checked, so the header is not set, and
            // otherwise the flag and icon keep their previous state. An empty list gives 0 == 0,
            // so the header shows as all selected.
            if (listView1.Items.Count == listView1.CheckedItems.Count)
            {
                selectAllCheckBoxFlag = true;
                SetCheckAllIcon(true);
            }


        }

        #region user interface events
        /// <summary>
        /// Positions must be recorded before the fill, because checking an option radio can run the
        /// resize handler, which reads them.
        /// </summary>
        private void OrganizerDialog2007_Load(object sender, EventArgs e)
        {
            // initial position
            InitializePositions();

            FillOrganizerDialog2007();
        }

        /// <summary>
        /// Apply stays disabled until ItemCheck accepts a check. This also runs after a successful
        /// Apply to reload the tree and the list.
        /// </summary>
        private void FillOrganizerDialog2007()
        {
            this.ApplyBtn.Enabled = false;
            if (this.displayAllCheckedOutDocuments)
            {
                PopulateControlsForAllFiles();
            }
            else
            {
                PopulateControls();
            }

            if (m_initialCheckInOption == SFM_CheckInOption.UpdateServerCopy)
            {
                updatesvrcpyBtn.Checked = true;
            }
            else
            {
                checkinBtn.Checked = true;
            }
        }

        /// <summary>
        /// Fires both for the button being unchecked and for the one being checked, so it runs
        /// twice per switch. Each run rebuilds the layout from the initial values, so the two runs
        /// do not stack.
        /// </summary>
        private void checkinBtn_CheckedChanged(object sender, EventArgs e)
        {
            // initial position
            Size newDialogSize = initialDialogSize;
            Point newOKBtnLocation = initialOKBtnLocation;
            Point newCancelBtnLocation = initialCancelBtnLocation;
            Point newApplyBtnLocation = initialApplyBtnLocation;
            Point newStatonLabelLocation = initialStatusLabelLocation;
            // The subscriber may adjust the checked items for the new option before the versioning
            // group is re-evaluated.
            raise_OnAdjustCheckedItems(listView1.CheckedItems);
            bool enableVersioning;
            raise_AdjustVersioningGroupDisplay(SelectedNode, out enableVersioning);
            this.versioningGroup.Enabled = enableVersioning;

            // Keep-checked-out and undo-check-out need no comment. The comment box is hidden and
            // the dialog and buttons move up by 108 × ratio. With a ratio of 1 and an initial
            // height of 400, the height becomes 292.
            if (!checkinBtn.Checked && !updatesvrcpyBtn.Checked)
            {
                newDialogSize.Height -= (int)(actualBaseRatio * 108);                
                newOKBtnLocation.Y -= (int)(actualBaseRatio * 108);
                newCancelBtnLocation.Y = newOKBtnLocation.Y;
                newApplyBtnLocation.Y = newOKBtnLocation.Y;
                newStatonLabelLocation.Y = newOKBtnLocation.Y;

                this.ClientSize = newDialogSize;
                this.OKBtn.Location = newOKBtnLocation;
                this.CancelBtn.Location = newCancelBtnLocation;
                this.ApplyBtn.Location = newApplyBtnLocation;
                this.statusLabel.Location = newStatonLabelLocation;
                commentsRbx.Visible = false;
                commentsLabel.Visible = false;
            }
            else
            {
                this.ClientSize = newDialogSize;
                this.OKBtn.Location = newOKBtnLocation;
                this.CancelBtn.Location = newCancelBtnLocation;
                this.ApplyBtn.Location = newApplyBtnLocation;
                this.statusLabel.Location = newStatonLabelLocation;
                commentsRbx.Visible = true;
                commentsLabel.Visible = true;
            }
        }

        /// <summary>
        /// Shared by all three version buttons. Like the option handler it fires for both the
        /// unchecked and the checked button, so the subscriber is called twice per change.
        /// </summary>
        private void minorVerBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            raise_OnVersionBtnChecked(listView1);
        }

        /// <summary>
        /// When enabled is true, the versioning group changes only if the selected node's index
        /// among its siblings is above 0. At index 0 the group keeps its current state. The comment
        /// box always follows enabled.
        /// </summary>
        private void EnableControl(bool enabled)
        {
            if (enabled)
            {
                // minor version is ok
                if (0 < treeView1.SelectedNode.Index)
                {
                    if (enableVersioningGroup && (!keepcheckoutBtn.Checked && !undocheckoutBtn.Checked))
                    {
                        versioningGroup.Enabled = true;
                    }
                    else
                    {
                        versioningGroup.Enabled = false;
                    }
                }
            }
            else
            {
                versioningGroup.Enabled = false;
            }

            commentsRbx.Enabled = enabled;                 
        }
        private void OKBtn_Click(object sender, EventArgs e)
        {
            // More than one child under the first root means the checked files span several
            // groups. Answering No keeps the dialog open without raising OK.
            if (treeView1.Nodes.Count > 0 && treeView1.Nodes[0].Nodes.Count > 1)
            {
                string msg = Utilities.GetLocalizedString("Warning_CheckInFilesInMultipleDocumentLibraries");
                if (System.Windows.Forms.DialogResult.No == MessageBox.Show(msg, Utilities.GetLocalizedString("Caption_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    return;
                }
            }
            // set APP class variable with dialog form
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            //raise OK button click event
            raise_OnOKButtonClick(this.listView1.CheckedItems);
            // close the dialog
            this.Close();
        }

        /// <summary>
        /// BeginUpdate and EndUpdate suppress redrawing while the subscriber adds nodes to the
        /// cleared tree.
        /// </summary>
        private void PopulateTreeNodes()
        {
            this.treeView1.BeginUpdate();
            this.treeView1.Nodes.Clear(); ;
            this.raise_OnPopulateTreeView(this.treeView1);
            this.treeView1.EndUpdate();
        }

        private void PopulateTreeNodesForAllFiles()
        {
            this.treeView1.BeginUpdate();
            this.treeView1.Nodes.Clear(); ;
            this.raise_OnPopulateTreeViewForAllFiles(this.treeView1);
            this.treeView1.EndUpdate();
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The root node lists no files. Any other node fills the list, and versioning is
            // enabled only when the option group is enabled and the subscriber allows it.
            if (SelectedNode == treeView1.Nodes[0])
            {
                listView1.Items.Clear();                
            } 
            else 
            {
                PopulateListItems(SelectedNode, out enableVersioningGroup);
                if (checkinoptionGrp.Enabled && enableVersioningGroup)
                {
                    versioningGroup.Enabled = true;
                } 
                else 
                {
                    versioningGroup.Enabled = false;
                }
            }
        }

       
        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Cleared on every check change, so a select-all message lasts only until the next
            // item toggle.
            statusLabel.Text = "";
            
            bool activeDoument = false;

            // The refused item's own uncheck is skipped, so undoing a refused check does not clear
            // select-all or disable Apply.
            if (e.NewValue == CheckState.Unchecked && listView1.Items[e.Index] != refusedItem) 
            {
                selectAllCheckBoxFlag = false;
                SetCheckAllIcon(false);
                // CheckedItems still counts the item being unchecked, so a count of 1 means the
                // list is about to have none checked.
                if (listView1.CheckedItems != null && listView1.CheckedItems.Count == 1)
                {
                    ApplyBtn.Enabled = false;
                }
            } 
            else 
            {
                if (e.NewValue == CheckState.Checked)
                {
                    ListViewItem lvlItem = listView1.Items[e.Index];
                    // The host can refuse a check. Writing Unchecked back into e.NewValue cancels
                    // the user's click; where the list ignores it (Mono), listView1_ItemChecked
                    // unchecks the refused row, so it never stays in CheckedItems. Apply is
                    // enabled only when the check is accepted.
                    raise_OnListViewItemCheck(lvlItem, out activeDoument);
                    CheckState newCheckState = (activeDoument) ? CheckState.Checked : CheckState.Unchecked;
                    e.NewValue = newCheckState;
                    refusedItem = activeDoument ? null : lvlItem;
                    if ( activeDoument ){
                        ApplyBtn.Enabled = true;
                    }
                }
            }
        }

        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Setting Checked to false here fires ItemCheck with Unchecked for refusedItem, which
            // the first branch skips.
            if (e.Item.Checked && e.Item == refusedItem)
                e.Item.Checked = false;
        }

        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            bool allApply = false;
            // Undo check-out asks for confirmation first. Cancel leaves the dialog and its
            // selection unchanged.
            if((this.CheckInOption == SFM_CheckInOption.UndoCheckOut)
                && (System.Windows.Forms.DialogResult.Cancel == MessageBox.Show(Utilities.GetLocalizedString( "Warning_SharePoint_UndoCheckOut")
                                                                              , Utilities.GetLocalizedString( "Title_ConfirmUndoCheckOut")
                                                                              , MessageBoxButtons.OKCancel
                                                                              , MessageBoxIcon.Question
                                                                              , MessageBoxDefaultButton.Button1) ))
            {
                //do nothing, keep the dialog open
                return;
            }
            raise_OnApplyButtonClick(listView1.CheckedItems, out allApply);
            // On failure the list is not reloaded, so the user can change the selection and apply
            // again.
            if (false == allApply)
            {
                statusLabel.Text = Utilities.GetLocalizedString("Message_ActiveDocCannotBeSelected");
                MessageBox.Show(statusLabel.Text, Utilities.GetLocalizedString("Caption_Error") ,MessageBoxButtons.OK,MessageBoxIcon.Information);
                return;
            }
            // Success reloads the tree and the list with the current menu choice and disables
            // Apply.
            FillOrganizerDialog2007();
        }

        /// <summary>
        /// Any collapse empties the list, whichever node was collapsed.
        /// </summary>
        private void treeView1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            listView1.Items.Clear();
        }

        private void mnuSessionFiles_Click(object sender, EventArgs e)
        {
            this.displayAllCheckedOutDocuments = false;
            // The menu check marks are updated after the tree is refilled.
            this.PopulateControls();
            mnuAllFiles.Checked = false;
            mnuSessionFiles.Checked = true;
        }

        private void mnuAllFiles_Click(object sender, EventArgs e)
        {
            string msg = Utilities.GetLocalizedString("Warning_SFM_LongWaitingTime");
            // Only an explicit No cancels the switch, since the all-files fill can take a long
            // time.
            if (System.Windows.Forms.DialogResult.No != MessageBox.Show(msg, Utilities.GetLocalizedString("Caption_Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                this.displayAllCheckedOutDocuments = true;
                this.PopulateControlsForAllFiles();
                mnuSessionFiles.Checked = false;
                mnuAllFiles.Checked = true;
            }
        }

        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point mousePosition = new Point(e.X, e.Y);
                TreeNode tn = this.treeView1.GetNodeAt(mousePosition);
                // The menu opens only for the root node. Selecting the root afterwards clears the
                // list through AfterSelect.
                if (null != tn && tn == this.treeView1.Nodes[0])
                {
                    this.mnuFiles.Show(this.treeView1, mousePosition);
                    this.treeView1.SelectedNode = this.treeView1.Nodes[0];
                }
            }
        }

        private void listView1_MouseMove(object sender, MouseEventArgs e)
        {
            // Sets the tooltip for the whole list to the text of the item under the cursor, or an
            // empty string when there is none.
            ListViewItem lvlItem = this.listView1.GetItemAt(e.X, e.Y);
            if (null != lvlItem && null != lvlItem.ToolTipText)
            {
                this.toolTip.SetToolTip(this.listView1, lvlItem.ToolTipText);
            }
            else
            {
                this.toolTip.SetToolTip(this.listView1, "");
            }
        }
            #endregion

        private void InitializePositions() 
        {
            //Save the initial size of the dialog
            initialDialogSize = this.ClientSize;
            // Calculate actual ratio to adjust location
            System.Resources.ResourceManager rsManager = new System.Resources.ResourceManager(typeof(OrganizerDialog2007));
            // Reads the designed client size from the form's resources. The ratio to the runtime
            // width scales the vertical shrink in checkinBtn_CheckedChanged.
            Size baseSize = (Size)rsManager.GetObject("$this.ClientSize");
            actualBaseRatio =  (double)initialDialogSize.Width / baseSize.Width;

            initialOKBtnLocation = this.OKBtn.Location;
            initialCancelBtnLocation = this.CancelBtn.Location;
            initialApplyBtnLocation = this.ApplyBtn.Location;
            initialStatusLabelLocation = this.statusLabel.Location;

        }
    }
}
