/*
 * Hosts the project tree for a topoGRAPH project and keeps it in step with a project document that
 * is stored as serialized byte buffers inside a project data model. NewProject builds a fresh
 * project document, makes sure the "TG" element template and text styles exist, writes the
 * document into the model, and then calls LoadProject to read it back. LoadProject rebuilds the
 * document from the model, wires its events, fills the tree, reopens every drawing and applies
 * licence state. The current project document and graph view are not held locally; they live on
 * AppCfg.Instance and are shared with anything else using that singleton. SaveProject writes the
 * project buffer back to the same model entry.
 */
using System;
using System.Linq;
using System.Windows.Forms;
namespace Bentley.topoGRAPH
{
    public partial class CPProjectControl : UserControl
    {
        #region User code
        #region Constantes

        /// <summary>
        /// System1.Window 消息内部标识
        /// </summary>
        private const int TV_FIRST = 0x1100;
        /// <summary>
        /// Tree-view message ids are offsets from TV_FIRST: 0x1100 + 29 gives 0x111D, and 0x1100 +
        /// 44 gives 0x112C.
        /// </summary>
        private const int TVM_SETBKCOLOR = TV_FIRST + 29;
        private const int TVM_SETEXTENDEDSTYLE = TV_FIRST + 44;
        /// <summary>
        /// Extended tree-view style flag that is sent with TVM_SETEXTENDEDSTYLE to make the native
        /// tree paint through an off-screen buffer.
        /// </summary>
        private const int TVS_EX_DOUBLEBUFFER = 0x0004;
        /// <summary>
        /// Standard Win32 ids for the erase-background message and the left-button double-click
        /// message.
        /// </summary>
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        #endregion
        private bool formClosing;

        /// <summary>
        /// Component container plus the tree, Janus rebars, context menus and menu commands that
        /// make up the control; the constructor calls InitializeComponent before any of them is
        /// used.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Controls.TreeViewProjectControl treeViewProject;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenuTitleTreeNode;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenuProjectTreeNode;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenuItemTreeNode;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenuDocItemTreeNode;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerTitleTreeNodeNew;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerTitleTreeNodeImport;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerTitleTreeNodeNew1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerTitleTreeNodeImport1;
        private Janus.Windows.UI.CommandBars.UICommand commandJanusTitleTreeNew;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeOpen;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeClose;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeDelete;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeSave;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeSaveAs;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeOpen2;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeClose2;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeDelete1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeOpen3;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeClose3;
        private Janus.Windows.UI.CommandBars.UICommand Separator6;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeSave2;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeSaveAs2;
        private Janus.Windows.UI.CommandBars.UICommand Separator7;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeDelete2;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeUnLink;
        private Janus.Windows.UI.CommandBars.UIContextMenu contextMenuLinkItemTreeNode;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeUnLink1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerExpandCollapse;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerExpandCollapse1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerExpandCollapse2;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerExpandCollapse3;
        private Janus.Windows.UI.CommandBars.UICommand Separator10;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerExpandCollapse4;
        private Janus.Windows.UI.CommandBars.UICommand Separator11;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerExpandCollapse5;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeImport;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeImport1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerTitleTreeNodeCommunication;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerTitleTreeNodeCommunication1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerTitleTreeNodeConvert;
        private Janus.Windows.UI.CommandBars.UICommand SeparatorConvert;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerTitleTreeNodeConvert1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeProperties;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeProperties1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeProperties2;
        private Janus.Windows.UI.CommandBars.UICommand Separator5;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeScale;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerItemTreeNodeScale1;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerSettings;
        private Janus.Windows.UI.CommandBars.UICommand commandManagerSettings1;
        /// <summary>
        /// Made visible in place of the tree by LoadProject when the trial licence has expired.
        /// </summary>
        private System.Windows.Forms.Label labelExpired;

        /// <summary>
        /// Win32 SendMessage: sends msg to the window hWnd and waits for it to be processed before
        /// returning.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr
        wParam, IntPtr lParam);

        /// <summary>
        /// Set to null by the constructor and writable only from inside this class.
        /// </summary>
        public System.Windows.Forms.UserControl PropertyGridControl { get; private set; }
        
        /// <summary>
        /// Model that holds the project buffer and every graph-document buffer under integer data
        /// ids; NewProject and LoadProject reassign it by casting the model they are given.
        /// </summary>
        public Core.TGProjectDataModel ProjectDataModel { get; set; }

