/*
 * Hosts a grid for editing a leveling document's point list: it binds the grid to that list on
 * load and marks the document changed on every add, edit or delete. Undo and redo are not carried
 * out here. The toolbar commands raise UndoEvent or RedoEvent, grid pushes are passed on as
 * PushGridEvent, and the owner reports back which actions are available through
 * CheckUndoRedoButtons. Moving or resizing a column sets a flag, and the layout is saved under a
 * key built from the document's Guid when the grid loses focus. The document must be supplied
 * through the public constructor before Load, since grid setup reads it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using CPControls;
using TortaTix.Surveying.Leveling;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.UndoRedo;
using Bentley.topoGRAPH.EngineViewer;
using SysaNix;
using Janus.Windows.UI.CommandBars;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Leveling
{
    public partial class EditLevelingControl : Bentley.topoGRAPH.Dialogs.DlgBasic.EditControlParent
    {
        /// <summary>
        /// Set only by the public constructor; the Load handler and every grid event handler read
        /// it.
        /// </summary>
        CPGraphDocLeveling levelingDoc;
        CPDocView docView;

        /// <summary>
        /// Przedarzenie dl undo
        /// </summary>
        public event UndoEventHandler UndoEvent;

        /// <summary>
        /// Przedarzenie dl redo
        /// </summary>
        public event RedoEventHandler RedoEvent;

        /// <summary>
        /// Zmiana danych w grid'zie
        /// </summary>
        public event PushGridEventHandler PushGridEvent;

        /// <summary>
        /// Returns the grid object itself, so callers act directly on its rows and layout.
        /// </summary>
        public CPGridEX Grid
        {
            get
            {
                return gridPoints;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        protected EditLevelingControl()
        {
        }

        public EditLevelingControl(CPGraphDocLeveling doc, CPDocView docView)
        {
            InitializeComponent();
            levelingDoc = doc;
            this.docView = docView;
        }

        /// <summary>
        /// Set by column moves or resizes and cleared after each save attempt, so the layout is
        /// written at most once per batch of changes.
        /// </summary>
        private bool gridCoordinatesChanged = false;

        private void EditLevelingControl_Load(object sender, EventArgs e)
        {
            CreateGrid();

            // Forwards the grid's own undo pushes to PushGridEvent subscribers.
            gridPoints.PushUndoEvent += new CPGridEX.GridPushUndoEventHandler(gridPoints_PushUndoEvent);

            // Both buttons start disabled until the owner enables them through
            // CheckUndoRedoButtons.
            commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
        }

        /// <summary>
        /// Builds a new map on each call from the three point types to their localized labels;
        /// CreateGrid feeds it to the PointType drop-down.
        /// </summary>
        public static Dictionary<CPLevelingPoint.LevelingPointType, string> GetPointTypeNames()
        {
            Dictionary<CPLevelingPoint.LevelingPointType, string> names = new Dictionary<CPLevelingPoint.LevelingPointType, string>();

            names.Add(CPLevelingPoint.LevelingPointType.Backsight, EditLevelingControlStrings.Backsight);
            names.Add(CPLevelingPoint.LevelingPointType.Foresight, EditLevelingControlStrings.Foresight);
            names.Add(CPLevelingPoint.LevelingPointType.Intermediate, EditLevelingControlStrings.Intermediate);

            return names;
        }

        private void CreateGrid()
        {
            // Refresh list after message "List Changed"

            levelingDoc.Points.RaiseListChangedEvents = true;
            gridPoints.SetDataBinding(levelingDoc.Points, null);

            
            // Builds default columns from the bound list; the calls below then reconfigure them by
            // member name.
            gridPoints.RetrieveStructure();

            // First set of columns
            int i = 0;
            // Each i++ fixes a column's position in turn, so Station is 0 and CalculatedZ is 6;
            // reordering these lines reorders the columns.
            gridPoints.SetTextColumn("Station", EditLevelingControlStrings.Station, i++, 100, true, false, EditType.NoEdit);
            gridPoints.SetTextColumn("SightedPoint", EditLevelingControlStrings.SightedPoint, i++, 100, true, false, EditType.NoEdit);
            Dictionary<CPLevelingPoint.LevelingPointType, string> dict = GetPointTypeNames();
            gridPoints.SetDropDownListColumn("PointType", EditLevelingControlStrings.PointType, i++, 100, CPEnumHelper<CPLevelingPoint.LevelingPointType>.DictionaryToObjects(dict), true, false);
            // Height difference always shows 3 decimals, while the other dimension columns take
            // their precision from project settings.
            gridPoints.SetDimensionColumn("ZDifference", EditLevelingControlStrings.ZDifference, i++, 90, 3, true, false, EditType.NoEdit);
            gridPoints.SetDimensionColumn("HorizontalDistance", EditLevelingControlStrings.HorizontalDistance, i++, 90, levelingDoc.CurrentProjectDoc.Settings.LinearPrecision, true, false, EditType.NoEdit);
            gridPoints.SetDimensionColumn("Z", EditLevelingControlStrings.Z, i++, 90, levelingDoc.CurrentProjectDoc.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
            gridPoints.SetDimensionColumn("CalculatedZ", EditLevelingControlStrings.CalculatedZ, i++, 90, levelingDoc.CurrentProjectDoc.Settings.ElevationPrecision, true, false, EditType.NoEdit);

            // Restores saved widths and order under the document's Guid plus "_gridPoints", the
            // same key that SaveGridExColumnsProperties writes.
            gridPoints.SetGridColumnsProperties(levelingDoc.CurrentProjectDoc.LoadGridExColumnsProperties(levelingDoc.Guid.ToString() + "_gridPoints"));
        }

        /// <summary>
        /// Wraps the grid in a CPUndoTypeGrid with a null second argument; nothing happens when
        /// there are no subscribers.
        /// </summary>
        void gridPoints_PushUndoEvent(CPGridEX grid)
        {
            // Fire event
            if (PushGridEvent != null)
                PushGridEvent(this, new CPUndoTypeGrid(grid, null));
        }

        /// <summary>
        /// Only flags the document as changed; this control does no calculation itself.
        /// </summary>
        private void commandCalculate_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            levelingDoc.Changed = true;
        }

        private void commandPrint_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            levelingDoc.Changed = true;
        }

        /// <summary>
        /// Supplies a default CPLevelingPoint for the grid's new-row line.
        /// </summary>
        private void gridPoints_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            e.NewRow = new CPLevelingPoint();
        }

        /// <summary>
        /// This handler and the three after it only flag the document as changed, one for each kind
        /// of grid edit.
        /// </summary>
        private void gridPoints_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            levelingDoc.Changed = true;
        }

        private void gridPoints_RecordsDeleted(object sender, EventArgs e)
        {
            levelingDoc.Changed = true; 
        }

        private void gridPoints_RecordUpdated(object sender, EventArgs e)
        {
            levelingDoc.Changed = true;
        }

        private void gridPoints_RecordAdded(object sender, EventArgs e)
        {
            levelingDoc.Changed = true;
        }

        private void SaveGridExColumnsProperties()
        {
            // Writes only when a column was moved or resized since the last save.
            if (gridCoordinatesChanged)
                levelingDoc.CurrentProjectDoc.SaveGridExColumnsProperties(levelingDoc.Guid.ToString() + "_gridPoints", gridPoints.GetGridColumnsProperties());
            gridCoordinatesChanged = false;
        }

        private void gridPoints_Leave(object sender, EventArgs e)
        {
            SaveGridExColumnsProperties();
        }

        private void gridPoints_ColumnMoved(object sender, ColumnActionEventArgs e)
        {
            gridCoordinatesChanged = true;
        }

        private void gridPoints_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            gridCoordinatesChanged = true;
        }

        private void commandUndo_Click(object sender, CommandEventArgs e)
        {
            Undo();
        }

        private void commandRedo_Click(object sender, CommandEventArgs e)
        {
            Redo();
        }

        /// <summary>
        /// Acja undo, wywołanie undo
        /// </summary>
        protected override void Undo()
        {
            // Fire event
            if (UndoEvent != null)
                UndoEvent(this);
        }

        /// <summary>
        /// Acja redo, wywołanie redo
        /// </summary>
        protected override void Redo()
        {
            // Fire event
            if (RedoEvent != null)
                RedoEvent(this);
        }

        /// <summary>
        /// uaktualnienie przycisków undo, redo
        /// </summary>
        /// <param name="hasUndo">true - czy undo jest włączone, false - wyłączone</param>
        /// <param name="hasRedo">true - czy redo jest włączone, false - wyłączone</param>
        public override void CheckUndoRedoButtons(bool hasUndo, bool hasRedo)
        {
            // Maps each flag to a Janus tri-state value using only True or False, so each button
            // is explicitly turned on or off.
            commandUndo.Enabled = hasUndo == true ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            commandRedo.Enabled = hasRedo == true ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
        }
    }
}
