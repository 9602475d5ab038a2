/*
 * Lets the user edit a set of datums loaded from a file and writes them back to that file when the
 * dialog closes. The Load event loads the collection and binds it to a grid that shows names and
 * descriptions. Each selection change builds a fresh property editor for the selected datum.
 * CurrentDatumOK is the shared validation gate: it runs before the grid moves to another row,
 * before a new datum is added and before closing. Reserved datums are shown in green and cannot be
 * deleted.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using TortaTix.Surveying.GeoDatum;
using Janus.Data;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;
using VisualHint.SmartPropertyGrid;
using SysaNix;
#endregion

namespace Bentley.topoGRAPH.Dialogs.Surveying.Registration
{
    /// <summary>
    /// Datum dialog box
    /// </summary>
    public class DlgDatum : DlgParent
    {
        /// <summary>
        /// The property editor for the selected datum. It is null until the first selection and is
        /// replaced, not reused, on every selection change.
        /// </summary>
        PGDatum pgDatum;                                // Datum parameters grid
        string filePath;                                // Datum file path
        /// <summary>
        /// Stays null until the Load event. The grid binding, the property editor and the save all
        /// use this one instance, so edits made anywhere end up in what is saved.
        /// </summary>
        CPDatumCollection datumCollection;              // Datum collection

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datumPath">Datum file path</param>
        public DlgDatum(string datumPath)
        {
            // This wires the Load and FormClosing handlers, so the collection is filled only when
            // the form loads, not here.
            InitializeComponent();

            this.pgDatum = null;              
            this.datumCollection = null;
            this.filePath = datumPath;
        }       

        /// <summary>
        /// Datum load event
        /// </summary>
        private void DlgDatum_Load(object sender, EventArgs e)
        {        
            // create grid for temp datum collection
            datumCollection = CPDatumCollection.Load(filePath);
            // Must run after the collection is loaded, because the grid binds to it.
            CreateGrid();
        }

        /// <summary>
        /// Datum dialog closing event
        /// </summary>
        void DlgDatum_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the selected datum is invalid, the error is shown and the dialog stays open.
            // Closing through the Close button (the CancelButton) passes through here as well.
            if (!CurrentDatumOK())
            {
                e.Cancel = true;
                return;
            }

            // Writes the whole collection back to the path it was loaded from, on every close that
            // passes validation.
            SaveDatum();
        }

        /// <summary>
        /// Initialize the Datum grid
        /// </summary>
        public void CreateGrid()
        {
            // Load grid
            this.gridDatum.SetDataBinding(datumCollection, null);
            // Builds the columns from the bound items' properties. The column calls below find
            // columns by property name, so they need this step first.
            this.gridDatum.RetrieveStructure();

            // Set column widths and titles: Names and descriptions ... make others hidden
            int c = 0;
            // The counter places Name at position 0 and Description at position 1.
            this.gridDatum.SetTextColumn("Name", DlgDatumStrings.Name, c++, 200, true, false);          
            this.gridDatum.SetTextColumn("Description", DlgDatumStrings.Description, c++, 200, true, false);
            // Hiding these leaves Name and Description as the only configured visible columns.
            this.gridDatum.HideColumn("SemiMinorAxis");
            this.gridDatum.HideColumn("SemiMajorAxis");
            this.gridDatum.HideColumn("Flatness");
            this.gridDatum.HideColumn("DeltaX");
            this.gridDatum.HideColumn("DeltaY");
            this.gridDatum.HideColumn("DeltaZ");
        }       

        /// <summary>
        /// Datum grid current cell changing
        /// </summary>
        private void gridDatum_CurrentCellChanging(object sender, CurrentCellChangingEventArgs e)
		{
            // Validation runs only when the row changes, not when the cell changes within the same
            // row. Cancelling keeps the cursor on the invalid datum.
            if (this.gridDatum.CurrentRow != null && this.gridDatum.Row != e.Row.Position)
            {
                if (!CurrentDatumOK())
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Datum grid row selection changed
        /// </summary>
        private void gridDatum_SelectionChanged(object sender, EventArgs e)
		{
            // Enabled first, then disabled below if the newly selected datum is reserved.
            this.buttonDelete.Enabled = true;
            if (this.gridDatum.CurrentRow != null)
            {
                // Remove the last added Datum grid
                if (this.pgDatum != null)
                {
                    // The old editor is taken out of the group box, unhooked and disposed before
                    // the new one is built. This keeps one editor in the box and stops the
                    // discarded one from reformatting rows.
                    this.groupBoxPG.Controls.Remove(this.pgDatum);
                    this.pgDatum.PropertyChanged -= this.pgDatum_PropertyChanged;
                    this.pgDatum.Dispose();
                }

                // Display Datum grid for the selected Datum               
                this.pgDatum = new PGDatum(AppCfg.Instance.AppSettings, (CPDatum)this.gridDatum.CurrentRow.DataRow, this.datumCollection);
                this.pgDatum.PropertyChanged += pgDatum_PropertyChanged;
                this.pgDatum.Location = new System.Drawing.Point(0, 0);
                // Dock Fill below overrides this size once the editor is placed in the group box.
                this.pgDatum.Size = new System.Drawing.Size(1000, 1000);
                this.pgDatum.Dock = System.Windows.Forms.DockStyle.Fill;
                this.groupBoxPG.Controls.Add(this.pgDatum);
                if (((CPDatum)this.gridDatum.CurrentRow.DataRow) != null)
                {
                    // Delete stays available only for datums that are not reserved.
                    this.buttonDelete.Enabled = !((CPDatum)this.gridDatum.CurrentRow.DataRow).Reserved;
                }
            }
        }
        
        /// <summary>
        /// Datum grid get new row event
        /// </summary>
        private void datumGrid_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            // Rows added through the grid's bottom new-row start as a default datum.
            e.NewRow = new CPDatum();
            
        }

        /// <summary>
        /// Datum grid formatting row event
        /// </summary>
        private void gridDatum_FormattingRow(object sender, RowLoadEventArgs e)
        {
            // Highlight reserved datums
            CPDatum datum = (CPDatum)e.Row.DataRow;
            // Only reserved datums get the light green style. Other rows keep the grid's default
            // alternating colors.
            if (datum != null && datum.Reserved)
            {
                GridEXFormatStyle formatGreen = new GridEXFormatStyle();
                formatGreen.BackColor = System.Drawing.Color.LightGreen;

                e.Row.RowStyle = formatGreen;
            }
        }

        /// <summary>
        /// Datum grid PropertyChanged event
        /// </summary>
        private void pgDatum_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {		
            // use column with datum name to trigger format change
            this.gridDatum.CurrentRow.Format();
        }

        /// <summary>
        /// Save Datum file
        /// </summary>
        /// <returns>True if successfully saved</returns>
        private bool SaveDatum()
        {
            // Write to file
            if(!datumCollection.Save(filePath))
            {
                CPUserMessage.ShowError(DlgDatumStrings.Error_saving_datum_file, "");
                // The error has already been shown to the user by the time false is returned.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Datum new button click event
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            // The check runs before the add, so no new datum is appended while the current one is
            // invalid.
            if (!CurrentDatumOK()) return; // invalid

            // create new datum in the temp datum collection
            CPDatum newCRD = new CPDatum();
            // The datum is added to the collection, not to the grid. Refetch then makes it appear
            // as a row.
            datumCollection.Add(newCRD);

            // refresh the grid
            gridDatum.Refetch();

            // set grid to the new datum
            IEnumerable<GridEXRow> rows = gridDatum.GetRows().Where(row => (((CPDatum)row.DataRow).Guid == newCRD.Guid));
            // The new row is found by Guid. Only the first match is used; if none matches, the
            // selection stays where it was.
            foreach (GridEXRow row in rows)
            {
                gridDatum.Row = row.Position;
                break;
            }
        }

        /// <summary>
        /// Datum delete button click event
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Does nothing when no datum is selected.
            if (this.gridDatum.CurrentRow == null || this.gridDatum.CurrentRow.DataRow == null) return;
            CPDatum currentDatum = (CPDatum)this.gridDatum.CurrentRow.DataRow;
            
            // Check if it is a reserved datum, cannot be deleted
            if (currentDatum.Reserved)
            {
                // Guards against deletion even though the button is normally disabled for reserved
                // datums.
                CPUserMessage.ShowError(DlgDatumStrings.Reserved_datum_cannot_be_deleted, "Error");
                return;
            }

            // Confirm deletion
            if (CPUserMessage.ShowQuestion(DlgDatumStrings.Are_you_sure_you_want_to_remove_Datum + currentDatum.Name + "?", "") != DialogResult.Yes)
			{
				return;
			}

            try
			{
                // The position is read before removal so a nearby row can be selected afterwards.
                // For example, deleting row 3 selects row 2, and deleting row 0 selects the new
                // row 0, which was the next datum.
                int delPos = this.gridDatum.CurrentRow.Position;

                datumCollection.Remove(currentDatum);
                gridDatum.Refetch();

                if (delPos > 0)
                {
                    delPos--;
                }
                this.gridDatum.Row = delPos;
            }
            catch (Exception ex)
            {
                // Failures during removal or refetch are shown in a message box instead of being
                // thrown.
                MessageBox.Show(ex.Message, "DlgDatum - btDelete_Click()");
            }
        }

        /// <summary>
        /// Check if the current datum has valid values: return true if it is valid or there is none, else show the errors and return false
        /// </summary>
        private bool CurrentDatumOK()
        {
            // With no current datum there is nothing to check, so closing and adding work on an
            // empty grid.
            if (this.gridDatum.CurrentRow == null || this.gridDatum.CurrentRow.DataRow == null) return true;
            CPDatum datum = (CPDatum)this.gridDatum.CurrentRow.DataRow; // this is last datum being displayed in the grid
            
            // Errors are collected so that every problem appears in one message, one per line.
            string valueError = "";

            // datum name must be unique
            if (!this.datumCollection.IsNameValid(datum,datum.Name))
            {
                valueError += SurveyStringTable.DatumNameInvalid + "\n";
            }

            // Semi-Major Axis cannot be null
            if (datum.SemiMajorAxis == null)
            {
                valueError += SurveyStringTable.DatumSemiMajorAxisInvalid + "\n";
            }

            // Flatness cannot be null
            if (datum.Flatness == null)
            {
                valueError += SurveyStringTable.DatumFlatnessInvalid + "\n";
            }

            // Any error at all fails validation; the caller then cancels its action.
            if (valueError.Length > 0)
            {
                CPUserMessage.ShowError(valueError, "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dispose objects
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container if one exists. The base class then disposes
            // the form and its child controls, including the current property editor.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDatum));
            this.buttonDelete = new Janus.Windows.EditControls.UIButton();
            this.buttonNew = new Janus.Windows.EditControls.UIButton();
            this.gridDatum = new CPControls.CPGridEX();
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            this.groupBoxPG = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridDatum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPG)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed2010;
            this.buttonDelete.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonNew
            // 
            resources.ApplyResources(this.buttonNew, "buttonNew");
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed2010;
            this.buttonNew.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // gridDatum
            // 
            this.gridDatum.AllowCardSizing = false;
            this.gridDatum.AllowColumnDrag = false;
            this.gridDatum.AlternatingColors = true;
            resources.ApplyResources(this.gridDatum, "gridDatum");
            this.gridDatum.AutomaticSort = false;
            this.gridDatum.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridDatum.ConfigName = null;
            this.gridDatum.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridDatum.GroupByBoxVisible = false;
            this.gridDatum.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridDatum.KeepRowSettings = true;
            this.gridDatum.Name = "gridDatum";
            this.gridDatum.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridDatum.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.gridDatum.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.gridDatum.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridDatum.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridDatum.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.datumGrid_GetNewRow);
            this.gridDatum.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridDatum_FormattingRow);
            this.gridDatum.CurrentCellChanging += new Janus.Windows.GridEX.CurrentCellChangingEventHandler(this.gridDatum_CurrentCellChanging);
            this.gridDatum.SelectionChanged += new System.EventHandler(this.gridDatum_SelectionChanged);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed2010;
            this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // groupBoxPG
            // 
            resources.ApplyResources(this.groupBoxPG, "groupBoxPG");
            this.groupBoxPG.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxPG.BorderColor = System.Drawing.Color.Lavender;
            this.groupBoxPG.FrameStyle = Janus.Windows.EditControls.FrameStyle.Flat;
            this.groupBoxPG.Name = "groupBoxPG";
            this.groupBoxPG.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed2010;
            this.groupBoxPG.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
            // 
            // DlgDatum
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.gridDatum);
            this.Controls.Add(this.groupBoxPG);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDatum";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgDatum_FormClosing);
            this.Load += new System.EventHandler(this.DlgDatum_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridDatum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxPG)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CPControls.CPGridEX gridDatum;
        private Janus.Windows.EditControls.UIGroupBox groupBoxPG;
        private Janus.Windows.EditControls.UIButton buttonClose;
        private Janus.Windows.EditControls.UIButton buttonDelete;
        private Janus.Windows.EditControls.UIButton buttonNew;
        private IContainer components;
    }
}