        /// <summary>
        /// Reads and writes AppCfg.Instance directly, so a project loaded here becomes the current
        /// project for all AppCfg users, and a change made elsewhere shows up here.
        /// </summary>
        private CPGraphic.Document.CPProjectDoc CurrentProjectDoc
        {
            get
            {
                return AppCfg.Instance.CurrentProjectDoc;
            }
            set
            {
                AppCfg.Instance.CurrentProjectDoc = value;
            }
        }

        /// <summary>
        /// Returns null when no project is loaded; the setter is a silent no-op in that case.
        /// </summary>
        public CPGraphic.Document.CPGraphDoc CurrentGraphDoc
        {
            get
            {
                if (CurrentProjectDoc == null)
                {
                    return null;
                }

                return CurrentProjectDoc.CurrentGraphDoc;
            }

            private set
            {
                if (CurrentProjectDoc != null)
                    CurrentProjectDoc.CurrentGraphDoc = value;
            }
        }

        /// <summary>
        /// Finds the topoGRAPH model whose name matches MicroStation's active model reference, then
        /// asks the project for the drawing bound to that reference's ID; returns null when no
        /// model matches, and otherwise expects a project to be loaded.
        /// </summary>
        public CPGraphic.Document.CPGraphDoc CurrentDrawingDoc
        {
            get
            {
                var currentModel = Core.TGApplicationBase.Instance.ModelManager.FindModel(Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.Name); 
            
                if (currentModel == null)
                {
                    return null;
                }

                return CurrentProjectDoc.GetDrawing(currentModel.GetModelReference().ID); }
        }

        /// <summary>
        /// Goes through CurrentDrawingDoc and looks the model up by the drawing's name, so it needs
        /// an active model with a drawing in the loaded project.
        /// </summary>
        public Core.ITGModel CurrentModel
        {
            get
            {
                var tgApp = Core.TGApplicationBase.GetInstanceAs<TGApplication>();
                return tgApp.ModelManager.FindModel(CurrentDrawingDoc.Name);
            }
        }

        /// <summary>
        /// Like CurrentProjectDoc, this is stored only on AppCfg.Instance.
        /// </summary>
        private EngineViewer.CPGraphView CurrentGraphView
        {
            get
            {
                return AppCfg.Instance.CurrentGraphView;
            }
            set
            {
                AppCfg.Instance.CurrentGraphView = value;
            }
        }

        /// <summary>
        /// Set to OpenGL by the constructor.
        /// </summary>
        private CPEngineControl.CPEngineType EngineType { get; set; }

        public CPProjectControl()
        {
            InitializeComponent();

            // Both user-control slots start null until something assigns them.
            EngineType = CPEngineControl.CPEngineType.OpenGL;

            PropertyGridControl = null;
            ControlToOpen = null;
        }

        /// <summary>
        /// Persists the shared AppCfg settings when the control is finalized.
        /// </summary>
        ~CPProjectControl()
        {
            // Not while the domain unloads: the settings' fonts may be finalized already (the
            // configuration was saved when the design file closed).
            if (!System.AppDomain.CurrentDomain.IsFinalizingForUnload())
                AppCfg.Instance.Save();
        }

        public System.Windows.Forms.UserControl ControlToOpen { get; set; }

        /// <summary>
        /// Tree-view events are subscribed here on Load, not in the constructor, so events the tree
        /// raises before the control first loads reach none of these handlers.
        /// </summary>
        private void CPProjectControl_Load(object sender, System.EventArgs e)
        {
            // Paints only in WM_PAINT, skipping the separate background erase, and draws through a
            // back buffer to cut flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Create event handlers for TV.
            // See refresh events below code.
            treeViewProject.RefreshView += new Controls.RefreshViewEventHandler
                (this.treeViewProject_RefreshView);
            treeViewProject.CoordinateTransformation += new Controls.CoordinateTransformationEventHandler
                (this.treeViewProject_CoordinateTransformation);
            treeViewProject.CreateDrawing += new Controls.CreateDrawingEventHandler
                (this.treeViewProject_CreateDrawing);
            treeViewProject.LinkDrawingToRoad += new Controls.LinkDrawingToRoadEventHandler
                (this.treeViewProject_LinkDrawingToRoad);
            treeViewProject.UpdateSessionsTreeView += new Controls.UpdateSessionsTreeViewEventHandler
                (this.treeViewProject_UpdateSessionsTreeView);

            treeViewProject.RefreshStakesGrid += new Controls.RefreshStakesGridHandler
                (treeViewProject_RefreshStakesGrid);
            treeViewProject.RefreshCoordinatesGrid += new Controls.RefreshCoordinatesGridHandler
                (this.treeViewProject_RefreshCoordinatesGrid);
            treeViewProject.GetCurrentSectionsProfile += new Controls.GetCurrentSectionsProfileHandler
                (this.treeviewProject_GetCurrentSectionsProfile);
            treeViewProject.ReloadProfileTypes += new Controls.ReloadProfileTypesHandler
                (this.treeviewProject_ReloadProfileTypes);
        }

