/*
 * Edits a road's vertical alignment. For each carriageway side it shows grids of PIVs, computed
 * vertical curves and staked grades: the left or single side always, and the right side as well
 * when the horizontal alignment is dual. A panel beside the grids shows the selected PIV or curve
 * in a property grid. PIV edits go into the active side's PIV collection, which is calculated into
 * that side's curve collection and then into stake grades before the grids are rebound. Nearly
 * every method acts on the side whose tab is selected in tabCarriagewaySide. Undo entries carry
 * object arrays whose slot layout the after-undo handlers read back, while Undo and Redo
 * themselves are raised to the host.
 */
using Janus.Windows.UI.Dock;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Dialogs.UndoRedo;
using Bentley.topoGRAPH.PropertyGrid.UndoRedo;
using Bentley.topoGRAPH.Dialogs.Sections;
using Bentley.topoGRAPH.EngineViewer;
using Bentley.topoGRAPH.Reporting;
using CPControls.UndoRedo;
using Janus.Windows.GridEX;
using System.Linq;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    /// <summary>
    /// Overrides Undo, Redo and CheckUndoRedoButtons from EditControlParent. Undo and Redo are
    /// forwarded to the host through events, and the host reports back which toolbar buttons to
    /// enable.
    /// </summary>
    public class EditVAlignmentControl : EditControlParent
    {

        #region Eventos

        /// <summary>
        /// Raised from gridPivs_SelectionChanged with the result of GetCurrentPIV, which can be
        /// null when the current row is the new-record row.
        /// </summary>
        public event PivSelectedEventHandler PivSelected;
        public delegate void PivSelectedEventHandler(TortaTix.Roads.VerticalAlignment.CPPiv obj);
        /// <summary>
        /// Raised from gridCurves_SelectionChanged with the result of GetCurrentCurve, which can be
        /// null.
        /// </summary>
        public event CurveSelectedEventHandler CurveSelected;
        public delegate void CurveSelectedEventHandler(TortaTix.Roads.VerticalAlignment.CPCurveV obj);
        /// <summary>
        /// Raised by NewSection with the sections object, only after the sections dialog returns OK
        /// and the sections are attached to the alignment and the project.
        /// </summary>
        public event OpenItemWindowEventHandler OpenSectionsWindow;
        /// <summary>
        /// Raised from propertyGrid_OnPushUndo after the action's TrackedObject has been filled
        /// with the row index and PIV copy, so the host records a complete entry.
        /// </summary>
        public event PushPropertyGridEventHandler PushPropertyGridEvent;
        /// <summary>
        /// UndoEvent and RedoEvent are raised by the Undo and Redo overrides, whether started from
        /// the toolbar or from pgPiv's own undo and redo events.
        /// </summary>
        public event UndoEventHandler UndoEvent;
        public event RedoEventHandler RedoEvent;
        /// <summary>
        /// Raised after PushUndoPiv has pushed an add or delete entry onto a PIV grid's undo
        /// manager.
        /// </summary>
        public event PushGridEventHandler PushGridEvent;

        #endregion

        #region Membros

        //Propery Grids
        private PGPiv pgPiv;
        /// <summary>
        /// Both property grids are created only by the public constructor and stay null under the
        /// designer constructor, which is why SetPiv and SetCurveV test for null.
        /// </summary>
        private PGCurveV pgCurveV;

        //Vista
        private CPDocView docView;

        /// <summary>
        /// These flags are set to true by the ColumnMoved and SizingColumn handlers.
        /// SaveRoadsGridExColumnsProperties persists each flagged grid's layout and then clears its
        /// flag.
        /// </summary>
        private bool gridLeftPivsChanged;
        private bool gridRightPivsChanged;
        /// <summary>
        /// Toggles which saved layout FormatPivsGrid loads. The first call loads the left key and,
        /// on a dual carriageway, sets this to true so the next call loads the right key and resets
        /// it. This only works because Load formats the left grid before the right one.
        /// </summary>
        private bool getRightPivs;

        private bool gridLeftCurvesChanged;
        private bool gridRightCurvesChanged;
        /// <summary>
        /// Same left-then-right toggle as getRightPivs, used by FormatCurvesGrid.
        /// </summary>
        private bool getRightCurves;

        private bool gridLeftGradeChanged;
        private bool gridRightGradeChanged;
        /// <summary>
        /// Same left-then-right toggle, used by FormatGradeGrid.
        /// </summary>
        private bool getRightGrade;

        /// <summary>
        /// While this is true, both SelectionChanged handlers return at once. Load sets it to false
        /// once the grids are filled.
        /// </summary>
        bool Selecting;
        #endregion

        #region Propriedades

        /// <summary>
        /// Walks from the stakeout's parent, cast to a horizontal alignment, to that alignment's
        /// parent, cast to CPGraphDocRoad. An object of any other type makes the cast throw.
        /// Settings, column layouts and the Changed flag all go through this property.
        /// </summary>
        private CPGraphic.Document.CPGraphDocRoad GraphDocRoad
        {
            get
            {
                return (CPGraphic.Document.CPGraphDocRoad)((TortaTix.Roads.HorizontalAlignment.CPHAlignment)VAlignment.Stakeout.Parent).Parent;
            }
        }
        /// <summary>
        /// Must be set before anything reads Settings or GraphDocRoad, since both are reached
        /// through it.
        /// </summary>
        private TortaTix.Roads.VerticalAlignment.CPVAlignment VAlignment { get; set; }
        private CPGraphic.Document.CPProjectDoc ProjectDoc;
        /// <summary>
        /// Needs docView to be set, so it is only usable after the public constructor has run.
        /// </summary>
        private CPGraphView GraphViewProfile { get { return docView.GraphViewProfile; } }
        private CPGraphic.Document.Settings.CPSettings Settings { get { return GraphDocRoad.Settings; } }
        /// <summary>
        /// GridPIV always returns the left or single grid whatever tab is shown. The CSV export
        /// menu uses it.
        /// </summary>
        public CPControls.CPGridEX GridPIV { get { return gridLeftPivs; } }
        /// <summary>
        /// Returns the PIV grid of the side selected in tabCarriagewaySide. Most PIV edits and undo
        /// handlers go through this property.
        /// </summary>
        public CPControls.CPGridEX ActualGridPIV
        {
            get
            {
                return (tabCarriagewaySide.SelectedTab == pageLeftSide) ? gridLeftPivs : gridRightPivs;
            }
        }
        public CPControls.CPGridEX GridCurves { get { return gridLeftCurves; } }
        public CPControls.CPGridEX GridGrade { get { return gridLeftGrade; } }
        private Stack<TortaTix.Roads.VerticalAlignment.CPPiv> stackPiv = new Stack<TortaTix.Roads.VerticalAlignment.CPPiv>();
        private Stack<TortaTix.Roads.VerticalAlignment.CPCurveV> stackCv = new Stack<TortaTix.Roads.VerticalAlignment.CPCurveV>();

        #endregion

        #region Contrutores

        /// <summary>
        /// Contrutor responsável por criar a instância através do Designer.
        /// </summary>
        protected EditVAlignmentControl()
        {
            // Creates the child controls only. VAlignment, docView, pgPiv and pgCurveV stay unset,
            // so Load and most handlers need an instance built by the public constructor.
            InitializeComponent();
            ProjectDoc = null;
        }

        /// <summary>
        /// Contrutor responsável por criar a instância 
        /// </summary>
        /// <param name="vAlignment"></param>
        /// <param name="dView"></param>
        public EditVAlignmentControl(TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment, CPGraphic.Document.CPProjectDoc projectDoc, CPDocView dView
            )
        {
            // VAlignment and docView are assigned before InitializeComponent and before the
            // property grids are built, because PGPiv and PGCurveV take Settings, which is read
            // through VAlignment.
            VAlignment = vAlignment;
            docView = dView;
            InitializeComponent();
            pgPiv = new PGPiv(Settings);
            // pgPiv reports type changes to PivChanged, asks this control to fill and push undo
            // entries, and routes its undo and redo keys into this control's Undo and Redo.
            pgPiv.PivChanged += PivChanged;
            pgPiv.PushUndoEvent += propertyGrid_OnPushUndo;
            pgPiv.UndoEvent += Undo;
            pgPiv.RedoEvent += Redo;
            // These handlers select the matching row and tab before an undo or redo is applied to
            // the property grid, and re-apply the restored PIV to the grid row afterwards.
            pgPiv.UndoManager.OnAfterUndoRedoEvent += propertyGridUndoManager_OnAfterUndoRedo;
            pgPiv.UndoManager.OnBeforeUndoRedoEvent += propertyGridUndoManager_OnBeforeUndoRedo;
            // pgCurveV is wired only for pushing undo entries; it has no PivChanged-style callback
            // or undo manager hooks here.
            pgCurveV = new PGCurveV(Settings,vAlignment);
            pgCurveV.PushUndoEvent += propertyGrid_OnPushUndo;
            ProjectDoc = projectDoc;
            // When the alignment already has sections, both property grids are disabled. Otherwise
            // the profile view is made editable.
            if (vAlignment.Sections != null)
            {
                pgPiv.Enabled = false;
                pgCurveV.Enabled = false;
            }
            else
            {
                GraphViewProfile.ReadOnly = false;
            }
        }

        #endregion

        #region Control Methods

        private void EditVAlignmentControl_Load(object sender, EventArgs e)
        {

            // Created guards against the Load event running before the window handle exists. The
            // side tabs are hidden for a single carriageway, so only the left grids are used.
            if (Created)
            {

                tabCarriagewaySide.SelectedTab = pageLeftSide;
                if (!VAlignment.Stakeout.HAlignment.DualCarriageway)
                {
                    tabCarriagewaySide.ShowTabs = false;
                }

                // Each grid is bound before it is formatted, because the Format methods call
                // RetrieveStructure on the bound data. Left is formatted before right so the get*
                // toggles pick the right saved layouts.
                LoadGrade(gridLeftGrade, TortaTix.CarriagewaySide.Left);
                FormatGradeGrid(gridLeftGrade);

                LoadCurvesGrid(gridLeftCurves, VAlignment.LeftOrSingleCurves);
                FormatCurvesGrid(gridLeftCurves);

                LoadPivsGrid(gridLeftPivs, VAlignment.LeftOrSinglePivs);
                FormatPivsGrid(gridLeftPivs);

                // The grid undo manager's after-undo hook re-applies an added or deleted PIV to
                // the alignment's collection. The right grid gets the same hook only when it is
                // filled.
                gridLeftPivs.UndoManager.OnAfterUndoRedo += gridPivs_OnAfterUndoRedo;

                if (VAlignment.Stakeout.HAlignment.DualCarriageway)
                {

                    LoadGrade(gridRightGrade, TortaTix.CarriagewaySide.Right);
                    FormatGradeGrid(gridRightGrade);

                    LoadCurvesGrid(gridRightCurves, VAlignment.RightCurves);
                    FormatCurvesGrid(gridRightCurves);

                    LoadPivsGrid(gridRightPivs, VAlignment.RightPivs);
                    FormatPivsGrid(gridRightPivs);

                    gridRightPivs.UndoManager.OnAfterUndoRedo += gridPivs_OnAfterUndoRedo;


                }

            }
            // Selection handlers stay silent until this point, so binding the grids does not push
            // selections into the property grid or raise PivSelected.
            Selecting = false;

        }

        #endregion

        #region Pivs

        /// <summary>
        /// Wraps each PIV of the collection in a TagPiv and binds the grid to a new BindingList.
        /// That list is what AddPiv, InsertPiv, DeletePiv and SelectPiv later cast DataSource back
        /// to. Rebinding drops the previous list, so tags held from it no longer belong to the
        /// grid.
        /// </summary>
        private void LoadPivsGrid(CPControls.CPGridEX gridPivs, TortaTix.Roads.VerticalAlignment.CPPivCollection pivs)
        {

            // Criar uma coleção que permite o binding correcto.
            BindingList<TagPiv> collectionPivs = new BindingList<TagPiv>();
            collectionPivs.RaiseListChangedEvents = true;

            TagPiv tag;
            foreach (TortaTix.Roads.VerticalAlignment.CPPiv piv in (pivs))
            {

                // Each tag carries the PIV and a copy of its type. The type is the column the
                // grid's combo edits.
                tag = new TagPiv( VAlignment);
                tag.Piv = piv;
                tag.PivType = piv.PivType;

                collectionPivs.Add(tag);
            }

            // Dados do grid
            gridPivs.SetDataBinding(collectionPivs, null);

        }

        /// <summary>
        /// Builds the PIV grid's columns and applies any layout saved for this alignment. The
        /// columns are type, name, stake, station with 3 decimals, and elevation with
        /// Settings.ElevationPrecision decimals, in that order.
        /// </summary>
        private void FormatPivsGrid(CPControls.CPGridEX gridPivs)
        {


            // Exceptions from RetrieveStructure are swallowed, and the columns below are set up
            // even if it fails.
            try
            {
                gridPivs.RetrieveStructure();
            }
            catch (Exception)
            {
                // do nothing
            }

            // column is post-incremented, so the type, name, stake, station and elevation columns
            // get indexes 0 to 4.
            int column = 0;
            var dictionaryPivTypes = TortaTix.Roads.VerticalAlignment.CPPiv.GetPivNames();
            gridPivs.SetComboColumn(nameof(TagPiv.PivType), EditVAlignmentControlStrings.String2, column++, 100, SysaNix.CPEnumHelper<TortaTix.PivType>.DictionaryToObjects(dictionaryPivTypes), true, false);
            gridPivs.SetTextColumn(nameof(TagPiv.Name), EditVAlignmentControlStrings.String3, column++, 150, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            gridPivs.SetTextColumn(nameof(TagPiv.Stake), EditVAlignmentControlStrings.Stake, column++, 150, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            gridPivs.SetDimensionColumn(nameof(TagPiv.Station), EditVAlignmentControlStrings.String4, column++, 90, 3, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            gridPivs.SetDimensionColumn(nameof(TagPiv.Elevation), EditVAlignmentControlStrings.String5, column, 90, Settings.ElevationPrecision, true, false, Janus.Windows.GridEX.EditType.NoEdit);

            // Example on a dual carriageway: Load's first call finds getRightPivs false, loads the
            // "<guid>_gridLeftPivs" layout and sets the flag. The second call loads
            // "<guid>_gridRightPivs" and clears it.
            if (!getRightPivs)
            {
                gridPivs.SetGridColumnsProperties(GraphDocRoad.CurrentProjectDoc.LoadGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridLeftPivs"));
                if (VAlignment.Stakeout.HAlignment.DualCarriageway)
                    getRightPivs = true;
            }
            else
            {
                gridPivs.SetGridColumnsProperties(GraphDocRoad.CurrentProjectDoc.LoadGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridRightPivs"));
                getRightPivs = false;
            }

        }



        /// <summary>
        /// Cancels the grid's own record deletion when DeletePiv returns false, which happens when
        /// the user answers No to the confirmation.
        /// </summary>
        private void gridPivs_DeletingRecords(object sender, CancelEventArgs e)
        {

            if (!DeletePiv())
                e.Cancel = true;

        }

        /// <summary>
        /// Shared by both PIV grids. Shows the selected PIV in pgPiv and notifies listeners through
        /// PivSelected.
        /// </summary>
        private void gridPivs_SelectionChanged(Object sender, EventArgs e)
        {

            CPControls.CPGridEX gridPivs = (CPControls.CPGridEX)sender;

            // Returns early while loading, while Selecting is set, or when the selection is empty,
            // so clearing a selection never pushes a null PIV.
            if (!Created || Selecting || gridPivs.SelectedItems.Count == 0)
                return;

            TortaTix.Roads.VerticalAlignment.CPPiv piv = GetCurrentPIV(gridPivs);

            pgPiv.SetPiv(piv);
            ShowProperties(pgPiv, "PIV" + pgPiv.Title);
            if (PivSelected != null)
            {
                PivSelected(piv);
            }

        }

        /// <summary>
        /// Returns the PIV behind the single selected row.
        /// </summary>
        private TortaTix.Roads.VerticalAlignment.CPPiv GetCurrentPIV(CPControls.CPGridEX gridPivs)
        {

            int position = -1;
            // position stays -1 unless exactly one row is selected. A multi-row selection
            // therefore yields null.
            if (gridPivs.SelectedItems.Count == 1)
            {
                position = gridPivs.SelectedItems[0].Position; // Primeira Linha / 1ª Selecção
            }

            TortaTix.Roads.VerticalAlignment.CPPiv piv = null;

            TagPiv tag = (TagPiv)gridPivs.GetRow(position).DataRow;

            // A qualquer momento esta apanhar o NewRow.
            if (gridPivs.CurrentRow.DataRow != null)
            {
                // The PIV is returned only when the current row has a data row and position is not
                // -1. The new-record row, whose DataRow is null, yields null.
                piv = position != -1 ? tag.Piv : null;
            }

            return piv;

        }

        /// <summary>
        /// Entering a PIV grid shows the current row's PIV in the property panel, or an empty pgPiv
        /// on the new-record row, without raising PivSelected.
        /// </summary>
        private void gridPivs_Enter(object sender, System.EventArgs e)
        {

            CPControls.CPGridEX gridPivs = (CPControls.CPGridEX)sender;

            if (!Created || gridPivs.CurrentRow == null)
                return;

            TortaTix.Roads.VerticalAlignment.CPPiv piv = gridPivs.CurrentRow.DataRow != null ? ((TagPiv)gridPivs.CurrentRow.DataRow).Piv : null;

            SetPiv(piv);

        }

        private void menuItemPivAdd_Click(object sender, EventArgs e)
        {

            AddPiv();

        }

        private void menuItemPivInsert_Click(object sender, EventArgs e)
        {

            InsertPiv();

        }

        private void menuItemPivDelete_Click(object sender, EventArgs e)
        {

            DeletePiv();

        }

        private void menuItemPivCalculate_Click(object sender, EventArgs e)
        {

            CalculateVerticalCurves();

        }

        /// <summary>
        /// Enables the PIV context menu items to match the current row of the active side's grid.
        /// </summary>
        private void contextMenuPiv_Opening(object sender, CancelEventArgs e)
        {

            CPControls.CPGridEX gridPivs = tabCarriagewaySide.SelectedTab == pageLeftSide ? gridLeftPivs : gridRightPivs;

            // With no current row, or on the new-record row with no PIV behind it, Insert, Delete
            // and Calculate are disabled and Add keeps its previous state.
            if ((gridPivs.CurrentRow == null) ||
                (gridPivs.CurrentRow.RowType == RowType.NewRecord && (gridPivs.CurrentRow.DataRow == null || ((TagPiv)gridPivs.CurrentRow.DataRow).Piv == null)))
            {
                menuItemPivInsert.Enabled = false;
                menuItemPivDelete.Enabled = false;
                menuItemPivCalculate.Enabled = false;
                return;
            }

            // Otherwise Add, Insert and Delete are enabled. Calculate needs at least 2 rows: with
            // 1 row it is disabled, with 2 or more it is enabled.
            menuItemPivAdd.Enabled = true;
            menuItemPivInsert.Enabled = true;
            menuItemPivDelete.Enabled = true;

            // Verificar se está com 2 PIV's ou mais, para ser pode calcular as curvas.
            if (gridPivs.GetRows().Length < 2) menuItemPivCalculate.Enabled = false;
            else menuItemPivCalculate.Enabled = true;


        }

        /// <summary>
        /// Appends a new Point PIV to the active side. +infinity is the "not supplied" marker for
        /// station and elevation; the menu calls leave both unset, so CreatePIV's defaults stay.
        /// </summary>
        private void AddPiv(double station = double.PositiveInfinity, double elevation = double.PositiveInfinity)
        {

            CPControls.CPGridEX gridPivs = tabCarriagewaySide.SelectedTab == pageLeftSide ? gridLeftPivs : gridRightPivs;

            gridPivs.GetRows();

            TagPiv tag = new TagPiv( VAlignment) ;
            tag.Piv = TortaTix.Roads.VerticalAlignment.CPPiv.CreatePIV(TortaTix.PivType.Point, VAlignment);
            tag.PivType = TortaTix.PivType.Point;
            // Both values must be supplied. If only the station is given, neither value is
            // applied.
            if ((station != Double.PositiveInfinity) && (elevation != Double.PositiveInfinity))
            {
                tag.Piv.Station = station;
                tag.Piv.Elevation = elevation;
            }
            // Works only while DataSource is the BindingList<TagPiv> set by LoadPivsGrid.
            BindingList<TagPiv> collectionPivs = (BindingList<TagPiv>)gridPivs.DataSource;
            collectionPivs.Add(tag);
            // The tag is appended to the grid's list and the PIV to the side's alignment
            // collection, so both stay in the same order and indexes mean the same thing in each.
            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
                VAlignment.LeftOrSinglePivs.Add(tag.Piv);
            else
                VAlignment.RightPivs.Add(tag.Piv);

            // Refetch makes the grid show the new row. The last row is then made current so the
            // undo entry records that row and its index.
            gridPivs.Refetch();

            int rows = gridPivs.GetRows().Length;
            if (rows > 0)
            {
                gridPivs.Row = rows - 1;
                PushUndoPiv(gridPivs.GetRow(), tag.Piv, GridExUndoOpCode.OpCodeRowAdded);
            }
            else
            {
                // Reached only when the grid shows no rows after the append.
                gridPivs.SelectedItems.Clear();
            }


            // Recomputes curves or clears them depending on the PIV data, refreshes the views and
            // shows the new PIV in pgPiv.
            UpdatePivView(tag);

        }

        /// <summary>
        /// Inserts a new Point PIV just after the current row of the active side, with the same
        /// station and elevation marker rule as AddPiv.
        /// </summary>
        private void InsertPiv(double station = double.PositiveInfinity, double elevation = double.PositiveInfinity)
        {
            CPControls.CPGridEX gridPivs = this.ActualGridPIV;
            // Nothing is inserted while the current row is the new-record row without a PIV.
            if (gridPivs.CurrentRow.RowType == RowType.NewRecord)
                if (gridPivs.CurrentRow.DataRow == null || ((TagPiv)gridPivs.CurrentRow.DataRow).Piv == null)
                    return;

            // Commits any pending edit in the grid first. If the grid refuses the commit, no PIV
            // is inserted.
            if (!gridPivs.UpdateData())
                return;

            gridPivs.GetRows();
            int index = gridPivs.CurrentRow.Position;

            BindingList<TagPiv> collectionPivs = (BindingList<TagPiv>)gridPivs.DataSource;

            TagPiv tag = new TagPiv( VAlignment);
            tag.Piv = TortaTix.Roads.VerticalAlignment.CPPiv.CreatePIV(TortaTix.PivType.Point, VAlignment);
            tag.PivType = TortaTix.PivType.Point;
            if ((station != Double.PositiveInfinity) && (elevation != Double.PositiveInfinity))
            {
                tag.Piv.Station = station;
                tag.Piv.Elevation = elevation;
            }
            // The insertion index is the current row plus one. Example: with row 2 current, the
            // new tag goes to index 3 of the BindingList and the PIV to index 3 of the side's
            // collection.
            index = gridPivs.Row + 1;
            collectionPivs.Insert(index, tag);
            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
                VAlignment.LeftOrSinglePivs.Insert(index, tag.Piv);
            else
                VAlignment.RightPivs.Insert(index, tag.Piv);

            gridPivs.Refetch();
            // The inserted row becomes current before the undo push, so the entry records its row
            // and index.
            gridPivs.Row = index;

            PushUndoPiv(gridPivs.GetRow(), tag.Piv, GridExUndoOpCode.OpCodeRowAdded); // Transformar isto numa colecção.

            UpdatePivView(tag);

        }

        /// <summary>
        /// Deletes the current PIV of the active side after the user confirms. Returns false when
        /// the answer is No, and true once the PIV is removed and the view is updated.
        /// </summary>
        private bool DeletePiv()
        {

            CPControls.CPGridEX gridPivs = tabCarriagewaySide.SelectedTab == pageLeftSide ? gridLeftPivs : gridRightPivs;

            BindingList<TagPiv> collectionPivs = (BindingList<TagPiv>)gridPivs.DataSource;

            Janus.Windows.GridEX.GridEXRow rowSelected = gridPivs.CurrentRow;

            // Reads the tag at the grid's Row index, which relies on grid rows and BindingList
            // entries being in the same order (AutomaticSort is off on these grids).
            TagPiv tag = collectionPivs[gridPivs.Row];
            TortaTix.Roads.VerticalAlignment.CPPiv piv = tag.Piv;

            PushUndoPiv(rowSelected, piv, GridExUndoOpCode.OpCodeRowDeleted);
            // String1 followed by the PIV name forms the confirmation question. A No answer leaves
            // both lists untouched.
            if(SysaNix.CPUserMessage.ShowQuestion($"{EditVAlignmentControlStrings.String1} {piv.Name}?", "", null) == DialogResult.No)
                return false;
            // The position is kept so the row that moves into the deleted slot can be selected
            // afterwards.
            int index = gridPivs.CurrentRow.Position;

            // The tag is removed from the grid list and the same PIV object from the side's
            // collection, keeping the two aligned.
            collectionPivs.RemoveAt(gridPivs.Row);

            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
                VAlignment.LeftOrSinglePivs.Remove(piv);
            else
                VAlignment.RightPivs.Remove(piv);

            gridPivs.Refetch();

            // Chama o evento SelectedChanged
            int rows = gridPivs.GetRows().Length;
            // Example: with 3 rows and position 1 deleted, 2 rows remain and row 1 is selected. If
            // position 2 was deleted, rows (2) is not greater than 2, so the last row, 1, is
            // selected. With no rows left, the selection is cleared and the deleted tag is passed
            // on below.
            if (rows > index)
            {
                gridPivs.Row = index;
                tag = gridPivs.CurrentRow.DataRow as TagPiv;
            }
            else if (rows > 0)
            {
                gridPivs.Row = rows - 1;
                tag = gridPivs.CurrentRow.DataRow as TagPiv;
            }
            else
            {
                gridPivs.SelectedItems.Clear();
            }

            // tag is the newly current row's tag when one exists. Otherwise it is still the
            // deleted PIV's tag.
            UpdatePivView(tag);
            return true;

        }

        /// <summary>
        /// Called by pgPiv when the PIV type is changed, and by the after-undo handler. It replaces
        /// the current row's PIV in both the tag and the side's collection. When the type differs
        /// from the old PIV's type, a PIV of the new type is created carrying newPiv's name,
        /// station and elevation. When the type is the same, newPiv itself is used.
        /// </summary>
        public void PivChanged(TortaTix.PivType typeNewPiv, TortaTix.Roads.VerticalAlignment.CPPiv newPiv)
        {

            TortaTix.Roads.VerticalAlignment.CPPiv previousPiv = null;

            CPControls.CPGridEX gridPivs = ActualGridPIV;

            if (gridPivs.CurrentRow != null)
            {

                TagPiv tag = (TagPiv)gridPivs.CurrentRow.DataRow;

                // +infinity marks an unset value. Here it is reset to 0 on the old PIV before it
                // is replaced.
                if (tag.Piv.Station == double.PositiveInfinity) tag.Piv.Station = 0;
                if (tag.Piv.Elevation == double.PositiveInfinity) tag.Piv.Elevation = 0;

                TortaTix.Roads.VerticalAlignment.CPPiv oldPiv = tag.Piv;

                TortaTix.Roads.VerticalAlignment.CPPiv piv = null;

                // A new object is created only when the type actually changes. For the same type,
                // newPiv is stored as given.
                if ((oldPiv == null) || (oldPiv.PivType != typeNewPiv))
                {

                    if ((previousPiv != null) && (previousPiv.PivType == typeNewPiv))
                    {
                        piv = previousPiv;
                        pgPiv.SetPiv(piv);
                    }
                    else
                    {
                        // CreatePIV gives an object of the class for the new type. Only name,
                        // station and elevation carry over from newPiv; any type-specific values
                        // start fresh.
                        piv = TortaTix.Roads.VerticalAlignment.CPPiv.CreatePIV(typeNewPiv, VAlignment);
                        if (newPiv != null)
                        {
                            piv.Name = newPiv.Name;
                            piv.Station = newPiv.Station;
                            piv.Elevation = newPiv.Elevation;
                        }
                    }

                }
                else
                    piv = newPiv;

                // The tag's PIV and PivType are updated together, so the type combo shows the new
                // type.
                tag.Piv = piv;
                tag.PivType = typeNewPiv;

                // The replacement goes into the same slot IndexOf finds for the old object, so PIV
                // order along the alignment is kept.
                if (oldPiv != null)
                {
                    if (tabCarriagewaySide.SelectedTab == pageLeftSide)
                    {
                        int index = VAlignment.LeftOrSinglePivs.IndexOf(oldPiv);
                        VAlignment.LeftOrSinglePivs[index] = piv;
                    }
                    else
                    {
                        int index = VAlignment.RightPivs.IndexOf(oldPiv);
                        VAlignment.RightPivs[index] = piv;
                    }

                }

                // Recalculates or clears curves and refreshes the views for the changed PIV.
                UpdatePivView(tag);

            }

        }

        /// <summary>
        /// Runs before pgPiv's undo manager applies an undo or redo. It puts the grid row, property
        /// grid contents and tabs back where the entry was recorded.
        /// </summary>
        private void propertyGridUndoManager_OnBeforeUndoRedo(Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid source, Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGrid action, CPControls.UndoRedo.ActionType type)
        {
            // TrackedObject is the array filled by propertyGrid_OnPushUndo: slot 0 holds the row
            // index and slot 1 holds the PIV. A missing slot or a PIV of another type throws.
            var changedItem = action.TrackedObject as object[];
            var row = changedItem.Length > 0 ? (int)changedItem[0] : -1;
            var piv = changedItem.Length > 1 ? changedItem[1] as TortaTix.Roads.VerticalAlignment.CPPiv : null;
            if (piv == null || row == -1)
                throw new Exception("Either the PIV reference or the Row reference is null.");

            // The row is set on the side currently shown, before the tab switch below.
            if (ActualGridPIV.Row != row)
                ActualGridPIV.Row = row;

            // pgPiv is pointed at the tracked PIV only when it is showing a different one, so an
            // unchanged selection is not reset.
            if (!pgPiv.CurrentPiv.Equals(piv))
                SetPiv(piv);

            // ViewCarriagewaySide is kept in step by tabCarriagewaySide_SelectedTabChanged. Here
            // it chooses which side's PIV tab to bring forward.
            TortaTix.CarriagewaySide carriagewaySide = piv.VAlignment.ViewCarriagewaySide;
            if (carriagewaySide == TortaTix.CarriagewaySide.Right)
            {
                tabCarriagewaySide.SelectedTab = pageRightSide;
                SelectedTab(tabControlRightSide.SelectedTab = pageRightPivs);
            }
            else
            {
                tabCarriagewaySide.SelectedTab = pageLeftSide;
                SelectedTab(tabControlLeftSide.SelectedTab = pageLeftPiv);
            }
        }

        /// <summary>
        /// Runs after pgPiv's undo manager has applied an undo or redo. It writes the restored PIV
        /// back into the current row through PivChanged.
        /// </summary>
        private void propertyGridUndoManager_OnAfterUndoRedo(Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid source, Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGrid action, CPControls.UndoRedo.ActionType type)
        {
            PGPiv pg = source as PGPiv;
            var tabPage = tabCarriagewaySide.SelectedTab;
            var gridPivs = ActualGridPIV;

            // Sources other than PGPiv, and entries without the object array, are ignored.
            if (pg == null)
                return;
            var changedItem = action.TrackedObject as object[];
            if (changedItem == null)
                return;
            var row = changedItem.Length > 0 ? (int)changedItem[0] : -1;
            var piv = changedItem.Length > 1 ? changedItem[1] as TortaTix.Roads.VerticalAlignment.CPPiv : null;
            // Undo restores the entry's PreviousObject, while Redo re-applies the tracked PIV from
            // slot 1.
            var prevPiv = action.PreviousObject as TortaTix.Roads.VerticalAlignment.CPPiv ?? null;
            if (type == ActionType.Redo)
                prevPiv = piv;

            if (prevPiv != null)
            {
                // The row is moved only when the index lies within the grid's rows and differs
                // from the current row.
                if (row > -1 && row < gridPivs.RowCount && gridPivs.CurrentRow.RowIndex != row)
                    gridPivs.Row = row;

                // Passing the restored PIV's own type means PivChanged either keeps it as is or
                // rebuilds it as the same type.
                PivChanged(prevPiv.PivType, prevPiv);
            }

        }

        /// <summary>
        /// Recalculates the active side from its PIVs after any PIV change, redraws the profile,
        /// marks the document changed and shows tag.Piv in pgPiv. It always returns true.
        /// </summary>
        private bool UpdatePivView(TagPiv tag)
        {

            CPControls.CPGridEX gridPivs = this.ActualGridPIV;

            var rows = gridPivs.GetRows();

            if (gridPivs.CurrentRow.Position > 0)
            {
                TagPiv tagPrevi = (TagPiv)rows[gridPivs.CurrentRow.Position - 1].DataRow;
            }

            if (gridPivs.CurrentRow.Position < rows.Length - 1)
            {
                TagPiv tagNext = (TagPiv)rows[gridPivs.CurrentRow.Position + 1].DataRow;
            }

            // Curves are recalculated only when the PIV reports itself valid, the grid has at
            // least 2 rows and ValidatePivData accepts its type-specific values. Any other case
            // clears the side's curves and grades.
            if (tag.Piv.IsValid() && gridPivs.GetRows().Length > 1)
            {
                if (ValidatePivData(tag.Piv))
                {
                    CalculateVerticalCurves();
                }
                else
                {
                    ClearCurves();
                }
            }
            else
            {
                ClearCurves();
            }

            // The profile is redrawn and the document is flagged as changed whichever branch ran.
            GraphViewProfile.RefreshScreen(true);


            GraphDocRoad.Changed = true;
            gridPivs.Refresh();
            gridLeftCurves.Refresh();

            // pgPiv ends up showing tag.Piv, even after a delete that left no rows.
            pgPiv.SetPiv(tag.Piv);
            ShowProperties(pgPiv, "PIV: " + pgPiv.Title);

            return true;

        }

        /// <summary>
        /// Checks that the values needed by the PIV's type are set, where +infinity means "not
        /// set". Point always passes. CompoundParabola needs L1 and L2. ParabolaOverPoint needs
        /// MandatoryElevation and Value when it is a CPPivParabola, and passes otherwise. Circular
        /// and Parabola need Value. Any other type fails.
        /// </summary>
        public bool ValidatePivData(TortaTix.Roads.VerticalAlignment.CPPiv piv)
        {

            // Verificar se os dados estão preenchidos de acordo com o tipo de PIV.

            double value = double.PositiveInfinity;

            if (piv.PivType == TortaTix.PivType.Circular)
            {
                TortaTix.Roads.VerticalAlignment.CPPivCircular pivCircular = piv as TortaTix.Roads.VerticalAlignment.CPPivCircular;
                if (pivCircular != null)
                {
                    value = pivCircular.Value;
                }
            }
            else if (piv.PivType == TortaTix.PivType.Parabola)
            {
                TortaTix.Roads.VerticalAlignment.CPPivParabola pivParabola = piv as TortaTix.Roads.VerticalAlignment.CPPivParabola;
                if (pivParabola != null)
                {
                    value = pivParabola.Value;
                }
            }
            else if (piv.PivType == TortaTix.PivType.CompoundParabola)
            {
                TortaTix.Roads.VerticalAlignment.CPPivCompParabola pivCompParabola = piv as TortaTix.Roads.VerticalAlignment.CPPivCompParabola;
                // A CompoundParabola PIV that is not a CPPivCompParabola object fails, and so does
                // one with either length unset.
                if ((pivCompParabola == null) || (pivCompParabola.L1 == double.PositiveInfinity) || (pivCompParabola.L2 == double.PositiveInfinity))
                    return false;
                else
                    return true;
            }
            else if (piv.PivType == TortaTix.PivType.ParabolaOverPoint)
            {
                TortaTix.Roads.VerticalAlignment.CPPivParabola pivParabola = piv as TortaTix.Roads.VerticalAlignment.CPPivParabola;
                if (pivParabola != null)
                {
                    // Both the mandatory elevation and the value must be set. A ParabolaOverPoint
                    // that is not a CPPivParabola is accepted.
                    if ((pivParabola.MandatoryElevation == double.PositiveInfinity) || (pivParabola.Value == double.PositiveInfinity))
                        return false;
                }
                return true;
            }
            else if (piv.PivType == TortaTix.PivType.Point)
            {
                return true;
            }
            // Circular and Parabola reach this line. value stays +infinity when the cast fails or
            // Value is unset, and either case returns false.
            return (value != double.PositiveInfinity);

        }

        #endregion

        #region Curvas

        /// <summary>
        /// Wraps each curve in a TagVCurve and binds the curve grid to a new BindingList, which
        /// UpdateCurveView, CalculatePIVs and SelectCurveV cast DataSource back to.
        /// </summary>
        private void LoadCurvesGrid(CPControls.CPGridEX gridCurves, TortaTix.Roads.VerticalAlignment.CPCurveVCollection curves)
        {

            // Criar uma coleção que permite o binding correcto
            BindingList<TagVCurve> collectionCurves = new BindingList<TagVCurve>();
            collectionCurves.RaiseListChangedEvents = true;

            TagVCurve tag;
            foreach (TortaTix.Roads.VerticalAlignment.CPCurveV curve in (curves))
            {

                tag = new TagVCurve( VAlignment);
                tag.Curve = curve;
                tag.CurveType = curve.CurveType;
                // Only circular curves copy their start station and elevation into the tag's own
                // fields. Other curve types leave those fields as TagVCurve sets them.
                if (tag.CurveType == TortaTix.CurveVType.Circular)
                {
                    tag.StartStation = tag.Curve.StartStation;
                    tag.StartElevation = tag.Curve.StartElevation;
                }

                collectionCurves.Add(tag);
            }

            // Dados do grid
            gridCurves.SetDataBinding(collectionCurves, null);

        }

        /// <summary>
        /// Builds the curve grid's columns: type, start point name, start station, start stake and
        /// start elevation, in that order. Station and stake swap places compared with the PIV
        /// grid.
        /// </summary>
        private void FormatCurvesGrid(CPControls.CPGridEX gridCurves)
        {

            try
            {
                gridCurves.RetrieveStructure();
            }
            catch (Exception)
            {
                // do nothing
            }

            int column = 0;
            var dictionaryCurveVTypes = TortaTix.Roads.VerticalAlignment.CPCurveV.GetCurveVNames();
            gridCurves.SetComboColumn(nameof(TagVCurve.CurveType), EditVAlignmentControlStrings.String2, column++, 150, SysaNix.CPEnumHelper<TortaTix.CurveVType>.DictionaryToObjects(dictionaryCurveVTypes), true, false);
            gridCurves.SetTextColumn(nameof(TagVCurve.StartPointName), EditVAlignmentControlStrings.String3, column++, 150, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            gridCurves.SetDimensionColumn(nameof(TagVCurve.StartStation), EditVAlignmentControlStrings.String4, column++, 100, 3, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            gridCurves.SetTextColumn(nameof(TagVCurve.StartStake), EditVAlignmentControlStrings.Stake, column++, 100, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            gridCurves.SetDimensionColumn(nameof(TagVCurve.StartElevation), EditVAlignmentControlStrings.String5, column++, 100, Settings.ElevationPrecision, true, false, Janus.Windows.GridEX.EditType.NoEdit);


            // Same left-then-right layout toggle as FormatPivsGrid, using the "_gridLeftCurves"
            // and "_gridRightCurves" keys.
            if (!getRightCurves)
            {
                gridCurves.SetGridColumnsProperties(GraphDocRoad.CurrentProjectDoc.LoadGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridLeftCurves"));
                if (VAlignment.Stakeout.HAlignment.DualCarriageway)
                    getRightCurves = true;
            }
            else
            {
                gridCurves.SetGridColumnsProperties(GraphDocRoad.CurrentProjectDoc.LoadGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridRightCurves"));
                getRightCurves = false;
            }
        }

        /// <summary>
        /// Shared by both curve grids. It shows the selected curve in pgCurveV and raises
        /// CurveSelected, with the same early returns as the PIV handler.
        /// </summary>
        private void gridCurves_SelectionChanged(Object sender, EventArgs e)
        {

            CPControls.CPGridEX gridCurves = (CPControls.CPGridEX)sender;

            if (!Created || Selecting || gridCurves.SelectedItems.Count == 0)
                return;

            TortaTix.Roads.VerticalAlignment.CPCurveV curve = GetCurrentCurve(gridCurves);

            SetCurveV(curve);
            // This replaces the panel caption SetCurveV just wrote (String8 and a space) with
            // String7 followed by the title.
            ShowProperties(pgCurveV, Roads.EditVAlignmentControlStrings.String7 + pgCurveV.Title);
            if (CurveSelected != null) { CurveSelected(curve); }
        }

        /// <summary>
        /// Same rules as GetCurrentPIV: the curve is returned only when exactly one row is selected
        /// and that row has a tag.
        /// </summary>
        private TortaTix.Roads.VerticalAlignment.CPCurveV GetCurrentCurve(CPControls.CPGridEX gridCurves)
        {
            int position = -1;
            if (gridCurves.SelectedItems.Count == 1)
            {
                position = gridCurves.SelectedItems[0].Position; // Primeira Linha / 1ª Selecção
            }

            TortaTix.Roads.VerticalAlignment.CPCurveV curve = null;

            TagVCurve tag = (TagVCurve)gridCurves.GetRow(position).DataRow;

            if (tag != null)
            {
                curve = position != -1 ? tag.Curve : null;
            }
            return curve;
        }

        /// <summary>
        /// Entering a curve grid shows the current row's curve, or null when there is no current
        /// row or data row, without raising CurveSelected.
        /// </summary>
        private void gridCurves_Enter(object sender, System.EventArgs e)
        {

            CPControls.CPGridEX gridCurves = (CPControls.CPGridEX)sender;

            TortaTix.Roads.VerticalAlignment.CPCurveV curve = (gridCurves.CurrentRow != null) && (gridCurves.CurrentRow.DataRow != null) ? ((TagVCurve)gridCurves.CurrentRow.DataRow).Curve : null;

            SetCurveV(curve);
        }

        /// <summary>
        /// Rebuilds each curve of the active side from the start point of the row after it, then
        /// derives PIVs from the rebuilt curves. Returns false when there are fewer than 2 rows or
        /// a pair fails, and true once CalculatePIVs has run.
        /// </summary>
        private bool UpdateCurveView(TagVCurve tag)
        {

            CPControls.CPGridEX gridCurves = tabCarriagewaySide.SelectedTab == pageLeftSide ? gridLeftCurves : gridRightCurves;

            // Commits any pending grid edit so the tags hold the values being rebuilt from.
            gridCurves.UpdateData();

            BindingList<TagVCurve> collectionCurves = (BindingList<TagVCurve>)gridCurves.DataSource;
            // A single curve has no following start point, so nothing can be rebuilt.
            if ((collectionCurves.Count < 2))
            {
                return false;
            }

            TagVCurve antePreviousCurve = null;
            TagVCurve previousCurve = null;
            TagVCurve currentCurveTag = collectionCurves[0];

            // Each pass rebuilds row i-1 from rows i-2, i-1 and i. Example with 4 rows: (none, 0,
            // 1), then (0, 1, 2), then (1, 2, 3). The last row is never rebuilt here.
            for (int i = 1; i < collectionCurves.Count; i++)
            {

                currentCurveTag = collectionCurves[i];
                if (i > 1)
                {
                    antePreviousCurve = collectionCurves[i - 2];
                }
                previousCurve = collectionCurves[i - 1];
                if (CalculateVerticalCurve(antePreviousCurve, previousCurve, currentCurveTag))
                {
                    antePreviousCurve = previousCurve;
                    previousCurve = currentCurveTag;
                }
                else
                {
                    // Stops at the first pair that fails. Rows rebuilt before that keep their new
                    // curves and CalculatePIVs is not run.
                    return false;
                }
            }

            CalculatePIVs();

            return true;

        }

        /// <summary>
        /// Replaces previousCurveTag.Curve with a curve of the same type that runs from its own
        /// start point towards the current tag's start point. The current tag is not modified.
        /// Returns false when a start value it needs is null, and true otherwise, including for
        /// types it does not rebuild.
        /// </summary>
        private bool CalculateVerticalCurve(TagVCurve antePreviousCurveTag, TagVCurve previousCurveTag, TagVCurve currentCurveTag)
        {

            //Calcular a curva anterior com o STATION da próxima e MESMO TYPE
            if ((currentCurveTag.StartStation == null) || ((previousCurveTag.StartStation == null) ||
                (currentCurveTag.StartElevation == null) || (previousCurveTag.StartStation == null)))
            {
                return false;
            }

            // These nullable casts are safe only because of the null checks above.
            double previousStartStation = (double)previousCurveTag.StartStation;
            double previousStartElevation = (double)previousCurveTag.StartElevation;
            double currentStartStation = (double)currentCurveTag.StartStation;
            double currentStartElevation = (double)currentCurveTag.StartElevation;
            double incomingGradiante = double.PositiveInfinity;
            TortaTix.Point.CPPoint3D previousStartPoint = new TortaTix.Point.CPPoint3D(previousStartStation, previousStartElevation);
            TortaTix.Point.CPPoint3D currentStartPoint = new TortaTix.Point.CPPoint3D(currentStartStation, currentStartElevation);
            double? previousStation = previousCurveTag.StartStation;
            string tempStartPointName = previousCurveTag.StartPointName;
            // A gradient row becomes a straight segment between the two start points. A Gradient
            // value typed on the row then overrides its incoming gradient.
            if (previousCurveTag.CurveType == TortaTix.CurveVType.Gradient)
            {
                incomingGradiante = previousCurveTag.Gradient.HasValue ? (double)previousCurveTag.Gradient : double.PositiveInfinity;
                previousCurveTag.Curve = new TortaTix.Roads.VerticalAlignment.CPCurveVGradient(previousStartStation, previousStartElevation,
                  currentStartStation, currentStartElevation, VAlignment);
                if (incomingGradiante != double.PositiveInfinity)
                {
                    previousCurveTag.Curve.IncomingGradient = incomingGradiante;
                }
            }
            else
            {
                // In this branch incomingGradiante is still +infinity, so the incoming gradient
                // always comes from the curve two rows back. antePreviousCurveTag must therefore
                // be present.
                double incomingGradient = incomingGradiante != double.PositiveInfinity ? incomingGradiante : antePreviousCurveTag.Curve.OutgoingGradient;
                double calculatedOutGoingGradient = double.PositiveInfinity;
                double radius = double.PositiveInfinity;

                // deltaStation is the horizontal distance between the two start points. It is the
                // parabola's horizontal length and the base of the midpoint below.
                double deltaStation = currentStartStation - previousStartStation;
                double parabolaLCoordinate = 0, parabolaHCoordinate = 0;
                // The outgoing gradient runs from the point reached at the midpoint along the
                // incoming gradient to the next start point. Example: start (100, 50), next (200,
                // 52), incoming 0.01 gives delta 100, midpoint station 150, height 50.5, outgoing
                // 1.5/50 = 0.03.
                if (previousCurveTag.CurveType == TortaTix.CurveVType.Parabola)
                {
                    radius = ((TortaTix.Roads.VerticalAlignment.CPCurveVParabola)previousCurveTag.Curve).Radius;
                    var parabolaParam = new TortaTix.BasicObjects.CPParabolaParam(TortaTix.ParabolaParamType.HorizontalLength, deltaStation);
                    parabolaLCoordinate = previousStartStation + (deltaStation / 2);
                    parabolaHCoordinate = deltaStation / 2 * incomingGradient + previousStartElevation;
                    calculatedOutGoingGradient = (currentStartElevation - parabolaHCoordinate) / (currentStartStation - parabolaLCoordinate);
                    previousCurveTag.Curve = new TortaTix.Roads.VerticalAlignment.CPCurveVParabola((double)previousCurveTag.StartStation, (double)previousCurveTag.StartElevation, incomingGradient, calculatedOutGoingGradient, parabolaParam, VAlignment);

                }
                else
                {
                    if (previousCurveTag.CurveType == TortaTix.CurveVType.Circular)
                    {
                        radius = ((TortaTix.Roads.VerticalAlignment.CPCurveVCircular)previousCurveTag.Curve).Radius;
                        // A test point 250 along the incoming gradient defines a line. The side of
                        // the next start point relative to that line decides whether the gradient
                        // rises or falls.
                        const double testLength = 250; // verificar se o azimute é para esquerda ou para a direita
                        double testStation = previousStartStation + testLength;
                        double testElevation = previousStartElevation + testLength * incomingGradient;
                        SysaNix.PointPosition firstPosition = SysaNix.CPMath.Side(previousStartStation, previousStartElevation, testStation, testElevation, currentStartStation, currentStartElevation);

                        // This is the chord gradient between the two start points. Example: (100,
                        // 50) to (200, 52) gives 0.02.
                        double OutGoingGradient = (currentStartElevation - previousStartElevation) / (currentStartStation - previousStartStation);

                        // temp is twice the gap between the incoming and chord gradients. Example:
                        // 2 × |0.01 − 0.02| = 0.02.
                        double temp = 2 * System.Math.Abs(incomingGradient - OutGoingGradient);
                        // Without a Gradient typed on the next row, the outgoing gradient is
                        // incoming ± temp: 0.01 + 0.02 = 0.03 when the point lies Left, −0.01
                        // otherwise. A typed Gradient is used as given.
                        if (currentCurveTag.Gradient == null)
                        {
                            calculatedOutGoingGradient = firstPosition == SysaNix.PointPosition.Left ? (incomingGradient + temp) : (incomingGradient - temp);

                        }
                        else
                        {
                            calculatedOutGoingGradient = (double)currentCurveTag.Gradient;
                        }

                        double hypot = SysaNix.CPMath.Hypot(currentStartStation - previousStartStation, currentStartElevation - previousStartElevation);


                        // Radius from the chord: chord length / sin(atan(temp/2)) / 2. Example:
                        // chord √(100² + 2²) ≈ 100.02 and atan(0.01) give about 5001.
                        double newradius = hypot / System.Math.Sin(System.Math.Atan(temp / 2)) / 2;

                        // The computed radius is used only when the existing circular curve's
                        // radius is +infinity, that is, unset. A set radius is kept.
                        if (radius == Double.PositiveInfinity)
                        {
                            radius = newradius;
                        }

                        double cx = (double)previousCurveTag.StartStation;
                        double cy = (double)previousCurveTag.StartElevation;
                        // The new circular curve starts at the same station and elevation the row
                        // had, and those values are written back into the tag's fields.
                        previousCurveTag.Curve = new TortaTix.Roads.VerticalAlignment.CPCurveVCircular(cx, cy, incomingGradient, calculatedOutGoingGradient, radius, VAlignment);
                        previousCurveTag.StartStation = cx;
                        previousCurveTag.StartElevation = cy;

                    }


                }
            }

            // The start point name is read before the curve is replaced and written back after, so
            // the row keeps the name it showed.
            previousCurveTag.StartPointName = tempStartPointName;
            return true;
        }

        /// <summary>
        /// Derives PIVs for the active side from the curves in its grid. It replaces the side's PIV
        /// collection with them, recalculates, and leaves the side's curve collection holding the
        /// grid's own curve objects again.
        /// </summary>
        private void CalculatePIVs()
        {

            CPControls.CPGridEX gridCurves = (tabCarriagewaySide.SelectedTab == pageLeftSide) ? gridLeftCurves : gridRightCurves;

            // Auxcurves collects every grid curve in grid order so the side's collection can be
            // restored to those objects at the end.
            TortaTix.Roads.VerticalAlignment.CPCurveVCollection Auxcurves = new TortaTix.Roads.VerticalAlignment.CPCurveVCollection(VAlignment);

            BindingList<TagVCurve> collectionCurves = (BindingList<TagVCurve>)gridCurves.DataSource;
            int rows = collectionCurves.Count;

            TortaTix.Roads.VerticalAlignment.CPCurveVEndPoint tagIni = null;

            TortaTix.Roads.VerticalAlignment.CPCurveVCollection curves = tabCarriagewaySide.SelectedTab == pageLeftSide ? VAlignment.LeftOrSingleCurves : VAlignment.RightCurves;
            curves.Clear();

            // Every row but the last goes in unchanged. The last row is replaced by a new end
            // point at the previous curve's end point when it is not an EndPoint, or when it is an
            // EndPoint whose point is invalid. Otherwise it goes in as is.
            for (int i = 0; i < rows; i++)
            {
                Auxcurves.Add(collectionCurves[i].Curve);

                if (i < rows - 1)
                {
                    curves.Add(collectionCurves[i].Curve);
                }
                else if ((i > 0 && collectionCurves[i].Curve.CurveType != TortaTix.CurveVType.EndPoint) ||
        (collectionCurves[i].Curve.CurveType == TortaTix.CurveVType.EndPoint && !(collectionCurves[i].Curve.EndPoint).IsValid()))
                {
                    // tagIni keeps the added end point so it can be taken out again once the PIVs
                    // are derived.
                    curves.Add((tagIni = new TortaTix.Roads.VerticalAlignment.CPCurveVEndPoint(collectionCurves[i - 1].Curve.EndPoint.X, collectionCurves[i - 1].Curve.EndPoint.Y, collectionCurves[i - 1].Curve.IncomingGradient, VAlignment)));
                }
                else
                {
                    curves.Add(collectionCurves[i].Curve);
                }

            }

            string message = "";
            // CalculatePiv returns null on failure and fills message.
            var result = curves.CalculatePiv(ref message);

            // On failure the error is shown and nothing else changes. The PIV collection keeps its
            // old contents and the curve collection keeps the list built above.
            if (result == null)
            {
                SysaNix.CPUserMessage.ShowError(message, String.Empty, null, MessageBoxButtons.OK);
                return;
            }

            if (tagIni != null)
            {
                curves.Remove(tagIni);
            }

            // The curves are dropped and the side's PIVs are replaced with the derived ones, in
            // the order CalculatePiv returned them.
            curves.Clear();

            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
                VAlignment.LeftOrSinglePivs.Clear();
            else
                VAlignment.RightPivs.Clear();

            foreach (var piv in result)
            {
                // Each derived PIV is attached to this alignment before it joins the collection.
                piv.VAlignment =VAlignment;
                if (tabCarriagewaySide.SelectedTab == pageLeftSide)
                    VAlignment.LeftOrSinglePivs.Add(piv);
                else
                    VAlignment.RightPivs.Add(piv);
            }
            // With reloadGrid false, CalculateVerticalCurves recalculates curves and grades from
            // the new PIVs and rebinds the PIV grid, not the curve grid.
            CalculateVerticalCurves(false);
            GraphViewProfile.RefreshScreen(true);

            // The side's curve collection is refilled with the grid's curve objects from
            // Auxcurves, replacing the curves CalculateVerticalCurves just wrote.
            curves.Clear();
            curves.AddRange(Auxcurves);
        }

        #endregion

        #region Grade

        /// <summary>
        /// Lists the stakes of this alignment's stakeout for one side with their grade elevations,
        /// and binds them to the given grade grid.
        /// </summary>
        private void LoadGrade(CPControls.CPGridEX gridGrade, TortaTix.CarriagewaySide side)
        {

            TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes = VAlignment.Stakeout.GetStakesVerticalAlignment(VAlignment.Guid, side);

            BindingList<TagGrade> collection = new BindingList<TagGrade>();
            collection.RaiseListChangedEvents = true;

            TagGrade tag;
            foreach (TortaTix.Roads.HorizontalAlignment.CPStake stake in stakes)
            {

                tag = new TagGrade();
                // The stake name is the progressive formatted with the road's staking notation and
                // the stakeout interval.
                tag.Name = SysaNix.CPStakeFormatter.ToString(stake.Progressive.Value, Settings.RoadSettings.StakingNotation, VAlignment.Stakeout.StakeoutInterval);
                var v = stake.Stakeout.VerticalAlignCollection[0].GetInitialProgressive(TortaTix.CarriagewaySide.Left);
                tag.Description = stake.Description;
                tag.Progressive = stake.Progressive.Value;
                // GetGrade can return null. On the right side a stake without its own grade shows
                // the left side's grade.
                tag.Elevation = stake.GetGrade(VAlignment.Guid, side);
                if (tag.Elevation == null && side == TortaTix.CarriagewaySide.Right)
                    tag.Elevation = stake.GetGrade(VAlignment.Guid, TortaTix.CarriagewaySide.Left);


                tag.IsNotableVertical = stake.HasStakeType(TortaTix.Roads.HorizontalAlignment.StakeType.SingleOrLeftNotableVertical, VAlignment.Guid) || stake.HasStakeType(TortaTix.Roads.HorizontalAlignment.StakeType.SingleOrLeftNotableVertical, VAlignment.Guid);
                collection.Add(tag);
            }

            // Dados do grid
            gridGrade.SetDataBinding(collection, null);

        }

        /// <summary>
        /// Builds the grade grid's columns (stake, progressive with 3 decimals, description,
        /// elevation) and applies the saved layout. Unlike the other Format methods, an exception
        /// from RetrieveStructure is not caught here.
        /// </summary>
        private void FormatGradeGrid(CPControls.CPGridEX gridGrade)
        {

            gridGrade.RetrieveStructure();

            int column = 0;

            gridGrade.SetTextColumn(nameof(TagGrade.Name), EditVAlignmentControlStrings.Stake, column++, 100, true, false, Janus.Windows.GridEX.EditType.Custom);
            gridGrade.SetDimensionColumn(nameof(TagGrade.Progressive), EditVAlignmentControlStrings.String9, column++, 90, 3, true, false, Janus.Windows.GridEX.EditType.Custom);
            gridGrade.SetTextColumn(nameof(TagGrade.Description), EditVAlignmentControlStrings.String10, column++, 130, true, false, EditType.Custom);
            gridGrade.SetDimensionColumn(nameof(TagGrade.Elevation), EditVAlignmentControlStrings.String5, column++, 90, Settings.ElevationPrecision, true, false, Janus.Windows.GridEX.EditType.Custom);

            // Same left-then-right layout toggle, using the "_gridLeftGrade" and "_gridRightGrade"
            // keys.
            if (!getRightGrade)
            {
                gridGrade.SetGridColumnsProperties(GraphDocRoad.CurrentProjectDoc.LoadGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridLeftGrade"));
                if (VAlignment.Stakeout.HAlignment.DualCarriageway)
                    getRightGrade = true;
            }
            else
            {
                gridGrade.SetGridColumnsProperties(GraphDocRoad.CurrentProjectDoc.LoadGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridRightGrade"));
                getRightGrade = false;
            }

        }

        /// <summary>
        /// Colours each grade row with the fore colour the stakeout returns for the stake at that
        /// row's progressive.
        /// </summary>
        private void gridGrade_FormattingRow(object sender, RowLoadEventArgs e)
        {
            TagGrade tag = (TagGrade)e.Row.DataRow;
            var stake =VAlignment.Stakeout.GetStake(tag.Progressive);
            // A row whose progressive matches no stake keeps the default style.
            if (stake == null)
                return;
            System.Drawing.Color color = VAlignment.Stakeout.GetStakeForeColor(stake);
            // Color.Empty means no specific colour, so the row keeps the grid's default style.
            if (color != System.Drawing.Color.Empty)
            {
                GridEXFormatStyle formatStyle = new GridEXFormatStyle();
                formatStyle.ForeColor = color;
                e.Row.RowStyle = formatStyle;
            }
        }

        private void gridGrade_Enter(object sender, System.EventArgs e)
        {

        }

        #endregion

        #region Métodos

        /// <summary>
        /// Calculates the active side's curves from its PIVs, then its grades. With reloadGrid true
        /// the curve grid is rebound. With false the PIV grid is rebound instead, because
        /// CalculatePIVs has just replaced the PIV objects. Returns false after showing the error
        /// when the calculation fails.
        /// </summary>
        public bool CalculateVerticalCurves(bool reloadGrid = true)
        {

            this.Cursor = Cursors.WaitCursor;

            string textInput = "";

            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
            {
                // On failure the message from Calculate is shown, the wait cursor is reset and the
                // side's curves and grades are cleared.
                if (!VAlignment.LeftOrSinglePivs.Calculate(VAlignment.LeftOrSingleCurves, ref textInput))
                {
                    // apresentar mensagem de erro
                    MessageBox.Show(textInput);
                    this.Cursor = Cursors.Default;
                    ClearCurves();
                    return false;
                }
            }
            else
            {
                if (!VAlignment.RightPivs.Calculate(VAlignment.RightCurves, ref textInput))
                {
                    // apresentar mensagem de erro
                    MessageBox.Show(textInput);
                    this.Cursor = Cursors.Default;
                    ClearCurves();
                    return false;
                }
            }

            // Grades are recalculated from the new curves and the grade grid is rebound before
            // either the curve grid or the PIV grid is reloaded.
            CalculateGrade(); // Calcular as rasantes

            if (reloadGrid)
            {
                if (tabCarriagewaySide.SelectedTab == pageLeftSide)
                {
                    LoadCurvesGrid(gridLeftCurves, VAlignment.LeftOrSingleCurves);
                }
                else
                {
                    LoadCurvesGrid(gridRightCurves, VAlignment.RightCurves);
                }
            }
            else
            {
                // Focus moves to the curve grid of the same side.
                if (tabCarriagewaySide.SelectedTab == pageLeftSide)
                {
                    LoadPivsGrid(gridLeftPivs, VAlignment.LeftOrSinglePivs); // Alguns dados são calculado aqui
                    gridLeftCurves.Select();
                }
                else
                {
                    LoadPivsGrid(gridRightPivs, VAlignment.RightPivs);
                    gridRightCurves.Select();
                }
            }

            this.Cursor = Cursors.Default;

            return true;

        }

        /// <summary>
        /// Empties the active side's curve collection, rebinds its curve grid, and recalculates and
        /// rebinds its grades from the empty curves. Any message from CalculateGrade is discarded.
        /// </summary>
        private void ClearCurves()
        {
            string textInput = "";
            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
            {
                VAlignment.LeftOrSingleCurves.Clear();
                LoadCurvesGrid(gridLeftCurves, VAlignment.LeftOrSingleCurves);
                VAlignment.LeftOrSingleCurves.CalculateGrade(ref textInput, TortaTix.CarriagewaySide.Left);
                LoadGrade(gridLeftGrade, TortaTix.CarriagewaySide.Left);
            }
            else
            {
                VAlignment.RightCurves.Clear();
                LoadCurvesGrid(gridRightCurves, VAlignment.RightCurves);
                VAlignment.RightCurves.CalculateGrade(ref textInput, TortaTix.CarriagewaySide.Right);
                LoadGrade(gridRightGrade, TortaTix.CarriagewaySide.Right);
            }
        }

        /// <summary>
        /// Empties the active side's curves and rebinds the curve grid, without touching the
        /// grades.
        /// </summary>
        private void ClearGrade()
        {

            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
            {
                VAlignment.LeftOrSingleCurves.Clear();
                LoadCurvesGrid(gridLeftCurves, VAlignment.LeftOrSingleCurves);
            }
            else
            {
                VAlignment.RightCurves.Clear();
                LoadCurvesGrid(gridRightCurves, VAlignment.RightCurves);
            }
        }

        /// <summary>
        /// Recalculates stake grades from the active side's curves and rebinds its grade grid.
        /// </summary>
        public void CalculateGrade()
        {
            this.Cursor = Cursors.WaitCursor;

            string textInput = "";
            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
            {
                // A failure shows the message, but the grade grid is rebound either way.
                if (!VAlignment.LeftOrSingleCurves.CalculateGrade(ref textInput, TortaTix.CarriagewaySide.Left))
                {
                    // apresentar mensagem de erro
                    MessageBox.Show(textInput);
                }
                LoadGrade(gridLeftGrade, TortaTix.CarriagewaySide.Left);
            }
            else
            {   //Right
                if (!VAlignment.RightCurves.CalculateGrade(ref textInput, TortaTix.CarriagewaySide.Right))
                {
                    // apresentar mensagem de erro
                    MessageBox.Show(textInput);
                }
                LoadGrade(gridRightGrade, TortaTix.CarriagewaySide.Right);
            }

            // The document is marked changed only when CalculateGrade left no message. An empty
            // textInput is taken as success.
            if (textInput.Length == 0)
                GraphDocRoad.Changed = true;

            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// The three CSV exports use GridPIV, GridCurves and GridGrade, which always return the
        /// left or single grids. Any error text returned by ExportToCSV is not shown here.
        /// </summary>
        private void menuItemPivExportCSV_Click(object sender, EventArgs e)
        {
            string error = null;
            GridPIV.ExportToCSV(ref error);
        }

        private void menuItemCurveVExportCSV_Click(object sender, EventArgs e)
        {
            string error = null;
            GridCurves.ExportToCSV(ref error);
        }

        private void menuItemExportGradeCSV_Click(object sender, EventArgs e)
        {
            string error = null;
            GridGrade.ExportToCSV(ref error);
        }

        #endregion

        #region Métodos - Auxiliares/Publicos

        /// <summary>
        /// Shows the PIV, or null, in pgPiv with a "PIV: " caption. It does nothing on a
        /// designer-built instance, where pgPiv is null.
        /// </summary>
        private void SetPiv(TortaTix.Roads.VerticalAlignment.CPPiv piv)
        {
            if (pgPiv != null)
            {
                pgPiv.SetPiv(piv);
                ShowProperties(pgPiv, "PIV: " + pgPiv.Title);
            }
        }

        /// <summary>
        /// Shows the curve, or null, in pgCurveV with String8 and the title as caption. It does
        /// nothing when pgCurveV is null.
        /// </summary>
        private void SetCurveV(TortaTix.Roads.VerticalAlignment.CPCurveV curve)
        {
            if (pgCurveV != null)
            {
                pgCurveV.SetCurve(curve);
                ShowProperties(pgCurveV, Roads.EditVAlignmentControlStrings.String8 + " " + pgCurveV.Title);
            }
        }

        /// <summary>
        /// Selects the given PIV by object reference, in the left grid first and then, on a dual
        /// carriageway, in the right grid. It also brings its side and PIV tabs forward. A PIV
        /// found in neither grid leaves the selection unchanged.
        /// </summary>
        public void SelectPiv(TortaTix.Roads.VerticalAlignment.CPPiv piv)
        {
            BindingList<TagPiv> collectionPivs = (BindingList<TagPiv>)gridLeftPivs.DataSource;
            for (int i = 0; i < collectionPivs.Count; i++)
            {
                // Matching is by reference, so an equal copy of a PIV, such as one held by an undo
                // entry, is not found.
                if (collectionPivs[i].Piv == piv)
                {
                    gridLeftPivs.SelectedItems.Clear();
                    gridLeftPivs.SelectedItems.Add(i);
                    gridLeftPivs.Row = i;
                    SetPiv(piv);
                    pageLeftSide.Selected = true;
                    pageLeftPiv.Selected = true;
                    return;
                }
            }
            // The right grid is searched only on a dual carriageway, since it is never bound
            // otherwise.
            if (VAlignment.Stakeout.HAlignment.DualCarriageway)
            {
                collectionPivs = (BindingList<TagPiv>)gridRightPivs.DataSource;
                for (int i = 0; i < collectionPivs.Count; i++)
                {
                    if (collectionPivs[i].Piv == piv)
                    {
                        gridRightPivs.SelectedItems.Clear();
                        gridRightPivs.SelectedItems.Add(i);
                        gridRightPivs.Row = i;
                        SetPiv(piv);
                        pageRightSide.Selected = true;
                        pageRightPivs.Selected = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same search as SelectPiv, applied to the curve grids and curve tabs.
        /// </summary>
        public void SelectCurveV(TortaTix.Roads.VerticalAlignment.CPCurveV curveV)
        {

            BindingList<TagVCurve> collectionCurves = (BindingList<TagVCurve>)gridLeftCurves.DataSource;
            for (int i = 0; i < collectionCurves.Count; i++)
            {
                if (collectionCurves[i].Curve == curveV)
                {
                    gridLeftCurves.SelectedItems.Clear();
                    gridLeftCurves.SelectedItems.Add(i);
                    gridLeftCurves.Row = i;
                    SetCurveV(curveV);
                    pageLeftSide.Selected = true;
                    pageLeftCurves.Selected = true;
                    return;
                }
            }
            if (VAlignment.Stakeout.HAlignment.DualCarriageway)
            {
                collectionCurves = (BindingList<TagVCurve>)gridRightCurves.DataSource;
                for (int i = 0; i < collectionCurves.Count; i++)
                {
                    if (collectionCurves[i].Curve == curveV)
                    {
                        gridRightCurves.SelectedItems.Clear();
                        gridRightCurves.SelectedItems.Add(i);
                        gridRightCurves.Row = i;
                        SetCurveV(curveV);
                        pageRightSide.Selected = true;
                        pageRightCurves.Selected = true;
                        return;
                    }
                }

            }
        }

        #endregion

        #region tabControl

        /// <summary>
        /// Shared by both inner tab controls. It refreshes the property panel for the page just
        /// selected.
        /// </summary>
        private void tabControlSide_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {

            SelectedTab(e.Page);

        }

        /// <summary>
        /// A click on an inner tab control refreshes the panel for the inner page selected on the
        /// active side.
        /// </summary>
        private void tabControlSide_Click(object sender, System.EventArgs e)
        {

            if (tabCarriagewaySide.SelectedTab == pageRightSide)
                SelectedTab(tabControlRightSide.SelectedTab);
            else
                SelectedTab(tabControlLeftSide.SelectedTab);
        }

        /// <summary>
        /// Chooses the property panel contents from the page Key: "Curve" shows the current curve,
        /// "Piv" shows the current PIV and enables pgPiv. Any other key (the grade pages use
        /// "Grade") clears both property grids and disables pgPiv.
        /// </summary>
        private void SelectedTab(Janus.Windows.UI.Tab.UITabPage tabPage)
        {

            if (tabPage.Key == "Curve")
            {

                CPControls.CPGridEX gridCurves = tabCarriagewaySide.SelectedTab == pageLeftSide ? gridLeftCurves : gridRightCurves;

                if (gridCurves.CurrentRow != null)
                {
                    TortaTix.Roads.VerticalAlignment.CPCurveV curve = gridCurves.CurrentRow.DataRow != null ? ((TagVCurve)gridCurves.CurrentRow.DataRow).Curve : null;

                    SetCurveV(curve);
                }
                else
                {
                    // With no current row, pgCurveV is shown empty.
                    SetCurveV(null); // São as primeiras curvas. 
                }

            }
            else if (tabPage.Key == "Piv")
            {

                CPControls.CPGridEX gridPivs = tabCarriagewaySide.SelectedTab == pageLeftSide ? gridLeftPivs : gridRightPivs;

                if (gridPivs.CurrentRow != null)
                {
                    TortaTix.Roads.VerticalAlignment.CPPiv piv = gridPivs.CurrentRow.DataRow != null ? ((TagPiv)gridPivs.CurrentRow.DataRow).Piv : null;

                    SetPiv(piv);
                }
                else
                {
                    SetPiv(null);
                }

                // Selecting a PIV page enables pgPiv again, after a grade page disabled it.
                if (pgPiv != null) pgPiv.Enabled = true;

            }
            else // Rasante
            {
                SetCurveV(null);

                if (pgPiv != null) pgPiv.Enabled = false;
                SetPiv(null);
            }


        }


        /// <summary>
        /// Puts a single control in the properties panel and sets the panel caption. Whatever was
        /// shown before is removed.
        /// </summary>
        private void ShowProperties(Control pg, string text)
        {

            panelProperties.InnerContainer.Controls.Clear();
            panelProperties.InnerContainer.Controls.Add(pg);
            panelProperties.InnerContainer.Text = text;

        }

        /// <summary>
        /// Creates a sections object for this alignment and opens DlgNewSections with one limit
        /// entry, "Sections 0". Only when the dialog returns OK are the sections attached to the
        /// alignment, added to the project under the alignment's Guid, and announced through
        /// OpenSectionsWindow.
        /// </summary>
        private void NewSection()
        {
            // The sections start with empty strings and the current time. The dialog fills them
            // in.
            TortaTix.Roads.Sections.CPSections sections = new TortaTix.Roads.Sections.CPSections(VAlignment, "", "", DateTime.Now, "");

            List<string> listLimits = new List<string>();
            listLimits.Add(EditVAlignmentControlStrings.Sections + " 0");
            DlgNewSections dlg = new DlgNewSections(EditStakesControlStrings.String17, listLimits, VAlignment, sections, ProjectDoc.Folder);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                VAlignment.Sections = sections;
                ProjectDoc.AddItem(VAlignment.Guid, sections);

                GraphDocRoad.Changed = true;

                if (OpenSectionsWindow != null)
                {
                    OpenSectionsWindow(sections);
                }

            }
        }

        #endregion

        #region Falta Documentar

        /// <summary>
        /// Records the viewed side on the alignment, which the property-grid undo handler reads to
        /// pick a tab. It refreshes the panel for that side's inner page and redraws the profile.
        /// </summary>
        private void tabCarriagewaySide_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
        {

            if (tabCarriagewaySide.SelectedTab == pageLeftSide)
            {
                VAlignment.ViewCarriagewaySide = TortaTix.CarriagewaySide.Left;
                SelectedTab(tabControlLeftSide.SelectedTab);
            }
            else
            {
                VAlignment.ViewCarriagewaySide = TortaTix.CarriagewaySide.Right;
                SelectedTab(tabControlRightSide.SelectedTab);
            }

            GraphViewProfile.RefreshScreen(true);

        }

        #endregion

        #region Falta Documentar

        /// <summary>
        /// Hooked to KeyDown of the grids, tabs and panels in InitializeComponent. Keys pressed in
        /// those children go through this control's own OnKeyDown.
        /// </summary>
        private void userControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        #endregion

        #region Command Manager

        /// <summary>
        /// Toolbar command that recalculates curves and grades for the active side and rebinds its
        /// curve grid.
        /// </summary>
        private void commandCalculateCurves_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            CalculateVerticalCurves();
        }

        /// <summary>
        /// Toolbar command that recalculates only the grades of the active side from its current
        /// curves.
        /// </summary>
        private void commandGrade_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            CalculateGrade();
        }

        /// <summary>
        /// Each report command opens a modal preview for this road document and alignment. The
        /// commands differ only in the CPReportType passed.
        /// </summary>
        private void commandReportPVI_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview r = new DlgReportingPreview(GraphDocRoad, VAlignment, CPReportType.PIV, this);
            r.ShowDialog();
        }

        private void commandReportPVICurves_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview r = new DlgReportingPreview(GraphDocRoad, VAlignment, CPReportType.PIVCurves, this);
            r.ShowDialog();
        }

        private void commandReportVerticalAlignment_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview r = new DlgReportingPreview(GraphDocRoad, VAlignment, CPReportType.VerticalAlignment, this);
            r.ShowDialog();
        }

        private void commandReportVerticalCurves_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview r = new DlgReportingPreview(GraphDocRoad, VAlignment, CPReportType.VerticalCurves, this);
            r.ShowDialog();
        }

        private void commandReportStakingGrade_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview r = new DlgReportingPreview(GraphDocRoad, VAlignment, CPReportType.StakeGrade, this);
            r.ShowDialog();
        }

        private void commandReportStakingGradeSE_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview r = new DlgReportingPreview(GraphDocRoad, VAlignment, CPReportType.StakeGradeSE, this);
            r.ShowDialog();
        }

        private void commandReportStakingGradeSEWidening_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview r = new DlgReportingPreview(GraphDocRoad, VAlignment, CPReportType.StakeGradeSEW, this);
            r.ShowDialog();
        }

        private void commandReportStakingGradeWidening_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview r = new DlgReportingPreview(GraphDocRoad, VAlignment, CPReportType.StakeGradeW, this);
            r.ShowDialog();
        }

        /// <summary>
        /// Only one sections object per alignment is allowed here: when one exists, a warning is
        /// shown instead of the dialog.
        /// </summary>
        private void commandNewSections_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (VAlignment.Sections != null)
            {
                SysaNix.CPUserMessage.ShowWarning(EditVAlignmentControlStrings.ThereIsSectionsAlready, String.Empty, null, MessageBoxButtons.OK);
            }
            else
            {
                NewSection();
            }
        }

        /// <summary>
        /// Opens the road options dialog on the road and project settings and the profile view. It
        /// is disposed as soon as it closes.
        /// </summary>
        private void commandSettings_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgRoadOptions dlgOptions = new DlgRoadOptions(GraphDocRoad.Settings, GraphDocRoad.CurrentProjectDoc.Settings, docView.GraphViewProfile, false, false, true, false);
            dlgOptions.ShowDialog();
            dlgOptions.Dispose();
        }

        private void commandUndo_OnClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            Undo();
        }

        private void commandRedo_OnClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            Redo();
        }

        /// <summary>
        /// Undo is not applied here. It is raised through UndoEvent and the host applies it.
        /// </summary>
        protected override void Undo()
        {
            if(UndoEvent != null)
            {
                UndoEvent(this);
            }
        }

        /// <summary>
        /// Redo is raised through RedoEvent for the host to apply, as with Undo.
        /// </summary>
        protected override void Redo()
        {
            if(RedoEvent != null)
            {
                RedoEvent(this);
            }
        }

        /// <summary>
        /// Called by the host to mirror its undo and redo availability on the toolbar buttons.
        /// </summary>
        public override void CheckUndoRedoButtons(bool hasUndo, bool hasRedo)
        {
            commandUndo.Enabled = hasUndo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            commandRedo.Enabled = hasRedo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
        }


        #endregion

        #region UndoRedo


        /// <summary>
        /// Fills the property grid's undo action before it is recorded, then notifies the host.
        /// </summary>
        private void propertyGrid_OnPushUndo(Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid source, Bentley.topoGRAPH.PropertyGrid.UndoRedo.CPUndoPropertyGrid action)
        {
            // The slot layout is row index first, PIV copy second. Both property-grid undo
            // handlers read it back by position, so the order must not change.
            action.TrackedObject = new object[] { ActualGridPIV.CurrentRow.RowIndex, TortaTix.Roads.VerticalAlignment.CPPiv.Copy(pgPiv.CurrentPiv) /* Create Duplicate */ };
            if (this.PushPropertyGridEvent != null)
                this.PushPropertyGridEvent(this, new CPUndoTypePropertyGrid(source));
        }

     
        
        /// <summary>
        /// UndoRedo Definition - PIV's Grid
        /// </summary>
        private void PushUndoPiv(Janus.Windows.GridEX.GridEXRow theRow, TortaTix.Roads.VerticalAlignment.CPPiv thePiv, CPControls.UndoRedo.GridExUndoOpCode opeCode)
        {
            // The entry records the side it was made on, so undo and redo change that side's
            // collection even if another tab is shown later.
            TortaTix.CarriagewaySide theSide = tabCarriagewaySide.SelectedTab == pageLeftSide ? TortaTix.CarriagewaySide.Left : TortaTix.CarriagewaySide.Right;
            CPControls.CPGridEX gridPivs = theSide == TortaTix.CarriagewaySide.Left ? gridLeftPivs : gridRightPivs;
            // The argument layout is data row, PIV, row index, 0, the grid's data source and side.
            // gridPivs_OnAfterUndoRedo reads slots 1, 2 and 5 by position.
            CPControls.UndoRedo.CPUndoGrid undoGrid = new CPControls.UndoRedo.CPUndoGrid(theRow, opeCode, new Object[] { theRow.DataRow, thePiv, theRow.RowIndex, 0, gridPivs.DataSource, theSide });
            CPControls.UndoRedo.CPUndoGridManager manager = gridPivs.UndoManager;
            CPControls.UndoRedo.CPUndoGridCollection coll = new CPControls.UndoRedo.CPUndoGridCollection();
            coll.Add(undoGrid);
            // A one-entry collection is pushed, so each add or delete is undone as a single step.
            manager.Push(coll);
            // The host is notified only after the push, so it sees the grid's undo manager with
            // the entry on it.
            gridPivs_OnPushUndo(gridPivs);

        }

        /// <summary>
        /// Saves the column layout of every grid whose flag is set, under the same
        /// "&lt;guid&gt;_&lt;grid name&gt;" keys the Format methods load, and clears each flag
        /// after saving. Leaving any one grid saves all flagged grids.
        /// </summary>
        private void SaveRoadsGridExColumnsProperties()
        {
            if (gridLeftPivsChanged)
            {
                //Altura alterada nas colunas do grid, guardar properties
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridLeftPivs", gridLeftPivs.GetGridColumnsProperties());
                gridLeftPivsChanged = false;
            }
            if (gridLeftCurvesChanged)
            {
                //Altura alterada nas colunas do grid, guardar properties
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridLeftCurves", gridLeftCurves.GetGridColumnsProperties());
                gridLeftCurvesChanged = false;
            }
            if (gridLeftGradeChanged)
            {
                //Altura alterada nas colunas do grid, guardar properties
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridLeftGrade", gridLeftGrade.GetGridColumnsProperties());
                gridLeftGradeChanged = false;
            }

            if (gridRightPivsChanged)
            {
                //Altura alterada nas colunas do grid, guardar properties
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridRightPivs", gridRightPivs.GetGridColumnsProperties());
                gridRightPivsChanged = false;
            }
            if (gridRightCurvesChanged)
            {
                //Altura alterada nas colunas do grid, guardar properties
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridRightCurves", gridRightCurves.GetGridColumnsProperties());
                gridRightCurvesChanged = false;
            }
            if (gridRightGradeChanged)
            {
                //Altura alterada nas colunas do grid, guardar properties
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(VAlignment.Guid.ToString() + "_" + "gridRightGrade", gridRightGrade.GetGridColumnsProperties());
                gridRightGradeChanged = false;
            }
        }



        /// <summary>
        /// Re-applies an undone or redone PIV add or delete to the side's alignment collection
        /// recorded in the entry, then updates the view from the resulting PIV.
        /// </summary>
        private void gridPivs_OnAfterUndoRedo(CPControls.CPGridEX source, CPControls.UndoRedo.CPUndoGrid action, CPControls.UndoRedo.ActionType type)
        {
            // Slots 1, 2 and 5 of the arguments are the PIV, the row index and the side, as laid
            // out by PushUndoPiv.
            TortaTix.Roads.VerticalAlignment.CPPiv prevPiv = action.OpeArguments.Length > 1 ? action.OpeArguments[1] as TortaTix.Roads.VerticalAlignment.CPPiv : null;
            int prevRowIndex = action.OpeArguments.Length > 2 ? (int)action.OpeArguments[2] : -1;
            TortaTix.CarriagewaySide theSide = action.OpeArguments.Length > 5 ? ((TortaTix.CarriagewaySide)action.OpeArguments[5]) : (TortaTix.CarriagewaySide)(-1);
            TortaTix.Roads.VerticalAlignment.CPPivCollection pivs = null;
            TagPiv tag = new TagPiv(VAlignment);

            // Entries without a PIV, with a negative index or without a side are ignored.
            if (prevPiv == null || prevRowIndex < 0 || theSide == (TortaTix.CarriagewaySide)(-1))
                return;

            // The recorded side, not the visible tab, picks the collection.
            pivs = theSide == TortaTix.CarriagewaySide.Right ? VAlignment.RightPivs : VAlignment.LeftOrSinglePivs;

            if (type == ActionType.Undo)
            {

                // Undo / Add - Remove
                if (action.OpeCode == CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowAdded)
                {
                    // Undoing an add removes the PIV, then moves on to the PIV now at the same
                    // index, or to the last one. Example: index 3 in a list left with 3 PIVs moves
                    // on to index 2.
                    pivs.Remove(prevPiv);
                    if (pivs.Count > 0)
                    {
                        prevPiv = pivs[prevRowIndex < pivs.Count ? prevRowIndex : pivs.Count - 1];
                    }
                }
                // Undo / Delete - Insert
                else if (action.OpeCode == CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowDeleted)
                {
                    // Undoing a delete inserts the PIV back at its index when that index is above
                    // 0. At index 0 it is appended at the end instead and the grid's last row is
                    // selected.
                    if (prevRowIndex > 0)
                    {
                        pivs.Insert(prevRowIndex, prevPiv);
                        source.Row = prevRowIndex;
                    }
                    else
                    {
                        pivs.Add(prevPiv);
                        source.Row = source.RowCount > 0 ? source.RowCount - 1 : 0;
                    }
                }


            }
            else if (type == ActionType.Redo)
            {

                // Redo / Add - Insert
                if (action.OpeCode == CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowAdded)
                {
                    // Redoing an add puts the PIV back by the same index rule as undoing a delete.
                    if (prevRowIndex > 0)
                    {
                        pivs.Insert(prevRowIndex, prevPiv);
                        source.Row = prevRowIndex;
                    }
                    else
                    {
                        pivs.Add(prevPiv);
                        source.Row = source.RowCount > 0 ? source.RowCount - 1 : 0;
                    }
                }
                // Redo / Delete - Remove
                else if (action.OpeCode == CPControls.UndoRedo.GridExUndoOpCode.OpCodeRowDeleted)
                {
                    // Redoing a delete removes the PIV by the same rule as undoing an add.
                    pivs.Remove(prevPiv);
                    if (pivs.Count > 0)
                    {
                        prevPiv = pivs[prevRowIndex < pivs.Count ? prevRowIndex : pivs.Count - 1];
                    }
                }


            }

            // The view is updated from a fresh tag holding the resulting PIV. That tag is not part
            // of the grid's list.
            tag.Piv = prevPiv;
            UpdatePivView(tag);

        }

        /// <summary>
        /// Tells the host that the given PIV grid's undo manager received a new entry.
        /// </summary>
        private void gridPivs_OnPushUndo(CPControls.CPGridEX source)
        {
            if (PushGridEvent != null)
                PushGridEvent(this, new CPUndoTypeGrid(source, null));
        }
        #endregion

        #region Colunas do grid
        /// <summary>
        /// Moving or resizing a column only marks the grid dirty. The layout is written when a grid
        /// loses focus.
        /// </summary>
        private void gridLeftPivs_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            gridLeftPivsChanged = true;
        }

        private void gridLeftPivs_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            gridLeftPivsChanged = true;
        }

        /// <summary>
        /// Every Leave handler calls the same save, which writes all dirty grids, not just the one
        /// being left.
        /// </summary>
        private void gridLeftPivs_Leave(object sender, EventArgs e)
        {
            SaveRoadsGridExColumnsProperties();
        }

        private void gridLeftCurves_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            gridLeftCurvesChanged = true;
        }

        private void gridLeftCurves_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            gridLeftCurvesChanged = true;
        }

        private void gridLeftCurves_Leave(object sender, EventArgs e)
        {
            SaveRoadsGridExColumnsProperties();
        }

        private void gridLeftGrade_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            gridLeftGradeChanged = true;
        }

        private void gridLeftGrade_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            gridLeftGradeChanged = true;
        }
 
        private void gridLeftGrade_Leave(object sender, EventArgs e)
        {
            SaveRoadsGridExColumnsProperties();
        }


        private void gridRightPivs_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            gridRightPivsChanged = true;
        }

        private void gridRightPivs_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            gridRightPivsChanged = true;
        }

        private void gridRightPivs_Leave(object sender, EventArgs e)
        {
            SaveRoadsGridExColumnsProperties();
        }

        private void gridRightCurves_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            gridRightCurvesChanged = true;
        }

        private void gridRightCurves_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            gridRightCurvesChanged = true;
        }

        private void gridRightCurves_Leave(object sender, EventArgs e)
        {
            SaveRoadsGridExColumnsProperties();
        }


        private void gridRightGrade_ColumnMoved(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            gridRightGradeChanged = true;
        }

        private void gridRightGrade_SizingColumn(object sender, Janus.Windows.GridEX.SizingColumnEventArgs e)
        {
            gridRightGradeChanged = true;
        }

        private void gridRightGrade_Leave(object sender, EventArgs e)
        {
            SaveRoadsGridExColumnsProperties();
        }

        #endregion

        #region Designer

        /// <summary>
        /// Container for the components created with it in InitializeComponent (context menus,
        /// command manager, panel manager), released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Janus.Windows.UI.Tab.UITab tabControlLeftSide;
        private Janus.Windows.UI.Tab.UITabPage pageLeftPiv;
        private Janus.Windows.UI.Tab.UITabPage pageLeftCurves;
        private Janus.Windows.UI.Tab.UITabPage pageLeftGrade;
        private CPControls.CPGridEX gridLeftPivs;
        private CPControls.CPGridEX gridLeftCurves;
        private CPControls.CPGridEX gridLeftGrade;
        private System.Windows.Forms.ContextMenuStrip contextMenuPiv;
        private System.Windows.Forms.ContextMenuStrip contextMenuCurveV;
        private System.Windows.Forms.ToolStripMenuItem menuItemPivAdd;
        private System.Windows.Forms.ToolStripMenuItem menuItemPivInsert;
        private System.Windows.Forms.ToolStripMenuItem menuItemPivDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemPivCalculate;
        private Janus.Windows.UI.Tab.UITab tabCarriagewaySide;
        private Janus.Windows.UI.Tab.UITabPage pageLeftSide;
        private Janus.Windows.UI.Tab.UITabPage pageRightSide;
        private Janus.Windows.UI.Tab.UITab tabControlRightSide;
        private Janus.Windows.UI.Tab.UITabPage pageRightPivs;
        private CPControls.CPGridEX gridRightPivs;
        private Janus.Windows.UI.Tab.UITabPage pageRightCurves;
        private CPControls.CPGridEX gridRightCurves;
        private Janus.Windows.UI.Tab.UITabPage pageRightGrade;
        private CPControls.CPGridEX gridRightGrade;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuItemPivExportCSV;
        private System.Windows.Forms.ToolStripMenuItem menuItemCurveVExportCSV;
        private System.Windows.Forms.ContextMenuStrip contextMenuGrade;
        private System.Windows.Forms.ToolStripMenuItem menuItemExportGradeCSV;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommand commandCalculateCurves;
        private Janus.Windows.UI.CommandBars.UICommand commandGrade;
        private Janus.Windows.UI.CommandBars.UICommand commandReport;
        private Janus.Windows.UI.CommandBars.UICommand commandReportVerticalAlignment1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportPVI1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportPVICurves1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportVerticalCurves1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStakingGrade1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStakingGradeSE1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStakingGradeWidening1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStakingGradeSEWidening1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportVerticalAlignment;
        private Janus.Windows.UI.CommandBars.UICommand commandReportPVI;
        private Janus.Windows.UI.CommandBars.UICommand commandReportPVICurves;
        private Janus.Windows.UI.CommandBars.UICommand commandReportVerticalCurves;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStakingGrade;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStakingGradeSE;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStakingGradeWidening;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStakingGradeSEWidening;
        private Janus.Windows.UI.CommandBars.UICommand commandCalculateCurves1;
        private Janus.Windows.UI.CommandBars.UICommand commandGrade1;
        private Janus.Windows.UI.CommandBars.UICommand commandReport1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewSections1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewSections;
        private Janus.Windows.UI.CommandBars.UICommand Separator7;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand Separator5;
        private Janus.Windows.UI.CommandBars.UICommand Separator6;
        private Janus.Windows.UI.CommandBars.UICommand commandSettings1;
        private Janus.Windows.UI.CommandBars.UICommand commandSettings;
        private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo;
        private Janus.Windows.UI.Dock.UIPanelGroup panelGroup;
        private Janus.Windows.UI.Dock.UIPanelManager uiPanelManager1;
        private Janus.Windows.UI.Dock.UIPanel panelProperties;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer panelPropertiesContainer;
        private Janus.Windows.UI.Dock.UIPanel panelGrid;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer panelGridContainer;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo1;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo1;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;

        /// <summary>
        /// Disposes the component container along with the control when disposing is true.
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
        /// Creates the tab controls, grids, context menus, toolbar commands and dock panels, and
        /// wires their events to the handlers above. The page Keys it sets ("Piv", "Curve",
        /// "Grade") are what SelectedTab tests, and the undo and redo commands start disabled until
        /// CheckUndoRedoButtons enables them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditVAlignmentControl));
            this.tabControlLeftSide = new Janus.Windows.UI.Tab.UITab();
            this.pageLeftPiv = new Janus.Windows.UI.Tab.UITabPage();
            this.gridLeftPivs = new CPControls.CPGridEX();
            this.contextMenuPiv = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemPivAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPivInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemPivDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemPivCalculate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemPivExportCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.pageLeftCurves = new Janus.Windows.UI.Tab.UITabPage();
            this.gridLeftCurves = new CPControls.CPGridEX();
            this.contextMenuCurveV = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemCurveVExportCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.pageLeftGrade = new Janus.Windows.UI.Tab.UITabPage();
            this.gridLeftGrade = new CPControls.CPGridEX();
            this.contextMenuGrade = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemExportGradeCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.tabCarriagewaySide = new Janus.Windows.UI.Tab.UITab();
            this.pageLeftSide = new Janus.Windows.UI.Tab.UITabPage();
            this.pageRightSide = new Janus.Windows.UI.Tab.UITabPage();
            this.tabControlRightSide = new Janus.Windows.UI.Tab.UITab();
            this.pageRightPivs = new Janus.Windows.UI.Tab.UITabPage();
            this.gridRightPivs = new CPControls.CPGridEX();
            this.pageRightCurves = new Janus.Windows.UI.Tab.UITabPage();
            this.gridRightCurves = new CPControls.CPGridEX();
            this.pageRightGrade = new Janus.Windows.UI.Tab.UITabPage();
            this.gridRightGrade = new CPControls.CPGridEX();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandUndo1 = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo1 = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandCalculateCurves1 = new Janus.Windows.UI.CommandBars.UICommand("commandCalculateCurves");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandGrade1 = new Janus.Windows.UI.CommandBars.UICommand("commandGrade");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandNewSections1 = new Janus.Windows.UI.CommandBars.UICommand("commandNewSections");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSettings1 = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandCalculateCurves = new Janus.Windows.UI.CommandBars.UICommand("commandCalculateCurves");
            this.commandGrade = new Janus.Windows.UI.CommandBars.UICommand("commandGrade");
            this.commandNewSections = new Janus.Windows.UI.CommandBars.UICommand("commandNewSections");
            this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandReportVerticalAlignment1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportVerticalAlignment");
            this.commandReportPVI1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportPVI");
            this.commandReportPVICurves1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportPVICurves");
            this.commandReportVerticalCurves1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportVerticalCurves");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandReportStakingGrade1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportStakingGrade");
            this.commandReportStakingGradeSE1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportStakingGradeSE");
            this.commandReportStakingGradeWidening1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportStakingGradeWidening");
            this.commandReportStakingGradeSEWidening1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportStakingGradeSEWidening");
            this.commandReportVerticalAlignment = new Janus.Windows.UI.CommandBars.UICommand("commandReportVerticalAlignment");
            this.commandReportPVI = new Janus.Windows.UI.CommandBars.UICommand("commandReportPVI");
            this.commandReportPVICurves = new Janus.Windows.UI.CommandBars.UICommand("commandReportPVICurves");
            this.commandReportVerticalCurves = new Janus.Windows.UI.CommandBars.UICommand("commandReportVerticalCurves");
            this.commandReportStakingGrade = new Janus.Windows.UI.CommandBars.UICommand("commandReportStakingGrade");
            this.commandReportStakingGradeSE = new Janus.Windows.UI.CommandBars.UICommand("commandReportStakingGradeSE");
            this.commandReportStakingGradeWidening = new Janus.Windows.UI.CommandBars.UICommand("commandReportStakingGradeWidening");
            this.commandReportStakingGradeSEWidening = new Janus.Windows.UI.CommandBars.UICommand("commandReportStakingGradeSEWidening");
            this.commandSettings = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandUndo = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiPanelManager1 = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.panelGroup = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.panelProperties = new Janus.Windows.UI.Dock.UIPanel();
            this.panelPropertiesContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.panelGrid = new Janus.Windows.UI.Dock.UIPanel();
            this.panelGridContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlLeftSide)).BeginInit();
            this.tabControlLeftSide.SuspendLayout();
            this.pageLeftPiv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeftPivs)).BeginInit();
            this.contextMenuPiv.SuspendLayout();
            this.pageLeftCurves.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeftCurves)).BeginInit();
            this.contextMenuCurveV.SuspendLayout();
            this.pageLeftGrade.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLeftGrade)).BeginInit();
            this.contextMenuGrade.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabCarriagewaySide)).BeginInit();
            this.tabCarriagewaySide.SuspendLayout();
            this.pageLeftSide.SuspendLayout();
            this.pageRightSide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlRightSide)).BeginInit();
            this.tabControlRightSide.SuspendLayout();
            this.pageRightPivs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRightPivs)).BeginInit();
            this.pageRightCurves.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRightCurves)).BeginInit();
            this.pageRightGrade.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRightGrade)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGroup)).BeginInit();
            this.panelGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelProperties)).BeginInit();
            this.panelProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelGrid)).BeginInit();
            this.panelGrid.SuspendLayout();
            this.panelGridContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlLeftSide
            // 
            resources.ApplyResources(this.tabControlLeftSide, "tabControlLeftSide");
            this.tabControlLeftSide.Name = "tabControlLeftSide";
            this.tabControlLeftSide.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.tabControlLeftSide.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageLeftPiv,
            this.pageLeftCurves,
            this.pageLeftGrade});
            this.tabControlLeftSide.VisualStyle = (Janus.Windows.UI.Tab.TabVisualStyle)6;
            this.tabControlLeftSide.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabControlSide_SelectedTabChanged);
            this.tabControlLeftSide.Click += new System.EventHandler(this.tabControlSide_Click);
            this.tabControlLeftSide.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // pageLeftPiv
            // 
            this.pageLeftPiv.Controls.Add(this.gridLeftPivs);
            this.pageLeftPiv.Key = "Piv";
            resources.ApplyResources(this.pageLeftPiv, "pageLeftPiv");
            this.pageLeftPiv.Name = "pageLeftPiv";
            this.pageLeftPiv.TabStop = true;
            this.pageLeftPiv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // gridLeftPivs
            // 
            this.gridLeftPivs.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeftPivs.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridLeftPivs.AlternatingColors = true;
            this.gridLeftPivs.AutomaticSort = false;
            this.gridLeftPivs.BorderStyle = (Janus.Windows.GridEX.BorderStyle)1;
            this.gridLeftPivs.ConfigName = null;
            this.gridLeftPivs.ContextMenuStrip = this.contextMenuPiv;
            resources.ApplyResources(this.gridLeftPivs, "gridLeftPivs");
            this.gridLeftPivs.GroupByBoxVisible = false;
            this.gridLeftPivs.HideSelection = (Janus.Windows.GridEX.HideSelection)2;
            this.gridLeftPivs.Name = "gridLeftPivs";
            this.gridLeftPivs.NewRowEnterKeyBehavior = (Janus.Windows.GridEX.NewRowEnterKeyBehavior)2;
            this.gridLeftPivs.NewRowPosition = (Janus.Windows.GridEX.NewRowPosition)2;
            this.gridLeftPivs.OfficeColorScheme = (Janus.Windows.GridEX.OfficeColorScheme)2;
            this.gridLeftPivs.RecordNavigator = true;
            this.gridLeftPivs.RowHeaderContent = (Janus.Windows.GridEX.RowHeaderContent)3;
            this.gridLeftPivs.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeftPivs.UpdateMode = (Janus.Windows.GridEX.UpdateMode)1;
            this.gridLeftPivs.VisualStyle = (Janus.Windows.GridEX.VisualStyle)6;
            this.gridLeftPivs.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridLeftPivs_ColumnMoved);
            this.gridLeftPivs.DeletingRecords += new System.ComponentModel.CancelEventHandler(this.gridPivs_DeletingRecords);
            this.gridLeftPivs.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridLeftPivs_SizingColumn);
            this.gridLeftPivs.SelectionChanged += new System.EventHandler(this.gridPivs_SelectionChanged);
            this.gridLeftPivs.Enter += new System.EventHandler(this.gridPivs_Enter);
            this.gridLeftPivs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.gridLeftPivs.Leave += new System.EventHandler(this.gridLeftPivs_Leave);
            // 
            // contextMenuPiv
            // 
            this.contextMenuPiv.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemPivAdd,
            this.menuItemPivInsert,
            this.menuItemPivDelete,
            this.toolStripSeparator1,
            this.menuItemPivCalculate,
            this.toolStripSeparator3,
            this.menuItemPivExportCSV});
            this.contextMenuPiv.Name = "contextMenuPiv";
            resources.ApplyResources(this.contextMenuPiv, "contextMenuPiv");
            this.contextMenuPiv.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuPiv_Opening);
            // 
            // menuItemPivAdd
            // 
            this.menuItemPivAdd.Name = "menuItemPivAdd";
            resources.ApplyResources(this.menuItemPivAdd, "menuItemPivAdd");
            this.menuItemPivAdd.Click += new System.EventHandler(this.menuItemPivAdd_Click);
            // 
            // menuItemPivInsert
            // 
            this.menuItemPivInsert.Name = "menuItemPivInsert";
            resources.ApplyResources(this.menuItemPivInsert, "menuItemPivInsert");
            this.menuItemPivInsert.Click += new System.EventHandler(this.menuItemPivInsert_Click);
            // 
            // menuItemPivDelete
            // 
            this.menuItemPivDelete.Name = "menuItemPivDelete";
            resources.ApplyResources(this.menuItemPivDelete, "menuItemPivDelete");
            this.menuItemPivDelete.Click += new System.EventHandler(this.menuItemPivDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // menuItemPivCalculate
            // 
            this.menuItemPivCalculate.Name = "menuItemPivCalculate";
            resources.ApplyResources(this.menuItemPivCalculate, "menuItemPivCalculate");
            this.menuItemPivCalculate.Click += new System.EventHandler(this.menuItemPivCalculate_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuItemPivExportCSV
            // 
            this.menuItemPivExportCSV.Name = "menuItemPivExportCSV";
            resources.ApplyResources(this.menuItemPivExportCSV, "menuItemPivExportCSV");
            this.menuItemPivExportCSV.Click += new System.EventHandler(this.menuItemPivExportCSV_Click);
            // 
            // pageLeftCurves
            // 
            this.pageLeftCurves.Controls.Add(this.gridLeftCurves);
            this.pageLeftCurves.Key = "Curve";
            resources.ApplyResources(this.pageLeftCurves, "pageLeftCurves");
            this.pageLeftCurves.Name = "pageLeftCurves";
            this.pageLeftCurves.TabStop = true;
            this.pageLeftCurves.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // gridLeftCurves
            // 
            this.gridLeftCurves.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridLeftCurves.AlternatingColors = true;
            this.gridLeftCurves.AutomaticSort = false;
            this.gridLeftCurves.BorderStyle = (Janus.Windows.GridEX.BorderStyle)1;
            this.gridLeftCurves.ConfigName = null;
            this.gridLeftCurves.ContextMenuStrip = this.contextMenuCurveV;
            resources.ApplyResources(this.gridLeftCurves, "gridLeftCurves");
            this.gridLeftCurves.GroupByBoxVisible = false;
            this.gridLeftCurves.HideSelection = (Janus.Windows.GridEX.HideSelection)2;
            this.gridLeftCurves.Name = "gridLeftCurves";
            this.gridLeftCurves.NewRowEnterKeyBehavior = (Janus.Windows.GridEX.NewRowEnterKeyBehavior)2;
            this.gridLeftCurves.NewRowPosition = (Janus.Windows.GridEX.NewRowPosition)2;
            this.gridLeftCurves.OfficeColorScheme = (Janus.Windows.GridEX.OfficeColorScheme)2;
            this.gridLeftCurves.RecordNavigator = true;
            this.gridLeftCurves.RowHeaderContent = (Janus.Windows.GridEX.RowHeaderContent)3;
            this.gridLeftCurves.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeftCurves.UpdateMode = (Janus.Windows.GridEX.UpdateMode)1;
            this.gridLeftCurves.VisualStyle = (Janus.Windows.GridEX.VisualStyle)4;
            this.gridLeftCurves.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridLeftCurves_ColumnMoved);
            this.gridLeftCurves.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridLeftCurves_SizingColumn);
            this.gridLeftCurves.SelectionChanged += new System.EventHandler(this.gridCurves_SelectionChanged);
            this.gridLeftCurves.Enter += new System.EventHandler(this.gridCurves_Enter);
            this.gridLeftCurves.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.gridLeftCurves.Leave += new System.EventHandler(this.gridLeftCurves_Leave);
            // 
            // contextMenuCurveV
            // 
            this.contextMenuCurveV.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCurveVExportCSV});
            this.contextMenuCurveV.Name = "contextMenuCurveV";
            resources.ApplyResources(this.contextMenuCurveV, "contextMenuCurveV");
            // 
            // menuItemCurveVExportCSV
            // 
            this.menuItemCurveVExportCSV.Name = "menuItemCurveVExportCSV";
            resources.ApplyResources(this.menuItemCurveVExportCSV, "menuItemCurveVExportCSV");
            this.menuItemCurveVExportCSV.Click += new System.EventHandler(this.menuItemCurveVExportCSV_Click);
            // 
            // pageLeftGrade
            // 
            this.pageLeftGrade.Controls.Add(this.gridLeftGrade);
            this.pageLeftGrade.Key = "Grade";
            resources.ApplyResources(this.pageLeftGrade, "pageLeftGrade");
            this.pageLeftGrade.Name = "pageLeftGrade";
            this.pageLeftGrade.TabStop = true;
            this.pageLeftGrade.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // gridLeftGrade
            // 
            this.gridLeftGrade.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridLeftGrade.AlternatingColors = true;
            this.gridLeftGrade.AutomaticSort = false;
            this.gridLeftGrade.BorderStyle = (Janus.Windows.GridEX.BorderStyle)1;
            this.gridLeftGrade.ConfigName = null;
            this.gridLeftGrade.ContextMenuStrip = this.contextMenuGrade;
            resources.ApplyResources(this.gridLeftGrade, "gridLeftGrade");
            this.gridLeftGrade.GroupByBoxVisible = false;
            this.gridLeftGrade.HideSelection = (Janus.Windows.GridEX.HideSelection)2;
            this.gridLeftGrade.Name = "gridLeftGrade";
            this.gridLeftGrade.NewRowEnterKeyBehavior = (Janus.Windows.GridEX.NewRowEnterKeyBehavior)2;
            this.gridLeftGrade.NewRowPosition = (Janus.Windows.GridEX.NewRowPosition)2;
            this.gridLeftGrade.OfficeColorScheme = (Janus.Windows.GridEX.OfficeColorScheme)2;
            this.gridLeftGrade.RecordNavigator = true;
            this.gridLeftGrade.RowHeaderContent = (Janus.Windows.GridEX.RowHeaderContent)3;
            this.gridLeftGrade.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridLeftGrade.UpdateMode = (Janus.Windows.GridEX.UpdateMode)1;
            this.gridLeftGrade.VisualStyle = (Janus.Windows.GridEX.VisualStyle)4;
            this.gridLeftGrade.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridGrade_FormattingRow);
            this.gridLeftGrade.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridLeftGrade_ColumnMoved);
            this.gridLeftGrade.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridLeftGrade_SizingColumn);
            this.gridLeftGrade.Enter += new System.EventHandler(this.gridGrade_Enter);
            this.gridLeftGrade.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.gridLeftGrade.Leave += new System.EventHandler(this.gridLeftGrade_Leave);
            // 
            // contextMenuGrade
            // 
            this.contextMenuGrade.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemExportGradeCSV});
            this.contextMenuGrade.Name = "contextMenuGrade";
            resources.ApplyResources(this.contextMenuGrade, "contextMenuGrade");
            // 
            // menuItemExportGradeCSV
            // 
            this.menuItemExportGradeCSV.Name = "menuItemExportGradeCSV";
            resources.ApplyResources(this.menuItemExportGradeCSV, "menuItemExportGradeCSV");
            this.menuItemExportGradeCSV.Click += new System.EventHandler(this.menuItemExportGradeCSV_Click);
            // 
            // tabCarriagewaySide
            // 
            resources.ApplyResources(this.tabCarriagewaySide, "tabCarriagewaySide");
            this.tabCarriagewaySide.Name = "tabCarriagewaySide";
            this.tabCarriagewaySide.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.tabCarriagewaySide.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageLeftSide,
            this.pageRightSide});
            this.tabCarriagewaySide.VisualStyle = (Janus.Windows.UI.Tab.TabVisualStyle)6;
            this.tabCarriagewaySide.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabCarriagewaySide_SelectedTabChanged);
            this.tabCarriagewaySide.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // pageLeftSide
            // 
            this.pageLeftSide.Controls.Add(this.tabControlLeftSide);
            resources.ApplyResources(this.pageLeftSide, "pageLeftSide");
            this.pageLeftSide.Name = "pageLeftSide";
            this.pageLeftSide.TabStop = true;
            this.pageLeftSide.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // pageRightSide
            // 
            this.pageRightSide.Controls.Add(this.tabControlRightSide);
            resources.ApplyResources(this.pageRightSide, "pageRightSide");
            this.pageRightSide.Name = "pageRightSide";
            this.pageRightSide.TabStop = true;
            this.pageRightSide.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // tabControlRightSide
            // 
            resources.ApplyResources(this.tabControlRightSide, "tabControlRightSide");
            this.tabControlRightSide.Name = "tabControlRightSide";
            this.tabControlRightSide.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.tabControlRightSide.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageRightPivs,
            this.pageRightCurves,
            this.pageRightGrade});
            this.tabControlRightSide.VisualStyle = (Janus.Windows.UI.Tab.TabVisualStyle)6;
            this.tabControlRightSide.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabControlSide_SelectedTabChanged);
            this.tabControlRightSide.Click += new System.EventHandler(this.tabControlSide_Click);
            this.tabControlRightSide.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // pageRightPivs
            // 
            this.pageRightPivs.Controls.Add(this.gridRightPivs);
            this.pageRightPivs.Key = "Piv";
            resources.ApplyResources(this.pageRightPivs, "pageRightPivs");
            this.pageRightPivs.Name = "pageRightPivs";
            this.pageRightPivs.TabStop = true;
            this.pageRightPivs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // gridRightPivs
            // 
            this.gridRightPivs.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRightPivs.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridRightPivs.AlternatingColors = true;
            this.gridRightPivs.AutomaticSort = false;
            this.gridRightPivs.BorderStyle = (Janus.Windows.GridEX.BorderStyle)1;
            this.gridRightPivs.ConfigName = null;
            this.gridRightPivs.ContextMenuStrip = this.contextMenuPiv;
            resources.ApplyResources(this.gridRightPivs, "gridRightPivs");
            this.gridRightPivs.GroupByBoxVisible = false;
            this.gridRightPivs.HideSelection = (Janus.Windows.GridEX.HideSelection)2;
            this.gridRightPivs.Name = "gridRightPivs";
            this.gridRightPivs.NewRowEnterKeyBehavior = (Janus.Windows.GridEX.NewRowEnterKeyBehavior)2;
            this.gridRightPivs.NewRowPosition = (Janus.Windows.GridEX.NewRowPosition)2;
            this.gridRightPivs.OfficeColorScheme = (Janus.Windows.GridEX.OfficeColorScheme)2;
            this.gridRightPivs.RecordNavigator = true;
            this.gridRightPivs.RowHeaderContent = (Janus.Windows.GridEX.RowHeaderContent)3;
            this.gridRightPivs.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRightPivs.UpdateMode = (Janus.Windows.GridEX.UpdateMode)1;
            this.gridRightPivs.VisualStyle = (Janus.Windows.GridEX.VisualStyle)4;
            this.gridRightPivs.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRightPivs_ColumnMoved);
            this.gridRightPivs.DeletingRecords += new System.ComponentModel.CancelEventHandler(this.gridPivs_DeletingRecords);
            this.gridRightPivs.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridRightPivs_SizingColumn);
            this.gridRightPivs.SelectionChanged += new System.EventHandler(this.gridPivs_SelectionChanged);
            this.gridRightPivs.Enter += new System.EventHandler(this.gridPivs_Enter);
            this.gridRightPivs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.gridRightPivs.Leave += new System.EventHandler(this.gridRightPivs_Leave);
            // 
            // pageRightCurves
            // 
            this.pageRightCurves.Controls.Add(this.gridRightCurves);
            this.pageRightCurves.Key = "Curve";
            resources.ApplyResources(this.pageRightCurves, "pageRightCurves");
            this.pageRightCurves.Name = "pageRightCurves";
            this.pageRightCurves.TabStop = true;
            this.pageRightCurves.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // gridRightCurves
            // 
            this.gridRightCurves.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridRightCurves.AlternatingColors = true;
            this.gridRightCurves.AutomaticSort = false;
            this.gridRightCurves.BorderStyle = (Janus.Windows.GridEX.BorderStyle)1;
            this.gridRightCurves.ConfigName = null;
            this.gridRightCurves.ContextMenuStrip = this.contextMenuCurveV;
            resources.ApplyResources(this.gridRightCurves, "gridRightCurves");
            this.gridRightCurves.GroupByBoxVisible = false;
            this.gridRightCurves.HideSelection = (Janus.Windows.GridEX.HideSelection)2;
            this.gridRightCurves.Name = "gridRightCurves";
            this.gridRightCurves.NewRowEnterKeyBehavior = (Janus.Windows.GridEX.NewRowEnterKeyBehavior)2;
            this.gridRightCurves.NewRowPosition = (Janus.Windows.GridEX.NewRowPosition)2;
            this.gridRightCurves.OfficeColorScheme = (Janus.Windows.GridEX.OfficeColorScheme)2;
            this.gridRightCurves.RecordNavigator = true;
            this.gridRightCurves.RowHeaderContent = (Janus.Windows.GridEX.RowHeaderContent)3;
            this.gridRightCurves.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRightCurves.UpdateMode = (Janus.Windows.GridEX.UpdateMode)1;
            this.gridRightCurves.VisualStyle = (Janus.Windows.GridEX.VisualStyle)4;
            this.gridRightCurves.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRightCurves_ColumnMoved);
            this.gridRightCurves.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridRightCurves_SizingColumn);
            this.gridRightCurves.SelectionChanged += new System.EventHandler(this.gridCurves_SelectionChanged);
            this.gridRightCurves.Enter += new System.EventHandler(this.gridCurves_Enter);
            this.gridRightCurves.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.gridRightCurves.Leave += new System.EventHandler(this.gridRightCurves_Leave);
            // 
            // pageRightGrade
            // 
            this.pageRightGrade.Controls.Add(this.gridRightGrade);
            this.pageRightGrade.Key = "Grade";
            resources.ApplyResources(this.pageRightGrade, "pageRightGrade");
            this.pageRightGrade.Name = "pageRightGrade";
            this.pageRightGrade.TabStop = true;
            this.pageRightGrade.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // gridRightGrade
            // 
            this.gridRightGrade.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridRightGrade.AlternatingColors = true;
            this.gridRightGrade.AutomaticSort = false;
            this.gridRightGrade.BorderStyle = (Janus.Windows.GridEX.BorderStyle)1;
            this.gridRightGrade.ConfigName = null;
            resources.ApplyResources(this.gridRightGrade, "gridRightGrade");
            this.gridRightGrade.GroupByBoxVisible = false;
            this.gridRightGrade.HideSelection = (Janus.Windows.GridEX.HideSelection)2;
            this.gridRightGrade.Name = "gridRightGrade";
            this.gridRightGrade.NewRowEnterKeyBehavior = (Janus.Windows.GridEX.NewRowEnterKeyBehavior)2;
            this.gridRightGrade.NewRowPosition = (Janus.Windows.GridEX.NewRowPosition)2;
            this.gridRightGrade.OfficeColorScheme = (Janus.Windows.GridEX.OfficeColorScheme)2;
            this.gridRightGrade.RecordNavigator = true;
            this.gridRightGrade.RowHeaderContent = (Janus.Windows.GridEX.RowHeaderContent)3;
            this.gridRightGrade.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridRightGrade.UpdateMode = (Janus.Windows.GridEX.UpdateMode)1;
            this.gridRightGrade.VisualStyle = (Janus.Windows.GridEX.VisualStyle)4;
            this.gridRightGrade.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gridGrade_FormattingRow);
            this.gridRightGrade.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRightGrade_ColumnMoved);
            this.gridRightGrade.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridRightGrade_SizingColumn);
            this.gridRightGrade.Enter += new System.EventHandler(this.gridGrade_Enter);
            this.gridRightGrade.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.gridRightGrade.Leave += new System.EventHandler(this.gridRightGrade_Leave);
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
            this.commandCalculateCurves,
            this.commandGrade,
            this.commandNewSections,
            this.commandReport,
            this.commandReportVerticalAlignment,
            this.commandReportPVI,
            this.commandReportPVICurves,
            this.commandReportVerticalCurves,
            this.commandReportStakingGrade,
            this.commandReportStakingGradeSE,
            this.commandReportStakingGradeWidening,
            this.commandReportStakingGradeSEWidening,
            this.commandSettings,
            this.commandUndo,
            this.commandRedo});
            this.commandManager.ContainerControl = this;
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.Id = new System.Guid("b34d2ea6-de32-4461-8816-a9bd22236f1e");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = (Janus.Windows.UI.VisualStyle)6;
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
            this.Separator3,
            this.commandCalculateCurves1,
            this.Separator7,
            this.commandGrade1,
            this.Separator2,
            this.commandNewSections1,
            this.Separator5,
            this.commandReport1,
            this.Separator6,
            this.commandSettings1});
            this.toolBar.FullRow = true;
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Name = "toolBar";
            this.toolBar.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.toolBar.VisualStyle = (Janus.Windows.UI.VisualStyle)1;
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
            // Separator3
            // 
            this.Separator3.CommandType = (Janus.Windows.UI.CommandBars.CommandType)10;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // 
            // commandCalculateCurves1
            // 
            resources.ApplyResources(this.commandCalculateCurves1, "commandCalculateCurves1");
            this.commandCalculateCurves1.Name = "commandCalculateCurves1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = (Janus.Windows.UI.CommandBars.CommandType)10;
            resources.ApplyResources(this.Separator7, "Separator7");
            this.Separator7.Name = "Separator7";
            // 
            // commandGrade1
            // 
            resources.ApplyResources(this.commandGrade1, "commandGrade1");
            this.commandGrade1.Name = "commandGrade1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = (Janus.Windows.UI.CommandBars.CommandType)10;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // commandNewSections1
            // 
            resources.ApplyResources(this.commandNewSections1, "commandNewSections1");
            this.commandNewSections1.Name = "commandNewSections1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = (Janus.Windows.UI.CommandBars.CommandType)10;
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
            this.Separator6.CommandType = (Janus.Windows.UI.CommandBars.CommandType)10;
            resources.ApplyResources(this.Separator6, "Separator6");
            this.Separator6.Name = "Separator6";
            // 
            // commandSettings1
            // 
            resources.ApplyResources(this.commandSettings1, "commandSettings1");
            this.commandSettings1.Name = "commandSettings1";
            // 
            // commandCalculateCurves
            // 
            resources.ApplyResources(this.commandCalculateCurves, "commandCalculateCurves");
            this.commandCalculateCurves.Name = "commandCalculateCurves";
            this.commandCalculateCurves.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandCalculateCurves_Click);
            // 
            // commandGrade
            // 
            resources.ApplyResources(this.commandGrade, "commandGrade");
            this.commandGrade.Name = "commandGrade";
            this.commandGrade.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandGrade_Click);
            // 
            // commandNewSections
            // 
            resources.ApplyResources(this.commandNewSections, "commandNewSections");
            this.commandNewSections.Name = "commandNewSections";
            this.commandNewSections.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNewSections_Click);
            // 
            // commandReport
            // 
            this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportVerticalAlignment1,
            this.commandReportPVI1,
            this.commandReportPVICurves1,
            this.commandReportVerticalCurves1,
            this.Separator1,
            this.commandReportStakingGrade1,
            this.commandReportStakingGradeSE1,
            this.commandReportStakingGradeWidening1,
            this.commandReportStakingGradeSEWidening1});
            resources.ApplyResources(this.commandReport, "commandReport");
            this.commandReport.Name = "commandReport";
            // 
            // commandReportVerticalAlignment1
            // 
            resources.ApplyResources(this.commandReportVerticalAlignment1, "commandReportVerticalAlignment1");
            this.commandReportVerticalAlignment1.Name = "commandReportVerticalAlignment1";
            // 
            // commandReportPVI1
            // 
            resources.ApplyResources(this.commandReportPVI1, "commandReportPVI1");
            this.commandReportPVI1.Name = "commandReportPVI1";
            // 
            // commandReportPVICurves1
            // 
            resources.ApplyResources(this.commandReportPVICurves1, "commandReportPVICurves1");
            this.commandReportPVICurves1.Name = "commandReportPVICurves1";
            // 
            // commandReportVerticalCurves1
            // 
            resources.ApplyResources(this.commandReportVerticalCurves1, "commandReportVerticalCurves1");
            this.commandReportVerticalCurves1.Name = "commandReportVerticalCurves1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = (Janus.Windows.UI.CommandBars.CommandType)10;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandReportStakingGrade1
            // 
            resources.ApplyResources(this.commandReportStakingGrade1, "commandReportStakingGrade1");
            this.commandReportStakingGrade1.Name = "commandReportStakingGrade1";
            // 
            // commandReportStakingGradeSE1
            // 
            resources.ApplyResources(this.commandReportStakingGradeSE1, "commandReportStakingGradeSE1");
            this.commandReportStakingGradeSE1.Name = "commandReportStakingGradeSE1";
            // 
            // commandReportStakingGradeWidening1
            // 
            resources.ApplyResources(this.commandReportStakingGradeWidening1, "commandReportStakingGradeWidening1");
            this.commandReportStakingGradeWidening1.Name = "commandReportStakingGradeWidening1";
            // 
            // commandReportStakingGradeSEWidening1
            // 
            resources.ApplyResources(this.commandReportStakingGradeSEWidening1, "commandReportStakingGradeSEWidening1");
            this.commandReportStakingGradeSEWidening1.Name = "commandReportStakingGradeSEWidening1";
            // 
            // commandReportVerticalAlignment
            // 
            resources.ApplyResources(this.commandReportVerticalAlignment, "commandReportVerticalAlignment");
            this.commandReportVerticalAlignment.Name = "commandReportVerticalAlignment";
            this.commandReportVerticalAlignment.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportVerticalAlignment_Click);
            // 
            // commandReportPVI
            // 
            resources.ApplyResources(this.commandReportPVI, "commandReportPVI");
            this.commandReportPVI.Name = "commandReportPVI";
            this.commandReportPVI.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportPVI_Click);
            // 
            // commandReportPVICurves
            // 
            resources.ApplyResources(this.commandReportPVICurves, "commandReportPVICurves");
            this.commandReportPVICurves.Name = "commandReportPVICurves";
            this.commandReportPVICurves.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportPVICurves_Click);
            // 
            // commandReportVerticalCurves
            // 
            resources.ApplyResources(this.commandReportVerticalCurves, "commandReportVerticalCurves");
            this.commandReportVerticalCurves.Name = "commandReportVerticalCurves";
            this.commandReportVerticalCurves.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportVerticalCurves_Click);
            // 
            // commandReportStakingGrade
            // 
            resources.ApplyResources(this.commandReportStakingGrade, "commandReportStakingGrade");
            this.commandReportStakingGrade.Name = "commandReportStakingGrade";
            this.commandReportStakingGrade.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportStakingGrade_Click);
            // 
            // commandReportStakingGradeSE
            // 
            resources.ApplyResources(this.commandReportStakingGradeSE, "commandReportStakingGradeSE");
            this.commandReportStakingGradeSE.Name = "commandReportStakingGradeSE";
            this.commandReportStakingGradeSE.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportStakingGradeSE_Click);
            // 
            // commandReportStakingGradeWidening
            // 
            resources.ApplyResources(this.commandReportStakingGradeWidening, "commandReportStakingGradeWidening");
            this.commandReportStakingGradeWidening.Name = "commandReportStakingGradeWidening";
            this.commandReportStakingGradeWidening.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportStakingGradeWidening_Click);
            // 
            // commandReportStakingGradeSEWidening
            // 
            resources.ApplyResources(this.commandReportStakingGradeSEWidening, "commandReportStakingGradeSEWidening");
            this.commandReportStakingGradeSEWidening.Name = "commandReportStakingGradeSEWidening";
            this.commandReportStakingGradeSEWidening.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportStakingGradeSEWidening_Click);
            // 
            // commandSettings
            // 
            resources.ApplyResources(this.commandSettings, "commandSettings");
            this.commandSettings.Name = "commandSettings";
            this.commandSettings.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSettings_Click);
            // 
            // commandUndo
            // 
            this.commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandUndo, "commandUndo");
            this.commandUndo.Name = "commandUndo";
            this.commandUndo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUndo_OnClick);
            // 
            // commandRedo
            // 
            this.commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            resources.ApplyResources(this.commandRedo, "commandRedo");
            this.commandRedo.Name = "commandRedo";
            this.commandRedo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRedo_OnClick);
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
            this.TopRebar1.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.TopRebar1.VisualStyle = (Janus.Windows.UI.VisualStyle)6;
            // 
            // uiPanelManager1
            // 
            this.uiPanelManager1.ContainerControl = this;
            this.uiPanelManager1.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.uiPanelManager1.VisualStyle = (Janus.Windows.UI.Dock.PanelVisualStyle)6;
            this.panelGroup.Id = new System.Guid("da2038de-a377-4b23-a3ff-3f0d33d48810");
            this.panelGroup.StaticGroup = true;
            this.panelProperties.Id = new System.Guid("da79602e-3e22-488c-b841-bc0321f106d7");
            this.panelGroup.Panels.Add(this.panelProperties);
            this.panelGrid.Id = new System.Guid("a5cf5f9d-b749-4318-9fe3-d0e26c2b26b3");
            this.panelGroup.Panels.Add(this.panelGrid);
            this.uiPanelManager1.Panels.Add(this.panelGroup);
            // 
            // Design Time Panel Info:
            // 
            this.uiPanelManager1.BeginPanelInfo();
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("da2038de-a377-4b23-a3ff-3f0d33d48810"), (Janus.Windows.UI.Dock.PanelGroupStyle)1, (Janus.Windows.UI.Dock.PanelDockStyle)4, true, new System.Drawing.Size(694, 430), true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("da79602e-3e22-488c-b841-bc0321f106d7"), new System.Guid("da2038de-a377-4b23-a3ff-3f0d33d48810"), 148, true);
            this.uiPanelManager1.AddDockPanelInfo(new System.Guid("a5cf5f9d-b749-4318-9fe3-d0e26c2b26b3"), new System.Guid("da2038de-a377-4b23-a3ff-3f0d33d48810"), 542, true);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("da2038de-a377-4b23-a3ff-3f0d33d48810"), (Janus.Windows.UI.Dock.PanelGroupStyle)1, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("da79602e-3e22-488c-b841-bc0321f106d7"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.AddFloatingPanelInfo(new System.Guid("a5cf5f9d-b749-4318-9fe3-d0e26c2b26b3"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager1.EndPanelInfo();
            // 
            // panelGroup
            // 
            this.panelGroup.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelGroup.GroupStyle = (Janus.Windows.UI.Dock.PanelGroupStyle)1;
            resources.ApplyResources(this.panelGroup, "panelGroup");
            this.panelGroup.Name = "panelGroup";
            // 
            // panelProperties
            // 
            this.panelProperties.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelProperties.InnerContainer = this.panelPropertiesContainer;
            resources.ApplyResources(this.panelProperties, "panelProperties");
            this.panelProperties.Name = "panelProperties";
            // 
            // panelPropertiesContainer
            // 
            resources.ApplyResources(this.panelPropertiesContainer, "panelPropertiesContainer");
            this.panelPropertiesContainer.Name = "panelPropertiesContainer";
            this.panelPropertiesContainer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // panelGrid
            // 
            this.panelGrid.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.panelGrid.InnerContainer = this.panelGridContainer;
            resources.ApplyResources(this.panelGrid, "panelGrid");
            this.panelGrid.Name = "panelGrid";
            // 
            // panelGridContainer
            // 
            this.panelGridContainer.Controls.Add(this.tabCarriagewaySide);
            resources.ApplyResources(this.panelGridContainer, "panelGridContainer");
            this.panelGridContainer.Name = "panelGridContainer";
            this.panelGridContainer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            // 
            // EditVAlignmentControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panelGroup);
            this.Controls.Add(this.TopRebar1);
            this.Name = "EditVAlignmentControl";
            this.Load += new System.EventHandler(this.EditVAlignmentControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlLeftSide)).EndInit();
            this.tabControlLeftSide.ResumeLayout(false);
            this.pageLeftPiv.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLeftPivs)).EndInit();
            this.contextMenuPiv.ResumeLayout(false);
            this.pageLeftCurves.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLeftCurves)).EndInit();
            this.contextMenuCurveV.ResumeLayout(false);
            this.pageLeftGrade.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLeftGrade)).EndInit();
            this.contextMenuGrade.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabCarriagewaySide)).EndInit();
            this.tabCarriagewaySide.ResumeLayout(false);
            this.pageLeftSide.ResumeLayout(false);
            this.pageRightSide.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlRightSide)).EndInit();
            this.tabControlRightSide.ResumeLayout(false);
            this.pageRightPivs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRightPivs)).EndInit();
            this.pageRightCurves.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRightCurves)).EndInit();
            this.pageRightGrade.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRightGrade)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelGroup)).EndInit();
            this.panelGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelProperties)).EndInit();
            this.panelProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelGrid)).EndInit();
            this.panelGrid.ResumeLayout(false);
            this.panelGridContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
