/*
 * A dialog that lets the user pick a legacy .pnt or .geo coordinate file, converts it into a graph
 * document with ConvertCoordinates, and hands that document back as CreatedObj with the name,
 * author and description typed in the form. Choosing a file through the selection button preloads
 * the conversion and keeps the result in convertedFileRes. OnOK then calls ImportFile, which
 * reuses that result, or preloads again from the path in editFileName when none is held. The
 * folder of each accepted file is written to AppCfg.Instance.Tg98Path, which is also where the
 * open dialog starts next time.
 */
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Janus.Windows.UI.Dock;
using Bentley.topoGRAPH.Support;
using System;
using System.IO;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPGraphic.Document;
using SysaNix;
using System.Collections.Generic;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI;
using Janus.Windows.Ribbon;
using Bentley.Internal.MicroStation;
using Bentley.Geometry;

namespace Bentley.topoGRAPH.Tg98Converter
{
    public class DlgConvertLegacyCoordinates : DlgNewDocument
    {
        #region Constructors

        /// <summary>
        /// Builds the controls without passing caption, project or name arguments to the base
        /// dialog.
        /// </summary>
        protected DlgConvertLegacyCoordinates()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Every argument goes straight to the base dialog, and only then are this dialog's own
        /// controls built.
        /// </summary>
        public DlgConvertLegacyCoordinates(string caption, object createdObj, string projectFolder, List<string> existingNames, string defaultName, bool isNew = true)
            : base(caption, createdObj, projectFolder, existingNames, defaultName, isNew)
        {
            this.InitializeComponent();
        }

        #endregion

        #region Private fields

        /// <summary>
        /// These are the attribute flags passed to OpenDocumentDialog in the file-selection
        /// handler.
        /// </summary>
        private const FileListAttr OpenDialogAttributes = (FileListAttr)0x40010;

        private int graphDocId;
        private Common.ConvertionType currentConvertionType;
        /// <summary>
        /// Holds the last successful conversion. Every failed preload sets it back to null, and
        /// ImportFile uses that null to decide whether to convert again.
        /// </summary>
        private ConvertionResult<CoordinateInfo> convertedFileRes;
        #endregion

        #region Private Methods

        /// <summary>
        /// Opens the open-document dialog read-only, filtered to coordinate files. When the preload
        /// succeeds, the converted document becomes CreatedObj at once and SetControls refreshes
        /// the form. A preload error is not shown here: convertedFileRes stays null, so pressing OK
        /// converts again and shows the message then.
        /// </summary>
        private void btnFileSelection_Click(object sender, EventArgs e)
        {
            MSDocumentOpenDialogParams param = new MSDocumentOpenDialogParams();
            param.SetFilterInfoString(Tg98ConvertStrings.Coordinate_file_filter);
            param.SetDefaultDir(AppCfg.Instance.Tg98Path);

            MSDocument document = MSDocumentManager.GetInstance().OpenDocumentDialog(param, OpenDialogAttributes, MSDocumentOpenMode.ReadOnly);

            if (document != null)
            {
                document.FetchByOptions((int)MSDocumentFetchOptions.Default);

                String fileName = document.GetFileName();
                editFileName.Text = fileName;
                String errorMessage = null;

                if (this.PreloadFile(fileName, out errorMessage))
                {
                    this.CreatedObj = convertedFileRes.GraphDoc;
                    this.SetControls();
                }
                // The document object is only needed for its file name, so it is released once the
                // preload is done.
                document.Dispose();
            }
        }


        protected override bool OnOK()
        {
            return ImportFile();
        }

        /// <summary>
        /// Disables OK and Cancel while the conversion runs, then enables both again whatever the
        /// result.
        /// </summary>
        private bool PreloadFile(String fileName, out String errorMessage)
        {
            Boolean result = false;
            this.buttonCancel.Enabled = false;
            this.buttonOk.Enabled = false;
            result = ExecutePreloadFile(fileName, out errorMessage);
            this.buttonCancel.Enabled = true;
            this.buttonOk.Enabled = true;
            return result;
        }
        
        /// <summary>
        /// Chooses the conversion by extension, ignoring case. For example, "Survey.PNT" gives
        /// Coordinates, "a.geo" gives Cartesian, and any other extension fails with File_type_error
        /// before the stored folder is touched.
        /// </summary>
        private bool ExecutePreloadFile(String fileName, out String errorMessage)
        {
            errorMessage = null;
            String extensao = Path.GetExtension(fileName);

            this.buttonOk.Enabled = false;
            this.buttonCancel.Enabled = false;

            if (String.Compare(extensao, ".pnt", true) == 0)
            {
                this.currentConvertionType = Common.ConvertionType.Coordinates;
            }
            else if (String.Compare(extensao, ".geo", true) == 0)
            {
                this.currentConvertionType = Common.ConvertionType.Cartesian;
            }
            else
            {
                errorMessage = Tg98ConvertStrings.File_type_error;
                return false;
            }

            // The stored folder is updated before the existence check, so it changes even when the
            // file is missing.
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

            // The converter gets the folder and the file name without its extension as separate
            // values. For "dir\survey.pnt" these are "dir" and "survey". A failed or throwing
            // conversion clears the result and returns false, with errorMessage left null.
            try
            {
                String filePath = Path.GetFileNameWithoutExtension(fileName);
                ConvertCoordinates convertCoord = new ConvertCoordinates();
                convertedFileRes = convertCoord.ConvertFile(AppCfg.Instance.Tg98Path, filePath, this.currentConvertionType);

                if (convertedFileRes.Succeed)
                {
                    return true;
                }
                else
                {
                    convertedFileRes = null;
                }
            }
            catch (Exception)
            {
                convertedFileRes = null;
            }
            convertedFileRes = null;
            return false;
        }