        /// <summary>
        /// Exceptions from the template steps are not caught here and reach the caller before
        /// anything is written to the model; only the later LoadProject call reports its own
        /// failures through a message box.
        /// </summary>
        public void NewProject(string name, Core.ITGModel model)
        {
            if (model == null)
            {
                var tgApp = Core.TGApplicationBase.GetInstanceAs<TGApplication>();
                // With no model supplied, a new project data model is created through the factory
                // under AppCfg.ProjectDataModelName.
                model = tgApp.ModelManager.Factory.NewProjectDataModel(AppCfg.ProjectDataModelName);
            }

            // Throws InvalidCastException when the model is not a TGProjectDataModel.
            ProjectDataModel = (Core.TGProjectDataModel)model;

            var projectDoc = new CPGraphic.Document.CPProjectDoc(name, "", AppCfg.Instance.AppSettings);

            // This path already contains a backslash, so LoadProject's path correction leaves it
            // unchanged.
            projectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName = AppCfg.Instance.AppTemplatePath + @"\TG3D.tpl";

            // The "TG" element template is created only when it is missing; an existing template
            // is kept as it is and only activated.
            if (Core.TGTemplateHelper.Exists("TG") == false)
            {
                var defaultTGColor = new Support.RgbColorValue();
                defaultTGColor.Blue = 255;
                defaultTGColor.Green = 255;
                defaultTGColor.Red = 255;

                var defaultTGWeight = new Bentley.Internal.MicroStation.Weight();
                defaultTGWeight = 0;

                var defaultTGStyle = new Bentley.Internal.MicroStation.LineStyle(model.GetModelReference(), 0.ToString());

                // Created with no colour, line style "0", weight 0 and the default level; a false
                // return aborts the whole new-project sequence.
                if ((Core.TGTemplateHelper.CreateTGElementTemplate("TG", color: null,
                        style: defaultTGStyle,
                        weight: defaultTGWeight, level: default(Bentley.Internal.MicroStation.Level))) == false)
                {
                    throw new System.Exception(CPTG3DStrings.TemplateNotCreated);
                }
            }
            if ((Core.TGTemplateHelper.Activate("TG")) == false)
            {
                throw new System.Exception(CPTG3DStrings.ConnotSetTemplateAsActive);
            }
            // Only "TG" is made the active text style. Color.Empty selects colour index 0, while
            // the other three convert their RGBA colour through the model.
            CreateTextStyle("TG", System.Drawing.Color.Empty, model, Bentley.Interop.MicroStationDGN.MsdTextJustification.msdTextJustificationLeftBottom, true);
            CreateTextStyle("TG-Nome", System.Drawing.Color.Red, model, Bentley.Interop.MicroStationDGN.MsdTextJustification.msdTextJustificationLeftBottom);
            CreateTextStyle("TG-Descricao", System.Drawing.Color.Cyan, model, Bentley.Interop.MicroStationDGN.MsdTextJustification.msdTextJustificationLeftBottom);
            CreateTextStyle("TG-Cota", System.Drawing.Color.Yellow, model, Bentley.Interop.MicroStationDGN.MsdTextJustification.msdTextJustificationCenterTop);

            // The project document is written under ID_PROJECT_DOC before LoadProject runs,
            // because LoadProject rebuilds the document from that entry and not from projectDoc.
            byte[] projectBuffer = projectDoc.SaveToMemory();

            ProjectDataModel.WriteData(CPGraphic.Document.CPProjectDoc.ID_PROJECT_DOC, projectBuffer);

            SaveGraphDocIDList(projectDoc);

            // The bool result is ignored; a load failure has already been shown to the user by
            // LoadProject.
            LoadProject(model, name, true);
        }

