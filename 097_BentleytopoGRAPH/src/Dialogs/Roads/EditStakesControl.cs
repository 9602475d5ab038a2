/*
 * Edits the stakes of one stakeout in a grid bound to a list of TagStake rows, and keeps the
 * stakeout, the drawing views and the road document in step with that grid. RefreshGrid copies the
 * stakeout's stakes into rows, keeping only those that pass a filter built from stake types and
 * the stakeout's show flags. After a row is added, deleted or updated, RedoStakes builds a whole
 * new stake collection from every row and gives it back to the stakeout. OnLoad lays out the
 * columns according to the document type and the carriageway layout, and the loading and Selecting
 * flags keep the grid handlers quiet until it finishes. Undo and redo are only raised as events,
 * so the owner of the control carries them out.
 */
#region Using directives

using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Data.Common;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;

using Bentley.topoGRAPH.Dialogs;

using Janus.Windows.GridEX;

using SysaNix;
using CPGraphic;
using TortaTix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.PointCloud;
using TortaTix.Roads;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.HorizontalAlignment;
using CPControls;

using SysaNix;
using Janus.Windows.GridEX;
using Bentley.topoGRAPH.Dialogs;
using Bentley.topoGRAPH.Dialogs.Sections;

using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Dialogs.UndoRedo;
using System.Data;
using Bentley.topoGRAPH.Controls;
using Bentley.topoGRAPH.Reporting;

using TortaTix;
using TortaTix.Roads;
using TortaTix.Roads.Sections;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads.HorizontalAlignment;
using CPControls;

#endregion
namespace Bentley.topoGRAPH.Dialogs.Roads
{
    /// <summary>
    /// Grid editor for the stakes of a single CPStakeout. The road document, its settings and the
    /// project document are all reached through Stakeout.HAlignment.Parent, so a stakeout is needed
    /// before OnLoad runs. The docView is refreshed after every change that alters stake geometry.
    /// </summary>
    public class EditStakesControl : EditControlParent
    {
        /// <summary>
        /// Signature of StakeSelected; the argument is null when there is no single selected row.
        /// </summary>
        public delegate void StakeSelectedEventHandler(TortaTix.Roads.HorizontalAlignment.CPStake obj);

        /// <summary>
        /// Raised with a newly created vertical alignment once it has been added to the stakeout
        /// and registered in the project.
        /// </summary>
        public event Bentley.topoGRAPH.EngineViewer.OpenItemWindowEventHandler OpenVerticalAlignmentWindow;
        /// <summary>
        /// Raised with newly created sections after they have been attached to the first vertical
        /// alignment of the road's first stakeout.
        /// </summary>
        public event Bentley.topoGRAPH.EngineViewer.OpenItemWindowEventHandler OpenSectionsWindow;
        /// <summary>
        /// Raised from gridStakes_SelectionChanged once loading has finished and at least one row
        /// is selected.
        /// </summary>
        public event StakeSelectedEventHandler StakeSelected;
        /// <summary>
        /// Raised by Undo; the control does not undo anything itself, and its owner is expected to
        /// call CheckUndoRedoButtons afterwards.
        /// </summary>
        public event Bentley.topoGRAPH.Dialogs.DlgBasic.EditControlParent.UndoEventHandler UndoEvent;
        public event Bentley.topoGRAPH.Dialogs.DlgBasic.EditControlParent.RedoEventHandler RedoEvent;
        /// <summary>
        /// Forwards the grid's own push-undo notification, with the grid wrapped in a
        /// CPUndoTypeGrid, so the owner can record a grid state.
        /// </summary>
        public event Bentley.topoGRAPH.Dialogs.DlgBasic.EditControlParent.PushGridEventHandler PushGridEvent;

        /// <summary>
        /// View whose RefreshViews(true) is called after each change to the stakes, the selection
        /// setup or the carriageway side.
        /// </summary>
        private Bentley.topoGRAPH.EngineViewer.CPDocView docView;
        /// <summary>
        /// Set when a column is moved or resized and cleared once the layout has been saved, so the
        /// layout is written only after such a change.
        /// </summary>
        private bool gridStakesChanged;

        #region PropertiesParent

        #region GraphDocRoad
        /// <summary>
        /// Result of an 'as' cast, so it is null whenever the alignment's parent is some other
        /// document type; Settings, ProjectDoc and IsEarthWorks all depend on it.
        /// </summary>
        private CPGraphic.Document.CPGraphDocRoad GraphDocRoad
        {
            get { return Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad; }
        }
        #endregion
        #region Settings
        private CPGraphic.Document.Settings.CPSettings Settings
        {
            get { return GraphDocRoad.Settings; }
        }
        #endregion
        #region ProjectDoc
        private CPGraphic.Document.CPProjectDoc ProjectDoc { get { return this.GraphDocRoad.CurrentProjectDoc; } }
        #endregion
        #region Stakeout
        /// <summary>
        /// Set once by the constructors; the protected constructor leaves it null, and
        /// InitGridManual checks for that.
        /// </summary>
        public TortaTix.Roads.HorizontalAlignment.CPStakeout Stakeout { get; private set; }
        #endregion
        #region Grid
        public CPGridEX Grid { get { return this.gridStakes; } }
        #endregion
        #region FirstVAlignment
        /// <summary>
        /// Always the vertical alignment at index 0 of the stakeout's collection; NewSection
        /// attaches its sections here.
        /// </summary>
        public TortaTix.Roads.VerticalAlignment.CPVAlignment FirstVAlignment
        {
            get { return this.Stakeout.VerticalAlignCollection[0]; }
        }
        #endregion

        /// <summary>
        /// Earthworks documents hide the progressive column and several commands, and they allow
        /// free adding, deleting and editing of rows.
        /// </summary>
        private bool IsEarthWorks { get { return this.GraphDocRoad.GraphDocType == CPGraphic.Document.GraphDocType.Earthworks; } }
        #endregion PropertiesParent

        /// <summary>
        /// True until the end of OnLoad. While it is set, the record-added, record-deleted and
        /// record-updated handlers and checkRecord do nothing, so setting up the grid never
        /// rebuilds the stakes.
        /// </summary>
        private bool loading = true;
        /// <summary>
        /// True until the end of OnLoad, so selecting the first row inside InitGridManual does not
        /// raise StakeSelected.
        /// </summary>
        private bool Selecting = true;
        /// <summary>
        /// Builds the controls without a stakeout; InitGridManual skips filling the grid when
        /// Stakeout is null.
        /// </summary>
        protected EditStakesControl()
        {
            this.InitializeComponent();
            this.Stakeout = null;
        }

        /// <summary>
        /// Builds the control for a stakeout and the view to refresh; the title is the caption
        /// string followed by the stakeout name in single quotes.
        /// </summary>
        public EditStakesControl(TortaTix.Roads.HorizontalAlignment.CPStakeout stakeout, Bentley.topoGRAPH.EngineViewer.CPDocView dView)
        {
            this.InitializeComponent();
            this.Stakeout = stakeout;

            this.docView = dView;

            this.Text = EditStakesControlStrings.String1 + " '" + this.Stakeout.Name + "'";

            // The grid's undo push is relayed as PushGridEvent by gridStakes_PushUndoEvent.
            this.gridStakes.PushUndoEvent += new CPGridEX.GridPushUndoEventHandler(gridStakes_PushUndoEvent);
        }

        /// <summary>
        /// Binds an empty list first because RetrieveStructure builds the columns from the bound
        /// source, and the Set...Column calls then configure those columns by name. The index
        /// counter gives each configured column its position in order.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BindingList<TagStake> datasource = new BindingList<TagStake>();
            datasource.RaiseListChangedEvents = true;
            this.gridStakes.SetDataBinding(datasource, null);

