/*
 * A user control for editing a horizontal road alignment through two bound grids: one for the
 * intersection points (PIH) and one for the horizontal curves computed from them. Each PIH row
 * wraps a CPPhi in a TagPhi inside a BindingList bound to gridPih, and every add, insert, delete
 * or type change edits that list and HAlignment.Phis at the same index. UpdatePihView then
 * recomputes azimuth, distance and deflection for the row, recalculates the curves through
 * PihCalculate and redraws the plan view. A docked panel shows a property grid for whichever PIH
 * or curve is selected. Edits made there come back through pgPih_PihChanged. Undo entries are
 * pushed into the grid and property-grid undo managers and announced to the host through events,
 * and the host calls Undo and Redo back, while column layouts are saved per road document when a
 * grid loses focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

using Bentley.topoGRAPH.EngineViewer;
using SysaNix;
using CPControls;
using TortaTix;
using CPGraphic;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using Bentley.topoGRAPH.Reporting;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Dialogs.UndoRedo;
using Bentley.topoGRAPH.PropertyGrids;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    public partial class EditHAlignmentControl : EditControlParent
    {
        #region CPGraphic.Document.CPGraphDocRoad GraphDocRoad
        /// <summary>
        /// The road document that owns the alignment, reached by casting HAlignment.Parent. It can
        /// only be read once the public constructor has set HAlignment, and a parent of any other
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        private CPGraphic.Document.CPGraphDocRoad GraphDocRoad
        {
            get { return (CPGraphic.Document.CPGraphDocRoad)HAlignment.Parent; }
        }
        #endregion CPGraphic.Document.CPGraphDocRoad GraphDocRoad

        #region GraphView
        /// <summary>
        /// The plan view of docView. The public constructor assigns docView before it subscribes to
        /// this view's KeyDown, and that order is required because this getter dereferences
        /// docView.
        /// </summary>
        private CPGraphView GraphView
        {
            get { return this.docView.GraphViewPlan; }
        }
        #endregion GraphView

        #region CPHAlignment HAlignment
        /// <summary>
        /// The alignment being edited. Only the public constructor sets it, and the protected
        /// parameterless constructor leaves it null.
        /// </summary>
        private CPHAlignment HAlignment { get; set; }
        #endregion HAlignment

        #region CPProjectDoc ProjectDoc
        /// <summary>
        /// Read only by CurvesCalculate, which passes its Folder to the new-stakeout dialog.
        /// </summary>
        private CPProjectDoc ProjectDoc { get; set; }
        #endregion CPProjectDoc projectDoc

        #region CPSettings Settings
        /// <summary>
        /// Supplies the angular, coordinate and linear precisions that the Load handler turns into
        /// grid format strings.
        /// </summary>
        private CPSettings Settings { get { return GraphDocRoad.Settings; } }
        #endregion CPSettings Settings

        #region GetGridPih
        /// <summary>
        /// Exposes the PIH grid so the property-grid undo handlers and the host can read and move
        /// its current row.
        /// </summary>
        public CPGridEX GridPIH
        {
            get { return gridPih; }
        }
        #endregion GetGridPih

        #region GetGridCurves

        /// <summary>
        /// Exposes the curves grid to the host.
        /// </summary>
        public CPGridEX GridCurves
        {
            get { return this.gridCurves; }
        }

        #endregion GetGridCurves

        #region Private Members
        /// <summary>
        /// Built in the Load handler from Settings. FormatPihGrid and FormatCurveGrid read these
        /// strings, so they must run after Load has filled them.
        /// </summary>
        private String angleFormatString = "";
        private String coordinateFormatString = "";
        private String linearFormatString = "";
        /// <summary>
        /// Property grid for the selected PIH. Its change, undo and push-undo events are wired in
        /// the public constructor.
        /// </summary>
        private PGPih pgPih;
        private PGCurveH pgCurveH;
        /// <summary>
        /// Next default PIH name. The constructor sets it to the highest all-digit name plus one,
        /// AddPih and InsertPih take it and increment it only when no name is given, and
        /// GraphPihCreated resets it after a numeric name.
        /// </summary>
        private int suggestedPihNumber = 1;
        /// <summary>
        /// PIH objects displaced by pgPih_PihChanged. Keeping them lets a type change back to an
        /// earlier type reuse the earlier object instead of creating a new one.
        /// </summary>
        private Stack<CPPhi> stackPhi = new Stack<CPPhi>();
        private Stack<CPCurveH> stackCh = new Stack<CPCurveH>();
        /// <summary>
        /// Dirty flags for the column layout. Column moves and resizes set them, and
        /// SaveRoadsGridExColumnsProperties writes a layout only when its flag is set, then clears
        /// it.
        /// </summary>
        private bool gridPihChanged = false;
        private bool gridCurvesChanged = false;
        /// <summary>
        /// Set while SelectSeveralPhis adds rows to the selection in code, so the selection-changed
        /// handlers return early instead of loading a single PIH or curve into the property panel
        /// for every row added.
        /// </summary>
        private bool Selecting = false;
        private CPDocView docView;
        #endregion Private Members

        #region
        /// <summary>
        /// Create an instance of EditHAlignmentControl;
        /// </summary>
        protected EditHAlignmentControl()
        {
            // Builds only the designer layout. HAlignment, docView and both property grids stay
            // null, so most members need the public constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Create an instance of EditHAlignmentControl 
        /// for the CPHAlignment object provided.
        /// </summary>
        /// <param name="hAlignment"></param>
        public EditHAlignmentControl(CPHAlignment hAlignment, CPProjectDoc projectDoc, CPDocView dView)
        {
            InitializeComponent();
            HAlignment = hAlignment;
            this.docView = dView;
            ProjectDoc = projectDoc;
            // The PIH property grid is created with the application settings. Its property changes
            // are routed to pgPih_PihChanged, and its undo traffic is forwarded to the host.
            pgPih = new PGPih(AppCfg.Instance.AppSettings);
            pgPih.PihChanged += new PGPih.PropertyChangedEvent(pgPih_PihChanged);
            pgPih.UndoEvent += new CPMetaPropertyGrid.UndoEventHandler(PropertyGrid_UndoEvent);
            pgPih.RedoEvent += new CPMetaPropertyGrid.RedoEventHandler(PropertyGrid_RedoEvent);
            pgPih.PushUndoEvent += new CPMetaPropertyGrid.PushUndoEventHandler(PropertyGrid_PushUndoEvent);
            // The before and after undo/redo hooks move the grid to the row recorded in the undo
            // action and reapply the restored PIH, so the grid, the property grid and
            // HAlignment.Phis stay aligned.
            pgPih.UndoManager.OnAfterUndoRedoEvent += new Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGridManager.OnAfterUndoRedoHandler(PropertyGrid_OnAfterUndoRedoEvent);
            pgPih.UndoManager.OnBeforeUndoRedoEvent += new Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGridManager.OnBeforeUndoRedoHandler(PropertyGrid_OnBeforeUndoRedoEvent);
            // The curve property grid gets no event subscriptions here, so curve edits made in it
            // are not routed back through this control.
            pgCurveH = new PGCurveH(AppCfg.Instance.AppSettings);

            // Key presses in the plan view go to the same forwarding handler as the grids, so the
            // control reacts to them as if they were typed in the control.
            this.GraphView.KeyDown += new KeyEventHandler(this.userControl_OnKeyDown);
            // An alignment that already has stakeouts is locked: both property grids are disabled
            // and the initial progressive becomes read-only. Only an alignment with no stakeouts
            // makes the plan view editable.
            if (hAlignment.Stakeouts.Count > 0)
            {
                pgPih.Enabled = false;
                pgCurveH.Enabled = false;
                this.editInitialProgressive.ReadOnly = true;
            }
            else
            {
                this.GraphView.ReadOnly = false;
            }

            // Finds the highest all-digit PIH name and suggests the next one. For example, names
            // "1", "2", "7" and "A3" give 1, 2, 7 and -1, so the suggestion is 8. With no numeric
            // names the maximum stays 0 and the suggestion is 1.
            suggestedPihNumber = 0;
            int number;
            foreach (CPPhi phi in HAlignment.Phis)
            {
                number = GetPiNumber(phi.Name);
                if (number > suggestedPihNumber)
                {
                    suggestedPihNumber = number;
                }
            }

            suggestedPihNumber++;
        }

        private void EditHAlignmentControl_Load(object sender, System.EventArgs e)
        {
            // Builds the display formats from the document precisions. For example, an angular
            // precision of 4 gives "D4", and a coordinate precision of 3 gives "#,###,###0.000".
            this.angleFormatString = String.Format("D{0}", Settings.AngularPrecision);
            this.coordinateFormatString = String.Format("#,###,###0.{0}", new String('0', Settings.CoordinatePrecision));
            this.linearFormatString = String.Format("#,###,###0.{0}", new String('0', Settings.LinearPrecision));

            // The grids are bound and formatted only when the control's handle exists. The curves
            // grid is loaded before the PIH grid, and each Load call comes before its Format call
            // because RetrieveStructure needs a bound data source to build the columns.
            if (this.Created)
            {
                this.LoadCurvesGrid();
                this.FormatCurveGrid();
                this.LoadPhisGrid();
                this.FormatPihGrid();
                this.editInitialProgressive.RealValue = this.HAlignment.InitialProgressive;
            }

            // Push-undo notifications from both grids are forwarded to the host. Only gridPih gets
            // an after-undo handler, which mirrors restored or removed rows into HAlignment.Phis.
            gridCurves.PushUndoEvent += new CPGridEX.GridPushUndoEventHandler(grid_PushUndoEvent);
            gridPih.PushUndoEvent += new CPGridEX.GridPushUndoEventHandler(grid_PushUndoEvent);

            this.gridPih.UndoManager.OnAfterUndoRedo += gridPih_OnAfterUndoRedo;

            // The undo and redo buttons start disabled. The host turns them on through
            // CheckUndoRedoButtons.
            commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.False;

            Selecting = false;
        }
        #endregion Form Event Procedures

        #region Procedures

        #region Pih Procedures

        /// <summary>
        /// Get the number contained in a PIH name.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int GetPiNumber(String text)
        {
            // Returns the name's value only when it is non-empty and every character is an ASCII
            // digit, otherwise -1. For example, "12" gives 12, while "P12" and "" give -1. A digit
            // string beyond the Int32 range makes Convert.ToInt32 throw OverflowException.
            int number = -1;
            bool isNumber = text.Length > 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] < '0' || text[i] > '9')
                {
                    isNumber = false;
                    break;
                }
            }

            if (isNumber)
            {
                number = Convert.ToInt32(text);
            }
            return number;
        }

        /// <summary>
        /// Rebuilds the PIH binding list from HAlignment.Phis in order, so list index i always
        /// matches Phis index i.
        /// </summary>
        private void LoadPhisGrid()
        {
            BindingList<TagPhi> ListTagPhis = new BindingList<TagPhi>();
            ListTagPhis.RaiseListChangedEvents = true;
            foreach (CPPhi t_pih in HAlignment.Phis)
            {
                TagPhi tagTmp = new TagPhi();
                tagTmp.Pih = t_pih;
                tagTmp.PhiType = t_pih.PihType;
                ListTagPhis.Add(tagTmp);
            }

            // Each PIH except the last gets the azimuth and distance to the next one. Interior
            // PIHs also get the deflection between the incoming and outgoing legs. A row whose own
            // or neighbouring position is invalid keeps its default values, and the last row never
            // gets an azimuth or distance.
            for (int i = 0; i < ListTagPhis.Count - 1; i++)
            {
                TagPhi pihCurrent = ListTagPhis[i];
                TagPhi pihNext = ListTagPhis[i + 1];
                if (pihCurrent.Pih.Position.IsValid() && pihNext.Pih.Position.IsValid())
                {
                    pihCurrent.Azimuth = new CPAzimuth(pihCurrent.Pih.Position, pihNext.Pih.Position);
                    pihCurrent.Distance = pihCurrent.Pih.Position.GetDistance(pihNext.Pih.Position);
                    TagPhi pihAnte = null;
                    if (i > 0)
                    {
                        pihAnte = ListTagPhis[i - 1];
                        if (pihAnte.Pih.Position.IsValid())
                        {
                            double deflectionAngle = pihCurrent.Pih.CalculateDeflectionAngle(pihAnte.Pih.Position, pihNext.Pih.Position);
                            pihCurrent.Deflection.Radian = deflectionAngle;
                        }
                    }
                    // CalculateDataToNext derives the same three values from the three tags.
                    // UpdatePihView also uses it to refresh a single row.
                    CalculateDataToNext(pihAnte, pihCurrent, pihNext);
                }
            }

            // Binding a new list replaces the previous data source. Code that casts
            // gridPih.DataSource to BindingList<TagPhi> therefore always sees the list built here.
            this.gridPih.SetDataBinding(ListTagPhis, null);
        }

        /// <summary>
        /// RetrieveStructure rebuilds the columns from the bound TagPhi properties, and any
        /// exception it throws is swallowed. The named column lookups below then expect PhiType,
        /// Name, X, Y, Azimuth, Distance and Deflection to exist.
        /// </summary>
        private void FormatPihGrid()
        {
            try { this.gridPih.RetrieveStructure(); }
            catch (Exception) { }

            this.gridPih.RootTable.Columns["PhiType"].Position = 0;
            this.gridPih.RootTable.Columns["PhiType"].Width = 180;
            this.gridPih.RootTable.Columns["PhiType"].Visible = true;
            this.gridPih.RootTable.Columns["PhiType"].HasValueList = true;
            this.gridPih.RootTable.Columns["PhiType"].ColumnType = Janus.Windows.GridEX.ColumnType.Text;
            // Every PIH column is set to NoEdit, so PIH values change only through the property
            // grid, the context menu, keys or the map.
            this.gridPih.RootTable.Columns["PhiType"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            this.gridPih.RootTable.Columns["PhiType"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.gridPih.RootTable.Columns["PhiType"].Caption = EditHAlignmentControlStrings.String2;
            // The type column shows display names through a value list that maps each PihType to
            // the name from CPPhi.GetPhiNames.
            Janus.Windows.GridEX.GridEXValueListItemCollection items = this.gridPih.RootTable.Columns["PhiType"].ValueList;
            Dictionary<PihType, string> phiValues = CPPhi.GetPhiNames();
            foreach (KeyValuePair<PihType, string> elem in phiValues)
            {
                items.Add(elem.Key, elem.Value);
            }

            this.gridPih.RootTable.Columns["Name"].Position = 1;
            this.gridPih.RootTable.Columns["Name"].Width = 130;
            this.gridPih.RootTable.Columns["Name"].Visible = true;
            this.gridPih.RootTable.Columns["Name"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            this.gridPih.RootTable.Columns["Name"].Caption = EditHAlignmentControlStrings.String14;

            this.gridPih.RootTable.Columns["X"].Position = 2;
            this.gridPih.RootTable.Columns["X"].Width = 90;
            this.gridPih.RootTable.Columns["X"].Visible = true;
            this.gridPih.RootTable.Columns["X"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            this.gridPih.RootTable.Columns["X"].FormatString = coordinateFormatString;
            this.gridPih.RootTable.Columns["X"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            this.gridPih.RootTable.Columns["Y"].Position = 3;
            this.gridPih.RootTable.Columns["Y"].Width = 90;
            this.gridPih.RootTable.Columns["Y"].Visible = true;
            this.gridPih.RootTable.Columns["Y"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            this.gridPih.RootTable.Columns["Y"].FormatString = coordinateFormatString;
            this.gridPih.RootTable.Columns["Y"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            this.gridPih.RootTable.Columns["Azimuth"].Position = 4;
            this.gridPih.RootTable.Columns["Azimuth"].Width = 90;
            this.gridPih.RootTable.Columns["Azimuth"].Visible = true;
            this.gridPih.RootTable.Columns["Azimuth"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.gridPih.RootTable.Columns["Azimuth"].FormatString = angleFormatString;
            this.gridPih.RootTable.Columns["Azimuth"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            this.gridPih.RootTable.Columns["Azimuth"].Caption = EditHAlignmentControlStrings.String15;

            this.gridPih.RootTable.Columns["Distance"].Position = 5;
            this.gridPih.RootTable.Columns["Distance"].Width = 90;
            this.gridPih.RootTable.Columns["Distance"].Visible = true;
            this.gridPih.RootTable.Columns["Distance"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.gridPih.RootTable.Columns["Distance"].FormatString = linearFormatString;
            this.gridPih.RootTable.Columns["Distance"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            this.gridPih.RootTable.Columns["Distance"].Caption = EditHAlignmentControlStrings.String16;

            this.gridPih.RootTable.Columns["Deflection"].Position = 6;
            this.gridPih.RootTable.Columns["Deflection"].Width = 90;
            this.gridPih.RootTable.Columns["Deflection"].Visible = true;
            this.gridPih.RootTable.Columns["Deflection"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.gridPih.RootTable.Columns["Deflection"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            this.gridPih.RootTable.Columns["Deflection"].Caption = EditHAlignmentControlStrings.String17;

            // A saved layout, if any, is applied on top of the defaults above. It is stored under
            // the road document's Guid plus "_gridPih", the same key
            // SaveRoadsGridExColumnsProperties writes.
            this.gridPih.SetGridColumnsProperties(GraphDocRoad.CurrentProjectDoc.LoadGridExColumnsProperties(this.GraphDocRoad.Guid.ToString() + "_gridPih"));
        }

        /// <summary>
        /// Recomputes one row's outgoing azimuth and distance and, when there is a valid previous
        /// PIH, its deflection. It does nothing when the next tag is null or either position is
        /// invalid. For the first row the previous tag is null, so only azimuth and distance are
        /// set.
        /// </summary>
        private void CalculateDataToNext(TagPhi previousTagPih, TagPhi currentTagPih, TagPhi nextTagPih)
        {
            if (currentTagPih.Pih != null && nextTagPih != null &&
                currentTagPih.Pih.Position.IsValid() && nextTagPih.Pih.Position.IsValid())
            {
                currentTagPih.Azimuth = new CPAzimuth(currentTagPih.Pih.Position, nextTagPih.Pih.Position);
                currentTagPih.Distance = currentTagPih.Pih.Position.GetDistance(nextTagPih.Pih.Position);

                if (previousTagPih != null && previousTagPih.Pih.Position.IsValid())
                {
                    double deflectionAngle = currentTagPih.Pih.CalculateDeflectionAngle(previousTagPih.Pih.Position, nextTagPih.Pih.Position);
                    currentTagPih.Deflection.Radian = deflectionAngle;
                }
            }
        }

        /// <summary>
        /// Returns the PIH of the single selected row. With zero or several rows selected the index
        /// stays -1 and the result is null.
        /// </summary>
        private CPPhi GetCurrentPIH()
        {
            int selIndex = -1;
            if (this.gridPih.SelectedItems.Count == 1)
            {
                selIndex = this.gridPih.SelectedItems[0].Position;
            }
            CPPhi pih = null;
            TagPhi tp = (TagPhi)this.gridPih.GetRow(selIndex).DataRow;
            if (this.gridPih.CurrentRow.DataRow != null)
            {
                pih = selIndex != -1 ? tp.Pih : null;
            }
            return pih;
        }
        #endregion Pih Procedures

        #region Events
        #region GridMap
        /// <summary>
        /// Runs the same confirmation as the Delete command. Answering No cancels the grid's own
        /// record deletion.
        /// </summary>
        private void gridPih_DeletingRecords(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!DeletePih(true))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Ignores changes before the handle exists, during SelectSeveralPhis, and when nothing is
        /// selected. With several rows selected GetCurrentPIH returns null, so both the property
        /// grid and PihSelected receive null.
        /// </summary>
        private void gridPih_SelectionChanged(object sender, EventArgs e)
        {
            if (!this.Created || Selecting || this.gridPih.SelectedItems.Count == 0)
            {
                return;
            }

            CPPhi pih = GetCurrentPIH();
            this.pgPih.SetPih(pih);
            this.ShowProperties(this.pgPih, "PIH: " + this.pgPih.Title);
            if (PihSelected != null)
            {
                PihSelected(pih);
            }
        }

        /// <summary>
        /// Refreshes the property panel with the current PIH whenever the grid gains focus.
        /// </summary>
        private void gridPih_Enter(object sender, System.EventArgs e)
        {
            if (!this.Created || this.gridPih.SelectedItems.Count == 0)
            {
                return;
            }
            CPPhi pih = GetCurrentPIH();
            SetPih(pih);
        }

        /// <summary>
        /// Marks the PIH layout dirty so it is saved when the grid loses focus.
        /// </summary>
        private void gridPih_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            this.gridPihChanged = true;
        }

        private void gridPih_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            this.gridPihChanged = true;
        }

        /// <summary>
        /// Saves the column layout of any grid marked dirty.
        /// </summary>
        private void gridPih_Leave(object sender, System.EventArgs e)
        {
            SaveRoadsGridExColumnsProperties();
        }

        /// <summary>
        /// Runs after the grid's undo manager has restored or removed a row and mirrors that change
        /// into HAlignment.Phis. The arguments come from PushUndoPhi: index 1 is the PIH and index
        /// 2 is the grid row index, and a missing PIH ends the handler.
        /// </summary>
        private void gridPih_OnAfterUndoRedo(CPGridEX source, CPControls.UndoRedo.CPUndoGrid action, CPControls.UndoRedo.ActionType type)
        {
            int rowIndex = action.OpeArguments.Length > 2 ? (int)action.OpeArguments[2] : -1;
            CPPhi phi = action.OpeArguments.Length > 1 ? action.OpeArguments[1] as CPPhi : null;
            // A fresh tag that carries only the PIH is enough for UpdatePihView, which recomputes
            // the rest from the grid's neighbouring rows.
            TagPhi tag = new TagPhi();
            if (phi == null)
            {
                return;
            }
            if (type == CPControls.UndoRedo.ActionType.Undo)
            {
                // Undoing an add removes the PIH. Undoing a delete puts it back: it is inserted at
                // the recorded index when that index is above 0, and appended with the last row
                // selected otherwise.
                if (action.OpeCode == CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowAdded)
                {
                    HAlignment.Phis.Remove(phi);
                    if (HAlignment.Phis.Count > 0)
                    {
                        // After a removal the view moves to the PIH now at the same index, or to
                        // the last one when the index runs past the end. For example, removing
                        // index 2 of three leaves two PIHs, so Phis[1] is chosen.
                        phi = HAlignment.Phis[rowIndex < HAlignment.Phis.Count ? rowIndex : HAlignment.Phis.Count - 1];
                    }
                }
                else if (action.OpeCode == CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowDeleted)
                {
                    if (rowIndex > 0)
                    {
                        HAlignment.Phis.Insert(rowIndex, phi);
                        this.gridPih.Row = rowIndex;
                    }
                    else
                    {
                        HAlignment.Phis.Add(phi);
                        this.gridPih.Row = this.gridPih.RowCount > 0 ? this.gridPih.RowCount - 1 : 0;
                    }
                }
            }
            else if (type == CPControls.UndoRedo.ActionType.Redo)
            {
                // Redo mirrors undo: redoing an add reinserts the PIH, and redoing a delete
                // removes it again, choosing the neighbour the same way.
                if (action.OpeCode == CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowAdded)
                {
                    if (rowIndex > 0)
                    {
                        HAlignment.Phis.Insert(rowIndex, phi);
                        this.gridPih.Row = rowIndex;
                    }
                    else
                    {
                        HAlignment.Phis.Add(phi);
                        this.gridPih.Row = this.gridPih.RowCount > 0 ? this.gridPih.RowCount - 1 : 0;
                    }
                }
                else if (action.OpeCode == CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowDeleted)
                {
                    HAlignment.Phis.Remove(phi);
                    if (HAlignment.Phis.Count > 0)
                    {
                        phi = HAlignment.Phis[rowIndex < HAlignment.Phis.Count ? rowIndex : HAlignment.Phis.Count - 1];
                    }
                }
            }
            // If the removal left no PIHs, phi is still the removed one. UpdatePihView then sees
            // an empty grid and only refreshes the view and clears the panel.
            tag.Pih = phi;
            this.UpdatePihView(tag, false);
        }
        #endregion GridMap

        #region Context Menu PIH
        private void menuItemAddPih_Click(object sender, System.EventArgs e)
        {
            AddPih();
        }

        private void menuItemInsertPih_Click(object sender, System.EventArgs e)
        {
            InsertPih();
        }

        private void menuItemDeletePih_Click(object sender, System.EventArgs e)
        {
            // Deletion from the menu always asks for confirmation first.
            DeletePih(true);
        }

        /// <summary>
        /// Insert adds a PIH before the current row, Delete removes the current row after
        /// confirmation, and the numeric-keypad plus key appends a PIH at the end.
        /// </summary>
        private void gridPih_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    InsertPih();
                    break;

                case Keys.Delete:
                    DeletePih(true);
                    break;

                case Keys.Add:
                    AddPih();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Recomputes which menu items are enabled each time the menu opens. Insert, Delete and
        /// Calculate need a current row that holds a PIH, and the alignment must have no stakeouts.
        /// </summary>
        private void contextMenuPih_Opening(object sender, CancelEventArgs e)
        {
            if (HAlignment.Stakeouts.Count > 0 ||
                this.gridPih.CurrentRow == null ||
                (this.gridPih.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record && (this.gridPih.CurrentRow.DataRow == null || ((TagPhi)this.gridPih.CurrentRow.DataRow).Pih == null)))
            {
                this.menuItemPihInsert.Enabled = false;
                this.menuItemPihDelete.Enabled = false;
                this.menuItemCalculateAlignment.Enabled = false;
                // Add is disabled only when stakeouts exist, because appending needs no current
                // row.
                if (HAlignment.Stakeouts.Count > 0)
                {
                    this.menuItemPihAdd.Enabled = false;
                }
            }
            else
            {
                this.menuItemPihAdd.Enabled = true;
                this.menuItemPihInsert.Enabled = true;
                this.menuItemPihDelete.Enabled = true;
                // Calculating the alignment needs at least two PIH rows, the minimum for one leg
                // between two points.
                if (this.gridPih.GetRows().Length < 2)
                {
                    this.menuItemCalculateAlignment.Enabled = false;
                }
                else
                {
                    this.menuItemCalculateAlignment.Enabled = true;
                }
            }
        }
        #endregion Context Menu PIH

        #region Procedures
        /// <summary>
        /// Insert a new pih at the current grid position and inserting users data if it exists
        /// </summary>
        /// <param name="point">Position of the new Pih.</param>
        private void InsertPih(CPPoint3D point = null, string name = "")
        {
            // A current record row without a PIH aborts the insert, since there is no position to
            // insert before.
            if (this.gridPih.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                if (this.gridPih.CurrentRow.DataRow == null || ((TagPhi)this.gridPih.CurrentRow.DataRow).Pih == null)
                {
                    return;
                }
            }

            // Pending cell edits are committed first. If the commit fails, nothing is inserted.
            if (!this.gridPih.UpdateData()) { return; }

            Janus.Windows.GridEX.GridEXRow[] thetRows = this.gridPih.GetRows();
            int index = this.gridPih.CurrentRow.Position;

            BindingList<TagPhi> lstPhi = (BindingList<TagPhi>)this.gridPih.DataSource;
            TagPhi tagPhi = new TagPhi();
            // New PIHs are always created as Circular. Their type can be changed later through the
            // property grid, which goes through pgPih_PihChanged.
            tagPhi.Pih = CPPhi.CreatePIH(PihType.Circular, HAlignment);
            tagPhi.PhiType = PihType.Circular;
            // A default name takes the suggested number and advances it, while an explicit name
            // leaves the counter unchanged.
            if (name == "")
            {
                name = suggestedPihNumber.ToString();
                suggestedPihNumber++;
            }
            tagPhi.Pih.Name = name;
            if (point != null)
            {
                // The PIH gets its own CPPoint3D built from the given point, not the caller's
                // instance.
                tagPhi.Pih.Position = new CPPoint3D(point);
            }
            // The new PIH goes into the binding list and HAlignment.Phis at the same position. The
            // row-to-index mapping in pgPih_PihChanged and the undo handlers depends on the two
            // staying aligned.
            lstPhi.Insert(this.gridPih.Row, tagPhi);
            HAlignment.Phis.Insert(index, tagPhi.Pih);
            // Refetch makes the grid show the new list item before it is made current at the same
            // index.
            this.gridPih.Refetch();
            this.gridPih.Row = index;
            this.UpdatePihView(tagPhi, true);
            // The undo record is pushed after the insert, so it records the new row's index and
            // PIH, which undo later removes.
            PushUndoPhi(this.gridPih.GetRow(index), tagPhi.Pih, CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowAdded);
        }

        /// <summary>
        /// Add a new pih at the end of grid
        /// </summary>
        /// <param name="point">Position of the new Pih.</param>
        private void AddPih(CPPoint3D point = null, string name = "")
        {
            // The row count is taken before appending. It is passed to UpdatePihView as the fit
            // flag, which applies when the recalculation branch there does not override it.
            int rowsCount = this.gridPih.GetRows().Length;
            TagPhi tagPhi = new TagPhi();
            tagPhi.Pih = CPPhi.CreatePIH(PihType.Circular, HAlignment);
            tagPhi.PhiType = PihType.Circular;
            if (name == "")
            {
                name = suggestedPihNumber.ToString();
                suggestedPihNumber++;
            }
            tagPhi.Pih.Name = name;
            if (point != null)
            {
                tagPhi.Pih.Position = new CPPoint3D(point);
            }
            BindingList<TagPhi> lstPhi = (BindingList<TagPhi>)this.gridPih.DataSource;
            lstPhi.Add(tagPhi);
            HAlignment.Phis.Add(tagPhi.Pih);
            this.gridPih.Refetch();
            int piCount = this.gridPih.GetRows().Length;
            // The appended row becomes current so that UpdatePihView reads the right neighbours.
            if (piCount > 0)
            {
                this.gridPih.Row = piCount - 1;
            }
            else
            {
                this.gridPih.SelectedItems.Clear();
            }
            this.UpdatePihView(tagPhi, rowsCount > 1);
            // Focuses the PIH property in the property grid so the user can fill in the new point
            // right away.
            pgPih.SelectAndFocusProperty(pgPih.pihPropertyEnum, true);
            // Records the add against the now-current last row, so undo removes this PIH.
            PushUndoPhi(this.gridPih.GetRow(), tagPhi.Pih, CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowAdded);
        }

        /// <summary>
        /// Delete pih on grid
        /// </summary>
        /// <returns></returns>
        private bool DeletePih(bool showMsg)
        {
            // Works on the grid's current row. Its index into the binding list is also the index
            // the PIH has in HAlignment.Phis.
            BindingList<TagPhi> lstPhi = (BindingList<TagPhi>)this.gridPih.DataSource;
            Janus.Windows.GridEX.GridEXRow gridExRow = this.gridPih.CurrentRow;
            TagPhi tp = lstPhi[this.gridPih.Row];
            CPPhi pih = tp.Pih;

            // Returns false only when the user answers No. Without a prompt the deletion always
            // goes ahead.
            if (showMsg && CPUserMessage.ShowQuestion(EditHAlignmentControlStrings.String1 + " " + pih.Name + "?") == System.Windows.Forms.DialogResult.No)
            {
                return false;
            }

            // The undo record is pushed before anything is removed, so it captures the row index
            // the PIH had. Undo uses that index to reinsert it.
            PushUndoPhi(gridExRow, pih, CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowDeleted);

            int rowIndex = this.gridPih.CurrentRow.Position;
            lstPhi.RemoveAt(this.gridPih.Row);
            HAlignment.Phis.Remove(pih);
            this.gridPih.Refetch();

            // Keeps the selection at the same position when possible, otherwise on the new last
            // row, otherwise clears it. For example, deleting position 4 of five rows leaves four
            // rows, and row 3 is selected.
            int rows = this.gridPih.GetRows().Length;
            if (rows > rowIndex)
            {
                this.gridPih.Row = rowIndex;
            }
            else if (rows > 0)
            {
                this.gridPih.Row = rows - 1;
            }
            else
            {
                this.gridPih.SelectedItems.Clear();
            }
            // UpdatePihView gets the newly current row's tag. If no row remains, tp is still the
            // deleted tag, and UpdatePihView then only refreshes the view and clears the panel.
            if (this.gridPih.CurrentRow != null)
            {
                tp = this.gridPih.CurrentRow.DataRow as TagPhi;
            }
            this.UpdatePihView(tp);
            return true;
        }

        /// <summary>
        /// Wraps one row change in a collection of one and pushes it onto the PIH grid's undo
        /// manager. The argument array is [data row, PIH, row index, 0], the layout
        /// gridPih_OnAfterUndoRedo reads back. The host is then told that this grid has a new undo
        /// entry.
        /// </summary>
        private void PushUndoPhi(Janus.Windows.GridEX.GridEXRow theRow, CPPhi thePhi, CPControls.UndoRedo.GridExUndoOpCode opeCode)
        {
            CPControls.UndoRedo.CPUndoGrid undoGrid = new CPControls.UndoRedo.CPUndoGrid(theRow, opeCode, new object[] { theRow.DataRow, thePhi, theRow.RowIndex, 0 });
            CPControls.UndoRedo.CPUndoGridManager undoManager = this.gridPih.UndoManager;
            CPControls.UndoRedo.CPUndoGridCollection undoGrids = new CPControls.UndoRedo.CPUndoGridCollection();
            undoGrids.Add(undoGrid);
            undoManager.Push(undoGrids);
            grid_PushUndoEvent(this.gridPih);
        }
        #endregion Procedures

        #region Create Event
        /// <summary>
        /// Make new Pih after a Pih's creation by map.
        /// </summary>
        /// <param name="point">Position of the new Pih.</param>
        public void GraphPihCreated(CPPoint3D point)
        {
            // Called after a point has been picked on the map. The current row counts as a
            // selection only when it holds a PIH, and otherwise selIndex stays -1.
            int rows = this.gridPih.GetRows().Length;
            int selIndex = -1;
            if (this.gridPih.CurrentRow != null && this.gridPih.CurrentRow.DataRow != null && ((TagPhi)this.gridPih.CurrentRow.DataRow).Pih != null)
            {
                selIndex = this.gridPih.CurrentRow.RowIndex;
            }
            // The dialog gets the picked coordinates, the selected index, the row count and the
            // suggested name, and returns the edited X and Y, the name and an InsertAt choice.
            DlgNewPih dlgNewPih = new DlgNewPih(point.X, point.Y, selIndex, rows, suggestedPihNumber.ToString());
            if (dlgNewPih.ShowDialog() == DialogResult.OK)
            {
                // The caller's point object is overwritten with the dialog's coordinates before it
                // is copied into the new PIH.
                point.X = dlgNewPih.X;
                point.Y = dlgNewPih.Y;
                // The point is appended when nothing is selected, the grid is empty, InsertAt is
                // 3, or InsertAt is 2 on the last row. For example, with four rows, row 3 selected
                // and InsertAt 2, it is appended.
                if (selIndex == -1 || dlgNewPih.InsertAt == 3 || (selIndex == (rows - 1) && dlgNewPih.InsertAt == 2) || rows == 0)
                {
                    AddPih(point, dlgNewPih.PIHName);
                }
                else
                {
                    // InsertAt 2 makes the row after the selection current and inserts before it,
                    // so the new PIH lands right after the selected one. For example, with row 1
                    // selected it becomes row 2.
                    if (dlgNewPih.InsertAt == 2)
                    {
                        this.gridPih.SelectedItems.Clear();
                        this.gridPih.SelectedItems.Add(selIndex + 1);
                        this.gridPih.Row = selIndex + 1;
                        InsertPih(point, dlgNewPih.PIHName);
                    }
                    else if (dlgNewPih.InsertAt == 1)
                    {
                        // InsertAt 1 inserts before the selected row, and InsertAt 0 moves to row
                        // 0 and inserts at the start.
                        InsertPih(point, dlgNewPih.PIHName);
                    }
                    else if (dlgNewPih.InsertAt == 0)
                    {
                        this.gridPih.SelectedItems.Clear();
                        this.gridPih.SelectedItems.Add(0);
                        this.gridPih.Row = 0;
                        InsertPih(point, dlgNewPih.PIHName);
                    }
                }
                // PihCreated is raised with null instead of the new PIH.
                if (PihCreated != null)
                {
                    PihCreated(null);
                }
                // A numeric name resets the counter to that number plus one, even below its
                // current value. For example, "15" sets it to 16. Names that are not all digits,
                // and "0", leave it unchanged.
                int number = GetPiNumber(dlgNewPih.PIHName);
                if (number > 0)
                {
                    suggestedPihNumber = number + 1;
                }
            }
        }
        #endregion Create Event
        #endregion Events

        #region pgPih PropertyChangedEvent
        /// <summary>
        /// Applies a PIH changed in the property grid to the current grid row.
        /// </summary>
        /// <param name="typeNewPih">PihType</param>
        /// <param name="newPih">CPPhi</param>
        public void pgPih_PihChanged(PihType typeNewPih, CPPhi newPih)
        {

            // First makes the grid's current row the one holding newPih in HAlignment.Phis,
            // provided that index is within the grid's row count, so the changes below apply to
            // that row.
            CPPhi PrevPih = null;
            int newRowIndex = HAlignment.Phis.IndexOf(newPih);
            if (newRowIndex > -1 && newRowIndex < this.gridPih.RowCount)
            {
                if (this.gridPih.CurrentRow.RowIndex != newRowIndex)
                {
                    this.gridPih.Row = newRowIndex;
                }
            }
            if (this.gridPih.CurrentRow != null)
            {
                TagPhi tagPih = (TagPhi)this.gridPih.CurrentRow.DataRow;
                CPPhi oldPih = tagPih.Pih;
                CPPhi currPih = null;
                // On a type change the stack is emptied and only the last PIH popped, the oldest
                // one pushed, is kept. If it already has the requested type it is reused and
                // shown. Otherwise a new PIH of that type is created with newPih's name and
                // position.
                if (oldPih.PihType != typeNewPih)
                {
                    if (stackPhi.Count > 0)
                    {
                        while (stackPhi.Count > 0)
                        {
                            PrevPih = stackPhi.Pop();
                        }
                    }

                    // For example, changing Circular PIH A to another type creates B and pushes A.
                    // Changing B back to Circular pops A, reuses it with its own name and
                    // position, and pushes B.
                    if (PrevPih != null && PrevPih.PihType == typeNewPih)
                    {
                        currPih = PrevPih;
                        this.pgPih.SetPih(currPih);
                    }
                    else
                    {
                        currPih = CPPhi.CreatePIH(typeNewPih, HAlignment);
                        if (newPih != null)
                        {
                            currPih.Name = newPih.Name;
                            currPih.Position.SetPoint(newPih.Position);
                        }
                    }
                }
                else
                {
                    currPih = newPih;
                }

                // The replaced PIH is kept for a later type switch. The tag and HAlignment.Phis at
                // the current row then receive the same object so the two stay in step.
                stackPhi.Push(oldPih);
                tagPih.Pih = currPih;
                tagPih.PhiType = typeNewPih;
                HAlignment.Phis[this.gridPih.CurrentRow.RowIndex] = currPih;
                this.UpdatePihView(tagPih, true);

            }
        }
        #endregion pgPih PropertyChangedEvent

        #region View

        #region UpdatePihView
        /// <summary>
        /// Recalculates the data of the given PIH and refreshes grids and view.
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="fit"></param>
        /// <returns></returns>
        private bool UpdatePihView(TagPhi tag, bool fit = false)
        {
            // Returns true on every path. An empty grid only refreshes the view and clears the
            // property panel, because there is no row to read neighbours from.
            TagPhi tagPihPrevious = null;
            TagPhi tagPihNext = null;

            Janus.Windows.GridEX.GridEXRow[] gridEXRows = this.gridPih.GetRows();
            if (gridEXRows.Length == 0)
            {
                this.GraphView.RefreshScreen(fit);
                this.ShowProperties(null, "");
                return true;
            }
            // The neighbours are taken from the grid's current row position, so tag must belong to
            // the current row for the recomputed values to be right.
            if (this.gridPih.CurrentRow.Position > 0)
            {
                tagPihPrevious = gridEXRows[this.gridPih.CurrentRow.Position - 1].DataRow as TagPhi;
            }
            if (this.gridPih.CurrentRow.Position < gridEXRows.Length - 1)
            {
                tagPihNext = gridEXRows[this.gridPih.CurrentRow.Position + 1].DataRow as TagPhi;
            }


            CalculateDataToNext(tagPihPrevious, tag, tagPihNext);
            // Curves are recalculated only when the PIH is valid. With two or more rows
            // PihCalculate rebuilds the curves, and with a single PIH the curves are cleared
            // because no leg exists.
            if (tag.Pih.IsValid())
            {
                if (this.gridPih.GetRows().Length > 1)
                {
                    this.PihCalculate();
                    // Fitting is forced only while fewer than three PIHs exist. For example, the
                    // second PIH fits the whole alignment into view, while the third and later
                    // ones keep the current zoom.
                    fit = this.gridPih.GetRows().Length < 3;
                }
                else
                {
                    HAlignment.Curves.Clear();
                    this.LoadCurvesGrid();
                }
                this.GraphView.RefreshScreen(fit);
            }
            // The document is marked changed and both grids and the PIH property panel are
            // refreshed on every path that reaches here, even when the PIH is not valid.
            GraphDocRoad.Changed = true;
            this.gridPih.Refresh();
            this.gridCurves.Refresh();
            this.ShowProperties(pgPih, "PIH: " + pgPih.Title);
            this.SetPih(tag.Pih);
            return true;
        }
        #endregion UpdatePihView
        #endregion View

        #region Horizontal Curves

        #region Curves Procedures
        /// <summary>
        /// Rebuilds the curves binding list from HAlignment.Curves in order. Binding it replaces
        /// the earlier list, so any TagHCurve reference kept from before no longer belongs to the
        /// grid.
        /// </summary>
        private void LoadCurvesGrid()
        {
            BindingList<TagHCurve> ListTagCurves = new BindingList<TagHCurve>();
            ListTagCurves.RaiseListChangedEvents = true;
            foreach (CPCurveH curve in HAlignment.Curves)
            {
                TagHCurve tagTmp = new TagHCurve();
                tagTmp.Curve = curve;
                tagTmp.CurveType = curve.CurveType;
                ListTagCurves.Add(tagTmp);
            }

            this.gridCurves.SetDataBinding(ListTagCurves, null);

        }

        /// <summary>
        /// Builds the curve columns the same way FormatPihGrid builds the PIH columns. The type
        /// column is a drop-down list and Y accepts text, while the other columns are read-only.
        /// </summary>
        private void FormatCurveGrid()
        {
            try { this.gridCurves.RetrieveStructure(); }
            catch (Exception) { }

            this.gridCurves.RootTable.Columns["CurveType"].Caption = EditHAlignmentControlStrings.String2;
            this.gridCurves.RootTable.Columns["CurveType"].Position = 0;
            this.gridCurves.RootTable.Columns["CurveType"].Width = 150;
            this.gridCurves.RootTable.Columns["CurveType"].Visible = true;
            this.gridCurves.RootTable.Columns["CurveType"].HasValueList = true;
            this.gridCurves.RootTable.Columns["CurveType"].ColumnType = Janus.Windows.GridEX.ColumnType.Text;
            this.gridCurves.RootTable.Columns["CurveType"].EditType = Janus.Windows.GridEX.EditType.DropDownList;
            this.gridCurves.RootTable.Columns["CurveType"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            Janus.Windows.GridEX.GridEXValueListItemCollection items = this.gridCurves.RootTable.Columns["CurveType"].ValueList;
            Dictionary<CurveHType, string> curveValues = CPCurveH.GetCurveHNames();
            foreach (KeyValuePair<CurveHType, string> elem in curveValues)
            {
                items.Add(elem.Key, elem.Value);
            }

            this.gridCurves.RootTable.Columns["StartPointName"].Caption = EditHAlignmentControlStrings.String3;
            this.gridCurves.RootTable.Columns["StartPointName"].Position = 1;
            this.gridCurves.RootTable.Columns["StartPointName"].Width = 150;
            this.gridCurves.RootTable.Columns["StartPointName"].Visible = true;
            this.gridCurves.RootTable.Columns["StartPointName"].EditType = Janus.Windows.GridEX.EditType.NoEdit;

            this.gridCurves.RootTable.Columns["Progressive"].Caption = EditHAlignmentControlStrings.String4;
            this.gridCurves.RootTable.Columns["Progressive"].Position = 2;
            this.gridCurves.RootTable.Columns["Progressive"].Width = 100;
            this.gridCurves.RootTable.Columns["Progressive"].Visible = true;
            this.gridCurves.RootTable.Columns["Progressive"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            // The progressive column always shows three decimals, whatever the document's linear
            // precision.
            this.gridCurves.RootTable.Columns["Progressive"].FormatString = "#,###,##0.000";
            this.gridCurves.RootTable.Columns["Progressive"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            this.gridCurves.RootTable.Columns["X"].Caption = "X";
            this.gridCurves.RootTable.Columns["X"].Position = 3;
            this.gridCurves.RootTable.Columns["X"].Width = 100;
            this.gridCurves.RootTable.Columns["X"].Visible = true;
            this.gridCurves.RootTable.Columns["X"].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            this.gridCurves.RootTable.Columns["X"].FormatString = coordinateFormatString;
            this.gridCurves.RootTable.Columns["X"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            this.gridCurves.RootTable.Columns["Y"].Caption = "Y";
            this.gridCurves.RootTable.Columns["Y"].Position = 4;
            this.gridCurves.RootTable.Columns["Y"].Width = 100;
            this.gridCurves.RootTable.Columns["Y"].Visible = true;
            this.gridCurves.RootTable.Columns["Y"].EditType = Janus.Windows.GridEX.EditType.TextBox;
            this.gridCurves.RootTable.Columns["Y"].FormatString = coordinateFormatString;
            this.gridCurves.RootTable.Columns["Y"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;

            // A saved layout stored under the road Guid plus "_gridCurves" overrides the defaults
            // above.
            this.gridCurves.SetGridColumnsProperties(GraphDocRoad.CurrentProjectDoc.LoadGridExColumnsProperties(this.GraphDocRoad.Guid.ToString() + "_gridCurves"));
        }

        private void gridCurves_SelectionChanged(object sender, EventArgs e)
        {

            // Same guards as the PIH grid, including the Selecting flag set by SelectSeveralPhis.
            if (!this.Created || Selecting || this.gridCurves.SelectedItems.Count == 0)
            {
                return;
            }

            CPCurveH curveH = GetCurrentCurve();
            SetCurveH(curveH);
            // SetCurveH already fills the panel. This call only replaces the panel caption with a
            // different prefix.
            this.ShowProperties(pgCurveH, EditHAlignmentControlStrings.String5 + pgCurveH.Title);
            if (CurveSelected != null)
            {
                CurveSelected(curveH);
            }
        }

        /// <summary>
        /// Returns the curve of the single selected row. With zero or several rows selected the
        /// index stays -1 and the result is null.
        /// </summary>
        private CPCurveH GetCurrentCurve()
        {
            int selIndex = -1;
            if (this.gridCurves.SelectedItems.Count == 1)
            {
                selIndex = this.gridCurves.SelectedItems[0].Position;
            }
            CPCurveH pih = null;
            TagHCurve tc = (TagHCurve)this.gridCurves.GetRow(selIndex).DataRow;
            if (tc != null)
            {
                pih = selIndex != -1 ? tc.Curve : null;
            }
            return pih;
        }

        /// <summary>
        /// On focus the panel shows the current row's curve, or is cleared through SetCurveH(null)
        /// when that row has no data.
        /// </summary>
        private void gridCurves_Enter(object sender, EventArgs e)
        {
            if (!this.Created || this.gridCurves.CurrentRow == null)
            {
                return;
            }
            CPCurveH curveH = this.gridCurves.CurrentRow.DataRow != null ? ((TagHCurve)this.gridCurves.CurrentRow.DataRow).Curve : null;
            SetCurveH(curveH);
        }
        #endregion Curves Procedures

        #region Events
        private void menuItemCalculateAlignment_Click(object sender, EventArgs e)
        {
            // Recalculates the curves from the PIHs and reloads the curves grid.
            this.PihCalculate();
        }

        private void gridCurves_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            this.gridCurvesChanged = true;
        }

        private void gridCurves_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            this.gridCurvesChanged = true;
        }

        private void gridCurves_Leave(object sender, System.EventArgs e)
        {
            this.SaveRoadsGridExColumnsProperties();
        }
        #endregion Events

        /// <summary>
        /// Raises HorizontalCurveCountChanged with the current number of curves in HAlignment.
        /// </summary>
        private void OnHorizontalCurveCountChanged()
        {
            if (HorizontalCurveCountChanged != null)
            {
                HorizontalCurveCountChanged(HAlignment.Curves.Count);
            }
        }

        /// <summary>
        /// Commits pending edits, then walks the curve rows in pairs and rebuilds each earlier
        /// curve from its own coordinates to the next row's. Fewer than two rows returns false.
        /// </summary>
        private bool UpdateCurveView(TagHCurve tag, bool fit = false)
        {
            this.gridCurves.UpdateData();
            BindingList<TagHCurve> l_dtTagCh = (BindingList<TagHCurve>)this.gridCurves.DataSource;
            if (l_dtTagCh.Count < 2)
            {
                return false;
            }

            TagHCurve tagAnte = null;
            TagHCurve tagPrev = l_dtTagCh[0];
            TagHCurve tagCurr = null;
            // For example, with four rows the pairs are (0,1) with no curve before them, (1,2)
            // with curve 0 before, and (2,3) with curve 1 before. The first pair that fails
            // returns false, and PIHs are rebuilt only when every pair succeeds.
            for (int j = 1; j < l_dtTagCh.Count; j++)
            {
                tagCurr = l_dtTagCh[j];
                if (j > 1)
                {
                    tagAnte = l_dtTagCh[j - 2];
                }
                tagPrev = l_dtTagCh[j - 1];
                if (CalculateHorizontalCurve(tagAnte, tagPrev, tagCurr))
                {
                    tagAnte = tagPrev;
                    tagPrev = tagCurr;
                    continue;
                }
                return false;
            }
            CalculatePIHs();
            return true;

        }

        private bool CalculateHorizontalCurve(TagHCurve antePreviousCurveTag, TagHCurve previousCurveTag, TagHCurve currentCurveTag)
        {
            // Both rows need X and Y, since the rebuilt curve runs from the earlier row's point to
            // the later row's point.
            if (currentCurveTag.X == null || previousCurveTag.X == null ||
                currentCurveTag.Y == null || previousCurveTag.Y == null)
            {
                return false;
            }
            // The incoming azimuth comes from the curve two rows back and is null for the first
            // pair.
            CPAzimuth incomingAzimuth = GetIncomingAzimuth(antePreviousCurveTag);
            double x0 = (double)previousCurveTag.X;
            double y0 = (double)previousCurveTag.Y;
            double x1 = (double)currentCurveTag.X;
            double y1 = (double)currentCurveTag.Y;
            CPPoint3D startPoint = new CPPoint3D(x0, y0);
            CPPoint3D endPoint = new CPPoint3D(x1, y1);
            // The start name and progressive are read before the tag's curve is replaced and
            // written back at the end, so the rebuilt curve keeps the row's label and station.
            double? startProgressive = previousCurveTag.Progressive;
            string name = previousCurveTag.StartPointName;

            bool errorOccurred = false;
            // Infinity stands for an unknown length. Only a finite length advances the next row's
            // progressive.
            double length = double.PositiveInfinity;
            if (previousCurveTag.CurveType == CurveHType.Circular)
            {
                // A Circular row is rebuilt as a CPCurveHTangent between the two points, and its
                // length is taken from that object.
                previousCurveTag.Curve = new CPCurveHTangent(x0, y0, x1, y1, this.HAlignment);
                errorOccurred = true;
                length = previousCurveTag.Curve.Length;
            }
            else if (previousCurveTag.CurveType == CurveHType.Circular)
            {
                double radius = ((CPCurveHCircular)previousCurveTag.Curve).Radius;
                CurveHSense sense = ((CPCurveHCircular)previousCurveTag.Curve).CurveSense;
                if (radius != double.PositiveInfinity && sense != CurveHSense.Aligned)
                {
                    previousCurveTag.Curve = new CPCurveHCircular(startPoint, endPoint, radius, sense, this.HAlignment);
                    if (((CPCurveHCircular)previousCurveTag.Curve).Arc != null)
                    {
                        errorOccurred = CheckJoiningPoint(antePreviousCurveTag, previousCurveTag);
                    }
                    if (!errorOccurred)
                    {
                        previousCurveTag.Curve = new CPCurveHCircular(startPoint, endPoint, incomingAzimuth, radius, sense, this.HAlignment);
                        errorOccurred = CheckJoiningPoint(antePreviousCurveTag, previousCurveTag);
                    }
                    if (errorOccurred)
                    {
                        length = previousCurveTag.Curve.Length;
                    }
                }
                else
                {
                    return false;
                }

            }
            else if (previousCurveTag.CurveType == CurveHType.IncomingSpiral ||
                     previousCurveTag.CurveType == CurveHType.OutgoingSpiral)
            {
                // A spiral needs a finite A and a finite radius at its circular end. An incoming
                // spiral uses EndRadius and an outgoing one uses StartRadius, and either value
                // being infinite returns false.
                double A = ((CPCurveHSpiral)previousCurveTag.Curve).A;
                double endRadius = 0.0;
                if (previousCurveTag.CurveType == CurveHType.IncomingSpiral)
                {
                    endRadius = ((CPCurveHSpiral)previousCurveTag.Curve).EndRadius;
                }
                else
                {
                    endRadius = ((CPCurveHSpiral)previousCurveTag.Curve).StartRadius;
                }
                if (A != double.PositiveInfinity && endRadius != double.PositiveInfinity)
                {
                    previousCurveTag.Curve = new CPCurveHSpiral((CurveHType)previousCurveTag.CurveType, startPoint, endPoint,
                        ((CPCurveHSpiral)previousCurveTag.Curve).CurveSense,
                        endRadius,
                        A, this.HAlignment);
                    // The flag holds CheckJoiningPoint's result, which is true when the spiral
                    // meets the curve before it. If that first build does not meet it, the spiral
                    // is rebuilt to start on the incoming azimuth and checked again, and the
                    // length is taken only when the join holds.
                    errorOccurred = CheckJoiningPoint(antePreviousCurveTag, previousCurveTag);
                    if (!errorOccurred)
                    {
                        previousCurveTag.Curve = new CPCurveHSpiral((CurveHType)previousCurveTag.CurveType, startPoint, endPoint, incomingAzimuth,
                            ((CPCurveHSpiral)previousCurveTag.Curve).CurveSense,
                            endRadius,
                            A, this.HAlignment);
                        errorOccurred = CheckJoiningPoint(antePreviousCurveTag, previousCurveTag);
                    }
                    if (errorOccurred)
                    {
                        length = previousCurveTag.Curve.Length;
                    }
                }
                else
                {
                    return false;
                }

            }
            else if (previousCurveTag.CurveType == CurveHType.MiddleSpiral)
            {
                // A middle spiral links two circular curves. A1 is its parameter, and the curves
                // before and after it supply the radii r1 and r2.
                double A1 = ((CPCurveHSpiral)previousCurveTag.Curve).A;
                double A2 = 0.0;

                if (antePreviousCurveTag != null &&
                    (antePreviousCurveTag.Curve.CurveType != CurveHType.Circular))
                {

                    CPUserMessage.Show(EditHAlignmentControlStrings.String7);
                    return false;
                }
                double r1 = ((CPCurveHCircular)antePreviousCurveTag.Curve).Radius;
                if (currentCurveTag != null &&
                    (currentCurveTag.Curve.CurveType != CurveHType.Circular))
                {

                    CPUserMessage.Show(EditHAlignmentControlStrings.String8);
                    return false;
                }
                if (r1 == double.PositiveInfinity)
                {
                    r1 = ((CPCurveHCircular)antePreviousCurveTag.Curve).Radius;
                }
                double r2 = ((CPCurveHCircular)currentCurveTag.Curve).Radius;
                if (A1 != double.PositiveInfinity && r1 != double.PositiveInfinity && r2 != double.PositiveInfinity)
                {
                    double p1 = 0.0;
                    ClothoidType clotoidType;
                    // By the clothoid relation A² = R·L, the arc length at radius R is A1²/R. The
                    // segment runs between the lengths at the two radii. For example, with A1 =
                    // 100, r1 = 200 and r2 = 500, p1 = 10000/500 = 20 and the length is 10000/200
                    // − 20 = 30.
                    if (r1 < r2)
                    {
                        clotoidType = ClothoidType.Incoming;
                        A2 = r1;
                        p1 = A1 * A1 / r2;
                        length = A1 * A1 / r1 - p1;
                    }
                    else
                    {
                        // When r1 ≥ r2 the roles swap: p1 uses r1, the length ends at r2, and the
                        // smaller radius is again passed as A2. For example, with r1 = 500 and r2
                        // = 200, the length is 50 − 20 = 30.
                        clotoidType = ClothoidType.Outgoing;
                        A2 = r2;
                        p1 = A1 * A1 / r1;
                        length = A1 * A1 / r2 - p1;
                    }
                    // The middle spiral turns the same way as the circular curve before it.
                    CurveHSense sense = ((CPCurveHCircular)antePreviousCurveTag.Curve).CurveSense;
                    previousCurveTag.Curve = new CPCurveHSpiral(startPoint, incomingAzimuth, clotoidType, sense, A2, A1, p1, this.HAlignment);
                }
                else
                {
                    return false;
                }
            }

            previousCurveTag.StartPointName = name;
            previousCurveTag.Progressive = startProgressive;

            // The next row's station is this row's station plus the length. For example, 100.000
            // plus 35.250 gives 135.250. A null station stays null.
            if (length != double.PositiveInfinity)
            {
                currentCurveTag.Progressive = previousCurveTag.Progressive != null ? ((double)previousCurveTag.Progressive) + length : null;
            }

            return true;
        }

        /// <summary>
        /// Returns true when two consecutive curves meet: the end-to-start gap must be at most
        /// 0.00015 in coordinate units, and so must the sideways drift that the azimuth mismatch
        /// produces over the later curve's length.
        /// </summary>
        private bool CheckJoiningPoint(TagHCurve antePreviousCurveTag, TagHCurve previousCurveTag)
        {
            if (antePreviousCurveTag.Curve.EndPoint.GetDistance(previousCurveTag.Curve.StartPoint) > 0.00015)
            {
                return false;
            }

            double angle = Math.Abs(antePreviousCurveTag.Curve.OutgoingAzimuth.Radian - previousCurveTag.Curve.IncomingAzimuth.Radian);
            // For example, a 100-unit curve with a 1e-6 rad mismatch drifts about 1e-4 and passes,
            // while a 2e-6 rad mismatch drifts 2e-4 and fails.
            double dX = Math.Tan(angle) * previousCurveTag.Curve.Length;
            if (dX > 0.00015)
            {
                return false;
            }
            return true;
        }

        private CPAzimuth GetIncomingAzimuth(TagHCurve previousCurveTag)
        {
            // With no earlier curve the azimuth is null, and the curve constructors then get no
            // incoming direction.
            if (previousCurveTag == null)
            {
                return null;
            }
            if (previousCurveTag.CurveType == CurveHType.Circular)
            {
                return ((CPCurveHTangent)previousCurveTag.Curve).IncomingAzimuth;
            }
            else if (previousCurveTag.CurveType == CurveHType.Circular)
            {
                return ((CPCurveHCircular)previousCurveTag.Curve).OutgoingAzimuth;
            }
            else if (previousCurveTag.CurveType == CurveHType.IncomingSpiral)
            {
                // An incoming spiral hands on its outgoing azimuth. An outgoing spiral hands on
                // the reverse of its incoming azimuth.
                return ((CPCurveHSpiral)previousCurveTag.Curve).OutgoingAzimuth;
            }
            else if (previousCurveTag.CurveType == CurveHType.OutgoingSpiral)
            {
                return ((CPCurveHSpiral)previousCurveTag.Curve).IncomingAzimuth.CounterAzimuth();
            }
            else if (previousCurveTag.CurveType == CurveHType.MiddleSpiral)
            {
                // For a middle spiral, the direction from the centre of curvature to the point at
                // length L1 is a radius. Turning it a quarter turn, plus for a right-hand spiral
                // and minus otherwise, gives the tangent there.
                CPCurveHSpiral spiral = (CPCurveHSpiral)previousCurveTag.Curve;
                CPClothoid clothoid = new CPClothoid(spiral.Clothoid);
                CPPoint3D pt = clothoid.GetPointAt(clothoid.L1);
                CPPoint3D ptCenter = clothoid.GetCenterAt(clothoid.L1);
                CPAzimuth r = new CPAzimuth(ptCenter, pt);
                if (spiral.CurveSense == CurveHSense.Right)
                {
                    return new CPAzimuth(r.Radian + Math.PI / 2);
                }
                else
                {
                    return new CPAzimuth(r.Radian - Math.PI / 2);
                }
            }

            // Any other curve type gives an azimuth of zero.
            return (CPAzimuth)0.0;
        }

        /// <summary>
        /// Derives PIHs from the curves grid. lstcH keeps every grid curve, while HAlignment.Curves
        /// is refilled temporarily for CalculatePhi and restored from lstcH at the end.
        /// </summary>
        private void CalculatePIHs()
        {
            CPCurveHCollection lstcH = new CPCurveHCollection(HAlignment);

            BindingList<TagHCurve> lstTagCurveH = (BindingList<TagHCurve>)this.gridCurves.DataSource;
            int count = lstTagCurveH.Count;
            CPCurveHEndPoint hEndPoint = null;
            HAlignment.Curves.Clear();
            for (int i = 0; i < count; i++)
            {
                CPCurveH curveH = lstTagCurveH[i].Curve;
                lstcH.Add(curveH);
                // All but the last curve are copied unchanged. By C# precedence the condition
                // reads (i > 0 and not an end point) or (an end point whose point is invalid). In
                // those cases the last entry is replaced by an end point placed where the previous
                // curve ends.
                if (i < count - 1)
                {
                    HAlignment.Curves.Add(curveH);
                }
                else if (i > 0 && curveH.CurveType != CurveHType.EndPoint || ((curveH.CurveType == CurveHType.EndPoint) && curveH.EndPoint.IsValid() == false))
                {
                    CPCurveH cv1 = lstTagCurveH[i - 1].Curve;
                    CPPoint3D ep = cv1.EndPoint;
                    hEndPoint = new CPCurveHEndPoint(ep.X, ep.Y, HAlignment);
                    HAlignment.Curves.Add(hEndPoint);
                }
                else
                {
                    HAlignment.Curves.Add(curveH);
                }
            }

            string textError = "";
            // CalculatePhi reports failure by returning null and filling textError, which is then
            // shown to the user.
            CPPhiCollection listPhi = HAlignment.Curves.CalculatePhi(ref textError);
            if (listPhi == null)
            {
                CPUserMessage.ShowError(textError);
            }

            // The temporary end point is removed before the PIHs replace the old ones. Each PIH is
            // then attached to this alignment.
            if (hEndPoint != null)
            {
                HAlignment.Curves.Remove(hEndPoint);
            }
            HAlignment.Phis.Clear();

            foreach (CPPhi pih in listPhi)
            {
                pih.HAlignment = HAlignment;
                HAlignment.Phis.Add(pih);
            }

            this.LoadPhisGrid();
            // PihCalculate(false) rebuilds curves from the new PIHs and reloads the PIH grid
            // instead of the curves grid.
            this.PihCalculate(false);
            this.GraphView.RefreshScreen(true);

            // The curves taken from the grid then replace whatever PihCalculate put into
            // HAlignment.Curves, so the curves grid and the alignment hold the same objects.
            HAlignment.Curves.Clear();
            HAlignment.Curves.AddRange(lstcH);
            this.OnHorizontalCurveCountChanged();

        }

        /// <summary>
        /// Calculate alignment curves (arcs and clothoids) whose progressives are calculated based on the progressives 
        /// of the grid channels and whose geometrical characteristics are calculated mainly based on one tracking parameter.
        /// </summary>
        /// <returns>True if Calculate is correct.</returns>
        public bool PihCalculate(bool reloadGrid = true)
        {

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Positive infinity is the unset value, the same value the initial-progressive box is
            // given in the designer, so calculation is refused until a station is entered.
            if (HAlignment.InitialProgressive == double.PositiveInfinity)
            {
                CPUserMessage.ShowError(EditHAlignmentControlStrings.String9);
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return false;
            }

            String textError = "";
            // On failure the error text is shown and the curves are cleared, so no partial result
            // is kept.
            if (!HAlignment.Phis.CalculateCurves(HAlignment.InitialProgressive, ref textError))
            {
                CPUserMessage.ShowError(EditHAlignmentControlStrings.String10 + "'" + textError + "'\n" + EditHAlignmentControlStrings.String11);
                HAlignment.Curves.Clear();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return false;
            }

            // reloadGrid true rebuilds the curves grid. False rebuilds the PIH grid instead and
            // moves focus to the curves grid, which is how CalculatePIHs calls it.
            if (reloadGrid)
            {
                this.LoadCurvesGrid();
            }
            else
            {
                this.LoadPhisGrid();
                this.gridCurves.Select();
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
            return true;
        }

        private void CurvesCalculate()
        {
            this.Cursor = Cursors.WaitCursor;

            // The stakeout is created before the dialog so the dialog can edit it. On Cancel it is
            // simply dropped.
            CPStakeout stakeout = new CPStakeout(this.HAlignment, "", "");
            List<String> existingTypes = HAlignment.ExistingStakeoutNames();
            DlgNewStakeout dlg = new DlgNewStakeout(EditHAlignmentControlStrings.String12, existingTypes, HAlignment, stakeout, this.ProjectDoc.Folder);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The dialog's interval and progressives are copied onto the stakeout, and an axis
                // stake type is added before the stakes are computed over the chosen range.
                stakeout.StakeoutInterval = dlg.StakeInterval;
                stakeout.InitialProgressive = dlg.StakeoutInitalProgressive;
                stakeout.AlignmentInitialProgressive = dlg.InitialProgressiveInterval;

                string textError = "";
                CPStakeType stakeType = stakeout.AddStakeType(StakeType.Axis, Guid.Empty);
                // If CalculateStakes fails its error is shown and the stakeout is not added
                // anywhere.
                if (!this.HAlignment.Curves.CalculateStakes(stakeout, dlg.InitialProgressiveInterval, dlg.EndProgressiveInterval, dlg.StakeInterval, true, stakeType, ref textError, false))
                {
                    CPUserMessage.ShowError(textError);
                    this.Cursor = Cursors.Default;
                    return;
                }
                // On success the stakeout is added to the alignment and registered in the project
                // document under the road's Guid. The document is marked changed.
                this.HAlignment.Stakeouts.Add(stakeout);

                CPGraphDocRoad gdr = (CPGraphDocRoad)HAlignment.Parent;
                gdr.CurrentProjectDoc.AddItem(gdr.Guid, stakeout);
                gdr.Changed = true;
                // The property grids are disabled, matching the constructor's rule for alignments
                // that already have stakeouts.
                pgPih.Enabled = false;
                pgCurveH.Enabled = false;
                editInitialProgressive.ReadOnly = false;
                // OpenStakeoutWindow is raised with the new stakeout.
                if (OpenStakeoutWindow != null)
                {
                    OpenStakeoutWindow(stakeout);
                }
            }
            this.Cursor = Cursors.Default;
        }

        private void menuItemExportPihCSV_Click(object sender, System.EventArgs e)
        {
            string filePath = null;
            this.gridPih.ExportToCSV(ref filePath);
        }

        private void menuItemExportCurveCSV_Click(object sender, System.EventArgs e)
        {
            string filePath = null;
            this.gridCurves.ExportToCSV(ref filePath);
        }

        private void editInitialProgressive_ValueChanged(object sender, System.EventArgs e)
        {
            // The value is written straight into the alignment. Nothing is recalculated until
            // PihCalculate runs.
            this.HAlignment.InitialProgressive = editInitialProgressive.RealValue;
        }

        #endregion Horizontal Curves

        #region Control Procedures

        /// <summary>
        /// Calls the base class's OnKeyDown so keys pressed in the grids, tab pages, edit box or
        /// plan view reach the control's own key handling.
        /// </summary>
        private void userControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// The null check matters only for an instance built with the protected constructor, where
        /// no property grid exists.
        /// </summary>
        private void SetPih(CPPhi pih)
        {
            if (pgPih != null)
            {
                this.pgPih.SetPih(pih);
                this.ShowProperties(pgPih, "PIH: " + pgPih.Title);
            }
        }

        private void SetCurveH(CPCurveH curve)
        {
            if (pgCurveH != null)
            {
                this.pgCurveH.SetCurve(curve);
                this.ShowProperties(pgCurveH, EditHAlignmentControlStrings.String13 + ": " + pgCurveH.Title);
            }
        }

        /// <summary>
        /// For the given CPPhi, find the corresponding row in the grid and select it.
        /// Activates the Pih selcted by this function.
        /// </summary>
        /// <param name="pih"></param>
        public void SelectPih(CPPhi pih)
        {
            this.tabControl.TabPages["Pih"].Selected = true;
            this.gridPih.SelectedItems.Clear();
            BindingList<TagPhi> tagPihList = (BindingList<TagPhi>)this.gridPih.DataSource;
            for (int i = 0; i < tagPihList.Count; i++)
            {
                if (tagPihList[i].Pih == pih)
                {
                    this.gridPih.SelectedItems.Add(i);
                    this.gridPih.Row = i;
                    this.SetPih(pih);
                    return;
                }
            }
        }

        /// <summary>
        /// For the given CPCurveH, find the corresponding row in the grid and select it.
        /// Activates the Curve selcted by this function.
        /// </summary>
        /// <param name="curveH"></param>
        public void SelectCurveH(CPCurveH curveH)
        {
            // Unlike SelectPih, this adds the row to the selection without moving the grid's
            // current row.
            this.tabControl.TabPages["CurveH"].Selected = true;
            this.gridCurves.SelectedItems.Clear();
            BindingList<TagHCurve> tagHCurveList = (BindingList<TagHCurve>)this.gridCurves.DataSource;
            for (int i = 0; i < tagHCurveList.Count; i++)
            {
                if (tagHCurveList[i].Curve == curveH)
                {
                    this.gridCurves.SelectedItems.Add(i);
                    SetCurveH(curveH);
                    return;
                }
            }
        }

        private void tabControl_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {
            // Switching tabs and clicking a tab both refresh the panel, so clicking the active tab
            // also reloads its object.
            this.SelectedTab(e.Page);
        }

        private void tabControl_Click(object sender, EventArgs e)
        {
            this.SelectedTab(tabControl.SelectedTab);
        }

        /// <summary>
        /// On the curves tab the panel shows the current curve, or is cleared when there is no
        /// current row. On the PIH tab the panel changes only when there is a current row.
        /// </summary>
        private void SelectedTab(Janus.Windows.UI.Tab.UITabPage tabPage)
        {
            if (tabPage == this.pageCurves)
            {
                if (this.gridCurves.CurrentRow != null)
                {
                    CPCurveH curveH = this.gridCurves.CurrentRow.DataRow != null ? ((TagHCurve)this.gridCurves.CurrentRow.DataRow).Curve : null;
                    SetCurveH(curveH);
                }
                else
                {
                    SetCurveH(null);
                }
            }
            else
            {
                if (this.gridPih.CurrentRow != null)
                {
                    CPPhi pih = this.gridPih.CurrentRow.DataRow != null ? ((TagPhi)this.gridPih.CurrentRow.DataRow).Pih : null;
                    SetPih(pih);
                }
            }
        }

        /// <summary>
        /// The panel is always emptied first. A null grid leaves it empty and keeps the previous
        /// caption.
        /// </summary>
        private void ShowProperties(Control pg, string text)
        {
            this.panelProperties.InnerContainer.Controls.Clear();
            if (pg != null)
            {
                this.panelProperties.InnerContainer.Controls.Add(pg);

                this.panelProperties.Text = text;
            }
        }

        /// <summary>
        /// Appear the Horizontal projection study alignment
        /// </summary>
        public void GraphHorizontalStudyAlignmentCreated()
        {
            // With at least two curves, PIHs are derived from them and appended to the existing
            // ones, the PIH grid is rebuilt and formatted, and the curves are recalculated. The
            // view is redrawn only if that recalculation succeeds.
            if (HAlignment.Curves.Count >= 2)
            {
                String textError = "";
                CPPhiCollection listPhi = HAlignment.Curves.CalculatePhi(ref textError);
                // A failed derivation shows its error and returns before HorizontalStudyCreated
                // and the curve-count event are raised. With fewer than two curves both events are
                // still raised.
                if (listPhi == null)
                {
                    CPUserMessage.ShowError(textError);
                    return;
                }
                HAlignment.Phis.AddRange(listPhi);

                this.LoadPhisGrid();
                this.FormatPihGrid();
                if (this.PihCalculate())
                {
                    this.GraphView.RefreshScreen(true);
                }
            }
            if (HorizontalStudyCreated != null)
            {
                HorizontalStudyCreated();
            }
            this.OnHorizontalCurveCountChanged();
        }
        #endregion Control Procedures

        #region Toolbar and Menu
        private void commandCalculateCurves_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            PihCalculate();
        }

        private void commandCalculateStakeout_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Stakeout, superelevation and widening each need at least two curves.
            if (this.HAlignment.Curves.Count < 2)
            {
                CPUserMessage.ShowError(EditHAlignmentControlStrings.Define_at_least_two_curves);
                return;
            }

            CurvesCalculate();
        }

        private void commandSuperElevation_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (this.HAlignment.Curves.Count < 2)
            {

                CPUserMessage.ShowError(EditHAlignmentControlStrings.Define_at_least_two_curves);
                return;
            }
            // The superelevation editor is given the road document's alignment and shown modally.
            Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening.EditSuperelevationControl editSuperObject = new Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening.EditSuperelevationControl(this.GraphDocRoad.HAlignment, null, null);
            editSuperObject.ShowDialog();
        }

        private void commandWidening_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (this.HAlignment.Curves.Count < 2)
            {

                CPUserMessage.ShowError(EditHAlignmentControlStrings.Define_at_least_two_curves);
                return;
            }
            Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening.EditWideningControl editWideningControl = new Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening.EditWideningControl(this.GraphDocRoad.HAlignment, null, null);
            editWideningControl.ShowDialog();
        }

        private void commandReportHorizontalAlignment_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The alignment and curve reports each need at least one curve.
            if (this.HAlignment.Curves.Count == 0)
            {
                CPUserMessage.ShowError(EditHAlignmentControlStrings.Define_at_least_one_curve);
                return;
            }

            DlgReportingPreview dlgReportingPreview = new DlgReportingPreview(this.GraphDocRoad, this.GraphDocRoad, CPReportType.HorizontalAlignment, this);
            dlgReportingPreview.ShowDialog();
        }

        private void commandReportHorzontalCurves_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (this.HAlignment.Curves.Count == 0)
            {
                CPUserMessage.ShowError(EditHAlignmentControlStrings.Define_at_least_one_curve);
                return;
            }

            DlgReportingPreview dlgReportingPreview = new DlgReportingPreview(this.GraphDocRoad, this.GraphDocRoad, CPReportType.Curves, this);
            dlgReportingPreview.ShowDialog();
        }

        private void commandReportPhi_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The PIH reports also check the curve count before opening the preview.
            if (this.HAlignment.Curves.Count == 0)
            {
                CPUserMessage.ShowError(EditHAlignmentControlStrings.Define_at_least_one_pih);
                return;
            }

            DlgReportingPreview dlgReportingPreview = new DlgReportingPreview(this.GraphDocRoad, this.GraphDocRoad, CPReportType.PIH, this);
            dlgReportingPreview.ShowDialog();
        }

        private void commandReportPhiCurves_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (this.HAlignment.Curves.Count == 0)
            {
                CPUserMessage.ShowError(EditHAlignmentControlStrings.Define_at_least_one_pih);
                return;
            }

            DlgReportingPreview dlgReportingPreview = new DlgReportingPreview(this.GraphDocRoad, this.GraphDocRoad, CPReportType.PIHCurves, this);
            dlgReportingPreview.ShowDialog();
        }

        private void commandSettings_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The road options dialog gets the road and project settings and the plan view, and is
            // disposed after it closes.
            DlgRoadOptions dlg = new DlgRoadOptions(this.GraphDocRoad.Settings, this.GraphDocRoad.CurrentProjectDoc.Settings, this.docView.GraphViewPlan, true, false, false, false);
            dlg.ShowDialog();
            dlg.Dispose();
        }
        #endregion Toolbar and Menu

        #region Clase Base
        private void commandUndo_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            Undo();
        }

        private void commandRedo_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            Redo();
        }

        /// <summary>
        /// Neither method undoes anything itself. Each raises an event so the host, which keeps the
        /// shared undo stack, can perform the step.
        /// </summary>
        protected override void Redo()
        {
            if (this.RedoEvent != null)
            {
                this.RedoEvent(this);
            }
        }

        protected override void Undo()
        {
            if (this.UndoEvent != null)
            {
                this.UndoEvent(this);
            }
        }
        #endregion

        #region Event
        void grid_UndoEvent()
        {
            this.Undo();
        }
        void grid_RedoEvent()
        {
            this.Redo();
        }
        /// <summary>
        /// Tells the host which grid received a new undo entry, wrapped in a CPUndoTypeGrid.
        /// </summary>
        void grid_PushUndoEvent(CPControls.CPGridEX grid)
        {
            if (this.PushGridEvent != null) { this.PushGridEvent(this, new CPUndoTypeGrid(grid, null)); }
        }
        void PropertyGrid_UndoEvent()
        {
            this.Undo();
        }
        void PropertyGrid_RedoEvent()
        {
            this.Redo();
        }
        /// <summary>
        /// Attaches the current PIH row index and a CPPhi.Copy of the property grid's PIH to the
        /// action. The before and after handlers read this pair back as the tracked data, and
        /// building it needs gridPih to have a current row.
        /// </summary>
        void PropertyGrid_PushUndoEvent(CPMetaPropertyGrid source, Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGrid action)
        {
            action.TrackedObject = new object[] { this.GridPIH.CurrentRow.RowIndex, CPPhi.Copy(pgPih.CurrentPih) };

            if (this.PushPropertyGridEvent != null) { this.PushPropertyGridEvent(this, new CPUndoTypePropertyGrid(source)); }
        }

        /// <summary>
        /// Before an undo or redo, the PIH grid is moved to the recorded row so the property grid's
        /// change lands on the same PIH. Missing tracked data throws InvalidOperationException.
        /// </summary>
        void PropertyGrid_OnBeforeUndoRedoEvent(CPMetaPropertyGrid source, Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGrid action, CPControls.UndoRedo.ActionType type)
        {
            object[] data = action.TrackedObject as object[];
            if (data == null) { throw new InvalidOperationException("parameters can not be null."); }

            int gridRowIndex = data.Length > 0 ? (int)data[0] : -1;

            if (gridRowIndex != this.GridPIH.Row)
            {
                this.GridPIH.Row = gridRowIndex;
            }
        }

        void PropertyGrid_OnAfterUndoRedoEvent(CPMetaPropertyGrid source, Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGrid action, CPControls.UndoRedo.ActionType type)
        {
            object[] data = action.TrackedObject as object[];
            if (data == null) { throw new InvalidOperationException("parameters can not be null."); }

            int gridRowIndex = data.Length > 0 ? (int)data[0] : -1;
            CPPhi curvePihInGrid = data.Length > 1 ? data[1] as CPPhi : null;
            PGPih pih = source as PGPih;
            // Tracked data, the source property grid, a row index and the PIH snapshot must all be
            // present, or InvalidOperationException is thrown.
            if (pih == null || gridRowIndex == -1 || curvePihInGrid == null) { throw new InvalidOperationException("parameters can not be null."); }

            // The restored position from the property grid is written into its current PIH, which
            // then replaces the PIH in the recorded row's tag.
            pih.CurrentPih.Position.SetPoint(pih.Position);

            Janus.Windows.GridEX.GridEXRow gridExRow = this.GridPIH.CurrentRow;
            if (this.GridPIH.Row != gridRowIndex)
            {
                gridExRow = this.GridPIH.GetRow(gridRowIndex);
            }
            TagPhi tag = gridExRow.DataRow as TagPhi;
            if (tag != null)
            {
                tag.Pih = pih.CurrentPih;
            }

            if (gridRowIndex != this.GridPIH.Row)
            {
                this.GridPIH.Row = gridRowIndex;
            }
            // Calls pgPih_PihChanged with the restored type and PIH, which updates HAlignment.Phis
            // and recomputes curves and the view as a normal edit would.
            pgPih_PihChanged(pih._PihType, pih.CurrentPih);
        }

        /// <summary>
        /// To be overriden in each parent based control.
        /// </summary>
        /// <param name="hasUndo"></param>
        /// <param name="hasRedo"></param>
        public override void CheckUndoRedoButtons(bool hasUndo, bool hasRedo)
        {
            this.commandUndo.Enabled = hasUndo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            this.commandRedo.Enabled = hasRedo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
        }
        #endregion


        /// <summary>
        /// Enables the report entries just before the menu opens. The curves report needs curves,
        /// the PIH report needs PIHs, and the alignment and PIH-curves reports need both.
        /// </summary>
        private void commandReport_Popup(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            bool enableCH = GraphDocRoad.HAlignment.Curves.Count == 0 ? false : true;
            bool enablePih = GraphDocRoad.HAlignment.Phis.Count == 0 ? false : true;

            Janus.Windows.UI.InheritableBoolean toenablePih = enablePih ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            Janus.Windows.UI.InheritableBoolean toenableCH = enableCH ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;

            Janus.Windows.UI.InheritableBoolean toenablePihC = enablePih && enableCH ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            Janus.Windows.UI.InheritableBoolean toenableCP = enablePih && enableCH ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;

            commandReportHorizontalAlignment.Enabled = toenableCP;

            commandReportHorizontalCurves.Enabled = toenableCH;
            commandReportPhi.Enabled = toenablePih;
            commandReportPhiCurves.Enabled = toenablePihC;
        }

        /// <summary>
        /// Select the grid rows according to the phis supplied.
        /// </summary>
        public void SelectSeveralPhis(List<CPPhi> points)
        {
            // Selecting suppresses the selection-changed handler while rows are added, so the
            // property panel is not loaded for each one.
            this.Selecting = true;
            this.gridPih.SelectedItems.Clear();
            Janus.Windows.GridEX.GridEXRow[] rows = this.gridPih.GetRows();
            // PIHs are matched by reference, and only the first matching row is selected for each.
            // The first selected row is then scrolled into view, but the current row is not moved.
            foreach (CPPhi p in points)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    Janus.Windows.GridEX.GridEXRow row = rows[i];
                    if (row.DataRow != null)
                    {
                        CPPhi pih = (row.DataRow as TagPhi).Pih;
                        if (pih == p)
                        {
                            this.gridPih.SelectedItems.Add(i);
                            break;
                        }
                    }
                }
            }

            if (this.gridPih.SelectedItems.Count > 0)
            {
                this.gridPih.EnsureVisible(this.gridPih.SelectedItems[0].Position);
            }
            this.Selecting = false;
        }

        /// <summary>
        /// Remove several phis according to the supplied list.
        /// </summary>
        public void RemoveSeveralPhis(List<CPPhi> points)
        {
            // Selects the given PIHs, then deletes the grid's current row without asking. The
            // document is marked changed.
            this.SelectSeveralPhis(points);
            this.DeletePih(false);
            GraphDocRoad.Changed = true;
        }

        /// <summary>
        /// Writes only the layouts marked dirty, under the same road-Guid keys that FormatPihGrid
        /// and FormatCurveGrid load, then clears each flag.
        /// </summary>
        private void SaveRoadsGridExColumnsProperties()
        {
            if (this.gridPihChanged)
            {
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(this.GraphDocRoad.Guid.ToString() + "_gridPih", this.gridPih.GetGridColumnsProperties());
                this.gridPihChanged = false;
            }

            if (this.gridCurvesChanged)
            {
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(this.GraphDocRoad.Guid.ToString() + "_gridCurves", this.gridCurves.GetGridColumnsProperties());
                this.gridCurvesChanged = false;
            }
        }

        #endregion
        #region Events
        /// <summary>
        /// Raised with the PIH loaded from a grid selection, which can be null when several rows
        /// are selected.
        /// </summary>
        public delegate void PihSelectedEventHandler(CPPhi obj);
        public event PihSelectedEventHandler PihSelected;
        public delegate void CurveSelectedEventHandler(CPCurveH obj);
        public event CurveSelectedEventHandler CurveSelected;
        /// <summary>
        /// Raised with null after a PIH has been created from a map point.
        /// </summary>
        public event PHICreatedEventHandler PihCreated;
        public event HorizontalStudyCreatedEventHandler HorizontalStudyCreated;
        public event HorizontalCurveCountChangedEventHandler HorizontalCurveCountChanged;
        public event OpenItemWindowEventHandler OpenStakeoutWindow;
        /// <summary>
        /// The host handles these to run its own undo stack. The push events tell it which grid or
        /// property grid recorded a change.
        /// </summary>
        public event UndoEventHandler UndoEvent;
        public event RedoEventHandler RedoEvent;
        public event PushGridEventHandler PushGridEvent;
        public event PushPropertyGridEventHandler PushPropertyGridEvent;

        #endregion
    }
}
