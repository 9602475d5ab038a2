/*
 * Runs a MicroStation-attached WinForms editor for a publishing document, with a checked list of
 * classes on the left and a checked list of properties on the right. ClassListView and
 * PropertyListBox wrap those two controls and are handed the form so they can call back into it.
 * New and Open go through NewDocument or OpenDocument, which run SaveIfModified and CloseDocument
 * on the current document before replacing it. Save goes through DoSave, SaveDocument and
 * CheckInDocument. These steps share the current document, its FileSpec, a read-only flag and an
 * optional file lock, and SetDocumentFspec builds the window title from them. A static field holds
 * the live instance, and closing the form closes the document, the internal print set and the
 * application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.MicroStation.WinForms;
using Bentley.Print;
using Bentley.Windowing;

namespace PrintOrganizer.PropertyPublishingEditor
{
    internal class PublishingForm : Bentley.MicroStation.WinForms.Adapter
    {
        /// <summary>
        /// Single live instance returned by GetInstance; set in the constructor and cleared in
        /// PublishingForm_FormClosed.
        /// </summary>
        private static PublishingForm s_pubForm;
        private ClassListView m_listView;
        private PropertyListBox m_listBox;
        /// <summary>
        /// Holds whichever wrapper currently has focus; typed as object so either ClassListView or
        /// PropertyListBox can be stored.
        /// </summary>
        private object m_activeView;
        private RecentFileList m_recentFileList;
        /// <summary>
        /// FileSpec of the open document, or null for an unsaved new document; only
        /// SetDocumentFspec assigns it.
        /// </summary>
        private Bentley.Print.FileSpec m_fspec;
        /// <summary>
        /// True when the open document must not be written back to its own file; DoFileSave then
        /// routes to the Save As picker and SaveDocument refuses that path.
        /// </summary>
        private bool m_readOnly;
        /// <summary>
        /// Lock held on the open file while m_fileLocking is on; it is released before writing or
        /// closing and taken again afterwards.
        /// </summary>
        private Bentley.Print.FileLock m_fileLock;
        /// <summary>
        /// Read from MS_PDFPROPERTYFILTER_FILELOCKING, default true; when false, no lock is taken,
        /// checked or released anywhere in this form.
        /// </summary>
        private bool m_fileLocking;
        private PublishingDocument m_document;
        /// <summary>
        /// Guards AttachFormToMicroStation and DetachFormFromMicroStation so that each runs at most
        /// once per attach cycle.
        /// </summary>
        private bool m_attachedToMicroStation;
        /// <summary>
        /// Print set used only for its FileManager, which resolves or creates the host path (Hfs)
        /// for a FileSpec before reading or writing.
        /// </summary>
        private Bentley.MicroStation.Print.IPrintSet m_internalPrintSet;
        private IContainer components;
        private StatusStrip m_mainStatusBarStrip;
        private ToolStrip m_mainToolbarStrip;
        private ToolStripStatusLabel m_statusStripLabelMain;
        private ToolStripButton m_mainToolStripItemNew;
        private ToolStripButton m_mainToolStripItemOpen;
        private ToolStripButton m_mainToolStripItemSave;
        private ToolStripSeparator m_mainToolStripItemSeparator1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem m_menuFile;
        private ToolStripMenuItem m_menuItemFileNew;
        private ToolStripMenuItem m_menuItemFileOpen;
        private ToolStripMenuItem m_menuItemFileSave;
        private ToolStripMenuItem m_menuItemFileSaveAs;
        private ToolStripSeparator m_menuItemFileSeparator5;
        private ToolStripMenuItem m_menuItemFileRecentFile;
        private ToolStripSeparator m_menuItemFileRecentFileSeparator;
        private ToolStripMenuItem m_menuItemFileExit;
        private ToolStripMenuItem m_menuView;
        private ToolStripMenuItem m_menuItemViewToolbar;
        private ToolStripMenuItem m_menuItemViewStatusBar;
        private MenuStrip m_mainMenuStrip;
        private SplitContainer m_splitPanelContainer;
        private ToolStrip m_classToolStrip;
        private ListView m_classListView;
        private ToolStripButton m_classToolStripBtnCheckAll;
        private ToolStripButton m_classToolStripBtnClearAll;
        private ToolStrip m_propertyToolStrip;
        private ToolStripButton m_propertyToolStripBtnCheckAll;
        private ColumnHeader m_classColumnHeaderClass;
        private ToolStripSeparator m_propertyToolStripSeparator;
        private ToolStripButton m_propertyToolStripBtnMoveToTop;
        private ToolStripButton m_propertyToolStripBtnMoveUp;
        private ToolStripButton m_propertyToolStripBtnMoveDown;
        private ToolStripButton m_propertyToolStripBtnMoveToBottom;
        private CheckedListBox m_checkedListBox;
        private Label label1;
        private ToolStripButton m_propertyToolStripBtnClearAll;
        private Label m_labelNoItemsFound;

         /// <summary>
         /// InitializeComponent has to run first, because every later step uses the controls it
         /// creates. No document exists after construction; m_document stays null until NewDocument
         /// or OpenDocument runs, and PopulateClassListView returns early while it is null.
         /// </summary>
         public PublishingForm()
        {
            this.InitializeComponent();
            this.SetMSIcons();
            this.UpdateControlStates();
            this.AttachAsTopLevelForm(App.GetInstance(), false);
            this.SetHelpInfo(Utilities.GetChmFile(), "PrintOrganizerPdfPropertyFilterDialog");
            // The recent-file menu entry is hidden at startup, together with its separator in
            // UpdateControlStates.
            int index = this.m_menuFile.DropDownItems.IndexOf(this.m_menuItemFileRecentFile);
            this.m_menuFile.DropDownItems[index].Visible = false;
            // The wrappers take over the designer's ListView and CheckedListBox and are
            // initialized before any document is loaded.
            this.m_listView = new ClassListView(this.m_classListView, this);
            this.m_listView.Initialize();
            this.m_listBox = new PropertyListBox(this.m_checkedListBox, this);
            this.m_listBox.Initialize();
            this.m_listView.Focus();
            this.m_activeView = m_listView;
            this.m_readOnly = false;
            PublishingForm.s_pubForm = this;
            this.m_fileLocking = Utilities.GetConfigVarBoolValue("MS_PDFPROPERTYFILTER_FILELOCKING", true);
            // From here on, switching design files in MicroStation closes and recreates the
            // document through MstnNewDesignFileHandler.
            App.GetInstance().MstnNewDesignFileEvent += new App.MstnNewDesignFileEventHandler(this.MstnNewDesignFileHandler);
            this.CreateInternalPrintSet();
        }

        public static PublishingForm GetInstance()
        {
            return PublishingForm.s_pubForm;
        }

        /// <summary>
        /// Before a switch the current document is closed, which may show a save prompt; after the
        /// switch an empty document is created. The bool results are not checked, so a cancelled
        /// prompt does not stop the switch.
        /// </summary>
        public void MstnNewDesignFileHandler(AddIn sender, AddIn.NewDesignFileEventArgs eventArgs)
        {
            if (eventArgs.WhenCode == AddIn.NewDesignFileEventArgs.When.BeforeSwitchDesignFiles)
                this.CloseDocument();
            else if (AddIn.NewDesignFileEventArgs.When.AfterSwitchDesignFiles == eventArgs.WhenCode)
                this.NewDocument();
        }

        /// <summary>
        /// When CreatePrintSet returns null the field stays null, and OpenDocument and SaveDocument
        /// then skip their Hfs steps.
        /// </summary>
        private void CreateInternalPrintSet()
        {
            this.m_internalPrintSet = App.PrintManager.CreatePrintSet();
            if (this.m_internalPrintSet == null)
                return;
            this.m_internalPrintSet.OnUserMessage += new UserMessageDelegate(App.OnUserMessageHandler);
        }

        /// <summary>
        /// The handler is detached before Close, and the field is cleared so a second call does
        /// nothing.
        /// </summary>
        public void CloseInternalPrintSet()
        {
            if (this.m_internalPrintSet == null)
                return;
            this.m_internalPrintSet.OnUserMessage -= new UserMessageDelegate(App.OnUserMessageHandler);
            this.m_internalPrintSet.Close();
            this.m_internalPrintSet = null;
        }

        public PublishingDocument GetDocument()
        {
            return this.m_document;
        }

        public string Title
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }

        /// <summary>
        /// Toolbar icons are sized from the session's preferred icon height, and the toolbar height
        /// is set to match. Menu icons use a fixed 16 by 16 size.
        /// </summary>
        private void SetMSIcons()
        {
            Session instance = Session.Instance;
            int preferredIconWidth = instance.PreferredIconWidth;
            int preferredIconHeight = instance.PreferredIconHeight;
            Size toolbarIconSize = new Size(preferredIconHeight, preferredIconHeight);
            this.m_mainToolbarStrip.ImageScalingSize = toolbarIconSize;
            int width = this.m_mainToolbarStrip.Size.Width;
            ToolStrip mainToolbarStrip = this.m_mainToolbarStrip;
            Size toolbarSize = new Size(width, preferredIconHeight);
            mainToolbarStrip.Size = toolbarSize;
            
            Size menuIconSize = new Size(16, 16);
            new Size(32, 32);
            this.m_mainToolStripItemNew.Image = Utilities.GetNamedImage("New", toolbarIconSize);
            this.m_mainToolStripItemOpen.Image = Utilities.GetNamedImage("FileOpen", toolbarIconSize);
            this.m_mainToolStripItemSave.Image = Utilities.GetNamedImage("Save", toolbarIconSize);
            this.m_propertyToolStripBtnMoveUp.Image = Utilities.GetNamedImage("UpItem", toolbarIconSize);
            this.m_propertyToolStripBtnMoveToTop.Image = Utilities.GetNamedImage("FirstItem", toolbarIconSize);
            this.m_propertyToolStripBtnMoveDown.Image = Utilities.GetNamedImage("DownItem", toolbarIconSize);
            this.m_propertyToolStripBtnMoveToBottom.Image = Utilities.GetNamedImage("LastItem", toolbarIconSize);
            this.m_menuItemFileNew.Image = Utilities.GetNamedImage("New", menuIconSize);
            this.m_menuItemFileOpen.Image = Utilities.GetNamedImage("FileOpen", menuIconSize);
            this.m_menuItemFileSave.Image = Utilities.GetNamedImage("Save", menuIconSize);
        }

        /// <summary>
        /// Hides the property move buttons and their separator, and the recent-file separator;
        /// UpdateToolbarItems still sets their Enabled state.
        /// </summary>
        private void UpdateControlStates()
        {
            this.m_menuItemFileRecentFileSeparator.Visible = false;
            this.m_propertyToolStripSeparator.Visible = false;
            this.m_propertyToolStripBtnMoveUp.Visible = false;
            this.m_propertyToolStripBtnMoveToTop.Visible = false;
            this.m_propertyToolStripBtnMoveDown.Visible = false;
            this.m_propertyToolStripBtnMoveToBottom.Visible = false;
        }

        public PropertyListBox PropertyListBox
        {
            get
            {
                return this.m_listBox;
            }
        }

        public ClassListView ClassListView
        {
            get
            {
                return this.m_listView;
            }
        }

        public object ActiveView
        {
            get
            {
                return this.m_activeView;
            }
            set
            {
                this.m_activeView = value;
            }
        }

        /// <summary>
        /// ShowForm passes false, so the docking block in AttachFormToMicroStation does not run on
        /// this path.
        /// </summary>
        public void ShowForm()
        {
            this.AttachFormToMicroStation(false);
            this.Show();
        }

        /// <summary>
        /// Help is looked up only when no modifier key is held during the call.
        /// </summary>
        public void ShowDialogHelp(Form dlg, string helpTag)
        {
            if (Control.ModifierKeys != Keys.None)
                return;
            HHInterop.HtmlHelp_ALINK_Lookup(dlg.Handle.ToInt32(), Utilities.GetChmFile(), helpTag);
        }

        public void UpdateStatusBar(StatusBarPanelItem index, string label)
        {
        }

        /// <summary>
        /// If the document yields no classes, a "no items" label is shown with the list's
        /// background colour, and New, Open and Save are disabled through
        /// EnableSerializationControls. Otherwise the label is hidden and those commands are
        /// enabled. The wait cursor is active only for the Populate call.
        /// </summary>
        public void PopulateClassListView()
        {
            if (this.m_document == null)
                return;
            App.BeginWaitCursor();
            this.m_listView.Populate();
            App.EndWaitCursor();
            if (this.m_listView.ListView.Items.Count == 0)
            {
                this.m_labelNoItemsFound.BackColor = this.m_listView.ListView.BackColor;
                this.m_labelNoItemsFound.Visible = true;
                this.UpdateToolbarItems();
                this.EnableSerializationControls(false);
            }
            else
            {
                this.m_labelNoItemsFound.Visible = false;
                this.UpdateToolbarItems();
                this.EnableSerializationControls(true);
            }
            this.m_listView.Focus();
        }

        private void FileMenuItemNew_Click(object sender, EventArgs e)
        {
            this.OnFileNew();
        }

        public bool OnFileNew()
        {
            return this.NewDocument();
        }

        /// <summary>
        /// The new document is built before the old one is handled. If the user cancels the save
        /// prompt, false is returned and the current document stays open. On success the title
        /// falls back to the default file name, the read-only flag is cleared and the lock
        /// reference is dropped.
        /// </summary>
        public bool NewDocument()
        {
            PublishingDocument publishingDocument = new PublishingDocument(new ECDataDiscoveryOptions()
            {
                ShowClassesWithInstances = false,
                ShowHiddenClasses = false,
                ShowHiddenProperties = false,
                ShowHiddenSchemas = false,
                ShowRelationshipClasses = false
            });
            publishingDocument.CreateNew();
            if (this.m_document != null)
            {
                if (!this.SaveIfModified())
                    return false;
                this.CloseDocument();
            }
            this.m_document = publishingDocument;
            this.SetDocumentFspec(null, false);
            this.PopulateClassListView();
            this.m_readOnly = false;
            this.m_fileLock = null;
            return true;
        }

        /// <summary>
        /// Returns true when the caller may go on. A clean or empty document passes with no prompt.
        /// Otherwise the prompt shows the default name for an unsaved document, a generic message
        /// when read-only, or the file name with extension. Cancel returns false. No marks the
        /// document clean, so a second call (for example from CloseDocument after OpenDocument)
        /// does not ask again. Yes returns the result of DoFileSave, and for a read-only document
        /// that opens the picker.
        /// </summary>
        public bool SaveIfModified()
        {
            if (!this.m_document.IsDirty || this.m_document.IsEmpty)
                return true;
            string ufs = this.GetDocumentUfs();
            string text;
            string caption;
            if (string.IsNullOrEmpty(ufs))
            {
                caption = this.GetDefaultDocumentFileName();
                text = Utilities.FormatString("MESSAGE_FileSavePromptSaveChanges", caption);
            }
            else if (this.m_readOnly)
            {
                text = LocalizableStrings.MESSAGE_FileSavePromptSaveChanges2;
            }
            else
            {
                caption = Bentley.Print.FUTools.GetUfsNameExt(ufs);
                text = Utilities.FormatString("MESSAGE_FileSavePromptSaveChanges", caption);
            }
            DialogResult dialogResult = MessageBox.Show(text, LocalizableStrings.LABEL_AppNamePropPub, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Cancel)
                return false;
            if (dialogResult == DialogResult.No)
                this.m_document.IsDirty = false;
            else if (dialogResult == DialogResult.Yes && !this.DoFileSave())
                return false;
            return true;
        }

        private void FileMenuItemOpen_Click(object sender, EventArgs e)
        {
            this.OnFileOpen();
        }

        /// <summary>
        /// Tries three sources in order: the first directory on the MS_PROPFILTER_PATH search path,
        /// then the directory last stored by SetMruDirectory, then the directory of the active
        /// design file.
        /// </summary>
        public string GetInitialDirectory()
        {
            string initialDir = Utilities.GetFirstDirInSearchPath("MS_PROPFILTER_PATH", ';', "");
            if (!string.IsNullOrEmpty(initialDir))
                return initialDir;
            App instance = App.GetInstance();
            initialDir = instance.PersistentSettings.GetStringValue("ProppubFilePickerMruDir", "");
            return !string.IsNullOrEmpty(initialDir) ? initialDir : Bentley.Print.FUTools.GetUfsDevDir(Session.Instance.GetActiveFileName());
        }

        /// <summary>
        /// Stores the folder part of the Ufs; GetInitialDirectory reads it back on the next open or
        /// save.
        /// </summary>
        public void SetMruDirectory(Bentley.Print.FileSpec fspec)
        {
            if (string.IsNullOrEmpty(fspec.Ufs))
                return;
            PersistentSettings persistentSettings = App.GetInstance().PersistentSettings;
            string mruDirectory = Bentley.Print.FUTools.GetUfsDevDir(fspec.Ufs);
            persistentSettings.SetStringValue("ProppubFilePickerMruDir", mruDirectory);
        }

        /// <summary>
        /// Opens read-only if the picker reported read-only access. The folder is remembered even
        /// when OpenDocument fails.
        /// </summary>
        public bool OnFileOpen()
        {
            bool flag = false;
            Bentley.Print.FileSpec fspec;
            Bentley.Internal.MicroStation.MSDocumentAccess access;
            if (FilePicker.PickSingleFile(null, "LABEL_DialogTitleOpen", "FPFILTER_PropPub", null, MstnDefaultFileInfoRscIds.DEFPRINTDEFFILE_ID, this.GetInitialDirectory(), LocalizableStrings.LABEL_DefaultPropPubExt, out fspec, out access) == DialogResult.OK)
            {
                App.BeginWaitCursor();
                bool openAsReadOnly = access == Bentley.Internal.MicroStation.MSDocumentAccess.ReadOnly;
                flag = this.OpenDocument(fspec, openAsReadOnly);
                App.EndWaitCursor();
                this.SetMruDirectory(fspec);
            }
            return flag;
        }

        /// <summary>
        /// Returns false and keeps the current document if the spec has no Ufs, the save prompt is
        /// cancelled, the host file cannot be found, the user declines the read-only or in-use
        /// prompt, or the read fails. The replacement document is read in full before the current
        /// one is closed, so a failed read leaves the form as it was.
        /// </summary>
        public bool OpenDocument(Bentley.Print.FileSpec filespec, bool openAsReadOnly)
        {
            if (filespec == null || !filespec.IsDefinedUfs)
                return false;
            // Ufs values are compared case-insensitively, so reopening the file already shown
            // counts as the same document.
            bool sameDocument = string.Compare(filespec.Ufs, this.GetDocumentUfs(), true) == 0;
            // Reopening the same file releases the form's own lock first, so that lock is no
            // longer held while the file's state is tested below.
            if (sameDocument && this.m_fileLocking && !Bentley.Print.FileLock.IsNullOrInvalid(this.m_fileLock))
            {
                Bentley.Print.FileLock.UnlockFile(this.m_fileLock);
                this.m_fileLock = null;
            }
            bool readOnly = false;
            if (this.m_document != null && !this.SaveIfModified())
                return false;
            PublishingDocument publishingDocument = new PublishingDocument(new ECDataDiscoveryOptions()
            {
                ShowClassesWithInstances = false,
                ShowHiddenClasses = false,
                ShowHiddenProperties = false,
                ShowHiddenSchemas = false,
                ShowRelationshipClasses = false
            });
            publishingDocument.CreateNew();
            // The access mode follows the picker's choice; Hfs resolution below uses the spec with
            // this mode set.
            filespec.AccessMode = openAsReadOnly ? Bentley.Print.FileGetMode.ReadOnly : Bentley.Print.FileGetMode.ReadWrite;
            if (this.m_internalPrintSet != null && !this.m_internalPrintSet.FileManager.SearchForHfs(filespec))
                return false;
            // readOnly ends up true whenever the file must be treated as read-only: asked for by the
            // picker, read-only on disk, or locked by someone else.
            if (openAsReadOnly)
            {
                readOnly = true;
            }
            else
            {
                // For the file that is already open, read-only or in-use status is accepted
                // without asking. For another file, the user is asked through CanOpenReadOnlyFile
                // or CanOpenInUseFile, and declining aborts the open.
                if (Utilities.IsFileReadOnly(filespec))
                {
                    if (sameDocument)
                    {
                        readOnly = true;
                    }
                    else
                    {
                        if (!Utilities.CanOpenReadOnlyFile(filespec))
                            return false;
                        readOnly = true;
                    }
                }
                else if (this.m_fileLocking && Utilities.IsFileInUse(filespec))
                {
                    if (sameDocument)
                    {
                        readOnly = true;
                    }
                    else
                    {
                        if (!Utilities.CanOpenInUseFile(filespec))
                            return false;
                        readOnly = true;
                    }
                }
            }
            // Errors raised while reading are shown in alert boxes, and only for the duration of
            // this call.
            MessageHandler.GetInstance().DisplayErrorMessagesInAlertBox = true;
            bool readSucceeded = publishingDocument.ReadFromFile(filespec);
            MessageHandler.GetInstance().DisplayErrorMessagesInAlertBox = false;
            if (!readSucceeded)
            {
                // The unused replacement document is closed so only the current one stays open.
                publishingDocument.Close();
                return false;
            }
            if (this.m_document != null)
                this.CloseDocument();
            this.m_document = publishingDocument;
            // A lock is kept only if LockFile returned a valid one; otherwise m_fileLock keeps
            // whatever value it had.
            if (!readOnly && this.m_fileLocking)
            {
                Bentley.Print.FileLock fileLock = Bentley.Print.FileLock.LockFile(filespec);
                if (!Bentley.Print.FileLock.IsNullOrInvalid(fileLock))
                    this.m_fileLock = fileLock;
            }
            this.PopulateClassListView();
            // m_readOnly has to be set before SetDocumentFspec, which reads it to choose between
            // the normal and the read-only title.
            this.m_readOnly = readOnly;
            this.SetDocumentFspec(filespec, true);
            this.m_document.IsDirty = false;
            return readSucceeded;
        }

        private void FileMenuItemSave_Click(object sender, EventArgs e)
        {
            this.OnFileSave();
        }

        public bool OnFileSave()
        {
            return this.DoFileSave();
        }

        private void FileMenuItemSaveAs_Click(object sender, EventArgs e)
        {
            this.OnFileSaveAs();
        }

        public bool OnFileSaveAs()
        {
            return this.DoSave(null);
        }

        /// <summary>
        /// A read-only document is never saved over its own file here; passing null makes DoSave
        /// open the picker.
        /// </summary>
        public bool DoFileSave()
        {
            return !this.m_readOnly ? this.DoSave(this.GetDocumentFspec()) : this.DoSave(null);
        }

        /// <summary>
        /// A null spec or an empty Ufs opens the save picker, seeded with the current file name;
        /// cancelling returns false. When the target differs from the current Ufs (for example a
        /// Save As to a new name), CheckInDocument runs while m_fspec still points at the old file,
        /// and only then does SetDocumentFspec switch to the new one.
        /// </summary>
        public bool DoSave(Bentley.Print.FileSpec inputFspec)
        {
            Bentley.Print.FileSpec fileSpec;
            if (inputFspec == null || string.IsNullOrEmpty(inputFspec.Ufs))
            {
                if (FilePicker.CreateSingleFile(this, "LABEL_DialogTitleSave", "FPFILTER_PropPub", null, MstnDefaultFileInfoRscIds.DEFALLFILES_ID, this.GetInitialDirectory(), LocalizableStrings.LABEL_DefaultPropPubExt, this.GetDocumentFileName(), out fileSpec, out IDictionary<string, object> _) != DialogResult.OK)
                    return false;
            }
            else
                fileSpec = inputFspec;
            if (!this.SaveDocument(fileSpec))
                return false;
            if (string.Compare(fileSpec.Ufs, this.GetDocumentUfs(), true) != 0)
                this.CheckInDocument();
            this.SetDocumentFspec(fileSpec, true);
            this.m_document.IsDirty = false;
            this.SetMruDirectory(fileSpec);
            return true;
        }

        /// <summary>
        /// Writing is blocked only when the target is the read-only document's own file; a
        /// read-only document may still be saved to another path. The lock is released before
        /// BuildAndCreateHfs and WriteToFile, and when locking is on a new lock is taken afterwards
        /// whether or not the write succeeded.
        /// </summary>
        public bool SaveDocument(Bentley.Print.FileSpec filespec)
        {
            bool success = false;
            if (filespec == null || !filespec.IsDefinedUfs)
                return false;
            if (this.m_readOnly && string.Compare(filespec.Ufs, this.GetDocumentUfs(), true) == 0)
            {
                string text = Utilities.FormatString("MESSAGE_FileSaveErrorFileOpenedReadOnly", filespec.Ufs);
                MessageBox.Show(text, LocalizableStrings.LABEL_AppNamePropPub, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (this.m_fileLocking && !Bentley.Print.FileLock.IsNullOrInvalid(this.m_fileLock))
                Bentley.Print.FileLock.UnlockFile(this.m_fileLock);
            if (this.m_internalPrintSet != null)
                this.m_internalPrintSet.FileManager.BuildAndCreateHfs(filespec);
            // With no Hfs resolved, nothing is written and success stays false, so the caller does
            // not treat it as a successful save.
            if (!string.IsNullOrEmpty(filespec.Hfs))
            {
                success = this.m_document.WriteToFile(filespec);
                if (success)
                {
                    MessageHandler instance = MessageHandler.GetInstance();
                    Bentley.Print.IUserMessage m = Utilities.CreateInfoMessage(false, "MESSAGE_PropPubFileSaved", filespec.Ufs);
                    instance.DisplayMessage(m);
                    // A successful write clears the read-only state, so later saves go straight to
                    // this file.
                    this.m_readOnly = false;
                }
            }
            if (this.m_fileLocking)
                this.m_fileLock = Bentley.Print.FileLock.LockFile(filespec);
            return success;
        }

        /// <summary>
        /// Returns true with nothing to do when no document is open. Returns false, leaving
        /// everything untouched, when the user cancels the save prompt.
        /// </summary>
        public bool CloseDocument()
        {
            if (this.m_document == null)
                return true;
            if (!this.SaveIfModified())
                return false;
            // The lock is released only once the save prompt has not been cancelled, so a
            // document that stays open keeps its lock.
            if (this.m_fileLocking && !Bentley.Print.FileLock.IsNullOrInvalid(this.m_fileLock))
            {
                Bentley.Print.FileLock.UnlockFile(this.m_fileLock);
                this.m_fileLock = null;
            }
            // CheckInDocument runs before Close while m_fspec still identifies the file.
            this.CheckInDocument();
            this.m_document.Close();
            this.m_document = null;
            return true;
        }

        /// <summary>
        /// Does nothing for a read-only document. The chained condition builds a moniker from the
        /// spec's moniker string, resolves a document, and checks the document in only if its
        /// available access is not read-only; each step stops the chain on null. An exception is
        /// shown in a message box and not rethrown, and any moniker or document that was obtained
        /// is disposed in either case.
        /// </summary>
        private void CheckInDocument()
        {
            if (this.m_readOnly)
                return;
            MSDocumentManager instance = MSDocumentManager.GetInstance();
            MSDocumentMoniker documentMoniker = null;
            MSDocument document = null;
            try
            {
                if (this.m_fspec != null && this.m_fspec.MonikerString != null && (documentMoniker = instance.CreateDocumentMoniker(this.m_fspec.MonikerString, null, null, true)) != null && (document = instance.DocumentFromMoniker(documentMoniker, null, default(MSDocumentOpenMode))) != null && document.GetAvailableAccess() != MSDocumentAccess.ReadOnly)
                {
                    instance.AddToSessionDocumentList(document);
                    document.PutByOptions(default(MSDocumentPutOptions));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception thrown: CheckInDocument ()", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            if (document != null)
                document.Dispose();
            if (documentMoniker == null)
                return;
            documentMoniker.Dispose();
        }

        /// <summary>
        /// Returns null, not an empty string, when no spec or Ufs is defined; callers compare
        /// against this with string.Compare.
        /// </summary>
        internal string GetDocumentUfs()
        {
            return this.m_fspec == null || !this.m_fspec.IsDefinedUfs ? null : this.m_fspec.Ufs;
        }

        internal string GetDocumentHfs()
        {
            return this.m_fspec == null || !this.m_fspec.IsDefinedHfs ? null : this.m_fspec.Hfs;
        }

        /// <summary>
        /// With no document file the default name is returned. Otherwise the host path is preferred
        /// over the Ufs when it is defined, and only the name and extension are kept.
        /// </summary>
        internal string GetDocumentFileName()
        {
            if (this.m_fspec == null || !this.m_fspec.IsDefinedUfs)
                return this.GetDefaultDocumentFileName();
            string path = this.m_fspec.IsDefinedHfs ? this.m_fspec.Hfs : this.m_fspec.Ufs;
            return Bentley.Print.FUTools.GetUfsNameExt(path);
        }

        /// <summary>
        /// Built as base name, a dot, then the default extension, both from localized resources.
        /// </summary>
        internal string GetDefaultDocumentFileName()
        {
            return string.Format("{0}.{1}", LocalizableStrings.LABEL_DefaultPrintSetBaseName, LocalizableStrings.LABEL_DefaultPropPubExt);
        }

        public Bentley.Print.FileSpec GetDocumentFspec()
        {
            return this.m_fspec;
        }

        /// <summary>
        /// A null spec, or one without a Ufs, resets m_fspec to null and shows the default name in
        /// the title. The addToMruList argument is not read in this body.
        /// </summary>
        private void SetDocumentFspec(Bentley.Print.FileSpec fspec, bool addToMruList)
        {
            if (fspec == null || !fspec.IsDefinedUfs)
            {
                this.m_fspec = null;
                this.Title = Utilities.FormatStringForWindowTitle("LABEL_AppTitle", this.GetDefaultDocumentFileName(), LocalizableStrings.LABEL_AppNamePropPub);
            }
            else
            {
                this.m_fspec = fspec;
                string path = fspec.IsDefinedHfs ? fspec.Hfs : fspec.Ufs;
                string ufsNameExt = Bentley.Print.FUTools.GetUfsNameExt(path);
                if (this.m_readOnly)
                    this.Title = Utilities.FormatStringForWindowTitle("LABEL_AppTitleReadOnly", ufsNameExt, LocalizableStrings.LABEL_AppNamePropPub);
                else
                    this.Title = Utilities.FormatStringForWindowTitle("LABEL_AppTitle", ufsNameExt, LocalizableStrings.LABEL_AppNamePropPub);
            }
        }

        private bool OnUpdateItemExit()
        {
            return true;
        }

        private void FileMenuItemExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void EditMenuItemSelectAll_Click(object sender, EventArgs e)
        {
        }

        private void ViewMenuOpening(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The item has CheckOnClick on as well, so Checked is set again from the toolbar's real
        /// visibility to keep the two in step.
        /// </summary>
        private void ViewMenuItemToolbar_Click(object sender, EventArgs e)
        {
            this.m_mainToolbarStrip.Visible = !this.m_mainToolbarStrip.Visible;
            this.m_menuItemViewToolbar.Checked = this.m_mainToolbarStrip.Visible;
        }

        private void ViewMenuItemStatusBar_Click(object sender, EventArgs e)
        {
            this.m_mainStatusBarStrip.Visible = !this.m_mainStatusBarStrip.Visible;
            this.m_menuItemViewStatusBar.Checked = this.m_mainStatusBarStrip.Visible;
        }

        /// <summary>
        /// Covers New, Open and Save on both the menu and the toolbar, plus Save As, which exists
        /// only on the menu.
        /// </summary>
        public void EnableSerializationControls(bool bEnable)
        {
            this.m_menuItemFileNew.Enabled = bEnable;
            this.m_menuItemFileOpen.Enabled = bEnable;
            this.m_menuItemFileSave.Enabled = bEnable;
            this.m_menuItemFileSaveAs.Enabled = bEnable;
            this.m_mainToolStripItemNew.Enabled = bEnable;
            this.m_mainToolStripItemOpen.Enabled = bEnable;
            this.m_mainToolStripItemSave.Enabled = bEnable;
        }

        /// <summary>
        /// Each button's Enabled state comes from the matching OnUpdate query on the class or
        /// property wrapper; the handlers below call this after every check, selection or bulk
        /// change.
        /// </summary>
        public void UpdateToolbarItems()
        {
            this.m_classToolStripBtnCheckAll.Enabled = this.m_listView.OnUpdateCheckAll();
            this.m_classToolStripBtnClearAll.Enabled = this.m_listView.OnUpdateClearAll();
            this.m_propertyToolStripBtnCheckAll.Enabled = this.m_listBox.OnUpdateCheckAll();
            this.m_propertyToolStripBtnClearAll.Enabled = this.m_listBox.OnUpdateClearAll();
            this.m_propertyToolStripBtnMoveToTop.Enabled = this.m_listBox.OnUpdateItemMoveToTop();
            this.m_propertyToolStripBtnMoveUp.Enabled = this.m_listBox.OnUpdateItemMoveUp();
            this.m_propertyToolStripBtnMoveDown.Enabled = this.m_listBox.OnUpdateItemMoveDown();
            this.m_propertyToolStripBtnMoveToBottom.Enabled = this.m_listBox.OnUpdateItemMoveToBottom();
        }

        /// <summary>
        /// Attached to the main toolbar's ItemClicked event. An item that matches none of the
        /// branches returns before the final call, so only the move-to-bottom button reaches it.
        /// </summary>
        private void ToolbarItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == this.m_mainToolStripItemNew)
                this.OnFileNew();
            else if (e.ClickedItem == this.m_mainToolStripItemOpen)
                this.OnFileOpen();
            else if (e.ClickedItem == this.m_mainToolStripItemSave)
                this.OnFileSave();
            else if (e.ClickedItem == this.m_propertyToolStripBtnMoveToTop)
                this.ItemMoveToTop_Click(sender, e);
            else if (e.ClickedItem == this.m_propertyToolStripBtnMoveUp)
                this.ItemMoveUp_Click(sender, e);
            else if (e.ClickedItem == this.m_propertyToolStripBtnMoveDown)
                this.ItemMoveDown_Click(sender, e);
            else if (e.ClickedItem != this.m_propertyToolStripBtnMoveToBottom)
                return;
            this.ItemMoveToBottom_Click(sender, e);
        }

        /// <summary>
        /// ItemCheck is raised before the check state changes and ItemChecked after it; both go to
        /// the wrapper, and the buttons are refreshed after each.
        /// </summary>
        private void m_classListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            this.ClassListView.ItemCheckEvent(sender, e);
            this.UpdateToolbarItems();
        }

        private void m_classListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.ClassListView.ItemCheckedEvent(sender, e);
            this.UpdateToolbarItems();
        }

        private void m_classListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            this.ClassListView.ItemSelectionChangedEvent(sender, e);
            this.UpdateToolbarItems();
        }

        /// <summary>
        /// Handles only Ctrl+A. IgnoreNotifications is set while every item is selected and cleared
        /// before AfterSelectAll runs once for the whole selection.
        /// </summary>
        private void m_classListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Control || e.KeyCode != Keys.A)
                return;
            App.BeginWaitCursor();
            this.m_listView.IgnoreNotifications = true;
            for (int index = 0; index < this.m_listView.ListView.Items.Count; ++index)
                this.m_listView.ListView.Items[index].Selected = true;
            this.m_listView.IgnoreNotifications = false;
            this.m_listView.AfterSelectAll();
            App.EndWaitCursor();
        }

        /// <summary>
        /// The wait cursor covers only the wrapper call; buttons are refreshed after the bulk
        /// check.
        /// </summary>
        private void m_classToolStripBtnCheckAll_Click(object sender, EventArgs e)
        {
            App.BeginWaitCursor();
            this.ClassListView.CheckAllButtonEvent(sender, e);
            App.EndWaitCursor();
            this.UpdateToolbarItems();
        }

        private void m_classToolStripBtnClearAll_Click(object sender, EventArgs e)
        {
            App.BeginWaitCursor();
            this.ClassListView.ClearAllButtonEvent(sender, e);
            App.EndWaitCursor();
            this.UpdateToolbarItems();
        }

        private void m_checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            this.PropertyListBox.ItemCheckEvent(sender, e);
            this.UpdateToolbarItems();
        }

        private void m_propertyToolStripBtnCheckAll_Click(object sender, EventArgs e)
        {
            App.BeginWaitCursor();
            this.PropertyListBox.CheckAllButtonEvent(sender, e);
            App.EndWaitCursor();
            this.UpdateToolbarItems();
        }

        private void m_propertyToolStripBtnClearAll_Click(object sender, EventArgs e)
        {
            App.BeginWaitCursor();
            this.PropertyListBox.ClearAllButtonEvent(sender, e);
            App.EndWaitCursor();
            this.UpdateToolbarItems();
        }

        private void ItemMoveToTop_Click(object sender, EventArgs e)
        {
        }

        private void ItemMoveUp_Click(object sender, EventArgs e)
        {
        }

        private void ItemMoveDown_Click(object sender, EventArgs e)
        {
        }

        private void ItemMoveToBottom_Click(object sender, EventArgs e)
        {
        }

        private void m_checkedListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateToolbarItems();
        }

        private void PublishingForm_FormLoad(object sender, EventArgs e)
        {
            this.UpdateFormSizesFromPeristentSettings();
        }

        /// <summary>
        /// Closing is cancelled if the user cancels the save prompt. Otherwise window sizes are
        /// saved before the form is detached.
        /// </summary>
        private void PublishingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.CloseDocument())
            {
                this.SaveFormSizesToPeristentSettings();
                this.DetachFormFromMicroStation();
            }
            else
                e.Cancel = true;
        }

        private void PublishingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The flag check makes this a no-op when FormClosing has already detached the form.
            this.DetachFormFromMicroStation();
            // The internal print set stays open across documents and is closed with the form.
            this.CloseInternalPrintSet();
            PublishingForm.s_pubForm = null;
            // Closing this form also shuts down the whole application instance.
            App.GetInstance().ShutdownApplication();
        }

        /// <summary>
        /// Nothing is stored while the form is hidden or minimized, so the last normal bounds
        /// survive.
        /// </summary>
        private void SaveFormSizesToPeristentSettings()
        {
            if (!this.Visible || this.WindowState == FormWindowState.Minimized)
                return;
            App instance = App.GetInstance();
            instance.PersistentSettings.SetIntValue("ProppubAppWindowHeight", this.Height);
            instance.PersistentSettings.SetIntValue("ProppubAppWindowWidth", this.Width);
            instance.PersistentSettings.SetIntValue("ProppubAppWindowLeft", this.Location.X);
            instance.PersistentSettings.SetIntValue("ProppubAppWindowTop", this.Location.Y);
            instance.PersistentSettings.SetBoolValue("ProppubAppShowToolbar", this.m_mainToolbarStrip.Visible);
            instance.PersistentSettings.SetBoolValue("ProppubAppShowStatusBar", this.m_mainStatusBarStrip.Visible);
            instance.PersistentSettings.SetIntValue("ProppubAppSplitterDistance", this.m_splitPanelContainer.SplitterDistance);
        }

        /// <summary>
        /// Each setting falls back to the current value when it is missing. The View menu checks
        /// are set from the same values as the toolbar and status bar visibility.
        /// </summary>
        private void UpdateFormSizesFromPeristentSettings()
        {
            App instance = App.GetInstance();
            this.Height = instance.PersistentSettings.GetIntValue("ProppubAppWindowHeight", this.Height);
            this.Width = instance.PersistentSettings.GetIntValue("ProppubAppWindowWidth", this.Width);
            this.Left = instance.PersistentSettings.GetIntValue("ProppubAppWindowLeft", this.Left);
            this.Top = instance.PersistentSettings.GetIntValue("ProppubAppWindowTop", this.Top);
            this.m_menuItemViewToolbar.Checked = this.m_mainToolbarStrip.Visible = instance.PersistentSettings.GetBoolValue("ProppubAppShowToolbar", this.m_mainToolbarStrip.Visible);
            this.m_menuItemViewStatusBar.Checked = this.m_mainStatusBarStrip.Visible = instance.PersistentSettings.GetBoolValue("ProppubAppShowStatusBar", this.m_mainStatusBarStrip.Visible);
            this.m_splitPanelContainer.SplitterDistance = instance.PersistentSettings.GetIntValue("ProppubAppSplitterDistance", this.m_splitPanelContainer.SplitterDistance);
        }

        /// <summary>
        /// The docking branch puts the form in a MicroStation dock panel that can dock both
        /// horizontally and vertically, then centres it on its parent.
        /// </summary>
        private void AttachFormToMicroStation(bool enableDocking)
        {
            if (this.m_attachedToMicroStation)
                return;
            this.AttachAsTopLevelForm(App.GetInstance(), false, "PPropertyPublishingEditor");
            if (enableDocking)
            {
                WindowContent content = WindowManager.GetForMicroStation().DockPanel(this, (object)"Bentley.MicroStation.PrintOrganizer", this.Text, default(DockLocation));
                content.CanDockHorizontally = true;
                content.CanDockVertically = true;
                this.NETDockable = true;
                this.CenterToParent();
            }
            this.m_attachedToMicroStation = true;
        }

        private void DetachFormFromMicroStation()
        {
            if (!this.m_attachedToMicroStation)
                return;
            this.DetachFromMicroStation();
            this.m_attachedToMicroStation = false;
        }

        private void FileMenuItemRecentFile_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Removes the items between the recent-file entry and its separator. Example: entry at
        /// index 5 and separator at index 8 gives firstItemIndex 6 and a count of 2, so index 6 is
        /// removed twice; each removal shifts the next item into that slot.
        /// </summary>
        private void RemoveRecentFileMenuItems()
        {
            int recentFileIndex = this.m_menuFile.DropDownItems.IndexOf(this.m_menuItemFileRecentFile);
            int separatorIndex = this.m_menuFile.DropDownItems.IndexOf(this.m_menuItemFileRecentFileSeparator);
            int firstItemIndex = recentFileIndex + 1;
            int removed = 0;
            for (int itemCount = separatorIndex - firstItemIndex; removed < itemCount; ++removed)
                this.m_menuFile.DropDownItems.RemoveAt(firstItemIndex);
        }

        /// <summary>
        /// Clears the old entries, then inserts one item per FileSpecList entry right after the
        /// recent-file entry, keeping list order. Each item carries its own copy of the FileSpec in
        /// Tag. The separator is hidden when the list is empty.
        /// </summary>
        private void UpdateFileMenuWithRecentFileList()
        {
            this.RemoveRecentFileMenuItems();
            int recentFileIndex = this.m_menuFile.DropDownItems.IndexOf(this.m_menuItemFileRecentFile);
            int separatorIndex = this.m_menuFile.DropDownItems.IndexOf(this.m_menuItemFileRecentFileSeparator);
            if (this.m_recentFileList.FileSpecList.Count == 0)
            {
                this.m_menuFile.DropDownItems[separatorIndex].Visible = false;
            }
            else
            {
                this.m_menuFile.DropDownItems[separatorIndex].Visible = true;
                int insertIndex = recentFileIndex + 1;
                for (int i = 0; i < this.m_recentFileList.FileSpecList.Count; ++i)
                {
                    Bentley.Print.FileSpec fileSpec = this.m_recentFileList.FileSpecList[i];
                    ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(this.m_recentFileList.GetDisplayName(i), null, new EventHandler(this.FileMenuItemRecentFile_Click))
                    {
                        Tag = new Bentley.Print.FileSpec(fileSpec)
                    };
                    this.m_menuFile.DropDownItems.Insert(insertIndex, toolStripMenuItem);
                    ++insertIndex;
                }
            }
        }

        /// <summary>
        /// Does nothing while no recent-file list has been assigned.
        /// </summary>
        public void AddToRecentFileList(Bentley.Print.FileSpec fspec)
        {
            if (this.m_recentFileList == null)
                return;
            this.m_recentFileList.Add(fspec);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, applies the localized resources, builds the menu, toolbar and
        /// split-panel hierarchy and wires the event handlers above, all while layout is suspended.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PublishingForm));
            this.m_mainStatusBarStrip = new StatusStrip();
            this.m_statusStripLabelMain = new ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.m_mainToolbarStrip = new ToolStrip();
            this.m_mainToolStripItemNew = new ToolStripButton();
            this.m_mainToolStripItemOpen = new ToolStripButton();
            this.m_mainToolStripItemSave = new ToolStripButton();
            this.m_mainToolStripItemSeparator1 = new ToolStripSeparator();
            this.m_menuFile = new ToolStripMenuItem();
            this.m_menuItemFileNew = new ToolStripMenuItem();
            this.m_menuItemFileOpen = new ToolStripMenuItem();
            this.m_menuItemFileSave = new ToolStripMenuItem();
            this.m_menuItemFileSaveAs = new ToolStripMenuItem();
            this.m_menuItemFileSeparator5 = new ToolStripSeparator();
            this.m_menuItemFileRecentFile = new ToolStripMenuItem();
            this.m_menuItemFileRecentFileSeparator = new ToolStripSeparator();
            this.m_menuItemFileExit = new ToolStripMenuItem();
            this.m_menuView = new ToolStripMenuItem();
            this.m_menuItemViewToolbar = new ToolStripMenuItem();
            this.m_menuItemViewStatusBar = new ToolStripMenuItem();
            this.m_mainMenuStrip = new MenuStrip();
            this.m_splitPanelContainer = new SplitContainer();
            this.m_labelNoItemsFound = new Label();
            this.m_classListView = new ListView();
            this.m_classColumnHeaderClass = new ColumnHeader();
            this.m_classToolStrip = new ToolStrip();
            this.m_classToolStripBtnCheckAll = new ToolStripButton();
            this.m_classToolStripBtnClearAll = new ToolStripButton();
            this.m_checkedListBox = new CheckedListBox();
            this.label1 = new Label();
            this.m_propertyToolStrip = new ToolStrip();
            this.m_propertyToolStripBtnCheckAll = new ToolStripButton();
            this.m_propertyToolStripBtnClearAll = new ToolStripButton();
            this.m_propertyToolStripSeparator = new ToolStripSeparator();
            this.m_propertyToolStripBtnMoveToTop = new ToolStripButton();
            this.m_propertyToolStripBtnMoveUp = new ToolStripButton();
            this.m_propertyToolStripBtnMoveDown = new ToolStripButton();
            this.m_propertyToolStripBtnMoveToBottom = new ToolStripButton();
            this.m_mainStatusBarStrip.SuspendLayout();
            this.m_mainToolbarStrip.SuspendLayout();
            this.m_mainMenuStrip.SuspendLayout();
            this.m_splitPanelContainer.Panel1.SuspendLayout();
            this.m_splitPanelContainer.Panel2.SuspendLayout();
            this.m_splitPanelContainer.SuspendLayout();
            this.m_classToolStrip.SuspendLayout();
            this.m_propertyToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_mainStatusBarStrip
            // 
            this.m_mainStatusBarStrip.Items.AddRange(new ToolStripItem[] {
                this.m_statusStripLabelMain,
                this.toolStripStatusLabel1});
            resources.ApplyResources(this.m_mainStatusBarStrip, "m_mainStatusBarStrip");
            this.m_mainStatusBarStrip.Name = "m_mainStatusBarStrip";
            // 
            // m_statusStripLabelMain
            // 
            this.m_statusStripLabelMain.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_statusStripLabelMain, "m_statusStripLabelMain");
            this.m_statusStripLabelMain.Margin = new Padding(1);
            this.m_statusStripLabelMain.Name = "m_statusStripLabelMain";
            this.m_statusStripLabelMain.Spring = true;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // m_mainToolbarStrip
            // 
            this.m_mainToolbarStrip.BackColor = SystemColors.Control;
            this.m_mainToolbarStrip.ImageScalingSize = new Size(32, 32);
            this.m_mainToolbarStrip.Items.AddRange(new ToolStripItem[] {
                this.m_mainToolStripItemNew,
                this.m_mainToolStripItemOpen,
                this.m_mainToolStripItemSave,
                this.m_mainToolStripItemSeparator1});
            resources.ApplyResources(this.m_mainToolbarStrip, "m_mainToolbarStrip");
            this.m_mainToolbarStrip.Name = "m_mainToolbarStrip";
            this.m_mainToolbarStrip.ItemClicked += new ToolStripItemClickedEventHandler(this.ToolbarItemClicked);
            // 
            // m_mainToolStripItemNew
            // 
            this.m_mainToolStripItemNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemNew, "m_mainToolStripItemNew");
            this.m_mainToolStripItemNew.Name = "m_mainToolStripItemNew";
            // 
            // m_mainToolStripItemOpen
            // 
            this.m_mainToolStripItemOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemOpen, "m_mainToolStripItemOpen");
            this.m_mainToolStripItemOpen.Name = "m_mainToolStripItemOpen";
            // 
            // m_mainToolStripItemSave
            // 
            this.m_mainToolStripItemSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_mainToolStripItemSave, "m_mainToolStripItemSave");
            this.m_mainToolStripItemSave.Name = "m_mainToolStripItemSave";
            // 
            // m_mainToolStripItemSeparator1
            // 
            this.m_mainToolStripItemSeparator1.Name = "m_mainToolStripItemSeparator1";
            resources.ApplyResources(this.m_mainToolStripItemSeparator1, "m_mainToolStripItemSeparator1");
            // 
            // m_menuFile
            // 
            this.m_menuFile.DropDownItems.AddRange(new ToolStripItem[] {
                this.m_menuItemFileNew,
                this.m_menuItemFileOpen,
                this.m_menuItemFileSave,
                this.m_menuItemFileSaveAs,
                this.m_menuItemFileSeparator5,
                this.m_menuItemFileRecentFile,
                this.m_menuItemFileRecentFileSeparator,
                this.m_menuItemFileExit});
            this.m_menuFile.Name = "m_menuFile";
            resources.ApplyResources(this.m_menuFile, "m_menuFile");
            // 
            // m_menuItemFileNew
            // 
            this.m_menuItemFileNew.Name = "m_menuItemFileNew";
            resources.ApplyResources(this.m_menuItemFileNew, "m_menuItemFileNew");
            this.m_menuItemFileNew.Click += new EventHandler(this.FileMenuItemNew_Click);
            // 
            // m_menuItemFileOpen
            // 
            this.m_menuItemFileOpen.Name = "m_menuItemFileOpen";
            resources.ApplyResources(this.m_menuItemFileOpen, "m_menuItemFileOpen");
            this.m_menuItemFileOpen.Click += new EventHandler(this.FileMenuItemOpen_Click);
            // 
            // m_menuItemFileSave
            // 
            this.m_menuItemFileSave.Name = "m_menuItemFileSave";
            resources.ApplyResources(this.m_menuItemFileSave, "m_menuItemFileSave");
            this.m_menuItemFileSave.Click += new EventHandler(this.FileMenuItemSave_Click);
            // 
            // m_menuItemFileSaveAs
            // 
            this.m_menuItemFileSaveAs.Name = "m_menuItemFileSaveAs";
            resources.ApplyResources(this.m_menuItemFileSaveAs, "m_menuItemFileSaveAs");
            this.m_menuItemFileSaveAs.Click += new EventHandler(this.FileMenuItemSaveAs_Click);
            // 
            // m_menuItemFileSeparator5
            // 
            this.m_menuItemFileSeparator5.Name = "m_menuItemFileSeparator5";
            resources.ApplyResources(this.m_menuItemFileSeparator5, "m_menuItemFileSeparator5");
            // 
            // m_menuItemFileRecentFile
            // 
            this.m_menuItemFileRecentFile.Name = "m_menuItemFileRecentFile";
            resources.ApplyResources(this.m_menuItemFileRecentFile, "m_menuItemFileRecentFile");
            // 
            // m_menuItemFileRecentFileSeparator
            // 
            this.m_menuItemFileRecentFileSeparator.Name = "m_menuItemFileRecentFileSeparator";
            resources.ApplyResources(this.m_menuItemFileRecentFileSeparator, "m_menuItemFileRecentFileSeparator");
            // 
            // m_menuItemFileExit
            // 
            this.m_menuItemFileExit.Name = "m_menuItemFileExit";
            resources.ApplyResources(this.m_menuItemFileExit, "m_menuItemFileExit");
            this.m_menuItemFileExit.Click += new EventHandler(this.FileMenuItemExit_Click);
            // 
            // m_menuView
            // 
            this.m_menuView.DropDownItems.AddRange(new ToolStripItem[] {
                this.m_menuItemViewToolbar,
                this.m_menuItemViewStatusBar});
            this.m_menuView.Name = "m_menuView";
            resources.ApplyResources(this.m_menuView, "m_menuView");
            this.m_menuView.DropDownOpening += new EventHandler(this.ViewMenuOpening);
            // 
            // m_menuItemViewToolbar
            // 
            this.m_menuItemViewToolbar.Checked = true;
            this.m_menuItemViewToolbar.CheckOnClick = true;
            this.m_menuItemViewToolbar.CheckState = CheckState.Checked;
            this.m_menuItemViewToolbar.Name = "m_menuItemViewToolbar";
            resources.ApplyResources(this.m_menuItemViewToolbar, "m_menuItemViewToolbar");
            this.m_menuItemViewToolbar.Click += new EventHandler(this.ViewMenuItemToolbar_Click);
            // 
            // m_menuItemViewStatusBar
            // 
            this.m_menuItemViewStatusBar.Checked = true;
            this.m_menuItemViewStatusBar.CheckOnClick = true;
            this.m_menuItemViewStatusBar.CheckState = CheckState.Checked;
            this.m_menuItemViewStatusBar.Name = "m_menuItemViewStatusBar";
            resources.ApplyResources(this.m_menuItemViewStatusBar, "m_menuItemViewStatusBar");
            this.m_menuItemViewStatusBar.Click += new EventHandler(this.ViewMenuItemStatusBar_Click);
            // 
            // m_mainMenuStrip
            // 
            this.m_mainMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.m_menuFile,
                this.m_menuView});
            resources.ApplyResources(this.m_mainMenuStrip, "m_mainMenuStrip");
            this.m_mainMenuStrip.Name = "m_mainMenuStrip";
            // 
            // m_splitPanelContainer
            // 
            this.m_splitPanelContainer.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.m_splitPanelContainer, "m_splitPanelContainer");
            this.m_splitPanelContainer.Name = "m_splitPanelContainer";
            this.m_splitPanelContainer.Panel1.Controls.Add(this.m_labelNoItemsFound);
            this.m_splitPanelContainer.Panel1.Controls.Add(this.m_classListView);
            this.m_splitPanelContainer.Panel1.Controls.Add(this.m_classToolStrip);
            this.m_splitPanelContainer.Panel2.Controls.Add(this.m_checkedListBox);
            this.m_splitPanelContainer.Panel2.Controls.Add(this.label1);
            this.m_splitPanelContainer.Panel2.Controls.Add(this.m_propertyToolStrip);
            // 
            // m_labelNoItemsFound
            // 
            resources.ApplyResources(this.m_labelNoItemsFound, "m_labelNoItemsFound");
            this.m_labelNoItemsFound.Name = "m_labelNoItemsFound";
            // 
            // m_classListView
            // 
            this.m_classListView.CheckBoxes = true;
            this.m_classListView.Columns.AddRange(new ColumnHeader[] {
                this.m_classColumnHeaderClass});
            resources.ApplyResources(this.m_classListView, "m_classListView");
            this.m_classListView.FullRowSelect = true;
            this.m_classListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.m_classListView.HideSelection = false;
            this.m_classListView.Name = "m_classListView";
            this.m_classListView.ShowGroups = false;
            this.m_classListView.Sorting = SortOrder.Ascending;
            this.m_classListView.UseCompatibleStateImageBehavior = false;
            this.m_classListView.View = View.Details;
            this.m_classListView.ItemChecked += new ItemCheckedEventHandler(this.m_classListView_ItemChecked);
            this.m_classListView.ItemCheck += new ItemCheckEventHandler(this.m_classListView_ItemCheck);
            this.m_classListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.m_classListView_ItemSelectionChanged);
            this.m_classListView.KeyDown += new KeyEventHandler(this.m_classListView_KeyDown);
            // 
            // m_classColumnHeaderClass
            // 
            resources.ApplyResources(this.m_classColumnHeaderClass, "m_classColumnHeaderClass");
            // 
            // m_classToolStrip
            // 
            this.m_classToolStrip.Items.AddRange(new ToolStripItem[] {
                this.m_classToolStripBtnCheckAll,
                this.m_classToolStripBtnClearAll});
            resources.ApplyResources(this.m_classToolStrip, "m_classToolStrip");
            this.m_classToolStrip.Name = "m_classToolStrip";
            // 
            // m_classToolStripBtnCheckAll
            // 
            this.m_classToolStripBtnCheckAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_classToolStripBtnCheckAll, "m_classToolStripBtnCheckAll");
            this.m_classToolStripBtnCheckAll.Name = "m_classToolStripBtnCheckAll";
            this.m_classToolStripBtnCheckAll.Click += new EventHandler(this.m_classToolStripBtnCheckAll_Click);
            // 
            // m_classToolStripBtnClearAll
            // 
            this.m_classToolStripBtnClearAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_classToolStripBtnClearAll, "m_classToolStripBtnClearAll");
            this.m_classToolStripBtnClearAll.Name = "m_classToolStripBtnClearAll";
            this.m_classToolStripBtnClearAll.Click += new EventHandler(this.m_classToolStripBtnClearAll_Click);
            // 
            // m_checkedListBox
            // 
            resources.ApplyResources(this.m_checkedListBox, "m_checkedListBox");
            this.m_checkedListBox.CausesValidation = false;
            this.m_checkedListBox.CheckOnClick = true;
            this.m_checkedListBox.FormattingEnabled = true;
            this.m_checkedListBox.Name = "m_checkedListBox";
            this.m_checkedListBox.Sorted = true;
            this.m_checkedListBox.SelectedIndexChanged += new EventHandler(this.m_checkedListBox_SelectedIndexChanged);
            this.m_checkedListBox.ItemCheck += new ItemCheckEventHandler(this.m_checkedListBox_ItemCheck);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_propertyToolStrip
            // 
            this.m_propertyToolStrip.Items.AddRange(new ToolStripItem[] {
                this.m_propertyToolStripBtnCheckAll,
                this.m_propertyToolStripBtnClearAll,
                this.m_propertyToolStripSeparator,
                this.m_propertyToolStripBtnMoveToTop,
                this.m_propertyToolStripBtnMoveUp,
                this.m_propertyToolStripBtnMoveDown,
                this.m_propertyToolStripBtnMoveToBottom});
            resources.ApplyResources(this.m_propertyToolStrip, "m_propertyToolStrip");
            this.m_propertyToolStrip.Name = "m_propertyToolStrip";
            // 
            // m_propertyToolStripBtnCheckAll
            // 
            this.m_propertyToolStripBtnCheckAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_propertyToolStripBtnCheckAll, "m_propertyToolStripBtnCheckAll");
            this.m_propertyToolStripBtnCheckAll.Name = "m_propertyToolStripBtnCheckAll";
            this.m_propertyToolStripBtnCheckAll.Click += new EventHandler(this.m_propertyToolStripBtnCheckAll_Click);
            // 
            // m_propertyToolStripBtnClearAll
            // 
            this.m_propertyToolStripBtnClearAll.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.m_propertyToolStripBtnClearAll, "m_propertyToolStripBtnClearAll");
            this.m_propertyToolStripBtnClearAll.Name = "m_propertyToolStripBtnClearAll";
            this.m_propertyToolStripBtnClearAll.Click += new EventHandler(this.m_propertyToolStripBtnClearAll_Click);
            // 
            // m_propertyToolStripSeparator
            // 
            this.m_propertyToolStripSeparator.Name = "m_propertyToolStripSeparator";
            resources.ApplyResources(this.m_propertyToolStripSeparator, "m_propertyToolStripSeparator");
            // 
            // m_propertyToolStripBtnMoveToTop
            // 
            this.m_propertyToolStripBtnMoveToTop.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_propertyToolStripBtnMoveToTop, "m_propertyToolStripBtnMoveToTop");
            this.m_propertyToolStripBtnMoveToTop.Name = "m_propertyToolStripBtnMoveToTop";
            // 
            // m_propertyToolStripBtnMoveUp
            // 
            this.m_propertyToolStripBtnMoveUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_propertyToolStripBtnMoveUp, "m_propertyToolStripBtnMoveUp");
            this.m_propertyToolStripBtnMoveUp.Name = "m_propertyToolStripBtnMoveUp";
            // 
            // m_propertyToolStripBtnMoveDown
            // 
            this.m_propertyToolStripBtnMoveDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_propertyToolStripBtnMoveDown, "m_propertyToolStripBtnMoveDown");
            this.m_propertyToolStripBtnMoveDown.Name = "m_propertyToolStripBtnMoveDown";
            // 
            // m_propertyToolStripBtnMoveToBottom
            // 
            this.m_propertyToolStripBtnMoveToBottom.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.m_propertyToolStripBtnMoveToBottom, "m_propertyToolStripBtnMoveToBottom");
            this.m_propertyToolStripBtnMoveToBottom.Name = "m_propertyToolStripBtnMoveToBottom";
            // 
            // PublishingForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_splitPanelContainer);
            this.Controls.Add(this.m_mainToolbarStrip);
            this.Controls.Add(this.m_mainStatusBarStrip);
            this.Controls.Add(this.m_mainMenuStrip);
            this.MainMenuStrip = this.m_mainMenuStrip;
            this.Name = "PublishingForm";
            this.Load += new EventHandler(this.PublishingForm_FormLoad);
            this.FormClosed += new FormClosedEventHandler(this.PublishingForm_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.PublishingForm_FormClosing);
            this.m_mainStatusBarStrip.ResumeLayout(false);
            this.m_mainStatusBarStrip.PerformLayout();
            this.m_mainToolbarStrip.ResumeLayout(false);
            this.m_mainToolbarStrip.PerformLayout();
            this.m_mainMenuStrip.ResumeLayout(false);
            this.m_mainMenuStrip.PerformLayout();
            this.m_splitPanelContainer.Panel1.ResumeLayout(false);
            this.m_splitPanelContainer.Panel1.PerformLayout();
            this.m_splitPanelContainer.Panel2.ResumeLayout(false);
            this.m_splitPanelContainer.Panel2.PerformLayout();
            this.m_splitPanelContainer.ResumeLayout(false);
            this.m_classToolStrip.ResumeLayout(false);
            this.m_classToolStrip.PerformLayout();
            this.m_propertyToolStrip.ResumeLayout(false);
            this.m_propertyToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