            int index = 0;
            this.gridStakes.RetrieveStructure();
            // Name, X, Y and azimuth are editable only in Constructions and Earthworks documents.
            // Every other document type sees them read-only here.
            Janus.Windows.GridEX.EditType editionType =
                this.GraphDocRoad.GraphDocType != CPGraphic.Document.GraphDocType.Constructions && !this.IsEarthWorks ? Janus.Windows.GridEX.EditType.NoEdit : Janus.Windows.GridEX.EditType.Default;

            // In Earthworks the Progressive column is hidden and index is not advanced, so Name
            // takes position 0 and Azimuth ends at 8. Otherwise Progressive takes 0 and Azimuth
            // ends at 9.
            if (this.IsEarthWorks)
            {
                this.gridStakes.RootTable.Columns["Progressive"].Visible = false;

                this.commandNewSubdivision.Visible = Janus.Windows.UI.InheritableBoolean.False;
                this.commandFilter.Visible = Janus.Windows.UI.InheritableBoolean.False;

                this.commandNewVAlignment.Text = EditStakesControlStrings.Grade;
            }
            else
            {
                // Progressive is always editable here, with 3 decimals, whatever the document
                // type.
                this.gridStakes.SetDimensionColumn("Progressive", EditStakesControlStrings.String2, index++, 100, 3, true, false, Janus.Windows.GridEX.EditType.Default);
            }
            this.gridStakes.SetTextColumn("Name", EditStakesControlStrings.String3, index++, 100, true, false, editionType);
            this.gridStakes.SetTextColumn("Description", EditStakesControlStrings.String4, index++, 100, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            this.gridStakes.SetDimensionColumn("X", "X", index++, 100, this.Settings.CoordinatePrecision, true, false, editionType);
            this.gridStakes.SetDimensionColumn("Y", "Y", index++, 100, this.Settings.CoordinatePrecision, true, false, editionType);
            this.gridStakes.SetDimensionColumn("Z", "Z", index++, 100, this.Settings.ElevationPrecision, true, false, Janus.Windows.GridEX.EditType.NoEdit);
            // The three axis elevation columns are added hidden, all captioned "Z"; only the
            // branches below show some of them and give them an offset caption.
            this.gridStakes.SetDimensionColumn("SingleAxisZ", "Z", index++, 100, this.Settings.ElevationPrecision, false, false, Janus.Windows.GridEX.EditType.NoEdit);
            this.gridStakes.SetDimensionColumn("LeftAxisZ", "Z", index++, 100, this.Settings.ElevationPrecision, false, false, Janus.Windows.GridEX.EditType.NoEdit);
            this.gridStakes.SetDimensionColumn("RightAxisZ", "Z", index++, 100, this.Settings.ElevationPrecision, false, false, Janus.Windows.GridEX.EditType.NoEdit);
            if (!this.Stakeout.HAlignment.DualCarriageway)
            {
                // A single carriageway shows SingleAxisZ only when there is a non-zero
                // displacement. Example: a displacement of -1.5 gives the caption "Z (-1.50)", and
                // 2 gives "Z (+2.00)".
                if (Stakeout.HAlignment.SingleAxisDisplacement != 0)
                {
                    GridEXColumn column = this.gridStakes.RootTable.Columns["SingleAxisZ"];
                    column.Visible = true;
                    column.Caption = string.Format("Z ({0}{1:0.00})", Stakeout.HAlignment.SingleAxisDisplacement > 0 ? "+" : "-", Math.Abs(Stakeout.HAlignment.SingleAxisDisplacement));
                }
            }
            else
            {
                // A dual carriageway always shows both the left and the right axis columns.
                // Example: left 3.5 and right 4 give the captions "Z (-3.50)" and "Z (+4.00)".
                GridEXColumn column = this.gridStakes.RootTable.Columns["LeftAxisZ"];
                column.Visible = true;
                column.Caption = string.Format("Z (-{0:0.00})", this.Stakeout.HAlignment.LeftAxisDisplacement);

                column = this.gridStakes.RootTable.Columns["RightAxisZ"];
                column.Visible = true;
                column.Caption = string.Format("Z (+{0:0.00})", this.Stakeout.HAlignment.RightAxisDisplacement);
            }

            this.gridStakes.SetAzimuthColumn("Azimuth", EditStakesControlStrings.String5, index++, 100, this.Settings.AngularUnits, this.Settings.AngularPrecision, true, false, editionType);
            // Restores the saved column layout under the key "<stakeout guid>_gridStakes", the
            // same key SaveRoadsGridExColumnsProperties writes to.
            this.gridStakes.SetGridColumnsProperties(this.GraphDocRoad.CurrentProjectDoc.
                LoadGridExColumnsProperties(this.Stakeout.Guid.ToString() + "_gridStakes"));

            // Fills the grid and selects the first row; Selecting is still true, so this selection
            // raises no StakeSelected.
            this.InitGridManual(0);

            // Earthworks turns on free row editing, which leads to RecordAdded, RecordsDeleted and
            // RecordUpdated and so to RedoStakes. It also hides the vertical alignment, filter and
            // subdivision commands.
            if (this.IsEarthWorks)
            {
                this.gridStakes.AllowAddNew = InheritableBoolean.True;
                this.gridStakes.AllowDelete = InheritableBoolean.True;
                this.gridStakes.AllowEdit = InheritableBoolean.True;

                this.commandNewVAlignment.Visible = Janus.Windows.UI.InheritableBoolean.False;
                this.commandFilter.Visible = Janus.Windows.UI.InheritableBoolean.False;
                this.commandSubdividion.Visible = Janus.Windows.UI.InheritableBoolean.False;
                this.Separator1.Visible = Janus.Windows.UI.InheritableBoolean.False;
                this.Separator2.Visible = Janus.Windows.UI.InheritableBoolean.False;
                // The sections command is disabled when the first vertical alignment of the road's
                // first stakeout already has sections, which is the same case
                // commandSections_Click refuses.
                if (this.GraphDocRoad.HAlignment.Stakeouts[0].VerticalAlignCollection[0].Sections != null)
                {
                    this.commandSections.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                }
            }
            else
            {
                this.commandSections.Visible = Janus.Windows.UI.InheritableBoolean.False;
            }
            // Clearing both flags last means every grid event raised during setup was ignored.
            this.loading = false;
            this.Selecting = false;
        }