        /// <summary>
        /// Only creates and styles a text style that does not yet exist. When the name is already
        /// present in the active design file, nothing is changed, and the style is not activated
        /// even if activate is true.
        /// </summary>
        private void CreateTextStyle(string textStyleName, System.Drawing.Color color, Core.ITGModel model, 
            Bentley.Interop.MicroStationDGN.MsdTextJustification justification, bool activate = false)
        {
            var activeTextStyle = Support.TextStyleHelper.GetTextStyle(Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile, textStyleName);
            if (activeTextStyle == null)
            {
                // The numeric result from creation is used as the style id for the second lookup;
                // when that lookup finds nothing, the style is left unconfigured and no error is
                // raised.
                var lResult = Core.Utilities.CreateTextStyle(textStyleName);

                activeTextStyle = Support.TextStyleHelper.GetTextStyle(
                    Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile, (int)lResult);

                if (activeTextStyle != null)
                {
                    activeTextStyle.Font = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile.Fonts
                        ["INTL_ENGINEERING"];
                    // Color equality compares state as well as ARGB, so only Color.Empty itself
                    // takes this branch; Color.FromArgb(0, 0, 0, 0) or Color.Black is converted
                    // through ColorFromRGBA instead.
                    if (color == System.Drawing.Color.Empty)
                    {
                        activeTextStyle.Color = 0;
                    }
                    else
                    {
                        activeTextStyle.Color = (int)Core.Utilities.ColorFromRGBA(model, color.R, color.G, color.B, color.A);
                    }
                    activeTextStyle.Justification = justification;
                    // Height 0.0015 and width 0.0011 give a width-to-height ratio of about 0.73,
                    // with exact line spacing of zero.
                    activeTextStyle.Height = 1.5 / 1000;
                    activeTextStyle.Width = 1.1 / 1000;
                    activeTextStyle.NodeLineSpacing = 0;
                    activeTextStyle.NodeLineSpacingType = Bentley.Interop.MicroStationDGN.MsdTextNodeLineSpacingType
                        .msdTextNodeLineSpacingTypeExact;

                    if (activate == true)
                    {
                        Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveSettings.TextStyle = activeTextStyle;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a drawing graph document named after the default model and binds it to that
        /// model's reference ID. It persists the drawing buffer under its GraphDocFileID, registers
        /// it as the project's default drawing, then rewrites the project buffer and the graph-doc
        /// ID list so the model reflects the change. The caller must re-read the project
        /// afterwards, because the in-memory projectDoc and the stored copy are now separate
        /// objects.
        /// </summary>
        private void CreateDrawingFromDefaultModel(Core.ITGModel defaultModel, CPGraphic.Document.CPProjectDoc projectDoc)
        {
            var graphDoc = CreateGraphDoc(defaultModel.Name, string.Empty,
                CPGraphic.Document.GraphDocType.Drawing, true);

            graphDoc.ModelID = defaultModel.GetModelReference().ID;

            var graphBuffer = graphDoc.SaveToMemory(null);
            ProjectDataModel.WriteData(graphDoc.GraphDocFileID, graphBuffer);

            projectDoc.AddDocument(graphDoc);
            projectDoc.DefaultDrawingDoc = graphDoc;

            var projectBuffer = projectDoc.SaveToMemory();

            ProjectDataModel.WriteData(CPGraphic.Document.CPProjectDoc.ID_PROJECT_DOC, projectBuffer);

            SaveGraphDocIDList(projectDoc);

            // Closes and reopens the default model's EC connection so it works against the updated
            // data.
            defaultModel.CloseECConnection();
            defaultModel.InitECConnection();
        }

        /// <summary>
        /// Load project from data model and insert in project tree view.
        /// </summary>
        public bool LoadProject(Core.ITGModel model, string projectName, bool setCurrentViewToModel)
        {
            // Returns false when any step throws, after showing the exception's message. CurrentProjectDoc
            // may then be left set to a project that is only partly loaded.
            var tgApp = Core.TGApplicationBase.GetInstanceAs<TGApplication>();

            // The cast happens before the try block, so a model of the wrong type throws to the
            // caller instead of showing the error message box.
            ProjectDataModel = (Core.TGProjectDataModel)model;
            
            try
            {
                // assume que o projeto está carregado. faz a leitura do "projeto" de dentro do targetmodel.
                // Read project document from memory.
                byte[] buffer = ProjectDataModel.RetrieveData(CPGraphic.Document.CPProjectDoc.ID_PROJECT_DOC);

                // Create document with settings and document information list.
                CurrentProjectDoc = CPGraphic.Document.CPProjectDoc.ReadFromMemory(buffer, projectName);

                // correcao para o caminho
                if (!CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName.Contains(@"\"))
                {
                    // A stored template name without a backslash is treated as a bare file name
                    // under the user's local application-data Tpl folder; for example "TG3D.tpl"
                    // becomes LocalUserApplicationDataPath + "\Tpl\TG3D.tpl".
                    var pathLibraryTpl = Bentley.General.Switchboard.StandardFileLocations.LocalUserApplicationDataPath + @"\Tpl\";

                    var caminhoAtualizado = pathLibraryTpl + CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName;

                    CurrentProjectDoc.Settings.RoadSettings.SectionSettings.TemplateLibraryName = caminhoAtualizado;
                }
                // A project with no default drawing gets one built from the default model; the
                // buffer is then read again, so CurrentProjectDoc is replaced by a fresh instance
                // that includes the new drawing.
                if (CurrentProjectDoc.DefaultDrawingGuid == System.Guid.Empty)
                {
                    var defModel = tgApp.ModelManager.GetDefaultModel();
                    // criar o drawing a partir do modelo default.
                    CreateDrawingFromDefaultModel(defModel, CurrentProjectDoc);

                    buffer = ProjectDataModel.RetrieveData(CPGraphic.Document.CPProjectDoc.ID_PROJECT_DOC);
                    CurrentProjectDoc = CPGraphic.Document.CPProjectDoc.ReadFromMemory(buffer, projectName);
                }

                // Event handlers are attached after the last ReadFromMemory, so they go onto the
                // instance that stays current.
                this.Text = CurrentProjectDoc.Name + " - " + AppCfg.Instance.AppName;

                // Create event handlers for project document.
                // See refresh event in below code.
                CurrentProjectDoc.ProjectDocEvent += new CPGraphic.Document.ProjectDocEvent
                    (CurrentProjectDoc_ProjectDocChanged);
                CurrentProjectDoc.ItemAdded += new CPGraphic.Document.ItemAddedEventHandler
                    (CurrentProjectDoc_ItemAdded);
                CurrentProjectDoc.ItemRemoved += new CPGraphic.Document.ItemRemovedEventHandler
                    (CurrentProjectDoc_ItemRemoved);
                CurrentProjectDoc.ItemRenamed += new CPGraphic.Document.ItemRenamedEventHandler
                    (CurrentProjectDoc_ItemRenamed);
                CurrentProjectDoc.SelectItem += new CPGraphic.Document.SelectItemEventHandler
                    (CurrentProjectDoc_SelectItem);
                CurrentProjectDoc.ReadFromModel += new CPGraphic.Document.ReadFromModelHandler
                    (CurrentProjectDoc_ReadFromModel);
                CurrentProjectDoc.WriteToModel += new CPGraphic.Document.WriteToModelHandler
                    (CurrentProjectDoc_WriteToModel);
                CurrentProjectDoc.CreateNewGraphDoc += new CPGraphic.Document.CreateGraphDocHandler
                    (CurrentProjectDoc_CreateNewGraphDoc);

                // Insert title nodes and document nodes in project tree view.
                treeViewProject.InitProjectTreeViewInfo(CurrentProjectDoc);

                // obtem a lista de ids do docs que estao no target e recarrega elas. (InitProjectTreeViewInfo nao faz mais isso)
                ScanProjectInDGN(model);

                // select root node.
                treeViewProject.SelectedNode = treeViewProject.Nodes[0];

                UpdateRecentOpenedProjects(CurrentProjectDoc.PathFilename);

                ExpandCollapseNodes();

                // Create and load all drawings from project resource.
                this.LoadAllDrawings(setCurrentViewToModel);

                // A status of exactly "LICENSE_STATUS_Ok" removes this host from the project's
                // licence record. Any other status updates the record, registers the host, and
                // writes back whatever day count the project returns through the ref parameter. An
                // expired trial then hides the tree and shows labelExpired, and the licence file
                // is written in either non-OK case.
                if (Core.TGLicensingProxy.TgLicenseStatus == "LICENSE_STATUS_Ok")
                {
                    CurrentProjectDoc.RemoveTgLicense(Core.TGLicensingProxy.Hostname);
                }
                else
                {
                    CurrentProjectDoc.UpdateTgLicense();

                    var days = Core.TGLicensingProxy.DaysUntilDisabled;
                    CurrentProjectDoc.SetHostnameToTgLicense(Core.TGLicensingProxy.Hostname, ref days);
                    Core.TGLicensingProxy.DaysUntilDisabled = days;

                    if (Core.TGLicensingProxy.IsTgTrialExpired)
                    {
                        treeViewProject.Visible = false;
                        labelExpired.Visible = true;
                    }

                    WriteTgLicenseFile();
                }

                return true;
            }
            catch (System.Exception ex)
            {
                // Any failure inside the try ends here: the user sees the message and the caller
                // gets false.
                MessageBox.Show(ex.Message, AppCfg.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Opens every drawing listed under the Drawings title node. Each document is loaded,
        /// matched against the project's default drawing Guid, given a filter over all object
        /// types, and marked opened in both its tree tag and the document. EC connections on design
        /// models are then restarted, and when requested, the model named after the default drawing
        /// becomes the active model.
        /// </summary>
        private void LoadAllDrawings(bool setCurrentViewToModel)
        {
            // Get title node.
            var titleNode = treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.DrawingsTitle, System.Guid.Empty);

            // Each child of the Drawings title node must carry a TreeViewNodeTag with DocInfo;
            // LoadGraphDoc must return a document for every node.
            foreach (TreeNode node in titleNode.Nodes)
            {
                {
                    var graphDoc = this.LoadGraphDoc(node, true);

                    // When no node's Guid matches, DefaultDrawingDoc stays as ReadFromMemory left
                    // it, and the lookup by its Name after the loop relies on it.
                    if (graphDoc.Guid == CurrentProjectDoc.DefaultDrawingGuid)
                    {
                        CurrentProjectDoc.DefaultDrawingDoc = graphDoc;
                    }

                    var filter = new SysaNix.CPObjectFilter
                        (SysaNix.ObjectTypeFilter.All, graphDoc, true);

                    (node.Tag as Controls.TreeViewNodeTag).Filter = filter;
                    (node.Tag as Controls.TreeViewNodeTag).DocInfo.Opened = true;
                    graphDoc.Opened = true;
                }
            }

            // Restarted only after all drawings are loaded, so the connections see the current set
            // of models.
            ReIntializeECConnectionsOnTGModels();

            var currentModel = Core.TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.FindModel(CurrentProjectDoc.DefaultDrawingDoc.Name);

            // When no model has the default drawing's name, or setCurrentViewToModel is false, the
            // active model is left unchanged.
            if (currentModel != null)
            {
                if (setCurrentViewToModel)
                {
                    // utiliza a view selecionada (diferente da default).
                    var currentView = Core.TGApplicationBase.GetInstanceAs<TGApplication>().ViewManager.GetSelectedView();
                    Core.TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager.SetActive(currentModel);
                }
            }
        }
        /// <summary>
        /// Obtem as informacoes dos elementos documentos guardados no modelo ativo.
        /// </summary>
        /// <param name="model"></param>
        private void ScanProjectInDGN(Core.ITGModel model)
        {
            // Read table document info from project data model.
            var bufferLT = ((Core.TGProjectDataModel)model).RetrieveData(CPGraphic.Document.CPProjectDoc.ID_LIST_GRAPH_DOC);

            // Create dictionary of document information.
            var docInfoDict = CPGraphic.Document.CPProjectDoc.ReadGraphDocInfo(bufferLT);

            // Create dictionary of documents.
            var docBuffDict = new System.Collections.Generic.Dictionary<int, byte[]>();
            // Create and fill dictionary of documents.
            foreach (var kvpDocInfo in docInfoDict)
            {
                // Read table document from data model.
                var value = this.ProjectDataModel.RetrieveData(kvpDocInfo.Key);

                // Add document to dictionary.
                docBuffDict.Add(kvpDocInfo.Key, value);
            }

            // Set drawings dictionary to table document dictionary.
            CurrentProjectDoc.ScanFromMemory(docBuffDict);
        }
        /// <summary>
        /// Update recent opened project names.
        /// </summary>
        /// <param name="newName">Project path and filename.</param>
        private void UpdateRecentOpenedProjects(string newName)
        {
            // Project collection is empty, so add project name.
            if (AppCfg.Instance.RecentOpenedProjects.Count == 0)
            {
                AppCfg.Instance.RecentOpenedProjects.Add(newName);
                return;
            }

            // Delete current project name from collection.
            for (int i = 0; i < AppCfg.Instance.RecentOpenedProjects.Count; i++)
            {
                // String equality is exact and case-sensitive, and only the first match is
                // removed.
                if (AppCfg.Instance.RecentOpenedProjects[i] == newName)
                {
                    AppCfg.Instance.RecentOpenedProjects.RemoveAt(i);
                    break;
                }
            }

            // Maximum recent project count is 10.
            if (AppCfg.Instance.RecentOpenedProjects.Count == 10)
            {
                AppCfg.Instance.RecentOpenedProjects.RemoveAt(9);
            }

            // Insert this project in first location of collection.
            AppCfg.Instance.RecentOpenedProjects.Insert(0, newName);
        }

        /// <summary>
        /// Rescans the model manager first so newly added models are included, then restarts the EC
        /// connection of every model whose type is DesignModel; other model types are left alone.
        /// </summary>
        private void ReIntializeECConnectionsOnTGModels()
        {
            var modelManager = Core.TGApplicationBase.GetInstanceAs<TGApplication>().ModelManager;

            modelManager.ScanForModels();

            foreach (var reference in modelManager.Models.Values.Where(model => model.ModelType == Core.topoGRAPH_MODELTYPE.DesignModel))
            {
                reference.CloseECConnection(); // closes connection and stop listen to changes.
                reference.InitECConnection(); // initializes a new connection and listen to changes.
            }
        }

        /// <summary>
        /// Applies the nine expanded or collapsed flags stored on AppCfg to the matching title
        /// nodes. Each title node must exist once the tree has any nodes, because FindTitleNode's
        /// result is used without a null check.
        /// </summary>
        private void ExpandCollapseNodes()
        {
            if (this.treeViewProject.Nodes.Count == 0)
            {
                return;
            }

            if (AppCfg.Instance.SurveyingTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.SurveyingTitle,
                    Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.SurveyingTitle,
                    Guid.Empty).Collapse();

            if (AppCfg.Instance.CoordinatesTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.CoordinatesTitle,
                    Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.CoordinatesTitle,
                    Guid.Empty).Collapse();

            if (AppCfg.Instance.TopographicTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.TopographicTitle, Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.TopographicTitle, Guid.Empty).Collapse();

            if (AppCfg.Instance.UtmTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.UTMTitle,
                    Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.UTMTitle,
                    Guid.Empty).Collapse();

            if (AppCfg.Instance.GeodeticTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.GeodeticTitle,
                    Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.GeodeticTitle,
                    Guid.Empty).Collapse();

            if (AppCfg.Instance.CartesianTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.CartesianTitle,
                    Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.CartesianTitle,
                    Guid.Empty).Collapse();

            if (AppCfg.Instance.RoadsTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.RoadsTitle,
                    Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.RoadsTitle,
                    Guid.Empty).Collapse();

            if (AppCfg.Instance.EarthworkTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.EarthworksTitle,
                    Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.EarthworksTitle,
                    Guid.Empty).Collapse();

            if (AppCfg.Instance.DrawingsTreeNodeExpanded)
            {
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.DrawingsTitle,
                    Guid.Empty).Expand();
            }
            else
                this.treeViewProject.FindTitleNode(Bentley.topoGRAPH.Controls.TreeViewTagType.DrawingsTitle,
                    Guid.Empty).Collapse();
        }

        /// <summary>
        /// The project buffer is always written first; graph documents are saved only when
        /// saveDocuments is true, and isClosingWindow is passed through to that save. A project
        /// must be loaded.
        /// </summary>
        public void SaveProject(bool isClosingWindow, bool saveDocuments = true)
        {
            // Save project document to disk.
            byte[] buffer = CurrentProjectDoc.SaveToMemory();
            // The write goes into ProjectDataModel under ID_PROJECT_DOC, the same entry
            // LoadProject reads back.
            ProjectDataModel.WriteData(CPGraphic.Document.CPProjectDoc.ID_PROJECT_DOC, buffer);

            if (saveDocuments)
            {
                this.SaveAllDocuments(isClosingWindow);
            }
        }
        #endregion
    }
}
