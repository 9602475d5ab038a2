using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortaTix;
using TortaTix.Roads.Sections;
using SysaNix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using Bentley.topoGRAPH.Dialogs.Roads;
using Bentley.topoGRAPH.Reporting;
using Bentley.Windowing;
using Janus.Windows.GridEX;
using Bentley.topoGRAPH.EngineViewer;
using CPGraphic.GraphObject;
using CPGraphic.Document;
using Janus.Windows.UI.Dock;
using CPControls.UndoRedo;
using CPGraphic.Layer;
using Bentley.topoGRAPH.Dialogs.UndoRedo;
using Bentley.topoGRAPH.ObjectCreation;
using CPGraphic.Document.Settings;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Janus.Windows.UI.CommandBars;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.Sections.Volumes;
using Bentley.topoGRAPH.Dialogs.Interpolation;
using TortaTix.Roads.VerticalAlignment;
using TortaTix.Roads;


namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public partial class EditSectionsControl : Bentley.topoGRAPH.Dialogs.DlgBasic.EditControlParent
    {
        /// <summary>
        /// Project document set by the public constructor; DoCalculation reads the template library
        /// name from its settings, and CalculateVolumes hands it to the volumes dialog.
        /// </summary>
        private CPProjectDoc ProjectDoc { get; set; }

        /// <summary>
        /// The sections being edited. Every stake, profile group, layer lookup and grid layout key
        /// in this control comes from it, so it must be set before Load runs.
        /// </summary>
        public CPSections Sections { get; set; }

        /// <summary>
        /// Resolved on each access from Sections through the stakeout's horizontal alignment, so it
        /// follows any change to Sections; the as-cast gives null when that parent is not a road
        /// document.
        /// </summary>
        private CPGraphDocRoad RoadDoc
        {
            get
            {
                return this.Sections.Stakeout.HAlignment.Parent as CPGraphDocRoad;
            }
        }

        private CPSectionProfileInfo CurrentProfileInfo { get; set; }

        /// <summary>
        /// Read-only view of the selected profile group for code outside the control; only the
        /// combo handlers and resets inside the control change it.
        /// </summary>
        public CPSectionProfileInfo CurrentProfileInfoGet
        {
            get { return this.CurrentProfileInfo; }
        }

        /// <summary>
        /// Current selected profile.
        /// </summary>
        private CPSectionProfile CurrentProfile
        {
            get
            {
                // A profile is one group's points at one stake, so both must be chosen; it is
                // looked up on the stake by the group's Guid. The command and drag-drop handlers
                // test this for null to detect that nothing is selected.
                if (this.CurrentProfileInfo == null ||
                    this.CurrentStakeoutPoint == null)
                {
                    return null;
                }

                return this.CurrentStakeoutPoint.GetProfile(this.CurrentProfileInfo.Guid);
            }
        }

        public CPStakeout Stakeout
        {
            get { return this.Sections.Stakeout; }
        }

        /// <summary>
        /// Points of sections.
        /// </summary>
        private CPStakeCollection Stakes { get; set; }

        /// <summary>
        /// Stake types filled by the public constructor. RefreshGridStakes passes them to
        /// Stakeout.GetStakes to build the stake list, and both template sequence dialogs receive
        /// them.
        /// </summary>
        private CPStakeTypeCollection StakeoutPointTypeCollection { get; set; }

        /// <summary>
        /// The current stakeout point.
        /// </summary>
        private CPStake CurrentStakeoutPoint { get; set; }

        /// <summary>
        /// Road document settings, read for angular, linear and elevation precision, angular units,
        /// staking notation and section template options.
        /// </summary>
        private CPSettings Settings
        {
            get
            {
                return this.RoadDoc.Settings;
            }
        }

        /// <summary>
        /// Grid for stakes selection.
        /// </summary>
        public CPControls.CPGridEX GridStakes
        {
            get { return this.cpGridStakes; }
        }

        /// <summary>
        /// Grid for points information.
        /// </summary>
        public CPControls.CPGridEX GridPoints
        {
            get { return this.cpGridPoints; }
        }

        /// <summary>
        /// Starts true, so cpGridPoints_SelectionChanged stays silent until the first refresh or
        /// Load clears it. The graph-driven selection methods set it while they change the point
        /// grid's selection, so those changes are not sent back to the graph.
        /// </summary>
        private bool Selecting = true;

        /// <summary>
        /// View holding the profile graph. The constructor hooks its drag-drop, Load hooks its
        /// arrow-key events, and RefreshGridPoints and ShowGraphProfile redraw and fit it.
        /// </summary>
        private CPDocView DocView { get; set; }

        /// <summary>
        /// True until DlgSections_Load finishes. While it is true DoCalculation neither reloads the
        /// combos nor shows the crossing-sections message; handlers that pass it to
        /// RefreshGridPoints reload graph objects only during loading.
        /// </summary>
        private bool Loading = true;

        /// <summary>
        /// Private constructor that only builds the controls and an empty stake-type list; without
        /// Sections and DocView the control cannot refresh, so the public constructor is the one
        /// that yields a working editor.
        /// </summary>
        private EditSectionsControl()
        {
            InitializeComponent();
            this.Sections = null;
            this.ProjectDoc = null;
            this.StakeoutPointTypeCollection = new CPStakeTypeCollection();
            this.CurrentProfileInfo = null;
        }

        public EditSectionsControl(CPSections sections, 
                                   CPProjectDoc projectDoc, 
                                   CPDocView docView)
        {
            // Controls must exist before the lines below, which reach cpGridPoints.UndoManager and
            // read the designer-built grids.
            this.InitializeComponent();

            this.Sections = sections;
            this.ProjectDoc = projectDoc;
            this.DocView = docView;

            // The stake-type list decides which stakes appear. It starts with a default type and
            // the reference-station type, then the single or left carriageway notable-vertical,
            // superelevation and widening types bound to this vertical alignment's Guid.
            this.StakeoutPointTypeCollection = new CPStakeTypeCollection();
            this.StakeoutPointTypeCollection.Add(new CPStakeType());
            this.StakeoutPointTypeCollection.Add(new CPStakeType(StakeType.ReferenceStationKM));
            this.StakeoutPointTypeCollection.Add(new CPStakeType(StakeType.SingleOrLeftNotableVertical, this.Sections.VAlignment.Guid));
            this.StakeoutPointTypeCollection.Add(new CPStakeType(StakeType.LeftCWSuperelevation, this.Sections.VAlignment.Guid));
            this.StakeoutPointTypeCollection.Add(new CPStakeType(StakeType.LeftCWWidening, this.Sections.VAlignment.Guid));

            // Right carriageway counterparts are added only when the horizontal alignment is dual
            // carriageway, giving five or eight types before subdivisions.
            if (sections.VAlignment.Stakeout.HAlignment.DualCarriageway)
            {
                this.StakeoutPointTypeCollection.Add(new CPStakeType(StakeType.RightNotableVertical, this.Sections.VAlignment.Guid));
                this.StakeoutPointTypeCollection.Add(new CPStakeType(StakeType.RightCWSuperelevation, this.Sections.VAlignment.Guid));
                this.StakeoutPointTypeCollection.Add(new CPStakeType(StakeType.RightCWWidening, this.Sections.VAlignment.Guid));
            }

            // One Subdivision type per subdivision of the stakeout, keyed by that subdivision's
            // Guid; cpGridStakes_FormattingRow later names each matching subdivision in the row
            // tooltip.
            foreach (CPSubdivision subDivision in this.Sections.VAlignment.Stakeout.SubDivisions)
            {
                this.StakeoutPointTypeCollection.Add(new CPStakeType(StakeType.Subdivision, subDivision.Guid));
            }

            this.CurrentProfileInfo = null;

            // The profile graph is switched to editable for this control's use.
            this.DocView.GraphViewProfile.ReadOnly = false;

            // Grid undo and redo first move the stake and combos back to the profile that the
            // action was recorded against, or cancel it, and afterwards rebind the point grid; see
            // the two handlers near the end.
            cpGridPoints.UndoManager.OnBeforeUndoRedo += new CPControls.UndoRedo.CPUndoGridManager.OnBeforeUndoRedoDelegate(gridUndoManager_OnBeforeUndoRedo);
            cpGridPoints.UndoManager.OnAfterUndoRedo += new CPControls.UndoRedo.CPUndoGridManager.OnAfterUndoRedoDelegate(gridUndoManager_OnAfterUndoRedo);
            // Dropping onto the profile graph turns the model's selected elements into profile
            // points; the view raises DragDrop only when AllowDrop is true.
            this.DocView.GraphViewProfile.DragDrop += this.GraphViewProfile_DragDrop;
            this.DocView.GraphViewProfile.AllowDrop = true;
        }

        private void GraphViewProfile_DragDrop(object sender,DragEventArgs e)
        {
            // Points are added to CurrentProfile, so a group and a stake must be selected first.
            if (this.CurrentProfile == null)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.NoProfileGroupSelectedMessage,
                                          EditSectionsControlStrings.NoProfileGroupSelectedMessageTitle);
                return;
            }

            var tgApp = TGApplication.GetInstanceAs<TGApplication>();

            // The active model reference's name is used to find the matching model in the
            // application's model manager; with no match the drop does nothing.
            var model = tgApp.ModelManager.FindModel(Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name);

            if (model != null)
            {
                // The dropped data in e is not read; the elements used are those currently
                // selected in the active model, collected as IDs for reading their construction
                // data.
                var selectedElements = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.GetSelectedElements();

                var ids = new List<ulong>();
                Bentley.Interop.MicroStationDGN.Element element;

                while (selectedElements.MoveNext())
                {
                    element = selectedElements.Current;
                    ids.Add((ulong)element.ID);
                }

                // With no current stake row, row 0 is used.
                int currentRow = this.cpGridStakes.Row;

                if (currentRow < 0)
                {
                    currentRow = 0;
                }

                var currentStake = this.cpGridStakes.GetRow(currentRow).Cells["Tag"].Value as CPStake;
                CPStake stakePointPrevious;
                CPStake stakePointNext;
                var indicator = 0.0;
                var distance = 0.0;

                // Two stake rows are needed to form the reference line below; with fewer, an error
                // is shown and nothing is added.
                if (this.cpGridStakes.RowCount < 2)
                {
                    CPUserMessage.ShowError(EditSectionsControlStrings.TgPointsToCrossSectionConversionErrorMessage,
                                            EditSectionsControlStrings.TgPointsToCrossSectionConversionErrorMessageTitle);
                    return;
                }

                // The reference line runs from a previous to a next stake. At row 0 it runs from
                // row 0 to row 1; elsewhere from the row above to the current row, so row 3 uses
                // the stakes at rows 2 and 3. The distance is measured to the current stake in
                // both cases.
                if (currentRow == 0)
                {
                    stakePointNext = this.cpGridStakes.GetRow(currentRow + 1).Cells["Tag"].Value as CPStake;
                    stakePointPrevious = currentStake;
                }
                else
                {
                    stakePointNext = currentStake;
                    stakePointPrevious = this.cpGridStakes.GetRow(currentRow - 1).Cells["Tag"].Value as CPStake;
                }

                try
                {
                    foreach (var id in ids)
                    {
                        // Each element's construction data gives its origin, name text and
                        // description text.
                        var documentExport = Bentley.topoGRAPH.ObjectCreation.CPTGPoint.ReadConstructionData(model, id);

                        // SignedSide reports on which side of the directed line from the previous
                        // to the next stake the element's origin falls; the value is negated
                        // before it is used as the sign of the offset.
                        indicator = System.Convert.ToDouble(CPMath.SignedSide(stakePointPrevious.X.Value,
                                                                                stakePointPrevious.Y.Value,
                                                                                stakePointNext.X.Value,
                                                                                stakePointNext.Y.Value,
                                                                                documentExport.Origin.X,
                                                                                documentExport.Origin.Y));
                        indicator *= -1;

                        var elementPosition = new CPPoint2D(documentExport.Origin.X, documentExport.Origin.Y); 
                        var stakePosition = new CPPoint2D(currentStake.X.Value, currentStake.Y.Value); 

                        // The offset is the plan distance from the origin to the current stake,
                        // carrying that sign. For example, SignedSide 1 and a distance of 4.2 give
                        // indicator -1 and a point at -4.2, at the element's Z.
                        distance = elementPosition.GetDistance(stakePosition);

                        // Each new point gets TemplateCode.Element and keeps the indicator beside
                        // the signed distance, with the element's name and description.
                        this.CurrentProfile.Points.Add(new CPSectionProfilePoint(indicator * distance,
                                                                                 documentExport.Origin.Z,
                                                                                 TemplateCode.Element,
                                                                                 indicator,
                                                                                 documentExport.NameText,
                                                                                 documentExport.DescriptionText));
                    }
                }
                catch (Exception)
                {
                    var message = EditSectionsControlStrings.TgPointsToCrossSectionConversionErrorMessage;
                    CPUserMessage.ShowError(message, EditSectionsControlStrings.TgPointsToCrossSectionConversionErrorMessageTitle);
                    return;
                }

                // Sorted before the grid rebinds, so grid rows follow the profile's point order.
                this.CurrentProfile.SortPoints();
                this.RefreshGridPoints(true);
                this.RoadDoc.Changed = true;
            }                        
        }

        private void DlgSections_Load(object sender, EventArgs e)
        {
            // Nothing below works without Sections and DocView, which the designer surface does
            // not provide.
            if (this.DesignMode) return;

            this.Text = EditSectionsControlStrings.String1 + ": " +
                        this.Sections.Name;

            // Category and number share one slot: comboType_SelectedIndexChanged shows the number
            // pair only for Measurement groups and the category pair only for GeologicalLevel
            // groups, so the two never appear together.
            this.labelCategory.Location = new System.Drawing.Point(this.labelNumber.Location.X, this.labelNumber.Location.Y);
            this.comboCategory.Location = new System.Drawing.Point(this.comboNumber.Location.X, this.comboNumber.Location.Y);

            this.InitGridStakes();

            // Arrow keys in the profile graph step the stake combo; see
            // GraphViewProfile_KeyUpPressed and GraphViewProfile_KeyDownPressed.
            DocView.GraphViewProfile.KeyDownPressed += new KeyDownPressedEventHandler(GraphViewProfile_KeyDownPressed);
            DocView.GraphViewProfile.KeyUpPressed += new KeyUpPressedEventHandler(GraphViewProfile_KeyUpPressed);
            commandProject.Enabled = Janus.Windows.UI.InheritableBoolean.True;

            // Well-positioned section documents hide the progressive field and disable the project
            // command.
            if (DocView.GraphDoc.GraphDocType == GraphDocType.RoadWellPositionedSections)
            {
                labelProgressive.Visible = false;
                editProgressive.Visible = false;
                commandProject.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }

            // First fill of the type combo selects the first available type, recomputes the
            // project profile if possible and refreshes the points. Loading is still true here, so
            // DoCalculation shows no crossing message and does not reload the combos.
            this.ReloadComboType(null, true, true, true);
            this.comboType.Focus();
            this.Loading = false;           

            // From here, selection changes in the point grid reach the graph.
            this.Selecting = false;

            // Each stake row's selection item is added and then removed again, leaving no row
            // selected before row 0 is selected below.
            for (int i = 0; i < this.cpGridStakes.RowCount; i++)
            {
                GridEXSelectedItem gridExSelectedItem = this.cpGridStakes.SelectedItems.Add(i);

                this.cpGridStakes.SelectedItems.Remove(gridExSelectedItem);
            }

            // Selecting row 0 fires cpGridStakes_SelectionChanged, which sets the current stake,
            // syncs the stake combo and loads that stake's points.
            if (this.cpGridStakes.RowCount > 0)
            {
                this.cpGridStakes.SelectedItems.Add(0);
            }
        }

        private void InitGridStakes()
        {
            try
            {
                if (this.Stakeout != null)
                {
                    // The Progressive column shows three decimals; both columns are read-only.
                    int decimalPrecision = 3;
                    this.cpGridStakes.SetTextColumn("Stake", EditSectionsControlStrings.String2, 0, 100, true, false, EditType.NoEdit);
                    this.cpGridStakes.SetDimensionColumn("Progressive", EditSectionsControlStrings.String22, 1, 100, decimalPrecision, true, false, EditType.NoEdit);

                    this.RefreshGridStakes();

                    // Any selection left by filling is cleared and row 0 is scrolled into view.
                    if (this.cpGridStakes.RecordCount > 0)
                    {
                        this.cpGridStakes.SelectedItems.Clear();
                        this.cpGridStakes.EnsureVisible(0);
                    }

                    // Saved column widths are loaded under the Sections Guid plus "_cpGridStakes",
                    // the key SaveRoadsGridExColumnsProperties writes, so each set of sections
                    // keeps its own layout.
                    this.cpGridStakes.SetGridColumnsProperties(
                        this.RoadDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.Sections.Guid.ToString() + "_cpGridStakes"));
                }
            }
            catch (Exception e)
            {
                // A failure while building the stake grid is shown as a message instead of being
                // thrown out of Load.
                CPUserMessage.ShowError(e.Message);
            }
        }

        private void UpdateGridStakesItem(GridEXRow newRow, CPStake stakePoint)
        {
            newRow.BeginEdit();
            // The hidden Tag cell holds the CPStake object itself; every handler that reads a
            // stake from a row goes through this cell.
            newRow.Cells["Tag"].Value = stakePoint;

            // A stake without progressive leaves that cell empty; otherwise the value passes
            // through CPMath.Fix with 5 places before the column's 3-decimal format applies.
            if (stakePoint.Progressive != null)
            {
                newRow.Cells["Progressive"].Value = CPMath.Fix(stakePoint.Progressive.Value, 5);
            }

            newRow.Cells["Stake"].Value = this.StakeName(stakePoint);

            newRow.EndEdit();
        }

        private void RefreshGridStakes()
        {
            // Grid and stake combo are cleared and refilled in the same loop, so a stake's row
            // index equals its combo index; the two stake selection handlers rely on this when
            // they copy positions across.
            this.cpGridStakes.ClearItems();
            this.comboStake.Items.Clear();
            // Stakes is replaced by a fresh list from the stakeout for the current type list; the
            // group deletions later loop over this list.
            this.Stakes = this.Stakeout.GetStakes(this.StakeoutPointTypeCollection);

            GridEXRow newRow;

            foreach (CPStake stakePoint in this.Stakes)
            {
                newRow = this.cpGridStakes.AddItem();
                this.UpdateGridStakesItem(newRow, stakePoint);
                this.comboStake.Items.Add(new Janus.Windows.EditControls.UIComboBoxItem(this.StakeName(stakePoint), stakePoint));
            }
        }

        /// <summary>
        /// Public wrapper over RefreshGridStakes; it rebuilds rows and combo items but sets no
        /// selection and does not reload points.
        /// </summary>
        public void RefreshStakesGrid()
        {
            this.RefreshGridStakes();
        }

        private void cpGridStakes_FormattingRow(object sender, RowLoadEventArgs e)
        {
            // Rows without a stake in Tag are left unformatted.
            CPStake stakePoint = e.Row.Cells["Tag"].Value as CPStake;

            if (stakePoint != null)
            {
                GridEXCell cell = e.Row.Cells["Stake"];
                // The tooltip starts with a fixed text and gains one line per stake type the stake
                // carries. Guid.Empty is passed for the km and reference-station types and for the
                // first Subdivision check, before each subdivision's own Guid is tested.
                cell.ToolTipText = EditSectionsControlStrings.String7;

                if (stakePoint.HasStakeType(StakeType.MainAlignmentKM, System.Guid.Empty))
                {
                    cell.ToolTipText += ("\n" + EditSectionsControlStrings.String8);
                }
                if (stakePoint.HasStakeType(StakeType.ReferenceStationKM, System.Guid.Empty))
                {
                    cell.ToolTipText += ("\n" + EditSectionsControlStrings.String9);
                }
                if (stakePoint.HasStakeType(StakeType.Subdivision, System.Guid.Empty))
                {
                    // Each subdivision whose Guid the stake carries adds its own line, so a stake
                    // shared by two subdivisions lists both names.
                    foreach (CPSubdivision subDivision in this.Stakeout.SubDivisions)
                    {
                        if (stakePoint.HasStakeType(StakeType.Subdivision, subDivision.Guid))
                        {
                            cell.ToolTipText += ("\n" + EditSectionsControlStrings.String11 + " " + subDivision.Name);
                        }
                    }
                }

                CPVAlignment verticalAlignment = this.Sections.VAlignment;
                // The notable-vertical text depends on whether the alignment is dual carriageway;
                // the right-side notable check runs only for dual carriageways.
                if (stakePoint.HasStakeType(StakeType.SingleOrLeftNotableVertical, verticalAlignment.Guid))
                {
                    if (!this.Sections.VAlignment.Stakeout.HAlignment.DualCarriageway)
                    {
                        cell.ToolTipText += ("\n" + EditSectionsControlStrings.VerticalNotable);
                    }
                    else
                    {
                        cell.ToolTipText += ("\n" + EditSectionsControlStrings.String10);
                    }
                }

                if (this.Sections.VAlignment.Stakeout.HAlignment.DualCarriageway)
                {
                    if (stakePoint.HasStakeType(StakeType.RightNotableVertical, verticalAlignment.Guid))
                    {
                        cell.ToolTipText += ("\n" + EditSectionsControlStrings.RightVerticalNotable);
                    }
                }

                // Left or right superelevation adds one shared text, and widening likewise,
                // whichever side the stake carries.
                if (stakePoint.HasStakeType(StakeType.LeftCWSuperelevation, verticalAlignment.Guid) ||
                    stakePoint.HasStakeType(StakeType.RightCWSuperelevation, verticalAlignment.Guid))
                {
                    cell.ToolTipText += EditSectionsControlStrings.Superelevation;
                }
                if (stakePoint.HasStakeType(StakeType.LeftCWWidening, verticalAlignment.Guid) ||
                    stakePoint.HasStakeType(StakeType.RightCWWidening, verticalAlignment.Guid))
                {
                    cell.ToolTipText += EditSectionsControlStrings.Widening;
                }

                // The stakeout supplies a colour per stake; Color.Empty keeps the grid's default
                // row style.
                var color = this.Sections.VAlignment.Stakeout.GetStakeForeColor(stakePoint);

                if (color != System.Drawing.Color.Empty)
                {
                    var format = new GridEXFormatStyle();
                    format.ForeColor = color;
                    e.Row.RowStyle = format;
                }
            }
        }

        private void cpGridStakes_SelectionChanged(object sender, EventArgs e)
        {
            // Only the first selected stake counts.
            if (this.cpGridStakes.SelectedItems.Count > 0)
            {
                GridEXSelectedItem selItem = this.cpGridStakes.SelectedItems[0];
                CPStake stakePoint = (CPStake)selItem.GetRow().Cells["tag"].Value;

                // The comparison stops a loop: setting comboStake.SelectedIndex fires
                // comboStake_SelectedIndexChanged, which finds the stake already current and does
                // nothing.
                if (stakePoint != this.CurrentStakeoutPoint)
                {
                    this.CurrentStakeoutPoint = stakePoint;
                    // Row position maps straight to combo index because both were filled in the
                    // same order by RefreshGridStakes.
                    this.comboStake.SelectedIndex = this.cpGridStakes.SelectedItems[0].Position;
                    // Azimuth uses the settings' angular precision and units; progressive shows
                    // empty when the stake has none and uses linear precision otherwise.
                    this.editAzimuth.Text = this.CurrentStakeoutPoint.Azimuth.ToString(
                        this.Settings.AngularPrecision, this.Settings.AngularUnits);
                    this.editProgressive.Text = this.CurrentStakeoutPoint.Progressive == null ? string.Empty : CPFormatter.FormatValue(
                        this.CurrentStakeoutPoint.Progressive.Value, this.Settings.LinearPrecision);
                    this.RefreshGridPoints(true);
                }
            }
        }

        private string StakeName(CPStake stake)
        {
            // Stakes with no progressive, or an infinite one, keep their own name; others get a
            // name formatted from progressive with the road's staking notation and the stakeout
            // interval. ShowGraphProfile looks layers up by this name, and RefreshGridPoints
            // writes it back to the stake.
            if (stake.Progressive == double.PositiveInfinity || stake.Progressive == null)
                return stake.Name;
            return CPStakeFormatter.ToString(stake.Progressive.Value, this.Settings.RoadSettings.StakingNotation, this.Stakeout.StakeoutInterval);
        }

        private void comboStake_SelectedIndexChanged(object sender, EventArgs e)
        {
            CPStake stake = (CPStake)this.comboStake.SelectedItem.Value;

            // Mirror of cpGridStakes_SelectionChanged: selecting the grid row here fires that
            // handler, which finds this stake already current and skips a second refresh.
            if (this.CurrentStakeoutPoint != stake)
            {
                this.CurrentStakeoutPoint = stake;
                this.cpGridStakes.SelectedItems.Clear();
                this.cpGridStakes.SelectedItems.Add(this.comboStake.SelectedIndex);
                this.cpGridStakes.EnsureVisible(this.comboStake.SelectedIndex);
                this.editAzimuth.Text = this.CurrentStakeoutPoint.Azimuth.ToString(this.Settings.AngularPrecision, this.Settings.AngularUnits);
                this.editProgressive.Text = this.CurrentStakeoutPoint.Progressive == null ? string.Empty : CPFormatter.FormatValue(this.CurrentStakeoutPoint.Progressive.Value, this.Settings.LinearPrecision);
                this.RefreshGridPoints(true);
            }
        }

        public void ReloadComboType(CPSectionProfileInfo info, bool bDrawObjects, bool bReloadObjects, bool bCalculate)
        {
            // With a given group, the type combo is rebuilt and the type and group are set by
            // value; their change handlers refill the group combos and load the points.
            if (info != null)
            {
                this.FillComboType();
                this.comboType.SelectedValue = info.Type;
                this.comboName.SelectedValue = info;
            }
            else if (this.comboName.SelectedValue != null)
            {
                // With no group given, the group already shown is kept, but only if Sections still
                // holds a group with its Guid; after a deletion the type combo is rebuilt and
                // nothing is reselected.
                info = this.comboName.SelectedValue as CPSectionProfileInfo;
                this.FillComboType();

                if (this.Sections.GetProfileInfo(info.Guid) != null)
                {
                    this.comboType.SelectedValue = info.Type;
                    this.comboName.SelectedValue = info;
                }
            }
            else
            {
                // With nothing shown, the first type is picked; -1 is used when no profile types
                // exist, which hides the group fields.
                this.FillComboType();

                if (this.comboType.Items.Count > 0)
                {
                    this.comboType.SelectedIndex = 0;
                }
                else
                {
                    this.comboType.SelectedIndex = -1;
                }
            }

            // The road document is marked changed only when DoCalculation reports a successful
            // project calculation.
            if (bCalculate)
            {
                if (this.DoCalculation())
                {
                    this.RoadDoc.Changed = true;
                }
            }
            // bReloadObjects decides whether the current stake and the graph views are refreshed
            // as well.
            if (bDrawObjects)
            {
                this.RefreshGridPoints(bReloadObjects);
            }
        }

        /// <summary>
        /// Fills the combo of profiles type.
        /// </summary>
        private void FillComboType()
        {
            this.comboType.Items.Clear();

            // Only types present in Sections are listed, in a fixed order: natural terrain,
            // measurement, geological level, project, generic. Each item's value is the
            // ProfileType, which selection by value and the change handler rely on.
            if (this.Sections.CheckIfExists(ProfileType.NaturalTerrain))
            {
                this.comboType.Items.Add(EditSectionsControlStrings.String12, ProfileType.NaturalTerrain);
            }
            if (this.Sections.CheckIfExists(ProfileType.Measurement))
            {
                this.comboType.Items.Add(EditSectionsControlStrings.String13, ProfileType.Measurement);
            }
            if (this.Sections.CheckIfExists(ProfileType.GeologicalLevel))
            {
                this.comboType.Items.Add(EditSectionsControlStrings.String14, ProfileType.GeologicalLevel);
            }
            if (this.Sections.CheckIfExists(ProfileType.Project))
            {
                this.comboType.Items.Add(EditSectionsControlStrings.String15, ProfileType.Project);
            }
            if (this.Sections.CheckIfExists(ProfileType.Generic))
            {
                this.comboType.Items.Add(EditSectionsControlStrings.Generic, ProfileType.Generic);
            }

            // Selection is cleared; callers choose the type afterwards.
            this.comboType.SelectedValue = null;
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For a selected type, the group combos are refilled and the fields and point grid
            // permissions are set per type.
            if (this.comboType.SelectedIndex != -1)
            {
                this.FillCombos();

                // Natural terrain: one group with a fixed name, no date, number or category,
                // editable points, and the pavement toggle hidden.
                if ((ProfileType)this.comboType.SelectedValue == ProfileType.NaturalTerrain)
                {
                    this.labelCategory.Visible = false;
                    this.comboCategory.Visible = false;
                    this.labelDate.Visible = false;
                    this.calendarDate.Visible = false;
                    this.labelNumber.Visible = false;
                    this.comboNumber.Visible = false;
                    this.comboName.ReadOnly = true;
                    this.GridPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
                    this.GridPoints.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
                    this.GridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;

                    this.checkShowPavement.Visible = false;
                }
                else if ((ProfileType)this.comboType.SelectedValue == ProfileType.Measurement)
                {
                    // Measurement: date and measurement number shown, the name can be chosen among
                    // several groups, and points are editable.
                    this.labelCategory.Visible = false;
                    this.comboCategory.Visible = false;
                    this.labelDate.Visible = true;
                    this.calendarDate.Visible = true;
                    this.labelNumber.Visible = true;
                    this.comboNumber.Visible = true;
                    this.comboName.ReadOnly = false;
                    this.GridPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
                    this.GridPoints.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
                    this.GridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
                }
                else if ((ProfileType)this.comboType.SelectedValue == ProfileType.GeologicalLevel)
                {
                    // Geological level: category shown instead of number and date, with editable
                    // points and a selectable name.
                    this.labelDate.Visible = false;
                    this.calendarDate.Visible = false;
                    this.labelNumber.Visible = false;
                    this.comboNumber.Visible = false;
                    this.labelCategory.Visible = true;
                    this.comboCategory.Visible = true;
                    this.comboName.ReadOnly = false;
                    this.GridPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
                    this.GridPoints.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
                    this.GridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;

                    this.checkShowPavement.Visible = false;                 
                }
                else if ((ProfileType)this.comboType.SelectedValue == ProfileType.Project)
                {
                    // Project: the profile comes from the project calculation, so the point grid
                    // allows no add, delete or edit, and only this type shows the pavement toggle.
                    this.labelCategory.Visible = false;
                    this.comboCategory.Visible = false;
                    this.labelDate.Visible = false;
                    this.calendarDate.Visible = false;
                    this.labelNumber.Visible = false;
                    this.comboNumber.Visible = false;
                    this.comboName.ReadOnly = true;
                    this.GridPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.False;
                    this.GridPoints.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.False;
                    this.GridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;

                    this.checkShowPavement.Visible = true;
                }
                else if ((ProfileType)this.comboType.SelectedValue == ProfileType.Generic)
                {
                    // Generic: like geological level but without the category.
                    this.labelCategory.Visible = false;
                    this.comboCategory.Visible = false;
                    this.labelDate.Visible = false;
                    this.calendarDate.Visible = false;
                    this.labelNumber.Visible = false;
                    this.comboNumber.Visible = false;
                    this.comboName.ReadOnly = false;
                    this.GridPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
                    this.GridPoints.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
                    this.GridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;

                    this.checkShowPavement.Visible = false;
                }

                this.labelDesc.Visible = true;
                this.editDesc.Visible = true;
                this.labelName.Visible = true;
                this.comboName.Visible = true;

                // Selecting the first group fires comboName_SelectedIndexChanged, which sets
                // CurrentProfileInfo and loads its points.
                if (this.comboName.Items.Count > 0)
                {
                    this.comboName.SelectedIndex = 0;
                }
            }
            else
            {
                // No type: all group fields are hidden, there is no current group, and the point
                // grid is locked.
                this.labelCategory.Visible = false;
                this.comboCategory.Visible = false;
                this.labelDate.Visible = false;
                this.calendarDate.Visible = false;
                this.labelNumber.Visible = false;
                this.comboNumber.Visible = false;
                this.labelDesc.Visible = false;
                this.editDesc.Visible = false;
                this.labelName.Visible = false;
                this.comboName.Visible = false;
                this.CurrentProfileInfo = null;

                this.cpGridPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
                this.cpGridPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.False;
                this.cpGridPoints.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.False;
            }
        }

        /// <summary>
        /// Fills the combos.
        /// </summary>
        private void FillCombos()
        {
            // All three group combos are rebuilt from Sections.InfoCollection for the selected
            // type.
            this.comboName.Items.Clear();
            this.comboNumber.Items.Clear();
            this.comboCategory.Items.Clear();

            if (this.Sections != null && this.comboType.SelectedIndex != -1)
            {
                foreach (CPSectionProfileInfo profileInfo in this.Sections.InfoCollection.Infos)
                {
                    // Natural terrain and Project stop at the first matching group, so at most one
                    // group of each is offered.
                    if ((ProfileType)this.comboType.SelectedValue == ProfileType.NaturalTerrain && profileInfo.Type == ProfileType.NaturalTerrain)
                    {
                        this.comboName.Items.Add(profileInfo.Name, profileInfo);
                        break;
                    }
                    else if ((ProfileType)this.comboType.SelectedValue == ProfileType.Measurement && profileInfo.Type == ProfileType.Measurement)
                    {
                        // Measurement groups go into both the number and name combos with the same
                        // info object as value, so comboName_SelectedIndexChanged can sync the
                        // number by value.
                        this.comboNumber.Items.Add(profileInfo.MeasurementNumber.ToString(), profileInfo);
                        this.comboName.Items.Add(profileInfo.Name, profileInfo);
                    }
                    else if ((ProfileType)this.comboType.SelectedValue == ProfileType.GeologicalLevel && profileInfo.Type == ProfileType.GeologicalLevel)
                    {
                        this.comboName.Items.Add(profileInfo.Name, profileInfo);

                        // Geological groups are labelled by category; a category other than the
                        // three listed adds a name but no category item.
                        if (profileInfo.Category == GeologicalCategory.First)
                        {
                            this.comboCategory.Items.Add(EditSectionsControlStrings.First, profileInfo);
                        }
                        else if (profileInfo.Category == GeologicalCategory.Second)
                        {
                            this.comboCategory.Items.Add(EditSectionsControlStrings.Second, profileInfo);
                        }
                        else if (profileInfo.Category == GeologicalCategory.Third)
                        {
                            this.comboCategory.Items.Add(EditSectionsControlStrings.Third, profileInfo);
                        }
                    }
                    else if ((ProfileType)this.comboType.SelectedValue == ProfileType.Project && profileInfo.Type == ProfileType.Project)
                    {
                        this.comboName.Items.Add(profileInfo.Name, profileInfo);
                        break;
                    }
                    else if ((ProfileType)this.comboType.SelectedValue == ProfileType.Generic && profileInfo.Type == ProfileType.Generic)
                    {
                        this.comboName.Items.Add(profileInfo.Name, profileInfo);
                    }
                }
            }

            // No group stays selected; the caller picks one, which fires
            // comboName_SelectedIndexChanged.
            this.comboName.SelectedIndex = -1;
            this.comboName.SelectedValue = null;
            this.comboNumber.SelectedIndex = -1;
            this.comboNumber.SelectedValue = null;
            this.comboCategory.SelectedIndex = -1;
            this.comboCategory.SelectedValue = null;
        }

        private void comboName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboName.SelectedIndex != -1)
            {
                // The selected value is the CPSectionProfileInfo that FillCombos stored; it
                // becomes the current group.
                this.CurrentProfileInfo = (CPSectionProfileInfo)this.comboName.SelectedValue;

                if (this.CurrentProfileInfo != null)
                {
                    this.editDesc.Text = this.CurrentProfileInfo.Description;

                    // Number and category combos follow the name by value, and a measurement's
                    // date is shown.
                    if ((ProfileType)this.comboType.SelectedValue == ProfileType.Measurement)
                    {
                        this.comboNumber.SelectedValue = this.comboName.SelectedValue;
                        this.calendarDate.Value = this.CurrentProfileInfo.Date;
                    }
                    if ((ProfileType)this.comboType.SelectedValue == ProfileType.GeologicalLevel)
                    {
                        this.comboCategory.SelectedValue = this.comboName.SelectedValue;
                    }
                    
                    // Graph objects are reloaded only during Loading; after that the grid rebinds
                    // and the layers are reapplied without refreshing the views.
                    this.RefreshGridPoints(this.Loading);
                }
            }
        }

        /// <summary>
        /// Refresh the grid with the current profile points.
        /// </summary>
        public void RefreshGridPoints(bool reloadObjects, bool fitToScreen = true)
        {
            // The previous binding and columns are dropped before rebinding.
            if (this.GridPoints.GetRows().Length > 0)
            {
                this.GridPoints.ClearStructure();
            }

            // With no current profile the grid stays empty, but the stake's layers are still shown
            // below.
            if (this.CurrentProfile != null)
            {
                // Sorting before binding keeps grid row i equal to Points[i], which SelectPoint
                // and SelectedGraphObjects use to map graph points to rows.
                this.CurrentProfile.SortPoints();

                // List change notifications let the bound grid see points added to or removed from
                // the list.
                this.CurrentProfile.Points.RaiseListChangedEvents = true;

                // The grid binds to the profile's own point list, so cell edits go to those point
                // objects.
                this.GridPoints.SetDataBinding(this.CurrentProfile.Points, null);
                this.GridPoints.RetrieveStructure();
                this.GridPoints.SelectedItems.Clear();
                // Columns are set after RetrieveStructure, which creates them from the bound point
                // type.
                this.SetColumns();

                // Grid undo records carry this stake's Guid and the group;
                // gridUndoManager_OnBeforeUndoRedo reads them back to reopen the same profile
                // before replaying.
                this.cpGridPoints.UndoManager.ParentObject = new object[]{
                    this.CurrentStakeoutPoint.Guid.ToString(), this.CurrentProfileInfo};
            }

            // After any refresh, selection changes in the point grid reach the graph again.
            this.Selecting = false;

            // When reloading, the stake becomes the sections' current stake, takes its formatted
            // name, and the views are redrawn.
            if (reloadObjects && this.CurrentStakeoutPoint != null)
            {
                this.Sections.CurrentStake = this.CurrentStakeoutPoint;
                this.CurrentStakeoutPoint.Name = this.StakeName(this.CurrentStakeoutPoint);
                this.DocView.RefreshViews(false);
            }

            this.ShowGraphProfile(fitToScreen);
        }

        /// <summary>
        /// Show in Graph the current profile data
        /// </summary>
        public void ShowGraphProfile(bool fitToScreen = true)
        {
            // With no stake there is nothing to show, and the layers are left as they are.
            if (this.CurrentStakeoutPoint == null)
            {
                return;
            }

            // Each stake's section is on a layer named by StakeName and owned by the sections'
            // Guid.
            CPLayer layer = this.RoadDoc.LayerCollection.GetLayer(this.StakeName(this.CurrentStakeoutPoint), this.Sections.Guid);

            if (layer != null)
            {
                // All other layers are hidden, including the stake's two pavement layers, which
                // are shown again only when the pavement box is checked.
                this.RoadDoc.LayerCollection.HideAllLayersButOne(layer);
                CPLayer layerPavement1 = this.RoadDoc.LayerCollection.GetLayer(layer.Name + "-Pavement1", this.Sections.Guid);
                CPLayer layerPavement2 = this.RoadDoc.LayerCollection.GetLayer(layer.Name + "-Pavement2", this.Sections.Guid);

                if (layerPavement1 != null && this.checkShowPavement.Checked)
                {
                    layerPavement1.Visible = true;
                }
                if (layerPavement2 != null && this.checkShowPavement.Checked)
                {
                    layerPavement2.Visible = true;
                }
            }
            else
            {
                // Without a stake layer, the road document's "TG" layer is the one shown.
                layer = this.RoadDoc.LayerCollection.GetLayer("TG", this.RoadDoc.Guid);
                this.RoadDoc.LayerCollection.HideAllLayersButOne(layer);
            }

            // The sections take their reference elevation from whichever layer was chosen.
            this.Sections.ReferenceZ = layer.ReferenceZ;

            // fitToScreen rescales the profile view to the sections; point deletions pass false to
            // keep the current zoom.
            if (fitToScreen)
            {
                this.DocView.MaxMinProfile(this.Sections.Guid);
            }       
        }

        /// <summary>
        /// Configures the columns names.
        /// </summary>
        private void SetColumns()
        {
            // Name and Description are text; Distance and Elevation use the settings' linear and
            // elevation precision. All four use text boxes, while the grid's AllowEdit, set per
            // type, decides whether editing is allowed.
            this.cpGridPoints.SetTextColumn("Name", EditSectionsControlStrings.String3, 0, 100, true, false, EditType.TextBox);
            this.cpGridPoints.SetTextColumn("Description", EditSectionsControlStrings.String4, 1, 100, true, false, EditType.TextBox);
            this.cpGridPoints.SetDimensionColumn("Distance", EditSectionsControlStrings.String5, 2, 100, this.Settings.LinearPrecision, true, false, EditType.TextBox);
            this.cpGridPoints.SetDimensionColumn("Elevation", EditSectionsControlStrings.String6, 3, 100, this.Settings.ElevationPrecision, true, false, EditType.TextBox);

            // Saved widths are loaded under the Sections Guid plus "_cpGridPoints", matching the
            // save key.
            this.cpGridPoints.SetGridColumnsProperties(
                this.RoadDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.Sections.Guid.ToString() + "_cpGridPoints"));
        }

        private void cpGridPoints_SelectionChanged(object sender, EventArgs e)
        {
            // Ignored while the graph is driving the selection, so the change is not sent back.
            if(this.Selecting)
                return;

            // Without a subscriber nothing is reported.
            if (this.SelectObjects == null)
            {
                return;
            }

            if (this.GridPoints.SelectedItems.Count == 0)
            {
                // Null tells the subscriber that nothing is selected.
                this.SelectObjects(null);
            }
            else
            {
                List<CPGraphObject> objects = new List<CPGraphObject>();

                for (int i = 0; i < this.GridPoints.SelectedItems.Count; i++)
                {
                    GridEXSelectedItem selectedItem = this.GridPoints.SelectedItems[i];
                    // Each selected row's data is a profile point whose Reference is its graph
                    // object; a Reference of another type becomes a null entry in the list.
                    CPSectionProfilePoint dataObject = (CPSectionProfilePoint)selectedItem.GetRow().DataRow;

                    if (dataObject != null)
                    {
                        objects.Add(dataObject.Reference as CPGraphObject);
                    }
                }

                this.SelectObjects(objects);
            }
        }

        private void cpGridPoints_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            // New rows start with the next free numeric name, e.g. names 1, 7 and A3 give 8.
            CPSectionProfilePoint point = new CPSectionProfilePoint();
            point.Name = this.GetNextPointIndex().ToString();
            e.NewRow = point;
            // Set so cpGridPoints_CellUpdated ignores edits until cpGridPoints_RecordAdded
            // finishes the row.
            this.AddingPoint = true;
        }

        /// <summary>
        /// Returns one more than the largest name made only of the digits 0 to 9. Names such as
        /// "A3" or "12x" are skipped, as are digit strings too long for int.TryParse, and an empty
        /// name fails the parse. With names 1, 7, A3 and 12x the maximum is 7 and the result 8;
        /// with no numeric names it is 1.
        /// </summary>
        private int GetNextPointIndex()
        {
            int index = 0;
            bool hasCharacter;
            int convertedIndex;

            foreach (CPSectionProfilePoint point in this.CurrentProfile.Points)
            {
                hasCharacter = false;

                // The character check rejects names that int.TryParse would still accept, such as
                // "-5" or " 5".
                for (int charIndex = 0; charIndex < point.Name.Length; charIndex++)
                {
                    if (point.Name[charIndex] < '0' || point.Name[charIndex] > '9')
                    {
                        hasCharacter = true;
                        break;
                    }
                }

                if (!hasCharacter && int.TryParse(point.Name, out convertedIndex))
                {
                    if (convertedIndex > index)
                    {
                        index = convertedIndex;
                    }
                }
            }

            return index + 1;
        }

        private void cpGridPoints_UpdatingCell(object sender, UpdatingCellEventArgs e)
        {
            // Emptying a Distance or Elevation cell is refused; name and description may be
            // emptied.
            if (e.Column.Key == "Distance" ||
                e.Column.Key == "Elevation")
            {
                if (e.Value == null)
                {
                    e.Cancel = true;
                }
            }
        }

        private void cpGridPoints_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            // While a new row is being filled, the refresh is left to cpGridPoints_RecordAdded.
            if (this.AddingPoint)
                return;

            CPSectionProfilePoint newPoint = this.GridPoints.CurrentRow.DataRow as CPSectionProfilePoint;

            // Only a valid point rebinds the grid, which re-sorts the points, and marks the
            // document changed.
            if (newPoint.IsValid)
            {
                this.RefreshGridPoints(true, true);
                this.RoadDoc.Changed = true;
            }

            this.AddingPoint = false;
        }

        private void cpGridPoints_RecordAdded(object sender, EventArgs e)
        {
            // The added row is the current row; a valid point rebinds and re-sorts the grid and
            // marks the document changed, and AddingPoint is cleared either way.
            CPSectionProfilePoint newPoint =
                this.GridPoints.CurrentRow.DataRow as CPSectionProfilePoint;

            if (newPoint.IsValid)
            {
                this.RefreshGridPoints(true, true);
                this.RoadDoc.Changed = true;
            }

            this.AddingPoint = false;
        }

        private void cpGridPoints_DeletingRecords(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no PointsDeleted subscriber the deletion goes ahead with no question asked.
            if (this.PointsDeleted == null)
            {
                return;
            }

            // Answering No cancels the grid's deletion.
            if (CPUserMessage.ShowQuestion(EditSectionsControlStrings.AreYouSureDeletingPoint) == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
                return;
            }

            // The graph points of all selected rows are collected and handed to the subscriber
            // before the grid removes the rows.
            List<CPGraphPoint> points = new List<CPGraphPoint>();
            GridEXRow row;
            CPSectionProfilePoint dataObject;
            foreach (GridEXSelectedItem item in this.GridPoints.SelectedItems)
            {
                row = item.GetRow();
                dataObject = (CPSectionProfilePoint)row.DataRow;

                if (dataObject != null)
                {
                    points.Add((CPGraphPoint)dataObject.Reference);
                }
            }

            this.PointsDeleted(points);
        }

        private void cpGridPoints_RecordsDeleted(object sender, EventArgs e)
        {
            // Rebinds without refitting the view and marks the document changed.
            this.RefreshGridPoints(true, false);
            this.RoadDoc.Changed = true;
        }

        /// <summary>
        /// Set by column resizing; SaveRoadsGridExColumnsProperties saves only a grid whose flag is
        /// set and then clears it.
        /// </summary>
        private bool cpGridPointsChanged = false;
        private bool cpGridStakesChanged = false;

        private void cpGridPoints_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            this.cpGridPointsChanged = true;
        }

        private void cpGridPoints_Leave(object sender, EventArgs e)
        {
            // Leaving either grid saves the widths of both grids wherever they changed.
            this.SaveRoadsGridExColumnsProperties();
        }

        private void cpGridStakes_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            this.cpGridStakesChanged = true;
        }

        private void cpGridStakes_Leave(object sender, EventArgs e)
        {
            this.SaveRoadsGridExColumnsProperties();
        }

        public void NewGroup()
        {
            // A cell still in edit mode blocks the command; the other group, template, volume and
            // project commands use the same guard.
            if (this.GridPoints.EditMode == EditMode.EditOn)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.FinishEditingFirst);
                return;
            }

            // The new-group dialog receives no existing group.
            DlgProfileGroup dialog = new DlgProfileGroup(this.Sections, DlgProfileGroup.ProfileOperation.New, null);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The new group is selected without recalculating the project, then all undo
                // stacks are cleared, here and through ClearStacksEvent.
                this.ReloadComboType(dialog.ProfileInfo, true, true, false);
                this.ClearUndoStacks();
                this.RoadDoc.Changed = true;
            }
        }

        public void EditGroup()
        {
            if (this.GridPoints.EditMode == EditMode.EditOn)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.FinishEditingFirst);
                return;
            }

            // Editing needs a current group.
            if (this.CurrentProfileInfo == null)
            {
                CPUserMessage.Show(EditSectionsControlStrings.String16, MessageType.Warning);
                return;
            }

            DlgProfileGroup dialog = new DlgProfileGroup(
                this.Sections, DlgProfileGroup.ProfileOperation.Edit, this.CurrentProfileInfo);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The group combos are rebuilt so the edited values show, and the same info object
                // is reselected by value.
                this.FillCombos();
                this.comboName.SelectedValue = this.CurrentProfileInfo;
                this.ClearUndoStacks();
                this.RoadDoc.Changed = true;
            }
        }

        public void DeleteGroup()
        {
            // A stake must be current before its profile can be deleted.
            if (this.CurrentStakeoutPoint == null)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.ThereIsNoStake);
                return;
            }

            if (this.GridPoints.EditMode == EditMode.EditOn)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.FinishEditingFirst);
                return;
            }

            if (this.CurrentProfileInfo == null)
            {
                CPUserMessage.Show(EditSectionsControlStrings.String16, MessageType.Warning);
                return;
            }

            // The dialog gets the stake name, the group and its profile at this stake; it reports
            // whether to delete the whole group or only this stake's profile, and the type text
            // used in the questions.
            DlgDeleteProfile dialog = new DlgDeleteProfile(this.StakeName(this.CurrentStakeoutPoint), this.CurrentProfileInfo, this.CurrentProfile);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (dialog.DeleteAll)
                {
                    this.DeleteAllProfilesFromGroup(dialog.ProfileTypeStr);
                }
                else
                {
                    this.DeleteOneProfileFromGroup(dialog.ProfileTypeStr);
                }

                this.ClearUndoStacks();
                this.RoadDoc.Changed = true;
            }
        }

        private void DeleteAllProfilesFromGroup(string profileTypeStr)
        {
            // The question text is built around the type name from the dialog; natural terrain
            // gets its own question because deleting it also removes the project group below.
            string question = DlgDeleteProfileStrings.String7 + " " + profileTypeStr + " " + DlgDeleteProfileStrings.String9;

            if (this.CurrentProfileInfo.Type == ProfileType.NaturalTerrain)
            {
                if (CPUserMessage.ShowQuestion(EditSectionsControlStrings.ProceedAll) == System.Windows.Forms.DialogResult.No) return;
            }
            else if (CPUserMessage.ShowQuestion(question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            // The current stake's points are cleared before the profile is removed from every
            // stake in Stakes.
            if (this.CurrentProfile != null)
            {
                this.CurrentProfile.Points.Clear();
            }

            foreach (CPStake stake in this.Stakes)
            {
                stake.RemoveProfile(this.CurrentProfileInfo.Guid);
            }

            // The group itself is removed from the sections' info collection.
            this.Sections.InfoCollection.Infos.Remove(this.CurrentProfileInfo);

            // If terrain profile is need to check if has project profile too, need to remove...
            if (this.CurrentProfileInfo.Type == ProfileType.NaturalTerrain)
            {
                // The project group goes with the terrain, from every stake in Stakes and from the
                // info collection.
                CPSectionProfileInfo projectInfo = this.Sections.InfoCollection.GetProfileInfo(ProfileType.Project);

                if (projectInfo != null)
                {
                    foreach (CPStake stake in this.Stakes)
                    {
                        stake.RemoveProfile(projectInfo.Guid);
                    }

                    this.Sections.InfoCollection.Infos.Remove(projectInfo);
                }
            }

            // Reloading finds the removed group gone from Sections, rebuilds the type combo and
            // runs DoCalculation, which needs both terrain and project groups.
            this.ReloadComboType(null, true, true, true);

            // The first remaining type is then selected, which refills the group combos.
            if (this.comboType.Items.Count > 0)
            {
                this.comboType.SelectedIndex = 0;
            }
        }

        private void DeleteOneProfileFromGroup(string profileTypeStr)
        {
            // Nothing to delete without a profile at this stake.
            if (this.CurrentProfile == null)
            {
                CPUserMessage.Show(EditSectionsControlStrings.String16, MessageType.Warning);
                return;
            }

            string question = DlgDeleteProfileStrings.String6 + " " + profileTypeStr + " " + DlgDeleteProfileStrings.String8;

            // If terrain profile is need to check if has project profile too, need to remove...
            if (this.CurrentProfileInfo.Type == ProfileType.NaturalTerrain)
            {
                // For natural terrain the question depends on whether a project group exists. The
                // terrain profile at this stake is emptied but stays on the stake, and the project
                // profile at this stake is removed.
                CPSectionProfileInfo projectInfo = this.Sections.InfoCollection.GetProfileInfo(ProfileType.Project);

                if (projectInfo != null && CPUserMessage.ShowQuestion(EditSectionsControlStrings.Proceed) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                else if (projectInfo == null && CPUserMessage.ShowQuestion(question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                this.CurrentProfile.Points.Clear();

                if (projectInfo != null)
                {
                    this.CurrentStakeoutPoint.RemoveProfile(projectInfo.Guid);
                }
            }
            else
            {
                // Other types: on Yes the points are cleared and the profile is removed from this
                // stake only; on No the grid is just refreshed.
                if (CPUserMessage.ShowQuestion(question) == System.Windows.Forms.DialogResult.Yes)
                {
                    this.CurrentProfile.Points.Clear();
                    this.CurrentStakeoutPoint.RemoveProfile(this.CurrentProfileInfo.Guid);
                }
            }

            this.RefreshGridPoints(true);
        }

        public void Interpolate()
        {
            // Interpolation needs a current group that is not the project one, sections without
            // calculated volumes, no cell in edit, and a linked points-cloud document that has a
            // DTM. The first check returns silently; the others show a message and stop.
            if (this.CurrentProfileInfo == null)
            {
                return;
            }

            if (this.CurrentProfileInfo.Type == ProfileType.Project)
            {
                CPUserMessage.ShowWarning(
                        EditSectionsControlStrings.ProjectProfileCannotInterpolate);
                return;
            }

            if (this.Sections.Volumes.Count > 0)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.CannotEditSection);
                return;
            }

            if (this.GridPoints.EditMode == EditMode.EditOn)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.FinishEditingFirst);
                return;
            }

            if (this.RoadDoc.GraphDocLinkCollection.Count == 0)
            {
                CPUserMessage.ShowError(EditSectionsControlStrings.NoLinkedDtm);
                return;
            }

            bool hasDtmLinked = false;

            // Links to other document types, or point clouds without a DTM, do not count.
            foreach (CPGraphDocLink docLink in this.RoadDoc.GraphDocLinkCollection)
            {
                if (docLink.GraphDoc is CPGraphDocPointsCloud &&
                    (docLink.GraphDoc as CPGraphDocPointsCloud).HasDtm())
                {
                    hasDtmLinked = true;
                    break;
                }
            }

            if (!hasDtmLinked)
            {
                CPUserMessage.ShowError(EditSectionsControlStrings.NoLinkedDtm);
                return;
            }

            if (this.CurrentProfileInfo == null)
            {
                CPUserMessage.Show(EditSectionsControlStrings.String16, MessageType.Warning);
                return;
            }

            string profileName = "";

            // The profile name passed to the dialog uses the type text, plus the measurement
            // number or the group name; natural terrain uses the type text alone.
            if (this.CurrentProfileInfo.Type == ProfileType.NaturalTerrain)
            {
                profileName = EditSectionsControlStrings.String12;
            }
            else if (this.CurrentProfileInfo.Type == ProfileType.Measurement)
            {
                profileName = EditSectionsControlStrings.String13 + " " + this.CurrentProfileInfo.MeasurementNumber.ToString();
            }
            else if (this.CurrentProfileInfo.Type == ProfileType.GeologicalLevel)
            {
                profileName = EditSectionsControlStrings.String14 + " " + this.CurrentProfileInfo.Name;
            }
            else if (this.CurrentProfileInfo.Type == ProfileType.Generic)
            {
                profileName = EditSectionsControlStrings.Generic + " " + this.CurrentProfileInfo.Name;
            }

            DlgInterpolateSectionProfiles dialog = new DlgInterpolateSectionProfiles(this.CurrentProfileInfo, this.Stakeout, this.RoadDoc, profileName);

            // On OK the grid and views reload and the document is marked changed.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.RefreshGridPoints(true);
                this.RoadDoc.Changed = true;
            }
        }

        public void CopyGroup()
        {
            if (this.GridPoints.EditMode == EditMode.EditOn)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.FinishEditingFirst);
                return;
            }

            // Copy starts from the current group, which may be null; on OK the target group
            // ProfileInfoTo becomes the selection, without recalculating.
            DlgProfileGroup dialog = new DlgProfileGroup(this.Sections, DlgProfileGroup.ProfileOperation.Copy, this.CurrentProfileInfo);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.ReloadComboType(dialog.ProfileInfoTo, true, true, false);
                this.ClearUndoStacks();
                this.RoadDoc.Changed = true;
            }
        }

        public void Template()
        {
            if (this.GridPoints.EditMode == EditMode.EditOn)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.FinishEditingFirst);
                return;
            }

            // The template dialog works on the section settings' template library; its result is
            // not checked.
            DlgTemplate dialog = new DlgTemplate(
                this.Settings.RoadSettings.SectionSettings.TemplateLibraryName, this.Settings.RoadSettings.SectionSettings);
            dialog.ShowDialog();
            dialog.Dispose();

            // The project is recalculated after the dialog closes, whatever the user chose.
            if (this.DoCalculation())
            {
                this.RoadDoc.Changed = true;
            }
        }

        private bool DoCalculation()
        {
            // Project calculation needs a natural terrain group, a project group, a vertical
            // alignment and a template sequence with at least one step; otherwise false is
            // returned with no message.
            if (this.Sections.InfoCollection.CheckIfExists(ProfileType.NaturalTerrain) &&
                this.Sections.InfoCollection.CheckIfExists(ProfileType.Project) &&
                this.Sections.VAlignment != null &&
                this.Sections.VAlignment.TemplateSequence != null &&
                this.Sections.VAlignment.TemplateSequence.Steps.Count > 0)
            {
                // The project group is captured before calculating so that a failure can remove
                // that group's sections.
                CPSectionProfileInfo profileInfo = this.Sections.InfoCollection.GetProfileInfo(ProfileType.Project);
                // The library name comes from the project document's settings; CalculateProject
                // fills templateName for the template-not-found message.
                string templateLibraryName = this.ProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName;
                string templateName = "";
                CPTemplateObject.CodeError result = this.Sections.CalculateProject(templateLibraryName, ref templateName);

                // Crossing sections still count as success: the profile is kept and the crossings
                // are only reported.
                if (result == CPTemplateObject.CodeError.Success || 
                    result == CPTemplateObject.CodeError.SectionsAreCrossing)
                {
                    // Outside Loading, the project group is fetched again after the calculation
                    // and selected, which reloads the grid and views.
                    if (!this.Loading)
                    {
                        profileInfo = this.Sections.InfoCollection.GetProfileInfo(ProfileType.Project);
                        this.ReloadComboType(profileInfo, true, true, false);
                    }

                    // Updated is set true after a successful calculation and false after a failed
                    // one.
                    this.Sections.VAlignment.TemplateSequence.Updated = true;

                    // Crossings are listed only after loading has finished.
                    if (!this.Loading && result == CPTemplateObject.CodeError.SectionsAreCrossing)
                    {
                        string message = EditSectionsControlStrings.SectionsAreCrossing + "\r\n\r\n";
                        int maxErrorsDisplayed = 0;
                        double valueX, valueZ;
                        string valueXStakeFormat, valueZStakeFormat;

                        // Each crossing is a pair of values, both passed through CPMath.Fix with 3
                        // places and shown in staking notation, joined by "x". The count check
                        // follows the append, so 16 pairs are listed before "..." is added; with
                        // 16 or more crossings the list ends in "...", with 15 or fewer all are
                        // shown.
                        foreach (double[] value in this.Sections.CrossingSections)
                        {
                            valueX = CPMath.Fix(value[0], 3)  ;
                            valueZ = CPMath.Fix(value[1], 3);
                            valueXStakeFormat = CPStakeFormatter.ToString(valueX, this.Settings.RoadSettings.StakingNotation, this.Stakeout.StakeoutInterval);
                            valueZStakeFormat = CPStakeFormatter.ToString(valueZ, this.Settings.RoadSettings.StakingNotation, this.Stakeout.StakeoutInterval);

                            message += (valueXStakeFormat + "\t" + "x" + "\t" + valueZStakeFormat + "\r\n");

                            if ((maxErrorsDisplayed) > 14)
                            {
                                message += ("...\r\n");
                                break;
                            }
                            maxErrorsDisplayed++;
                        }

                        CPUserMessage.ShowError(message);
                    }

                    return true;
                }
                else
                {
                    // Each known failure code has its own message; codes not listed here go
                    // through FormatMessage.
                    switch (result)
                    {
                        case CPTemplateObject.CodeError.ConcordanceLeftSide:
                            CPUserMessage.ShowError(DlgPavementStrings.ConcordanceLeft);
                            break;
                        case CPTemplateObject.CodeError.ConcordanceRightSide:
                            CPUserMessage.ShowError(DlgPavementStrings.ConcordanceRight);
                            break;
                        case CPTemplateObject.CodeError.PavementLeftSide:
                            CPUserMessage.ShowError(DlgPavementStrings.PavementLeft);
                            break;
                        case CPTemplateObject.CodeError.PavementRightSide:
                            CPUserMessage.ShowError(DlgPavementStrings.PavementRight);
                            break;
                        case CPTemplateObject.CodeError.ShoulderLeftSide:
                            CPUserMessage.ShowError(DlgPavementStrings.ShoulderLeft);
                            break;
                        case CPTemplateObject.CodeError.ShoulderRightSide:
                            CPUserMessage.ShowError(DlgPavementStrings.ShoulderRight);
                            break;
                        case CPTemplateObject.CodeError.LibraryNotFound:
                            CPUserMessage.ShowError(EditSectionsControlStrings.ErrorLibraryNotFound);
                            break;
                        case CPTemplateObject.CodeError.NoInformedTemplate:
                            CPUserMessage.ShowError(EditSectionsControlStrings.ErrorNoInformedTemplate);
                            break;
                        case CPTemplateObject.CodeError.NoSurfaceLayer:
                            CPUserMessage.ShowError(DlgPavementStrings.NoSurface);
                            break;
                        case CPTemplateObject.CodeError.TemplateNotFound:
                            CPUserMessage.ShowError(EditSectionsControlStrings.TheTemplate + " '" + templateName + "' " + EditSectionsControlStrings.WasNotFound);
                            break;
                        case CPTemplateObject.CodeError.TemplateNotInformed:
                            CPUserMessage.ShowError(EditSectionsControlStrings.ErrorTemplateNotInformed);
                            break;
                        case CPTemplateObject.CodeError.NoTerrainProfile:
                            CPUserMessage.ShowError(EditSectionsControlStrings.NoTerrainProfile);
                            break;
                        case CPTemplateObject.CodeError.NoPlatform:
                            CPUserMessage.ShowError(EditSectionsControlStrings.NoPlatform);
                            break;
                        case CPTemplateObject.CodeError.MoreThanTwoPlatforms:
                            CPUserMessage.ShowError(EditSectionsControlStrings.MoreThanTwoPlatforms);
                            break;
                        case CPTemplateObject.CodeError.DoublePlatformMismatch:
                            CPUserMessage.ShowError(EditSectionsControlStrings.DoublePlatformMismatch);
                            break;
                        case CPTemplateObject.CodeError.NoGradeFound:
                            CPUserMessage.ShowError(EditSectionsControlStrings.NoGradeFound);
                            break;
                        default:
                            string formattedMessage = this.FormatMessage(result);
                            CPUserMessage.ShowError(formattedMessage);
                            break;
                    }

                    // On failure, the project group that existed before the attempt loses its
                    // sections and the project info is removed, so no earlier project profile
                    // remains.
                    if (profileInfo != null)
                    {
                        this.Sections.RemoveProjectSections(profileInfo);
                        this.Sections.RemoveInfo(ProfileType.Project);
                    }

                    this.Sections.VAlignment.TemplateSequence.Updated = false;
                    return false;
                }
            }

            return false;
        }

        private string FormatMessage(CPTemplateObject.CodeError code)
        {
            // Codes without a specific text fall back to the enum member's name; the offset and
            // pavement calculation errors get element-size messages.
            string message = code.ToString();

            switch (code)
            {
                case CPTemplateObject.CodeError.OffsetCalculationError:
                    message = EditSectionsControlStrings.LeftElementIsTooSmall;
                    break;
                case CPTemplateObject.CodeError.PavementCalculationError:
                    message = EditSectionsControlStrings.RightElementIsTooSmall;
                    break;
            }

            return message;
        }

        public void CalculateVolumes()
        {
            if (this.GridPoints.EditMode == EditMode.EditOn)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.FinishEditingFirst);
                return;
            }

            // The dialog receives a new empty CPVolumes for these sections, the current stake
            // list, the project document and the names of existing volumes; its result is not used
            // here.
            string title = EditSectionsControlStrings.Caption + " " + this.Sections.Name;
            List<string> volumesNames = this.Sections.ExistingVolumesNames();
            CPVolumes newVolumes = new CPVolumes(this.Sections, "", "");
            DlgVolumes dialog = new DlgVolumes(title, newVolumes, this.Stakes, this.ProjectDoc, volumesNames);
            dialog.ShowDialog();
        }

        /// <summary>
        /// True from cpGridPoints_GetNewRow until cpGridPoints_RecordAdded.
        /// </summary>
        private bool AddingPoint = false;

        public void SelectedGraphObjects(CPGraphObjCollection objs)
        {
            // The selection comes from the graph, so Selecting keeps cpGridPoints_SelectionChanged
            // from echoing it back.
            this.Selecting = true;
            this.GridPoints.SelectedItems.Clear();
            GridEXRow[] rows = this.GridPoints.GetRows();

            foreach (CPGraphObject obj in objs)
            {
                // A picked profile polyline switches the type and group combos to its group; the
                // first such object ends the method.
                if (obj is CPGraphPolyline && obj.Reference is CPSectionProfileInfo)
                {
                    CPSectionProfileInfo si = obj.Reference as CPSectionProfileInfo;
                    this.comboType.SelectedValue = si.Type;
                    this.comboName.SelectedValue = si;
                    return;
                }
                else if (obj is CPGraphPolyline && obj.Reference is CPTemplateObject)
                {
                    // A template polyline belongs to the project profile, so the project type and
                    // its single group are selected.
                    this.comboType.SelectedValue = ProfileType.Project;
                    this.comboName.SelectedIndex = 0;
                    return;
                }
                else if (obj is CPGraphPoint && obj.Reference is CPSectionProfilePoint)
                {
                    // Row i is matched against Points[i], relying on the sorted binding from
                    // RefreshGridPoints; several picked points add several rows, and the first
                    // selected row is scrolled into view.
                    for (int i = 0; i < rows.Length; i++)
                    {
                        CPSectionProfilePoint point = this.CurrentProfile.Points[i];

                        if (point == (obj.Reference as CPSectionProfilePoint))
                        {
                            this.GridPoints.SelectedItems.Add(i);
                            break;
                        }
                    }

                    if (this.GridPoints.SelectedItems.Count > 0)
                    {
                        this.GridPoints.EnsureVisible(this.GridPoints.SelectedItems[0].Position);
                    }
                }
            }
            
            this.Selecting = false;
        }

        public void SelectPoint(CPSectionProfilePoint point)
        {
            // Same row-to-point mapping as SelectedGraphObjects; the matching row also becomes the
            // current row, and null only clears the selection.
            this.Selecting = true;
            this.GridPoints.SelectedItems.Clear();

            if (point != null)
            {
                GridEXRow[] rows = this.GridPoints.GetRows();

                for (int i = 0; i < rows.Length; i++)
                {
                    CPSectionProfilePoint profilePoint = this.CurrentProfile.Points[i];

                    if (profilePoint == point)
                    {
                        this.GridPoints.SelectedItems.Add(i);
                        this.GridPoints.Row = i;
                        break;
                    }
                }
            }

            this.Selecting = false;
        }

        private void GraphViewProfile_KeyUpPressed()
        {
            // Up moves to the next stake and stops at the last, so with 10 stakes index 9 stays
            // put; the change fires comboStake_SelectedIndexChanged, which loads that stake.
            if (this.comboStake.SelectedIndex < this.comboStake.Items.Count - 1)
            {
                this.comboStake.SelectedIndex = this.comboStake.SelectedIndex + 1;
            }
        }

        private void GraphViewProfile_KeyDownPressed()
        {
            // Down moves to the previous stake and stops at index 0.
            if (this.comboStake.SelectedIndex > 0)
            {
                this.comboStake.SelectedIndex = this.comboStake.SelectedIndex - 1;
            }
        }

        private void contextMenuPoints_Popup(object sender, EventArgs e)
        {
            // Project profiles cannot lose points from this menu: both delete commands are
            // disabled.
            if (this.CurrentProfile != null &&
                this.CurrentProfile.ProfileType == ProfileType.Project)
            {
                CommandDeleteAllLines.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                CommandDeleteLine.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                return;
            }

            // Single delete needs a selection, and its text switches to the plural form for more
            // than one row.
            if (this.GridPoints.SelectedItems.Count == 0)
            {
                CommandDeleteLine.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {            
                CommandDeleteLine.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                
                if (this.GridPoints.SelectedItems.Count > 1)
                {
                    CommandDeleteLine.Text = EditSectionsControlStrings.DeletePoints;
                }
                else
                {
                    CommandDeleteLine.Text = EditSectionsControlStrings.DeletePoint;
                }
            }

            // Delete-all needs a profile with at least one point.
            if (this.CurrentProfile == null || this.CurrentProfile.Points.Count==0)
            {
                CommandDeleteAllLines.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                CommandDeleteAllLines.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
        }

        private void gridControl_PushUndo(CPControls.CPGridEX source)
        {
            // Grid undo entries are forwarded to the host wrapped in CPUndoTypeGrid; without a
            // subscriber nothing is forwarded.
            if (this.PushGridEvent != null)
            {
                this.PushGridEvent(this, new CPUndoTypeGrid(source, null));
            }
        }

        private void userControl_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Key presses in the grids and panels are routed into this control's own OnKeyDown, so
            // its key handling and KeyDown subscribers see them.
            base.OnKeyDown(e);
        }

        private void checkShowPavement_CheckedChanged(object sender, EventArgs e)
        {
            // The refresh reruns ShowGraphProfile, which shows or hides the pavement layers for
            // the new check state.
            this.RefreshGridPoints(this.Loading);
        }

        private void editBoxControl_Enter(object sender, EventArgs e)
        {
            // Only EditBox senders are expected; any other sender throws.
            var editBox = sender as Janus.Windows.GridEX.EditControls.EditBox;

            if (editBox == null)
                throw new InvalidCastException("This exception shouldn't have been thrown in first place.");

            // The value on entry is kept in Tag: the numeric value for an angle box, the text
            // otherwise.
            if (editBox is CPControls.CPAngleEditBox)
                editBox.Tag = (editBox as CPControls.CPAngleEditBox).Value;
            else
                editBox.Tag = editBox.Text;
        }

        private void editBoxControl_Leave(object sender, EventArgs e)
        {
            var editBox = sender as Janus.Windows.GridEX.EditControls.EditBox;

            if (editBox == null)
                throw new InvalidCastException("This exception shouldn't have been thrown in first place.");

            // Without a Tag snapshot nothing is recorded.
            if (editBox.Tag != null)
            {
                object previousValue = editBox.Tag;
                object currentValue = null;

                if (editBox is CPControls.CPAngleEditBox)
                    currentValue = (editBox as CPControls.CPAngleEditBox).Value;
                else
                    currentValue = editBox.Text;

                // An unchanged value records no undo step.
                if (previousValue.Equals(currentValue))
                    return;

                // With a subscriber, one undo step holding the old and new values is pushed to
                // this control's UndoManager and also handed to the host.
                if (this.PushBasicUndoEvent != null)
                {
                    CPControls.UndoRedo.CPUndoEditControl undoOperation = new CPControls.UndoRedo.CPUndoEditControl(editBox);
                    undoOperation.CurrentValue = currentValue;
                    undoOperation.PreviousValue = previousValue;

                    this.UndoManager.Push(undoOperation);

                    this.PushBasicUndoEvent(this, undoOperation);
                }
            }
        }

        /// <summary>
        /// Set up the variables to allow undo/redo in the grid.
        /// </summary>
        private void gridUndoManager_OnBeforeUndoRedo(CPControls.CPGridEX source,
                                                      CPControls.UndoRedo.CPUndoGrid action, CPControls.UndoRedo.ActionType type)
        {
            // The sixth operation argument holds the parents set through UndoManager.ParentObject
            // in RefreshGridPoints: the stake Guid text and the group. Without it the action
            // proceeds as recorded.
            object[] parents = action.OpeArguments.Length > 5 ? action.OpeArguments[5] as object[] : null;

            if (parents == null)
                return;

            GridEXRow[] rows = this.cpGridStakes.GetRows();

            CPStake stake;
            // The stake row whose Guid matches, compared case-insensitively as text, becomes the
            // current stake row.
            foreach (GridEXRow row in rows)
            {
                stake = row.Cells["Tag"] != null ? row.Cells["Tag"].Value as CPStake : null;

                if (stake != null)
                {
                    if (string.Compare(stake.Guid.ToString(), parents[0].ToString(), true) == 0)
                    {
                        this.cpGridStakes.Row = row.RowIndex;
                        break;
                    }
                }
            }

            // opened tracks whether the combos could be brought to the recorded group; any step
            // that must change a combo but finds no match leaves it false, and the action is
            // cancelled.
            bool opened = true;
            CPSectionProfileInfo profile = parents[1] as CPSectionProfileInfo;

            if (profile != null)
            {
                // A different type is reselected first, which refills the group combos for it.
                ProfileType currentType = this.comboType.SelectedItem != null ? (ProfileType)this.comboType.SelectedItem.Value : default(ProfileType);

                if (currentType != profile.Type)
                {
                    opened = false;

                    foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboType.Items)
                    {
                        var itemType = (ProfileType)item.Value;

                        if (itemType == profile.Type)
                        {
                            this.comboType.SelectedItem = item;
                            opened = true;
                            break;
                        }
                    }
                }

                // Measurement groups are found by number, then by name and number if the selected
                // group's number still differs.
                if (profile.Type == ProfileType.Measurement)
                {
                    string number = profile.MeasurementNumber.ToString();
                    string selecteditemtext = this.comboNumber.SelectedItem == null ? string.Empty : this.comboNumber.SelectedItem.Text;

                    if (string.Compare(selecteditemtext, number) != 0)
                    {
                        opened = false;
                        foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboNumber.Items)
                        {
                            if (item.Text.CompareTo(number) == 0)
                            {
                                this.comboNumber.SelectedItem = item;
                                opened = true;
                                break; ;
                            }
                        }
                    }

                    CPSectionProfileInfo profilesecond = this.comboName.SelectedValue as CPSectionProfileInfo;
                    if (profilesecond != null && profilesecond.MeasurementNumber != profile.MeasurementNumber)
                    {
                        opened = false;
                        foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboName.Items)
                        {
                            profilesecond = item.Value as CPSectionProfileInfo;

                            if (profilesecond.Name.CompareTo(profile.Name) == 0 &&
                                profilesecond.MeasurementNumber == profile.MeasurementNumber)
                            {
                                opened = true;
                                this.comboName.SelectedItem = item;
                                break;
                            }
                        }
                    }
                }
                else if (profile.Type == ProfileType.GeologicalLevel)
                {
                    // -1 stands in for no selected category, so the comparison fails and the
                    // search runs.
                    GeologicalCategory category = this.comboCategory.SelectedValue is CPSectionProfileInfo ? ((CPSectionProfileInfo)this.comboCategory.SelectedValue).Category : (GeologicalCategory)(-1);

                    if (category != profile.Category)
                    {
                        opened = false;
                        foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboCategory.Items)
                        {
                            if (((CPSectionProfileInfo)item.Value).Category == profile.Category)
                            {
                                this.comboCategory.SelectedItem = item;
                                opened = true;
                                break;
                            }
                        }
                    }

                    // If the selected group's category still differs, the group is found by name
                    // and category.
                    CPSectionProfileInfo profilesecond = this.comboName.SelectedValue as CPSectionProfileInfo;
                    if (profilesecond != null && profilesecond.Category != profile.Category)
                    {
                        opened = false;
                        foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboName.Items)
                        {
                            profilesecond = item.Value as CPSectionProfileInfo;

                            if (profilesecond.Name.CompareTo(profile.Name) == 0 &&
                                profilesecond.Category == profile.Category)
                            {
                                opened = true;
                                this.comboName.SelectedItem = item;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Other types are matched by the group name text.
                    string name = this.comboName.SelectedItem == null ? string.Empty : this.comboName.SelectedItem.Text;

                    if (name.CompareTo(profile.Name) != 0)
                    {
                        opened = false;
                        foreach (Janus.Windows.EditControls.UIComboBoxItem item in this.comboName.Items)
                        {
                            if (item.Text.CompareTo(profile.Name) == 0)
                            {
                                opened = true;
                                this.comboName.SelectedItem = item;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a recorded group the action cannot be placed, so it is cancelled.
                opened = false;
            }

            if (!opened)
            {
                action.Canceled = true;
            }
        }

        private void gridUndoManager_OnAfterUndoRedo(CPControls.CPGridEX source,
                                                     CPControls.UndoRedo.CPUndoGrid action, CPControls.UndoRedo.ActionType type)
        {
            // After the grid replays an action, the points are rebound, the view refitted and the
            // graph reloaded.
            this.RefreshGridPoints(true, true);
        }

        #region Command Handlers

        private void CommandDeleteLine_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The grid deletes its selected rows; the point grid is then rebound, the views
            // reloaded and the document marked changed.
            this.GridPoints.Delete();
            this.RefreshGridPoints(true);
            this.RoadDoc.Changed = true;
        }

        private void CommandDeleteAllLines_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.GridPoints.GetRows();
            // All points of the current profile are cleared directly in the list, without the
            // confirmation and PointsDeleted event that cpGridPoints_DeletingRecords gives a grid
            // deletion.
            this.CurrentProfile.Points.Clear();
            this.RefreshGridPoints(true);
            this.RoadDoc.Changed = true;
        }

        private void commandExportCSV_Click(object sender, CommandEventArgs e)
        {
            // The file name starts as null and is passed by reference; the value it comes back
            // with is not used here.
            string fileName = null;
            this.cpGridPoints.ExportToCSV(ref fileName);
        }

        private void commandInterpolate_Click(object sender, CommandEventArgs e)
        {
            this.Interpolate();
        }

        private void commandGroupCopy_Click(object sender, CommandEventArgs e)
        {
            this.CopyGroup();
        }

        private void commandGroupDelete_Click(object sender, CommandEventArgs e)
        {
            this.DeleteGroup();
        }

        private void commandGroupEdit_Click(object sender, CommandEventArgs e)
        {
            this.EditGroup();
        }

        private void commandGroupNew_Click(object sender, CommandEventArgs e)
        {
            this.NewGroup();
        }

        private void commandProject_Click(object sender, CommandEventArgs e)
        {
            if (this.GridPoints.EditMode == EditMode.EditOn)
            {
                CPUserMessage.ShowWarning(EditSectionsControlStrings.FinishEditingFirst);
                return;
            }

            // The template sequence dialog gets true as its second argument here, where
            // commandProjectSequence_Click passes false.
            DlgTemplateSequence dialog = new DlgTemplateSequence(this.Sections.VAlignment, true, this.StakeoutPointTypeCollection);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The document is marked changed only if the dialog reports a change.
                if (dialog.DocChanged)
                {
                    this.RoadDoc.Changed = true;
                }

                // The project group may not exist yet; with null, ReloadComboType keeps or picks a
                // group as usual, and a successful DoCalculation then selects the project group
                // because Loading is false.
                CPSectionProfileInfo profileInfo = this.Sections.GetProfileInfo(ProfileType.Project);
                this.ReloadComboType(profileInfo, true, true, true);
                this.ClearUndoStacks();
            }
            else
            {
                // On cancel the combos are reloaded without recalculating.
                this.ReloadComboType(null, true, true, false);
            }
        }

        private void commandProjectSequence_Click(object sender, CommandEventArgs e)
        {
            // Same dialog with false as its second argument; nothing is read back from it.
            DlgTemplateSequence dialog = new DlgTemplateSequence(
                this.Sections.VAlignment, false, this.StakeoutPointTypeCollection);

            dialog.ShowDialog();
        }

        private void commandVolumes_Click(object sender, CommandEventArgs e)
        {
            this.CalculateVolumes();
        }

        private void commandVegetalLayer_Click(object sender, CommandEventArgs e)
        {
            DlgVegetalLayer dialog = new DlgVegetalLayer(this.Sections);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Only a change the dialog reports marks the alignment's parent document changed.
                if (dialog.DocChanged)
                {
                    (this.Sections.VAlignment.Stakeout.HAlignment.Parent as CPGraphDoc).Changed = true;
                }
            }
        }

        private void commandInterferences_Click(object sender, CommandEventArgs e)
        {
            DlgInterferences dialog = new DlgInterferences(this.Sections);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // As with the vegetal layer, only a change the dialog reports marks the parent
                // document changed.
                if (dialog.DocChanged)
                {
                    (this.Sections.VAlignment.Stakeout.HAlignment.Parent as CPGraphDoc).Changed = true;
                }
            }
        }

        private void commandReportSections_Click(object sender, CommandEventArgs e)
        {
            // The section report preview covers the whole sections object.
            DlgReportingPreview dlgEspelho = new DlgReportingPreview(this.RoadDoc, this.Sections, CPReportType.Section, this);
            dlgEspelho.ShowDialog();
        }

        private void commandServiceNote_Popup(object sender, CommandEventArgs e)
        {
            
        }

        private void commandServiceNoteLeftCWEarthwork_Click(object sender, CommandEventArgs e)
        {
            // Service-note reports run on the profile view's main filter object instead of on
            // Sections; these handlers differ only in report type.
            DlgReportingPreview dlg = new DlgReportingPreview(
                this.RoadDoc, this.DocView.GraphViewProfile.EngineFilter.MainObject, CPReportType.LeftCWEarthworkSN, this);
            dlg.ShowDialog();
        }

        private void commandServiceNoteLeftCWOffset_Click(object sender, CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(
                this.RoadDoc, this.DocView.GraphViewProfile.EngineFilter.MainObject, CPReportType.LeftCWOffSetsSN, this);
            dlg.ShowDialog();
        }

        private void commandServiceNotePlatform_Click(object sender, CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(
                this.RoadDoc, this.DocView.GraphViewProfile.EngineFilter.MainObject, CPReportType.FinishedPlatformSN, this);
            dlg.ShowDialog();
        }

        private void commandServiceNoteRightCWErathwork_Click(object sender, CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(
                this.RoadDoc, this.DocView.GraphViewProfile.EngineFilter.MainObject, CPReportType.RightCWEarthworkSN, this);
            dlg.ShowDialog();
        }

        private void commandServiceNoteRightCWOffset_Click(object sender, CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(
                this.RoadDoc, this.DocView.GraphViewProfile.EngineFilter.MainObject, CPReportType.RightCWOffSetsSN, this);
            dlg.ShowDialog();
        }

        private void commandServiceNoteSingleCWOffset_Click(object sender, CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(
                this.RoadDoc, this.DocView.GraphViewProfile.EngineFilter.MainObject, CPReportType.SingleCWOffsetsSN, this);
            dlg.ShowDialog();
        }

        private void commandServiceNoteSingleCWEarthwork_Click(object sender, CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(
                this.RoadDoc, this.DocView.GraphViewProfile.EngineFilter.MainObject, CPReportType.SingleCWEarthworkSN, this);
            dlg.ShowDialog();
        }

        private void commandServiceNoteUser_Click(object sender, CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(
                this.RoadDoc, this.DocView.GraphViewProfile.EngineFilter.MainObject, CPReportType.UserDefinedSN, this);
            dlg.ShowDialog();
        }

        private void commandSettings_Click(object sender, CommandEventArgs e)
        {
            // Road options receive the road and project settings and the profile view; the dialog
            // is disposed after it closes.
            DlgRoadOptions dialog = new DlgRoadOptions(
                this.RoadDoc.Settings, this.RoadDoc.CurrentProjectDoc.Settings, this.DocView.GraphViewProfile, false, false, false, true);
            dialog.ShowDialog();
            dialog.Dispose();
        }

        public void SelectSeveralPoints(List<CPSectionProfilePoint> points)
        {
            // Graph-driven selection: Selecting keeps it from being sent back to the graph.
            this.Selecting = true;
            int firstSel = -1;

            this.GridPoints.SelectedItems.Clear();

            foreach (GridEXRow row in this.GridPoints.GetRows())
            {
                CPSectionProfilePoint rowPoint;
                if (row.DataRow != null)
                {
                    rowPoint = (CPSectionProfilePoint)row.DataRow;

                    // Rows match by point Guid, not by reference, so a different object with the
                    // same Guid still selects the row.
                    if (points.FirstOrDefault(p => p.Guid == rowPoint.Guid) != null)
                    {
                        this.GridPoints.SelectedItems.Add(row.Position);

                        if (firstSel == -1)
                        {
                            firstSel = row.Position;
                        }
                    }
                }
            }

            // The first matched row is scrolled to and the grid repainted; with no match nothing
            // is selected.
            if (firstSel != -1)
            {
                this.GridPoints.EnsureVisible(firstSel);
                this.GridPoints.Refresh();
            }

            this.Selecting = false;
        }
        public void RemoveSeveralPoints(List<CPSectionProfilePoint> points)
        {
            // Points are selected by Guid and then removed through the grid's delete, and the
            // document is marked changed.
            this.SelectSeveralPoints(points);
            this.GridPoints.Delete();
            this.RoadDoc.Changed = true;
        }

        private void commandUndo_Click(object sender, CommandEventArgs e)
        {
            this.Undo();
        }

        private void commandRedo_Click(object sender, CommandEventArgs e)
        {
            this.Redo();
        }

        protected override void Undo()
        {
            // Undo and redo are carried out by the host through these events; the control only
            // raises them.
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

        public override void CheckUndoRedoButtons(bool hasUndo, bool hasRedo)
        {
            // The host reports its stack state here and the toolbar buttons follow it; both
            // buttons start disabled in the designer settings.
            this.commandUndo.Enabled = (hasUndo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False);
            this.commandRedo.Enabled = (hasRedo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False);
        }

        private void ClearUndoStacks()
        {
            // This control's basic stack and both grid stacks are cleared, then the host is told
            // to clear its own.
            this.UndoManager.ClearStacks();
            this.GridPoints.UndoManager.ClearStacks();
            this.GridStakes.UndoManager.ClearStacks();

            if (this.ClearStacksEvent != null)
            {
                this.ClearStacksEvent(this);
            }
        }
        #endregion
    }
}