        /// <summary>
        /// Rebuilds the rows, then selects, scrolls to and refreshes the views for the row at
        /// selectIndex, but only if that many rows exist. Example: selectIndex 0 with an empty
        /// stakeout fills nothing and leaves the selection and the views untouched. Any exception
        /// is shown in a message box rather than passed on.
        /// </summary>
        private void InitGridManual(int selectIndex)
        {
            try
            {
                if (this.Stakeout != null)
                {
                    RefreshGrid();
                    if (this.gridStakes.RecordCount > selectIndex)
                    {
                        this.gridStakes.SelectedItems.Clear();
                        this.gridStakes.SelectedItems.Add(selectIndex);
                        this.gridStakes.EnsureVisible(selectIndex);
                        this.docView.RefreshViews(true);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Replaces every row with fresh TagStake copies of the stakeout's stakes. The cast relies
        /// on the BindingList that OnLoad bound. Binding is suspended while the list is cleared and
        /// refilled.
        /// </summary>
        private void RefreshGrid()
        {
            this.gridStakes.SuspendBinding();

            BindingList<TagStake> datasource = (BindingList<TagStake>)this.gridStakes.DataSource;
            datasource.Clear();
            CPStakeCollection stakes = this.Stakeout.GetStakes();
            for (int i = 0; i < stakes.Count; i++)
            {
                CPStake stake = stakes[i];
                // The first and last stakes are always listed; the ones in between only if
                // ShowStake accepts them. Example: with 5 stakes, indexes 0 and 4 always appear
                // and 1 to 3 depend on their types.
                if (i == 0 || i == stakes.Count - 1 || ShowStake(stake))
                {
                    TagStake tagStake = new TagStake();
                    tagStake.Stake = stake;
                    tagStake.Progressive = stake.Progressive;
                    // Unless the progressive is positive infinity, the name shown is formatted
                    // from the progressive using the road's staking notation and the stakeout
                    // interval; otherwise the stake's own name is used.
                    if (stake.Progressive != double.PositiveInfinity)
                    {
                        tagStake.Name = CPStakeFormatter.ToString(stake.Progressive.Value, this.Settings.RoadSettings.StakingNotation,
                            this.Stakeout.StakeoutInterval);
                    }
                    else
                    {
                        tagStake.Name = stake.Name;
                    }
                    tagStake.Description = stake.Description;
                    tagStake.X = stake.Position.X;
                    tagStake.Y = stake.Position.Y;
                    // An elevation of positive infinity is left out of the row. RedoStakes turns
                    // an empty row Z back into positive infinity, so the value survives a rebuild.
                    if (stake.Position.Z != double.PositiveInfinity)
                    {
                        tagStake.Z = stake.Position.Z;
                    }
                    tagStake.SingleAxisZ = stake.SingleAxisZ;
                    tagStake.LeftAxisZ = stake.LeftAxisZ;
                    tagStake.RightAxisZ = stake.RightAxisZ;
                    tagStake.Azimuth = stake.Azimuth;
                    datasource.Add(tagStake);
                }
            }

            this.gridStakes.ResumeBinding();
        }

        /// <summary>
        /// Verifica se uma estaca deve aparecer no Grid
        /// </summary>
        private bool ShowStake(CPStake stake)
        {
            int count = stake.StakeTypes.Count;
            CPStakeType stakeType;
            if (count == 1)
            {
                stakeType = stake.StakeTypes[0];
            }
            else
            {
                bool show = false;
                foreach (CPStakeType type in stake.StakeTypes)
                {
                    show = this.ShowStake(stake, type);
                    if (show)
                        break;
                }
                return show;
            }
            return this.ShowStake(stake, stakeType);
        }

        /// <summary>
        /// Axis and Cross stakes always pass. Notable-horizontal, widening and superelevation
        /// stakes pass only when the stakeout's matching show flag is set. Vertical and grade
        /// stakes need ShowVertical.
        /// </summary>
        private bool ShowStake(CPStake stake, CPStakeType type)
        {
            if (type.StakeType == StakeType.Axis || type.StakeType == StakeType.Cross ||
                (type.StakeType == StakeType.NotableHorizontal && this.Stakeout.ShowHorizontal) ||
                ((type.StakeType == StakeType.LeftCWWidening || type.StakeType == StakeType.RightCWWidening) && this.Stakeout.ShowWidening) ||
                ((type.StakeType == StakeType.LeftCWSuperelevation || type.StakeType == StakeType.RightCWSuperelevation) && this.Stakeout.ShowSuperelevation))
            {
                return true;
            }
            // A subdivision stake needs ShowSubdivision and also a visible subdivision whose Guid
            // equals the type's GuidType. A match with a hidden subdivision, or no match at all,
            // falls through to the checks below.
            if (type.StakeType == StakeType.Subdivision && this.Stakeout.ShowSubdivision)
            {
                foreach (CPSubdivision subdivision in this.Stakeout.SubDivisions)
                {
                    if (subdivision.Guid.CompareTo(type.GuidType) == 0 && subdivision.Visible)
                        return true;
                }
            }
            if (type.StakeType == StakeType.SingleOrLeftNotableVertical || type.StakeType == StakeType.Grade)
            {
                if (this.Stakeout.ShowVertical)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True only while the current row is the grid's new-record row and holds unsaved edits.
        /// The commands below use it to commit that row with UpdateData before they act, and they
        /// stop if the commit fails.
        /// </summary>
        private bool GridAddingNewRecord()
        {
            return this.gridStakes.CurrentRow != null && this.gridStakes.CurrentRow.RowType == RowType.NewRecord && this.gridStakes.DataChanged;
        }

        /// <summary>
        /// Builds the tooltip of the Progressive cell from a base text plus one line per stake type
        /// present, with one entry for each subdivision the stake belongs to. The row fore colour
        /// is replaced only when the stakeout gives a non-empty colour.
        /// </summary>
        private void cpGridStakes_FormattingRow(object sender, RowLoadEventArgs e)
        {
            if (e.Row.DataRow != null && ((TagStake)e.Row.DataRow).Stake != null)
            {
                CPStake stake = ((TagStake)e.Row.DataRow).Stake;
                GridEXCell cell = e.Row.Cells["Progressive"];
                cell.ToolTipText = EditStakesControlStrings.String6;
                if (stake.HasStakeType(StakeType.Axis))
                {
                    cell.ToolTipText += EditStakesControlStrings.String7;
                }
                if (stake.HasStakeType(StakeType.NotableHorizontal))
                {
                    cell.ToolTipText += EditStakesControlStrings.String8;
                }
                if (stake.HasStakeType(StakeType.Grade) || stake.HasStakeType(StakeType.SingleOrLeftNotableVertical))
                {
                    cell.ToolTipText += "\nVertical";
                }
                if (stake.HasStakeType(StakeType.Subdivision))
                {
                    foreach (CPSubdivision subdivision in this.Stakeout.SubDivisions)
                    {
                        if (stake.HasStakeType(StakeType.Subdivision, subdivision.Guid))
                        {
                            cell.ToolTipText += EditStakesControlStrings.String9 + " " + subdivision.Name;
                        }
                    }
                }
                if (stake.HasStakeType(StakeType.LeftCWSuperelevation) || stake.HasStakeType(StakeType.RightCWSuperelevation))
                {
                    cell.ToolTipText += EditStakesControlStrings.String10;
                }
                if (stake.HasStakeType(StakeType.LeftCWWidening) || stake.HasStakeType(StakeType.RightCWWidening))
                {
                    cell.ToolTipText += EditStakesControlStrings.String11;
                }

                Color color = this.Stakeout.GetStakeForeColor(stake);

                if (color != Color.Empty)
                {
                    GridEXFormatStyle rowStyle = new GridEXFormatStyle();
                    rowStyle.ForeColor = color;
                    e.Row.RowStyle = rowStyle;
                }
            }
        }

        /// <summary>
        /// Ignores selection changes before the control's handle exists, while Selecting is set
        /// during load, and when nothing is selected.
        /// </summary>
        private void gridStakes_SelectionChanged(object sender, EventArgs e)
        {
            if (!this.Created || Selecting || this.gridStakes.SelectedItems.Count == 0)
                return;

            TortaTix.Roads.HorizontalAlignment.CPStake stake = GetCurrentStake();

            if (this.StakeSelected != null)
                this.StakeSelected(stake);
        }

        /// <summary>
        /// Only a single selected row yields a stake. With no selection or several selected rows
        /// the index stays -1 and the result is null.
        /// </summary>
        private CPStake GetCurrentStake()
        {
            int index = -1;
            if (this.gridStakes.SelectedItems.Count == 1)
            {
                index = this.gridStakes.SelectedItems[0].Position;
            }

            TortaTix.Roads.HorizontalAlignment.CPStake stake = null;
            TagStake tagStake = (TagStake)this.gridStakes.GetRow(index).DataRow;

            if (tagStake != null)
            {
                stake = index != -1 ? tagStake.Stake : null;
            }

            return stake;
        }

        /// <summary>
        /// Selects and makes current the first row whose stake is the same object as the argument.
        /// If no row matches, the selection is left empty.
        /// </summary>
        public void SelectStake(TortaTix.Roads.HorizontalAlignment.CPStake stake)
        {
            this.gridStakes.SelectedItems.Clear();
            BindingList<TagStake> datasource = (BindingList<TagStake>)this.gridStakes.DataSource;
            for (int i = 0; i < datasource.Count; i++)
            {
                if (datasource[i].Stake == stake)
                {
                    this.gridStakes.SelectedItems.Add(i);
                    this.gridStakes.Row = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Fires on the grid's own undo notification; the wrapper is built with the grid and no
        /// further data.
        /// </summary>
        private void gridStakes_PushUndoEvent(GridEX source)
        {
            if (this.PushGridEvent != null)
                this.PushGridEvent(this, new CPUndoTypeGrid(this.gridStakes, null));
        }

        #region SaveStakesInExcel
        /// <summary>
        /// Exports the grid to Excel with "." as the starting path and a fixed caption string.
        /// </summary>
        private void SaveStakesToExcel()
        {
            string path = ".";
            this.gridStakes.ExportToExcel(ref path, EditStakesControlStrings.String13);
        }
        #endregion
        #region InterpolateElevation
        /// <summary>
        /// Interpolates elevations for all of the stakeout's stakes, not only the listed rows, from
        /// every linked points-cloud document that has a DTM. A failed interpolation leaves the old
        /// value in place. The grid, the views and the Changed flag are updated once per qualifying
        /// link, so a later link overwrites values an earlier one set wherever it succeeds.
        /// </summary>
        public void InterpolateElevation()
        {
            if (this.GridAddingNewRecord() && !this.gridStakes.UpdateData())
                return;

            CPGraphic.Document.CPGraphDocRoad graphDocRoad = this.Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad;
            // With no linked documents the user sees the no-linked-DTM error and nothing changes.
            if (graphDocRoad.GraphDocLinkCollection.Count == 0)
            {
                CPUserMessage.ShowError(Sections.EditSectionsControlStrings.NoLinkedDtm);
                return;
            }
            foreach (CPGraphic.Document.CPGraphDocLink link in graphDocRoad.GraphDocLinkCollection)
            {
                if (link.GraphDoc is CPGraphic.Document.CPGraphDocPointsCloud && ((link.GraphDoc as CPGraphic.Document.CPGraphDocPointsCloud).HasDtm()))
                {
                    double elevation = double.PositiveInfinity;
                    CPGraphic.Document.CPGraphDocPointsCloud graphDocPointsCloud = link.GraphDoc as CPGraphic.Document.CPGraphDocPointsCloud;
                    CPStakeCollection stakes = this.Stakeout.GetStakes();
                    foreach (CPStake stake in stakes)
                    {
                        if (this.InterpolateElevationInternal(graphDocPointsCloud.PointsCloud, stake.Position, out elevation))
                        {
                            stake.Position.Z = elevation;
                        }
                        // A single carriageway with zero displacement gets no axis elevation.
                        // Otherwise the axis point is the stake position moved along the stake
                        // azimuth by the displacement: negated for the single axis, as given for
                        // the left axis and negated for the right axis.
                        if (!this.Stakeout.HAlignment.DualCarriageway)
                        {
                            if (this.Stakeout.HAlignment.SingleAxisDisplacement != 0)
                            {
                                CPPoint3D pt = new CPPoint3D(stake.Position, (double)stake.Azimuth, -this.Stakeout.HAlignment.SingleAxisDisplacement);
                                if (this.InterpolateElevationInternal(graphDocPointsCloud.PointsCloud, pt, out elevation))
                                {
                                    stake.SingleAxisZ = elevation;
                                }
                            }
                        }
                        else
                        {
                            CPPoint3D pt = new CPPoint3D(stake.Position, (double)stake.Azimuth, this.Stakeout.HAlignment.LeftAxisDisplacement);
                            if (this.InterpolateElevationInternal(graphDocPointsCloud.PointsCloud, pt, out elevation))
                            {
                                stake.LeftAxisZ = elevation;
                            }
                            pt = new CPPoint3D(stake.Position, (double)stake.Azimuth, - this.Stakeout.HAlignment.RightAxisDisplacement);
                            if (this.InterpolateElevationInternal(graphDocPointsCloud.PointsCloud, pt, out elevation))
                            {
                                stake.RightAxisZ = elevation;
                            }
                        }
                    }
                    this.RefreshGrid();
                    this.docView.RefreshViews(true);
                    graphDocRoad.Changed = true;
                }
            }
        }

        /// <summary>
        /// Tries the point cloud's DTM references in order and stops at the first one that
        /// interpolates. Success is judged by the elevation no longer being positive infinity, not
        /// by the call's return value. With no references the result is false.
        /// </summary>
        private bool InterpolateElevationInternal(CPPointsCloud pc, CPPoint3D point, out double elevation)
        {
            elevation = double.PositiveInfinity;
            foreach (CPPointsCloud.DTMReference reference in pc.DTMReferences)
            {
                if (TgDtm.InterpolateZ(reference.Model, reference.DTM, point.X, point.Y, out elevation))
                    break;
            }
            return elevation != double.PositiveInfinity;
        }
        #endregion
        #region StakeFilter
        /// <summary>
        /// Commits a pending new row, opens the filter dialog on the stakeout and relists the rows
        /// only when the dialog returns OK.
        /// </summary>
        public void StakeFilter()
        {
            if (this.GridAddingNewRecord() && !this.gridStakes.UpdateData())
                return;

            DlgStakeFilter dlg = new DlgStakeFilter(this.Stakeout);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.RefreshGrid();
            }
        }
        #endregion
        #region New / Edit Subdivision
        /// <summary>
        /// The dialog gets the stakeout and null, and on OK the rows and the drawing views are both
        /// refreshed.
        /// </summary>
        public void NewSubdivision()
        {
            if (this.GridAddingNewRecord() && !this.gridStakes.UpdateData())
                return;

            DlgSubdivision dlg = new DlgSubdivision(this.Stakeout, null);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.RefreshGrid();
                this.docView.RefreshViews(true);
            }
        }
        /// <summary>
        /// On OK only the grid rows are refreshed, not the drawing views.
        /// </summary>
        public void ViewSubdivisions()
        {
            if (this.GridAddingNewRecord() && !this.gridStakes.UpdateData())
                return;

            DlgSelectSubdivision dlg = new DlgSelectSubdivision(this.Stakeout);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.RefreshGrid();
            }
        }
        #endregion

        #region SetCarriagewaySide
        /// <summary>
        /// Does nothing when the side is unchanged; otherwise it stores the side, marks the road
        /// document changed and redraws the views.
        /// </summary>
        public void SetCarriagewaySide(CarriagewaySide side)
        {
            if (side != this.Stakeout.ViewCarriagewaySide)
            {
                this.Stakeout.ViewCarriagewaySide = side;
                (this.Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad).Changed = true;
                this.docView.RefreshViews(true);
            }
        }
        #endregion

        /// <summary>
        /// Routes key presses from the grid through this control's OnKeyDown, so key handling on
        /// the control also sees them.
        /// </summary>
        private void userControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        private void commandUndo_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Undo();
        }

        private void commandRedo_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.Redo();
        }

        /// <summary>
        /// Skipped in Constructions documents and while loading; otherwise the whole stake
        /// collection is rebuilt from the rows, the views are redrawn and the road is marked
        /// changed.
        /// </summary>
        private void gridStakes_RecordAdded(object sender, EventArgs e)
        {
            if (this.GraphDocRoad.GraphDocType == CPGraphic.Document.GraphDocType.Constructions || this.loading)
                return;
            RedoStakes();
            this.docView.RefreshViews(true);
            (this.Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad).Changed = true;
        }

        /// <summary>
        /// Same guard and the same rebuild as after an added record, so removing a row removes its
        /// stake from the stakeout.
        /// </summary>
        private void gridStakes_RecordsDeleted(object sender, EventArgs e)
        {
            if (this.GraphDocRoad.GraphDocType == CPGraphic.Document.GraphDocType.Constructions || this.loading)
                return;
            this.RedoStakes();
            this.docView.RefreshViews(true);
            (this.Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad).Changed = true;
        }

        /// <summary>
        /// Unlike adding and deleting, an update rebuilds the stakes in Constructions documents as
        /// well; only loading suppresses it.
        /// </summary>
        private void gridStakes_RecordUpdated(object sender, EventArgs e)
        {
            if (loading)
                return;

            this.RedoStakes();
            this.docView.RefreshViews(true);
            (this.Stakeout.HAlignment.Parent as CPGraphic.Document.CPGraphDocRoad).Changed = true;
        }

        /// <summary>
        /// Gives new rows a fresh CPAzimuth, so RedoStakes can read Radian from it. In
        /// Constructions documents no row object is supplied here.
        /// </summary>
        private void gridStakes_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            if (this.GraphDocRoad.GraphDocType == CPGraphic.Document.GraphDocType.Constructions)
                return;

            TagStake stake = new TagStake();
            stake.Azimuth = new CPAzimuth();
            e.NewRow = stake;
        }

        /// <summary>
        /// A true result from checkRecord cancels the commit and keeps the row in edit.
        /// </summary>
        private void gridStakes_UpdatingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = this.checkRecord();
        }

        private void gridStakes_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = this.checkRecord();
        }

        /// <summary>
        /// Returns true, meaning "reject", when the current row lacks a name, an X or a Y, after
        /// showing an error for the first missing value. Example: a row with the name "" and no X
        /// reports only the missing name. During loading every row is accepted.
        /// </summary>
        private bool checkRecord()
        {
            if (loading)
                return false;
            TagStake tagStake = this.gridStakes.CurrentRow.DataRow as TagStake;
            if (tagStake.Name == null || tagStake.Name == "")
            {
                CPUserMessage.Show(EditStakesControlStrings.The_name_must_be_informed, MessageType.Error);
                return true;
            }
            if (tagStake.X == null)
            {
                CPUserMessage.Show(EditStakesControlStrings.The_X_coordinate_must_be_informed, MessageType.Error);
                return true;
            }
            if (tagStake.Y == null)
            {
                CPUserMessage.Show(EditStakesControlStrings.The_Y_coordinate_must_be_informed, MessageType.Error);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a brand-new CPStake for every row and replaces the stakeout's collection with
        /// them. Each row's Stake reference is swapped for the new object, keeping the old stake
        /// only to copy its types and axis elevations. The grid is refetched at the end so the rows
        /// show the rebuilt values.
        /// </summary>
        private void RedoStakes()
        {
            BindingList<TagStake> datasource = (BindingList<TagStake>)this.gridStakes.DataSource;
            TortaTix.Roads.HorizontalAlignment.CPStakeCollection stakes = new CPStakeCollection(this.Stakeout);
            for (int i = 0; i < datasource.Count; i++)
            {
                TagStake stake = datasource[i];
                
                // Stake types are copied from the old stake. A row with no stake, or one whose
                // stake had no types, becomes a plain Axis stake.
                CPStakeTypeCollection stakeTypes = new CPStakeTypeCollection();
                
                if (stake.Stake != null)
                {
                    stakeTypes = new CPStakeTypeCollection(stake.Stake.StakeTypes);
                }

                CPStake oldStake = stake.Stake;
                stake.Stake = new CPStake(this.Stakeout);

                if (stakeTypes.Count > 0)
                {
                    foreach (CPStakeType type in stakeTypes)
                    {
                        stake.Stake.AddStakeType(type);
                    }
                }
                else
                {
                    stake.Stake.AddStakeType(new CPStakeType(StakeType.Axis));
                }

                // An azimuth of positive infinity is filled in from the neighbouring rows. The
                // first row takes the direction toward the next row turned by +π/2, and any later
                // row takes the direction toward the previous row turned by -π/2. A lone row gets
                // π/2. Example: rows A, B and C, all without azimuth, give A the A-to-B direction
                // +π/2 and C the C-to-B direction -π/2.
                if (stake.Azimuth.Radian == double.PositiveInfinity)
                {
                    if (datasource.Count > 1)
                    {
                        CPAzimuth az = new CPAzimuth();
                        if (i == 0)
                        {
                            TagStake next = datasource[i + 1];
                            az = new CPAzimuth(next.X.Value - stake.X.Value, next.Y.Value - stake.Y.Value);
                            az = az + Math.PI / 2;
                        }
                        else
                        {
                            TagStake prev = datasource[i - 1];
                            az = new CPAzimuth(prev.X.Value - stake.X.Value, prev.Y.Value - stake.Y.Value);
                            az = az - Math.PI / 2;
                        }
                        stake.Azimuth = (double)az.Radian;
                    }
                    else
                    {
                        stake.Azimuth.Radian = Math.PI / 2;
                    }
                }

                stake.Stake.Azimuth = stake.Azimuth;
                stake.Stake.Name = stake.Name;
                // The progressive is parsed back from the row name with the same notation and
                // interval RefreshGrid used to format it, so editing a name moves the stake's
                // progressive.
                stake.Stake.Progressive = CPStakeFormatter.Parse(stake.Name, this.Settings.RoadSettings.StakingNotation,
                    this.Stakeout.StakeoutInterval);
                stake.Stake.Description = stake.Description;

                // An empty Z becomes positive infinity, the same marker RefreshGrid leaves out
                // when listing.
                double Z = stake.Z == null ? double.PositiveInfinity : stake.Z.Value;

                stake.Stake.Position = new CPPoint3D(stake.X.Value, stake.Y.Value, Z);

                // Axis elevations are not editable in the grid, so they are carried over from the
                // replaced stake; new rows keep whatever the new CPStake starts with.
                if (oldStake != null)
                {
                    stake.Stake.SingleAxisZ = oldStake.SingleAxisZ;
                    stake.Stake.LeftAxisZ = oldStake.LeftAxisZ;
                    stake.Stake.RightAxisZ = oldStake.RightAxisZ;
                }

                stake.SingleAxisZ = stake.Stake.SingleAxisZ;
                
                stakes.Add(stake.Stake);
            }

            this.Stakeout.SetStakes(ref stakes);

            this.gridStakes.Refetch();
        }

        #region NewSection
        /// <summary>
        /// Cria uma nova seção para o alinhamento vertical da superfície.
        /// </summary>
        public Guid NewSection()
        {
            TortaTix.Roads.Sections.CPSections sections = new CPSections(this.FirstVAlignment, "", "", DateTime.Now, "");
            List<string> names = new List<string>();
            names.Add(EditVAlignmentControlStrings.Sections + " 0");
            DlgNewSections dlg = new DlgNewSections(EditStakesControlStrings.String17, names, this.FirstVAlignment, sections, this.ProjectDoc.Folder);

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.FirstVAlignment.Sections = sections;

                this.ProjectDoc.AddItem(this.GraphDocRoad.Guid, sections);

                this.GraphDocRoad.Changed = true;

                return sections.Guid;
            }
            return Guid.Empty;
        }
        #endregion

        /// <summary>
        /// Exports the grid to CSV, starting with a null path.
        /// </summary>
        private void menuItemStakeExportCSV_Click(object sender, EventArgs e)
        {
            string path = null;
            this.gridStakes.ExportToCSV(ref path);
        }

        private void commandInterpolate_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.InterpolateElevation();
        }

        /// <summary>
        /// Asks the owner, through OnGetExistingDocs, for the names already in use for vertical
        /// alignments of this stakeout, and passes them to the new-document dialog. On OK the
        /// alignment joins the stakeout's collection, the road is marked changed, the alignment is
        /// registered under the stakeout's Guid and the open-window event is raised.
        /// </summary>
        private void commandNewVAlignment_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment = new TortaTix.Roads.VerticalAlignment.CPVAlignment(this.Stakeout, "", "");

            Bentley.topoGRAPH.EngineViewer.GetExistingDocsEventArgs docargs = new Bentley.topoGRAPH.EngineViewer.GetExistingDocsEventArgs(
                Bentley.topoGRAPH.Controls.TreeViewTagType.VerticalAlignmentTitle, this.Stakeout);
            this.OnGetExistingDocs(this, docargs);

            Bentley.topoGRAPH.Dialogs.DlgBasic.DlgNewDocument dlg = new Bentley.topoGRAPH.Dialogs.DlgBasic.DlgNewDocument(CPTG3DStrings.String86, vAlignment,
                this.ProjectDoc.Folder, docargs.GetExistingNames(), CPTG3DStrings.String63, true);

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Stakeout.VerticalAlignCollection.Add(vAlignment);
                this.GraphDocRoad.Changed = true;
                this.ProjectDoc.AddItem(this.Stakeout.Guid, vAlignment);
                if (this.OpenVerticalAlignmentWindow != null)
                    this.OpenVerticalAlignmentWindow(vAlignment);
            }
        }

