/*
 * Shows the results of a preliminary survey calculation in three read-only grids, one on each tab,
 * for angles, distances and elevation differences. The constructor builds the controls and then
 * only stores the settings and the three collections; nothing is bound until the form's Load event
 * runs. On load, the tab for each empty collection is removed. Each non-empty collection is bound
 * to its grid, its columns are configured and the grid is refreshed. The single Cancel button acts
 * as both the accept and the cancel button, so Enter or Esc closes the dialog with
 * DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Bentley.topoGRAPH.Dialogs.DlgBasic;

using CPControls;

using TortaTix.Surveying.Preliminary;

using CPGraphic.Document.Settings;

using Janus.Windows.GridEX;
using Janus.Windows.UI.Tab;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Preliminary
{
    public class DlgPreliminaryCalculation : DlgParent
    {
        /// <summary>
        /// This collection object becomes the angles grid's data source, and its Count decides
        /// whether the angles tab survives Load.
        /// </summary>
        private CPPreCalcAngleCollection calcAngles;
        private CPPreCalcDistanceCollection calcDistances;
        private CPPreCalcElevationCollection calcElevDiffs;
        /// <summary>
        /// Used only for the angular units and precision of the angle columns; the distance and
        /// elevation columns do not read it.
        /// </summary>
        private CPSettings fbSettings;
        private IContainer components;
        private Janus.Windows.EditControls.UIButton btCancel;
        /// <summary>
        /// Holds all three pages from InitializeComponent onward; Load removes empty ones rather
        /// than hiding them.
        /// </summary>
        private UITab tabPage;
        private UITabPage tabAngles;
        private UITabPage tabDistances;
        private UITabPage tabElevationDiff;
        private CPGridEX gridAngles;
        private CPGridEX gridDistances;
        private CPGridEX gridElevationDiff;

        /// <summary>
        /// Arguments are not checked here; a null collection only fails later in Load, when its
        /// Count is read.
        /// </summary>
        public DlgPreliminaryCalculation(CPSettings settings, CPPreCalcAngleCollection calcAngles, CPPreCalcDistanceCollection calcDistances, CPPreCalcElevationCollection calcElevDiffs)
        {
            this.InitializeComponent();

            this.fbSettings = settings;
            this.calcAngles = calcAngles;
            this.calcDistances = calcDistances;
            this.calcElevDiffs = calcElevDiffs;
        }

        /// <summary>
        /// Each result type is handled on its own. For example, 5 angles, 0 distances and 3
        /// elevation differences leave only the Angles and Elevation tabs. If all three are empty,
        /// the tab control is left with no pages.
        /// </summary>
        private void DlgPreliminaryCalculation_Load(object sender, EventArgs e)
        {
            if (this.calcAngles.Count == 0)
            {
                this.tabPage.TabPages.Remove(this.tabAngles);
            }
            else
            {
                // The grid must be bound and its columns set up before Refresh, or the refresh
                // would draw an unconfigured grid.
                this.CreateAnglesGrid();

                this.gridAngles.Refresh();
            }

            if (this.calcDistances.Count == 0)
            {
                this.tabPage.TabPages.Remove(this.tabDistances);
            }
            else
            {
                this.CreateDistanceGrid();

                this.gridDistances.Refresh();
            }

            if (this.calcElevDiffs.Count == 0)
            {
                this.tabPage.TabPages.Remove(this.tabElevationDiff);
            }
            else
            {
                this.CreateElevationDiffGrid();

                this.gridElevationDiff.Refresh();
            }
        }

        private void CreateAnglesGrid()
        {
            // RetrieveStructure builds the grid's columns from the bound collection, which is why
            // it must follow SetDataBinding; the column calls below name those columns by the
            // strings they pass.
            this.gridAngles.SetDataBinding(this.calcAngles, null);
            this.gridAngles.RetrieveStructure();

            // The station and sight columns are plain text columns; every other angle column is
            // formatted with the project's angular units and precision taken from the settings
            // passed to the constructor. The numbers 0 to 6 set column order and 90 sets each
            // column's width.
            this.gridAngles.SetTextColumn("AngleBackSight", PreliminaryCalcStrings.Backsight, 0, 90, true, false, EditType.NoEdit);
            this.gridAngles.SetTextColumn("AngleStation", PreliminaryCalcStrings.Station, 1, 90, true, false, EditType.NoEdit);
            this.gridAngles.SetTextColumn("AngleForeSight", PreliminaryCalcStrings.ForeSight, 2, 90, true, false, EditType.NoEdit);
            this.gridAngles.SetAngleColumn("ReadAngle", PreliminaryCalcStrings.HorAngle, 3, 90, this.fbSettings.AngularUnits, this.fbSettings.AngularPrecision, true, false, EditType.NoEdit);
            this.gridAngles.SetAngleColumn("MeanAngle", PreliminaryCalcStrings.MeanHorAngle, 4, 90, this.fbSettings.AngularUnits, this.fbSettings.AngularPrecision, true, false, EditType.NoEdit);
            this.gridAngles.SetAngleColumn("DiffAngle", PreliminaryCalcStrings.Difference, 5, 90, this.fbSettings.AngularUnits, this.fbSettings.AngularPrecision, true, false, EditType.NoEdit);
            this.gridAngles.SetAngleColumn("AngleStdDeviation", PreliminaryCalcStrings.StdDeviation, 6, 90, this.fbSettings.AngularUnits, this.fbSettings.AngularPrecision, true, false, EditType.NoEdit);
        }

        private void CreateDistanceGrid()
        {
            // Same bind-then-retrieve order as the angles grid, for the same reason.
            this.gridDistances.SetDataBinding(this.calcDistances, null);
            this.gridDistances.RetrieveStructure();

            this.gridDistances.SetTextColumn("DistStation", PreliminaryCalcStrings.Station, 0, 90, true, false, EditType.NoEdit);
            this.gridDistances.SetTextColumn("DistForeSight", PreliminaryCalcStrings.ForeSight, 1, 90, true, false, EditType.NoEdit);

            // SetTextColumn returns the column it configured, so this one variable is reused to
            // adjust each numeric column after it is set.
            GridEXColumn colAux;

            // Distances use text columns rather than angle columns, so none of the settings' units
            // or precision apply to them.
            colAux = this.gridDistances.SetTextColumn("Distance", PreliminaryCalcStrings.Distance, 2, 90, true, false, EditType.NoEdit);
            // Far alignment right-aligns the numbers so their digits line up; the station and
            // foresight columns keep their default alignment.
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridDistances.SetTextColumn("DistPartialMean", PreliminaryCalcStrings.PartialMean, 3, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridDistances.SetTextColumn("DistDiffFromMean", PreliminaryCalcStrings.Difference, 4, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridDistances.SetTextColumn("DistBackForeSightMean", PreliminaryCalcStrings.Back_ForeMean, 5, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridDistances.SetTextColumn("DistBackForeSightDiff", PreliminaryCalcStrings.Back_ForeDiff, 6, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridDistances.SetTextColumn("DistStdDeviation", PreliminaryCalcStrings.StdDeviation, 7, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;
        }

        /// <summary>
        /// Mirrors the distances grid column for column: positions 0 to 7 hold the same kinds of
        /// values, with the delta elevation in place of the distance.
        /// </summary>
        private void CreateElevationDiffGrid()
        {
            this.gridElevationDiff.SetDataBinding(this.calcElevDiffs, null);
            this.gridElevationDiff.RetrieveStructure();

            this.gridElevationDiff.SetTextColumn("ElevDiffStation", PreliminaryCalcStrings.Station, 0, 90, true, false, EditType.NoEdit);
            this.gridElevationDiff.SetTextColumn("ElevDiffForeSight", PreliminaryCalcStrings.ForeSight, 1, 90, true, false, EditType.NoEdit);

            GridEXColumn colAux;

            colAux = this.gridElevationDiff.SetTextColumn("ElevDiff", PreliminaryCalcStrings.DeltaElevation, 2, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridElevationDiff.SetTextColumn("ElevDiffPartialMean", PreliminaryCalcStrings.PartialMean, 3, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridElevationDiff.SetTextColumn("ElevDiffDiffFromMean", PreliminaryCalcStrings.Difference, 4, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridElevationDiff.SetTextColumn("ElevDiffBackForeSightMean", PreliminaryCalcStrings.Back_ForeMean, 5, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridElevationDiff.SetTextColumn("ElevDiffBackForeSightDiff", PreliminaryCalcStrings.Back_ForeDiff, 6, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;

            colAux = this.gridElevationDiff.SetTextColumn("ElevDiffStdDeviation", PreliminaryCalcStrings.StdDeviation, 7, 90, true, false, EditType.NoEdit);
            colAux.TextAlignment = TextAlignment.Far;
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose and only when it
        /// exists; the base call then releases the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while every control is created and configured, and resumed at the
        /// end. Localized sizes, positions and texts come from the form's resources by control
        /// name. All three tabs are added here, so Load can only remove them. The Load handler is
        /// also wired up here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgPreliminaryCalculation));
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.tabPage = new Janus.Windows.UI.Tab.UITab();
            this.tabAngles = new Janus.Windows.UI.Tab.UITabPage();
            this.gridAngles = new CPGridEX();
            this.tabDistances = new Janus.Windows.UI.Tab.UITabPage();
            this.gridDistances = new CPGridEX();
            this.tabElevationDiff = new Janus.Windows.UI.Tab.UITabPage();
            this.gridElevationDiff = new CPGridEX();
            ((System.ComponentModel.ISupportInitialize)(this.tabPage)).BeginInit();
            this.tabPage.SuspendLayout();
            this.tabAngles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAngles)).BeginInit();
            this.tabDistances.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDistances)).BeginInit();
            this.tabElevationDiff.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridElevationDiff)).BeginInit();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // tabPage
            // 
            resources.ApplyResources(this.tabPage, "tabPage");
            this.tabPage.BackColor = System.Drawing.Color.Transparent;
            this.tabPage.Name = "tabPage";
            this.tabPage.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.tabPage.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabAngles,
            this.tabDistances,
            this.tabElevationDiff});
            this.tabPage.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
            // 
            // tabAngles
            // 
            resources.ApplyResources(this.tabAngles, "tabAngles");
            this.tabAngles.Controls.Add(this.gridAngles);
            this.tabAngles.Name = "tabAngles";
            this.tabAngles.TabStop = true;
            // 
            // gridAngles
            // 
            resources.ApplyResources(this.gridAngles, "gridAngles");
            this.gridAngles.AlternatingColors = true;
            this.gridAngles.AutomaticSort = false;
            this.gridAngles.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridAngles.ConfigName = null;
            this.gridAngles.GroupByBoxVisible = false;
            this.gridAngles.Name = "gridAngles";
            this.gridAngles.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridAngles.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.gridAngles.RecordNavigator = true;
            this.gridAngles.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.SelectedIcons;
            this.gridAngles.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridAngles.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridAngles.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // tabDistances
            // 
            resources.ApplyResources(this.tabDistances, "tabDistances");
            this.tabDistances.Controls.Add(this.gridDistances);
            this.tabDistances.Name = "tabDistances";
            this.tabDistances.TabStop = true;
            // 
            // gridDistances
            // 
            resources.ApplyResources(this.gridDistances, "gridDistances");
            this.gridDistances.AlternatingColors = true;
            this.gridDistances.AutomaticSort = false;
            this.gridDistances.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridDistances.ConfigName = null;
            this.gridDistances.GroupByBoxVisible = false;
            this.gridDistances.Name = "gridDistances";
            this.gridDistances.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridDistances.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.gridDistances.RecordNavigator = true;
            this.gridDistances.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.SelectedIcons;
            this.gridDistances.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridDistances.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridDistances.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // tabElevationDiff
            // 
            resources.ApplyResources(this.tabElevationDiff, "tabElevationDiff");
            this.tabElevationDiff.Controls.Add(this.gridElevationDiff);
            this.tabElevationDiff.Name = "tabElevationDiff";
            this.tabElevationDiff.TabStop = true;
            // 
            // gridElevationDiff
            // 
            resources.ApplyResources(this.gridElevationDiff, "gridElevationDiff");
            this.gridElevationDiff.AlternatingColors = true;
            this.gridElevationDiff.AutomaticSort = false;
            this.gridElevationDiff.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridElevationDiff.ConfigName = null;
            this.gridElevationDiff.GroupByBoxVisible = false;
            this.gridElevationDiff.Name = "gridElevationDiff";
            this.gridElevationDiff.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridElevationDiff.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.gridElevationDiff.RecordNavigator = true;
            this.gridElevationDiff.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.SelectedIcons;
            this.gridElevationDiff.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridElevationDiff.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridElevationDiff.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // DlgPreliminaryCalculation
            // 
            this.AcceptButton = this.btCancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.tabPage);
            this.Controls.Add(this.btCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPreliminaryCalculation";
            this.Load += new System.EventHandler(this.DlgPreliminaryCalculation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabPage)).EndInit();
            this.tabPage.ResumeLayout(false);
            this.tabAngles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAngles)).EndInit();
            this.tabDistances.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDistances)).EndInit();
            this.tabElevationDiff.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridElevationDiff)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
