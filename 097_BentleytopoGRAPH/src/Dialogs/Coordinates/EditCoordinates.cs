/*
 * Hosts a grid bound to a coordinate document's CoordinatePoints list, plus datum,
 * central-meridian and hemisphere editors that write straight into the document's Georreference.
 * Grid edits, inserts, deletes and selections become PointsAdded, PointsUpdated, PointsDeleted and
 * PointsSelected events that carry the linked CPGraphPoint objects. The public Add, Select and
 * Remove methods let the owner drive the grid from the other side. The selecting flag stops that
 * round trip from echoing, and the loading flag stops setup-time combo assignments from marking
 * the document changed. Undo and redo are not kept here: pushes and requests go out as events to
 * the owner, which reports back through CheckUndoRedoButtons. Load and CreateGrid read the
 * document, so it must come in through the two-argument constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Janus.Windows.GridEX;
using CPControls;
using InheritableBoolean = Janus.Windows.UI.InheritableBoolean;

using Bentley.topoGRAPH.Dialogs.Surveying;
using Bentley.topoGRAPH.EngineViewer.Managers;

using CPGraphic;
using CPGraphic.GraphObject;
using CPGraphic.Document;

using SysaNix;

using TortaTix.Surveying.Coordinates;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.GeoDatum;
using TortaTix.General;

using Bentley.topoGRAPH.Dialogs.DlgBasic;

using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public partial class EditCoordinates : EditControlParent
    {
        #region Events

        /// <summary>
        /// These redeclare the base class events with new, so handlers attached through an
        /// EditCoordinates reference are the ones raised below. The point events carry CPGraphPoint
        /// lists taken from each row's CPCoordinate.Reference.
        /// </summary>
        public new event PointsAddedEventHandler PointsAdded;
        public new event PointsUpdatedEventHandler PointsUpdated;
        public new event PointsSelectedEventHandler PointsSelected;
        public new event PointsDeletedEventHandler PointsDeleted;

        public new event UndoEventHandler UndoEvent;
        public new event RedoEventHandler RedoEvent;
        public new event PushGridEventHandler PushGridEvent;
        public new event PushBasicUndoEventHandler PushBasicUndoEvent;

        /// <summary>
        /// Raised only by the coordinate adjustment command, after its dialog closes with OK and
        /// reports that an adjustment was performed. It carries the new topographic document built
        /// from copies of these points.
        /// </summary>
        public event DocumentCreatedEventHandler DocumentCreated;

        #endregion

        #region Members

        // The solved mode is ON when the user is selecting or where deleting graph objects
        private bool selecting = true;

        // Controla las propiedades de las columnas de la grilla
        private bool gridCoordinatesChanged;

        // The loading mode is ON while the control is being initialized
        private bool loading = true;

        /// <summary>
        /// Document whose CoordinatePoints list is the grid's data source and whose Georreference
        /// the header controls edit in place. Setting its Changed flag is how every edit here is
        /// reported.
        /// </summary>
        private CPGraphDocCoordinates coordinatesDoc = null;
        /// <summary>
        /// View whose GraphViewPlan is made writable for topographic documents, redrawn after move,
        /// rotate and renumber, and handed to the settings dialog.
        /// </summary>
        private CPDocView docView = null;

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the bound grid so the owner can reach rows and grid state directly.
        /// </summary>
        public CPGridEX Grid { get { return this.gridCoordinates; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls only. coordinatesDoc stays null and docView stays unset, so Load,
        /// CreateGrid and the command handlers, which all read coordinatesDoc, rely on the
        /// two-argument constructor.
        /// </summary>
        protected EditCoordinates()
        {
            InitializeComponent();
            coordinatesDoc = null;
        }

        /// <summary>
        /// Stores the document and view, then tailors the visible controls by document type. Both
        /// flags start true, so selection events and combo assignments raised before Load finishes
        /// neither notify the owner nor mark the document changed.
        /// </summary>
        public EditCoordinates(CPGraphDocCoordinates doc, CPDocView dView)
        {
            InitializeComponent();

            this.coordinatesDoc = doc;
            this.docView = dView;

            this.selecting = true;
            this.loading = true;

            // Solo mostrar el botón de ajuste si es un documento topográfico
            if ((this.coordinatesDoc is CPGraphDocTopographic) == false)
                this.commandAdjustCoordinates.Visible = InheritableBoolean.False;

            // Verifica si el documento es del tipo GraphDocType.Coordinates
            // De ser así, oculta los controles DatumComboBox, MeridianoCentralComboBox y MeridianoCentralTextBox
            if (this.coordinatesDoc.GraphDocType == GraphDocType.Topographic)
            {
                // For topographic documents every georeference control is hidden and the grid
                // fills the whole control. The settings command, which is not in the designer's
                // toolbar list, is added at the end behind a new separator, and the plan view is
                // made editable.
                this.Text = EditCoordinatesStrings.String1;

                this.labelDatum.Visible = false;
                this.comboDatum.Visible = false;

                this.labelMeridianoCentral.Visible = false;
                this.editMeridianoCentral.Visible = false;

                this.labelHemisphere.Visible = false;

                this.comboEWHemisphere.Visible = false;
                this.comboHemisphere.Visible = false;

                this.gridCoordinates.Dock = DockStyle.Fill;

                // AddSeparator and Add append after the separator already at the end of the
                // designer list, so settings is always the last toolbar item.
                toolBar.Commands.AddSeparator();

                toolBar.Commands.Add(commandSettings);

                docView.GraphViewPlan.ReadOnly = false;

            }
            else if (this.coordinatesDoc.GraphDocType == GraphDocType.Topographic)
            {
                this.Text = EditCoordinatesStrings.String2;

                commandRotate.Enabled = InheritableBoolean.False;
                commandRotate.Visible = InheritableBoolean.False;

                commandTranslate.Enabled = InheritableBoolean.False;
                commandTranslate.Visible = InheritableBoolean.False;
            }
            else if (this.coordinatesDoc.GraphDocType == GraphDocType.ControlPoints)
            {
                // Control-point documents keep the datum combo but hide the meridian and
                // hemisphere editors. The rotate and translate commands are both disabled and
                // hidden.
                this.Text = EditCoordinatesStrings.String3;

                this.labelMeridianoCentral.Visible = false;
                this.editMeridianoCentral.Visible = false;

                this.labelHemisphere.Visible = false;

                this.comboEWHemisphere.Visible = false;
                this.comboHemisphere.Visible = false;

                commandRotate.Enabled = InheritableBoolean.False;
                commandRotate.Visible = InheritableBoolean.False;

                commandTranslate.Enabled = InheritableBoolean.False;
                commandTranslate.Visible = InheritableBoolean.False;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Order matters here. The three combos are filled before any selection is set, and the
        /// grid is bound before the undo handler is attached. Loading and selecting are cleared
        /// only at the very end, so every SelectedItemChanged fired during setup writes into
        /// Georreference without setting Changed.
        /// </summary>
        private void EditCoordinates_Load(object sender, EventArgs e)
        {
            // populates de EWHemisphere and Hemisphere
            this.PopulateEWComboHemisphere();
            this.PopulateComboHemisphere();

            // populates de datum combo
            this.PopulateComboDatum();

            //----
            // setting the combos values
            //----
            if (this.coordinatesDoc.Georreference != null)
            {
                // When the stored datum name is empty and the central meridian is positive
                // infinity, the combos get fixed defaults instead: index 0 for east/west, index 1
                // for north/south, and the datum item whose Guid string equals
                // CPDatum.GuidSIRGAS2000.
                if (this.coordinatesDoc.Georreference.Datum.Name == "" &&
                    this.coordinatesDoc.Georreference.CentralMeridian.Radian == double.PositiveInfinity)
                {
                    this.comboEWHemisphere.SelectedIndex = 0;
                    this.comboHemisphere.SelectedIndex = 1;

                    foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboDatum.Items)
                    {
                        // Each item's DataRow is a DatumTag from the list bound in
                        // PopulateComboDatum, so this cast holds for every item.
                        DatumTag itemDatum = (DatumTag)item.DataRow;
                        if (itemDatum.Datum.Guid.ToString() == CPDatum.GuidSIRGAS2000.ToString())
                        {
                            this.comboDatum.SelectedItem = item;
                            break;
                        }
                    }
                }
                else
				if (this.coordinatesDoc.GraphDocType == GraphDocType.Topographic || this.coordinatesDoc.GraphDocType == GraphDocType.ControlPoints)
                {
                    // Otherwise, for topographic and control-point documents, the datum is matched
                    // by name. The first item with an equal name wins, and if none matches the
                    // selection is left as it was.
                    foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboDatum.Items)
                    {
                        DatumTag itemDatum = (DatumTag)item.DataRow;
                        if (itemDatum.Datum.Name == this.coordinatesDoc.Georreference.Datum.Name)
                        {
                            this.comboDatum.SelectedItem = item;
                            break;
                        }
                    }

                    if (this.coordinatesDoc.GraphDocType == GraphDocType.Topographic)
                    {
                        // The meridian box gets the absolute angle, and the sign lives in the
                        // east/west combo. The enum casts assume the combo item order matches the
                        // EWHemisphere and Hemisphere values; for example, enum value 1 selects
                        // the second item.
                        double centralMeridian = this.coordinatesDoc.Georreference.CentralMeridian.Radian;
                        CPAngle angle = new CPAngle(System.Math.Abs(centralMeridian));
                        this.editMeridianoCentral.SetValue(angle);
                        this.comboEWHemisphere.SelectedIndex = (int)this.coordinatesDoc.Georreference.EWHemisphere;
                        this.comboHemisphere.SelectedIndex = (int)this.coordinatesDoc.Georreference.NSHemisphere;
                    }
                }
            }

            // Runs for every document type and reapplies datum, meridian and both hemispheres from
            // Georreference after the branches above.
            this.SetControlValues();

            //
            this.CreateGrid();

            // Grid-level undo snapshots are passed to the owner through GridPush. The handler is
            // attached once, here, after binding.
            this.gridCoordinates.PushUndoEvent += new CPGridEX.GridPushUndoEventHandler(GridPush);

            // UNDO-REDO
            this.commandUndo.Enabled = InheritableBoolean.False;
            // Both start disabled; the owner enables them later through CheckUndoRedoButtons.
            this.commandRedo.Enabled = InheritableBoolean.False;

            // Termina con la inicialización
            this.loading = false;

            // Configura el control grid para quedarse en modo de no selección
            this.selecting = false;
        }

        #endregion

        #region Methods

        // populate the EWHemisphere combobox
        private void PopulateEWComboHemisphere()
        {
            // DisplayMember and ValueMember name properties on the tag objects built by the list
            // helpers. The handlers cast SelectedIndex straight to the hemisphere enums, so the
            // list order must follow the enum order.
            this.comboEWHemisphere.DataSource = EWHemisphereTag.GetEWHemisphereList();
            this.comboEWHemisphere.DisplayMember = "HemisphereName";
            this.comboEWHemisphere.ValueMember = "Val";
        }

        // populate the Hemisphere combobox
        private void PopulateComboHemisphere()
        {
            this.comboHemisphere.DataSource = NSHemisphereTag.GetNSHemisphereList();
            this.comboHemisphere.DisplayMember = "HemisphereName";
            this.comboHemisphere.ValueMember = "Val";
        }

        // populate the Datum combobox
        private void PopulateComboDatum()
        {
            // The datum list is read from the file path in the application configuration. Every
            // datum lookup in this control walks these items, so an empty list leaves nothing to
            // select.
            this.comboDatum.DataSource = DatumTag.GetDatumList(AppCfg.Instance.DatumFilePath);
            this.comboDatum.DisplayMember = "DatumName";
            this.comboDatum.ValueMember = "Val";
        }

        // Create the DataGridView
        private void CreateGrid()
        {
            // With list change notifications on, inserts and appends made directly on this
            // BindingList by InsertPoint and AddPoint appear in the grid without a rebind.
            coordinatesDoc.CoordinatePoints.RaiseListChangedEvents = true;

            this.gridCoordinates.SetDataBinding(coordinatesDoc.CoordinatePoints, null);

            // RetrieveStructure builds columns from the bound item type. The calls below then
            // reconfigure Name, Description, X, Y and Z as columns 0 to 4 in that order, with X
            // and Y at the coordinate precision and Z at the elevation precision.
            this.gridCoordinates.RetrieveStructure();

            int colCount = 0;
            gridCoordinates.SetTextColumn("Name", EditCoordinatesStrings.String8, colCount++,
                                 130, true, false, EditType.TextBox);
            gridCoordinates.SetTextColumn("Description", EditCoordinatesStrings.String9, colCount++,
                                     130, true, false, EditType.TextBox);
            gridCoordinates.SetDimensionColumn("X", "X", colCount++,
                                               120, coordinatesDoc.Settings.CoordinatePrecision, true, false, EditType.TextBox);
            gridCoordinates.SetDimensionColumn("Y", "Y", colCount++,
                                               120, coordinatesDoc.Settings.CoordinatePrecision, true, false, EditType.TextBox);
            gridCoordinates.SetDimensionColumn("Z", "Z", colCount++,
                                               120, coordinatesDoc.Settings.ElevationPrecision, true, false, EditType.TextBox);

            // A layout saved earlier for this document is applied last, so it overrides the order
            // and widths set above. Its key is the document Guid, an underscore and the grid name,
            // the same key SaveCoordinatesGridExColumnsProperties writes.
            this.gridCoordinates.SetGridColumnsProperties(this.coordinatesDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.coordinatesDoc.Guid.ToString() + "_" + this.gridCoordinates.Name));
        }

        /// <summary>
        /// Rereads the rows from the bound list; owners call this after changing points outside the
        /// grid.
        /// </summary>
        public void Refetch()
        {
            this.gridCoordinates.Refetch();
        }

        #endregion

        #region Event handlers

        // the SelectionChanged event occurs when the user select another row
        private void gridCoordinates_SelectionChanged(object sender, EventArgs e)
        {
            // Programmatic selection sets selecting, and when nothing listens to PointsSelected no
            // later step runs, including the automatic naming below.
            if (this.selecting || this.PointsSelected == null)
            {
                return;
            }

            // Check if the user desselect the only selected row
            if (this.gridCoordinates.SelectedItems.Count == 0)
            {
                // An empty selection is reported as null rather than as an empty list.
                if (this.PointsSelected != null)
                {
                    this.PointsSelected(null);
                }

                return;
            }

            // Verifica si la fila es uan fila de inserción
            if (!this.loading && this.gridCoordinates.CurrentRow != null && this.gridCoordinates.CurrentRow.RowType == RowType.NewRecord && this.gridCoordinates.CurrentRow.Position > 0)
            {
                // Establece un nombre automático a la columna Name de la fila nueva
                CPCoordinate previousCoor = (CPCoordinate)this.gridCoordinates.GetRow(this.gridCoordinates.CurrentRow.Position - 1).DataRow;
                // On the blank new-record row, when it is not the first row, the name is seeded
                // from the row above: a previous name of "15" gives 16. A name that does not
                // convert to an integer throws, and the exception is swallowed. The new row then
                // gets no automatic name and the document is not marked changed.
                try
                {
                    int previousName = System.Convert.ToInt32(previousCoor.Name);

                    this.gridCoordinates.CurrentRow.Cells["Name"].Value = previousName + 1;

                    this.coordinatesDoc.Changed = true;

                }
                catch (System.Exception)
                {
                }
            }

            // Collects the linked graph point of every selected row. Rows without a CPCoordinate
            // are skipped, and a coordinate with a null Reference adds a null entry.
            List<CPGraphPoint> selectedPoints = new List<CPGraphPoint>();

            // make this graph object be selected
            foreach (GridEXSelectedItem item in this.gridCoordinates.SelectedItems)
            {
                GridEXRow row = item.GetRow();
                CPCoordinate coordinate = (CPCoordinate)row.DataRow;
                if (coordinate != null)
                    selectedPoints.Add((CPGraphPoint)coordinate.Reference);
            }

            if (this.PointsSelected != null)
            {
                this.PointsSelected(selectedPoints);
            }
        }

        // The GetNewRow event ocurred when a new row will be add to the grid.
        // This new row will be add at the bottom when calling the
        // add(object) method of the grid
        private void gridCoordinates_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            // Supplies the object behind the grid's bottom new-record row: an empty CPCoordinate
            // until the user types values.
            e.NewRow = new CPCoordinate();
        }

        // the CellUpdated ocurrs when a row cell point is modificated
        private void gridCoordinates_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            // Set the is modified flag of the grpah point
            if (this.gridCoordinates.CurrentRow != null && this.gridCoordinates.CurrentRow.DataRow != null)
            {
                // Flags the graph point linked to the edited row with NeedReload. Rows with no
                // linked point are skipped, but the document is marked changed in every case.
                CPCoordinate row = (CPCoordinate)this.gridCoordinates.CurrentRow.DataRow;
                if (row.Reference != null)
                    ((CPGraphPoint)row.Reference).NeedReload = true;
            }

            this.coordinatesDoc.Changed = true;
        }

        /// <summary>
        /// Fires once a row edit is committed, after any number of CellUpdated calls. The owner
        /// receives no row data.
        /// </summary>
        private void gridCoordinates_RecordUpdated(object sender, EventArgs e)
        {
            if (this.PointsUpdated != null)
            {
                this.PointsUpdated();
            }
        }

        // Evento que permite borrar en cascada los puntos eliminados del grid
        // puestos en este evento solo permite borrar las filas de la grilla DataSet
        private void gridCoordinates_DeletingRecords(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs before the grid removes the rows, while SelectedItems still lists them, so the
            // owner learns which graph points are going. This handler never sets e.Cancel. With no
            // subscriber the rows are deleted without any notice.
            if (this.PointsDeleted == null)
            {
                return;
            }

            List<CPGraphPoint> selectedPoints = new List<CPGraphPoint>();

            foreach (GridEXSelectedItem item in this.gridCoordinates.SelectedItems)
            {
                GridEXRow row = item.GetRow();
                CPCoordinate coordinate = (CPCoordinate)row.DataRow;
                if (coordinate != null)
                {
                    selectedPoints.Add((CPGraphPoint)coordinate.Reference);
                }
            }

            this.PointsDeleted(selectedPoints);
        }

        // Ocurre al eliminar 1 o varios puntos de graph points.
        private void gridCoordinates_RecordsDeleted(object sender, EventArgs e)
        {
            // Para que se pueda eliminar filas ee debe actualizar el objeto de enlace de grids
            if (this.gridCoordinates.Row > 0 && this.gridCoordinates.Row == this.gridCoordinates.RowCount - 1)
            {
                // When the cursor is on the last row index after a delete, it moves back one: with
                // RowCount 5 and Row 4, Row becomes 3. Row 0 is left alone.
                this.gridCoordinates.Row = this.gridCoordinates.Row - 1;
            }

            this.coordinatesDoc.Changed = true;
        }

        private void gridCoordinates_RecordsAdded(object sender, EventArgs e)
        {
            if (this.PointsAdded != null)
            {
                this.PointsAdded();
            }
        }

        private void gridCoordinates_KeyDown(object sender, KeyEventArgs e)
        {
            // The Insert key inserts a blank row above the current one, the same as the menu
            // command. The key is then passed to OnKeyDown, so KeyDown handlers on this control
            // see it too.
            Keys key = e.KeyCode;

            switch (key)
            {
                case Keys.Insert:
                    {
                        this.InsertPoint();
                        break;
                    }
            }

            base.OnKeyDown(e);
        }

        #region Propiedades grilla

        /// <summary>
        /// Saves column order and widths under the document-specific key only if a column was moved
        /// or resized since the last save. It then clears the flag, so repeated Leave events do not
        /// write again.
        /// </summary>
        private void SaveCoordinatesGridExColumnsProperties()
        {
            if (this.gridCoordinatesChanged)
            {
                this.coordinatesDoc.CurrentProjectDoc.SaveGridExColumnsProperties(this.coordinatesDoc.Guid.ToString() + "_" + this.gridCoordinates.Name, this.gridCoordinates.GetGridColumnsProperties());

                this.gridCoordinatesChanged = false;
            }
        }

        /// <summary>
        /// Moving or resizing a column only marks the layout dirty; saving waits until the grid
        /// loses focus.
        /// </summary>
        private void gridCoordinates_ColumnMoved(object sender, ColumnActionEventArgs e)
        {
            this.gridCoordinatesChanged = true;
        }

        private void gridCoordinates_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            this.gridCoordinatesChanged = true;
        }

        private void gridCoordinates_Leave(object sender, EventArgs e)
        {
            this.SaveCoordinatesGridExColumnsProperties();
        }

        #endregion

        private void gridContextMenu_Popup(object sender, EventArgs e)
        {
            // Insert, delete and unselect are disabled when nothing is selected or the current row
            // is the blank new-record row. Copy, paste, export and select all are not changed
            // here.
            if (this.gridCoordinates.SelectedItems.Count == 0 || this.gridCoordinates.CurrentRow.RowType == RowType.NewRecord)
            {
                commandInsertPoint.Enabled = InheritableBoolean.False;
                commandDeletePoint.Enabled = InheritableBoolean.False;
                commandUnselectAll.Enabled = InheritableBoolean.False;
            }
            else
            {
                commandInsertPoint.Enabled = InheritableBoolean.True;
                commandDeletePoint.Enabled = InheritableBoolean.True;
                commandUnselectAll.Enabled = InheritableBoolean.True;
            }
        }

        private void commandInsertPoint_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.InsertPoint();
        }

        private void commandDeletePoint_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Deletion asks for confirmation first. The grid's delete path then raises
            // DeletingRecords and RecordsDeleted, which notify the owner and mark the document
            // changed.
            if (CPUserMessage.ShowQuestion(Bentley.topoGRAPH.EngineViewer.Managers.ManagersStrings.AreYouSureDeletePoints, "", null) == System.Windows.Forms.DialogResult.Yes)
            {
                // Delete all the selected rows
                this.gridCoordinates.Delete();
            }
        }

        private void commandSelectAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Selects every row returned by GetRows by index and reports all their linked graph
            // points together in one PointsSelected call.
            List<CPGraphPoint> selectedItems = new List<CPGraphPoint>();

            GridEXRow[] rows = this.gridCoordinates.GetRows();

            for (int i = 0; i < this.gridCoordinates.GetRows().Length; i++)
            {
                this.gridCoordinates.SelectedItems.Add(i);

                GridEXRow row = rows[i];


                selectedItems.Add((CPGraphPoint)(row.DataRow as CPCoordinate).Reference);
            }

            if (this.PointsSelected != null)
            {
                this.PointsSelected(selectedItems);
            }
        }

        private void commandUnselectAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Clears the grid selection and reports null, the same value SelectionChanged uses for
            // an empty selection.
            this.gridCoordinates.SelectedItems.Clear();

            if (this.PointsSelected != null)
            {
                this.PointsSelected(null);
            }
        }

        /// <summary>
        /// fileName starts null and is passed by reference, so the export extension may set it.
        /// </summary>
        private void CommandExportCSV_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Default empty string
            string fileName = null;

            // Call the Grid extension for exporting to csv
            this.gridCoordinates.ExportToCSV(ref fileName);
        }


        private void CommandCopy_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Clipboard handling is left to the grid's own Copy and Paste.
            this.gridCoordinates.Copy();
        }

        private void CommandPaste_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.gridCoordinates.Paste();
        }

        private void InsertPoint()
        {
            // Avoid inserting a "0 row"
            if (this.gridCoordinates.CurrentRow.RowType == RowType.NewRecord &&
                this.gridCoordinates.CurrentRow.DataRow == null)         
                return;

            // UpdateData commits any pending cell edit first; if the grid refuses, nothing is
            // inserted.
            if (!this.gridCoordinates.UpdateData())
            {
                return;
            }

            // DataSource is the CoordinatePoints list bound in CreateGrid, so inserting into it
            // changes the document's own points.
            BindingList<CPCoordinate> coordinateList = (BindingList<CPCoordinate>)this.gridCoordinates.DataSource;

            CPCoordinate coordinate = new CPCoordinate();

            // The new blank point goes in at the current row index and pushes that row down: with
            // Row 3, the new point becomes row 3 and the old one row 4.
            int position = this.gridCoordinates.Row;

            coordinateList.Insert(position, coordinate);

            this.coordinatesDoc.Changed = true;
        }

        /// <summary>
        /// Appends a point from the owner and scrolls to it. Selecting stays raised meanwhile, so a
        /// selection change caused by the list update is not sent back through PointsSelected.
        /// </summary>
        public void AddPoint(CPCoordinate point)
        {
            this.selecting = true;

            BindingList<CPCoordinate> coordinateList = (BindingList<CPCoordinate>)this.gridCoordinates.DataSource;

            coordinateList.Add(point);

            this.coordinatesDoc.Changed = true;

            this.gridCoordinates.EnsureVisible(coordinateList.Count - 1);

            this.selecting = false;
        }

        public void SelectSeveralCoordinates(List<CPCoordinate> points)
        {
            this.selecting = true;

            // visiblePos stays -1 until the first match. Only then is the grid scrolled to that
            // first matching row and redrawn, so an empty or unmatched list just clears the
            // selection.
            int visiblePos = -1;
            this.gridCoordinates.SelectedItems.Clear();
            foreach (GridEXRow row in this.gridCoordinates.GetRows())
            {
                if (row.DataRow != null)
                {
                    CPCoordinate point = (CPCoordinate)row.DataRow;
                    // Matching is by Guid, not by reference, so a copy of a coordinate selects the
                    // same row. Each row scans the whole list, which gives rows times points
                    // comparisons.
                    if (points.FirstOrDefault((p) => p.Guid == point.Guid) != null)
                    {
                        this.gridCoordinates.SelectedItems.Add(row.Position);
                        if (visiblePos == -1)
                            visiblePos = row.Position;
                    }

                }
            }
            if (visiblePos != -1)
            {
                this.gridCoordinates.EnsureVisible(visiblePos);
                this.gridCoordinates.Refresh();
            }

            this.selecting = false;

        }

        /// <summary>
        /// A null point only clears the selection. Otherwise the work goes to
        /// SelectSeveralCoordinates, which clears selecting itself before this method clears it
        /// again.
        /// </summary>
        public void SelectCoordinate(CPCoordinate point)
        {
            this.selecting = true;
            this.gridCoordinates.SelectedItems.Clear();
            if (point != null)
            {
                List<CPCoordinate> lista = new List<CPCoordinate>();
                lista.Add(point);
                this.SelectSeveralCoordinates(lista);
            }

            this.selecting = false;
        }


        /// <summary>
        /// After confirmation the given points are selected and then deleted through the grid, so
        /// DeletingRecords reports them to the owner. Declining leaves both selection and rows
        /// untouched.
        /// </summary>
        public void RemoveSeveralPoints(List<CPCoordinate> points)
        {
            if (CPUserMessage.ShowQuestion(Bentley.topoGRAPH.EngineViewer.Managers.ManagersStrings.AreYouSureDeletePoints, "", null) == System.Windows.Forms.DialogResult.Yes)
            {
                SelectSeveralCoordinates(points);
                // Delete all the selected rows
                this.gridCoordinates.Delete();
                this.coordinatesDoc.Changed = true;
            }
        }


        /// <summary>
        /// Copies datum, central meridian and both hemispheres from Georreference into the
        /// controls. The meridian goes in as an absolute angle and the hemisphere enums become
        /// SelectedIndex values, so each assignment fires its change handler, which writes the same
        /// value back.
        /// </summary>
        public void SetControlValues()
        {
            foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboDatum.Items)
            {
                DatumTag itemDatum = (DatumTag)item.DataRow;
                if (itemDatum.Datum.Name == this.coordinatesDoc.Georreference.Datum.Name)
                {
                    this.comboDatum.SelectedItem = item;
                    break;
                }
            }

            double centralMeridian = this.coordinatesDoc.Georreference.CentralMeridian.Radian;
            CPAngle angle = new CPAngle(System.Math.Abs(centralMeridian));
            this.editMeridianoCentral.SetValue(angle);
            this.comboEWHemisphere.SelectedIndex = (int)this.coordinatesDoc.Georreference.EWHemisphere;
            this.comboHemisphere.SelectedIndex = (int)this.coordinatesDoc.Georreference.NSHemisphere;
        }

        private void RefreshGrid()
        {
            this.gridCoordinates.Refetch();
        }

        /// <summary>
        /// Public entry point; like RefreshGrid and Refetch it only rereads the bound list.
        /// </summary>
        public void RefreshCoordinatesGrid()
        {
            this.RefreshGrid();
        }

        private void editMeridianoCentral_TextChanged(object sender, EventArgs e)
        {
            // Only the magnitude is stored: an entered -0.5 rad is stored as 0.5, and the sign
            // comes from the east/west combo. An infinite value is not written, and the document
            // is marked changed only after loading ends.
            double MeridianoCentral = System.Math.Abs(editMeridianoCentral.Value.Radian);

            if (MeridianoCentral != double.PositiveInfinity)
            {
                this.coordinatesDoc.Georreference.CentralMeridian.Radian = MeridianoCentral;

                if (!this.loading)
                    this.coordinatesDoc.Changed = true;
            }
        }

        private void editMeridianoCentral_Enter(object sender, EventArgs e)
        {
            // Saves the angle on entry so that Leave can tell whether it changed.
            this.editMeridianoCentral.Tag = new CPAngle(this.editMeridianoCentral.Value);
        }

        private void editMeridianoCentral_Leave(object sender, EventArgs e)
        {
            // An unchanged angle pushes nothing. Otherwise one undo entry with the previous and
            // current values goes on the UndoManager and is announced to the owner. Nothing is
            // pushed when no one listens to PushBasicUndoEvent, and the saved angle is cleared
            // only after a push.
            if (this.editMeridianoCentral.Tag is CPAngle && this.PushBasicUndoEvent != null)
            {
                CPAngle currentAngle = new CPAngle(this.editMeridianoCentral.Value);
                CPAngle previousAngle = this.editMeridianoCentral.Tag as CPAngle;

                if (currentAngle.Equals(previousAngle))
                    return;

                CPControls.UndoRedo.CPUndoEditControl undo = new CPControls.UndoRedo.CPUndoEditControl(this.editMeridianoCentral);
                undo.CurrentValue = currentAngle;
                undo.PreviousValue = previousAngle;

                this.UndoManager.Push(undo);
                if (this.PushBasicUndoEvent != null)
                    this.PushBasicUndoEvent(this, undo);

                this.editMeridianoCentral.Tag = null;
            }
        }

        private void comboEWHemisphere_SelectedItemChanged(object sender, EventArgs e)
        {
            // The east/west choice is written only while the meridian box holds a finite value.
            // The index is cast straight to EWHemisphere, so the item order must match the enum.
            double MeridianoCentral = System.Math.Abs(editMeridianoCentral.Value.Radian);

            if (MeridianoCentral != double.PositiveInfinity)
            {
                this.coordinatesDoc.Georreference.EWHemisphere = (EWHemisphere)comboEWHemisphere.SelectedIndex;

                if (!this.loading)
                    this.coordinatesDoc.Changed = true;
            }
        }

        private void comboHemisphere_SelectedItemChanged(object sender, EventArgs e)
        {
            // Unlike the east/west combo this has no meridian check; the index is cast straight to
            // Hemisphere.
            this.coordinatesDoc.Georreference.NSHemisphere = (Hemisphere)comboHemisphere.SelectedIndex;

            if (!this.loading)
                this.coordinatesDoc.Changed = true;
        }

        private void comboDatum_SelectedItemChanged(object sender, EventArgs e)
        {
            // Replaces the Georreference datum with the one carried by the selected item's
            // DatumTag.
            Janus.Windows.EditControls.UIComboBoxItem item = comboDatum.SelectedItem;
            this.coordinatesDoc.Georreference.Datum = ((DatumTag)item.DataRow).Datum;

            if (!this.loading)
                this.coordinatesDoc.Changed = true;
        }

        private void comboBox_Enter(object sender, EventArgs e)
        {
            // Shared by the three combos: the selection on entry is kept in Tag and compared on
            // leave by HandleComboBoxUndoRedoPush.
            Janus.Windows.EditControls.UIComboBox comboBox = sender as Janus.Windows.EditControls.UIComboBox;
            if (comboBox != null)
                comboBox.Tag = comboBox.SelectedItem;
        }

        private void comboBox_Leave(object sender, EventArgs e)
        {
            HandleComboBoxUndoRedoPush(sender as Janus.Windows.EditControls.UIComboBox);
        }


        // Forward the key pressed to the EditCoordinates object
        private void userControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Child controls pass their key presses on, so KeyDown handlers on this control see
            // them.
            this.OnKeyDown(e);
        }

        /// <summary>
        /// Pushes one combo undo entry when the selection on leave differs from the one stored on
        /// entry. A missing saved selection, an unchanged selection or no PushBasicUndoEvent
        /// subscriber all push nothing. The Tag is not cleared here; the next Enter overwrites it.
        /// </summary>
        private void HandleComboBoxUndoRedoPush(Janus.Windows.EditControls.UIComboBox comboBox)
        {
            Janus.Windows.EditControls.UIComboBoxItem currentValue = null;

            if (comboBox == null)
                return;

            currentValue = comboBox.SelectedItem;

            if (this.PushBasicUndoEvent != null)
            {
                CPControls.UndoRedo.CPUndoComboBox undo = null;
                Janus.Windows.EditControls.UIComboBoxItem previousValue = comboBox.Tag as Janus.Windows.EditControls.UIComboBoxItem;

                if (previousValue == null)
                    return;

                if (previousValue.Equals(currentValue))
                    return;

                undo = new CPControls.UndoRedo.CPUndoComboBox(comboBox);
                undo.PreviousValue = previousValue;
                undo.CurrentValue = currentValue;

                this.UndoManager.Push(undo);
                this.PushBasicUndoEvent(this, undo);
            }
        }


        /// <summary>
        /// Applies the displacement from the move dialog to the whole document, cast to
        /// CPGraphDocTopographic. It then refetches the grid and, for topographic documents,
        /// redraws the plan view. Cancelling the dialog changes nothing.
        /// </summary>
        private void commandTranslate_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgMove dlg = new DlgMove(coordinatesDoc.Settings);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                ((CPGraphDocTopographic)this.coordinatesDoc).Move(dlg.Displacement);
                this.RefreshGrid();
                if (coordinatesDoc.GraphDocType == GraphDocType.Topographic)
                {
                    docView.GraphViewPlan.RefreshScreen(true);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rotates the whole document about the dialog's point by its angle, then refreshes the
        /// grid and plan view the same way as translate.
        /// </summary>
        private void commandRotate_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgRotate dlg = new DlgRotate(coordinatesDoc.Settings);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                ((CPGraphDocTopographic)this.coordinatesDoc).Rotate(dlg.Point, dlg.RotationAngle);
                this.RefreshGrid();
                if (coordinatesDoc.GraphDocType == GraphDocType.Topographic)
                {
                    docView.GraphViewPlan.RefreshScreen(true);
                }
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Passes the dialog's start number and step to the document's Renumber, then refetches and
        /// redraws as translate does.
        /// </summary>
        private void commandRenumber_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgRenumber dlg = new DlgRenumber();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                this.coordinatesDoc.Renumber(dlg.StartNumber, dlg.Step);
                this.RefreshGrid();
                if (coordinatesDoc.GraphDocType == GraphDocType.Topographic)
                {
                    docView.GraphViewPlan.RefreshScreen(true);
                }
                this.Cursor = Cursors.Default;
            }
        }

        private void commandReplaceCodes_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Replacement uses the description codes from the application's surveying settings.
            // The grid is refetched and the document marked changed only when
            // ReplaceDescriptionCodes returns true.
            if (CPUserMessage.ShowQuestion(CPTG3DStrings.Want_to_replace_codes, "", null) == System.Windows.Forms.DialogResult.Yes)
            {
                if (this.coordinatesDoc.ReplaceDescriptionCodes(AppCfg.Instance.AppSettings.SurveyingSettings.DescriptionCodes))
                {
                    this.RefreshGrid();
                    this.coordinatesDoc.Changed = true;
                }
            }
        }

        private void commandSearchByCoordinates_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Duplicates are found at the document's coordinate and elevation precisions and
            // selected in the grid; an empty result shows a warning instead. The wait cursor is
            // reset afterwards.
            List<CPCoordinate> list = this.coordinatesDoc.CoordinatePoints.GetRepeatedByCoordinates(this.coordinatesDoc.Settings.CoordinatePrecision,
                                                                                                     this.coordinatesDoc.Settings.ElevationPrecision);
            if (list.Count == 0)
                CPUserMessage.Show(EditCoordinatesStrings.NoRepeatedCoordinates, MessageType.Warning);
            else
            {
                this.SelectSeveralCoordinates(list);
            }
            this.Cursor = Cursors.Default;
        }

        private void commandSearchByName_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Same flow as the coordinate search, keyed on repeated names.
            List<CPCoordinate> list = this.coordinatesDoc.CoordinatePoints.GetRepeatedByName();
            if (list.Count == 0)
                CPUserMessage.Show(EditCoordinatesStrings.NoRepeatedName, MessageType.Warning);
            else
            {
                this.SelectSeveralCoordinates(list);
            }
            this.Cursor = Cursors.Default;
        }

        private void commandReportArea_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            CPGraphDocTopographic topographicDoc = (CPGraphDocTopographic)this.coordinatesDoc;
            // Each report command opens a modal preview with its own CPReportType, passing the
            // document twice and this control.
            var form = new Bentley.topoGRAPH.Reporting.DlgReportingPreview(coordinatesDoc, coordinatesDoc, Bentley.topoGRAPH.Reporting.CPReportType.Area, this);
            form.ShowDialog();
        }

        private void commandreportCoordinates_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            var form = new Bentley.topoGRAPH.Reporting.DlgReportingPreview(coordinatesDoc, coordinatesDoc, Bentley.topoGRAPH.Reporting.CPReportType.Coordinates, this);
            form.ShowDialog();
        }

        private void commandReportAzimuthDistance_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            CPGraphDocTopographic topographicDoc = (CPGraphDocTopographic)this.coordinatesDoc;
            var form = new Bentley.topoGRAPH.Reporting.DlgReportingPreview(coordinatesDoc, coordinatesDoc, Bentley.topoGRAPH.Reporting.CPReportType.AzimuthDistance, this);
            form.ShowDialog();
        }

        private void commandSettings_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Opens the surveying options with the document settings, project settings and plan
            // view. The dialog is disposed once it closes, and its result is not read.
            Bentley.topoGRAPH.Dialogs.Surveying.DlgSurveyingOptions dlg = new Bentley.topoGRAPH.Dialogs.Surveying.DlgSurveyingOptions(coordinatesDoc.Settings, coordinatesDoc.CurrentProjectDoc.Settings, docView.GraphViewPlan, false, false, false, true);
            dlg.ShowDialog();
            dlg.Dispose();
        }

        private void commandAdjustCoordinates_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The adjustment works on a new topographic document in the same project, filled with
            // copies of each coordinate and of the georeference frame, so the points in this
            // document stay as they are.
            CPGraphDocTopographic projectTopDoc = new CPGraphDocTopographic(this.coordinatesDoc.CurrentProjectDoc, "name", "description", this.coordinatesDoc.CurrentProjectDoc.Settings, null, 0);

            // Names already used by topographic documents in the project are passed to the dialog.
            List<string> listNames = this.coordinatesDoc.CurrentProjectDoc.GetExistingNames(GraphDocType.Topographic);

            foreach (CPCoordinate coordinate in this.coordinatesDoc.CoordinatePoints)
            {
                projectTopDoc.CoordinatePoints.Add(new CPCoordinate(coordinate));
            }

            projectTopDoc.Georreference = new CPGeoReferenceFrame(this.coordinatesDoc.Georreference);

            DlgCoordinateAdjustment dlgAdjustment = new DlgCoordinateAdjustment(projectTopDoc, this.coordinatesDoc.CurrentProjectDoc.Folder, listNames);

            // If there are no known distances in the doc, the OK button will be disabled
            if (!dlgAdjustment.InitializationAborted)
            {
                // A dialog that aborted during construction is never shown. DocumentCreated is
                // raised only on OK and only when the dialog reports
                // coordinateAdjustmentPerformed; in every other case the new document is dropped.
                DialogResult res = dlgAdjustment.ShowDialog();
                if (res == DialogResult.OK)
                {
                    if (dlgAdjustment.coordinateAdjustmentPerformed && this.DocumentCreated != null)
                    {
                        this.DocumentCreated(this, new DocumentCreatedEventArgs(projectTopDoc));
                    }
                }
            }
        }

        private void UndoManager_OnAfterUndoRedo(CPControls.UndoRedo.CPUndoBasic action, CPControls.UndoRedo.ActionType type)
        {
        }

        private void commandUndo_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Undo();
        }

        private void commandRedo_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Redo();
        }

        #region UNDO-REDO
        /// <summary>
        /// Wraps the grid in a grid undo entry and hands it to the owner; no undo stack is kept
        /// here.
        /// </summary>
        private void GridPush(CPGridEX grid)
        {
            if (this.PushGridEvent != null)
            {
                this.PushGridEvent(this, new Bentley.topoGRAPH.Dialogs.UndoRedo.CPUndoTypeGrid(grid, null));
            }
        }

        /// <summary>
        /// Undo and redo only raise events; the owner performs them and reports back through
        /// CheckUndoRedoButtons.
        /// </summary>
        protected override void Undo()
        {
            if (this.UndoEvent != null)
            {
                this.UndoEvent(this);
            }
        }

        protected override void Redo()
        {
            if (this.RedoEvent != null)
            {
                this.RedoEvent(this);
            }
        }

        /// <summary>
        /// Maps the owner's undo and redo availability onto the two toolbar buttons.
        /// </summary>
        public override void CheckUndoRedoButtons(bool hasUndo, bool hasRedo)
        {
            this.commandUndo.Enabled = hasUndo ? InheritableBoolean.True : InheritableBoolean.False;
            this.commandRedo.Enabled = hasRedo ? InheritableBoolean.True : InheritableBoolean.False;
        }
        #endregion
        /// <summary>
        /// For topographic and control-point documents, the area and azimuth-distance items are
        /// hidden each time the report menu opens. No code here shows them again.
        /// </summary>
        private void commandReport_Popup(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Solo mostrar el botón si es un entorno topográfico no habilitar
            if (coordinatesDoc.GraphDocType == GraphDocType.Topographic || coordinatesDoc.GraphDocType == GraphDocType.ControlPoints)
            {
                this.commandReportAzimuthDistance.Visible = InheritableBoolean.False;
                this.commandReportArea.Visible = InheritableBoolean.False;
            }
        }

        #endregion
    }
}
