/*
 * Dialog that converts a legacy .dso drawing into up to three drawing documents, a main drawing
 * plus optional profile and sections drawings, and stamps them with the name, author and
 * description typed into the form it inherits from DlgNewDocument. Browse fills the read-only
 * filename box; OK leads through OnOK to ImportFile, which converts the file through PreloadFile
 * and ExecutePreloadFile only while ConvertedFileRes is still null. ConvertedFileRes is the state
 * these steps share: it holds a successful conversion and is cleared on every failure. ImportFile
 * then prepares each converted document and sets CreatedObj to the first one present.
 */
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public class DlgConvertLegacyDrawing : DlgNewDocument
    {
        #region ConstructorDestructor
        /// <summary>
        /// Parameterless constructor for derived use: builds the extra controls and starts with
        /// nothing converted.
        /// </summary>
        protected DlgConvertLegacyDrawing()
        {
            this.InitializeComponent();
            this.ConvertedFileRes = null;
        }

        /// <summary>
        /// Passes the existing names and true to the base form, with all other base arguments null;
        /// ConvertedFileRes keeps its default null, so the first OK triggers the conversion.
        /// </summary>
        public DlgConvertLegacyDrawing(List<string> existingNames) : base(null, null, null, existingNames, null, true)
        {
            this.InitializeComponent();
        }

        #endregion

        #region Properties
        /// <summary>
        /// Copied into GraphDocFileID of every converted document by ImportFile.
        /// </summary>
        int graphDocId;

        public ConvertionResult<DrawingInfo> ConvertedFileRes { get; set; }
        #endregion // Properties
        #region private_methods

        /// <summary>
        /// Opens the MicroStation file dialog read-only, filtered to legacy drawings and starting
        /// in the last folder used; the chosen file fills the filename box, and also the name box
        /// (without extension) when that is still empty. Cancelling leaves both boxes unchanged.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            MSDocumentOpenDialogParams dparams = new MSDocumentOpenDialogParams();
            dparams.SetFilterInfoString(Tg98ConvertStrings.Darwing_file_filter);
            dparams.SetDefaultDir(AppCfg.Instance.Tg98Path);
            MSDocument doc = MSDocumentManager.GetInstance().OpenDocumentDialog(dparams, FileListAttr.Default | FileListAttr.Default, MSDocumentOpenMode.ReadOnly);

            if (doc != null)
            {
                // Fetched before its file name is read, and disposed afterwards.
                doc.FetchByOptions(MSDocumentFetchOptions.Default);

                string filename = doc.GetFileName();
                this.editFilename.Text = filename;

                if (string.IsNullOrEmpty(this.editName.Text))
                {
                    this.editName.Text = Path.GetFileNameWithoutExtension(filename);
                }

                doc.Dispose();
            }
        }

        protected override bool OnOK()
        {
            return this.ImportFile();
        }

        /// <summary>
        /// Locks OK and Cancel while the conversion runs and unlocks both after it returns,
        /// whatever the result.
        /// </summary>
        private bool PreloadFile(string fileName, out string errorMessage)
        {
            bool operationOK = false;
            this.buttonCancel.Enabled = false;
            this.buttonOk.Enabled = false;
            operationOK = this.ExecutePreloadFile(fileName, out errorMessage);
            this.buttonCancel.Enabled = true;
            this.buttonOk.Enabled = true;

            return operationOK;
        }

        /// <summary>
        /// Checks run in order: a .dso extension compared case-insensitively, then a non-empty
        /// name, then an existing file. E.g. ...\data\road.DSO passes the extension test, stores
        /// ...\data as Tg98Path and gives the converter that folder and the name road, not the full
        /// path.
        /// </summary>
        private bool ExecutePreloadFile(string fileName, out string errorMessage)
        {
            errorMessage = null;
            string extension = Path.GetExtension(fileName);

            this.buttonOk.Enabled = false;
            this.buttonCancel.Enabled = false;
            if (string.Compare(extension, ".dso", true) != 0)
            {
                errorMessage = Tg98ConvertStrings.File_type_error;
                return false;
            }

            // The folder is remembered before the file is checked, so the next Browse opens there
            // even if this file fails.
            AppCfg.Instance.Tg98Path = Path.GetDirectoryName(fileName);

            if (string.Empty == fileName)
            {
                errorMessage = Tg98ConvertStrings.FileNull;
                return false;
            }

            if (!File.Exists(fileName))
            {
                errorMessage = Tg98ConvertStrings.FileDoesNotExist;
                return false;
            }
            try
            {
                string name = Path.GetFileNameWithoutExtension(fileName);
                ConvertDrawings converter = new ConvertDrawings();
                this.ConvertedFileRes = converter.ConvertFile(AppCfg.Instance.Tg98Path, name);
                // Success needs both the converter's Succeed flag and at least one of the main,
                // profile or sections documents; otherwise the result is dropped.
                if (this.ConvertedFileRes.Succeed)
                {
                    if (this.ConvertedFileRes.GraphDoc != null || this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc != null || this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc != null)
                    {
                        return true;
                    }
                    else
                    {
                        errorMessage = Tg98ConvertStrings.Nothing_to_convert;
                    }
                }

                this.ConvertedFileRes = null;
            }
            catch (Exception)
            {
                // Any exception during conversion becomes a read error naming the file, and the
                // result is cleared.
                errorMessage = string.Format(Tg98ConvertStrings.Error_reading_0_file, fileName);
            }
            this.ConvertedFileRes = null;
            return false;
        }

        private bool ImportFile()
        {
            string errorMessage = "";
            string path_filename = this.editFilename.Text;
            // Text fields are trimmed; an empty field leaves the value from the conversion
            // untouched.
            string name = this.editName.Text.Trim();
            string author = this.editAuthor.Text.Trim();
            string description = this.editDescription.Text.Trim();
            try
            {
                if (this.ConvertedFileRes == null)
                {
                    // Conversion happens here only when nothing is loaded yet; a failure shows the
                    // error as a warning and returns false.
                    if (!this.PreloadFile(path_filename, out errorMessage))
                    {
                        System.Windows.Forms.MessageBox.Show(errorMessage, Tg98ConvertStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                if (string.Empty != name)
                {
                    if (this.ConvertedFileRes.GraphDoc != null)
                    {
                        this.ConvertedFileRes.GraphDoc.Name = name;
                    }
                    if (this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc != null)
                    {
                        // Sections and profile drawings get the same name followed by their own
                        // suffix string.
                        this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc.Name = name + Tg98ConvertStrings.Sections;
                    }
                    if (this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc != null)
                    {
                        this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc.Name = name + Tg98ConvertStrings.Profile;
                    }
                }

                if (string.Empty != author)
                {
                    if (this.ConvertedFileRes.GraphDoc != null)
                    {
                        this.ConvertedFileRes.GraphDoc.Author = author;
                    }
                    if (this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc != null)
                    {
                        this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc.Author = author;
                    }
                    if (this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc != null)
                    {
                        this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc.Author = author;
                    }
                }


                if (string.Empty != description)
                {
                    if (this.ConvertedFileRes.GraphDoc != null)
                    {
                        this.ConvertedFileRes.GraphDoc.Description = description;
                    }
                    if (this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc != null)
                    {
                        this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc.Description = description;
                    }
                    if (this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc != null)
                    {
                        this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc.Description = description;
                    }
                }

                // CreatedObj ends up as the first document present in the order main, sections,
                // profile.
                this.CreatedObj = null;

                if (this.ConvertedFileRes.GraphDoc != null)
                {
                    this.ConvertedFileRes.GraphDoc.GraphDocFileID = this.graphDocId;
                    // Each document takes its drawing scale from its own current scale, is tied to
                    // the configured current project and is marked changed.
                    this.ConvertedFileRes.GraphDoc.Settings.DrawingSettings.Scale = this.ConvertedFileRes.GraphDoc.CurrentScale;
                    this.ConvertedFileRes.GraphDoc.CurrentProjectDoc = AppCfg.Instance.CurrentProjectDoc;
                    this.ConvertedFileRes.GraphDoc.Changed = true;
                    this.CreatedObj = this.ConvertedFileRes.GraphDoc;
                }

                if (this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc != null)
                {
                    this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc.GraphDocFileID = this.graphDocId;
                    this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc.Settings.DrawingSettings.Scale = this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc.CurrentScale;
                    this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc.CurrentProjectDoc = AppCfg.Instance.CurrentProjectDoc;
                    this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc.Changed = true;
                    if(this.CreatedObj == null)
                    {
                        this.CreatedObj = this.ConvertedFileRes.AditionalInfo.SectionsGraphDoc;
                    }
                }

                if (this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc != null)
                {
                    this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc.GraphDocFileID = this.graphDocId;
                    this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc.Settings.DrawingSettings.Scale = this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc.CurrentScale;
                    this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc.CurrentProjectDoc = AppCfg.Instance.CurrentProjectDoc;
                    this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc.Changed = true;

                    if (this.CreatedObj == null)
                    {
                        this.CreatedObj = this.ConvertedFileRes.AditionalInfo.ProfileGraphDoc;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors while preparing the documents are shown in a message box and the method
                // returns false.
                System.Windows.Forms.MessageBox.Show(string.Format("{0} - {1}", Tg98ConvertStrings.Error, ex.Message), Tg98ConvertStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }
        #endregion // private_methods
        #region Designer_Code

        private IContainer components = null;
        private Janus.Windows.EditControls.UIGroupBox groupBoxDocInfo;
        private Janus.Windows.EditControls.UIButton buttonBrowse;
        private Janus.Windows.GridEX.EditControls.EditBox editFilename;
        private System.Windows.Forms.Label labelFilename;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the filename label, read-only filename box, Browse button and group box to the
        /// inherited form, applies localized resources to all controls, and brings each to the
        /// front in turn with SetChildIndex, so the group box ends frontmost.
        /// </summary>
        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgConvertLegacyDrawing));
            this.groupBoxDocInfo = new Janus.Windows.EditControls.UIGroupBox();
            this.buttonBrowse = new Janus.Windows.EditControls.UIButton();
            this.editFilename = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelFilename = new System.Windows.Forms.Label();
            ((ISupportInitialize)(this.groupBoxDocInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Gray;
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            resources.ApplyResources(this.calendarDate, "calendarDate");
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            // 
            // groupBoxDocInfo
            // 
            this.groupBoxDocInfo.FrameStyle = Janus.Windows.EditControls.FrameStyle.Thin;
            resources.ApplyResources(this.groupBoxDocInfo, "groupBoxDocInfo");
            this.groupBoxDocInfo.Name = "groupBoxDocInfo";
            this.groupBoxDocInfo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.groupBoxDocInfo.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonBrowse.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // editFilename
            // 
            this.editFilename.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.editFilename, "editFilename");
            this.editFilename.Name = "editFilename";
            this.editFilename.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editFilename.ReadOnly = true;
            this.editFilename.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelFilename
            // 
            resources.ApplyResources(this.labelFilename, "labelFilename");
            this.labelFilename.Name = "labelFilename";
            // 
            // DlgConvertLegacyDrawing
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxDocInfo);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.editFilename);
            this.Controls.Add(this.labelFilename);
            this.Name = "DlgConvertLegacyDrawing";
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.labelSectionName, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.editAuthor, 0);
            this.Controls.SetChildIndex(this.labelAuthor, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.editDescription, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.lblAlert, 0);
            this.Controls.SetChildIndex(this.labelFilename, 0);
            this.Controls.SetChildIndex(this.editFilename, 0);
            this.Controls.SetChildIndex(this.buttonBrowse, 0);
            this.Controls.SetChildIndex(this.groupBoxDocInfo, 0);
            ((ISupportInitialize)(this.groupBoxDocInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion // Designer_Code
    }
}
