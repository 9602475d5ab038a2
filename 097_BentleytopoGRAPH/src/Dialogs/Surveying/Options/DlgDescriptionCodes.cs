/*
 * Lets the user edit the survey settings' description codes in a grid, load a replacement set from
 * a file, save the current set to a new file, and close with the edits applied. The constructor
 * takes the settings' collection and the Load handler binds it to the grid. Loading swaps both the
 * grid binding and the codes field to a freshly read collection. Closing writes whatever codes
 * refers to back into the settings, and saving writes that same collection.
 */
using System;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Surveying.Coordinates;
using CPGraphic.Document.Settings;
using CPControls;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Options
{
    public partial class DlgDescriptionCodes : DlgParent
    {
        /// <summary>
        /// Starts as the settings' own collection, so grid edits go straight into the settings;
        /// after a load it points at a separate collection that replaces the settings' collection on OK.
        /// </summary>
        CPDescriptionCodeCollection codes;
        CPSurveyingSettings settings;

        public DlgDescriptionCodes(CPSurveyingSettings settings) 
            : base()
        {
            InitializeComponent();

            this.settings = settings;
            codes = settings.DescriptionCodes;
        }

        private void DlgDescriptionCodes_Load(object sender, EventArgs e)
        {
            // RetrieveStructure builds the grid columns from the bound collection, so it must
            // follow SetDataBinding; the three calls after it then place the Code, Description and
            // Symbol columns at positions 0, 1 and 2 with widths 100, 250 and 100.
            gridCodes.SetDataBinding(codes, null);
            gridCodes.RetrieveStructure();

            gridCodes.SetTextColumn("Code", DlgDescriptionCodesStrings.Code, 0, 100, true, false);
            gridCodes.SetTextColumn("Description", DlgDescriptionCodesStrings.Description, 1, 250, true, false);
            gridCodes.SetDimensionColumn("Symbol", DlgDescriptionCodesStrings.Symbol, 2, 100, 0, true, false);
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            Bentley.Internal.MicroStation.MSDocumentOpenDialogParams openDialogParams = new Bentley.Internal.MicroStation.MSDocumentOpenDialogParams();
            // The picker starts in the configured datum file folder and lists only existing files,
            // which are opened read-only.
            openDialogParams.SetDefaultDir(AppCfg.Instance.DatumFilePath);

            openDialogParams.SetFilterInfoString(DlgDescriptionCodesStrings.MSFileFilter);
            Bentley.Internal.MicroStation.MSDocument doc = Bentley.Internal.MicroStation.MSDocumentManager.GetInstance().OpenDocumentDialog(openDialogParams, Bentley.Internal.MicroStation.FileListAttr.Existing, Bentley.Internal.MicroStation.MSDocumentOpenMode.ReadOnly);

            if (doc != null)
            {
                doc.FetchByOptions(Bentley.Internal.MicroStation.MSDocumentFetchOptions.Default);

                CPDescriptionCodeCollection newCodes = new CPDescriptionCodeCollection();
                // The file is read into a new collection, so a failed load leaves the grid and the
                // current codes untouched.
                if (!newCodes.Load(doc.GetFileName()))
                {
                    CPUserMessage.ShowError(DlgDescriptionCodesStrings.Error_loading);
                    return;
                }
                // Only an explicit No keeps the current codes; any other answer goes on to replace
                // them.
                if (CPUserMessage.ShowQuestion(DlgDescriptionCodesStrings.Confirm_overwrite) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                // Binding is suspended around the swap, and afterwards the cursor moves to the
                // first row and scrolls it into view.
                gridCodes.SuspendBinding();
                gridCodes.SetDataBinding(newCodes, null);
                gridCodes.ResumeBinding();
                gridCodes.Row = 0;
                gridCodes.EnsureVisible(0);

                // From here on, grid edits go to the loaded collection, which becomes the
                // settings' collection only when Close is pressed.
                codes = newCodes;

                doc.Dispose();
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Bentley.Internal.MicroStation.MSDocumentOpenDialogParams openDialogParams = new Bentley.Internal.MicroStation.MSDocumentOpenDialogParams();
            openDialogParams.SetDefaultDir(AppCfg.Instance.DatumFilePath);

            openDialogParams.SetFilterInfoString(DlgDescriptionCodesStrings.MSFileFilter);
            // Unlike loading, this dialog asks for a new file to create rather than an existing
            // one.
            openDialogParams.SetOpenCreate(Bentley.Internal.MicroStation.FileListAttr.Create | Bentley.Internal.MicroStation.FileListAttr.DESIGN_FILES);
            Bentley.Internal.MicroStation.MSDocument doc = Bentley.Internal.MicroStation.MSDocumentManager.GetInstance().CreateNewDocumentDialog(openDialogParams, Bentley.Internal.MicroStation.MSDocumentCreateOptions.Default);

            if (doc != null)
            {
                string fileName = doc.GetFileName();

                if (!codes.Save(fileName))
                {
                    CPUserMessage.ShowError(DlgDescriptionCodesStrings.Error_saving);
                }
                else
                {
                    // OnNewFileCreated is reached only after a successful save.
                    doc.OnNewFileCreated();
                }
                doc.Dispose();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // When no file was loaded, this assigns the settings' own collection back to itself.
            // buttonClose is also the AcceptButton, so pressing Enter takes this path too.
            settings.DescriptionCodes = codes;
            DialogResult = DialogResult.OK;
        }

        private void gridCodes_CurrentCellChanging(object sender, Janus.Windows.GridEX.CurrentCellChangingEventArgs e)
        {
            // Cancelling the change keeps the cell cursor in the Code column while there is no
            // current row or its code is null, so a row cannot be left without a code.
            if (gridCodes.CurrentColumn != null && gridCodes.CurrentColumn.Key == "Code")
            {
                if (gridCodes.CurrentRow == null || gridCodes.CurrentRow.Cells["Code"].Value == null)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