        private void commandFilter_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.StakeFilter();
        }

        private void commandNewSubdivision_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.NewSubdivision();
        }

        private void commandEditSubDivisions_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.ViewSubdivisions();
        }

        /// <summary>
        /// Commits a pending new row, opens the insertion dialog on the stakeout and on OK
        /// refreshes both the rows and the views.
        /// </summary>
        private void commandInsertion_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (this.GridAddingNewRecord() && !this.gridStakes.UpdateData())
                return;

            DlgInsertion dlg = new DlgInsertion(this.Stakeout);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.RefreshGrid();
                this.docView.RefreshViews(true);
            }
        }

        /// <summary>
        /// Shows a staking report preview for the road document, passing this control as well.
        /// </summary>
        private void commandReportStaking_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(this.GraphDocRoad, this.GraphDocRoad, CPReportType.Staking, this);
            dlg.ShowDialog();
        }

        /// <summary>
        /// The road options dialog edits the road and project settings against the plan view and is
        /// disposed once closed.
        /// </summary>
        private void commandSettings_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgRoadOptions dlg = new DlgRoadOptions(
                this.GraphDocRoad.Settings, this.GraphDocRoad.CurrentProjectDoc.Settings, this.docView.GraphViewPlan, 
                    false, true, false, false);
            dlg.ShowDialog();
            dlg.Dispose();            
        }

        /// <summary>
        /// Works on the first vertical alignment of the road's first stakeout, which may not be
        /// this control's stakeout. It refuses with a warning when that stakeout has no stakes or
        /// the alignment already has sections. On OK the sections are attached, registered under
        /// the road document's Guid, the road is marked changed and the sections window is opened.
        /// </summary>
        private void commandSections_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment = this.GraphDocRoad.HAlignment.Stakeouts[0].VerticalAlignCollection[0];
            if (vAlignment.Stakeout.GetStakes().Count == 0)
            {
                CPUserMessage.ShowWarning(EditStakesControlStrings.NoStakesInStakeout);
                return;
            }

            if (vAlignment.Sections != null)
            {
                CPUserMessage.ShowWarning(EditStakesControlStrings.SectionsAlreadyExists);
                return;
            }

            TortaTix.Roads.Sections.CPSections Sections = new CPSections(vAlignment, "", "", DateTime.Now, "");

            List<string> names = new List<string>();
            names.Add(EditVAlignmentControlStrings.Sections + " 0");
            DlgNewSections dlg = new DlgNewSections(EditStakesControlStrings.String17, names, vAlignment, Sections, this.ProjectDoc.Folder);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                vAlignment.Sections = Sections;

                this.ProjectDoc.AddItem(this.GraphDocRoad.Guid, Sections);

                this.GraphDocRoad.Changed = true;

                if (this.OpenSectionsWindow != null)
                    this.OpenSectionsWindow(Sections);
            }
        }

        #region SaveRoadsGridExColumnsProperties
        /// <summary>
        /// Salvar propriedades das colunas do grid de Estacas, caso alterada a exibição das colunas
        /// </summary>
        private void SaveRoadsGridExColumnsProperties()
        {
            if (this.gridStakesChanged)
            {
                GraphDocRoad.CurrentProjectDoc.SaveGridExColumnsProperties(
                    this.Stakeout.Guid.ToString() + "_gridStakes", this.gridStakes.GetGridColumnsProperties());
                this.gridStakesChanged = false;
            }
        }
        #endregion

        private void gridStakes_ColumnMoved(object sender, ColumnActionEventArgs e)
        {
            this.gridStakesChanged = true;
        }

        private void gridStakes_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            this.gridStakesChanged = true;
        }

        /// <summary>
        /// Leaving the grid is the point at which a changed column layout is saved.
        /// </summary>
        private void gridStakes_Leave(object sender, EventArgs e)
        {
            this.SaveRoadsGridExColumnsProperties();
        }

        /// <summary>
        /// Only raises UndoEvent; the owner performs the undo.
        /// </summary>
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

        /// <summary>
        /// Called by the owner to enable or disable the toolbar undo and redo buttons to match its
        /// history.
        /// </summary>
        public override void CheckUndoRedoButtons(bool hasUndo, bool hasRedo)
        {
            this.commandUndo.Enabled = hasUndo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            this.commandRedo.Enabled = hasRedo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
        }

        #region Component Designer generated code

        /// <summary>
        /// Holds the components built with it, such as the context menu and the command manager,
        /// and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CPControls.CPGridEX gridStakes;
        private Janus.Windows.UI.CommandBars.UICommand commandNew;
        private Janus.Windows.UI.CommandBars.UICommand commandView;
        private Janus.Windows.UI.CommandBars.UICommand commandElevation;
        private System.Windows.Forms.ContextMenuStrip contextStakesMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuItemStakeExportCSV;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
        private Janus.Windows.UI.CommandBars.UICommand commandInterpolate1;
        private Janus.Windows.UI.CommandBars.UICommand commandFilter1;
        /// <summary>
        /// Drop-down grouping the new-subdivision and edit-subdivisions commands.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand commandSubdividion1;
        private Janus.Windows.UI.CommandBars.UICommand commandReport1;
        private Janus.Windows.UI.CommandBars.UICommand commandInterpolate;
        private Janus.Windows.UI.CommandBars.UICommand commandFilter;
        private Janus.Windows.UI.CommandBars.UICommand commandSubdividion;
        private Janus.Windows.UI.CommandBars.UICommand commandNewSubdivision1;
        private Janus.Windows.UI.CommandBars.UICommand commandEditSubDivisions1;
        private Janus.Windows.UI.CommandBars.UICommand commandNewSubdivision;
        private Janus.Windows.UI.CommandBars.UICommand commandEditSubDivisions;
        /// <summary>
        /// Drop-down holding the staking report command.
        /// </summary>
        private Janus.Windows.UI.CommandBars.UICommand commandReport;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStaking1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportStaking;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand commandSettings1;
        private Janus.Windows.UI.CommandBars.UICommand commandSettings;
        private Janus.Windows.UI.CommandBars.UICommand commandNewVAlignment1;
        private Janus.Windows.UI.CommandBars.UICommand Separator5;
        private Janus.Windows.UI.CommandBars.UICommand commandNewVAlignment;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo;
        private Janus.Windows.UI.CommandBars.UICommand commandSections1;
        private Janus.Windows.UI.CommandBars.UICommand commandSections;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo1;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo1;
        private Janus.Windows.UI.CommandBars.UICommand Separator6;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertion1;
        private Janus.Windows.UI.CommandBars.UICommand Separator7;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertion;

        /// <summary>
        /// Disposes the component container only when disposing is true, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid, its context menu, the command manager and the single toolbar, and wires
        /// the grid events used above. The toolbar entries share keys with the commands registered
        /// on the manager, and Click handlers are attached only to the manager's commands. Undo and
        /// redo start disabled until CheckUndoRedoButtons is called.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditStakesControl));
            this.commandNew = new Janus.Windows.UI.CommandBars.UICommand("commandNew");
            this.commandView = new Janus.Windows.UI.CommandBars.UICommand("commandView");
            this.commandElevation = new Janus.Windows.UI.CommandBars.UICommand("commandElevation");
            this.gridStakes = new CPControls.CPGridEX();
            this.contextStakesMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemStakeExportCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.commandUndo1 = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo1 = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandInterpolate1 = new Janus.Windows.UI.CommandBars.UICommand("commandInterpolate");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandNewVAlignment1 = new Janus.Windows.UI.CommandBars.UICommand("commandNewVAlignment");
            this.commandSections1 = new Janus.Windows.UI.CommandBars.UICommand("commandSections");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandFilter1 = new Janus.Windows.UI.CommandBars.UICommand("commandFilter");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSubdividion1 = new Janus.Windows.UI.CommandBars.UICommand("commandSubdividion");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandInsertion1 = new Janus.Windows.UI.CommandBars.UICommand("commandInsertion");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.commandSettings1 = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandInterpolate = new Janus.Windows.UI.CommandBars.UICommand("commandInterpolate");
            this.commandFilter = new Janus.Windows.UI.CommandBars.UICommand("commandFilter");
            this.commandSubdividion = new Janus.Windows.UI.CommandBars.UICommand("commandSubdividion");
            this.commandNewSubdivision1 = new Janus.Windows.UI.CommandBars.UICommand("commandNewSubdivision");
            this.commandEditSubDivisions1 = new Janus.Windows.UI.CommandBars.UICommand("commandEditSubDivisions");
            this.commandNewSubdivision = new Janus.Windows.UI.CommandBars.UICommand("commandNewSubdivision");
            this.commandEditSubDivisions = new Janus.Windows.UI.CommandBars.UICommand("commandEditSubDivisions");
            this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
            this.commandReportStaking1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportStaking");
            this.commandReportStaking = new Janus.Windows.UI.CommandBars.UICommand("commandReportStaking");
            this.commandSettings = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
            this.commandNewVAlignment = new Janus.Windows.UI.CommandBars.UICommand("commandNewVAlignment");
            this.commandUndo = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
            this.commandRedo = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
            this.commandSections = new Janus.Windows.UI.CommandBars.UICommand("commandSections");
            this.commandInsertion = new Janus.Windows.UI.CommandBars.UICommand("commandInsertion");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            ((System.ComponentModel.ISupportInitialize)(this.gridStakes)).BeginInit();
            this.contextStakesMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // commandNew
            // 
            resources.ApplyResources(this.commandNew, "commandNew");
            this.commandNew.Name = "commandNew";
            // 
            // commandView
            // 
            this.commandView.CommandType = Janus.Windows.UI.CommandBars.CommandType.ComboBoxCommand;
            resources.ApplyResources(this.commandView, "commandView");
            this.commandView.IsEditableControl = Janus.Windows.UI.InheritableBoolean.True;
            this.commandView.Name = "commandView";
            // 
            // commandElevation
            // 
            resources.ApplyResources(this.commandElevation, "commandElevation");
            this.commandElevation.Name = "commandElevation";
            // 
            // gridStakes
            // 
            resources.ApplyResources(this.gridStakes, "gridStakes");
            this.gridStakes.AlternatingColors = true;
            this.gridStakes.AutomaticSort = false;
            this.gridStakes.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridStakes.ConfigName = null;
            this.gridStakes.ContextMenuStrip = this.contextStakesMenuStrip;
            this.gridStakes.GroupByBoxVisible = false;
            this.gridStakes.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gridStakes.Name = "gridStakes";
            this.gridStakes.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.AddRowAndMoveToAddedRow;
            this.gridStakes.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridStakes.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridStakes.RecordNavigator = true;
            this.gridStakes.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridStakes.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridStakes.UpdateMode = Janus.Windows.GridEX.UpdateMode.RowUpdate;
            this.gridStakes.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridStakes.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridStakes_GetNewRow);
            this.gridStakes.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.cpGridStakes_FormattingRow);
            this.gridStakes.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridStakes_ColumnMoved);
            this.gridStakes.RecordsDeleted += new System.EventHandler(this.gridStakes_RecordsDeleted);
            this.gridStakes.RecordUpdated += new System.EventHandler(this.gridStakes_RecordUpdated);
            this.gridStakes.RecordAdded += new System.EventHandler(this.gridStakes_RecordAdded);
            this.gridStakes.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.gridStakes_UpdatingRecord);
            this.gridStakes.AddingRecord += new System.ComponentModel.CancelEventHandler(this.gridStakes_AddingRecord);
            this.gridStakes.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridStakes_SizingColumn);
            this.gridStakes.SelectionChanged += new System.EventHandler(this.gridStakes_SelectionChanged);
            this.gridStakes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_OnKeyDown);
            this.gridStakes.Leave += new System.EventHandler(this.gridStakes_Leave);
            // 
            // contextStakesMenuStrip
            // 
            resources.ApplyResources(this.contextStakesMenuStrip, "contextStakesMenuStrip");
            this.contextStakesMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemStakeExportCSV});
            this.contextStakesMenuStrip.Name = "contextStakesMenuStrip";
            // 
            // menuItemStakeExportCSV
            // 
            resources.ApplyResources(this.menuItemStakeExportCSV, "menuItemStakeExportCSV");
            this.menuItemStakeExportCSV.Name = "menuItemStakeExportCSV";
            this.menuItemStakeExportCSV.Click += new System.EventHandler(this.menuItemStakeExportCSV_Click);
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
            this.commandInterpolate,
            this.commandFilter,
            this.commandSubdividion,
            this.commandNewSubdivision,
            this.commandEditSubDivisions,
            this.commandReport,
            this.commandReportStaking,
            this.commandSettings,
            this.commandNewVAlignment,
            this.commandUndo,
            this.commandRedo,
            this.commandSections,
            this.commandInsertion});
            this.commandManager.ContainerControl = this;
            this.commandManager.EditContextMenu.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.ImageList")));
            this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
            this.commandManager.EditContextMenu.LargeImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.LargeImageList")));
            this.commandManager.Id = new System.Guid("ef0a3a4e-8e77-409f-9102-f550eb3669f8");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // BottomRebar1
            // 
            resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
            this.BottomRebar1.CommandManager = this.commandManager;
            this.BottomRebar1.Name = "BottomRebar1";
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.CommandManager = this.commandManager;
            this.toolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandUndo1,
            this.commandRedo1,
            this.Separator6,
            this.commandInterpolate1,
            this.Separator4,
            this.commandNewVAlignment1,
            this.commandSections1,
            this.Separator5,
            this.commandFilter1,
            this.Separator1,
            this.commandSubdividion1,
            this.Separator2,
            this.commandInsertion1,
            this.Separator7,
            this.commandReport1,
            this.Separator3,
            this.commandSettings1});
            this.toolBar.FullRow = true;
            this.toolBar.Name = "toolBar";
            this.toolBar.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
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
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator6, "Separator6");
            this.Separator6.Name = "Separator6";
            // 
            // commandInterpolate1
            // 
            resources.ApplyResources(this.commandInterpolate1, "commandInterpolate1");
            this.commandInterpolate1.Name = "commandInterpolate1";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator4, "Separator4");
            this.Separator4.Name = "Separator4";
            // 
            // commandNewVAlignment1
            // 
            resources.ApplyResources(this.commandNewVAlignment1, "commandNewVAlignment1");
            this.commandNewVAlignment1.Name = "commandNewVAlignment1";
            // 
            // commandSections1
            // 
            resources.ApplyResources(this.commandSections1, "commandSections1");
            this.commandSections1.Name = "commandSections1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator5, "Separator5");
            this.Separator5.Name = "Separator5";
            // 
            // commandFilter1
            // 
            resources.ApplyResources(this.commandFilter1, "commandFilter1");
            this.commandFilter1.Name = "commandFilter1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator1, "Separator1");
            this.Separator1.Name = "Separator1";
            // 
            // commandSubdividion1
            // 
            resources.ApplyResources(this.commandSubdividion1, "commandSubdividion1");
            this.commandSubdividion1.Name = "commandSubdividion1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator2, "Separator2");
            this.Separator2.Name = "Separator2";
            // 
            // commandInsertion1
            // 
            resources.ApplyResources(this.commandInsertion1, "commandInsertion1");
            this.commandInsertion1.Name = "commandInsertion1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator7, "Separator7");
            this.Separator7.Name = "Separator7";
            // 
            // commandReport1
            // 
            resources.ApplyResources(this.commandReport1, "commandReport1");
            this.commandReport1.Name = "commandReport1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            resources.ApplyResources(this.Separator3, "Separator3");
            this.Separator3.Name = "Separator3";
            // 
            // commandSettings1
            // 
            resources.ApplyResources(this.commandSettings1, "commandSettings1");
            this.commandSettings1.Name = "commandSettings1";
            // 
            // commandInterpolate
            // 
            resources.ApplyResources(this.commandInterpolate, "commandInterpolate");
            this.commandInterpolate.Name = "commandInterpolate";
            this.commandInterpolate.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandInterpolate_Click);
            // 
            // commandFilter
            // 
            resources.ApplyResources(this.commandFilter, "commandFilter");
            this.commandFilter.Name = "commandFilter";
            this.commandFilter.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandFilter_Click);
            // 
            // commandSubdividion
            // 
            this.commandSubdividion.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandNewSubdivision1,
            this.commandEditSubDivisions1});
            resources.ApplyResources(this.commandSubdividion, "commandSubdividion");
            this.commandSubdividion.Name = "commandSubdividion";
            // 
            // commandNewSubdivision1
            // 
            resources.ApplyResources(this.commandNewSubdivision1, "commandNewSubdivision1");
            this.commandNewSubdivision1.Name = "commandNewSubdivision1";
            // 
            // commandEditSubDivisions1
            // 
            resources.ApplyResources(this.commandEditSubDivisions1, "commandEditSubDivisions1");
            this.commandEditSubDivisions1.Name = "commandEditSubDivisions1";
            // 
            // commandNewSubdivision
            // 
            resources.ApplyResources(this.commandNewSubdivision, "commandNewSubdivision");
            this.commandNewSubdivision.Name = "commandNewSubdivision";
            this.commandNewSubdivision.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNewSubdivision_Click);
            // 
            // commandEditSubDivisions
            // 
            resources.ApplyResources(this.commandEditSubDivisions, "commandEditSubDivisions");
            this.commandEditSubDivisions.Name = "commandEditSubDivisions";
            this.commandEditSubDivisions.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandEditSubDivisions_Click);
            // 
            // commandReport
            // 
            this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportStaking1});
            resources.ApplyResources(this.commandReport, "commandReport");
            this.commandReport.Name = "commandReport";
            // 
            // commandReportStaking1
            // 
            resources.ApplyResources(this.commandReportStaking1, "commandReportStaking1");
            this.commandReportStaking1.Name = "commandReportStaking1";
            // 
            // commandReportStaking
            // 
            resources.ApplyResources(this.commandReportStaking, "commandReportStaking");
            this.commandReportStaking.Name = "commandReportStaking";
            this.commandReportStaking.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportStaking_Click);
            // 
            // commandSettings
            // 
            resources.ApplyResources(this.commandSettings, "commandSettings");
            this.commandSettings.Name = "commandSettings";
            this.commandSettings.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSettings_Click);
            // 
            // commandNewVAlignment
            // 
            resources.ApplyResources(this.commandNewVAlignment, "commandNewVAlignment");
            this.commandNewVAlignment.Name = "commandNewVAlignment";
            this.commandNewVAlignment.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandNewVAlignment_Click);
            // 
            // commandUndo
            // 
            resources.ApplyResources(this.commandUndo, "commandUndo");
            this.commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandUndo.Name = "commandUndo";
            this.commandUndo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUndo_Click);
            // 
            // commandRedo
            // 
            resources.ApplyResources(this.commandRedo, "commandRedo");
            this.commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            this.commandRedo.Name = "commandRedo";
            this.commandRedo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRedo_Click);
            // 
            // commandSections
            // 
            resources.ApplyResources(this.commandSections, "commandSections");
            this.commandSections.Name = "commandSections";
            this.commandSections.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSections_Click);
            // 
            // commandInsertion
            // 
            resources.ApplyResources(this.commandInsertion, "commandInsertion");
            this.commandInsertion.Name = "commandInsertion";
            this.commandInsertion.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandInsertion_Click);
            // 
            // LeftRebar1
            // 
            resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
            this.LeftRebar1.CommandManager = this.commandManager;
            this.LeftRebar1.Name = "LeftRebar1";
            // 
            // RightRebar1
            // 
            resources.ApplyResources(this.RightRebar1, "RightRebar1");
            this.RightRebar1.CommandManager = this.commandManager;
            this.RightRebar1.Name = "RightRebar1";
            // 
            // TopRebar1
            // 
            resources.ApplyResources(this.TopRebar1, "TopRebar1");
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Controls.Add(this.toolBar);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // EditStakesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridStakes);
            this.Controls.Add(this.TopRebar1);
            this.Name = "EditStakesControl";
            ((System.ComponentModel.ISupportInitialize)(this.gridStakes)).EndInit();
            this.contextStakesMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
