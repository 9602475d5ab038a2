using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class EditGeodetic : EditControlParent
    {
        #region Members

        // Document To Edit
        private CPGraphic.Document.CPGraphDocGeodetic geodeticDoc;

        // Project View to Update when the Coordinates Change
        private Bentley.topoGRAPH.EngineViewer.CPDocView docView;

        private bool loading;
        private bool gridGeodeticsChanged;

        private string angleFormatString;

        #region Events

        public new event UndoEventHandler UndoEvent;
        public new event RedoEventHandler RedoEvent;
        public new event PushGridEventHandler PushGridEvent;
        public new event PushBasicUndoEventHandler PushBasicUndoEvent;

        #endregion

        #endregion

        #region Properties

        public CPControls.CPGridEX Grid
        {
            get { return this.gridGeodetics; }
        }

        public List<Janus.Windows.GridEX.GridEXColumn> GridProperties { get; set; }

        #endregion

        #region Constructor

        protected EditGeodetic()
        {
            this.InitializeComponent();
            this.geodeticDoc = null;
            this.angleFormatString = "D3";
            this.loading = true;
        }


        public EditGeodetic(CPGraphic.Document.CPGraphDocGeodetic doc, Bentley.topoGRAPH.EngineViewer.CPDocView dView)
        {
            this.InitializeComponent();
            this.geodeticDoc = doc;
            angleFormatString = "D" + ((CPGraphic.Document.CPGraphDoc)doc).Settings.AngularPrecision;
            this.docView = dView;
            this.loading = true;
        }

        #endregion

        #region Private Methods

        #region Population

        private void EditGeodetic_Load(object sender, EventArgs e)
        {
            this.PopulateEWComboHemisphere();
            this.PopulateComboHemisphere();
            PopulateComboDatum();

            if (this.geodeticDoc.Georreference != null && this.geodeticDoc.Georreference.Datum.Name == "" &&
                this.geodeticDoc.Georreference.CentralMeridian.Radian == Double.PositiveInfinity)
            {
                // Undefiend Case: Put the Default Caracteristics to the UI
                this.comboEWHemisphere.SelectedIndex = 0;

                // Then Take ItemData = 1 -> South (Brasil)
                this.comboHemisphere.SelectedIndex = 1;

                foreach (Janus.Windows.EditControls.UIComboBoxItem comboItem in this.comboDatum.Items)
                {
                    Bentley.topoGRAPH.Dialogs.Surveying.DatumTag dtTag = (Bentley.topoGRAPH.Dialogs.Surveying.DatumTag) comboItem.DataRow;
                    if (dtTag.Datum.Guid.ToString() == TortaTix.Surveying.GeoDatum.CPDatum.GuidSIRGAS2000.ToString())
                    {
                        this.comboDatum.SelectedItem = comboItem;
                        break;
                    }
                }
            }
            else if (this.geodeticDoc.Georreference != null)
            {
                foreach (Janus.Windows.EditControls.UIComboBoxItem comboItem in this.comboDatum.Items)
                {
                    Bentley.topoGRAPH.Dialogs.Surveying.DatumTag dtTag = (Bentley.topoGRAPH.Dialogs.Surveying.DatumTag)comboItem.DataRow;
                    if(dtTag.Datum.Name == this.geodeticDoc.Georreference.Datum.Name)
                    {
                        this.comboDatum.SelectedItem = comboItem;
                        break;
                    }
                }

                double angle = this.geodeticDoc.Georreference.CentralMeridian.Radian;
                TortaTix.General.CPAngle angleValue = new TortaTix.General.CPAngle(Math.Abs(angle));
                this.editMeridianoCentral.SetValue(angleValue);

                this.comboEWHemisphere.SelectedIndex = (int)this.geodeticDoc.Georreference.EWHemisphere;
                this.comboHemisphere.SelectedIndex = (int)this.geodeticDoc.Georreference.NSHemisphere;
            }

            this.gridGeodetics.AutomaticSort = false;
            this.gridGeodetics.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;

            this.CreateGrid();
            this.gridGeodetics.PushUndoEvent += new CPControls.CPGridEX.GridPushUndoEventHandler(GridPush);
            this.commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.False;

            if (this.geodeticDoc.Georreference != null)
                this.SetControlValues();
            this.loading = false;
        }

        private void PopulateEWComboHemisphere()
        {
            this.comboEWHemisphere.DataSource = Bentley.topoGRAPH.Dialogs.Surveying.EWHemisphereTag.GetEWHemisphereList();
            this.comboEWHemisphere.DisplayMember = "HemisphereName";
            this.comboEWHemisphere.ValueMember = "Val";
        }

        private void PopulateComboHemisphere()
        {
            this.comboHemisphere.DataSource = Bentley.topoGRAPH.Dialogs.Surveying.NSHemisphereTag.GetNSHemisphereList();
            this.comboHemisphere.DisplayMember = "HemisphereName";
            this.comboHemisphere.ValueMember = "Val";
        }
        
        private void PopulateComboDatum()
        {
            this.comboDatum.DataSource = Bentley.topoGRAPH.Dialogs.Surveying.DatumTag.GetDatumList(AppCfg.Instance.DatumFilePath);
            this.comboDatum.DisplayMember = "DatumName";
            this.comboDatum.ValueMember = "Val";
        }
        
        private void CreateGrid()
        {
            this.GridProperties = new List<Janus.Windows.GridEX.GridEXColumn>();

            this.gridGeodetics.SetDataBinding(this.geodeticDoc.GeodeticPoints, null);

            // Set Columns Style
            this.gridGeodetics.RetrieveStructure();
            // -------------------
            int columnIndex = 0;

            GridProperties.Add(gridGeodetics.SetTextColumn("Name", EditGeodeticStrings.Name, columnIndex++, 130, true, false, Janus.Windows.GridEX.EditType.TextBox));
            GridProperties.Add(gridGeodetics.SetTextColumn("Description", EditGeodeticStrings.Description, columnIndex++, 130, true, false, Janus.Windows.GridEX.EditType.TextBox));
            GridProperties.Add(gridGeodetics.SetAngleColumn("Latitude", EditGeodeticStrings.StringLatitude, columnIndex++, 90, this.geodeticDoc.Settings.AngularUnits,
                                                            6, true, false, Janus.Windows.GridEX.EditType.TextBox));
            GridProperties.Add(gridGeodetics.SetAngleColumn("Longitude", EditGeodeticStrings.StringLongitude, columnIndex++, 90, this.geodeticDoc.Settings.AngularUnits,
                                                            6, true, false, Janus.Windows.GridEX.EditType.TextBox));
            GridProperties.Add(gridGeodetics.SetDimensionColumn("Altitude", EditGeodeticStrings.Altitude, columnIndex++, 90, this.geodeticDoc.Settings.ElevationPrecision,
                                                            true, false, Janus.Windows.GridEX.EditType.TextBox));

            // Propiedades de ultima sesión
            this.gridGeodetics.SetGridColumnsProperties(this.geodeticDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.geodeticDoc.Guid.ToString() + "_gridGeodetics"), GridProperties);
        }
        
        private void Refetch()
        {
            this.gridGeodetics.Refetch();
        }
        
        #endregion
        
        #region Grid Layout

        private void SaveGeodeticsGridExColumnsProperties()
        {
            if (this.gridGeodeticsChanged)
            {
                this.geodeticDoc.CurrentProjectDoc.SaveGridExColumnsProperties(this.geodeticDoc.Guid + "_gridGeodetics", this.gridGeodetics.GetGridColumnsProperties());
                this.gridGeodetics.SetGridColumnsProperties(this.geodeticDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.geodeticDoc.Guid.ToString() + "_gridGeodetics"), GridProperties);

                this.gridGeodeticsChanged = false;
            }
        }

        private void gridGeodetics_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            this.gridGeodeticsChanged = true;
            this.SaveGeodeticsGridExColumnsProperties();
        }

        private void gridGeodetics_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            this.gridGeodeticsChanged = true;
        }

        private void gridGeodetics_Leave(object sender, EventArgs e)
        {
            this.SaveGeodeticsGridExColumnsProperties();
        }

        #endregion

        #region Grid Points

        private void gridContextMenu_Popup(object sender, EventArgs e)
        {
            if (this.gridGeodetics.SelectedItems.Count == 0 || this.gridGeodetics.CurrentRow.RowType == Janus.Windows.GridEX.RowType.NewRecord)
            {
                this.commandInsertPoint.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                this.commandDeletePoints.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                this.commandUnselectAll.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                this.commandInsertPoint.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                this.commandDeletePoints.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                this.commandUnselectAll.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
        }
        
        private void commandInsertPoint_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.InsertPoint();
        }

        private void commandDeletePoints_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.gridGeodetics.Delete();
        }

        private void commandSelectAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            for (int i = 0; i < this.gridGeodetics.RowCount; i++)
                this.gridGeodetics.SelectedItems.Add(i);
        }

        private void commandUnselectAll_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.gridGeodetics.SelectedItems.Clear();
        }

        private void CommandExportCSV_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            string filename = null;
            this.gridGeodetics.ExportToCSV(ref filename);
        }

        private void commandCopy_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.gridGeodetics.Copy();
        }
        
        private void commandPaste_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.gridGeodetics.Paste();
        }
        
        private void gridGeodetics_GetNewRow(object sender, Janus.Windows.GridEX.GetNewRowEventArgs e)
        {
            e.NewRow = new TortaTix.Surveying.Coordinates.CPGeodeticPoint();
        }

        private void gridGeodetics_CellUpdated(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            this.geodeticDoc.Changed = true;
        }

        private void gridGeodetics_RecordsDeleted(object sender, EventArgs e)
        {
            this.geodeticDoc.Changed = true;
        }

        private void gridGeodetics_UpdatingCell(object sender, Janus.Windows.GridEX.UpdatingCellEventArgs e)
        {
            if (e.Value == null)
                return;

            string msg = "";

            if (e.Column.Key == "Latitude" || e.Column.Key == "Longitude")
            {
                string value = e.Value.ToString();

                for (int i = value.Length - 1; i >= 0; i--)
                {
                    if ((value[i] < '0' || value[i] > '9') &&
                        (value[i] != '.' && value[i] != '"' && value[i] != '\'' && value[i] != '°' && value[i] != ','))
                    {
                        msg = EditGeodeticStrings.InvalidCharDetected;
                    }
                }
            }

            if (msg.Length > 0)
            {
                SysaNix.CPUserMessage.Show(msg, SysaNix.MessageType.Message);
                e.Cancel = true;
            }
        }

        private void gridGeodetics_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert)
                this.InsertPoint();

            base.OnKeyDown(e);
        }

        #endregion

        #region Update UI Values

        public void SetControlValues()
        {
            // Set Datum
            foreach (Janus.Windows.EditControls.UIComboBoxItem comboItem in this.comboDatum.Items)
            {
                Bentley.topoGRAPH.Dialogs.Surveying.DatumTag dtTag = (Bentley.topoGRAPH.Dialogs.Surveying.DatumTag)comboItem.DataRow;
                if (dtTag.Datum.Name == this.geodeticDoc.Georreference.Datum.Name)
                {
                    this.comboDatum.SelectedItem = comboItem;
                    break;
                }
            }

            double angle = this.geodeticDoc.Georreference.CentralMeridian.Radian;
            TortaTix.General.CPAngle angleValue = new TortaTix.General.CPAngle(Math.Abs(angle));
            this.editMeridianoCentral.SetValue(angleValue);

            this.comboEWHemisphere.SelectedIndex = (int)this.geodeticDoc.Georreference.EWHemisphere;
            this.comboHemisphere.SelectedIndex = (int)this.geodeticDoc.Georreference.NSHemisphere;
        }

        private void RefreshGrid()
        {
            this.gridGeodetics.Refetch();
        }

        private void SelectSeveralCoordinates(List<TortaTix.Surveying.Coordinates.CPGeodeticPoint> points)
        {
            int idx = -1;

            this.gridGeodetics.SelectedItems.Clear();

            foreach (Janus.Windows.GridEX.GridEXRow row in this.gridGeodetics.GetRows())
            {
                if (row.DataRow != null)
                {
                    TortaTix.Surveying.Coordinates.CPGeodeticPoint point = (TortaTix.Surveying.Coordinates.CPGeodeticPoint)row.DataRow;
                    if (points.FirstOrDefault(p => p.Guid == point.Guid) != null)
                    {
                        this.gridGeodetics.SelectedItems.Add(row.Position);
                        if (idx == -1)
                            idx = row.Position;
                    }
                }
            }

            if (idx != -1)
                this.gridGeodetics.EnsureVisible(idx);
        }
        
        private void InsertPoint()
        {
            // No Inserta si la fila actual es la nueva.
            if (this.gridGeodetics.CurrentRow.RowType == Janus.Windows.GridEX.RowType.NewRecord && this.gridGeodetics.CurrentRow.DataRow == null)
                return;

            // Primero actualiza cualquier cambio antes de insertar
            if (!this.gridGeodetics.UpdateData())
                return;

            //Create a new Point
            BindingList<TortaTix.Surveying.Coordinates.CPGeodeticPoint> list = (BindingList<TortaTix.Surveying.Coordinates.CPGeodeticPoint>)this.gridGeodetics.DataSource;

            TortaTix.Surveying.Coordinates.CPGeodeticPoint newPoint = new TortaTix.Surveying.Coordinates.CPGeodeticPoint();

            int pos = this.gridGeodetics.Row;
            list.Insert(pos, newPoint);

            this.geodeticDoc.Changed = true;
        }
        
        #endregion

        #region UI Georreference Events

        private void editMeridianoCentral_TextChanged(object sender, EventArgs e)
        {
            double absMeridian = Math.Abs(this.editMeridianoCentral.Value.Radian);

            if (absMeridian != Double.PositiveInfinity && this.geodeticDoc.Georreference.CentralMeridian.Radian != absMeridian)
            {
                this.geodeticDoc.Georreference.CentralMeridian.Radian = absMeridian;
                this.geodeticDoc.Changed = true;
            }
        }

        private void editMeridianoCentral_Enter(object sender, EventArgs e)
        {
            this.editMeridianoCentral.Tag = new TortaTix.General.CPAngle(editMeridianoCentral.Value);
        }

        private void editMeridianoCentral_Leave(object sender, EventArgs e)
        {
            if (this.editMeridianoCentral.Tag is TortaTix.General.CPAngle && this.PushBasicUndoEvent != null)
            {
                TortaTix.General.CPAngle valor = new TortaTix.General.CPAngle(this.editMeridianoCentral.Value);
                TortaTix.General.CPAngle valorAnt = this.editMeridianoCentral.Tag as TortaTix.General.CPAngle;

                if (valor.Equals(valorAnt))
                    return;

                CPControls.UndoRedo.CPUndoEditControl undo = new CPControls.UndoRedo.CPUndoEditControl(this.editMeridianoCentral);

                undo.CurrentValue = valor;
                undo.PreviousValue = valorAnt;

                UndoManager.Push(undo);

                this.PushBasicUndoEvent(this, undo);

                this.editMeridianoCentral.Tag = null;
            }
        }

        private void comboEWHemisphere_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!loading && ((int)this.geodeticDoc.Georreference.EWHemisphere) != this.comboEWHemisphere.SelectedIndex)
            {
                this.geodeticDoc.Georreference.EWHemisphere = (TortaTix.Surveying.Configurations.EWHemisphere)this.comboEWHemisphere.SelectedIndex;
                this.geodeticDoc.Changed = true;
            }
        }

        private void comboHemisphere_SelectedItemChanged(object sender, EventArgs e)
        {
            this.geodeticDoc.Georreference.NSHemisphere = (TortaTix.Surveying.GeoDatum.Hemisphere)this.comboHemisphere.SelectedIndex; 

            if(!loading)
                this.geodeticDoc.Changed = true;
        }

        private void comboDatum_SelectedItemChanged(object sender, EventArgs e)
        {
            Janus.Windows.EditControls.UIComboBoxItem comboItem = this.comboDatum.SelectedItem;
            Bentley.topoGRAPH.Dialogs.Surveying.DatumTag dtu = (Bentley.topoGRAPH.Dialogs.Surveying.DatumTag)comboItem.DataRow;

            this.geodeticDoc.Georreference.Datum = dtu.Datum;

            if(!loading)
                this.geodeticDoc.Changed = true;
        }

        #endregion

        #region UI Others Events

        private void commandRenumber_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgRenumber dlg = new DlgRenumber();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                this.geodeticDoc.Renumber(dlg.StartNumber, dlg.Step);
                this.RefreshGrid();
                this.docView.GraphViewPlan.RefreshScreen(true);
                this.Cursor = Cursors.Default;
            }
        }

        private void commandSearchByName_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            List<TortaTix.Surveying.Coordinates.CPGeodeticPoint> points = this.geodeticDoc.GeodeticPoints.GetRepeatedByName();

            if (points.Count == 0)
                SysaNix.CPUserMessage.Show(EditCoordinatesStrings.NoRepeatedName, SysaNix.MessageType.Message);
            else
                this.SelectSeveralCoordinates(points);

            this.Cursor = Cursors.Default;
        }

        private void commandByCoordinates_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            List<TortaTix.Surveying.Coordinates.CPGeodeticPoint> points = this.geodeticDoc.GeodeticPoints.GetRepeatedByCoordinates(this.geodeticDoc.Settings.AngularPrecision,
                                                                                                                                        this.geodeticDoc.Settings.ElevationPrecision);

            if (points.Count == 0)
                SysaNix.CPUserMessage.Show(EditCoordinatesStrings.NoRepeatedCoordinates, SysaNix.MessageType.Message);
            else
                this.SelectSeveralCoordinates(points);

            this.Cursor = Cursors.Default;
        }

        private void commandReportCoordinates_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            Bentley.topoGRAPH.Reporting.DlgReportingPreview dlg = new Bentley.topoGRAPH.Reporting.DlgReportingPreview(this.geodeticDoc, this.geodeticDoc,
                                                                                                                       Bentley.topoGRAPH.Reporting.CPReportType.Coordinates, this);
            dlg.ShowDialog();
        }
        
        #endregion

        #region Base Undo/Redo

        private void commandUndo_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Undo();
        }

        private void commandRedo_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Redo();
        }

        private void GridPush(CPControls.CPGridEX grid)
        {
            if (this.PushGridEvent != null)
                this.PushGridEvent(this, new Dialogs.UndoRedo.CPUndoTypeGrid(grid, null));
        }

        protected override void Undo()
        {
            if (this.UndoEvent != null)
                this.UndoEvent(this);
        }

        protected override void Redo()
        {
            if (this.RedoEvent != null)
                this.RedoEvent(this);
        }

        public override void CheckUndoRedoButtons(bool hasUndo, bool hasRedo)
        {
            if (hasUndo == true)
                commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            else
                commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.False;

            if (hasRedo == true)
                commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            else
                commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
        }

        #endregion

        #endregion

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditGeodetic));
            this.labelHemisphere = new System.Windows.Forms.Label();
            this.comboHemisphere = new Janus.Windows.EditControls.UIComboBox();
            this.comboEWHemisphere = new Janus.Windows.EditControls.UIComboBox();
            this.comboDatum = new Janus.Windows.EditControls.UIComboBox();
            this.labelDatum = new System.Windows.Forms.Label();
            this.labelMeridianoCentral = new System.Windows.Forms.Label();
            this.editMeridianoCentral = new CPControls.CPAngleEditBox();
            this.gridGeodetics = new CPControls.CPGridEX();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.gridContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.commandInsertPoint1 = new Janus.Windows.UI.CommandBars.UICommand("commandInsertPoint");
            this.commandDeletePoints1 = new Janus.Windows.UI.CommandBars.UICommand("commandDeletePoints");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.CommandExportCSV1 = new Janus.Windows.UI.CommandBars.UICommand("CommandExportCSV");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSelectAll1 = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAll");
            this.commandUnselectAll1 = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectAll");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandCopy1 = new Janus.Windows.UI.CommandBars.UICommand("commandCopy");
            this.commandPaste1 = new Janus.Windows.UI.CommandBars.UICommand("commandPaste");
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandUndo1 = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo1 = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandRenumber1 = new Janus.Windows.UI.CommandBars.UICommand("commandRenumber");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSearch1 = new Janus.Windows.UI.CommandBars.UICommand("commandSearch");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandInsertPoint = new Janus.Windows.UI.CommandBars.UICommand("commandInsertPoint");
            this.commandDeletePoints = new Janus.Windows.UI.CommandBars.UICommand("commandDeletePoints");
            this.commandSelectAll = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAll");
            this.commandUnselectAll = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectAll");
            this.CommandExportCSV = new Janus.Windows.UI.CommandBars.UICommand("CommandExportCSV");
            this.commandCopy = new Janus.Windows.UI.CommandBars.UICommand("commandCopy");
            this.commandPaste = new Janus.Windows.UI.CommandBars.UICommand("commandPaste");
            this.commandRenumber = new Janus.Windows.UI.CommandBars.UICommand("commandRenumber");
            this.commandSearch = new Janus.Windows.UI.CommandBars.UICommand("commandSearch");
            this.commandSearchByName1 = new Janus.Windows.UI.CommandBars.UICommand("commandSearchByName");
            this.commandByCoordinates1 = new Janus.Windows.UI.CommandBars.UICommand("commandByCoordinates");
            this.commandSearchByName = new Janus.Windows.UI.CommandBars.UICommand("commandSearchByName");
            this.commandByCoordinates = new Janus.Windows.UI.CommandBars.UICommand("commandByCoordinates");
            this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandReportCoordinates1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportCoordinates");
            this.commandReportCoordinates = new Janus.Windows.UI.CommandBars.UICommand("commandReportCoordinates");
            this.commandUndo = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.gridGeodetics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelHemisphere
            // 
            resources.ApplyResources(this.labelHemisphere, "labelHemisphere");
            this.labelHemisphere.Name = "labelHemisphere";
            // 
            // comboHemisphere
            // 
            this.comboHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboHemisphere.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboHemisphere, "comboHemisphere");
            this.comboHemisphere.Name = "comboHemisphere";
            this.comboHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.comboHemisphere.SelectedItemChanged += new EventHandler(this.comboHemisphere_SelectedItemChanged);
            this.comboHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // comboEWHemisphere
            // 
            this.comboEWHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboEWHemisphere.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboEWHemisphere, "comboEWHemisphere");
            this.comboEWHemisphere.Name = "comboEWHemisphere";
            this.comboEWHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.comboEWHemisphere.SelectedIndexChanged += new EventHandler(this.comboEWHemisphere_SelectedIndexChanged);
            this.comboEWHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // comboDatum
            // 
            this.comboDatum.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.comboDatum.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboDatum, "comboDatum");
            this.comboDatum.Name = "comboDatum";
            this.comboDatum.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.comboDatum.SelectedItemChanged += new EventHandler(this.comboDatum_SelectedItemChanged);
            this.comboDatum.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // labelDatum
            // 
            resources.ApplyResources(this.labelDatum, "labelDatum");
            this.labelDatum.Name = "labelDatum";
            // 
            // labelMeridianoCentral
            // 
            resources.ApplyResources(this.labelMeridianoCentral, "labelMeridianoCentral");
            this.labelMeridianoCentral.Name = "labelMeridianoCentral";
            // 
            // editMeridianoCentral
            // 
            this.editMeridianoCentral.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editMeridianoCentral.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editMeridianoCentral.Decimals = 0;
            resources.ApplyResources(this.editMeridianoCentral, "editMeridianoCentral");
            this.editMeridianoCentral.Name = "editMeridianoCentral";
            this.editMeridianoCentral.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editMeridianoCentral.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editMeridianoCentral.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editMeridianoCentral.TextChanged += new EventHandler(this.editMeridianoCentral_TextChanged);
            this.editMeridianoCentral.Enter += new EventHandler(this.editMeridianoCentral_Enter);
            this.editMeridianoCentral.Leave += new EventHandler(this.editMeridianoCentral_Leave);
            // 
            // gridGeodetics
            // 
            this.gridGeodetics.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridGeodetics.AllowCardSizing = false;
            this.gridGeodetics.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridGeodetics.AlternatingColors = true;
            resources.ApplyResources(this.gridGeodetics, "gridGeodetics");
            this.gridGeodetics.AutomaticSort = false;
            this.gridGeodetics.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.gridGeodetics.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.RowOnly;
            this.gridGeodetics.ConfigName = null;
            this.commandManager.SetContextMenu(this.gridGeodetics, this.gridContextMenu);
            this.gridGeodetics.GroupByBoxVisible = false;
            this.gridGeodetics.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridGeodetics.Name = "gridGeodetics";
            this.gridGeodetics.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.MoveToNewRecord;
            this.gridGeodetics.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridGeodetics.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.gridGeodetics.RecordNavigator = true;
            this.gridGeodetics.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.gridGeodetics.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridGeodetics.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gridGeodetics.SettingsKey = "GridGeodetics";
            this.gridGeodetics.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridGeodetics.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.gridGeodetics.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridGeodetics_GetNewRow);
            this.gridGeodetics.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridGeodetics_ColumnMoved);
            this.gridGeodetics.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridGeodetics_CellUpdated);
            this.gridGeodetics.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.gridGeodetics_UpdatingCell);
            this.gridGeodetics.RecordsDeleted += new EventHandler(this.gridGeodetics_RecordsDeleted);
            this.gridGeodetics.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridGeodetics_SizingColumn);
            this.gridGeodetics.KeyDown += new KeyEventHandler(this.gridGeodetics_KeyDown);
            this.gridGeodetics.Leave += new EventHandler(this.gridGeodetics_Leave);
            // 
            // commandManager
            // 
            this.commandManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandManager, "commandManager");
            this.commandManager.BottomRebar = this.BottomRebar1;
            this.commandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
            this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandInsertPoint,
            this.commandDeletePoints,
            this.commandSelectAll,
            this.commandUnselectAll,
            this.CommandExportCSV,
            this.commandCopy,
            this.commandPaste,
            this.commandRenumber,
            this.commandSearch,
            this.commandSearchByName,
            this.commandByCoordinates,
            this.commandReport,
            this.commandReportCoordinates,
            this.commandUndo,
            this.commandRedo});
            this.commandManager.ContainerControl = this;
            this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.gridContextMenu});
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("f92902b2-eaac-41f0-874d-c5b816accbc9");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // gridContextMenu
            // 
            this.gridContextMenu.CommandManager = this.commandManager;
            this.gridContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandInsertPoint1,
            this.commandDeletePoints1,
            this.Separator1,
            this.CommandExportCSV1,
            this.Separator2,
            this.commandSelectAll1,
            this.commandUnselectAll1,
            this.Separator3,
            this.commandCopy1,
            this.commandPaste1});
            resources.ApplyResources(this.gridContextMenu, "gridContextMenu");
            this.gridContextMenu.Popup += new EventHandler(this.gridContextMenu_Popup);
            // 
            // commandInsertPoint1
            // 
            resources.ApplyResources(this.commandInsertPoint1, "commandInsertPoint1");
            this.commandInsertPoint1.Name = "commandInsertPoint1";
            // 
            // commandDeletePoints1
            // 
            resources.ApplyResources(this.commandDeletePoints1, "commandDeletePoints1");
            this.commandDeletePoints1.Name = "commandDeletePoints1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // CommandExportCSV1
            // 
            resources.ApplyResources(this.CommandExportCSV1, "CommandExportCSV1");
            this.CommandExportCSV1.Name = "CommandExportCSV1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // commandSelectAll1
            // 
            resources.ApplyResources(this.commandSelectAll1, "commandSelectAll1");
            this.commandSelectAll1.Name = "commandSelectAll1";
            // 
            // commandUnselectAll1
            // 
            resources.ApplyResources(this.commandUnselectAll1, "commandUnselectAll1");
            this.commandUnselectAll1.Name = "commandUnselectAll1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // 
            // commandCopy1
            // 
            resources.ApplyResources(this.commandCopy1, "commandCopy1");
            this.commandCopy1.Name = "commandCopy1";
            // 
            // commandPaste1
            // 
            resources.ApplyResources(this.commandPaste1, "commandPaste1");
            this.commandPaste1.Name = "commandPaste1";
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // toolBar
            // 
            this.toolBar.CommandManager = this.commandManager;
            this.toolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandUndo1,
            this.commandRedo1,
            this.Separator7,
            this.commandRenumber1,
            this.Separator4,
            this.commandSearch1,
            this.Separator5,
            this.commandReport1,
            this.Separator6});
            this.toolBar.FullRow = true;
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Name = "toolBar";
            this.toolBar.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.toolBar.Wrappable = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // commandUndo1
            // 
            resources.ApplyResources(this.commandUndo1, "commandUndo1");
            this.commandUndo1.Name = "commandUndo1";
            // 
            // commandRedo1
            // 
            resources.ApplyResources(this.commandRedo1, "commandRedo1");
            this.commandRedo1.Name = "commandRedo1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator7, "Separator7");
            this.Separator7.Name = "Separator7";
            // 
            // commandRenumber1
            // 
            resources.ApplyResources(this.commandRenumber1, "commandRenumber1");
            this.commandRenumber1.Name = "commandRenumber1";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // 
            // commandSearch1
            // 
            resources.ApplyResources(this.commandSearch1, "commandSearch1");
            this.commandSearch1.Name = "commandSearch1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator5, "Separator5");
            this.Separator5.Name = "Separator5";
            // 
            // commandReport1
            // 
            resources.ApplyResources(this.commandReport1, "commandReport1");
            this.commandReport1.Name = "commandReport1";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator6, "Separator6");
            this.Separator6.Name = "Separator6";
            // 
            // commandInsertPoint
            // 
            resources.ApplyResources(this.commandInsertPoint, "commandInsertPoint");
            this.commandInsertPoint.Name = "commandInsertPoint";
            this.commandInsertPoint.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandInsertPoint_Click);
            // 
            // commandDeletePoints
            // 
            resources.ApplyResources(this.commandDeletePoints, "commandDeletePoints");
            this.commandDeletePoints.Name = "commandDeletePoints";
            this.commandDeletePoints.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeletePoints_Click);
            // 
            // commandSelectAll
            // 
            resources.ApplyResources(this.commandSelectAll, "commandSelectAll");
            this.commandSelectAll.Name = "commandSelectAll";
            this.commandSelectAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSelectAll_Click);
            // 
            // commandUnselectAll
            // 
            resources.ApplyResources(this.commandUnselectAll, "commandUnselectAll");
            this.commandUnselectAll.Name = "commandUnselectAll";
            this.commandUnselectAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUnselectAll_Click);
            // 
            // CommandExportCSV
            // 
            resources.ApplyResources(this.CommandExportCSV, "CommandExportCSV");
            this.CommandExportCSV.Name = "CommandExportCSV";
            this.CommandExportCSV.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandExportCSV_Click);
            // 
            // commandCopy
            // 
            resources.ApplyResources(this.commandCopy, "commandCopy");
            this.commandCopy.Name = "commandCopy";
            this.commandCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCopy_Click);
            // 
            // commandPaste
            // 
            resources.ApplyResources(this.commandPaste, "commandPaste");
            this.commandPaste.Name = "commandPaste";
            this.commandPaste.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandPaste_Click);
            // 
            // commandRenumber
            // 
            resources.ApplyResources(this.commandRenumber, "commandRenumber");
            this.commandRenumber.Name = "commandRenumber";
            this.commandRenumber.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRenumber_Click);
            // 
            // commandSearch
            // 
            this.commandSearch.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandSearchByName1,
            this.commandByCoordinates1});
            resources.ApplyResources(this.commandSearch, "commandSearch");
            this.commandSearch.Name = "commandSearch";
            // 
            // commandSearchByName1
            // 
            resources.ApplyResources(this.commandSearchByName1, "commandSearchByName1");
            this.commandSearchByName1.Name = "commandSearchByName1";
            // 
            // commandByCoordinates1
            // 
            resources.ApplyResources(this.commandByCoordinates1, "commandByCoordinates1");
            this.commandByCoordinates1.Name = "commandByCoordinates1";
            // 
            // commandSearchByName
            // 
            resources.ApplyResources(this.commandSearchByName, "commandSearchByName");
            this.commandSearchByName.Name = "commandSearchByName";
            this.commandSearchByName.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSearchByName_Click);
            // 
            // commandByCoordinates
            // 
            resources.ApplyResources(this.commandByCoordinates, "commandByCoordinates");
            this.commandByCoordinates.Name = "commandByCoordinates";
            this.commandByCoordinates.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandByCoordinates_Click);
            // 
            // commandReport
            // 
            this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportCoordinates1});
            resources.ApplyResources(this.commandReport, "commandReport");
            this.commandReport.Name = "commandReport";
            // 
            // commandReportCoordinates1
            // 
            resources.ApplyResources(this.commandReportCoordinates1, "commandReportCoordinates1");
            this.commandReportCoordinates1.Name = "commandReportCoordinates1";
            // 
            // commandReportCoordinates
            // 
            resources.ApplyResources(this.commandReportCoordinates, "commandReportCoordinates");
            this.commandReportCoordinates.Name = "commandReportCoordinates";
            this.commandReportCoordinates.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportCoordinates_Click);
            // 
            // commandUndo
            // 
            resources.ApplyResources(this.commandUndo, "commandUndo");
            this.commandUndo.Name = "commandUndo";
            this.commandUndo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUndo_Click);
            // 
            // commandRedo
            // 
            resources.ApplyResources(this.commandRedo, "commandRedo");
            this.commandRedo.Name = "commandRedo";
            this.commandRedo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRedo_Click);
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.commandManager;
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Controls.Add(this.toolBar);
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // EditGeodetic
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridGeodetics);
            this.Controls.Add(this.editMeridianoCentral);
            this.Controls.Add(this.comboHemisphere);
            this.Controls.Add(this.labelHemisphere);
            this.Controls.Add(this.comboEWHemisphere);
            this.Controls.Add(this.labelMeridianoCentral);
            this.Controls.Add(this.comboDatum);
            this.Controls.Add(this.labelDatum);
            this.Controls.Add(this.TopRebar1);
            this.Name = "EditGeodetic";
            this.Load += new EventHandler(this.EditGeodetic_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridGeodetics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelHemisphere;
        private Janus.Windows.EditControls.UIComboBox comboHemisphere;
        private Janus.Windows.EditControls.UIComboBox comboEWHemisphere;
        private Janus.Windows.EditControls.UIComboBox comboDatum;
        private System.Windows.Forms.Label labelDatum;
        private System.Windows.Forms.Label labelMeridianoCentral;
        private CPControls.CPAngleEditBox editMeridianoCentral;
        private CPControls.CPGridEX gridGeodetics;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertPoint;
        private Janus.Windows.UI.CommandBars.UICommand commandDeletePoints;
        private Janus.Windows.UI.CommandBars.UICommand commandSelectAll;
        private Janus.Windows.UI.CommandBars.UICommand commandUnselectAll;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UIContextMenu gridContextMenu;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertPoint1;
        private Janus.Windows.UI.CommandBars.UICommand commandDeletePoints1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandSelectAll1;
        private Janus.Windows.UI.CommandBars.UICommand commandUnselectAll1;
        private Janus.Windows.UI.CommandBars.UICommand CommandExportCSV;
        private Janus.Windows.UI.CommandBars.UICommand CommandExportCSV1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy;
        private Janus.Windows.UI.CommandBars.UICommand commandPaste;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand commandCopy1;
        private Janus.Windows.UI.CommandBars.UICommand commandPaste1;
        private Janus.Windows.UI.CommandBars.UICommand commandRenumber;
        private Janus.Windows.UI.CommandBars.UICommand commandSearch;
        private Janus.Windows.UI.CommandBars.UICommand commandSearchByName1;
        private Janus.Windows.UI.CommandBars.UICommand commandByCoordinates1;
        private Janus.Windows.UI.CommandBars.UICommand commandSearchByName;
        private Janus.Windows.UI.CommandBars.UICommand commandByCoordinates;
        private Janus.Windows.UI.CommandBars.UICommand commandReport;
        private Janus.Windows.UI.CommandBars.UICommand commandReportCoordinates1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportCoordinates;
        private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
        private Janus.Windows.UI.CommandBars.UICommand commandRenumber1;
        private Janus.Windows.UI.CommandBars.UICommand commandSearch1;
        private Janus.Windows.UI.CommandBars.UICommand commandReport1;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand Separator5;
        private Janus.Windows.UI.CommandBars.UICommand Separator6;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo1;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo1;
        private Janus.Windows.UI.CommandBars.UICommand Separator7;

        #endregion
    }
}
