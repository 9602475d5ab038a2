using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Routines = Bentley.Print.PrintTools;

namespace PrintOrganizer.QueryProvider
    {
    ///<summary>
    ///Form for editing the properties of a single query print definition.
    ///</summary>
    internal class QuerySingleEditPropertySheet : Form
        {
        #region variables and constants
        private IPrinter m_psPrinter;
        /// <summary>
        /// Edited in place. The print style and a browsed or validated file are written as soon as
        /// they change; the model name is written only when OK is pressed.
        /// </summary>
        private IQueryPrintDefinition m_psQueryPrintDef;

        /// <summary>
        /// Modified flag
        /// </summary>
        public bool m_isModified;

        //Turn off event handling while moving data back and forth the controls.
        private bool m_ignoreNotifications;

        /// <summary>
        /// Decides whether the title shows the definition name; only PrintOrganizerForm does.
        /// </summary>
        private EditPropertiesDialogContext m_context;

        /// <summary>
        /// Needed by SetMSIcons, so the constructor creates it before that call.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager m_resourceMgr;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabPage m_tabPageAttributes;
        private System.Windows.Forms.TabPage m_tabMain;
        private System.Windows.Forms.TabControl m_tabControl;
        private System.Windows.Forms.Label m_labelFilename;
        private System.Windows.Forms.TextBox m_textboxCadFilename;
        private System.Windows.Forms.Label m_labelModelName;
        private System.Windows.Forms.Button m_btnFilenameBrowse;
        private System.Windows.Forms.ComboBox m_comboBoxModelName;
        private System.Windows.Forms.ComboBox m_comboBoxPrintStyleName;
        private System.Windows.Forms.Label m_labelPrintStyleName;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        #endregion variables and constants

        #region main page functions

        ///----------------------------------------------------------------                                         
        /// <summary>                                                              
        /// This is called once after the page is instantiated.
        /// </summary>                                                             
        ///----------------------------------------------------------------                                         
        private void InitializeMainPage()
            {
            // Report error if source file is not found. But do not prevent the use to update, to fix the problem.
            if (false == m_psQueryPrintDef.SourceFileExists(m_psQueryPrintDef.SourceFspec.Ufs))
                {
                // The dialog still opens after this message so the user can correct the path.
                IUserMessage errormsg = Routines.BuildErrorMessage("CantFindFileInPath", m_psQueryPrintDef.SourceFspec.Ufs,
                                                                        "MS_DEF");

                MessageHandler.GetInstance().DisplayMessage(errormsg);
                }
            }

        private void UninitializeMainPage()
            {
            }

        ///----------------------------------------------------------------                                         
        /// <summary>                                                               
        ///This is called each time the page is activated and intialized:<para>        	
        ///--populate the lists<para/>
        ///--retrieve the data, and<para/>
        ///--refresh the controls.</para><para></para>
        ///--give the focus to the textbox containing the CAD filename
        ///</summary>                                                           
        ///
        ///----------------------------------------------------------------                                         
        private void ActivateMainPage()
            {
            // Lists must be filled before GetMainPageData, because selection is found by looking
            // the stored names up among the items. With empty lists every lookup gives -1 and
            // nothing is selected.
            PopulateMainPageLists();
            GetMainPageData();
            Utilities.SetFocusToControl(m_textboxCadFilename);
            }

        /// <summary>
        /// Populate Main Page's lists.
        /// </summary>
        public void PopulateMainPageLists()
            {
            PopulateModelList();
            PopulatePrintStyleList();
            }

        ///----------------------------------------------------------------                                         
        private string GetSourceFileFullPath()
            {
            return QueryProvider.GetFileFullPath(m_psQueryPrintDef.SourceFspec);
            }

        ///----------------------------------------------------------------                                         
        private int GetModelNameIndex()
            {
            // Returns -1 when the name is not in the list; assigning -1 to SelectedIndex clears
            // the selection.
            return m_comboBoxModelName.FindStringExact(m_psQueryPrintDef.ModelName);
            }
        ///----------------------------------------------------------------                                         
        private int GetPrintStyleNameIndex()
            {
            // FindStringExact ignores case, e.g. a stored "draft" selects an item "Draft".
            return m_comboBoxPrintStyleName.FindStringExact(m_psQueryPrintDef.PrintStyleName);
            }

        ///----------------------------------------------------------------                                         
        /// <summary>                                                               
        ///Get Main Page Data for Query print definition.
        /// </summary>
        ///
        ///----------------------------------------------------------------                                         
        public void GetMainPageData()
            {
            // Keeps the SelectedIndexChanged handlers from treating these programmatic changes as
            // user edits. It must be cleared again at the end, or later user choices are ignored.
            m_ignoreNotifications = true;

            Utilities.SetTextboxTextAndScroll(m_textboxCadFilename, GetSourceFileFullPath());
            m_comboBoxModelName.SelectedIndex = GetModelNameIndex();
            m_comboBoxPrintStyleName.SelectedIndex = GetPrintStyleNameIndex();

            m_ignoreNotifications = false;
            }

        ///----------------------------------------------------------------                                         
        /// <summary>                                                               
        ///textboxCadFilename Validating, this is only done if the filename has changed, so go find it. 
        ///If we can't find it immediately, post a hint message.
        /// </summary>
        ///
        ///----------------------------------------------------------------                                         
        private void textboxCadFilename_Validating(object sender, CancelEventArgs e)
            {
            // Validate a path that came from the user
            FileSpec inputFspec = new FileSpec(m_textboxCadFilename.Text);

            if (null == inputFspec)
                {
                Utilities.SetTextboxTextAndScroll(m_textboxCadFilename, GetSourceFileFullPath());
                Utilities.SetFocusToControl(m_textboxCadFilename);

                // Since we can't convert the input to a path, reject it ...
                e.Cancel = true;
                }

            // Validation requires that we know most details of the input: maybe user specified, but maybe add ".dgn" etc.
            inputFspec.AccessMode = FileGetMode.ReadAndWrite;
            if (m_psQueryPrintDef.FindSourceHfs(inputFspec))
                {
                m_textboxCadFilename.Tag = inputFspec;

                // Leave alone, the Validated event will let the print style update ...
  
                return;
                }

            // Couldn't find the file. Post a message, and leave the contents of the control unchanged.
            IUserMessage errormsg = Routines.BuildErrorMessage("CantFindFileInPath", inputFspec.Ufs, "MS_DEF");
            MessageHandler.GetInstance().DisplayMessage(errormsg);

            Utilities.SetTextboxTextAndScroll(m_textboxCadFilename, GetSourceFileFullPath());
            Utilities.SetFocusToControl(m_textboxCadFilename);

            // Couldn't match the input, so reject it ...
            e.Cancel = true;
            }

        ///----------------------------------------------------------------                                         
        /// <summary>                                                               
        ///textboxCadFilename Vallidated. Use the path stored in the textbox's temp attribute.
        ///The path to the data source was already validated in the Validating event. But, since 
        ///the path we found is fully resolved, and in all likelihood fully-qualified, check to 
        ///see if it's the same file as the one already defined (vs $(MS_DEF), for example); it might be the same file but of course the string may be different.
        ///
        ///DGN check for a match on the model name; if it doesn't exist find another model if there's only one;
        ///for other types, probably update the list of sheets/ sites from the new file.
        /// </summary>                                                              
        ///
        ///----------------------------------------------------------------                                         
        private void textboxCadFilename_Validated(object sender, EventArgs e)
            {
            // It's nothing special; no point in forcing the user to walk back through the page is the name is different.
            if (0 == String.Compare(m_textboxCadFilename.Text, GetSourceFileFullPath(), false))
                {
                return;
                }

            m_psQueryPrintDef.SourceFspec = (FileSpec)m_textboxCadFilename.Tag;
            }

        ///----------------------------------------------------------------                                         
        /// <summary>                                                               
        ///FilenameBrowse Click - file picker browser, set the CAD filename
        ///
        /// </summary>                                                               
        ///----------------------------------------------------------------                                         
        private void btnFilenameBrowse_Click(object sender, System.EventArgs e)
            {
            FileSpec wcFspec;
            Bentley.Internal.MicroStation.MSDocumentAccess access;

            // The picker opens in the directory returned by GetMsDefFirstDir.
            string msdefDir = App.PrintManager.GetMsDefFirstDir();
            DialogResult result = FilePicker.PickSingleFile(this, "LABEL_DialogTitleSelectCadFile", "FPFILTER_CadFile", "FPDEFFILTER_CadFile", Bentley.Internal.MicroStation.FilePicker.ModelFilter.PhysDgn,
                                                                    msdefDir, LocalizableStrings.FPEXT_DgnFile, out wcFspec, out access);
            // Only an OK result changes the definition. The textbox is not set here; the shown
            // path is refreshed only through GetMainPageData, which PropertyValueChangedHandler
            // calls.
            if (DialogResult.OK == result)
                {
                // Workaround for browser returning the "local" path rather than the "ufs" path.
                {
                // Same access mode as the typed-path validation, so both routes store the FileSpec
                // the same way.
                wcFspec.AccessMode = FileGetMode.ReadAndWrite;
                m_psQueryPrintDef.SourceFspec = wcFspec;
                }

                Utilities.SetFocusToControl(m_textboxCadFilename);
                }
            }

        private void PopulateModelList()
            {
            // The list stays empty when there is no definition, no source file or no model names;
            // every selection lookup then gives -1.
            m_comboBoxModelName.Items.Clear();

            // Sometimes a blank "click" happens on the click handler ...
            // (doesn't happen often enough)
            if ((null == m_psQueryPrintDef) || (null == m_psQueryPrintDef.SourceFspec))
                return;

            // Resulting order: a stored name missing from the file, then an empty entry, then the
            // file's models. E.g. ModelName "Old" with models ["Default", "Sheet1"] gives ["Old",
            // "", "Default", "Sheet1"]. Contains is case-sensitive.
            IList<string> modelNames = m_psQueryPrintDef.DGNFileModelNames;
            if (null == modelNames)
                return;

            //Query Printers could have unknown user data and model names, hence make it persist on the UI to provide the chance to X/edit as they are non-erasable through UI.
            if ((false == string.IsNullOrEmpty(m_psQueryPrintDef.ModelName)) && (!modelNames.Contains(m_psQueryPrintDef.ModelName)))
                m_comboBoxModelName.Items.Add(m_psQueryPrintDef.ModelName);

            // Note that ComboBox Listchange event does not happen when we use 
            // Clear() or adding items to the list like we do here, Why??
            // We work around it by calling the PPE again
            // Weird...
            m_comboBoxModelName.Items.Add(string.Empty);
            foreach (string modelName in modelNames)
                {
                m_comboBoxModelName.Items.Add(modelName);
                }
            }

        private void PopulatePrintStyleList()
            {
            m_comboBoxPrintStyleName.Items.Clear();

            IList<PrintStyleName> printStyles = App.PrintManager.CreatePrintStyleManager().GetPrintStyleNames(true, true);
            // A null result leaves the combo empty.
            if (null == printStyles)
                return;

            foreach (PrintStyleName printStyleName in printStyles)
                {
                m_comboBoxPrintStyleName.Items.Add(printStyleName.Name);
                }
            }

        private void m_comboBoxModelName_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (m_ignoreNotifications)
                return;
            
            int index = m_comboBoxModelName.SelectedIndex;

            // This might be called when the form is coming up; we don't need to
            // do anything in that case, since the Printer Definition already matches.
            // Also, Empty strings are added to the list which might be lost.
            if (index == GetModelNameIndex())
                return;
            }

        private void m_comboBoxPrintStyleName_SelectedIndexChanged(object sender, EventArgs e)
            {
            if (m_ignoreNotifications)
                return;

            // The chosen style is written to the definition at once, before OK or Cancel.
            // m_isModified is set only when the text really differs.
            int index = m_comboBoxPrintStyleName.SelectedIndex;
            // A matching index means the selection already reflects the definition.
            if (index == GetPrintStyleNameIndex())
                return;

            if (m_comboBoxPrintStyleName.Text != m_psQueryPrintDef.PrintStyleName)
                {
                m_psQueryPrintDef.PrintStyleName = m_comboBoxPrintStyleName.Text;
                m_isModified = true;
                }
            }

        /// <summary>
        /// Runs when focus leaves the textbox. On success the resolved FileSpec is kept in Tag for
        /// the Validated handler. On failure the text reverts to the stored source path and focus
        /// stays in the box.
        /// </summary>
        private void m_textboxCadFilename_Validating(object sender, CancelEventArgs e)
            {
            // Validate a path that came from the user
            FileSpec inputFspec = new FileSpec(m_textboxCadFilename.Text);

            if (null == inputFspec)
                {
                Utilities.SetTextboxTextAndScroll(m_textboxCadFilename, GetSourceFileFullPath());
                Utilities.SetFocusToControl(m_textboxCadFilename);

                // Since we can't convert the input to a path, reject it ...
                e.Cancel = true;
                }

            // Validation requires that we know most details of the input: maybe user specified, but maybe add ".dgn" etc.
            inputFspec.AccessMode = FileGetMode.ReadAndWrite;
            // Tag must be set on every successful path, because Validated casts it back to
            // FileSpec whenever the text differs from the stored path.
            if (m_psQueryPrintDef.FindSourceHfs(inputFspec))
                {
                m_textboxCadFilename.Tag = inputFspec;

                // Leave alone, the Validated event will let the print style update ...
                return;
                }

            // Couldn't find the file. Post a message, and leave the contents of the control unchanged.
            IUserMessage errormsg = Routines.BuildErrorMessage("CantFindFileInPath", inputFspec.Ufs, "MS_DEF");
            MessageHandler.GetInstance().DisplayMessage(errormsg);

            // The text is put back to the stored source path; e.Cancel then keeps focus in the
            // box.
            Utilities.SetTextboxTextAndScroll(m_textboxCadFilename, GetSourceFileFullPath());
            Utilities.SetFocusToControl(m_textboxCadFilename);

            // Couldn't match the input, so reject it ...
            e.Cancel = true;
            }

        /// <summary>
        /// Runs only when Validating did not cancel.
        /// </summary>
        private void m_textboxCadFilename_Validated(object sender, EventArgs e)
            {
            // It's nothing special; no point in forcing the user to walk back through the page is the name is different.
            if (0 == String.Compare(m_textboxCadFilename.Text, GetSourceFileFullPath(), false))
                {
                return;
                }

            m_psQueryPrintDef.SourceFspec = (FileSpec)m_textboxCadFilename.Tag;
            }

        #endregion Main page functions

        #region generic frame functions
        #region Common Functions 

        ///<summary>
        ///Default c'tor
        ///</summary>
        ///<param name="psPrinter">The printer.</param>
        ///<param name="psQueryPrintDef">The query print definition to edit.</param>
        ///<param name="context">The context the dialog is shown in.</param>
        public QuerySingleEditPropertySheet(IPrinter psPrinter, IQueryPrintDefinition psQueryPrintDef, EditPropertiesDialogContext context) 
            {

            InitializeComponent();

            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(SingleEditPropertySheet_HelpRequested);

            // Fields are assigned before SetTitle and the subscription below, both of which read
            // m_psQueryPrintDef.
            m_psPrinter = psPrinter;
            m_psQueryPrintDef = psQueryPrintDef;
            m_context = context;

            //Remove attributes Page as it's not required at this time.
            m_tabControl.TabPages.Remove(m_tabPageAttributes);

            SetTitle();

            // Subscribes to the definition's change notifications; m_btnOK_Click and
            // m_btnCancel_Click remove the subscription.
            EnablePropertyValueChangedHandler(true);

            m_resourceMgr = new System.ComponentModel.ComponentResourceManager(typeof(QuerySingleEditPropertySheet));

            SetMSIcons(); 

            // One time per page initialization
            InitializeMainPage();
            // Runs last, once the fields, icons and resource manager are ready.
            ActivateMainPage();
            
            }

        private void SingleEditPropertySheet_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
            {
            Utilities.ShowDialogHelp(this, "PrintOrganizerFlexSingleEditPropertySheet");
            hlpevent.Handled = true;
            }

        private void SetTitle()
            {
            // In any other context the title from the resources stays.
            if (m_context == EditPropertiesDialogContext.PrintOrganizerForm)
                this.Text = Utilities.FormatString("LABEL_PropertySheetTitle", m_psQueryPrintDef.Name);
            }

        private void UpdateTitle()
            {
            if (m_context == EditPropertiesDialogContext.PrintOrganizerForm)
                this.Text = Utilities.FormatString("LABEL_PropertySheetTitle", m_psQueryPrintDef.Name);
            }

        private void SetMSIcons()
            {
            Size iconSize = new Size(16, 16);

            m_btnFilenameBrowse.Image = Utilities.GetNamedImage("Browse", iconSize);

            // Use Toggle instead of Button
            Bentley.UI.Controls.WinForms.IconToggle toggle = null;
            // The returned toggle is wired to btnFilenameBrowse_Click. The designer gives the
            // button no Click handler, so this is the only route to the file picker.
            toggle = Utilities.ReplaceButtonWithIconToggle(m_resourceMgr, m_btnFilenameBrowse, new EventHandler(btnFilenameBrowse_Click));
            toggle.CustomToolTipText = LocalizableStrings.LABEL_Browse;
            }
        #endregion Common Functions

        #region generic frame functions
        /// <summary>
        /// Get PropertiesModified from the current page or create the PrintStyle part from scratch.
        /// </summary>
        public bool PropertiesModified
            {
            get
                {
                return m_isModified;
                }
            }

        /// <summary>
        /// Handle notifications from the data: validation, etc.
        /// We only get something here if m_psQueryPrintDef has been changed.
        /// 
        /// Any exceptions in this code will cause the form to be unstable; just the same, we can't 
        /// do anything about failures...
        /// </summary>
        public void PropertyValueChangedHandler(object source, string accessString)
            {
            // Every notification counts as a modification, including those caused by this dialog's
            // own writes. The lists are rebuilt before reloading so the lookups find the new
            // values. GetMainPageData holds m_ignoreNotifications, so reloading does not feed back
            // into the definition.
            m_isModified = true;

            // Restore page background...
            PopulateMainPageLists();
            GetMainPageData();

            // If we are on the active page, do any specific work necessary to display the new
            // value, especially with affect to other controls.
            // This may seem heavy-handed, but it allows us to validate noncontiguous
            // changes outside the currently-visible page(s).

            // Main page handling
            if ((m_tabControl.SelectedTab == m_tabMain))
                {
                if ((accessString == "ModelName") || (accessString == "PrintStyleName"))
                    {
                    PopulateMainPageLists();
                    }
                GetMainPageData();
                }
            }

        private void EnablePropertyValueChangedHandler(bool enable)
            {
            if (enable)
                {
                // Raising of change events on the definition is switched together with the
                // subscription.
                m_psQueryPrintDef.EnablePropertyChangedEvent = true;

                m_psQueryPrintDef.OnPropertyValueChanged += new PropertyValueChangedDelegate(PropertyValueChangedHandler);
                }
            else
                {
                m_psQueryPrintDef.EnablePropertyChangedEvent = false;

                // Removing a new delegate instance still works, since delegates compare by target
                // and method.
                m_psQueryPrintDef.OnPropertyValueChanged -= new PropertyValueChangedDelegate(PropertyValueChangedHandler);
                }
            }

        ///<summary>
        ///Activates the main page when it is selected.
        ///</summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
            {
            if (e.TabPage == m_tabMain)
                {
                ActivateMainPage();
                }
            }

        private void MakeFontBold(Control ctrl)
            {
            ctrl.Font = new Font(ctrl.Font, ctrl.Font.Style | FontStyle.Bold);
            }
        #endregion generic frame functions

        #region button functions
        private void m_btnOK_Click(object sender, System.EventArgs e)
            {
            // Unsubscribing first keeps the ModelName write below from running
            // PropertyValueChangedHandler, which would rebuild the lists and reload the controls
            // while the dialog closes. For the same reason m_isModified is set here directly.
            EnablePropertyValueChangedHandler(false);

            // The model combo accepts typed text, so a name not in the list is stored as entered;
            // the empty entry stores an empty string.
            if (m_comboBoxModelName.Text != m_psQueryPrintDef.ModelName)
                {
                m_psQueryPrintDef.ModelName = m_comboBoxModelName.Text;
                m_isModified = true;
                }

            // The OK button has no DialogResult of its own, so this assignment is what closes the
            // modal dialog.
            this.DialogResult = DialogResult.OK;
            }

        private void m_btnCancel_Click(object sender, System.EventArgs e)
            {
            // Escape also arrives here through CancelButton.
            EnablePropertyValueChangedHandler(false);
            this.DialogResult = DialogResult.Cancel;
            }
        #endregion button functions
        #endregion generic frame functions

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// The model combo is editable while the style combo is drop-down only. The textbox
        /// Validating and Validated events are wired to the m_-prefixed handlers.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuerySingleEditPropertySheet));
            this.m_tabPageAttributes = new System.Windows.Forms.TabPage();
            this.m_tabMain = new System.Windows.Forms.TabPage();
            this.m_comboBoxPrintStyleName = new System.Windows.Forms.ComboBox();
            this.m_labelPrintStyleName = new System.Windows.Forms.Label();
            this.m_comboBoxModelName = new System.Windows.Forms.ComboBox();
            this.m_btnFilenameBrowse = new System.Windows.Forms.Button();
            this.m_labelModelName = new System.Windows.Forms.Label();
            this.m_textboxCadFilename = new System.Windows.Forms.TextBox();
            this.m_labelFilename = new System.Windows.Forms.Label();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_tabMain.SuspendLayout();
            this.m_tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabPageAttributes
            // 
            this.m_tabPageAttributes.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_tabPageAttributes, "m_tabPageAttributes");
            this.m_tabPageAttributes.Name = "m_tabPageAttributes";
            // 
            // m_tabMain
            // 
            this.m_tabMain.BackColor = System.Drawing.SystemColors.Control;
            this.m_tabMain.Controls.Add(this.m_comboBoxPrintStyleName);
            this.m_tabMain.Controls.Add(this.m_labelPrintStyleName);
            this.m_tabMain.Controls.Add(this.m_comboBoxModelName);
            this.m_tabMain.Controls.Add(this.m_btnFilenameBrowse);
            this.m_tabMain.Controls.Add(this.m_labelModelName);
            this.m_tabMain.Controls.Add(this.m_textboxCadFilename);
            this.m_tabMain.Controls.Add(this.m_labelFilename);
            resources.ApplyResources(this.m_tabMain, "m_tabMain");
            this.m_tabMain.Name = "m_tabMain";
            // 
            // m_comboBoxPrintStyleName
            // 
            this.m_comboBoxPrintStyleName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxPrintStyleName.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboBoxPrintStyleName, "m_comboBoxPrintStyleName");
            this.m_comboBoxPrintStyleName.Name = "m_comboBoxPrintStyleName";
            this.m_comboBoxPrintStyleName.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxPrintStyleName_SelectedIndexChanged);
            // 
            // m_labelPrintStyleName
            // 
            resources.ApplyResources(this.m_labelPrintStyleName, "m_labelPrintStyleName");
            this.m_labelPrintStyleName.Name = "m_labelPrintStyleName";
            // 
            // m_comboBoxModelName
            // 
            this.m_comboBoxModelName.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboBoxModelName, "m_comboBoxModelName");
            this.m_comboBoxModelName.Name = "m_comboBoxModelName";
            this.m_comboBoxModelName.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxModelName_SelectedIndexChanged);
            // 
            // m_btnFilenameBrowse
            // 
            resources.ApplyResources(this.m_btnFilenameBrowse, "m_btnFilenameBrowse");
            this.m_btnFilenameBrowse.Name = "m_btnFilenameBrowse";
            this.m_btnFilenameBrowse.UseVisualStyleBackColor = true;
            // 
            // m_labelModelName
            // 
            resources.ApplyResources(this.m_labelModelName, "m_labelModelName");
            this.m_labelModelName.Name = "m_labelModelName";
            // 
            // m_textboxCadFilename
            // 
            resources.ApplyResources(this.m_textboxCadFilename, "m_textboxCadFilename");
            this.m_textboxCadFilename.Name = "m_textboxCadFilename";
            this.m_textboxCadFilename.Validated += new System.EventHandler(this.m_textboxCadFilename_Validated);
            this.m_textboxCadFilename.Validating += new System.ComponentModel.CancelEventHandler(this.m_textboxCadFilename_Validating);
            // 
            // m_labelFilename
            // 
            resources.ApplyResources(this.m_labelFilename, "m_labelFilename");
            this.m_labelFilename.Name = "m_labelFilename";
            // 
            // m_tabControl
            // 
            this.m_tabControl.Controls.Add(this.m_tabMain);
            this.m_tabControl.Controls.Add(this.m_tabPageAttributes);
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            // 
            // m_btnOK
            // 
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // QuerySingleEditPropertySheet
            // 
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SingleEditPropertySheet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.m_tabMain.ResumeLayout(false);
            this.m_tabMain.PerformLayout();
            this.m_tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            }
        } // class QuerySingleEditPropertySheet

    }
