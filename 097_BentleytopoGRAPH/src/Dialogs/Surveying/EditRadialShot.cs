/*
 * Shows the stations of a radial-shot set in a list, the chosen station's properties in a side
 * panel, and that station's shots in a grid. On load the list is filled and the grid's columns are
 * built once against an empty collection. Choosing a station then rebinds the grid to its shots
 * and replaces the property panel. Selecting a station or grid rows raises PointsSelected with the
 * linked graph points. Callers can drive the selection back through SelectFirstStation,
 * SelectRadialShotPoint and SelectRadialShotStation. Column moves or resizes set a flag, and the
 * layout is saved for the radial-shot set when the grid loses focus.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.UI.Dock;
using System.Collections.Generic;

using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;

using SysaNix;
using CPControls;
using CPGraphic;
using CPGraphic.Document;
using TortaTix.Surveying;


namespace Bentley.topoGRAPH.Dialogs.Surveying
  {
  public class EditRadialShot : Bentley.topoGRAPH.Dialogs.DlgBasic.EditControlParent
    {
    /// <summary>
    /// Set by a column move or resize and cleared after a save, so
    /// SaveFieldBookGridExColumnsProperties writes nothing when the layout is unchanged.
    /// </summary>
    bool gridRadialShotsChanged = false;

    /// <summary>
    /// Supplies display settings such as units, precisions and axis notation, plus the project
    /// document that loads and saves grid layouts.
    /// </summary>
    CPGraphDocSurveyFieldBook fieldbookDoc;
    CPSurveyRadialShots radialShots;
    Bentley.topoGRAPH.EngineViewer.CPDocView docView;

    #region Designer generated code
    private System.ComponentModel.IContainer components;
    private Janus.Windows.UI.Dock.UIPanelManager panelManager;
    private Janus.Windows.UI.Dock.UIPanelGroup radialShotStationGroupPanel;
    private Janus.Windows.UI.Dock.UIPanelInnerContainer stationsListContainer;
    private CPControls.CPGridEX gridRadialShots;
    private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
    private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
    private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
    private Janus.Windows.UI.CommandBars.UICommand commandExportCSV;
    private Janus.Windows.UI.CommandBars.UIContextMenu gridRadialShotsContextMenu;
    private Janus.Windows.UI.CommandBars.UICommand commandExportCSV1;
    private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
    private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
    private ListBox stationListBox;
    private Janus.Windows.UI.Dock.UIPanel stationsList;
    private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
    private Janus.Windows.UI.CommandBars.UICommand commandReplaceCodes1;
    private Janus.Windows.UI.CommandBars.UICommand commandReport1;
    private Janus.Windows.UI.CommandBars.UICommand commandReplaceCodes;
    private Janus.Windows.UI.CommandBars.UICommand commandReport;
    private Janus.Windows.UI.CommandBars.UICommand commandReportRadialShots1;
    private Janus.Windows.UI.CommandBars.UICommand commandReportStation1;
    private Janus.Windows.UI.CommandBars.UICommand commandReportRadialShots;
    private Janus.Windows.UI.CommandBars.UICommand commandReportStation;
    private Janus.Windows.UI.CommandBars.UICommand Separator2;
    private Janus.Windows.UI.CommandBars.UICommand Separator1;
    private Janus.Windows.UI.CommandBars.UICommand commandSettings1;
    private Janus.Windows.UI.CommandBars.UICommand commandSettings;
    private Janus.Windows.UI.Dock.UIPanel propertyGrid;
    private Janus.Windows.UI.Dock.UIPanelInnerContainer propertyGridContainer;
    #endregion

    /// <summary>
    /// Raised with the graph points of the current selection, or with null when the grid has no
    /// selected rows; nothing is raised when no handler is attached.
    /// </summary>
    public event PointsSelectedEventHandler PointsSelected;

    public CPGridEX Grid { get { return gridRadialShots; } }

    /// <summary>
    /// Set only in stationListBox_SelectedIndexChanged, so it stays null until a station is chosen;
    /// the station report passes it on.
    /// </summary>
    public CPRadialShotStation SelectedStation { get; private set; }

    protected EditRadialShot()
      {
      InitializeComponent();
      }

    /// <summary>
    /// Only stores the documents and view; the list and grid are filled when the Load event runs.
    /// </summary>
    public EditRadialShot(CPGraphDocSurveyFieldBook doc, CPSurveyRadialShots rShots, Bentley.topoGRAPH.EngineViewer.CPDocView dView)
      {
      InitializeComponent();
      this.fieldbookDoc = doc;
      this.radialShots = rShots;

      this.docView = dView;
      }

		/// <summary>
		/// Fills the list, then builds the columns; adding items selects nothing, so the grid stays
		/// bound to an empty collection until a station is chosen.
		/// </summary>
		void EditRadialShot_Load(object sender, EventArgs e)
			{
			FillStationsListBox();
			CreateRadialShotsGrid();
			}

		void FillStationsListBox()
			{
			// The station objects themselves are the list items, so handlers cast them straight
			// back to CPRadialShotStation.
			stationListBox.DisplayMember = "Name";
			stationListBox.ValueMember = "Guid";

			foreach (CPRadialShotStation station in radialShots.Stations)
				{
				stationListBox.Items.Add(station);
				}
			}

		void stationListBox_SelectedIndexChanged(object sender, System.EventArgs e)
			{
			// The index becomes -1 when the selection is cleared, as SelectFirstStation does;
			// returning early leaves SelectedStation on the previous station.
			if (stationListBox.SelectedIndex == -1)
				return;

			CPRadialShotStation station = (CPRadialShotStation)stationListBox.Items[stationListBox.SelectedIndex];
			this.SelectedStation = station;
			FillStationProperties(station);
			FillRadialShotsGrid(station);

			if (this.PointsSelected != null)
				{
				List<CPGraphic.GraphObject.CPGraphPoint> points = new List<CPGraphic.GraphObject.CPGraphPoint>();
				// Listeners receive a one-element list holding the occupied station's own point
				// rather than its shots.
				points.Add((CPGraphic.GraphObject.CPGraphPoint)station.Reference);

				this.PointsSelected(points);
				}
			}

		void FillStationProperties(CPRadialShotStation station)
			{
			// A new property control is built on each selection and replaces the previous one in
			// the container.
			PGRadialShotStation pgStation = new PGRadialShotStation(this.fieldbookDoc.Settings, station, radialShots);

			propertyGridContainer.Controls.Clear();
			pgStation.Dock = DockStyle.Fill;
			propertyGridContainer.Controls.Add(pgStation);

			this.propertyGrid.Text = EditRadialShotsStrings.OccupiedStation;
			}

		public void CreateRadialShotsGrid()
			{
			// Binding an empty collection of the shot-point type lets RetrieveStructure create
			// columns from its properties, which the calls below then format or hide.
			CPSurveyRadialShotPointCollection emptyCollection = new CPSurveyRadialShotPointCollection();
			gridRadialShots.SetDataBinding(emptyCollection, null);
			gridRadialShots.RetrieveStructure();

			// Incremented after each shown column, so positions follow call order: Name 0,
			// Description 1, azimuth 2, distance 3, the two coordinates 4 and 5, Z 6.
			int columnIndex = 0;

			gridRadialShots.SetTextColumn("Name", EditRadialShotsStrings.Name, columnIndex++, 100, true, false, EditType.NoEdit);
			gridRadialShots.SetTextColumn("Description", EditRadialShotsStrings.Description, columnIndex++, 100, true, false, EditType.NoEdit);

      // Non-UTM sets show the measured azimuth and horizontal distance and hide the planar pair;
      // UTM sets do the reverse under the same captions.
      if (!this.radialShots.IsUTM)
        {
        gridRadialShots.SetAzimuthColumn("Azimuth", EditRadialShotsStrings.Azimuth, columnIndex++, 100, fieldbookDoc.Settings.AngularUnits, fieldbookDoc.Settings.AngularPrecision, true, false, EditType.NoEdit);
        gridRadialShots.SetDimensionColumn("HorizontalDistance", EditRadialShotsStrings.Distance, columnIndex++, 100, fieldbookDoc.Settings.LinearPrecision, true, false, EditType.NoEdit);

        gridRadialShots.HideColumn("PlanarAzimuth");
        gridRadialShots.HideColumn("PlanarDistance");
        }
      else
        {
        gridRadialShots.SetAzimuthColumn("PlanarAzimuth", EditRadialShotsStrings.Azimuth, columnIndex++, 100, fieldbookDoc.Settings.AngularUnits, fieldbookDoc.Settings.AngularPrecision, true, false, EditType.NoEdit);
        gridRadialShots.SetDimensionColumn("PlanarDistance", EditRadialShotsStrings.Distance, columnIndex++, 100, fieldbookDoc.Settings.LinearPrecision, true, false, EditType.NoEdit);

        gridRadialShots.HideColumn("Azimuth");
        gridRadialShots.HideColumn("HorizontalDistance");
        }

			// XYZ notation puts X before Y with abscissa and ordinate captions; otherwise Y comes
			// first as Northing and X as Easting.
			if (this.fieldbookDoc.Settings.AxisNotation == AxisNotation.XYZ)
        {
				gridRadialShots.SetDimensionColumn("X", SurveyStringTable.TextForAbscissa, columnIndex++, 100, this.fieldbookDoc.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
				gridRadialShots.SetDimensionColumn("Y", SurveyStringTable.TextForOrdinate, columnIndex++, 100, this.fieldbookDoc.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
        }
			else
        {
				gridRadialShots.SetDimensionColumn("Y", EditRadialShotsStrings.Northing, columnIndex++, 100, this.fieldbookDoc.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
				gridRadialShots.SetDimensionColumn("X", EditRadialShotsStrings.Easting, columnIndex++, 100, this.fieldbookDoc.Settings.CoordinatePrecision, true, false, EditType.NoEdit);
        }

			// Z is the only column given a TextBox edit type; every other formatted column is
			// NoEdit.
			gridRadialShots.SetDimensionColumn("Z", EditRadialShotsStrings.Elevation, columnIndex++, 100, this.fieldbookDoc.Settings.ElevationPrecision, true, false, EditType.TextBox);

			gridRadialShots.HideColumn("Point");
			gridRadialShots.HideColumn("HorizontalAngle");
			gridRadialShots.HideColumn("ElevDifference");
      gridRadialShots.HideColumn("PlanarAngle");

      gridRadialShots.HideColumn("EllipsoidalAzimuth");
      gridRadialShots.HideColumn("CounterClockwise");
      gridRadialShots.HideColumn("MeridianConvergence");
      gridRadialShots.HideColumn("PsiBack");
      gridRadialShots.HideColumn("PsiFore");
      gridRadialShots.HideColumn("ScaleFactor");
      gridRadialShots.HideColumn("SeaLevelDistance");
      gridRadialShots.HideColumn("HorizAngleStandardError");
      gridRadialShots.HideColumn("DistanceStandardError");
      gridRadialShots.HideColumn("DeltaElevStandardError");

      // The key is the set's Guid plus "_gridRadialShots", the same key the save uses, so each
      // radial-shot set keeps its own layout; applying it last overrides the defaults above.
      this.gridRadialShots.SetGridColumnsProperties(this.fieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.radialShots.Guid.ToString() + "_gridRadialShots"));
			}

		void FillRadialShotsGrid(CPRadialShotStation selectedStation)
			{
			// Binding is suspended while the source switches to the station's shots, then
			// EnsureVisible(0) scrolls to the first row.
			gridRadialShots.SuspendBinding();
			gridRadialShots.SetDataBinding(selectedStation.RadialShots, null);
			gridRadialShots.ResumeBinding();
			gridRadialShots.EnsureVisible(0);
			}

		void gridRadialShots_SelectionChanged(object sender, System.EventArgs e)
			{
			// Without a listener the selected rows are not read at all.
			if (this.PointsSelected == null)
				return;

			if (gridRadialShots.SelectedItems.Count == 0)
				{
				// An empty selection is reported as null, not as an empty list, so handlers must
				// accept null.
				this.PointsSelected(null);
				return;
				}
			
			List<CPGraphic.GraphObject.CPGraphPoint> points = new List<CPGraphic.GraphObject.CPGraphPoint>();
			foreach (GridEXSelectedItem item in gridRadialShots.SelectedItems)
				{
				GridEXRow row = item.GetRow();
				CPSurveyRadialShotPoint point = (CPSurveyRadialShotPoint)row.DataRow;
				// Rows whose DataRow is null carry no shot point and are skipped.
				if (point != null)
					{
					points.Add((CPGraphic.GraphObject.CPGraphPoint)point.Reference);
					}
				}

			this.PointsSelected(points);
			}

		public void SelectFirstStation()
			{			
			// Needs at least one station in the list. Clearing first makes index 0 a real change,
			// so SelectedIndexChanged loads the first station even if it was already selected.
			stationListBox.ClearSelected();
			stationListBox.SetSelected(0, true);
			stationListBox.SelectedIndex = 0;
			}

		public void SelectRadialShotPoint(CPSurveyRadialShotPoint point)
			{
			// Shots are matched by Guid in each station's collection, and the grid row is then
			// matched by Guid as well.
			gridRadialShots.ClearCellSelection();

			for (int i = 0; i < stationListBox.Items.Count; i++)
				{
				CPRadialShotStation station = (CPRadialShotStation)stationListBox.Items[i];
				CPSurveyRadialShotPoint searchedPoint = station.RadialShots.Find(point.Guid);
				
				if (searchedPoint != null)
					{
					// Setting SelectedIndex raises SelectedIndexChanged synchronously, which
					// rebinds the grid to this station before its rows are scanned below.
					if (i != stationListBox.SelectedIndex)
						{
						this.stationListBox.SelectedIndex = i;
						}

					foreach (GridEXRow row in gridRadialShots.GetRows())
						{
						CPSurveyRadialShotPoint rsPoint = (CPSurveyRadialShotPoint)row.DataRow;
						
						if (searchedPoint.Guid == rsPoint.Guid)
							{
							// EnsureVisible scrolls the row into view, then setting Row makes it
							// the current row.
							gridRadialShots.EnsureVisible(row.Position);
							gridRadialShots.Row = row.Position;
							break;
							}
						}
					}
				}
			}

		public void SelectRadialShotStation(CPRadialShotStation station)
			{
			// A station that is not listed gives -1 and nothing changes; an already selected
			// station is skipped, so its shots are not reloaded.
			int ix = stationListBox.Items.IndexOf(station);

			if (ix != -1 && ix != stationListBox.SelectedIndex)
				{
				stationListBox.SelectedIndex = ix;
				}
			}

		private void commandExportCSV_Click(object sender, CommandEventArgs e)
			{
			string filePath = null;
			this.gridRadialShots.ExportToCSV(ref filePath);
			}

    private void commandReplaceCodes_Click(object sender, CommandEventArgs e)
      {
      // Only a Yes answer continues. The codes come from the application-wide surveying settings,
      // and the field book is marked changed only when the replacement reports true.
      DialogResult result = CPUserMessage.ShowQuestion(CPTG3DStrings.Want_to_replace_codes, "", null);
      if (result != DialogResult.Yes)
        {
        return;
        }

      if (this.radialShots.ReplaceDescriptionCodes(AppCfg.Instance.AppSettings.SurveyingSettings.DescriptionCodes))
        {
        this.fieldbookDoc.Changed = true;
        }
      }

		private void commandReportRadialShots_Click(object sender, CommandEventArgs e)
			{
			// Reports the whole radial-shot set; the station report below passes SelectedStation,
			// which is null until a station is chosen.
			Bentley.topoGRAPH.Reporting.DlgReportingPreview report = 
				new Bentley.topoGRAPH.Reporting.DlgReportingPreview(
				this.fieldbookDoc, 
				this.radialShots, 
				Bentley.topoGRAPH.Reporting.CPReportType.RadialShots, 
				this);

			report.ShowDialog();
			}

    private void commandReportStation_Click(object sender, CommandEventArgs e)
      {
      Bentley.topoGRAPH.Reporting.DlgReportingPreview report =
        new Bentley.topoGRAPH.Reporting.DlgReportingPreview(
        this.fieldbookDoc,
        this.SelectedStation,
        Bentley.topoGRAPH.Reporting.CPReportType.ContextRadialShots,
        this);

      report.ShowDialog();
      }
		
    private void commandSettings_Click(object sender, CommandEventArgs e)
      {
      // Opens on the field-book page with the field book's and project's settings, and is disposed
      // once it closes.
      DlgSurveyingOptions dontShowDlg = new DlgSurveyingOptions(
        this.fieldbookDoc.Settings,
        this.fieldbookDoc.CurrentProjectDoc.Settings,
        this.docView.GraphViewPlan, true, true, true, false);

      dontShowDlg.InitialPage = DocInfoType.Fieldbook;
      dontShowDlg.ShowDialog();
      dontShowDlg.Dispose();
      }

		/// <summary>
		/// Saves only when flagged and then clears the flag, so repeated focus loss writes the
		/// layout once.
		/// </summary>
		void SaveFieldBookGridExColumnsProperties()
			{
			if (this.gridRadialShotsChanged)
				{
				this.fieldbookDoc.CurrentProjectDoc.SaveGridExColumnsProperties(this.radialShots.Guid.ToString() + "_gridRadialShots", this.gridRadialShots.GetGridColumnsProperties());
				this.gridRadialShotsChanged = false;
				}
			}

		/// <summary>
		/// Moves and resizes only mark the layout dirty; the save waits for the grid's Leave event.
		/// </summary>
		private void gridRadialShots_ColumnMoved(object sender, ColumnActionEventArgs e)
			{
			this.gridRadialShotsChanged = true;
			}

		private void gridRadialShots_SizingColumn(object sender, SizingColumnEventArgs e)
			{
			this.gridRadialShotsChanged = true;
			}

		private void gridRadialShots_Leave(object sender, EventArgs e)
			{
			SaveFieldBookGridExColumnsProperties();
			}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
			{
			// Managed parts are released only when disposing is true; components holds the panel
			// and command managers created with this container.
			if( disposing )
				{
				if (components != null) 
					{
					components.Dispose();
					}
				}
			base.Dispose( disposing );
			}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRadialShot));
			this.panelManager = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
			this.radialShotStationGroupPanel = new Janus.Windows.UI.Dock.UIPanelGroup();
			this.stationsList = new Janus.Windows.UI.Dock.UIPanel();
			this.stationsListContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.stationListBox = new System.Windows.Forms.ListBox();
			this.propertyGrid = new Janus.Windows.UI.Dock.UIPanel();
			this.propertyGridContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
			this.gridRadialShots = new CPControls.CPGridEX();
			this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.gridRadialShotsContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandExportCSV1 = new Janus.Windows.UI.CommandBars.UICommand("commandExportCSV");
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.commandReplaceCodes1 = new Janus.Windows.UI.CommandBars.UICommand("commandReplaceCodes");
			this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
			this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandSettings1 = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
			this.commandExportCSV = new Janus.Windows.UI.CommandBars.UICommand("commandExportCSV");
			this.commandReplaceCodes = new Janus.Windows.UI.CommandBars.UICommand("commandReplaceCodes");
			this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
			this.commandReportRadialShots1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportRadialShots");
			this.commandReportStation1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportStation");
			this.commandReportRadialShots = new Janus.Windows.UI.CommandBars.UICommand("commandReportRadialShots");
			this.commandReportStation = new Janus.Windows.UI.CommandBars.UICommand("commandReportStation");
			this.commandSettings = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			((System.ComponentModel.ISupportInitialize)(this.panelManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radialShotStationGroupPanel)).BeginInit();
			this.radialShotStationGroupPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.stationsList)).BeginInit();
			this.stationsList.SuspendLayout();
			this.stationsListContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
			this.propertyGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRadialShots)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridRadialShotsContextMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
			this.TopRebar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelManager
			// 
			this.panelManager.ContainerControl = this;
			this.panelManager.DefaultPanelSettings.AutoHideButtonVisible = ((bool)(resources.GetObject("panelManager.DefaultPanelSettings.AutoHideButtonVisible")));
			this.panelManager.DefaultPanelSettings.BorderCaption = ((bool)(resources.GetObject("panelManager.DefaultPanelSettings.BorderCaption")));
			this.panelManager.DefaultPanelSettings.CaptionHeight = ((int)(resources.GetObject("panelManager.DefaultPanelSettings.CaptionHeight")));
			this.panelManager.DefaultPanelSettings.CaptionVisible = ((bool)(resources.GetObject("panelManager.DefaultPanelSettings.CaptionVisible")));
			this.panelManager.DefaultPanelSettings.CloseButtonVisible = ((bool)(resources.GetObject("panelManager.DefaultPanelSettings.CloseButtonVisible")));
			resources.ApplyResources(this.panelManager, "panelManager");
			this.panelManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.panelManager.TabbedMdiSettings.AllowDrag = ((bool)(resources.GetObject("panelManager.TabbedMdiSettings.AllowDrag")));
			this.panelManager.TabbedMdiSettings.MaxTabSize = ((int)(resources.GetObject("panelManager.TabbedMdiSettings.MaxTabSize")));
			this.panelManager.TabbedMdiSettings.ShowCloseButton = ((bool)(resources.GetObject("panelManager.TabbedMdiSettings.ShowCloseButton")));
			this.panelManager.TabbedMdiSettings.TabCaptionTrimming = ((System.Drawing.StringTrimming)(resources.GetObject("panelManager.TabbedMdiSettings.TabCaptionTrimming")));
			this.panelManager.TabbedMdiSettings.UseFormIcons = ((bool)(resources.GetObject("panelManager.TabbedMdiSettings.UseFormIcons")));
			this.panelManager.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
			this.radialShotStationGroupPanel.Id = new System.Guid("09716d83-6750-46ca-bef6-c2a4b98e135c");
			this.radialShotStationGroupPanel.StaticGroup = true;
			this.stationsList.Id = new System.Guid("3324c446-8bf1-4b36-8c46-aba23287c988");
			this.radialShotStationGroupPanel.Panels.Add(this.stationsList);
			this.propertyGrid.Id = new System.Guid("19dcd938-b539-4fe2-be33-b8d35f0a4380");
			this.radialShotStationGroupPanel.Panels.Add(this.propertyGrid);
			this.panelManager.Panels.Add(this.radialShotStationGroupPanel);
			// 
			// Design Time Panel Info:
			// 
			this.panelManager.BeginPanelInfo();
			this.panelManager.AddDockPanelInfo(new System.Guid("09716d83-6750-46ca-bef6-c2a4b98e135c"), Janus.Windows.UI.Dock.PanelGroupStyle.Default, Janus.Windows.UI.Dock.PanelDockStyle.Left, true, new System.Drawing.Size(198, 483), true);
			this.panelManager.AddDockPanelInfo(new System.Guid("3324c446-8bf1-4b36-8c46-aba23287c988"), new System.Guid("09716d83-6750-46ca-bef6-c2a4b98e135c"), 206, true);
			this.panelManager.AddDockPanelInfo(new System.Guid("19dcd938-b539-4fe2-be33-b8d35f0a4380"), new System.Guid("09716d83-6750-46ca-bef6-c2a4b98e135c"), 204, true);
			this.panelManager.AddFloatingPanelInfo(new System.Guid("09716d83-6750-46ca-bef6-c2a4b98e135c"), Janus.Windows.UI.Dock.PanelGroupStyle.Default, true, new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panelManager.AddFloatingPanelInfo(new System.Guid("3324c446-8bf1-4b36-8c46-aba23287c988"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panelManager.AddFloatingPanelInfo(new System.Guid("d2118346-b76a-4f89-ab58-46a39f1517ec"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panelManager.AddFloatingPanelInfo(new System.Guid("19dcd938-b539-4fe2-be33-b8d35f0a4380"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
			this.panelManager.EndPanelInfo();
			// 
			// radialShotStationGroupPanel
			// 
			this.radialShotStationGroupPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
			resources.ApplyResources(this.radialShotStationGroupPanel, "radialShotStationGroupPanel");
			this.radialShotStationGroupPanel.Name = "radialShotStationGroupPanel";
			// 
			// stationsList
			// 
			this.stationsList.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
			this.stationsList.InnerContainer = this.stationsListContainer;
			resources.ApplyResources(this.stationsList, "stationsList");
			this.stationsList.Name = "stationsList";
			// 
			// stationsListContainer
			// 
			this.stationsListContainer.Controls.Add(this.stationListBox);
			resources.ApplyResources(this.stationsListContainer, "stationsListContainer");
			this.stationsListContainer.Name = "stationsListContainer";
			// 
			// stationListBox
			// 
			resources.ApplyResources(this.stationListBox, "stationListBox");
			this.stationListBox.FormattingEnabled = true;
			this.stationListBox.Name = "stationListBox";
			this.stationListBox.SelectedIndexChanged += new System.EventHandler(this.stationListBox_SelectedIndexChanged);
			// 
			// propertyGrid
			// 
			this.propertyGrid.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
			this.propertyGrid.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
			this.propertyGrid.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.propertyGrid.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
			this.propertyGrid.InnerContainer = this.propertyGridContainer;
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.propertyGrid.Name = "propertyGrid";
			// 
			// propertyGridContainer
			// 
			resources.ApplyResources(this.propertyGridContainer, "propertyGridContainer");
			this.propertyGridContainer.Name = "propertyGridContainer";
			// 
			// gridRadialShots
			// 
			this.gridRadialShots.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridRadialShots.AlternatingColors = true;
			this.gridRadialShots.AutomaticSort = false;
			this.gridRadialShots.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.gridRadialShots.ConfigName = null;
			this.commandManager.SetContextMenu(this.gridRadialShots, this.gridRadialShotsContextMenu);
			resources.ApplyResources(this.gridRadialShots, "gridRadialShots");
			this.gridRadialShots.GroupByBoxVisible = false;
			this.gridRadialShots.HideSelection = Janus.Windows.GridEX.HideSelection.WithoutFocus;
			this.gridRadialShots.KeepRowSettings = true;
			this.gridRadialShots.Name = "gridRadialShots";
			this.gridRadialShots.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.MoveToNextCell;
			this.gridRadialShots.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
			this.gridRadialShots.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
			this.gridRadialShots.RecordNavigator = true;
			this.gridRadialShots.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
			this.gridRadialShots.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridRadialShots.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
			this.gridRadialShots.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.gridRadialShots.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridRadialShots_ColumnMoved);
			this.gridRadialShots.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridRadialShots_SizingColumn);
			this.gridRadialShots.SelectionChanged += new System.EventHandler(this.gridRadialShots_SelectionChanged);
			this.gridRadialShots.Leave += new System.EventHandler(this.gridRadialShots_Leave);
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
            this.commandExportCSV,
            this.commandReplaceCodes,
            this.commandReport,
            this.commandReportRadialShots,
            this.commandReportStation,
            this.commandSettings});
			this.commandManager.ContainerControl = this;
			this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.gridRadialShotsContextMenu});
			this.commandManager.EditContextMenu.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.ImageList")));
			this.commandManager.EditContextMenu.Key = resources.GetString("commandManager.EditContextMenu.Key");
			this.commandManager.EditContextMenu.LargeImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("commandManager.EditContextMenu.LargeImageList")));
			this.commandManager.Id = new System.Guid("4b0f6a7c-d888-4776-8a89-2e24c8148038");
			this.commandManager.LeftRebar = this.LeftRebar1;
			this.commandManager.RightRebar = this.RightRebar1;
			this.commandManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManager.TopRebar = this.TopRebar1;
			this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			// 
			// gridRadialShotsContextMenu
			// 
			this.gridRadialShotsContextMenu.CommandManager = this.commandManager;
			this.gridRadialShotsContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandExportCSV1});
			resources.ApplyResources(this.gridRadialShotsContextMenu, "gridRadialShotsContextMenu");
			// 
			// commandExportCSV1
			// 
			resources.ApplyResources(this.commandExportCSV1, "commandExportCSV1");
			this.commandExportCSV1.Name = "commandExportCSV1";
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
            this.commandReplaceCodes1,
            this.Separator2,
            this.commandReport1,
            this.Separator1,
            this.commandSettings1});
			this.toolBar.FullRow = true;
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Name = "toolBar";
			this.toolBar.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			this.toolBar.Wrappable = Janus.Windows.UI.InheritableBoolean.True;
			// 
			// commandReplaceCodes1
			// 
			resources.ApplyResources(this.commandReplaceCodes1, "commandReplaceCodes1");
			this.commandReplaceCodes1.Name = "commandReplaceCodes1";
			// 
			// Separator2
			// 
			this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator2, "Separator2");
			this.Separator2.Name = "Separator2";
			// 
			// commandReport1
			// 
			resources.ApplyResources(this.commandReport1, "commandReport1");
			this.commandReport1.Name = "commandReport1";
			// 
			// Separator1
			// 
			this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator1, "Separator1");
			this.Separator1.Name = "Separator1";
			// 
			// commandSettings1
			// 
			resources.ApplyResources(this.commandSettings1, "commandSettings1");
			this.commandSettings1.Name = "commandSettings1";
			// 
			// commandExportCSV
			// 
			resources.ApplyResources(this.commandExportCSV, "commandExportCSV");
			this.commandExportCSV.Name = "commandExportCSV";
			this.commandExportCSV.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandExportCSV_Click);
			// 
			// commandReplaceCodes
			// 
			resources.ApplyResources(this.commandReplaceCodes, "commandReplaceCodes");
			this.commandReplaceCodes.Name = "commandReplaceCodes";
			this.commandReplaceCodes.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReplaceCodes_Click);
			// 
			// commandReport
			// 
			this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandReportRadialShots1,
            this.commandReportStation1});
			resources.ApplyResources(this.commandReport, "commandReport");
			this.commandReport.Name = "commandReport";
			// 
			// commandReportRadialShots1
			// 
			resources.ApplyResources(this.commandReportRadialShots1, "commandReportRadialShots1");
			this.commandReportRadialShots1.Name = "commandReportRadialShots1";
			// 
			// commandReportStation1
			// 
			resources.ApplyResources(this.commandReportStation1, "commandReportStation1");
			this.commandReportStation1.Name = "commandReportStation1";
			// 
			// commandReportRadialShots
			// 
			resources.ApplyResources(this.commandReportRadialShots, "commandReportRadialShots");
			this.commandReportRadialShots.Name = "commandReportRadialShots";
			this.commandReportRadialShots.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportRadialShots_Click);
			// 
			// commandReportStation
			// 
			resources.ApplyResources(this.commandReportStation, "commandReportStation");
			this.commandReportStation.Name = "commandReportStation";
			this.commandReportStation.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportStation_Click);
			// 
			// commandSettings
			// 
			resources.ApplyResources(this.commandSettings, "commandSettings");
			this.commandSettings.Name = "commandSettings";
			this.commandSettings.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSettings_Click);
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
			this.TopRebar1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			// 
			// EditRadialShot
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridRadialShots);
			this.Controls.Add(this.radialShotStationGroupPanel);
			this.Controls.Add(this.TopRebar1);
			this.Name = "EditRadialShot";
			this.Load += new System.EventHandler(this.EditRadialShot_Load);
			((System.ComponentModel.ISupportInitialize)(this.panelManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radialShotStationGroupPanel)).EndInit();
			this.radialShotStationGroupPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.stationsList)).EndInit();
			this.stationsList.ResumeLayout(false);
			this.stationsListContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
			this.propertyGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridRadialShots)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridRadialShotsContextMenu)).EndInit();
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
