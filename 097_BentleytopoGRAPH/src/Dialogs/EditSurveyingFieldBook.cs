/*
 * A docked editor for one survey field book document: a tree of sessions and their stations, a
 * grid of the selected session's stations or of the selected station's sighted points, and a
 * property panel for the selected tree object. Load builds both grids, loads the equipment
 * catalogue and fills the tree; selecting a node then runs treeviewSessions_AfterSelect, which
 * decides which grid is shown, rebinds it and swaps the property panel. Each tree object's
 * property grid is kept in propertyGrids under its Guid, so tree changes must add or remove
 * entries in step. Edits set fieldbookDoc.Changed and redraw docView's plan view. Undo goes
 * through three routes (grid, property grid, station add/delete), and the actual undo or redo is
 * left to the host through UndoEvent and RedoEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bentley.topoGRAPH.Controls;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.Dialogs.Surveying;
using Bentley.topoGRAPH.EngineViewer;
using SysaNix;
using CPControls;
using CPControls.UndoRedo;
using TortaTix.Surveying;
using CPGraphic;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using VisualHint.SmartPropertyGrid;
using CPEquipmentCollection = TortaTix.Surveying.CPEquipmentCollection;
using CPSurveyStationCollection = TortaTix.Surveying.CPSurveyStationCollection;
using Bentley.topoGRAPH.Reporting;
using TortaTix.Surveying;

namespace Bentley.topoGRAPH.Dialogs
{
    /// <summary>
    /// Control para a tela de edição do fieldbook.
    /// </summary>
    public partial class EditSurveyingFieldBook : EditControlParent
    {
        /// <summary>
        /// Evento de desfazer da janela. Aciona os undos de acordo com a aba que a janela está sendo editada.
        /// </summary>
        public new event UndoEventHandler UndoEvent;
        /// <summary>
        /// Evento de refazer da janela. Aciona os redos de acordo com a aba que a janela está sendo editada.
        /// </summary>
        public new event RedoEventHandler RedoEvent;

        /// <summary>
        /// Evento utilizado para salvar os undos do grid.
        /// </summary>
        public new event PushGridEventHandler PushGridEvent;
        /// <summary>
        /// Evento que faz o Push do PropertyGrid.
        /// </summary>
        public event PushPropertyGridEventHandler PushPropertyGridEvent;
        /// <summary>
        /// Evento que faz o Push dos undos relacionados ao Data Document.
        /// </summary>
        public new event PushBasicUndoEventHandler PushBasicUndoEvent;

        /// <summary>
        /// The document being edited; its sessions, stations and sighted points are bound straight
        /// into the grids, so grid edits change it directly.
        /// </summary>
        private CPGraphDocSurveyFieldBook fieldbookDoc;
        /// <summary>
        /// View whose GraphViewPlan is redrawn after almost every edit so the plan reflects the
        /// field book.
        /// </summary>
        private CPDocView docView;
        /// <summary>
        /// Lista com os equipamentos utilizados na fieldbook.
        /// </summary>
        private CPEquipmentCollection equipmentList;

        /// <summary>
        /// One property grid per session or station, keyed by the object's Guid. ShowPropertyGrid
        /// looks entries up with the indexer, so a missing entry throws, and Dictionary.Add throws
        /// if the same Guid is registered twice.
        /// </summary>
        private Dictionary<Guid, PropertyGrids.CPMetaPropertyGrid> propertyGrids;
        /// <summary>
        /// True only while FillSightedPointsGrid rebinds the grid, so
        /// gridSightedPoints_SelectionChanged does not pre-fill a new row from a previous one
        /// during the rebinding.
        /// </summary>
        private bool fillingSightedPointsGrid;

        /// <summary>
        /// These two fields hold the grid created most recently; the event handlers use the sender,
        /// not these fields.
        /// </summary>
        Surveying.PGSurveySession pgSession;
        Surveying.PGSurveyStation pgStation;

        /// <summary>
        /// Estação selecionada.
        /// </summary>
        public CPSurveyStation SelectedStation { get; private set; }

        /// <summary>
        /// Grid de pontos visados.
        /// </summary>
        public CPGridEX Grid { get { return this.gridSightedPoints; } }

        /// <summary>
        /// Colunas do grid de pontos visados.
        /// </summary>
        public List<GridEXColumn> GridSightedPointsProperties { get; set; }

        /// <summary>
        /// Colunas do grid de estações.
        /// </summary>
        public List<GridEXColumn> GridStationProperties { get; set; }

        /// <summary>
        /// Flag que indica se o form de edição está sendo aberto.
        /// É utiilzado para que algumas operações de refresh do form nao sejam executadas.
        /// </summary>
        private bool loadingForm = true;

        /// <summary>
        /// Runs only InitializeComponent, so fieldbookDoc, docView and propertyGrids stay null;
        /// Load returns early in design mode before touching them.
        /// </summary>
        protected EditSurveyingFieldBook()
        {
            InitializeComponent();
        }

        /// <summary>
        /// propertyGrids must exist before Load, because PopulateSessionTreeView adds one entry per
        /// session and station.
        /// </summary>
        public EditSurveyingFieldBook(CPGraphDocSurveyFieldBook fbDoc, CPDocView dView)
        {
            InitializeComponent();

            this.propertyGrids = new Dictionary<Guid, PropertyGrids.CPMetaPropertyGrid>();
            this.fieldbookDoc = fbDoc;
            this.docView = dView;
            this.Text = "Stations of '" + fbDoc.Name + "'";
        }

        /// <summary>
        /// Método de load para o form de edição do fieldbook.
        /// </summary>
        private void EditSurveyingFieldBook_Load(object sender, EventArgs e)
        {
            // In design mode there is no document, so none of the setup below can run.
            if (this.DesignMode)
                return;
            
            // Cria e configura os grids de fieldbook e sightedpoints
            CreateStationsGrid();
            // Both grids are set up before the tree is filled, because PopulateSessionTreeView
            // selects the first node, which fires AfterSelect and binds and shows one of these
            // grids.
            CreateSightedpointsGrid();

            // Carrega o catalogo de equipamentos
            this.equipmentList = CPEquipmentCollection.Load(AppCfg.Instance.EquipmentFilePath);
            // The catalogue must be complete before PopulateSessionTreeView, since each session's
            // property grid receives equipmentList and the session's own equipment should be found
            // in it.
            this.CheckIfEquipmentExists();

            PopulateSessionTreeView();

            // Run after the property grids exist, so that locking can also disable each of them.
            this.AllowEdit();
            
            // Desativa os botões de undo e redo, dessa janela, pois a inicialização do form nao
            // nao utiliza undo e redo.
            commandUndo.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            // Undo and Redo start disabled; the host enables them later through
            // CheckUndoRedoButtons.
            commandRedo.Enabled = Janus.Windows.UI.InheritableBoolean.False;

            // From here on, column visibility changes count as user layout changes.
            loadingForm = false;
        }

        /// <summary>
        /// Disables editing on the grids when there is at least one Traverse or Radial shots observation.
        /// </summary>
        private void AllowEdit()
        {
            // Locking happens as soon as either collection has one item. The method never
            // re-enables anything, so once locked the editor stays locked for the life of the
            // control.
            if (this.fieldbookDoc.Traverses.Count > 0 || this.fieldbookDoc.RadialShots.Count > 0)
            {
                this.gridSightedPoints.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
                this.gridStation.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
                foreach (PropertyGrids.CPMetaPropertyGrid pg in this.propertyGrids.Values)
                    pg.Enabled = false;
            }
        }

        #region Configuração dos grids
        /// <summary>
        /// Configura o grid de estações.
        /// </summary>
        private void CreateStationsGrid()
        {
            // Binding an empty collection lets RetrieveStructure build the columns from the item
            // type before any session's stations are bound.
            CPSurveyStationCollection list = new CPSurveyStationCollection();

            this.GridStationProperties = new List<GridEXColumn>();

            gridStation.SetDataBinding(list, null);
            gridStation.RetrieveStructure();

            // position increments per column, so the order of these calls sets the default column
            // order from 0 to 6.
            int position = 0;

            // All station columns use EditType.NoEdit, so the station grid only displays values.
            this.GridStationProperties.Add(gridStation.SetTextColumn("Name", EditSurveyingFieldBookStrings.Name, position++, 100, true, false, EditType.NoEdit));
            this.GridStationProperties.Add(gridStation.SetTextColumn("Description", EditSurveyingFieldBookStrings.Description, position++, 100, true, false, EditType.NoEdit));
            // Coordinate columns use the document's coordinate precision; Z and instrument height
            // below use the elevation precision.
            this.GridStationProperties.Add(gridStation.SetDimensionColumn("X", "X", position++, 100, this.fieldbookDoc.Settings.CoordinatePrecision, true, false, EditType.NoEdit));
            this.GridStationProperties.Add(gridStation.SetDimensionColumn("Y", "Y", position++, 100, this.fieldbookDoc.Settings.CoordinatePrecision, true, false, EditType.NoEdit));
            this.GridStationProperties.Add(gridStation.SetDimensionColumn("Z", "Z", position++, 100, this.fieldbookDoc.Settings.ElevationPrecision, true, false, EditType.NoEdit));
            this.GridStationProperties.Add(gridStation.SetDimensionColumn("InstrumentHeight", EditSurveyingFieldBookStrings.Instrument_Height, position++, 100, this.fieldbookDoc.Settings.ElevationPrecision, true, false, EditType.NoEdit));
            this.GridStationProperties.Add(gridStation.SetAzimuthColumn("BackAzimuth", EditSurveyingFieldBookStrings.Back_Azimuth, position++, 100, this.fieldbookDoc.Settings.AngularUnits, this.fieldbookDoc.Settings.AngularPrecision, true, false, EditType.NoEdit));
            // These two properties stay in the column list but hidden; they are still added to
            // GridStationProperties so the saved layout can be matched against them.
            GridStationProperties.Add(this.gridStation.HideColumn("Point"));
            GridStationProperties.Add(this.gridStation.HideColumn("PGInstrumentHeight"));

            // The layout saved under the key formed from the field book Guid plus "_gridStation"
            // is reapplied over the defaults, so user moves and widths survive between sessions of
            // the editor.
            this.gridStation.SetGridColumnsProperties(this.fieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.fieldbookDoc.Guid.ToString() + "_gridStation"), GridStationProperties);

            // Hidden until a session node is selected in the tree.
            gridStation.Visible = false;

            // Before a grid undo or redo, the tree is moved to the station the action belongs to;
            // see gridUndoRedo_OnBeforeUndoRedo.
            this.gridStation.UndoManager.OnBeforeUndoRedo += gridUndoRedo_OnBeforeUndoRedo;
            // Each grid edit that records undo also raises PushGridEvent to the host through
            // GridPush.
            this.gridStation.PushUndoEvent += GridPush;
        }

        /// <summary>
        /// Configura o grid de pontos visados.
        /// </summary>
        private void CreateSightedpointsGrid()
        {
            // Same empty-binding step as the station grid, here with the sighted point collection
            // type.
            CPSurveySightedPointTSCollection list = new CPSurveySightedPointTSCollection();

            this.GridSightedPointsProperties = new List<GridEXColumn>();

            gridSightedPoints.SetDataBinding(list, null);
            gridSightedPoints.RetrieveStructure();

            int position = 0;

            // The sight type names feed a drop-down list column, so the user picks from the enum
            // values instead of typing them.
            var sightTypeNames = CPSurveySightedPoint.GetSightTypeNames();
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetDropDownListColumn("TypeOfSight", 
                    EditSurveyingFieldBookStrings.Type, 
                    position++, 
                    100, 
                    CPEnumHelper<SightType>.DictionaryToObjects(sightTypeNames), 
                    true, false));
            // Unlike the station grid, these columns keep the default edit type and can be typed
            // into.
            this.GridSightedPointsProperties.Add(this.gridSightedPoints.SetTextColumn("Name", EditSurveyingFieldBookStrings.Name, position++, 100, true, false));
            this.GridSightedPointsProperties.Add(this.gridSightedPoints.SetTextColumn("Description", EditSurveyingFieldBookStrings.Description, position++, 100, true, false));

            var readingTypeNames = CPSurveySightedPoint.GetReadingTypeNames();
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetDropDownListColumn("TypeOfReading", 
                    EditSurveyingFieldBookStrings.Reading, 
                    position++, 
                    100, 
                    CPEnumHelper<ReadingType>.DictionaryToObjects(readingTypeNames), 
                    true, false));

            // The four angle columns are first built with the document's angular unit; AfterSelect
            // rebuilds them with the unit of the selected session's equipment.
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetAngleColumn("DirectHorizontalAngle", 
                    EditSurveyingFieldBookStrings.Direct_Hor_Angle, 
                    position++, 
                    100, 
                    this.fieldbookDoc.Settings.AngularUnits, 
                    this.fieldbookDoc.Settings.AngularPrecision, 
                    true, false));
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetAngleColumn("ReverseHorizontalAngle", 
                    EditSurveyingFieldBookStrings.Reverse_Hor_Angle, 
                    position++, 
                    100, 
                    this.fieldbookDoc.Settings.AngularUnits, 
                    this.fieldbookDoc.Settings.AngularPrecision, 
                    false, true));
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetAngleColumn("DirectVerticalAngle", 
                    EditSurveyingFieldBookStrings.Direct_Vert_Angle, 
                    position++, 
                    100, 
                    this.fieldbookDoc.Settings.AngularUnits, 
                    this.fieldbookDoc.Settings.AngularPrecision, 
                    true, false));
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetAngleColumn("ReverseVerticalAngle", 
                    EditSurveyingFieldBookStrings.Reverse_Vert_Angle, 
                    position++, 
                    100, 
                    this.fieldbookDoc.Settings.AngularUnits, 
                    this.fieldbookDoc.Settings.AngularPrecision, 
                    false, true));

            // Height and distance columns use the document's linear precision and a width of 80.
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetDimensionColumn("SignalHeight", 
                    EditSurveyingFieldBookStrings.Signal_Height, 
                    position++, 
                    80, 
                    this.fieldbookDoc.Settings.LinearPrecision, 
                    true, false));
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetDimensionColumn("SlopeDistance", 
                    EditSurveyingFieldBookStrings.Slope_Distance, 
                    position++, 
                    80, 
                    this.fieldbookDoc.Settings.LinearPrecision, 
                    true, true));
            this.GridSightedPointsProperties.Add(
                this.gridSightedPoints.SetDimensionColumn("HorizontalDistance", 
                    EditSurveyingFieldBookStrings.Horiz_Distance, 
                    position++, 
                    80, 
                    this.fieldbookDoc.Settings.LinearPrecision, 
                    true, true));

            // EC and DHxC are read-only calculated columns, filled by SetEC and SetDHxC when the
            // grid is filled or a cell changes.
            this.GridSightedPointsProperties.Add(this.gridSightedPoints.SetTextColumn("EC", EditSurveyingFieldBookStrings.EC, position++, 30, false, true, EditType.NoEdit));
            this.GridSightedPointsProperties.Add(this.gridSightedPoints.SetTextColumn("DHxC", EditSurveyingFieldBookStrings.DHxC, position++, 30, false, true, EditType.NoEdit));

            // Restores the saved sighted point layout under the key formed from the field book
            // Guid plus "_gridSightedPoints".
            this.gridSightedPoints.SetGridColumnsProperties(this.fieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.fieldbookDoc.Guid.ToString() + "_gridSightedPoints"), GridSightedPointsProperties);

            // Hidden until a station node is selected.
            gridSightedPoints.Visible = false;

            this.gridSightedPoints.UndoManager.OnBeforeUndoRedo += gridUndoRedo_OnBeforeUndoRedo;
            this.gridSightedPoints.PushUndoEvent += GridPush;
        }
        #endregion

        /// <summary>
        /// Checa os equipamentos existentes nas sessoes. Caso encontre algum que nao está na lista,
        /// adiciona.
        /// </summary>
        private void CheckIfEquipmentExists()
        {
            // Runs once per session; each session's equipment missing from the catalogue
            // (FindByGuid returns null) is added.
            foreach (CPSurveySession session in this.fieldbookDoc.SurveySessions)
            {
                // Procura o equipamento na lista de equipamentos cadastrados (catálogo)
                CPEquipment tempEquip;
                // The catalogue file is saved right after each addition, so two sessions with
                // unknown equipment write the file twice.
                if(this.equipmentList.FindByGuid(session.Equipment.Guid) == null)
                {
                    tempEquip = session.Equipment;
                    this.equipmentList.Add(tempEquip);
                    this.equipmentList.Save(AppCfg.Instance.EquipmentFilePath);
                }
            }
        }

        #region Populando o Treeview
        /// <summary>
        /// Cria uma estrutura de nós para armazenar as sessões da fieldbook e suas estações.
        /// </summary>
        private void PopulateSessionTreeView()
        {
            try
            {
                TreeNode sessionNode, stationNode;
                foreach (CPSurveySession session in fieldbookDoc.SurveySessions)
                {
                    // Node text is the session name and Tag holds the session itself; later code
                    // casts Tag back to CPObject, CPSurveySession or CPSurveyStation.
                    sessionNode = treeviewSessions.Nodes.Add(session.Name);
                    sessionNode.Tag = session;
                    // Creating the property grid here keeps propertyGrids in step with the nodes
                    // just added.
                    this.CreateSessionPropertyGrid(session);

                    foreach (CPSurveyStation station in session.Stations)
                    {
                        stationNode = sessionNode.Nodes.Add(station.Name);
                        stationNode.Tag = station;
                        this.CreateStationPropertyGrid(station);
                    }
                }
                // Expanded so every station node is visible at once.
                treeviewSessions.ExpandAll();

                // Selecting the first session fires AfterSelect, showing its station grid and
                // property grid; with no sessions nothing is selected and both grids stay hidden.
                if (treeviewSessions.Nodes.Count > 0)
                    treeviewSessions.SelectedNode = treeviewSessions.Nodes[0];
            }
            catch (Exception e)
            {
                // Any failure while filling the tree is only reported; nodes added before the
                // failure stay in the tree.
                MessageBox.Show(e.Message, "DlgSurveyingFieldBooks - PopulateSessionTree()");
            }
        }

        /// <summary>
        /// Cria o PropertyGrid customizado para a sessao.
        /// </summary>
        /// <param name="session">Sessão.</param>
        private void CreateSessionPropertyGrid(CPSurveySession session)
        {
            // pgSession and pgStation always hold the grid created last.
            this.pgSession = new Surveying.PGSurveySession(this.fieldbookDoc.Settings, session, this.equipmentList);
            // Only session grids handle PropertyChanging, which is where a blank name is refused.
            this.pgSession.PropertyChanged += pgSession_PropertyChanged;
            this.pgSession.PropertyChanging += pgSession_PropertyChanging;
            // Keyed by the session Guid, the same Guid ShowPropertyGrid reads from the node's Tag.
            this.propertyGrids.Add(session.Guid, this.pgSession);
            // Undo and redo requested inside a property grid are raised to the host through this
            // control's own events.
            this.pgSession.UndoEvent += propertyGrid_UndoEvent;
            this.pgSession.RedoEvent += propertyGrid_RedoEvent;
        }

        /// <summary>
        /// Cria o PropertyGrid customizado da estação.
        /// </summary>
        /// <param name="station"></param>
        private void CreateStationPropertyGrid(CPSurveyStation station)
        {
            // Station grids get no PropertyChanging handler, so their names are not checked for
            // blanks here.
            this.pgStation = new Surveying.PGSurveyStation(this.fieldbookDoc.Settings, station);
            this.pgStation.PropertyChanged += pgStation_PropertyChanged;
            this.propertyGrids.Add(station.Guid, this.pgStation);
            pgStation.UndoEvent += propertyGrid_UndoEvent;
            pgStation.RedoEvent += propertyGrid_RedoEvent;
            // Only station grids subscribe here, so an undone or redone station name change is
            // copied back to the tree node.
            this.pgStation.UndoManager.OnAfterUndoRedoEvent += PropertyGrid_OnAfterUndoRedoEvent;
        }

        /// <summary>
        /// Forwards the property grid's undo request to the host, which knows which document is
        /// active.
        /// </summary>
        void propertyGrid_UndoEvent()
        {
            if (this.UndoEvent != null)
                this.UndoEvent(this);
        }

        private void propertyGrid_RedoEvent()
        {
            if (this.RedoEvent != null)
                this.RedoEvent(this);
        }

        /// <summary>
        /// Runs after the property grid has applied the undo or redo.
        /// </summary>
        void PropertyGrid_OnAfterUndoRedoEvent(PropertyGrids.CPMetaPropertyGrid source, PropertyGrid.UndoRedo.CPUndoPropertyGrid action, ActionType type)
        {
            // Only the Name property affects the tree; other properties need no tree update.
            if (action.TrackedProperty.Property.Name == "Name")
            {
                TreeNode tempNode = null;
                // The node is found by Guid anywhere in the tree, because the undone station need
                // not be the selected node.
                if (source is Surveying.PGSurveyStation)
                    tempNode = this.FindNodeByGuid(((Surveying.PGSurveyStation)source).SurveyStation.Guid, this.treeviewSessions.Nodes);

                if (tempNode != null)
                    tempNode.Text = action.TrackedProperty.Property.Value.GetValue().ToString();
            }
        }

        /// <summary>
        /// Mostra o PropertyGrid da sessão/estação selecionada na TreeView.
        /// </summary>
        private void ShowPropertyGrid()
        {
            // Nothing to show until a node is selected, for example before the tree is filled.
            if (treeviewSessions.SelectedNode == null)
                return;

            // Every node's Tag is a session or a station, both handled as CPObject for their Guid.
            CPObject o = (CPObject)treeviewSessions.SelectedNode.Tag;

            string panelTitle = "";

            if (o is CPSurveySession)
                panelTitle = EditSurveyingFieldBookStrings.Session_Properties;
            else
                panelTitle = EditSurveyingFieldBookStrings.Station_Properties;

            // The container holds one grid at a time; clearing first removes the previous object's
            // grid.
            PropertyGridContainer.Controls.Clear();
            // Throws KeyNotFoundException if no grid was registered for this Guid, which is why
            // add and delete keep propertyGrids in step with the tree.
            this.propertyGrids[o.Guid].Dock = DockStyle.Fill;
            PropertyGridContainer.Controls.Add(this.propertyGrids[o.Guid]);
            PropertyGrid.Text = panelTitle;
        }
        #endregion

        #region Eventos do PropertyGrid
        private void pgSession_PropertyChanging(object sender, VisualHint.SmartPropertyGrid.PropertyChangingEventArgs e)
        {
            // A name that is empty or only whitespace cancels the change, so a session always
            // keeps a visible tree label.
            if (e.PropertyEnum.Property.Name == "Name")
            {
                // Convert.ToString turns a null value into an empty string, so a null name is
                // refused as well.
                string name = Convert.ToString(e.NewValue);
                if (name.Trim().Length == 0)
                    e.Cancel = true;
            }
        }

        private void pgSession_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            // Only the selected object's grid is shown, so the node whose text changes is the
            // selected one.
            if (e.PropertyEnum.Property.Name == "Name" && treeviewSessions.SelectedNode != null)
                this.treeviewSessions.SelectedNode.Text = (string)e.PropertyEnum.Property.Value.GetValue();

            // Records the change with the host's undo before redrawing the plan and marking the
            // document changed.
            this.PushPropertyGrid(sender as Surveying.PGSurveySession);
            this.docView.GraphViewPlan.RefreshScreen(true);
            this.fieldbookDoc.Changed = true;
        }

        private void pgStation_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            if (e.PropertyEnum.Property.Name == "Name" && treeviewSessions.SelectedNode != null)
                this.treeviewSessions.SelectedNode.Text = (string)e.PropertyEnum.Property.Value.GetValue();

            // Same steps as for sessions, with the station grid passed as the undo source.
            this.PushPropertyGrid(sender as Surveying.PGSurveyStation);
            this.docView.GraphViewPlan.RefreshScreen(true);
            this.fieldbookDoc.Changed = true;
        }
        #endregion

        private void treeviewSessions_Enter(object sender, EventArgs e)
        {
            // Entering the tree shows the property grid again for the selected node after focus
            // was elsewhere.
            this.ShowPropertyGrid();
        }
        
        private void treeviewSessions_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Right-click selects the clicked node first, so contextMenuTreeView_Popup and the
            // commands act on that node rather than the old selection.
            if (e.Button == MouseButtons.Right)
            {
                if (this.treeviewSessions.SelectedNode != e.Node)
                    this.treeviewSessions.SelectedNode = e.Node;
            }
        }

        private void treeviewSessions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A session node shows its stations grid; any other node is a station and shows its
            // sighted points grid.
            if (e.Node.Tag is CPSurveySession)
            {
                gridSightedPoints.Visible = false;
                gridStation.Visible = true;
                // FillStationGrid rebinds the grid to this session's own station list.
                this.FillStationGrid((CPSurveySession)e.Node.Tag);

                // The current-station report item is disabled while a session is selected.
                commandReportCurrent1.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                gridSightedPoints.Visible = true;
                gridStation.Visible = false;
                CPSurveyStation station = (CPSurveyStation)e.Node.Tag;

                // Remembered for the current-station report; it is set only here and is not
                // cleared when a session is selected.
                this.SelectedStation = station;

                // Filling also recalculates EC and DHxC for every point of the station.
                this.FillSightedPointsGrid(station);

                commandReportCurrent1.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }

            // Ajusta as colunas de angulo de acordo com a unidade do teodolito atual
            AngularUnit tempUnit = this.fieldbookDoc.Settings.AngularUnits;
            // For a station node this returns the parent session, so a station uses its session's
            // equipment unit.
            CPSurveySession session = this.GetCurrentSession();
            if (session != null && session.Equipment != null)
            {
                // Equipment marked centesimal shows angles in grades; all other equipment shows
                // degrees, whatever the document's own angular setting.
                tempUnit = session.Equipment.IsCentesimal ? AngularUnit.Grade : AngularUnit.Degree;
                GridEXColumn column = this.gridSightedPoints.RootTable.Columns["DirectHorizontalAngle"];
                // Each column is rebuilt at its current position, so a column the user moved stays
                // where it is.
                this.gridSightedPoints.SetAngleColumn("DirectHorizontalAngle", EditSurveyingFieldBookStrings.Direct_Hor_Angle, column.Position, 100, tempUnit, this.fieldbookDoc.Settings.AngularPrecision, true, false);
                column = this.gridSightedPoints.RootTable.Columns["ReverseHorizontalAngle"];
                this.gridSightedPoints.SetAngleColumn("ReverseHorizontalAngle", EditSurveyingFieldBookStrings.Reverse_Hor_Angle, column.Position, 100, tempUnit, this.fieldbookDoc.Settings.AngularPrecision, false, true);
                column = this.gridSightedPoints.RootTable.Columns["DirectVerticalAngle"];
                this.gridSightedPoints.SetAngleColumn("DirectVerticalAngle", EditSurveyingFieldBookStrings.Direct_Vert_Angle, column.Position, 100, tempUnit, this.fieldbookDoc.Settings.AngularPrecision, true, false);
                column = this.gridSightedPoints.RootTable.Columns["ReverseVerticalAngle"];
                this.gridSightedPoints.SetAngleColumn("ReverseVerticalAngle", EditSurveyingFieldBookStrings.Reverse_Vert_Angle, column.Position, 100, tempUnit, this.fieldbookDoc.Settings.AngularPrecision, false, true);
                this.gridSightedPoints.Refresh();
            }

            // Runs for both node kinds, so the property panel always follows the tree selection.
            this.ShowPropertyGrid();
        }

        private void treeviewSessions_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses in the tree are passed on to this control's OnKeyDown, the same as in
            // both grids.
            OnKeyDown(e);
        }

        #region Eventos relacionados às sessões e estações

        private void contextMenuTreeView_Popup(object sender, EventArgs e)
        {
            // Counts the groups hidden on each side of the separator; when both are hidden, the
            // separator would be alone after New Session and is hidden too.
            int hideSeparator = 0;
            //Estações
            if (treeviewSessions.SelectedNode != null && treeviewSessions.SelectedNode.Tag is CPSurveySession)
            {
                // For a session node: New Station and Delete Session shown, Delete Station hidden
                // below, so hideSeparator ends at 1 and the separator stays.
                contextMenuTreeView.Commands["commandNewStation"].Visible = Janus.Windows.UI.InheritableBoolean.True;
                contextMenuTreeView.Commands["commandDeleteSession"].Visible = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                //Se nao houver estação selecionada, nao faz sentido exibir as opçoes
                contextMenuTreeView.Commands["commandNewStation"].Visible = Janus.Windows.UI.InheritableBoolean.False;
                // No node or a station node: the session-only items are hidden.
                contextMenuTreeView.Commands["commandDeleteSession"].Visible = Janus.Windows.UI.InheritableBoolean.False;
                hideSeparator++;
            }
            //Ponto
            if (treeviewSessions.SelectedNode != null && treeviewSessions.SelectedNode.Tag is CPSurveyStation)
            {
                // For a station node only Delete Station is shown, so hideSeparator ends at 1 and
                // the separator is shown.
                contextMenuTreeView.Commands["commandDeleteStation"].Visible = Janus.Windows.UI.InheritableBoolean.True;                
            }
            else
            {
                contextMenuTreeView.Commands["commandDeleteStation"].Visible = Janus.Windows.UI.InheritableBoolean.False;
                hideSeparator++;
            }
            // Reached with 2 only when no node is selected, leaving New Session as the only
            // visible item.
            if (hideSeparator == 2)
            {
                contextMenuTreeView.Commands["Separator"].Visible = Janus.Windows.UI.InheritableBoolean.False;
            }
            else
            {
                contextMenuTreeView.Commands["Separator"].Visible = Janus.Windows.UI.InheritableBoolean.True;
            }
        }

        private void commandNewSession_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Cria um nome default para a sessão
            String newSessionName = String.Format(SurveyStringTable.SessionNumber, this.fieldbookDoc.SurveySessions.Count + 1);
            String operatorname = "";

            // Pega o ultimo teodolito e equipamento utilizados. Preenche a data com a data atual.
            CPEquipment lastEquipment = this.equipmentList[0];
            // Without a previous session, the first catalogue equipment, no theodolite and today's
            // date are used.
            CPEquipment lastTheodolite = null;
            DateTime lastDate = DateTime.Today;
            // The last session in the document supplies operator, equipment and date, so a new
            // session repeats the previous setup.
            CPSurveySession session = this.fieldbookDoc.SurveySessions.LastOrDefault();
            if (session != null)
            {
                operatorname = session.OperatorName;
                lastEquipment = session.Equipment;
                // The theodolite is carried over only when the last equipment is of theodolite
                // type; otherwise it stays null.
                if(lastEquipment.EquipmentType == EquipmentType.Theodolite)
                    lastTheodolite = session.Theodolite;
                lastDate = session.Date;
            }

            // Cria uma nova sessão
            CPSurveySession newSession = new CPSurveySession(newSessionName, operatorname, lastEquipment, lastTheodolite, lastDate);
            // Added to the document first, then its property grid is created before the node,
            // because selecting the node runs ShowPropertyGrid, which reads propertyGrids.
            this.fieldbookDoc.SurveySessions.Add(newSession);
            this.CreateSessionPropertyGrid(newSession);

            // Adiciona ao TreeView
            TreeNode node = treeviewSessions.Nodes.Add(newSession.Name);
            node.Tag = newSession;

            // Deixa ela selecionada. Isso faz com que o grid de estações seja atualizado.
            this.treeviewSessions.SelectedNode = node;

            // Session creation pushes no undo entry; only station add and delete do.
            this.docView.GraphViewPlan.RefreshScreen(true);
            this.fieldbookDoc.Changed = true;
        }
        
        private void commandNewStation_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.AddStation();
        }

        private void commandDeleteSession_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Warns and stops when the field book has no sessions.
            if (!this.AreThereSessions())
                    return;

            // The selected node is taken as a session; the tree's context menu shows this command
            // only for a session node.
            CPSurveySession session = (CPSurveySession)treeviewSessions.SelectedNode.Tag;

            // Nothing is changed if the user answers No.
            if (CPUserMessage.ShowQuestion(String.Format(EditSurveyingFieldBookStrings.RemovingSession, session.Name)) == System.Windows.Forms.DialogResult.No)
                return;

            TreeNode selectNode = null;
            // The next selection is the next sibling, else the previous one, else null when the
            // deleted session was the only one.
            if (treeviewSessions.SelectedNode.NextNode != null)
                selectNode = treeviewSessions.SelectedNode.NextNode;
            else if (treeviewSessions.SelectedNode.PrevNode != null)
                selectNode = treeviewSessions.SelectedNode.PrevNode;

            // The node is removed before the new selection is set, so AfterSelect runs for the
            // surviving node.
            treeviewSessions.Nodes.Remove(treeviewSessions.SelectedNode);
            
            // The session leaves the document; its stations' property grids stay in propertyGrids,
            // but their nodes are gone with the session node.
            this.fieldbookDoc.SurveySessions.Remove(session);
            // Remove o PropertyGrid
            this.propertyGrids.Remove(session.Guid);

            // Setting null, when no session is left, selects nothing and leaves the grids as they
            // were.
            this.treeviewSessions.SelectedNode = selectNode;

            this.docView.GraphViewPlan.RefreshScreen(true);
            this.fieldbookDoc.Changed = true;
        }

        private void commandDeleteStation_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.DeleteStation();
        }
        #endregion

        #region Eventos relacionados aos pontos visados
        /// <summary>
        /// Preenche o grid de pontos visados de acordo com a estação selecionada no TreeView de estações.
        /// </summary>
        public void FillSightedPointsGrid(CPSurveyStation station)
        {
            // Set before touching the grid, so selection events raised by the rebinding do not
            // pre-fill a new row.
            fillingSightedPointsGrid = true;

            // Old cell selection refers to the previous station's rows and is dropped before
            // rebinding.
            this.gridSightedPoints.ClearCellSelection();
            //Preenche o grid com as observações da estação
            this.gridSightedPoints.SuspendBinding();
            // The grid binds the station's own list, so added, edited or deleted rows change the
            // document directly.
            this.gridSightedPoints.SetDataBinding(station.SightedPoints, null);
            // Calcula colunas EC e DHxC
            CPFieldbookSettings settings = fieldbookDoc.CurrentProjectDoc.Settings.SurveyingSettings.FieldbookSettings;
            // EC uses the project's collimation tolerance and DHxC the project's calculated
            // distance tolerance, both taken from project settings rather than
            // fieldbookDoc.Settings.
            station.SightedPoints.SetEC(settings.CollimationTolerance);
            // Needs a current session; AfterSelect calls this only for a station node, whose
            // parent session is returned.
            station.SightedPoints.SetDHxC(this.GetCurrentSession().Equipment, settings.CalculatedDistanceTolerance);

            this.gridSightedPoints.ResumeBinding();
            // Refetch rereads the rows so the new EC and DHxC values are displayed.
            this.gridSightedPoints.Refetch();

            // Scrolls to the top and makes the first row current for each station shown.
            this.gridSightedPoints.EnsureVisible(0);
            this.gridSightedPoints.Row = 0;

            // Cleared last, so only selection changes after the fill can pre-fill a new row.
            fillingSightedPointsGrid = false;
        }

        private void gridSightedPoints_UpdatingCell(object sender, UpdatingCellEventArgs e)
        {
            string ErrorMessage = "";
            // An empty or blank value is refused only in Name and DirectHorizontalAngle; every
            // other column may be left empty.
            if ((e.Value == null) || (e.Value.ToString().Trim().Length == 0))
            {
                if (e.Column.Key == "Name")
                    ErrorMessage = EditSurveyingFieldBookStrings.Name_must_be_informed;
                else if (e.Column.Key == "DirectHorizontalAngle")
                    ErrorMessage = EditSurveyingFieldBookStrings.DHAngleMustBeInformed;
            }
            else
            {
                // Angle values are checked against the grid's current column, the one being
                // edited.
                if ((gridSightedPoints.CurrentColumn.Key == "DirectHorizontalAngle") ||
                    (gridSightedPoints.CurrentColumn.Key == "ReverseHorizontalAngle") ||
                    (gridSightedPoints.CurrentColumn.Key == "DirectVerticalAngle") ||
                    (gridSightedPoints.CurrentColumn.Key == "ReverseVerticalAngle"))
                    {
                        string tempString = e.Value.ToString();
                        // Every character is checked: digits, '.', ',', double quote, single quote
                        // and the character with code 176 are allowed. For example "12.5" passes,
                        // while "12d30" sets the error because of 'd'.
                        for(int i = tempString.Length - 1; i >= 0; i--)
                        {
                            if ((tempString[i] < '0') || (tempString[i] > '9')) // Se não for dígito, checa se nao é um caracter válido
                            {
                                if ((tempString[i] != '.') && (tempString[i] != '"') &&
                                    (tempString[i] != '\'') && (tempString[i] != (char)176) &&
                                    (tempString[i] != ','))
                                    ErrorMessage = EditSurveyingFieldBookStrings.InvalidCharDetected;
                            }
                        }

                    }
            }
            // Any error message shows a warning and cancels the edit, so the cell keeps its
            // previous value.
            if (ErrorMessage.Length > 0)
            {
                CPUserMessage.Show(ErrorMessage, SysaNix.MessageType.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Atualiza os campos EC e DHxC, caso edição afete o calculo e dispara refresh nas views.
        /// </summary>
        void gridSightedPoints_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            // Marked changed for every committed cell, including EC and DHxC.
            this.fieldbookDoc.Changed = true;
            // EC and DHxC are results, so editing them does not trigger a recalculation; the row
            // must also be bound to a point.
            if (e.Column.Key != "EC" && e.Column.Key != "DHxC" && this.gridSightedPoints.CurrentRow != null && this.gridSightedPoints.CurrentRow.DataRow != null)
            {
                var point = (CPSurveySightedPoint)this.gridSightedPoints.CurrentRow.DataRow;

                // Missing angles are replaced with new empty CPAngle objects, so SetEC and SetDHxC
                // below always receive angle objects.
                if (point.DirectHorizontalAngle == null)
                    point.DirectHorizontalAngle = new TortaTix.General.CPAngle();
                if (point.ReverseHorizontalAngle == null)
                    point.ReverseHorizontalAngle = new TortaTix.General.CPAngle();
                if (point.DirectVerticalAngle == null)
                    point.DirectVerticalAngle =new TortaTix.General.CPAngle();
                if (point.ReverseVerticalAngle == null)
                    point.ReverseVerticalAngle = new TortaTix.General.CPAngle();

                // Same project tolerances as FillSightedPointsGrid, applied to just the edited
                // point.
                CPFieldbookSettings settings = this.fieldbookDoc.CurrentProjectDoc.Settings.SurveyingSettings.FieldbookSettings;

                point.SetEC(settings.CollimationTolerance);
                // The equipment of the current session enters the DHxC calculation, so it changes
                // with the station's session.
                point.SetDHxC(this.GetCurrentSession().Equipment, settings.CalculatedDistanceTolerance);
            }

            this.docView.GraphViewPlan.RefreshScreen(true);
        }

        private void gridSightedPoints_GetNewRow(object sender, GetNewRowEventArgs e)
        {
            // New rows are created as CPSurveySightedPointTS, the item type of the bound
            // collection.
            e.NewRow = new CPSurveySightedPointTS();
        }

        private void gridSightedPoints_KeyDown(object sender, KeyEventArgs e)
        {
            // Insert adds a reading above the current row; every key, Insert included, then goes
            // on to OnKeyDown.
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    this.InsertReading();
                    break;
            }

            OnKeyDown(e);
        }

        void gridSightedPoints_RecordsDeleted(object sender, EventArgs e)
        {
            // Se a linha atual nao for a primeira, e a linha selecionada for a última, seleciona a penúltima

            if (this.gridSightedPoints.Row > 0 && this.gridSightedPoints.Row == this.gridSightedPoints.RowCount - 1)
                this.gridSightedPoints.Row--;

            // Deleting rows marks the document changed and redraws the plan.
            this.fieldbookDoc.Changed = true;
            this.docView.GraphViewPlan.RefreshScreen(true);
        }

        /// <summary>
        /// De acordo com o ponto anterior repete propriedades sb forma de facilitar o preenchimento do grid.
        /// </summary>
        private void gridSightedPoints_SelectionChanged(object sender, EventArgs e)
        {
            // Pre-filling happens only on the new-record row past the first position, and never
            // during a fill.
            if (!fillingSightedPointsGrid && this.gridSightedPoints.CurrentRow != null && 
                this.gridSightedPoints.CurrentRow.RowType == RowType.NewRecord && this.gridSightedPoints.CurrentRow.Position > 0)
            {
                // The row just above the new row supplies the values to repeat.
                var prevPoint = (CPSurveySightedPointTS)this.gridSightedPoints.GetRow(this.gridSightedPoints.CurrentRow.Position - 1).DataRow;
                // Clockwise is set first as the default reading; it is replaced below when the
                // previous point exists.
                this.gridSightedPoints.CurrentRow.Cells["TypeOfReading"].Value = ReadingType.Clockwise;

                if (prevPoint != null)
                {
                    // Only backsights and radial shots repeat their sight type; after any other
                    // type the new row keeps its own sight type.
                    if (prevPoint.TypeOfSight == SightType.BackSight || prevPoint.TypeOfSight == SightType.RadialShot)
                    {
                        this.gridSightedPoints.CurrentRow.Cells["TypeOfSight"].Value = prevPoint.TypeOfSight;
                        if (prevPoint.TypeOfSight == SightType.RadialShot)
                        {
                            // A radial shot also gets the next numbered name and the same
                            // description, e.g. "P12" becomes "P13".
                            this.gridSightedPoints.CurrentRow.Cells["Name"].Value = this.EstimateNextRadialShotName(prevPoint.Name);
                            this.gridSightedPoints.CurrentRow.Cells["Description"].Value = prevPoint.Description;
                        }
                    }

                    // Reading type and signal height are copied from any previous point type.
                    this.gridSightedPoints.CurrentRow.Cells["TypeOfReading"].Value = prevPoint.TypeOfReading;
                    this.gridSightedPoints.CurrentRow.Cells["SignalHeight"].Value = prevPoint.SignalHeight;

                    this.docView.GraphViewPlan.RefreshScreen(true);
                    this.fieldbookDoc.Changed = true;
                }
            }
        }

        private void contextMenuSightedPointsGrid_Popup(object sender, EventArgs e)
        {
            // The short-circuit reads CurrentRow only when something is selected; insert and
            // delete stay disabled on the empty new-record row.
            if (this.gridSightedPoints.SelectedItems.Count > 0 && this.gridSightedPoints.CurrentRow.RowType != RowType.NewRecord)
            {
                // These set the shared commands, so the toolbar and menu instances change
                // together.
                this.commandInsertPoint.Enabled = Janus.Windows.UI.InheritableBoolean.True;
                this.commandDeletePoint.Enabled = Janus.Windows.UI.InheritableBoolean.True;
            }
            else
            {
                this.commandInsertPoint.Enabled = Janus.Windows.UI.InheritableBoolean.False;
                this.commandDeletePoint.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            }
        }

        private void commandInsertPoint_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.InsertReading();
        }

        private void commandDeletePoint_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Deletion runs through the grid, which then raises RecordsDeleted to adjust the
            // current row and mark the document changed.
            this.gridSightedPoints.Delete();
        }

        private void commandGridColumns_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The field chooser lists the hidden columns; visibility changes mark the layout dirty
            // through ColumnVisibleChanged.
            this.gridSightedPoints.ShowFieldChooser(this.ParentForm, SurveyStringTable.InvisibleColumns);
        }

        private void commandCopy_Click(object sender, CommandEventArgs e)
        {
            this.gridSightedPoints.Copy();
        }

        private void commandPaste_Click(object sender, CommandEventArgs e)
        {
            this.gridSightedPoints.Paste();
        }

        private void CommandExportCSV_Click(object sender, CommandEventArgs e)
        {
            string fileName = "";
            this.gridSightedPoints.ExportToCSV(ref fileName);
        }

        #endregion
        #region Eventos relacionados aos grids dos pontos visados e estações
        /// <summary>
        /// Preenche o grid de estações para a sessão selecionada.
        /// </summary>
        private void FillStationGrid(CPSurveySession session)
        {
            // Binding is suspended while the selection is cleared and the session's station list
            // is bound.
            this.gridStation.SuspendBinding();
            this.gridStation.ClearCellSelection();
            // The grid binds the session's own station list, so the grid and the document share
            // the same stations.
            this.gridStation.SetDataBinding(session.Stations, null);
            this.gridStation.ResumeBinding();

            // Scrolls the station grid back to its first row for each session shown.
            this.gridStation.EnsureVisible(0);
            this.gridSightedPoints.Row = 0;
        }

        /// <summary>
        /// The grid's own delete is always cancelled. DeleteStation removes the station from
        /// the bound collection itself when the user confirms.
        /// </summary>
        void gridStation_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            // With a session node selected, DeleteStation takes the station from this grid's
            // current row.
            this.DeleteStation();
            e.Cancel = true;
        }

        private void gridStation_RowDoubleClick(object sender, RowActionEventArgs e)
        {
            // A double-click outside a data row gives no row and does nothing.
            if (e.Row != null)
            {
                CPSurveyStation station = (CPSurveyStation)e.Row.DataRow;

                // Only the children of the selected session node are searched, because the grid
                // lists that session's stations.
                TreeNode stationNode = FindNodeByGuid(station.Guid, treeviewSessions.SelectedNode.Nodes);

                // Selecting the station node fires AfterSelect, which switches to that station's
                // sighted points grid.
                this.treeviewSessions.SelectedNode = stationNode;
            }
        }

        private void gridStation_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }
        #endregion

        #region Funções auxiliares

        private void gridUndoRedo_OnBeforeUndoRedo(CPControls.CPGridEX source, CPControls.UndoRedo.CPUndoGrid action, CPControls.UndoRedo.ActionType type)
        {
            // Element 5 of the arguments is where PushLocalUndoGrid stores the station; shorter
            // argument arrays give no station.
            CPSurveyStation station = action.OpeArguments.Length > 5 ? action.OpeArguments[5] as CPSurveyStation : null;

            if (station != null)
            {
                // The tree is moved to the action's station before the undo or redo runs, so the
                // grid is bound to that station's points when the action is applied.
                TreeNode node = FindNodeByGuid(station.Guid, this.treeviewSessions.Nodes);

                if (node != null)
                    this.treeviewSessions.SelectedNode = node;
            }
        }

        /// <summary>
        /// Adiciona uma estação.
        /// </summary>
        /// <returns> True se estacao foi adicionada com sucesso. False caso contrário. </returns>
        private bool AddStation()
        {
            // Warns and returns false when there is no session.
            if (!this.AreThereSessions())
                return false;

            // Holds the new station's index in its session, recorded in the undo entry.
            int stationIndex = int.MinValue;

            TreeNode sessionNode;

            // Obtém o nó da sessão a partir da seleção atual
            if (treeviewSessions.SelectedNode.Tag is CPSurveySession)
                sessionNode = treeviewSessions.SelectedNode;
            else
                sessionNode = treeviewSessions.SelectedNode.Parent;

            // A station node stands for its parent session, so New Station works with either kind
            // of node selected.
            CPSurveySession session = (CPSurveySession)sessionNode.Tag;

            // Cria um nome default para a estação
            String newStationName = String.Format(SurveyStringTable.StationNumber, session.Stations.Count + 1);
           
            // Cria uma nova estação
            CPSurveyStation newStation = new CPSurveyStation(newStationName, "", double.PositiveInfinity);
            // The default name uses the next number: with 3 stations the format gets 4.
            session.Stations.Add(newStation);
            // Add appends, so the new station's index is the last one, Count - 1.
            stationIndex = session.Stations.Count - 1;

            // Adiciona ao TreeView
            TreeNode node = sessionNode.Nodes.Add(newStation.Name);
            node.Tag = newStation;
            // The property grid is created before the node is selected, because selection runs
            // ShowPropertyGrid, which needs the entry.
            this.CreateStationPropertyGrid(newStation);

            // Selecting the new station node switches to its empty sighted points grid.
            this.treeviewSessions.SelectedNode = node;

            // The undo entry holds the session, the station and its index, so undoing can take
            // that station out again.
            CPUndoSurveySession undo = new CPUndoSurveySession(session, SurveySessionUndoOpCode.OpCodeStationAdded, newStation, stationIndex);
            this.PushSurveySessionUndo(undo);
            
            this.docView.GraphViewPlan.RefreshScreen(true);
            this.fieldbookDoc.Changed = true;

            return true;
        }

        /// <summary>
        /// Deleta a estação.
        /// </summary>
        /// <returns> True se estacao foi deletada com sucesso. False caso contrário. </returns>
        private bool DeleteStation()
        {
            CPSurveyStation station = null;
            CPSurveySession session = null;
            int indexRemoved = int.MinValue;

            // A station node gives the station directly; with a session node, the station is the
            // current row of the station grid.
            if (treeviewSessions.SelectedNode.Tag is CPSurveyStation)
                station = treeviewSessions.SelectedNode.Tag as CPSurveyStation;
            else
                station = gridStation.CurrentRow.DataRow as CPSurveyStation;

            // Nothing is changed if the user answers No.
            if (CPUserMessage.ShowQuestion(String.Format(EditSurveyingFieldBookStrings.RemovingStation, station.Name)) == System.Windows.Forms.DialogResult.No)
                return false;
            
            if (treeviewSessions.SelectedNode.Tag is CPSurveyStation)
            {
                // The next selection is the next sibling station, else the previous one, else the
                // parent session when it was the only station.
                TreeNode selectNode = null;
                if (treeviewSessions.SelectedNode.NextNode != null)
                    selectNode = treeviewSessions.SelectedNode.NextNode;
                else if (treeviewSessions.SelectedNode.PrevNode != null)
                    selectNode = treeviewSessions.SelectedNode.PrevNode;
                else
                    selectNode = treeviewSessions.SelectedNode.Parent;

                session = treeviewSessions.SelectedNode.Parent.Tag as CPSurveySession;
                // The index is read before removal, so the undo entry can put the station back at
                // its old place.
                indexRemoved = session.Stations.IndexOf(station);
                session.Stations.Remove(station);
                // The node is removed before the new selection is set, so AfterSelect runs only
                // for a surviving node.
                treeviewSessions.Nodes.Remove(treeviewSessions.SelectedNode);
                // Remove o PropertyGrid
                this.propertyGrids.Remove(station.Guid);

                this.treeviewSessions.SelectedNode = selectNode;
            }
            else
            {
                // With the session node selected, the station node is searched in the whole tree,
                // and the session selection stays as it is.
                TreeNode nodeRemoved = this.FindNodeByGuid(station.Guid, treeviewSessions.Nodes);
                treeviewSessions.Nodes.Remove(nodeRemoved);

                // The session is the selected node itself in this branch.
                session = treeviewSessions.SelectedNode.Tag as CPSurveySession;
                indexRemoved = session.Stations.IndexOf(station);
                session.Stations.Remove(station);
                // Remove o PropertyGrid
                this.propertyGrids.Remove(station.Guid);
            }

            // Both branches end with the same undo entry: the session, the station and the index
            // it was removed from.
            CPUndoSurveySession undo = new CPUndoSurveySession(session, SurveySessionUndoOpCode.OpCodeStationDeleted, station, indexRemoved);
            this.PushSurveySessionUndo(undo);

            this.docView.GraphViewPlan.RefreshScreen(true);
            this.fieldbookDoc.Changed = true;
            this.docView.GraphViewPlan.RefreshScreen(true);
            return true;
        }

        private string EstimateNextRadialShotName(string name)
        {
            // Pega o último índice da string que não é dígito
            int lastCharIndex = -1;

            // Walks back from the last character until it meets a non-digit; lastCharIndex ends on
            // that character, or at -1 when the name is all digits.
            for (lastCharIndex = name.Length - 1; lastCharIndex >= 0; lastCharIndex--)
            {
                if ((name[lastCharIndex] < '0') || (name[lastCharIndex] > '9'))
                    break;
            }

            // Splits the name into its text part and its trailing digits, e.g. "P12" gives "P" and
            // "12".
            string strInitial = name.Substring(0, lastCharIndex+1);
            string strEnd = name.Substring(lastCharIndex + 1, name.Length - (lastCharIndex + 1));

            // A name with no trailing digits is returned unchanged, e.g. "ABC" stays "ABC".
            // Leading zeros are not kept, so "007" gives "8", and a digit run too large for Int32
            // makes Convert.ToInt32 throw.
            if (strEnd == "")
                return name;
            else
                return strInitial + (Convert.ToInt32(strEnd) + 1).ToString();
        }

        /// <summary>
        /// Cria novo ponto visado a partir do ponto anterior.
        /// </summary>
        /// <param name="previousPoint"></param>
        /// <returns> Novo ponto visado pronto para ser inserido. </returns>
        private CPSurveySightedPointTS CreateNewSightedPoint(CPSurveySightedPointTS previousPoint)
        {
            // O tipo default é stadia
            CPSurveySightedPointTS point = new CPSurveySightedPointTS();
            // Starts with a clockwise reading; the previous point then supplies the same values as
            // the new-row pre-fill in gridSightedPoints_SelectionChanged.
            point.TypeOfReading = ReadingType.Clockwise;

            // Pega as configurações da ultima observação
            if (previousPoint != null)
            {
                if (previousPoint.TypeOfSight == SightType.BackSight || previousPoint.TypeOfSight == SightType.RadialShot)
                {
                    point.TypeOfSight = previousPoint.TypeOfSight;
                    if (previousPoint.TypeOfSight == SightType.RadialShot)
                    {
                        point.Name = this.EstimateNextRadialShotName(previousPoint.Name);
                        point.Description = previousPoint.Description;
                    }
                }

                point.TypeOfReading = previousPoint.TypeOfReading;
                point.SignalHeight = previousPoint.SignalHeight;
            }
            this.docView.GraphViewPlan.RefreshScreen(true);
            this.fieldbookDoc.Changed = true;
            this.docView.GraphViewPlan.RefreshScreen(true);

            return point;
        }

        /// <summary>
        /// Insere uma nova leitura no grid.
        /// </summary>
        private void InsertReading()
        {
            // An empty new-record row has no data row, so there is nothing to insert above.
            if (this.gridSightedPoints.CurrentRow.RowType == RowType.NewRecord &&
				this.gridSightedPoints.CurrentRow.DataRow == null)
				return;

			// Pending cell edits are committed first; if they cannot be committed, nothing is
			// inserted.
			if (!this.gridSightedPoints.UpdateData())
				return;

            // Pega a coleção de "Sighted Points" do grid
            CPSurveySightedPointTSCollection sightedPoints = (CPSurveySightedPointTSCollection)this.gridSightedPoints.DataSource;

            CPSurveySightedPointTS previousPoint = null;
            // The new point goes in at the current row's position, so it ends up above that row;
            // the row above supplies the repeated values.
            int position = this.gridSightedPoints.CurrentRow.Position;
            if (position > 0)
                previousPoint = (CPSurveySightedPointTS)this.gridSightedPoints.GetRows()[position - 1].DataRow;

            CPSurveySightedPointTS newPoint = CreateNewSightedPoint(previousPoint);

            // Example: with row 3 current, row 2 gives the values, the new point becomes row 3 and
            // the old row 3 moves to 4; the undo entry records position 3 so undoing can take that
            // row out.
            sightedPoints.Insert(position, newPoint);

            // Registra o undo de inserção de ponto visado.
            this.PushLocalUndoGrid(this.gridSightedPoints, GridExUndoOpCode.OpCodeRowAdded, newPoint, position);
            this.docView.GraphViewPlan.RefreshScreen(true);
            this.fieldbookDoc.Changed = true;
        }

        /// <summary>
        /// Procura o nó correspondente ao GUID.
        /// </summary>
        private TreeNode FindNodeByGuid(Guid guid, TreeNodeCollection nodes)
        {
            // Depth-first search that checks a node before its children and returns the first
            // match, or null when no node carries that Guid.
            foreach (TreeNode node in nodes)
            {
                // Relies on every node's Tag being a session or a station.
                if (((CPObject)node.Tag).Guid == guid)
                    return node;

                TreeNode foundNode = FindNodeByGuid(guid, node.Nodes);
                if (foundNode != null)
                    return foundNode;
            }
            return null;
        }

        /// <summary>
        /// Retorna a estação atual selecionada no treeview. Caso a seleção no treeview nao seja uma estação,
        /// retorna null.
        /// </summary>
        private CPSurveyStation GetCurrentStation()
        {
            if (this.treeviewSessions.SelectedNode == null)
                return null;

            CPObject o = (CPObject)treeviewSessions.SelectedNode.Tag;

            if (o is CPSurveyStation)
                return (CPSurveyStation)o;
            else
                return null;
        }

        /// <summary>
        /// Retorna a sessão atual selecionada no treeview. Caso a seleção no treeview nao seja uma sessão,
        /// retorna null.
        /// </summary>
        private CPSurveySession GetCurrentSession()
        {
            if (this.treeviewSessions.SelectedNode == null)
                return null;

            CPObject o = (CPObject)treeviewSessions.SelectedNode.Tag;

            // A station node is replaced by its parent, so a session is returned for either kind
            // of node.
            if (o is CPSurveyStation)
                o = (CPObject)treeviewSessions.SelectedNode.Parent.Tag;

            return (CPSurveySession)o;
        }
        /// <summary>
        /// Seleciona o no da estação na treeview
        /// </summary>
        public void SelectStation(CPSurveyStation station)
        {
            // A station not in the tree gives null, which clears the selection.
            TreeNode node = this.FindNodeByGuid(station.Guid, this.treeviewSessions.Nodes);
            this.treeviewSessions.SelectedNode = node;
        }

        /// <summary>
        /// Atualiza a treeview de sessões com as novas sessões e suas estações.
        /// <param name="sessions"> Coleção de sessões atualizada. </param>
        /// </summary>
        public void UpdateTreeViewSessions(CPSurveySessionCollection sessions)
        {
            // Faz a comparação de sessions apenas pelo nome já que o GUID é randômico
            List<string> sessionNames = new List<string>();
            // Only top-level node texts are collected, so sessions are matched by name, not by
            // Guid.
            foreach(TreeNode node in this.treeviewSessions.Nodes)
            {
                sessionNames.Add(node.Text);
            }

            // Adiciona as sessões que não estão na treeview
            TreeNode sessionNode, stationNode;
            foreach (CPSurveySession session in sessions)
            {
                // A session whose name is already in the tree is skipped with all its stations,
                // even if those stations changed.
                if(!sessionNames.Contains(session.Name))
                {
                    sessionNode = treeviewSessions.Nodes.Add(session.Name);
                    sessionNode.Tag = session;
                    // Property grids for the new session and its stations are registered as for
                    // the initial fill.
                    this.CreateSessionPropertyGrid(session);

                    // Adiciona as estações daquela sessão.
                    foreach (CPSurveyStation station in session.Stations)
                    {
                        stationNode = sessionNode.Nodes.Add(station.Name);
                        stationNode.Tag = station;
                        this.CreateStationPropertyGrid(station);
                    }
                }
            }

            this.treeviewSessions.ExpandAll();

        }
        #endregion
        #region Eventos dos botões de modelagem
        private void commandPreliminaryCalculation_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The wizards below need at least one sighted point; without one the user is warned
            // and nothing opens.
            if (!this.AreTherePoints())
                return;

            Surveying.Preliminary.DlgPreliminary dialog = new Surveying.Preliminary.DlgPreliminary(this.fieldbookDoc);
            dialog.ShowDialog();
        }
        /// <summary>
        /// Lança assistente de criar poligonal.
        /// </summary>
        private void commandNewTraverse_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (!this.AreTherePoints())
                return;

            Surveying.DlgTraverseWizard wizardTraverse = new Surveying.DlgTraverseWizard(fieldbookDoc , null);
            wizardTraverse.ShowDialog();
            // A traverse created in the wizard must lock the grids, so the editing rules are
            // checked again after it closes.
            this.AllowEdit();
        }

        private void commandIntersectionBack_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.FieldBookIntersections(true);
        }

        private void commandIntersectionForward_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            this.FieldBookIntersections(false);
        }

        private void FieldBookIntersections(bool backWardIntersection)
        {
            if (!this.AreTherePoints())
                return;

            // The host is asked for existing topographic documents; it fills
            // args.ExistingDocInfos.
            GetExistingDocsEventArgs args = new GetExistingDocsEventArgs(TreeViewTagType.TopographicTitle, null);
            this.OnGetExistingDocs(this, args);

            List<CPGraphDocTopographic> visibleDocs = new List<CPGraphDocTopographic>();

            // backWardIntersection picks the back or forward variant; the visible document list
            // passed in is empty.
            Surveying.Intersections.DlgFieldBookIntersections dialog = new Surveying.Intersections.DlgFieldBookIntersections(this.fieldbookDoc.CurrentProjectDoc, this.fieldbookDoc, backWardIntersection, visibleDocs, args.ExistingDocInfos);
            dialog.ShowDialog();
        }

        /// <summary>
        /// Realiza inserção de pontos radiais.
        /// </summary>
        private void commandNewRadialShots_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            if (!this.AreTherePoints())
                return;

            // Two separate host queries collect existing topographic and UTM documents for the
            // wizard.
            GetExistingDocsEventArgs argTopo = new GetExistingDocsEventArgs(TreeViewTagType.TopographicTitle, null);
            this.OnGetExistingDocs(this, argTopo);
            GetExistingDocsEventArgs argUTM = new GetExistingDocsEventArgs(TreeViewTagType.UTMTitle, null);
            this.OnGetExistingDocs(this, argUTM);

            List<CPGraphDocTopographic> visibleTopoDocs = new List<CPGraphDocTopographic>();
            List<CPGraphDocUTM> visibleUTMDocs = new List<CPGraphDocUTM>();

            Surveying.DlgRadialShotsWizard dialog = new Surveying.DlgRadialShotsWizard(this.fieldbookDoc.CurrentProjectDoc, this.fieldbookDoc, null, true, visibleTopoDocs, visibleUTMDocs, argTopo.ExistingDocInfos, argUTM.ExistingDocInfos);
            dialog.ShowDialog();

            // Radial shots created in the wizard lock the grids the same way traverses do.
            this.AllowEdit();
        }

        #endregion
        #region Relatórios
        /// <summary>
        /// Habilita o comando de relatório da estação atual dependendo do que está selecionado no TreeView
        /// de estações.
        /// </summary>
        private void commandReport_Popup(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // The current-station report is enabled once a station has ever been selected in this
            // editor.
            if (this.SelectedStation == null)
                this.commandReportCurrent.Enabled = Janus.Windows.UI.InheritableBoolean.False;
            else
                this.commandReportCurrent.Enabled = Janus.Windows.UI.InheritableBoolean.True;
        }

        /// <summary>
        /// Abre o preview do relatório da estação atual.
        /// </summary>
        private void commandReportCurrent_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            // Reports on the remembered station with the field book context report type.
            DlgReportingPreview dlg = new DlgReportingPreview(this.fieldbookDoc, this.SelectedStation, CPReportType.ContextFieldBook, this);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Abre o preview do relatório do documento.
        /// </summary>
        private void commandReportDocument_Click(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            DlgReportingPreview dlg = new DlgReportingPreview(this.fieldbookDoc, this.fieldbookDoc, CPReportType.FieldBook, this);
            dlg.ShowDialog();
        }
        #endregion

        private void commandSettings_Click(object sender, CommandEventArgs e)
        {
            Surveying.DlgSurveyingOptions dlgOptions = new Surveying.DlgSurveyingOptions(this.fieldbookDoc.Settings, this.fieldbookDoc.CurrentProjectDoc.Settings, docView.GraphViewPlan, true, true, true, false);
            dlgOptions.InitialPage = DocInfoType.Fieldbook;
            dlgOptions.ShowDialog();
            // The dialog is disposed right after it closes, since it is created anew on each
            // click.
            dlgOptions.Dispose();
        }

        #region Funcoes Auxiliares
        /// <summary>
        /// Verifica se existem estações e medições (sightedpoints) dentro das estações. 
        /// </summary>
        /// <returns></returns>
        private Boolean AreTherePoints()
        {
            // Returns true at the first station that has at least one sighted point; sessions or
            // stations without points are passed over.
            if (this.fieldbookDoc.SurveySessions.Count > 0)
                //Verificando se existem estações
                foreach (CPSurveySession session in this.fieldbookDoc.SurveySessions)
                    if (session.Stations.Count > 0)
                        //Verificando se existem medições dentro de cada estação
                        foreach (CPSurveyStation station in session.Stations)
                            if (station.SightedPoints.Count > 0)
                                return true;

            // Reached when no station in any session has a point, including a field book with no
            // sessions.
            CPUserMessage.ShowWarning(EditSurveyingFieldBookStrings.NoMeasurement);
            return false;
        }

        /// <summary>
        /// Verifica se existem sessões na fieldbook.
        /// </summary>
        /// <returns> True caso existam sessões, False caso contrário. </returns>
        private Boolean AreThereSessions()
        {
            if (this.fieldbookDoc.SurveySessions.Count > 0)
                return true;

            CPUserMessage.ShowWarning(EditSurveyingFieldBookStrings.NoSession);
            return false;
        }

        private void UndoManager_OnAfterUndoRedo(CPUndoBasic action, ActionType type)
        {
            if (action is CPUndoSurveySession)
            {
                CPUndoSurveySession undo = action as CPUndoSurveySession;
                // Only station add and delete change the tree's structure; other session undo
                // entries only redraw the views.
                if (undo.OpeCode == SurveySessionUndoOpCode.OpCodeStationAdded || undo.OpeCode == SurveySessionUndoOpCode.OpCodeStationDeleted)
                {
                    this.treeviewSessions.BeginUpdate();

                    this.treeviewSessions.Nodes.Clear();
                    // Property grids are cleared before refilling, since PopulateSessionTreeView
                    // adds every Guid again and Dictionary.Add would throw on duplicates.
                    this.propertyGrids.Clear();
                    // Rebuilt between BeginUpdate and EndUpdate so the tree is redrawn once;
                    // refilling selects the first session again.
                    this.PopulateSessionTreeView();

                    this.treeviewSessions.EndUpdate();
                }
            }

            // Atualiza a tela, caso haja alteração.
            this.docView.RefreshViews(true);
        }

        /// <summary>
        /// Registra o undo do Grid.
        /// </summary>
        private void GridPush(CPGridEX grid)
        {
            // Nothing is recorded when the host has not subscribed.
            if (this.PushGridEvent != null)
            {
                // Define a estação atual como objeto pai do undo do grid
                grid.UndoManager.ParentObject = this.GetCurrentStation();
                // The current station, or null with a session node selected, is set as parent so
                // the host can tie the grid undo to it.
                this.PushGridEvent(this, new Bentley.topoGRAPH.Dialogs.UndoRedo.CPUndoTypeGrid(grid));
            }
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
        /// Desfaz a última ação. Chama o evento UndoEvent que é tratado na tela de basic dialogs. Lá é
        /// verificado o tipo de documento atual e chamado o método Undo() na classe correpondente da tela.
        /// </summary>
        protected override void Undo()
        {
            if (this.UndoEvent != null)
                this.UndoEvent(this);
        }

        /// <summary>
        /// Refaz a última ação. Chama o evento RedoEvent que é tratado na tela de basic dialogs. Lá é
        /// verificado o tipo de documento atual e chamado o método Redo() na classe correpondente da tela.
        /// </summary>
        protected override void Redo()
        {
            if (this.RedoEvent != null)
                this.RedoEvent(this);
        }

        /// <summary>
        /// Registra o undo atual.
        /// </summary>
        private void PushLocalUndoGrid(CPGridEX source, GridExUndoOpCode actionType, object trackedObject, int rowIndex)
        {
            // The host is notified first, then the action is pushed onto the grid's own undo
            // manager.
            this.GridPush(source);

            GridEXRow selectedRow = source.GetRow();
            GridExUndoOpCode opCode = actionType;

            // Argument layout: tracked object, null, row index, 0, data source, current station;
            // gridUndoRedo_OnBeforeUndoRedo reads the station from element 5.
            CPUndoGrid cpUndoAction = new CPUndoGrid(selectedRow, opCode, new object[] { trackedObject, null, rowIndex, 0, source.DataSource, this.GetCurrentStation()});

            CPUndoGridManager tempManager = source.UndoManager;
            CPUndoGridCollection cpManager = new CPUndoGridCollection();
            cpManager.Add(cpUndoAction);
            // The single action is wrapped in a collection because the grid's undo manager pushes
            // groups of actions.
            tempManager.Push(cpManager);
        }

        /// <summary>
        /// Registra o undo atual do PropertyGrid
        /// </summary>
        private void PushPropertyGrid(Bentley.topoGRAPH.PropertyGrids.CPMetaPropertyGrid pg)
        {
            if (this.PushPropertyGridEvent != null)
                this.PushPropertyGridEvent(this, new Bentley.topoGRAPH.Dialogs.UndoRedo.CPUndoTypePropertyGrid(pg));
        }

        /// <summary>
        /// Registra o undo atual.
        /// </summary>
        private void PushSurveySessionUndo(CPUndoSurveySession undoAction)
        {
            // An entry without a manager gets this control's UndoManager, so it can be replayed
            // against it.
            if (undoAction.UndoManager == null)
                undoAction.UndoManager = this.UndoManager;

            // Pushed locally before the host is told, so the host sees an entry that is already
            // recorded.
            this.UndoManager.Push(undoAction);

            if (this.PushBasicUndoEvent != null)
                this.PushBasicUndoEvent(this, undoAction);
        }

        /// <summary>
        /// Habilita e desabilita os botões de undo e redo da tela da fieldbook.
        /// </summary>
        /// <param name="hasUndo"> True caso tenha operação de undo. False caso contrário. </param>
        /// <param name="hasRedo"> True caso tenha operação de redo. False caso contrário. </param>
        public override void CheckUndoRedoButtons(Boolean hasUndo, Boolean hasRedo)
        {
            // Each flag maps straight to its button: true enables, false disables.
            this.commandUndo.Enabled = hasUndo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
            this.commandRedo.Enabled = hasRedo ? Janus.Windows.UI.InheritableBoolean.True : Janus.Windows.UI.InheritableBoolean.False;
        }
        #endregion

        private void EditSurveyingFieldBook_Leave(object sender, EventArgs e)
        {
            // Column layout changes not yet saved are written when focus leaves the editor.
            this.SaveFieldBookGridExColumnsProperties();
        }

        /// <summary>
        /// Salva as propriedades da grid de station e sighpoints.
        /// </summary>
        private void SaveFieldBookGridExColumnsProperties()
        {
            // Each grid is saved only when its dirty flag is set, and the flag is cleared after
            // saving.
            if (this.gridStationChanged)
            {
                // Saved under the field book Guid plus "_gridStation", the same key
                // CreateStationsGrid reads.
                this.fieldbookDoc.CurrentProjectDoc.SaveGridExColumnsProperties(this.fieldbookDoc.Guid.ToString() + "_gridStation", this.gridStation.GetGridColumnsProperties());
                // The layout just saved is read back and reapplied, so the grid shows what was
                // stored.
                this.gridStation.SetGridColumnsProperties(this.fieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.fieldbookDoc.Guid.ToString() + "_gridStation"), this.GridStationProperties);
                this.gridStationChanged = false;
            }

            if (this.gridSightedPointsChanged)
            {
                // Same save and reapply for the sighted points grid under its own key.
                this.fieldbookDoc.CurrentProjectDoc.SaveGridExColumnsProperties(this.fieldbookDoc.Guid.ToString() + "_gridSightedPoints", this.gridSightedPoints.GetGridColumnsProperties());
                this.gridSightedPoints.SetGridColumnsProperties(this.fieldbookDoc.CurrentProjectDoc.LoadGridExColumnsProperties(this.fieldbookDoc.Guid.ToString() + "_gridSightedPoints"), this.GridSightedPointsProperties);
                this.gridSightedPointsChanged = false;
            }
        }

        /// <summary>
        /// Flag utilizado para informar que uma coluna do grid de station foi movida/redimencionada, indicando assim a necessidade de salvar
        /// suas novas propriedades feitas pelo usuário.
        /// </summary>
        bool gridStationChanged;

        private void gridStation_ColumnMoved(object sender, ColumnActionEventArgs e)
        {
            // A moved column is saved at once.
            this.gridStationChanged = true;
            this.SaveFieldBookGridExColumnsProperties();
        }

        private void gridStation_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            // Resizing only marks the layout dirty; it is saved on the next column move or when
            // focus leaves.
            this.gridStationChanged = true;
        }

        /// <summary>
        /// Flag utilizado para informar que uma coluna do grid de sighpoints foi movida/redimencionada, indicando assim a necessidade de salvar
        /// suas novas propriedades feitas pelo usuário.
        /// </summary>
        bool gridSightedPointsChanged;

        private void gridSightedPoints_ColumnMoved(object sender, ColumnActionEventArgs e)
        {
            // A moved sighted point column is saved at once, like the station grid.
            this.gridSightedPointsChanged = true;
            this.SaveFieldBookGridExColumnsProperties();
        }

        private void gridSightedPoints_SizingColumn(object sender, SizingColumnEventArgs e)
        {
            // Resizing is saved later, on the next move or when focus leaves.
            this.gridSightedPointsChanged = true;
        }

        private void gridSightedPoints_ColumnVisibleChanged(object sender, ColumnActionEventArgs e)
        {
            // Visibility changes while loadingForm is true do not mark the layout dirty; Load
            // clears the flag at its end.
            if (!this.loadingForm)
                this.gridSightedPointsChanged = true;
        }
    }
}