        /// <summary>
        /// Copies the trimmed form fields onto the converted document and publishes it as
        /// CreatedObj. It returns false and shows a message box on any failure.
        /// </summary>
        private bool ImportFile()
        {
            String strResult = "";
            String fileName = editFileName.Text;

            String _name = editName.Text.Trim();
            String _author = editAuthor.Text.Trim();
            String _description = editDescription.Text.Trim();

            try
            {
                // Runs when no result is held, for example when the earlier preload failed. It
                // converts again from the path shown in the read-only text box.
                if (convertedFileRes == null)
                {
                    if (!PreloadFile(fileName, out strResult))
                    {
                        MessageBox.Show(strResult, Tg98ConvertStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                // The legacy datum is checked only for non-Base documents that carry a current
                // datum.
                if (convertedFileRes.GraphDoc.GraphDocType != GraphDocType.Base && convertedFileRes.AditionalInfo.CurrentDatum != null)
                {
                    ConversionUtil.VerifyLegacyDatum(convertedFileRes);
                }

                // A blank field keeps whatever value the converter set on the document.
                if (String.Empty != _name)
                {
                    convertedFileRes.GraphDoc.Name = _name;
                }

                if (String.Empty != _author)
                {
                    convertedFileRes.GraphDoc.Author = _author;
                }

                if (String.Empty != _description)
                {
                    convertedFileRes.GraphDoc.Description = _description;
                }

                convertedFileRes.GraphDoc.GraphDocFileID = this.graphDocId;
                convertedFileRes.GraphDoc.CurrentProjectDoc = AppCfg.Instance.CurrentProjectDoc;
                
                convertedFileRes.GraphDoc.Changed = true;
                
                this.CreatedObj = convertedFileRes.GraphDoc;

                // Closes the dialog with OK once the document has been fully prepared.
                this.DialogResult = DialogResult.OK;

                return true;
            }
            catch (Exception exception)
            {
                // Any exception thrown while preparing the document is reported in a message box,
                // and the method returns false.
                MessageBox.Show(String.Format("{0} - {1}", Tg98ConvertStrings.Error, exception.Message), Tg98ConvertStrings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        #endregion

        #region Auto-generated code

        /// <summary>
        /// Releases the designer component container before the base dialog disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private Label labelFilename;
        private EditBox editFileName;
        private UIButton btnFileSelection;
        private UIGroupBox groupBoxDocInfo;

        /// <summary>
        /// Applies resources to the controls inherited from the base and adds the file-name row and
        /// a group box. Each SetChildIndex(…, 0) brings that control to the front in turn, so the
        /// group box called last ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgConvertLegacyCoordinates));
            this.labelFilename = new System.Windows.Forms.Label();
            this.editFileName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnFileSelection = new Janus.Windows.EditControls.UIButton();
            this.groupBoxDocInfo = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDocInfo)).BeginInit();
            this.SuspendLayout();

            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            this.calendarDate.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDate.DropDownCalendar.AccessibleDescription");
            this.calendarDate.DropDownCalendar.AccessibleName = resources.GetString("calendarDate.DropDownCalendar.AccessibleName");
            this.calendarDate.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDate.DropDownCalendar.Anchor")));
            this.calendarDate.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImage")));
            this.calendarDate.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDate.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDate.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDate.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDate.DropDownCalendar.Dock")));
            this.calendarDate.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDate.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFormat = resources.GetString("calendarDate.DropDownCalendar.HeaderFormat");
            this.calendarDate.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDate.DropDownCalendar.ImeMode")));
            this.calendarDate.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDate.DropDownCalendar.MaximumSize")));
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Managed;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));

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
            // labelFilename
            // 
            resources.ApplyResources(this.labelFilename, "labelFilename");
            this.labelFilename.Name = "labelFilename";

            // 
            // editFileName
            // 
            resources.ApplyResources(this.editFileName, "editFileName");
            this.editFileName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFileName.Name = "editFileName";
            this.editFileName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editFileName.ReadOnly = true;
            this.editFileName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;

            // 
            // btnFileSelection
            // 
            resources.ApplyResources(this.btnFileSelection, "btnFileSelection");
            this.btnFileSelection.Name = "btnFileSelection";
            this.btnFileSelection.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.btnFileSelection.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btnFileSelection.Click += new System.EventHandler(this.btnFileSelection_Click);

            // 
            // groupBoxDocInfo
            // 
            resources.ApplyResources(this.groupBoxDocInfo, "groupBoxDocInfo");
            this.groupBoxDocInfo.FrameStyle = Janus.Windows.EditControls.FrameStyle.Flat;
            this.groupBoxDocInfo.Name = "groupBoxDocInfo";
            this.groupBoxDocInfo.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.groupBoxDocInfo.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;

            // 
            // DlgConvertLegacyCoordinates
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxDocInfo);
            this.Controls.Add(this.btnFileSelection);
            this.Controls.Add(this.editFileName);
            this.Controls.Add(this.labelFilename);
            this.Name = "DlgConvertLegacyCoordinates";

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
            this.Controls.SetChildIndex(this.editFileName, 0);
            this.Controls.SetChildIndex(this.btnFileSelection, 0);
            this.Controls.SetChildIndex(this.groupBoxDocInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDocInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
