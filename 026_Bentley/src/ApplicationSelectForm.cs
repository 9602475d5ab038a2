/*
 * Shows a fixed-size dialog that lists the applications able to open one document for a given
 * action (edit, new or view) and hands the user's pick back through ApplStartInfo. The constructor
 * gathers candidates from the HKLM OpenDocuments Applications and Groups keys and from custom
 * entries supplied by SettingFileService. It grades each candidate as recommended, other or hidden
 * by matching the document's extension, then buckets the shown ones by Priority into two sorted
 * lists that become the tree's two branches. On Load the tree is filled either under both branch
 * headers or, when one branch is empty, as a flat list; a default or previously saved application
 * is preselected, and the form may close itself when no user choice is needed. Selecting an
 * application node sets applStartInfo: OK keeps it, while Cancel or any other close clears it, and
 * mouse and key handlers share flags that control node expansion and the OKButtonClick event.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;
using Bentley.Logging;
using static Bentley.Resources;

namespace Bentley
    {
    /// <summary>
    /// Dialog that lets the user pick the application used to open a document.
    /// </summary>
    public class ApplicationSelectForm : System.Windows.Forms.Form
        {
        #region inherited
        #endregion inherited

        #region constant Name
        /// <summary>
        /// Extensions are listed without dots and separated by commas, as MatchExtension expects;
        /// when the document's extension is among them, applications that are not recommended get
        /// NODISPLAY instead of DISPLAY.
        /// </summary>
        private const string m_listOfRecommendedExtensions = "dgn,rdl";              // Display only recommended applications for these extensions.

        /// <summary>
        /// Resource keys passed to LocalizedStrings; the two program-list texts also label the
        /// branch headers and are compared against node FullPath in TreeView_MouseDown, so the
        /// header text and these lookups must stay in step.
        /// </summary>
        private const string LSID_RECOMMENDEDPROGRAMS = "RecommendedPrograms";
        private const string LSID_OTHERPROGRAMS = "OtherPrograms";
        /// <summary>
        /// Title keys chosen by the constructor's switch on Action.
        /// </summary>
        private const string LSID_EDITWITH = "EditWith";
        private const string LSID_CREATENEW = "CreateNewDocument";
        private const string LSID_READONLY = "OpenReadOnly";
        #endregion

        #region ----------- private/protected data --------------

        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.Label lbFile;
        private System.Windows.Forms.Label lbFilePt;
        private System.Windows.Forms.CheckBox cBentleySaveSetting;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TreeView tvPrograms;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Full path of the document; its extension drives every extension match, and the path is
        /// the key for saved settings in SettingFileService.
        /// </summary>
        private string bsrDocumentLocation;
        /// <summary>
        /// Display-name prefix of the preferred application, or null for none; because matching
        /// uses StartsWith, one value can match several applications.
        /// </summary>
        private string defaultApp;
        private string settingpath;
        private string m_fileLocation;
        /// <summary>
        /// Current choice returned through ApplStartInfo; set by saved settings, by the single-app
        /// shortcut in PopulateAppsList and by tvPrograms_AfterSelect, and nulled by Cancel or by a
        /// close without OK.
        /// </summary>
        private ApplicationStartInfo                                    applStartInfo;
        /// <summary>
        /// Every candidate from the registry and from custom settings, NODISPLAY ones included;
        /// tvPrograms_AfterSelect searches it by DisplayName.
        /// </summary>
        private List<ApplicationStartInfo>                              m_appStartInfosList;
        /// <summary>
        /// Branch headers built in PopulateTreeNodes; they are attached to the tree in Load only
        /// when both have children.
        /// </summary>
        private System.Windows.Forms.TreeNode tnRecApp;
        private System.Windows.Forms.TreeNode tnOtherApp;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Decides the title, which application types HideApplication filters out, and which
        /// executable path and arguments RegistryService builds.
        /// </summary>
        private Action action;
        private bool bSaveSetting;
        private System.Windows.Forms.CheckBox cbxDebug;
        private System.Windows.Forms.PictureBox pictureBox1;
        private bool bDebug;
        /// <summary>
        /// Read by the Closing handler, which discards the selection when this is false, so the
        /// auto-close in Load sets it before calling Close.
        /// </summary>
        private bool IsOKClicked;
        private SettingFileService sfsvr;
        private Bentley.Logging.ILogger logger;
        /// <summary>
        /// True when the last relevant left click landed on a branch header, and OnOKButtonClick
        /// then withholds OKButtonClick; only clicks on headers or on collapsed nodes with children
        /// change it.
        /// </summary>
        private bool m_selectedNode;
        /// <summary>
        /// Priority-keyed buckets of recommended and other applications; SortedList keeps keys
        /// ascending, so lower Priority values are listed first.
        /// </summary>
        public SortedList<int, List<ApplicationStartInfo> > m_recSortList;
        public SortedList<int, List<ApplicationStartInfo> > m_otherSortList;
        /// <summary>
        /// Flags handed from TreeView_MouseDown and the key handlers to TreeView_BeforeExpand to
        /// decide whether an application node may expand.
        /// </summary>
        private bool m_DoubleClick;
        private bool m_ControlKey;
        private bool m_SingleClick;
        /// <summary>
        /// Number of applications in both sorted lists, meaning everything graded RECOMMENDED or
        /// DISPLAY; NODISPLAY entries are not counted.
        /// </summary>
        private int m_totalDisplayedApplications;
        /// <summary>
        /// When set at the end of Load and m_bPress is false, the form closes itself as if OK had
        /// been pressed.
        /// </summary>
        private bool m_byPassEditWithDialog;
        /// <summary>
        /// When true, Edit also lists VIEWER applications and Load never closes the form on its
        /// own.
        /// </summary>
        private bool m_bPress;
        /// <summary>
        /// Set once RetrieveDefaultApp selects the saved application; after that, default-app
        /// matches no longer move the selection.
        /// </summary>
        private bool m_EditWithHighLightFlag;
        /// <summary>
        /// DisplayName of the saved application, taken in SetNoNagSetting and matched by prefix in
        /// RetrieveDefaultApp.
        /// </summary>
        private string m_EditWithApplicationName;
        private OpenDocuments m_openDocuments;
        /// <summary>
        /// True when the document's extension appears in m_listOfRecommendedExtensions.
        /// </summary>
        private bool m_displayOnlyRecommendedFlag;
        private string m_fileExt;

        #endregion
        #region events
        // ApplicationLoad event
        public delegate void ApplSelectionFormLoadHandler(object ApplSelectionForm, EventArgs e);
        public event ApplSelectionFormLoadHandler ApplSelectionFormLoad;
        public delegate void CancelButtonClickHandler(object CancelButton, EventArgs e);
        public event CancelButtonClickHandler CancelButtonClick;
        public delegate void OKButtonClickHandler(object OKButton, EventArgs e);
        public event OKButtonClickHandler OKButtonClick;

        /// <summary>
        /// Raises ApplSelectionFormLoad only when a handler is subscribed, because invoking a null
        /// delegate would throw.
        /// </summary>
        protected void OnApplSelectionFormLoad(object ApplSelectionForm, EventArgs e)
            {
            if (null != ApplSelectionFormLoad)
                ApplSelectionFormLoad(ApplSelectionForm, e);
            }

        protected void OnCancelButtonClick(object CancelButton, EventArgs e)
            {
            if (null != CancelButtonClick)
                CancelButtonClick(CancelButton, e);
            }

        /// <summary>
        /// Draws the document path by hand rather than through the label's Text, so that
        /// StringTrimming.EllipsisPath can shorten a long path in the middle and keep its start and
        /// file name visible; NoWrap keeps it on one line inside the label's client area.
        /// </summary>
        protected void OnFileLabelPaint(Object sender, PaintEventArgs e)
            {
            Graphics g = e.Graphics;
            SolidBrush drawBrush = new SolidBrush(Color.Black);
            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Near;
            stringFormat.Trimming = StringTrimming.EllipsisPath;

            g.DrawString(m_fileLocation, this.lbFilePt.Font, drawBrush, this.lbFilePt.ClientRectangle, stringFormat);
            drawBrush.Dispose();
            }

        /// <summary>
        /// Forwards the click to OKButtonClick subscribers unless the last left click hit a branch
        /// header, so picking a header and pressing OK reports no choice.
        /// </summary>
        protected void OnOKButtonClick(object OKButton, EventArgs e)
            {
            if (null != OKButtonClick)
                {
                if (!m_selectedNode)
                    OKButtonClick(OKButton, e);
                }
            }
        #endregion

        /// <summary>
        /// Must run after InitializeComponent, because it subscribes to controls that method
        /// creates; since the designer handlers are attached first, btnOK_Click sets IsOKClicked
        /// and ApplicationSelectForm_Load builds the tree before the public relay events reach
        /// their subscribers.
        /// </summary>
        private void Initialize()
            {
            this.Load += new System.EventHandler(this.OnApplSelectionFormLoad);
            this.btnOK.Click += new System.EventHandler(this.OnOKButtonClick);
            this.btnCancel.Click += new System.EventHandler(this.OnCancelButtonClick);
            this.lbFilePt.Paint += new System.Windows.Forms.PaintEventHandler(this.OnFileLabelPaint);
            }

        /// <summary>
        /// Tells the caller whether to show the dialog; PopulateAppsList clears it for the
        /// single-app shortcut, and PopulateCustomList sets it again when custom applications
        /// exist.
        /// </summary>
        private bool bDisplayDialog = true;
        /// <summary>
        /// Builds the whole candidate list before the form is shown, and the order matters:
        /// controls exist before Initialize wires them, m_fileExt is set before the populate
        /// methods match against it, SetNoNagSetting supplies the saved name that Load uses, and
        /// the sorted lists are filled before PopulateTreeNodes reads them.
        /// </summary>
        public ApplicationSelectForm(OpenDocuments parentControl, string bsrDocumentLocation, string settingpath, Action action, string defaultApp,
                    bool bPress)
            {
            this.logger = LoggerFactory.createLogger("Bentley.OpenDocuments");

            this.m_openDocuments = parentControl;
            this.defaultApp = defaultApp;
            this.action = action;
            this.m_bPress = bPress;
            Application.EnableVisualStyles();
            Application.DoEvents();
            InitializeComponent();
            this.bsrDocumentLocation = bsrDocumentLocation;
            this.settingpath = settingpath;

            // Path.GetExtension keeps the leading dot, for example ".dgn", and returns an empty
            // string for a name without an extension; MatchExtension never matches an empty
            // string.
            m_fileExt = Path.GetExtension(this.bsrDocumentLocation);
            m_displayOnlyRecommendedFlag = MatchExtension(m_fileExt, m_listOfRecommendedExtensions);

            this.m_fileLocation = bsrDocumentLocation;

            // Action values other than these three keep the title set by the designer.
            switch (action)
                {
                case Action.Edit:
                    this.Text = LocalizedStrings.GetString(LSID_EDITWITH);
                    break;
                case Action.New:
                    this.Text = LocalizedStrings.GetString(LSID_CREATENEW);
                    break;
                case Action.View:
                    this.Text = LocalizedStrings.GetString(LSID_READONLY);
                    break;
                }
            this.sfsvr = new SettingFileService();

            this.Initialize();
            this.SetNoNagSetting();
            this.GetAppStartInfosList(out m_appStartInfosList);
            m_totalDisplayedApplications = FillTargetLists(m_appStartInfosList, out m_recSortList, out m_otherSortList);
            PopulateTreeNodes();
            }

        #region Temporary dispose function for the ms support.
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing)
                {
                if (null != components)
                    components.Dispose();
                }
            base.Dispose(disposing);
            }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ApplicationSelectForm));
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbFile = new System.Windows.Forms.Label();
            this.cBentleySaveSetting = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tvPrograms = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lbFilePt = new System.Windows.Forms.Label();
            this.cbxDebug = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTitle
            // 
            this.lbTitle.AccessibleDescription = resources.GetString("lbTitle.AccessibleDescription");
            this.lbTitle.AccessibleName = resources.GetString("lbTitle.AccessibleName");
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbTitle.Anchor")));
            this.lbTitle.AutoSize = ((bool)(resources.GetObject("lbTitle.AutoSize")));
            this.lbTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbTitle.Dock")));
            this.lbTitle.Enabled = ((bool)(resources.GetObject("lbTitle.Enabled")));
            this.lbTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbTitle.Font = ((System.Drawing.Font)(resources.GetObject("lbTitle.Font")));
            this.lbTitle.Image = ((System.Drawing.Image)(resources.GetObject("lbTitle.Image")));
            this.lbTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbTitle.ImageAlign")));
            this.lbTitle.ImageIndex = ((int)(resources.GetObject("lbTitle.ImageIndex")));
            this.lbTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbTitle.ImeMode")));
            this.lbTitle.Location = ((System.Drawing.Point)(resources.GetObject("lbTitle.Location")));
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbTitle.RightToLeft")));
            this.lbTitle.Size = ((System.Drawing.Size)(resources.GetObject("lbTitle.Size")));
            this.lbTitle.TabIndex = ((int)(resources.GetObject("lbTitle.TabIndex")));
            this.lbTitle.Text = resources.GetString("lbTitle.Text");
            this.lbTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbTitle.TextAlign")));
            this.lbTitle.Visible = ((bool)(resources.GetObject("lbTitle.Visible")));
            // 
            // lbFile
            // 
            this.lbFile.AccessibleDescription = resources.GetString("lbFile.AccessibleDescription");
            this.lbFile.AccessibleName = resources.GetString("lbFile.AccessibleName");
            this.lbFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbFile.Anchor")));
            this.lbFile.AutoSize = ((bool)(resources.GetObject("lbFile.AutoSize")));
            this.lbFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbFile.Dock")));
            this.lbFile.Enabled = ((bool)(resources.GetObject("lbFile.Enabled")));
            this.lbFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbFile.Font = ((System.Drawing.Font)(resources.GetObject("lbFile.Font")));
            this.lbFile.Image = ((System.Drawing.Image)(resources.GetObject("lbFile.Image")));
            this.lbFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbFile.ImageAlign")));
            this.lbFile.ImageIndex = ((int)(resources.GetObject("lbFile.ImageIndex")));
            this.lbFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbFile.ImeMode")));
            this.lbFile.Location = ((System.Drawing.Point)(resources.GetObject("lbFile.Location")));
            this.lbFile.Name = "lbFile";
            this.lbFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbFile.RightToLeft")));
            this.lbFile.Size = ((System.Drawing.Size)(resources.GetObject("lbFile.Size")));
            this.lbFile.TabIndex = ((int)(resources.GetObject("lbFile.TabIndex")));
            this.lbFile.Text = resources.GetString("lbFile.Text");
            this.lbFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbFile.TextAlign")));
            this.lbFile.Visible = ((bool)(resources.GetObject("lbFile.Visible")));
            // 
            // cBentleySaveSetting
            // 
            this.cBentleySaveSetting.AccessibleDescription = resources.GetString("cBentleySaveSetting.AccessibleDescription");
            this.cBentleySaveSetting.AccessibleName = resources.GetString("cBentleySaveSetting.AccessibleName");
            this.cBentleySaveSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cBentleySaveSetting.Anchor")));
            this.cBentleySaveSetting.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cBentleySaveSetting.Appearance")));
            this.cBentleySaveSetting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cBentleySaveSetting.BackgroundImage")));
            this.cBentleySaveSetting.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cBentleySaveSetting.CheckAlign")));
            this.cBentleySaveSetting.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cBentleySaveSetting.Dock")));
            this.cBentleySaveSetting.Enabled = ((bool)(resources.GetObject("cBentleySaveSetting.Enabled")));
            this.cBentleySaveSetting.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cBentleySaveSetting.FlatStyle")));
            this.cBentleySaveSetting.Font = ((System.Drawing.Font)(resources.GetObject("cBentleySaveSetting.Font")));
            this.cBentleySaveSetting.Image = ((System.Drawing.Image)(resources.GetObject("cBentleySaveSetting.Image")));
            this.cBentleySaveSetting.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cBentleySaveSetting.ImageAlign")));
            this.cBentleySaveSetting.ImageIndex = ((int)(resources.GetObject("cBentleySaveSetting.ImageIndex")));
            this.cBentleySaveSetting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cBentleySaveSetting.ImeMode")));
            this.cBentleySaveSetting.Location = ((System.Drawing.Point)(resources.GetObject("cBentleySaveSetting.Location")));
            this.cBentleySaveSetting.Name = "cBentleySaveSetting";
            this.cBentleySaveSetting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cBentleySaveSetting.RightToLeft")));
            this.cBentleySaveSetting.Size = ((System.Drawing.Size)(resources.GetObject("cBentleySaveSetting.Size")));
            this.cBentleySaveSetting.TabIndex = ((int)(resources.GetObject("cBentleySaveSetting.TabIndex")));
            this.cBentleySaveSetting.Text = resources.GetString("cBentleySaveSetting.Text");
            this.cBentleySaveSetting.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cBentleySaveSetting.TextAlign")));
            this.cBentleySaveSetting.Visible = ((bool)(resources.GetObject("cBentleySaveSetting.Visible")));
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
            this.btnOK.AccessibleName = resources.GetString("btnOK.AccessibleName");
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOK.Anchor")));
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOK.Dock")));
            this.btnOK.Enabled = ((bool)(resources.GetObject("btnOK.Enabled")));
            this.btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOK.FlatStyle")));
            this.btnOK.Font = ((System.Drawing.Font)(resources.GetObject("btnOK.Font")));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.ImageAlign")));
            this.btnOK.ImageIndex = ((int)(resources.GetObject("btnOK.ImageIndex")));
            this.btnOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOK.ImeMode")));
            this.btnOK.Location = ((System.Drawing.Point)(resources.GetObject("btnOK.Location")));
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOK.RightToLeft")));
            this.btnOK.Size = ((System.Drawing.Size)(resources.GetObject("btnOK.Size")));
            this.btnOK.TabIndex = ((int)(resources.GetObject("btnOK.TabIndex")));
            this.btnOK.Text = resources.GetString("btnOK.Text");
            this.btnOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.TextAlign")));
            this.btnOK.Visible = ((bool)(resources.GetObject("btnOK.Visible")));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
            this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
            this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
            this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
            this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
            this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
            this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
            this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
            this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
            this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
            this.btnCancel.Text = resources.GetString("btnCancel.Text");
            this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
            this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
            this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.tvPrograms);
            this.groupBox1.Controls.Add(this.cBentleySaveSetting);
            this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
            this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
            this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
            this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
            this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
            this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = resources.GetString("groupBox1.Text");
            this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
            // 
            // tvPrograms
            // 
            this.tvPrograms.AccessibleDescription = resources.GetString("tvPrograms.AccessibleDescription");
            this.tvPrograms.AccessibleName = resources.GetString("tvPrograms.AccessibleName");
            this.tvPrograms.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tvPrograms.Anchor")));
            this.tvPrograms.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tvPrograms.BackgroundImage")));
            this.tvPrograms.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tvPrograms.Dock")));
            this.tvPrograms.Enabled = ((bool)(resources.GetObject("tvPrograms.Enabled")));
            this.tvPrograms.Font = ((System.Drawing.Font)(resources.GetObject("tvPrograms.Font")));
            this.tvPrograms.HideSelection = false;
            this.tvPrograms.ImageIndex = ((int)(resources.GetObject("tvPrograms.ImageIndex")));
            this.tvPrograms.ImageList = this.imageList1;
            this.tvPrograms.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tvPrograms.ImeMode")));
            this.tvPrograms.Indent = ((int)(resources.GetObject("tvPrograms.Indent")));
            this.tvPrograms.ItemHeight = ((int)(resources.GetObject("tvPrograms.ItemHeight")));
            this.tvPrograms.Location = ((System.Drawing.Point)(resources.GetObject("tvPrograms.Location")));
            this.tvPrograms.Name = "tvPrograms";
            this.tvPrograms.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tvPrograms.RightToLeft")));
            this.tvPrograms.SelectedImageIndex = ((int)(resources.GetObject("tvPrograms.SelectedImageIndex")));
            this.tvPrograms.ShowLines = false;
            this.tvPrograms.ShowPlusMinus = false;
            this.tvPrograms.Size = ((System.Drawing.Size)(resources.GetObject("tvPrograms.Size")));
            this.tvPrograms.TabIndex = ((int)(resources.GetObject("tvPrograms.TabIndex")));
            this.tvPrograms.Text = resources.GetString("tvPrograms.Text");
            this.tvPrograms.Visible = ((bool)(resources.GetObject("tvPrograms.Visible")));
            this.tvPrograms.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvPrograms_AfterSelect);
            this.tvPrograms.KeyDown += new KeyEventHandler(this.TreeView_KeyDown);
            this.tvPrograms.KeyUp += new KeyEventHandler(this.TreeView_KeyUp);
            this.tvPrograms.MouseDown += new MouseEventHandler(this.TreeView_MouseDown);
            this.tvPrograms.BeforeExpand += new TreeViewCancelEventHandler(this.TreeView_BeforeExpand);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lbFilePt
            // 
            this.lbFilePt.AccessibleDescription = resources.GetString("lbFilePt.AccessibleDescription");
            this.lbFilePt.AccessibleName = resources.GetString("lbFilePt.AccessibleName");
            this.lbFilePt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbFilePt.Anchor")));
            this.lbFilePt.AutoSize = ((bool)(resources.GetObject("lbFilePt.AutoSize")));
            this.lbFilePt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbFilePt.Dock")));
            this.lbFilePt.Enabled = ((bool)(resources.GetObject("lbFilePt.Enabled")));
            this.lbFilePt.Font = ((System.Drawing.Font)(resources.GetObject("lbFilePt.Font")));
            this.lbFilePt.Image = ((System.Drawing.Image)(resources.GetObject("lbFilePt.Image")));
            this.lbFilePt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbFilePt.ImageAlign")));
            this.lbFilePt.ImageIndex = ((int)(resources.GetObject("lbFilePt.ImageIndex")));
            this.lbFilePt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbFilePt.ImeMode")));
            this.lbFilePt.Location = ((System.Drawing.Point)(resources.GetObject("lbFilePt.Location")));
            this.lbFilePt.Name = "lbFilePt";
            this.lbFilePt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbFilePt.RightToLeft")));
            this.lbFilePt.Size = ((System.Drawing.Size)(resources.GetObject("lbFilePt.Size")));
            this.lbFilePt.TabIndex = ((int)(resources.GetObject("lbFilePt.TabIndex")));
            this.lbFilePt.Text = resources.GetString("lbFilePt.Text");
            this.lbFilePt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbFilePt.TextAlign")));
            this.lbFilePt.Visible = ((bool)(resources.GetObject("lbFilePt.Visible")));
            // 
            // cbxDebug
            // 
            this.cbxDebug.AccessibleDescription = resources.GetString("cbxDebug.AccessibleDescription");
            this.cbxDebug.AccessibleName = resources.GetString("cbxDebug.AccessibleName");
            this.cbxDebug.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbxDebug.Anchor")));
            this.cbxDebug.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cbxDebug.Appearance")));
            this.cbxDebug.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbxDebug.BackgroundImage")));
            this.cbxDebug.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbxDebug.CheckAlign")));
            this.cbxDebug.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbxDebug.Dock")));
            this.cbxDebug.Enabled = ((bool)(resources.GetObject("cbxDebug.Enabled")));
            this.cbxDebug.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cbxDebug.FlatStyle")));
            this.cbxDebug.Font = ((System.Drawing.Font)(resources.GetObject("cbxDebug.Font")));
            this.cbxDebug.Image = ((System.Drawing.Image)(resources.GetObject("cbxDebug.Image")));
            this.cbxDebug.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbxDebug.ImageAlign")));
            this.cbxDebug.ImageIndex = ((int)(resources.GetObject("cbxDebug.ImageIndex")));
            this.cbxDebug.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbxDebug.ImeMode")));
            this.cbxDebug.Location = ((System.Drawing.Point)(resources.GetObject("cbxDebug.Location")));
            this.cbxDebug.Name = "cbxDebug";
            this.cbxDebug.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbxDebug.RightToLeft")));
            this.cbxDebug.Size = ((System.Drawing.Size)(resources.GetObject("cbxDebug.Size")));
            this.cbxDebug.TabIndex = ((int)(resources.GetObject("cbxDebug.TabIndex")));
            this.cbxDebug.Text = resources.GetString("cbxDebug.Text");
            this.cbxDebug.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbxDebug.TextAlign")));
            this.cbxDebug.Visible = ((bool)(resources.GetObject("cbxDebug.Visible")));
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
            this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
            this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
            this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox1.ImeMode")));
            this.pictureBox1.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox1.Location")));
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox1.RightToLeft")));
            this.pictureBox1.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox1.Size")));
            this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox1.SizeMode")));
            this.pictureBox1.TabIndex = ((int)(resources.GetObject("pictureBox1.TabIndex")));
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
            this.pictureBox1.Visible = ((bool)(resources.GetObject("pictureBox1.Visible")));
            // 
            // ApplicationSelectForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.lbFilePt);
            this.Controls.Add(this.lbFile);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.cbxDebug);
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
            this.Name = "ApplicationSelectForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ApplicationSelectForm_Closing);
            this.Load += new System.EventHandler(this.ApplicationSelectForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

            }
        #endregion

        /// <summary>
        /// View /change  settings for not to prompt selection dialog everytime if user does not need.
        /// </summary>
        private void SetNoNagSetting()
            {
            // Restores a saved choice for this document: the checkbox shows whether one exists,
            // and when its executable is missing the entry is saved back with false and the box is
            // unchecked.
            try
                {
                this.applStartInfo = this.sfsvr.RetrieveSettings(this.bsrDocumentLocation, this.settingpath);
                if (this.applStartInfo != null)
                    {
                    this.cBentleySaveSetting.Checked = true;
                    m_EditWithApplicationName = this.applStartInfo.DisplayName;

                    if (false == System.IO.File.Exists(this.applStartInfo.ExecutablePath))
                        {
                        sfsvr.SaveSettings(this.bsrDocumentLocation, this.applStartInfo, false);
                        this.cBentleySaveSetting.Checked = false;
                        }
                    }
                else
                    {
                    this.cBentleySaveSetting.Checked = false;
                    }
                }
            catch (Exception exp)
                {
                // Failures are only logged, and the dialog still opens with the checkbox as it
                // stood before the failure.
                this.logger.error("Error on setting no-nag toggle: " + exp.Message);
                }
            }
        /// <summary>
        /// Dialog OK button response subroutine.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
            {
            // Marks an accepted close so that ApplicationSelectForm_Closing keeps applStartInfo.
            IsOKClicked = true;

            // SaveSetting and Debug are recorded only when an application is selected; bDebug is
            // only ever set to true here and is never reset.
            if (applStartInfo != null)
                {
                if (this.cBentleySaveSetting.Checked)
                    {
                    bSaveSetting = true;
                    }
                else if (this.cBentleySaveSetting.Checked == false)
                    {
                    bSaveSetting = false;
                    }
                if (this.cbxDebug.Checked)
                    {
                    bDebug = true;

                    }

                }

            }
        /// <summary>
        /// Dialog CANCEL button response subroutine.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
            {
            // Clears the selection; Closing would also clear it, because IsOKClicked stays false.
            applStartInfo = null;
            }

        /// <summary>
        /// Walks the direct children of one branch and returns sameAppName plus the number of
        /// children whose text starts with defaultApp. The first default match is selected unless
        /// the saved application is already highlighted. Any child starting with the saved name is
        /// selected and sets the flag, so the last such match wins. With choice 1 each child is
        /// also added to the tree's top level. Example: defaultApp "Bar", saved "Foo", children
        /// [Bar X, Foo Y]: Bar X is selected, then Foo Y, and 1 is added.
        /// </summary>
        private int RetrieveDefaultApp(TreeNode treeNode, int sameAppName, int choice)
            {
            IEnumerator en = treeNode.Nodes.GetEnumerator();
            bool first = false;
            while (en.MoveNext())
                {
                TreeNode nd = en.Current as TreeNode;
                if (choice == 1)
                    {
                    this.tvPrograms.Nodes.Add(nd);
                    }
                if (defaultApp != null && nd.Text.StartsWith(defaultApp))
                    {
                    if (!first)
                        {
                        first = true;
                        if (!this.m_EditWithHighLightFlag)
                            this.tvPrograms.SelectedNode = nd;
                        }
                    sameAppName++;
                    }
                if (null != this.m_EditWithApplicationName && nd.Text.StartsWith(this.m_EditWithApplicationName))
                    {
                    this.tvPrograms.SelectedNode = nd;
                    this.m_EditWithHighLightFlag = true;
                    }

                }

            return sameAppName;
            }
        /// <summary>
        /// Fills the visible tree and may close the form without user input; BeginUpdate and
        /// EndUpdate suppress redraws while nodes are moved.
        /// </summary>
        private void ApplicationSelectForm_Load(object sender, System.EventArgs e)
            {
            tvPrograms.BeginUpdate();
            int sameAppName;
            int choice = 0;
            // When either branch is empty, choice 1 selects the flat layout, in which no headers
            // are shown and application nodes sit at the tree's top level; otherwise both headers
            // are added and expanded.
            if (tnRecApp.Nodes.Count == 0 || tnOtherApp.Nodes.Count == 0)
                {
                choice = 1;
                sameAppName = 0;
                for (int i = 0; i < tvPrograms.Nodes.Count; i++)
                    {
                    tvPrograms.Nodes.RemoveAt(i);
                    }

                sameAppName = this.RetrieveDefaultApp(this.tnRecApp, sameAppName, choice);
                sameAppName = this.RetrieveDefaultApp(this.tnOtherApp, sameAppName, choice);


                // Flat layout rules: a single shown application with no default is picked and the
                // dialog bypassed; with no default match and no saved application, the first
                // recommended one is selected; exactly one default match also bypasses. Example:
                // defaultApp "App" matching "App A" and "App B" gives 2, so App A stays selected
                // and the user must confirm.
                if (tnRecApp.Nodes.Count != 0)
                    {
                    if (m_totalDisplayedApplications == 1 && defaultApp == null)
                        {
                        tvPrograms.SelectedNode = this.tnRecApp.FirstNode;
                        m_byPassEditWithDialog = true;
                        }
                    else if (sameAppName == 0 && !this.m_EditWithHighLightFlag)
                        tvPrograms.SelectedNode = this.tnRecApp.FirstNode;
                    else if (sameAppName == 1)
                        this.m_byPassEditWithDialog = true;
                    }
                else
                    {
                    // Only other applications exist: the first is preselected unless a default
                    // match already chose one, and this case never sets a bypass.
                    if (tnOtherApp.Nodes.Count != 0 && sameAppName == 0)
                        tvPrograms.SelectedNode = this.tnOtherApp.FirstNode;
                    }

                }
            else
                {
                sameAppName = 0;
                tvPrograms.Nodes.Add(tnRecApp);
                tvPrograms.Nodes.Add(tnOtherApp);
                tnRecApp.TreeView.ShowLines = false;
                tnRecApp.TreeView.ShowPlusMinus = false;
                tnRecApp.Expand();
                tnOtherApp.TreeView.ShowLines = false;
                tnOtherApp.TreeView.ShowPlusMinus = false;
                tnOtherApp.Expand();
                // The first recommended application is selected as a fallback, and
                // RetrieveDefaultApp may then replace it.
                tvPrograms.SelectedNode = tnRecApp.FirstNode;

                sameAppName = this.RetrieveDefaultApp(this.tnRecApp, sameAppName, choice);
                // Unlike the flat layout, any number of default matches among recommended
                // applications bypasses the dialog; other applications are searched only for a
                // selection and never trigger a bypass.
                if (0 == sameAppName)
                    {
                    sameAppName = this.RetrieveDefaultApp(this.tnOtherApp, sameAppName, choice);
                    this.m_byPassEditWithDialog = false;
                    }
                else
                    {
                    this.m_byPassEditWithDialog = true;
                    }

                }
            // Auto-accept: IsOKClicked is set before Close so that Closing keeps the selection.
            if (this.m_byPassEditWithDialog && !this.m_bPress)
                {
                this.IsOKClicked = true;
                this.Close();
                }
            tvPrograms.EndUpdate();
            }

        /// <summary>
        /// Builds both branch headers with the same icon from FileIcons and fills each from its
        /// sorted list; the headers stay detached until Load attaches them.
        /// </summary>
        private void PopulateTreeNodes()
            {
            Icon icon = FileIcons.GetWindowsIcon(19);
            int iconIndex = AddIconToImageList(icon, this.imageList1);
            tnRecApp = new TreeNode(LocalizedStrings.GetString(LSID_RECOMMENDEDPROGRAMS), iconIndex, iconIndex);
            AddBranch(tnRecApp, m_recSortList);
            tnOtherApp = new TreeNode(LocalizedStrings.GetString(LSID_OTHERPROGRAMS), iconIndex, iconIndex);
            AddBranch(tnOtherApp, m_otherSortList);
            } //PopulateTreeNodes

        /// <summary>
        /// Appends the icon and returns its index, which is the last slot; a null icon yields the
        /// fixed index 2 from the image stream loaded by the designer.
        /// </summary>
        private int AddIconToImageList(Icon icon, ImageList imageList)
            {
            int iconIndex = 2;
            if (icon != null)
                {
                imageList.Images.Add(icon);
                iconIndex = (imageList1.Images.Count) - 1;
                }
            return iconIndex;
            }

        /// <summary>
        /// Tree responsing function called before expandning a tree node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
            {
            // A Ctrl+single-click expansion started in MouseDown is allowed and resets both flags,
            // while an expansion caused by a double-click on an application node is cancelled.
            // Expansions with neither flag set, such as keyboard ones, proceed unchanged.
            if (this.m_SingleClick && this.m_ControlKey)
                {
                m_ControlKey = false;
                m_SingleClick = false;
                e.Cancel = false;
                return;
                }

            if (this.m_DoubleClick)
                {
                this.m_DoubleClick = false;
                e.Cancel = true;
                }

            }

        /// <summary>
        /// Tracks Ctrl while the tree has focus; KeyUp clears the flag only once no Ctrl modifier
        /// remains.
        /// </summary>
        private void TreeView_KeyDown(object sender, KeyEventArgs e)
            {
            if (e.Control)
                {
                this.m_ControlKey = true;
                }
            }

        private void TreeView_KeyUp(object sender, KeyEventArgs e)
            {
            if (!e.Control)
                {
                this.m_ControlKey = false;
                }
            }

        /// <summary>
        /// Handles left clicks only. On a collapsed, non-header node with children (an application
        /// node), it records a double-click for BeforeExpand to cancel, or expands the node on
        /// Ctrl+single click, and clears m_selectedNode. A click on a header sets m_selectedNode.
        /// Clicks on expanded application nodes or on leaves leave it unchanged. Headers are
        /// recognised because, as top-level nodes, their FullPath equals their localized text.
        /// </summary>
        private void TreeView_MouseDown(object sender, MouseEventArgs e)
            {
            if (e.Button.Equals(MouseButtons.Left))
                {
                // Click on node, and determine double clicked or not.
                TreeNode selectNode = this.tvPrograms.GetNodeAt(e.X, e.Y);
                if (selectNode != null)
                    {
                    if (!selectNode.IsExpanded && selectNode.GetNodeCount(false) > 0)
                        {
                        if (!selectNode.FullPath.Equals(LocalizedStrings.GetString(LSID_RECOMMENDEDPROGRAMS)) &&
                            !selectNode.FullPath.Equals(LocalizedStrings.GetString(LSID_OTHERPROGRAMS)))
                            {
                            if (e.Clicks == 2)
                                {
                                this.m_DoubleClick = true;
                                }
                            else if (e.Clicks == 1 && this.m_ControlKey)
                                {
                                this.m_SingleClick = true;
                                selectNode.Expand();
                                }
                            this.m_selectedNode = false;
                            return;
                            }
                        else
                            {
                            this.m_selectedNode = true;
                            return;
                            }
                        }
                    else if (selectNode.FullPath.Equals(LocalizedStrings.GetString(LSID_RECOMMENDEDPROGRAMS)) ||
                            selectNode.FullPath.Equals(LocalizedStrings.GetString(LSID_OTHERPROGRAMS)))
                        {
                        this.m_selectedNode = true;
                        }
                    }
                }
            }

        /// <summary>
        /// Clears the node first so that a repeated call does not duplicate applications.
        /// </summary>
        private void AddBranch(TreeNode tn, SortedList<int, List<ApplicationStartInfo> > sortedList)
            {
            tn.Nodes.Clear();
            AddCollectionToAppList(tn, sortedList);
            } //AddBranch

        /// <summary>
        /// Maps the selected node back to an ApplicationStartInfo by exact DisplayName. Nodes
        /// directly under a header, and top-level nodes, are looked up; deeper nodes under a header
        /// leave the selection as it was. The loop has no break, so when display names repeat, the
        /// last entry in m_appStartInfosList wins, which is a custom application over a registry
        /// one.
        /// </summary>
        private void tvPrograms_AfterSelect(object sender, TreeViewEventArgs e)
            {
            string nodeLabel = "";
            if (e.Node.Parent != null)
                {
                if (e.Node.Parent.Parent == null)
                    nodeLabel = e.Node.Text;
                if (nodeLabel != "")
                    {
                    foreach (ApplicationStartInfo tmpASInfo in this.m_appStartInfosList)
                        {
                        if (nodeLabel == tmpASInfo.DisplayName)
                            applStartInfo = tmpASInfo;
                        }
                    }
                }
            else if (e.Node != null)
                {
                if (e.Node.Parent == null)
                    nodeLabel = e.Node.Text;
                if (nodeLabel != "")
                    {
                    foreach (ApplicationStartInfo tmpASInfo in this.m_appStartInfosList)
                        {
                        if (nodeLabel == tmpASInfo.DisplayName)
                            applStartInfo = tmpASInfo;
                        }
                    }
                }
            } //tvPrograms_AfterSelect

        /// <summary>
        /// Retrieves list of registered applications from the registry.
        /// </summary>
        private List<ApplicationStartInfo> PopulateAppsList()
            {
            // Turns each subkey of the OpenDocuments Applications key into an ApplicationStartInfo
            // graded for this document. Missing keys give an empty list. An entry that throws, for
            // example one without DisplayName, is logged by its index and skipped. A failure
            // outside the loop returns whatever was collected so far.
            List<ApplicationStartInfo>  QueryAppsList = new List<ApplicationStartInfo>();

            try
                {
                RegistryKey RegAppsKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Bentley\\OpenDocuments\\Applications", false);

                string[] regAppSubkeyNames;
                if (RegAppsKey != null)
                    regAppSubkeyNames = RegAppsKey.GetSubKeyNames();
                else
                    regAppSubkeyNames = new string[0];

                RegistryKey RegGroupsKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Bentley\\OpenDocuments\\Groups", false);
                string[] regGroupSubkeyNames;
                if (RegGroupsKey != null)
                    regGroupSubkeyNames = RegGroupsKey.GetSubKeyNames();
                else
                    regGroupSubkeyNames = new string[0];

                DisplayLevel DisplayParam = DisplayLevel.NODISPLAY;
                string GroupParam = "";
                for (int i = 0; i < regAppSubkeyNames.Length; i++)
                    {
                    try
                        {
                        // 9999 is the fallback Priority for missing or unparsable values, which
                        // places such applications after those with smaller numbers.
                        int AppPriority = 9999;
                        RegistryKey subkey = RegAppsKey.OpenSubKey(regAppSubkeyNames[i]);
                        // The application name is the last segment of the subkey's full path, so a
                        // path ending in Applications\Foo gives Foo.
                        string nameParam = subkey.Name.Remove(0, subkey.Name.LastIndexOf("\\")+1); // Set AppName
                        string  DisplayNameParam = subkey.GetValue("DisplayName").ToString(); // Set DisplayName

                        string AppType = "";
                        // A missing or empty AppType counts as EDIT.
                        if (subkey.GetValue("AppType") == null || subkey.GetValue("AppType").ToString().Length == 0)
                            {
                            AppType = ApplicationType.EDIT.ToString();
                            }
                        else
                            {
                            AppType = subkey.GetValue("AppType").ToString();
                            }

                        // Hidden applications are skipped entirely and never reach the list.
                        bool bHideApp = HideApplication(AppType);
                        if (bHideApp)
                            continue;

                        if (subkey.GetValue("Priority") != null)
                            {
                            try
                                {
                                AppPriority = Int32.Parse(subkey.GetValue("Priority").ToString());
                                }
                            catch (Exception)
                                {
                                AppPriority = 9999;
                                }
                            }

                        // VerifyValue Group entry
                        bool bGroup = false;
                        // With a Group value, only the Groups subkey of that exact name decides,
                        // through its Files list; otherwise the application's own Files value is
                        // matched, and an application with neither stays unmatched.
                        if (subkey.GetValue("Group") != null)
                            {
                            GroupParam = subkey.GetValue("Group").ToString();

                            for (int j = 0; j < regGroupSubkeyNames.Length; j++)
                                {
                                RegistryKey tmpkey = RegGroupsKey.OpenSubKey(regGroupSubkeyNames[j]);
                                string nameParam1 = tmpkey.Name.Remove(0, tmpkey.Name.LastIndexOf("\\")+1);
                                string tmpGroupName = regGroupSubkeyNames[j];
                                if (tmpkey.GetValue("Files") != null)
                                    {
                                    string tmpGroup = tmpkey.GetValue("Files").ToString();
                                    if (GroupParam.Equals(tmpGroupName))
                                    bGroup = MatchExtension(m_fileExt, tmpGroup);
                                    }
                                }

                            if (!bGroup)
                                {
                                logger.warning("Application :'" + DisplayNameParam +
                                    "' doesn't belong to any specified group or match the extension, thus it cannot be used to open the document.");
                                }
                            }
                        else if (subkey.GetValue("Files") != null)
                            {

                            string tmpFiles = subkey.GetValue("Files").ToString();
                            bGroup = MatchExtension(m_fileExt, tmpFiles);
                            }

                        // The default application is always recommended.
                        if (DisplayNameParam != null && defaultApp != null && DisplayNameParam.StartsWith(defaultApp))
                            bGroup = true;

                        bool AppFound = false;
                        if (bGroup)
                            AppFound = true;

                        string ExecutablePathParam = RegistryService.BuildExecutablePath(nameParam, action); //Build ExecutablePath
                        // An application without an executable path for this action is dropped.
                        if (ExecutablePathParam != null)
                            {
                            string CommandLineArgumentsParam;
                            CommandLineArgumentsParam = RegistryService.BuildCommandLineArguments(nameParam, action); // Set CommandLineArguments
                            // Matched applications are RECOMMENDED, and unmatched ones are DISPLAY
                            // unless the extension is in the recommended-only list; in that case
                            // they are NODISPLAY, stay in the list, and are left out later by
                            // FillTargetLists.
                            if (AppFound)
                                DisplayParam = DisplayLevel.RECOMMENDED;
                            else if (!AppFound && !this.m_displayOnlyRecommendedFlag)
                                DisplayParam = DisplayLevel.DISPLAY;
                            else
                                DisplayParam = DisplayLevel.NODISPLAY;

                            ApplicationStartInfo fromReg = new ApplicationStartInfo(nameParam, DisplayNameParam, ExecutablePathParam, CommandLineArgumentsParam,
                                                                                 GroupParam, AppPriority, DisplayParam);
                            QueryAppsList.Add(fromReg);

                            // Single-app shortcut: when there is exactly one registered subkey and
                            // its DisplayName equals defaultApp exactly, the choice is preset and
                            // DisplayDialog reports false.
                            if (1 == regAppSubkeyNames.Length && this.defaultApp == DisplayNameParam)
                                {
                                this.bDisplayDialog = false;
                                this.applStartInfo = new ApplicationStartInfo(nameParam, DisplayNameParam, ExecutablePathParam, CommandLineArgumentsParam,
                                                                                GroupParam, AppPriority, DisplayParam);
                                }

                            }
                        }
                    catch (Exception)
                        {
                        logger.error(string.Format("Error on populating the registered application {0}.", i));
                        }
                    }


                }
            catch (Exception exp)
                {
                logger.error("Error on populating the applications list: " + exp.Message);
                }

            return QueryAppsList;
            }

        /// <summary>
        /// Splits the list on commas, prefixes each entry with a dot, and compares it
        /// case-sensitively with the extension. Example: ".dgn" against "dgn,rdl" checks ".dgn"
        /// first and returns true. ".DGN" returns false, and a list entry " rdl" with a space gives
        /// ". rdl", which never equals ".rdl".
        /// </summary>
        private bool MatchExtension(string fileExt, string applicationFiles)
            {
            bool bGroup = false;
            string[] extensions = applicationFiles.Split(',');
            for (int i = 0; i < extensions.Length; i++)
                {
                string tmpS = "." + extensions[i];
                if (tmpS.Equals(fileExt))
                    {
                    bGroup = true;
                    break;
                    }
                }

            return bGroup;
            }

        /// <summary>
        /// Edit hides VIEWER applications unless m_bPress is set, New hides VIEWER and REDLINE, and
        /// View and any other action hide nothing; comparisons ignore case under the invariant
        /// culture.
        /// </summary>
        private bool HideApplication (string appType)
            {
            bool bHideApp = false;

            switch (action)
                {
                case Action.Edit:
                    if (!m_bPress &&
                        0 == string.Compare(appType, ApplicationType.VIEWER.ToString(), true, System.Globalization.CultureInfo.InvariantCulture))
                        bHideApp = true;
                    break;
                case Action.New:
                    if (0 == string.Compare(appType, ApplicationType.VIEWER.ToString(), true, System.Globalization.CultureInfo.InvariantCulture) ||
                        0 == string.Compare(appType, ApplicationType.REDLINE.ToString(), true, System.Globalization.CultureInfo.InvariantCulture))
                        bHideApp = true;
                    break;
                case Action.View:
                    bHideApp = false;
                    break;
                default:
                    bHideApp = false;
                    break;
                }

            return bHideApp;
            }


        /// <summary>
        /// Takes custom applications from SettingFileService for the current action and grades each
        /// by the Files list of its Group key in HKLM. Every returned application is kept, matched
        /// or not. When the group key is absent, no warning is logged. When the extension is
        /// recommended-only, an unmatched application keeps the DisplayLevel the service gave it.
        /// </summary>
        private List<ApplicationStartInfo> PopulateCustomList()
            {
            List<ApplicationStartInfo> QueryCustomAppsList = new List<ApplicationStartInfo>();
            List<ApplicationStartInfo> tmpList = this.sfsvr.GetCustomAppsInfo(this.action);
            if (tmpList != null && 1 <= tmpList.Count)
                {
                // Any custom application makes the dialog needed again, overriding the single-app
                // shortcut from PopulateAppsList, which runs first.
                this.bDisplayDialog = true;
                foreach (ApplicationStartInfo tmp in tmpList)
                    {

                    //VerifyValue Group entry
                    string regValue = "SOFTWARE\\Bentley\\OpenDocuments\\Groups\\" + tmp.Group;
                    RegistryKey regGroup = Registry.LocalMachine.OpenSubKey(regValue, false);
                    bool bGroup = false;
                    if (null != regGroup)
                        {
                        if (regGroup.GetValue("Files") != null)
                            {
                            string tmpFiles = regGroup.GetValue("Files").ToString();
                            bGroup = MatchExtension(m_fileExt, tmpFiles);
                            }

                        if (!bGroup)
                            {
                            logger.warning("Application :'" + tmp.DisplayName +
                                "' doesn't belong to any specified group, thus it cannot be used to open the document.");
                            }
                        }

                    if (bGroup)
                        tmp.DisplayLevel = DisplayLevel.RECOMMENDED;
                    else if (!bGroup && !this.m_displayOnlyRecommendedFlag)
                        tmp.DisplayLevel = DisplayLevel.DISPLAY;
                    QueryCustomAppsList.Add(tmp);
                    }
                }

            return QueryCustomAppsList;
            }

        /// <summary>
        /// Walks the keys in ascending order and each bucket in insertion order; for example A(5),
        /// B(9999), C(5) become A, C, B.
        /// </summary>
        private void AddCollectionToAppList(TreeNode tn, SortedList<int, List<ApplicationStartInfo> > sortedList)
            {
            ICollection<int>  keys = sortedList.Keys;

            foreach(int index in keys)
                {
                List<ApplicationStartInfo> tmpList = sortedList[index];
                foreach (ApplicationStartInfo tmpAppStartInfo in tmpList)
                    {
                    TreeNode appNode = this.CreateApplicationTreeNode(tmpAppStartInfo);
                    tn.Nodes.Add(appNode);
                    }
                }
            }

        /// <summary>
        /// Creates a new TreeNode to be added to the dialog's tree of applications
        /// </summary>
        /// <param name="tmpAppStartInfo"></param>
        /// <returns></returns>
        private TreeNode CreateApplicationTreeNode (ApplicationStartInfo tmpAppStartInfo)
            {
            // Each application node gets one child holding the executable path and arguments,
            // visible only once the node is expanded by Ctrl+click; both nodes use the
            // executable's icon or the fallback index.
            Icon appIcon = FileIcons.GetIcon(tmpAppStartInfo.ExecutablePath);
            int iconIndex = AddIconToImageList(appIcon, imageList1);
            TreeNode appNode = new TreeNode(tmpAppStartInfo.DisplayName, iconIndex, iconIndex);
            TreeNode appNode1 = new TreeNode(tmpAppStartInfo.ExecutablePath + " " + tmpAppStartInfo.CommandLineArguments, iconIndex, iconIndex);
            appNode.Nodes.Add(appNode1);
            return appNode;
            } //CreateApplicationTreeNode

        private void ApplicationSelectForm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
            {
            // Shows the sender control's Tag as a message and marks the request handled so no
            // further help processing runs.
            Control control = (Control) sender;
            MessageBox.Show((string) control.Tag);
            hlpevent.Handled = true;
            }

        private void ApplicationSelectForm_Closing(object sender, CancelEventArgs e)
            {
            // Any close not preceded by OK or by the auto-accept in Load discards the selection,
            // so callers read null from ApplStartInfo.
            if (!this.IsOKClicked)
                this.applStartInfo = null;
            }

        /// <summary>
        /// Result of the dialog: the selected or preset application, or null after Cancel or a
        /// close without OK.
        /// </summary>
        public Bentley.ApplicationStartInfo ApplStartInfo
            {
            get
                {
                return this.applStartInfo;
                }
            set
                {
                this.applStartInfo = value;
                }
            }
        public string DocLocation
            {
            get
                {
                return this.bsrDocumentLocation;
                }
            }

        /// <summary>
        /// True only if the save box was checked when OK was pressed with an application selected.
        /// </summary>
        public bool SaveSetting
            {
            get
                {
                return this.bSaveSetting;
                }
            }

        /// <summary>
        /// Counts the applications shown in both branches, RECOMMENDED and DISPLAY alike.
        /// </summary>
        public int TotalRecommendedApplications
            {
            get
                {
                return this.m_totalDisplayedApplications;
                }
            }
        /// <summary>
        /// Includes NODISPLAY entries that are not shown in the tree.
        /// </summary>
        public List<ApplicationStartInfo> AppStartInfoList
            {
            get
                {
                return this.m_appStartInfosList;
                }
            }

        public bool Debug
            {
            get
                {
                return this.bDebug;
                }
            }

        /// <summary>
        /// False only after the single-app shortcut in PopulateAppsList when no custom applications
        /// exist; callers may override it.
        /// </summary>
        public bool DisplayDialog
            {
            get
                {
                return this.bDisplayDialog;
                }
            set
                {
                this.bDisplayDialog = value;
                }
            }
        public OpenDocuments OpenDocumentsParent
            {
            get
                {
                return this.m_openDocuments;
                }
            }
        private void GetAppStartInfosList(out List<ApplicationStartInfo> appStartInfoList)
            {
            // Registry applications come first and custom ones after them; because AfterSelect
            // keeps the last DisplayName match, a custom application shadows a registry one with
            // the same name.
            appStartInfoList = new List<ApplicationStartInfo>();
            List<ApplicationStartInfo> tmpListOfApps;
            List<ApplicationStartInfo> tmpListOfCustomApps;
            tmpListOfApps = PopulateAppsList();
            tmpListOfCustomApps = PopulateCustomList();

            // The User's Application list will always be inserted before Custom List of Applications
            appStartInfoList.InsertRange(0, tmpListOfApps);
            appStartInfoList.InsertRange(tmpListOfApps.Count, tmpListOfCustomApps);
            }

        /// <summary>
        /// Buckets applications by Priority into the recommended or the other list and returns how
        /// many were bucketed; NODISPLAY entries are skipped.
        /// </summary>
        private int FillTargetLists(List<ApplicationStartInfo> appStartInfosList, out SortedList<int, List<ApplicationStartInfo> > recSortList,
                                                    out SortedList<int, List<ApplicationStartInfo> > otherSortList)
            {
            int totalSize = 0;
            recSortList = new SortedList<int, List<ApplicationStartInfo>  >();
            otherSortList = new SortedList<int, List<ApplicationStartInfo> >();
            foreach (object obj in appStartInfosList)
                {
                ApplicationStartInfo appStartInfo = obj as ApplicationStartInfo;
                if (null != appStartInfo)
                    {
                    if (appStartInfo.DisplayLevel == DisplayLevel.RECOMMENDED)
                        {
                        int key = appStartInfo.Priority;
                        AddApplicationToSortedList(key, appStartInfo, recSortList);
                        totalSize++;
                        }
                    else if (appStartInfo.DisplayLevel == DisplayLevel.DISPLAY)
                        {
                        int key = appStartInfo.Priority;
                        AddApplicationToSortedList(key, appStartInfo, otherSortList);
                        totalSize++;
                        }

                    }
                }

            return totalSize;
            }

        /// <summary>
        /// Creates the bucket for a new Priority on first use so that several applications can
        /// share one key; null arguments are ignored.
        /// </summary>
        private void AddApplicationToSortedList(int index, ApplicationStartInfo appStartInfo, SortedList<int, List<ApplicationStartInfo> > sortedList)
            {
            if (null == appStartInfo || null == sortedList)
                return;

            if (!sortedList.ContainsKey(index))
                {
                List<ApplicationStartInfo> appStartInfoList = new List<ApplicationStartInfo>();
                sortedList.Add(index, appStartInfoList);
                }
            sortedList[index].Add(appStartInfo);

            }
        } //ApplicationSelectForm
    } //Bentley
