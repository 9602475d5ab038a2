/*
 * A WinForms user control edits one set of package settings: whether to create a package, its file
 * name and folder, protection (none, password or certificate), the export, view, edit and print
 * rights, and an optional expiry. Init copies the settings manager's current package settings into
 * the controls while m_loading is set, and PopulatePackageSettingsFromUI copies the controls back
 * into a given PackageSettings. Changes to the password, name box, protection choice, certificate
 * and create-package box run ValidatePackageSetttings, which raises ValidPackageSettings with a
 * pass or fail flag. Edits made outside loading set the manager's IsDirty. The control's Load and
 * the manager's LoadingSettings and ResetUISettings events each run Init again, and a small
 * event-args class carries the validity flag.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using MsWinFormsUtility = Bentley.MicroStation.WinForms.Controls.MSWinFormUtilities;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// PackageSettingsControl class.
    /// </summary>
    public partial class PackageSettingsControl : UserControl
        {
        /// <summary>
        /// Source of the CurrentPackageSettings that Init and UpdatePackageFileName read, of the
        /// error text for illegal names, and the object whose IsDirty is set whenever an edit
        /// happens outside loading.
        /// </summary>
        SettingsManager m_settingsManager = null;
        private CheckBox chkBoxShowPassword;
        /// <summary>
        /// Full path of the package file. UpdatePackageFileName sets it from settings, and
        /// updatePackageFileFullPathToolTip rebuilds it from the name box. Its directory part seeds
        /// later rebuilds and the folder browser, and PopulatePackageSettingsFromUI writes it back
        /// unchanged.
        /// </summary>
        string m_currentPackageFileFullPath = null;

        /// <summary>
        /// Holds per-control help text, registered from resource strings inside
        /// InitializeComponent.
        /// </summary>
        HelpTextController m_helpTextController;
        /// <summary>
        /// True while controls are filled from settings, so that handlers reacting to those
        /// programmatic changes skip setting IsDirty.
        /// </summary>
        bool m_loading = false;
        /// <summary>
        /// Subject of the certificate last picked, passed along with the certificate text when
        /// protection is Certificate; Init reloads it from settings.
        /// </summary>
        string m_chosenCertificateRecipient;
        
        private CheckBox chkBoxExpires;
        private Label labelProtection;
        private DateTimePicker dateTimePicker;
        private GroupBox groupBox;
        private Label lblCertificate;
        private Label labelDateString;
        private Button btnChooseCertificateFile;
        private Button btnChooseCertificate;
        private TextBox txtCertificate;
        private Label lblPassword;
        private TextBox txtPassword;
        private CheckBox chkBoxPrint;
        private CheckBox chkBoxExport;
        private ComboBox cmbBoxProtection;
        private CheckBox chkBoxEdit;
        private CheckBox chkBoxView;
        private Label lblRights;
        private FolderBrowserDialog folderBrowserDialog;
        private Label lblidgn;
        private TextBox textBoxPackageFileDisplayName;
        private Label lblpackage;
        private CheckBox checkBoxRemoveAll;
        private Button btnFolderBrowser;
        /// <summary>
        /// Besides the full package path, this tooltip also supplies the text shown for disabled
        /// controls in the group box and the illegal-character message.
        /// </summary>
        private ToolTip toolTipPackageFileFullPath;
        private CheckBox checkBoxCreatePackage;
        private IContainer components;
        /// <summary>
        /// Maps a combo box position to a license type: position 0 is Protection_None, 1 is
        /// Password and 2 is Certificate. It stays null until Init first runs, so every method that
        /// indexes it needs Init to have run.
        /// </summary>
        int[] m_index;

        #region "Constructors"
        /// <summary>
        /// Initializes a new instance of the <see cref="PackageSettingsControl"/> class.
        /// </summary>
        /// <param name="settingsManager">The settings manager.</param>
        public PackageSettingsControl (SettingsManager settingsManager)
            {
            
            try
                {
                m_settingsManager = settingsManager;
                // Created before InitializeComponent, because the designer code registers help
                // text through it.
                m_helpTextController = new HelpTextController();

                // Stays empty until a certificate is picked or Init loads one from settings.
                m_chosenCertificateRecipient = String.Empty;
            

                InitializeComponent();

                // Subscribed only after the controls exist, because both handlers call Init, which
                // writes into them.
                m_settingsManager.LoadingSettings += new SettingsManager.SettingsEventHandler(SettingsManager_LoadingSettings);
                m_settingsManager.ResetUISettings += new SettingsManager.ResetUISettingsEventHandler(SettingsManager_ResetUISettings);
                }
            catch
                {
                Dispose(true);  // The control must be disposed if the constructor calls fail in order to prevent to zombie dialogs keeping dgnjs loaded.
                throw;
                }
            }

        /// <summary>
        /// Gets or sets the current settings manager.
        /// </summary>
        /// <value>The current settings manager.</value>
        public SettingsManager CurrentSettingsManager
            {
            get { return m_settingsManager; }
            set 
                {
                // Subscribes to the new manager's events so that its loads and resets refresh the
                // controls; Init reads from whichever manager is current.
                m_settingsManager = value;
                m_settingsManager.LoadingSettings += new SettingsManager.SettingsEventHandler(SettingsManager_LoadingSettings);
                m_settingsManager.ResetUISettings += new SettingsManager.ResetUISettingsEventHandler(SettingsManager_ResetUISettings);
                }
            }

        #endregion
         /// <summary> 
         /// Clean up any resources being used.
         /// </summary>
         private void DisposeComponents()
            {
            // Null when disposal runs before InitializeComponent created the container, as happens
            // when construction fails early.
            if (components != null) 
                {
                components.Dispose();
                }
           
            }
          
         #region Windows Form Designer generated code
        /// <summary>
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent ()
            {
            this.components = new System.ComponentModel.Container ();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (PackageSettingsControl));
            this.chkBoxExpires = new System.Windows.Forms.CheckBox ();
            this.labelProtection = new System.Windows.Forms.Label ();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker ();
            this.groupBox = new System.Windows.Forms.GroupBox ();
            this.chkBoxShowPassword = new System.Windows.Forms.CheckBox ();
            this.lblCertificate = new System.Windows.Forms.Label ();
            this.labelDateString = new System.Windows.Forms.Label ();
            this.btnChooseCertificateFile = new System.Windows.Forms.Button ();
            this.btnChooseCertificate = new System.Windows.Forms.Button ();
            this.txtCertificate = new System.Windows.Forms.TextBox ();
            this.lblPassword = new System.Windows.Forms.Label ();
            this.txtPassword = new System.Windows.Forms.TextBox ();
            this.chkBoxPrint = new System.Windows.Forms.CheckBox ();
            this.chkBoxExport = new System.Windows.Forms.CheckBox ();
            this.cmbBoxProtection = new System.Windows.Forms.ComboBox ();
            this.chkBoxEdit = new System.Windows.Forms.CheckBox ();
            this.chkBoxView = new System.Windows.Forms.CheckBox ();
            this.lblRights = new System.Windows.Forms.Label ();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog ();
            this.lblidgn = new System.Windows.Forms.Label ();
            this.textBoxPackageFileDisplayName = new System.Windows.Forms.TextBox ();
            this.lblpackage = new System.Windows.Forms.Label ();
            this.checkBoxRemoveAll = new System.Windows.Forms.CheckBox ();
            this.btnFolderBrowser = new System.Windows.Forms.Button ();
            // Created with components, so disposing that container also disposes the tooltip.
            this.toolTipPackageFileFullPath = new System.Windows.Forms.ToolTip (this.components);
            this.checkBoxCreatePackage = new System.Windows.Forms.CheckBox ();
            // Layout stays suspended while the controls are configured and is resumed once at the
            // end.
            this.groupBox.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // chkBoxExpires
            // 
            resources.ApplyResources (this.chkBoxExpires, "chkBoxExpires");
            this.chkBoxExpires.Name = "chkBoxExpires";
            this.chkBoxExpires.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.chkBoxExpires, resources.GetString ("chkBoxExpires.ToolTipText"));
            // Wired to Click rather than CheckedChanged, so setting Checked from code, as Init
            // does, does not run the handler; checkBoxCreatePackage_CheckedChanged then syncs the
            // date picker instead.
            this.chkBoxExpires.Click += new System.EventHandler (this.chkBoxExpires_CheckedChanged);
            // 
            // labelProtection
            // 
            resources.ApplyResources (this.labelProtection, "labelProtection");
            this.labelProtection.Name = "labelProtection";
            // 
            // dateTimePicker
            // 
            resources.ApplyResources (this.dateTimePicker, "dateTimePicker");
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Value = new System.DateTime (2010, 2, 16, 0, 0, 0, 0);
            this.m_helpTextController.SetHelpTextForControl (this.dateTimePicker, resources.GetString ("dateTimePicker.ToolTipText"));
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add (this.chkBoxShowPassword);
            this.groupBox.Controls.Add (this.lblCertificate);
            this.groupBox.Controls.Add (this.chkBoxExpires);
            this.groupBox.Controls.Add (this.labelProtection);
            this.groupBox.Controls.Add (this.labelDateString);
            this.groupBox.Controls.Add (this.btnChooseCertificateFile);
            this.groupBox.Controls.Add (this.btnChooseCertificate);
            this.groupBox.Controls.Add (this.txtCertificate);
            this.groupBox.Controls.Add (this.lblPassword);
            this.groupBox.Controls.Add (this.txtPassword);
            this.groupBox.Controls.Add (this.dateTimePicker);
            this.groupBox.Controls.Add (this.chkBoxPrint);
            this.groupBox.Controls.Add (this.chkBoxExport);
            this.groupBox.Controls.Add (this.cmbBoxProtection);
            this.groupBox.Controls.Add (this.chkBoxEdit);
            this.groupBox.Controls.Add (this.chkBoxView);
            this.groupBox.Controls.Add (this.lblRights);
            resources.ApplyResources (this.groupBox, "groupBox");
            this.groupBox.Name = "groupBox";
            this.groupBox.TabStop = false;
            // Disabled children receive no mouse events of their own, so hovering over them
            // reaches the group box, whose handler shows their tooltip text.
            this.groupBox.MouseHover += new System.EventHandler (this.groupBox_MouseHover);
            // 
            // chkBoxShowPassword
            // 
            resources.ApplyResources (this.chkBoxShowPassword, "chkBoxShowPassword");
            this.chkBoxShowPassword.Name = "chkBoxShowPassword";
            this.chkBoxShowPassword.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.chkBoxShowPassword, resources.GetString ("chkBoxShowPassword.ToolTipText"));
            this.chkBoxShowPassword.CheckedChanged += new System.EventHandler (this.chkBoxShowPassword_CheckedChanged);
            // 
            // lblCertificate
            // 
            resources.ApplyResources (this.lblCertificate, "lblCertificate");
            this.lblCertificate.Name = "lblCertificate";
            // 
            // labelDateString
            // 
            resources.ApplyResources (this.labelDateString, "labelDateString");
            this.labelDateString.Name = "labelDateString";
            // 
            // btnChooseCertificateFile
            // 
            resources.ApplyResources (this.btnChooseCertificateFile, "btnChooseCertificateFile");
            this.btnChooseCertificateFile.Image = Bentley.MicroStation.WinForms.Controls.MSWinFormUtilities.GetMSIconFromNameAsBitmap ("File", new System.Drawing.Size (16, 16));
            this.btnChooseCertificateFile.Name = "btnChooseCertificateFile";
            this.btnChooseCertificateFile.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.btnChooseCertificateFile, resources.GetString ("btnChooseCertificateFile.ToolTipText"));
            this.btnChooseCertificateFile.Click += new System.EventHandler (this.btnChooseCertificateFile_Click);
            // 
            // btnChooseCertificate
            // 
            resources.ApplyResources (this.btnChooseCertificate, "btnChooseCertificate");
            this.btnChooseCertificate.Image = Bentley.MicroStation.WinForms.Controls.MSWinFormUtilities.GetMSIconFromNameAsBitmap ("Browse", new System.Drawing.Size (16, 16));
            this.btnChooseCertificate.Name = "btnChooseCertificate";
            this.btnChooseCertificate.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.btnChooseCertificate, resources.GetString ("btnChooseCertificate.ToolTipText"));
            this.btnChooseCertificate.Click += new System.EventHandler (this.btnChooseCertificate_Click);
            // 
            // txtCertificate
            // 
            resources.ApplyResources (this.txtCertificate, "txtCertificate");
            this.txtCertificate.Name = "txtCertificate";
            // 
            // lblPassword
            // 
            resources.ApplyResources (this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // txtPassword
            // 
            resources.ApplyResources (this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.MaxLength = 80;
            // Both text changes and key releases revalidate, so the validity event follows every
            // keystroke.
            this.txtPassword.TextChanged += new System.EventHandler (this.txtPassword_TextChanged);
            this.txtPassword.KeyUp += new System.Windows.Forms.KeyEventHandler (this.txtPassword_KeyUp);
            // 
            // chkBoxPrint
            // 
            resources.ApplyResources (this.chkBoxPrint, "chkBoxPrint");
            this.chkBoxPrint.Name = "chkBoxPrint";
            this.chkBoxPrint.UseVisualStyleBackColor = true;
            // The rights checkboxes have no handlers; PopulatePackageSettingsFromUI reads them,
            // and changing them does not set IsDirty.
            this.m_helpTextController.SetHelpTextForControl (this.chkBoxPrint, resources.GetString ("chkBoxPrint_StatusText"));
            // 
            // chkBoxExport
            // 
            resources.ApplyResources (this.chkBoxExport, "chkBoxExport");
            this.chkBoxExport.Name = "chkBoxExport";
            this.chkBoxExport.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.chkBoxExport, resources.GetString ("chkBoxExport_StatusText"));
            // 
            // cmbBoxProtection
            // 
            this.cmbBoxProtection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxProtection.FormattingEnabled = true;
            resources.ApplyResources (this.cmbBoxProtection, "cmbBoxProtection");
            this.cmbBoxProtection.Name = "cmbBoxProtection";
            this.m_helpTextController.SetHelpTextForControl (this.cmbBoxProtection, resources.GetString ("cmbBoxProtection.ToolTipText"));
            // Changing the protection switches which password or certificate fields are visible
            // and then revalidates.
            this.cmbBoxProtection.SelectedIndexChanged += new System.EventHandler (this.cmbBoxProtection_SelectedIndexChanged);
            // 
            // chkBoxEdit
            // 
            resources.ApplyResources (this.chkBoxEdit, "chkBoxEdit");
            this.chkBoxEdit.Name = "chkBoxEdit";
            this.chkBoxEdit.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.chkBoxEdit, resources.GetString ("chkBoxEdit_StatusText"));
            // 
            // chkBoxView
            // 
            resources.ApplyResources (this.chkBoxView, "chkBoxView");
            this.chkBoxView.Name = "chkBoxView";
            this.chkBoxView.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.chkBoxView, resources.GetString ("chkBoxView_StatusText"));
            // 
            // lblRights
            // 
            resources.ApplyResources (this.lblRights, "lblRights");
            this.lblRights.Name = "lblRights";
            // 
            // lblidgn
            // 
            resources.ApplyResources (this.lblidgn, "lblidgn");
            this.lblidgn.Name = "lblidgn";
            // 
            // textBoxPackageFileDisplayName
            // 
            resources.ApplyResources (this.textBoxPackageFileDisplayName, "textBoxPackageFileDisplayName");
            this.textBoxPackageFileDisplayName.Name = "textBoxPackageFileDisplayName";
            // The name is validated on key release and again when the mouse leaves the box.
            this.textBoxPackageFileDisplayName.MouseLeave += new System.EventHandler (this.textBoxPackageFileDisplayName_MouseLeave);
            this.textBoxPackageFileDisplayName.KeyUp += new System.Windows.Forms.KeyEventHandler (this.textBoxPackageFileDisplayName_KeyUp);
            // 
            // lblpackage
            // 
            resources.ApplyResources (this.lblpackage, "lblpackage");
            this.lblpackage.Name = "lblpackage";
            // 
            // checkBoxRemoveAll
            // 
            resources.ApplyResources (this.checkBoxRemoveAll, "checkBoxRemoveAll");
            this.checkBoxRemoveAll.Name = "checkBoxRemoveAll";
            this.checkBoxRemoveAll.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.checkBoxRemoveAll, resources.GetString ("checkBoxRemoveAll_StatusText"));
            // 
            // btnFolderBrowser
            // 
            resources.ApplyResources (this.btnFolderBrowser, "btnFolderBrowser");
            this.btnFolderBrowser.Image = Bentley.MicroStation.WinForms.Controls.MSWinFormUtilities.GetMSIconFromNameAsBitmap ("Browse", new System.Drawing.Size (16, 16));
            this.btnFolderBrowser.Name = "btnFolderBrowser";
            this.btnFolderBrowser.UseCompatibleTextRendering = true;
            this.btnFolderBrowser.UseVisualStyleBackColor = true;
            this.m_helpTextController.SetHelpTextForControl (this.btnFolderBrowser, resources.GetString ("btnFolderBrowser.ToolTipText"));
            this.btnFolderBrowser.TextChanged += new System.EventHandler (this.btnFolderBrowser_Click);
            this.btnFolderBrowser.Click += new System.EventHandler (this.btnFolderBrowser_Click);
            // 
            // checkBoxCreatePackage
            // 
            resources.ApplyResources (this.checkBoxCreatePackage, "checkBoxCreatePackage");
            // This is only the starting state; Init replaces it from settings during Load.
            this.checkBoxCreatePackage.Checked = true;
            this.checkBoxCreatePackage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCreatePackage.Name = "checkBoxCreatePackage";
            this.checkBoxCreatePackage.UseVisualStyleBackColor = true;
            this.checkBoxCreatePackage.CheckedChanged += new System.EventHandler (this.checkBoxCreatePackage_CheckedChanged);
            this.m_helpTextController.SetHelpTextForControl (this.checkBoxCreatePackage, resources.GetString ("checkBoxCreatePackage_StatusText"));
            // 
            // PackageSettingsControl
            // 
            this.Controls.Add (this.checkBoxCreatePackage);
            this.Controls.Add (this.groupBox);
            this.Controls.Add (this.lblidgn);
            this.Controls.Add (this.textBoxPackageFileDisplayName);
            this.Controls.Add (this.lblpackage);
            this.Controls.Add (this.checkBoxRemoveAll);
            this.Controls.Add (this.btnFolderBrowser);
            resources.ApplyResources (this, "$this");
            this.Name = "PackageSettingsControl";
            // On Load the control fills itself from settings and validates once.
            this.Load += new System.EventHandler (this.PackageSettingsControl_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler (this.PackageSettingsControl_MouseMove);
            this.groupBox.ResumeLayout (false);
            this.groupBox.PerformLayout ();
            this.ResumeLayout (false);
            this.PerformLayout ();
            }

        #endregion
        /// <summary>
        /// Copies the control state into packageSettings. Init must have run first, because the
        /// protection position is translated through m_index.
        /// </summary>
        public void PopulatePackageSettingsFromUI (PackageSettings packageSettings)
            {
            packageSettings.CreatePackage = (true == checkBoxCreatePackage.Checked) ? true : false;

            // Stores the path as last rebuilt by validation, folder browsing or loading; it is not
            // recomputed from the name box here.
            packageSettings.PackageFileFullPath = m_currentPackageFileFullPath;

            packageSettings.PackageFileDisplayName = textBoxPackageFileDisplayName.Text;

            // Translates the combo position into a license type, so position 2 becomes
            // License_Type.Certificate.
            int selectedIndex = m_index[cmbBoxProtection.SelectedIndex];
            packageSettings.License_type = selectedIndex;

            // Only the credential that matches the protection is written, and with None neither
            // setter is called. The certificate text is a file path or a thumbprint, depending on
            // how the certificate was picked.
            if (License_Type.Certificate == selectedIndex)
                packageSettings.SetCertificate (txtCertificate.Text, m_chosenCertificateRecipient);
            else if (License_Type.Password == selectedIndex)
                packageSettings.SetPassword (txtPassword.Text);

            packageSettings.RightExport = chkBoxExport.Checked;
            packageSettings.RightView = chkBoxView.Checked;
            packageSettings.RightEdit = chkBoxEdit.Checked;
            packageSettings.RightPrint = chkBoxPrint.Checked;

            packageSettings.RemoveIModelsAfterPackaging = checkBoxRemoveAll.Checked;

            // ExpiryTime is written only when the expiry box is checked; otherwise packageSettings
            // keeps the ExpiryTime it already held. Init reads DateTime.MaxValue as no expiry.
            if (true == chkBoxExpires.Checked)
                {
                // The picker's whole value, time part included, becomes the expiry.
                DateTime expDate = dateTimePicker.Value;
                packageSettings.ExpiryTime = expDate;
                }
            }
        /// <summary>
        /// Collects each illegal file-name character in invalidName once and puts the collected
        /// characters into the error message shown as the name box tooltip.
        /// </summary>
        public void SetInvalidPackageFileFullPathToolTip (string invalidName )
            {
            // The set of illegal characters comes from the platform and differs between operating
            // systems.
            char [] invalidPathNames = System.IO.Path.GetInvalidFileNameChars();
            string uniqueInvalidName = string.Empty;
            int curIndex = 0;

            // Filter out any duplicated invalid chars.
            while (curIndex < invalidName.Length )
                {
                char curChar = invalidName[curIndex];
                   
                // A character is kept only if it is illegal in file names and not already
                // collected. On Windows "a?b?c*" yields "?*", in order of first appearance.
                if (-1 != Array.IndexOf (invalidPathNames, curChar) && -1 == uniqueInvalidName.IndexOf (curChar))
                    uniqueInvalidName += curChar;

                ++curIndex;
                }

            // When no illegal character is found, the tooltip keeps its previous text.
            if ( 0 != uniqueInvalidName.Length)
                {
                // The manager's message is a format string whose {0} receives the collected
                // characters.
                string toolTip = String.Format (m_settingsManager.GetMessageFromStringList (IndexOfErrorMessages.IllegalCharacter), uniqueInvalidName);
                toolTipPackageFileFullPath.SetToolTip (textBoxPackageFileDisplayName, toolTip);
                }
            }
        /// <summary>
        /// Decides whether the current entries can produce a package and reports the result through
        /// IsValidPackageSettings, which raises ValidPackageSettings on every call, not only when
        /// the result changes. A name that passes also causes m_currentPackageFileFullPath to be
        /// rebuilt.
        /// </summary>
        public void ValidatePackageSetttings ()
            {
            // With packaging turned off, nothing else is checked.
            if ( !checkBoxCreatePackage.Checked )
                IsValidPackageSettings = true;
            else
                {
                bool validPackageSettings;
                unsafe
                    {
                    // Only the password case uses the native check. Certificate fails only when
                    // the certificate box is empty, and None always passes this stage.
                    if (License_Type.Password == m_index[cmbBoxProtection.SelectedIndex])
                        {
                        // The native check takes a zero-terminated ANSI string, so the text is
                        // copied into unmanaged memory, which is freed right after the call.
                        sbyte* passwordPtr = (sbyte*)Marshal.StringToHGlobalAnsi(txtPassword.Text);

                        // A return value of 1 counts as valid, and any other value fails.
                        validPackageSettings = 1 == protectApp_checkValidPassword (passwordPtr) ? true : false;

                        IntPtr ptr = new IntPtr (passwordPtr);
                        Marshal.FreeHGlobal (ptr);
                        }
                    else if (License_Type.Certificate == m_index[cmbBoxProtection.SelectedIndex] && String.IsNullOrEmpty (txtCertificate.Text))
                        validPackageSettings = false;
                    else
                        validPackageSettings = true;
                    }
            
                // The name is checked only when protection passed, so a rejected password leaves
                // the tooltip and the stored path unchanged.
                if (validPackageSettings)
                    {
                    // Trimming makes a name made only of spaces count as empty, so "   " fails.
                    string invalidName = textBoxPackageFileDisplayName.Text.Trim ();

                    if (String.IsNullOrEmpty (invalidName))
                        validPackageSettings = false;
                    else
                        {
                        char[] invalidPathNames = System.IO.Path.GetInvalidFileNameChars();

                        if (-1 == invalidName.IndexOfAny (invalidPathNames))
                            {
                            // Format the tooltip to look like
                            // c:\path\displayName
                            string parentDir = System.IO.Path.GetDirectoryName (m_currentPackageFileFullPath);
                            // Keeps the current folder and puts in the trimmed name, so folder
                            // C:\out with name " plan " gives C:\out\plan.idgn.
                            updatePackageFileFullPathToolTip (parentDir);
                            validPackageSettings = true;
                            }
                        else    // Package Name is invalid.
                            {
                            // The tooltip now lists the offending characters instead of a path.
                            SetInvalidPackageFileFullPathToolTip (invalidName);
                            validPackageSettings = false;
                            }
                        }
                    }

                // The setter raises ValidPackageSettings carrying this result.
                IsValidPackageSettings = validPackageSettings;
                }
            }

        /// <summary>
        /// Raised after every validation and carries whether the settings passed.
        /// </summary>
        public event ValidPackageSettingsEventHandler ValidPackageSettings;
        protected void RaiseEventValidPackageSettings (object sender, ValidPackageSettingsEventArgs e)
        {
            // Copying to a local makes the null check and the call use the same delegate, even if
            // a handler is removed between the two.
            ValidPackageSettingsEventHandler callbackObj = ValidPackageSettings;
            if (null != callbackObj)
                callbackObj (sender, e);
        }
        // Raises the ValidPackageSettings event.
        protected virtual void OnValidPackageSettings ( ValidPackageSettingsEventArgs e )
            {
            // The sender passed on is always this control.
            RaiseEventValidPackageSettings (this, e);
            }
        /// <summary>
        /// Shows only the fields the chosen protection needs: none for None, the password box and
        /// show-password for Password, and the certificate box and both pick buttons for
        /// Certificate. It then revalidates, because the requirements change with the protection.
        /// </summary>
        private void On_cmbBoxProtection_SelectedIndexChanged (object sender, EventArgs e)
            {
            int selectedIndex = m_index[cmbBoxProtection.SelectedIndex];
            if (selectedIndex == License_Type.Protection_None)
                {
                lblPassword.Visible = false;
                txtPassword.Visible = false;
                chkBoxShowPassword.Visible = false;
                lblCertificate.Visible = false;
                txtCertificate.Visible = false;
                btnChooseCertificate.Visible = false;
                btnChooseCertificateFile.Visible = false; }
            else if (selectedIndex == License_Type.Password)
                {
                lblPassword.Visible = true;
                txtPassword.Visible = true;
                chkBoxShowPassword.Visible = true;
                lblCertificate.Visible = false;
                txtCertificate.Visible = false;
                btnChooseCertificate.Visible = false;
                btnChooseCertificateFile.Visible = false;
                }
            else if (selectedIndex == License_Type.Certificate)
                {
                lblPassword.Visible = false;
                txtPassword.Visible = false;
                chkBoxShowPassword.Visible = false;
                lblCertificate.Visible = true;
                txtCertificate.Visible = true;
                btnChooseCertificate.Visible = true;
                btnChooseCertificateFile.Visible = true;
                }
            ValidatePackageSetttings ();
            }
        /// <summary>
        /// Write-only and stores nothing; setting it only raises ValidPackageSettings with the
        /// value.
        /// </summary>
        private bool IsValidPackageSettings
            {
            set
                {
                if (value)
                    OnValidPackageSettings (new ValidPackageSettingsEventArgs (true));
                else
                    OnValidPackageSettings (new ValidPackageSettingsEventArgs (false));
                }
            }
        /// <summary>
        /// Init's assignment to Text also lands here, but m_loading is true then, so only
        /// validation runs.
        /// </summary>
        private void txtPassword_TextChanged (object sender, EventArgs e)
            {
            ValidatePackageSetttings ();
            if (!m_loading)
                m_settingsManager.IsDirty = true;
            }
        private void txtPassword_KeyUp (object sender, KeyEventArgs e)
            {
            ValidatePackageSetttings ();
            }
        /// <summary>
        /// Runs on user clicks only and makes the date picker's enabled state follow the box.
        /// </summary>
        private void chkBoxExpires_CheckedChanged(object sender, EventArgs e)
            {
            dateTimePicker.Enabled = chkBoxExpires.Checked;
            if (!m_loading)
                m_settingsManager.IsDirty = true;
            }
        /// <summary>
        /// Rebuilds the stored path from the current folder and the text in the name box.
        /// </summary>
        private void textBoxPackageFileDisplayName_Leave(object sender, EventArgs e)
            {
            string parentDir = System.IO.Path.GetDirectoryName (m_currentPackageFileFullPath);
            updatePackageFileFullPathToolTip (parentDir);
            }
        /// <summary>
        /// Visibility and validation come first. IsDirty is set only for user changes, because Init
        /// sets the selection while m_loading is true.
        /// </summary>
        private void cmbBoxProtection_SelectedIndexChanged(object sender, EventArgs e)
            {
            On_cmbBoxProtection_SelectedIndexChanged (sender, e);

            if (!m_loading)
                m_settingsManager.IsDirty = true;
            }

        /// <summary>
        /// Picks a certificate from the user's certificate store.
        /// </summary>
        private void btnChooseCertificate_Click(object sender, EventArgs e)
            {
            certificateSelection(false);
            }

        /// <summary>
        /// Picks a certificate from a .cer file.
        /// </summary>
        private void btnChooseCertificateFile_Click(object sender, EventArgs e)
            {
            certificateSelection(true);
            }

        
        /// <summary>
        /// Enables or disables every input to match the create-package box and then revalidates.
        /// </summary>
        private void checkBoxCreatePackage_CheckedChanged(object sender, EventArgs e)
            {
            chkBoxExpires.Enabled = checkBoxCreatePackage.Checked;
            labelProtection.Enabled = checkBoxCreatePackage.Checked;
            // Follows the expiry box rather than create-package, so the picker stays disabled when
            // expiry is unchecked, even with packaging on.
            dateTimePicker.Enabled = chkBoxExpires.Checked;

            groupBox.Enabled = checkBoxCreatePackage.Checked;
            lblCertificate.Enabled = checkBoxCreatePackage.Checked;
            labelDateString.Enabled = checkBoxCreatePackage.Checked;
            btnChooseCertificateFile.Enabled = checkBoxCreatePackage.Checked;
            btnChooseCertificate.Enabled = checkBoxCreatePackage.Checked;
            
            lblPassword.Enabled = checkBoxCreatePackage.Checked;
            txtPassword.Enabled = checkBoxCreatePackage.Checked;
            chkBoxPrint.Enabled = checkBoxCreatePackage.Checked;
            chkBoxExport.Enabled = checkBoxCreatePackage.Checked;
            cmbBoxProtection.Enabled = checkBoxCreatePackage.Checked;
            lblRights.Enabled = checkBoxCreatePackage.Checked;
            
            lblidgn.Enabled = checkBoxCreatePackage.Checked;
            textBoxPackageFileDisplayName.Enabled = checkBoxCreatePackage.Checked;
            lblpackage.Enabled = checkBoxCreatePackage.Checked;
            checkBoxRemoveAll.Enabled = checkBoxCreatePackage.Checked;
            btnFolderBrowser.Enabled = checkBoxCreatePackage.Checked;

            // With packaging off this passes at once.
            ValidatePackageSetttings ();

            if (!m_loading)
                m_settingsManager.IsDirty = true;
            }

        private void PackageSettingsControl_Load(object sender, EventArgs e)
            {
            // The flag stays set across both Init and the first validation, so nothing in the
            // initial fill sets IsDirty.
            m_loading = true;
            Init ();
            ValidatePackageSetttings ();
            m_loading = false;
            }

        /// <summary>
        /// Runs after the manager loads settings. Init sets m_loading itself and restores its
        /// earlier value afterwards.
        /// </summary>
        private void SettingsManager_LoadingSettings(object sender, SettingsEventArgs e)
            {
            Init ();
            ValidatePackageSetttings ();
            }

        private void SettingsManager_ResetUISettings(object sender, EventArgs e)
            {
            // Only Init is called here, but Init's call to checkBoxCreatePackage_CheckedChanged
            // still validates.
            Init ();
            }
        /// <summary>
        /// Shows the stored display name and records the stored full path. The name box's length
        /// cap shrinks as the parent folder gets longer: a 7-character folder such as C:\Work gives
        /// a MaxLength of 241.
        /// </summary>
        public void UpdatePackageFileName ()
            {
            textBoxPackageFileDisplayName.Text = m_settingsManager.CurrentPackageSettings.PackageFileDisplayName;

            string fullPathName = m_settingsManager.CurrentPackageSettings.PackageFileFullPath;
            m_currentPackageFileFullPath = fullPathName;

            string parentName = System.IO.Path.GetDirectoryName (fullPathName);

            textBoxPackageFileDisplayName.MaxLength = ( 248 - parentName.Length);
            // The tooltip shows the path as loaded, before any later rebuild from the name box.
            toolTipPackageFileFullPath.SetToolTip (textBoxPackageFileDisplayName, m_currentPackageFileFullPath);
            }

        private void textBoxPackageFileDisplayName_KeyUp(object sender, KeyEventArgs e)
            {
            ValidatePackageSetttings ();
            }

        private void textBoxPackageFileDisplayName_MouseLeave(object sender, EventArgs e)
            {
            ValidatePackageSetttings ();
            }

        /// <summary>
        /// Hides the tooltip when the pointer is over the control's own background and not over any
        /// child.
        /// </summary>
        private void PackageSettingsControl_MouseMove(object sender, MouseEventArgs e)
            {
            Cursor curCursor = this.Cursor;

            Point p = Cursor.Position;
            Point CursorLocation = PointToClient ( p );
            Control childControl = GetChildAtPoint ( CursorLocation );
            if (null == childControl)
                toolTipPackageFileFullPath.Hide (this);
            }

        /// <summary>
        /// Over a disabled child, shows the text the tooltip holds for that child at the child's
        /// centre, for example at (50, 10) for a 100 by 20 control. Over empty group box area, the
        /// tooltip is hidden.
        /// </summary>
        private void groupBox_MouseHover(object sender, EventArgs e)
            {
            Cursor curCursor = this.Cursor;

            Point p = Cursor.Position;
            Point CursorLocation = groupBox.PointToClient ( p );
            Control childControl = groupBox.GetChildAtPoint ( CursorLocation );
            if (null != childControl)
                {
                if (!childControl.Enabled)
                    {
                    string TooltipText = toolTipPackageFileFullPath.GetToolTip (childControl);
                    toolTipPackageFileFullPath.Show (TooltipText, childControl, childControl.Width/2, childControl.Height/2);
                    }
                }
            else
                toolTipPackageFileFullPath.Hide (this);
            }

        private void chkBoxShowPassword_CheckedChanged(object sender, EventArgs e)
            {
            // A PasswordChar of (char)0 turns masking off, so the text shows plainly; otherwise
            // each character shows as '*'.
            if (chkBoxShowPassword.Checked)
                txtPassword.PasswordChar = Convert.ToChar(0);
            else
                txtPassword.PasswordChar = '*';
            }
        /// <summary>
        /// Native check of a package password: 1 when the password is accepted.
        /// </summary>
        [DllImport ("ustation.dll")]
        static extern unsafe int protectApp_checkValidPassword (sbyte* password);

        /// <summary>
        /// Fills the controls from the current package settings.
        /// </summary>
        private void Init ()
            {
            // Saves the caller's flag and restores it at the end, so Load's flag stays set for its
            // own validation step and a standalone call ends with the flag false again.
            bool loading = m_loading;
            m_loading = true;
            PackageSettings settings = m_settingsManager.CurrentPackageSettings;

            // Built once; later calls keep both the items and the mapping.
            if (null == m_index)
                {
                m_index = new int[] { License_Type.Protection_None, License_Type.Password, License_Type.Certificate };
                cmbBoxProtection.Items.Clear ();
                // The display strings must stay in the same order as m_index, because positions
                // are shared between them.
                cmbBoxProtection.Items.AddRange (new object[] { "None", "Password", "Certificate" });
                }
            checkBoxCreatePackage.Checked = settings.CreatePackage;
            // The position is found by searching m_index for the stored type, so
            // License_Type.Password gives position 1. The change fires the selection handler,
            // which sets which fields are visible.
            cmbBoxProtection.SelectedIndex = Array.IndexOf (m_index, settings.License_type);
            txtPassword.Text = settings.Password;
            txtCertificate.Text = settings.Certificate;
            m_chosenCertificateRecipient = settings.CertificateRecipient;
            chkBoxExport.Checked = settings.RightExport;
            chkBoxView.Checked = settings.RightView;
            chkBoxEdit.Checked = settings.RightEdit;
            chkBoxPrint.Checked = settings.RightPrint;
            checkBoxRemoveAll.Checked = settings.RemoveIModelsAfterPackaging;
            // DateTime.MaxValue marks no expiry; any other value checks the box and is loaded into
            // the picker.
            chkBoxExpires.Checked = DateTime.MaxValue != settings.ExpiryTime;
            if (chkBoxExpires.Checked)
                dateTimePicker.Value = settings.ExpiryTime;
            // Runs before the enable refresh, because the validation that follows rebuilds the
            // path from this stored folder.
            UpdatePackageFileName ();
            // Called directly, because assigning an unchanged Checked value raises no event;
            // without the call, the enabled states and validity would not be brought up to date.
            checkBoxCreatePackage_CheckedChanged (this, EventArgs.Empty);
            m_loading = loading;
            }

        /// <summary>
        /// Shows the package's full path, in <paramref name="parentDir"/>, as the tooltip of its name.
        /// </summary>
        private void updatePackageFileFullPathToolTip (string parentDir)
            {
            // A null folder becomes empty, which leaves just the trimmed name plus .idgn. The
            // extension is always appended.
            m_currentPackageFileFullPath = System.IO.Path.Combine (parentDir ?? string.Empty, textBoxPackageFileDisplayName.Text.Trim () + ".idgn");
            toolTipPackageFileFullPath.SetToolTip (textBoxPackageFileDisplayName, m_currentPackageFileFullPath);
            }

        /// <summary>
        /// Lets the user pick a new folder for the package while keeping the name, then rebuilds
        /// the stored path and tooltip.
        /// </summary>
        private void btnFolderBrowser_Click (object sender, EventArgs e)
            {
            // The Click event only; the designer also wires TextChanged here.
            if (!(e is MouseEventArgs) && sender == btnFolderBrowser && !btnFolderBrowser.Focused)
                return;
            // The dialog opens at the folder of the current package path.
            folderBrowserDialog.SelectedPath = System.IO.Path.GetDirectoryName (m_currentPackageFileFullPath);
            // Cancelling leaves the path and the dirty state unchanged.
            if (DialogResult.OK != folderBrowserDialog.ShowDialog ())
                return;
            updatePackageFileFullPathToolTip (folderBrowserDialog.SelectedPath);
            if (!m_loading)
                m_settingsManager.IsDirty = true;
            }

        /// <summary>
        /// Picks the certificate the package is protected for: from a certificate file, or from the user's store.
        /// </summary>
        private void certificateSelection (bool fromFile)
            {
            // Cancelling either dialog returns before anything changes.
            System.Security.Cryptography.X509Certificates.X509Certificate2 certificate = null;
            if (fromFile)
                {
                using (OpenFileDialog dialog = new OpenFileDialog ())
                    {
                    dialog.Filter = "Certificates (*.cer)|*.cer";
                    if (DialogResult.OK != dialog.ShowDialog ())
                        return;
                    certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2 (dialog.FileName);
                    // In this case the certificate box holds the file path.
                    txtCertificate.Text = dialog.FileName;
                    }
                }
            else
                {
                // The parameterless X509Store is the current user's personal store, opened
                // read-only.
                System.Security.Cryptography.X509Certificates.X509Store store = new System.Security.Cryptography.X509Certificates.X509Store ();
                store.Open (System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
                // A plain form lists the store's certificates by Subject. Double-clicking an entry
                // sets DialogResult, which closes the modal form.
                using (Form chooser = new Form ())
                    {
                    ListBox list = new ListBox ();
                    list.Dock = DockStyle.Fill;
                    foreach (System.Security.Cryptography.X509Certificates.X509Certificate2 candidate in store.Certificates)
                        list.Items.Add (candidate);
                    list.DisplayMember = "Subject";
                    list.DoubleClick += delegate { chooser.DialogResult = DialogResult.OK; };
                    chooser.Controls.Add (list);
                    // The store is closed before the form is shown, while the listed certificate
                    // objects are still in use.
                    store.Close ();
                    // Closing the form without a double-click, or with nothing selected, returns
                    // without any change.
                    if (DialogResult.OK != chooser.ShowDialog (this) || null == list.SelectedItem)
                        return;
                    certificate = (System.Security.Cryptography.X509Certificates.X509Certificate2) list.SelectedItem;
                    // Here the box holds the thumbprint rather than a path.
                    txtCertificate.Text = certificate.Thumbprint;
                    }
                }
            // Whichever way the certificate was chosen, its subject becomes the recipient.
            // Validation then runs again, because the certificate box is no longer empty.
            m_chosenCertificateRecipient = certificate.Subject;
            ValidatePackageSetttings ();
            if (!m_loading)
                m_settingsManager.IsDirty = true;
            }

        #region IDisposable Members

        /// <summary>
        /// When called through Dispose(), disposes the designer container and with it the tooltip;
        /// base.Dispose runs in a finally so it still happens if that throws. From a finalizer,
        /// only the base runs.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing)
                {
                try
                    {
                    DisposeComponents();
                    }
                finally
                    {
                    base.Dispose(disposing);
                    }
                }
            else
                {
                base.Dispose(false);
                }
            }

        #endregion
        }
    /// <summary>
    /// Class ValidPackageSettingsEventArgs.
    /// </summary>
    public class ValidPackageSettingsEventArgs : EventArgs
    {
	    /// <summary>
	    /// The is valid package settings
	    /// </summary>
	    public bool IsValidPackageSettings;
	    /// <summary>
	    /// Initializes a new instance of the <see cref="ValidPackageSettingsEventArgs" /> class.
	    /// </summary>
	    /// <param name="isValidPackageSettings">if set to <c>true</c> [is valid package settings].</param>
	    public ValidPackageSettingsEventArgs (bool isValidPackageSettings)
	    {
	        // True when ValidatePackageSetttings found that the settings can be used for a
	        // package.
	        IsValidPackageSettings = isValidPackageSettings;
	    }
}
}
