namespace Bentley.topoGRAPH
{
	public partial class CPProjectControl : System.Windows.Forms.UserControl
	{
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Bentley.topoGRAPH.CPProjectControl));
			Janus.Windows.UI.CommandBars.UICommandCategory __UICommandCategory1 = new Janus.Windows.UI.CommandBars.UICommandCategory();
			this.treeViewProject = new Bentley.topoGRAPH.Controls.TreeViewProjectControl();
			this.commandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.commandManagerTitleTreeNodeNew = new Janus.Windows.UI.CommandBars.UICommand("commandManagerTitleTreeNodeNew");
			this.commandManagerTitleTreeNodeImport = new Janus.Windows.UI.CommandBars.UICommand("commandManagerTitleTreeNodeImport");
			this.commandManagerItemTreeNodeOpen = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeOpen");
			this.commandManagerItemTreeNodeClose = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeClose");
			this.commandManagerItemTreeNodeDelete = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeDelete");
			this.commandManagerItemTreeNodeSave = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeSave");
			this.commandManagerItemTreeNodeSaveAs = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeSaveAs");
			this.commandManagerItemTreeNodeUnLink = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeUnLink");
			this.commandManagerItemTreeNodeProperties = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeProperties");
			this.commandManagerExpandCollapse = new Janus.Windows.UI.CommandBars.UICommand("commandManagerExpandCollapse");
			this.commandManagerItemTreeNodeImport = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeImport");
			this.commandManagerTitleTreeNodeCommunication = new Janus.Windows.UI.CommandBars.UICommand("commandManagerTitleTreeNodeCommunication");
			this.commandManagerTitleTreeNodeConvert = new Janus.Windows.UI.CommandBars.UICommand("commandManagerTitleTreeNodeConvert");
			this.commandManagerItemTreeNodeScale = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeScale");
			this.commandManagerSettings = new Janus.Windows.UI.CommandBars.UICommand("commandManagerSettings");
			this.contextMenuTitleTreeNode = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandManagerTitleTreeNodeNew1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerTitleTreeNodeNew");
			this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerTitleTreeNodeImport1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerTitleTreeNodeImport");
			this.commandManagerTitleTreeNodeCommunication1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerTitleTreeNodeCommunication");
			this.SeparatorConvert = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerTitleTreeNodeConvert1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerTitleTreeNodeConvert");
			this.contextMenuProjectTreeNode = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandManagerExpandCollapse1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerExpandCollapse");
			this.contextMenuItemTreeNode = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandManagerItemTreeNodeOpen2 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeOpen");
			this.commandManagerItemTreeNodeClose2 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeClose");
			this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerItemTreeNodeProperties2 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeProperties");
			this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerItemTreeNodeDelete1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeDelete");
			this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerExpandCollapse4 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerExpandCollapse");
			this.contextMenuDocItemTreeNode = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandManagerItemTreeNodeOpen3 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeOpen");
			this.commandManagerItemTreeNodeClose3 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeClose");
			this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerItemTreeNodeProperties1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeProperties");
			this.commandManagerSettings1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerSettings");
			this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerItemTreeNodeImport1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeImport");
			this.commandManagerItemTreeNodeScale1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeScale");
			this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerItemTreeNodeSave2 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeSave");
			this.commandManagerItemTreeNodeSaveAs2 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeSaveAs");
			this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerItemTreeNodeDelete2 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeDelete");
			this.Separator11 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandManagerExpandCollapse5 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerExpandCollapse");
			this.contextMenuLinkItemTreeNode = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandManagerItemTreeNodeUnLink1 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerItemTreeNodeUnLink");
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.commandJanusTitleTreeNew = new Janus.Windows.UI.CommandBars.UICommand("commandJanusTitleTreeNew");
			this.commandManagerExpandCollapse2 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerExpandCollapse");
			this.commandManagerExpandCollapse3 = new Janus.Windows.UI.CommandBars.UICommand("commandManagerExpandCollapse");
			this.labelExpired = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) (this.commandManager)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuTitleTreeNode)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuProjectTreeNode)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuItemTreeNode)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuDocItemTreeNode)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuLinkItemTreeNode)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.LeftRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.RightRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.TopRebar1)).BeginInit();
			this.SuspendLayout();
			//treeViewProject
			this.treeViewProject.AllowDrop = true;
			this.treeViewProject.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.treeViewProject, "treeViewProject");
			this.treeViewProject.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.treeViewProject.HideSelection = false;
			this.treeViewProject.ItemHeight = WM_ERASEBKGND;
			this.treeViewProject.Name = "treeViewProject";
			this.treeViewProject.OpenItem += new Controls.OpenItemEventHandler(this.treeViewProject_OpenItem);
			this.treeViewProject.NewItem += new Controls.NewItemEventHandler(this.treeViewProject_NewItem);
			this.treeViewProject.SaveDocument += new Controls.SaveDocumentEventHandler(this.treeViewProject_SaveDocument);
			this.treeViewProject.LoadDocument += new Controls.LoadDocumentEventHandler(this.treeViewProject_LoadDocument);
			this.treeViewProject.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewProject_AfterSelect);
			this.treeViewProject.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewProject_NodeMouseClick);

			//commandManager
			this.commandManager.BottomRebar = this.BottomRebar1;
			this.commandManager.Categories.AddRange(new Janus.Windows.UI.CommandBars.UICommandCategory[] {__UICommandCategory1});
			this.commandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {this.commandManagerTitleTreeNodeNew, this.commandManagerTitleTreeNodeImport, this.commandManagerItemTreeNodeOpen, this.commandManagerItemTreeNodeClose, this.commandManagerItemTreeNodeDelete, this.commandManagerItemTreeNodeSave, this.commandManagerItemTreeNodeSaveAs, this.commandManagerItemTreeNodeUnLink, this.commandManagerItemTreeNodeProperties, this.commandManagerExpandCollapse, this.commandManagerItemTreeNodeImport, this.commandManagerTitleTreeNodeCommunication, this.commandManagerTitleTreeNodeConvert, this.commandManagerItemTreeNodeScale, this.commandManagerSettings});
			this.commandManager.ContainerControl = this;
			this.commandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {this.contextMenuTitleTreeNode, this.contextMenuProjectTreeNode, this.contextMenuItemTreeNode, this.contextMenuDocItemTreeNode, this.contextMenuLinkItemTreeNode});
			((Janus.Windows.UI.CommandBars.UIContextMenu) (this.commandManager.EditContextMenu)).Key = resources.GetString("commandManager.EditContextMenu.Key");
			this.commandManager.Id = new System.Guid("b1c07033-615f-4aa4-901f-6fea346d942d");
			this.commandManager.LeftRebar = this.LeftRebar1;
			this.commandManager.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
			this.commandManager.RightRebar = this.RightRebar1;
			this.commandManager.TopRebar = this.TopRebar1;
			this.commandManager.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			//BottomRebar1
			this.BottomRebar1.CommandManager = this.commandManager;
			resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
			this.BottomRebar1.Name = "BottomRebar1";
			//commandManagerTitleTreeNodeNew
			resources.ApplyResources(this.commandManagerTitleTreeNodeNew, "commandManagerTitleTreeNodeNew");
			this.commandManagerTitleTreeNodeNew.Name = "commandManagerTitleTreeNodeNew";
			this.commandManagerTitleTreeNodeNew.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerTitleTreeNodeNew_Click);
			//commandManagerTitleTreeNodeImport
			resources.ApplyResources(this.commandManagerTitleTreeNodeImport, "commandManagerTitleTreeNodeImport");
			this.commandManagerTitleTreeNodeImport.Name = "commandManagerTitleTreeNodeImport";
			this.commandManagerTitleTreeNodeImport.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerTitleTreeNodeImport_Click);
			//commandManagerItemTreeNodeOpen
			resources.ApplyResources(this.commandManagerItemTreeNodeOpen, "commandManagerItemTreeNodeOpen");
			this.commandManagerItemTreeNodeOpen.Name = "commandManagerItemTreeNodeOpen";
			this.commandManagerItemTreeNodeOpen.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeOpen_Click);
			//commandManagerItemTreeNodeClose
			resources.ApplyResources(this.commandManagerItemTreeNodeClose, "commandManagerItemTreeNodeClose");
			this.commandManagerItemTreeNodeClose.Name = "commandManagerItemTreeNodeClose";
			this.commandManagerItemTreeNodeClose.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeClose_Click);
			//commandManagerItemTreeNodeDelete
			resources.ApplyResources(this.commandManagerItemTreeNodeDelete, "commandManagerItemTreeNodeDelete");
			this.commandManagerItemTreeNodeDelete.Name = "commandManagerItemTreeNodeDelete";
			this.commandManagerItemTreeNodeDelete.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeDelete_Click);
			//commandManagerItemTreeNodeSave
			resources.ApplyResources(this.commandManagerItemTreeNodeSave, "commandManagerItemTreeNodeSave");
			this.commandManagerItemTreeNodeSave.Name = "commandManagerItemTreeNodeSave";
			this.commandManagerItemTreeNodeSave.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeSave_Click);
			//commandManagerItemTreeNodeSaveAs
			resources.ApplyResources(this.commandManagerItemTreeNodeSaveAs, "commandManagerItemTreeNodeSaveAs");
			this.commandManagerItemTreeNodeSaveAs.Name = "commandManagerItemTreeNodeSaveAs";
			this.commandManagerItemTreeNodeSaveAs.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeSaveAs_Click);
			//commandManagerItemTreeNodeUnLink
			resources.ApplyResources(this.commandManagerItemTreeNodeUnLink, "commandManagerItemTreeNodeUnLink");
			this.commandManagerItemTreeNodeUnLink.Name = "commandManagerItemTreeNodeUnLink";
			this.commandManagerItemTreeNodeUnLink.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeUnLink_Click);
			//commandManagerItemTreeNodeProperties
			resources.ApplyResources(this.commandManagerItemTreeNodeProperties, "commandManagerItemTreeNodeProperties");
			this.commandManagerItemTreeNodeProperties.Name = "commandManagerItemTreeNodeProperties";
			this.commandManagerItemTreeNodeProperties.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeProperties_Click);
			//commandManagerExpandCollapse
			resources.ApplyResources(this.commandManagerExpandCollapse, "commandManagerExpandCollapse");
			this.commandManagerExpandCollapse.Name = "commandManagerExpandCollapse";
			this.commandManagerExpandCollapse.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerExpandCollapse_Click);
			//commandManagerItemTreeNodeImport
			resources.ApplyResources(this.commandManagerItemTreeNodeImport, "commandManagerItemTreeNodeImport");
			this.commandManagerItemTreeNodeImport.Name = "commandManagerItemTreeNodeImport";
			this.commandManagerItemTreeNodeImport.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeImport_Click);
			//commandManagerTitleTreeNodeCommunication
			resources.ApplyResources(this.commandManagerTitleTreeNodeCommunication, "commandManagerTitleTreeNodeCommunication");
			this.commandManagerTitleTreeNodeCommunication.Name = "commandManagerTitleTreeNodeCommunication";
			this.commandManagerTitleTreeNodeCommunication.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerTitleTreeNodeCommunication_Click);
			//commandManagerTitleTreeNodeConvert
			resources.ApplyResources(this.commandManagerTitleTreeNodeConvert, "commandManagerTitleTreeNodeConvert");
			this.commandManagerTitleTreeNodeConvert.Name = "commandManagerTitleTreeNodeConvert";
			this.commandManagerTitleTreeNodeConvert.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerTitleTreeNodeConvert_Click);
			//commandManagerItemTreeNodeScale
			resources.ApplyResources(this.commandManagerItemTreeNodeScale, "commandManagerItemTreeNodeScale");
			this.commandManagerItemTreeNodeScale.Name = "commandManagerItemTreeNodeScale";
			this.commandManagerItemTreeNodeScale.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerItemTreeNodeScale_Click);
			//commandManagerSettings
			resources.ApplyResources(this.commandManagerSettings, "commandManagerSettings");
			this.commandManagerSettings.Name = "commandManagerSettings";
			this.commandManagerSettings.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandManagerSettings_Click);
			//contextMenuTitleTreeNode
			this.contextMenuTitleTreeNode.CommandManager = this.commandManager;
			this.contextMenuTitleTreeNode.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {this.commandManagerTitleTreeNodeNew1, this.Separator1, this.commandManagerTitleTreeNodeImport1, this.commandManagerTitleTreeNodeCommunication1, this.SeparatorConvert, this.commandManagerTitleTreeNodeConvert1});
			resources.ApplyResources(this.contextMenuTitleTreeNode, "contextMenuTitleTreeNode");
			this.contextMenuTitleTreeNode.Popup += new System.EventHandler(this.contextMenuTitleTreeNode_Popup);
			//commandManagerTitleTreeNodeNew1
			resources.ApplyResources(this.commandManagerTitleTreeNodeNew1, "commandManagerTitleTreeNodeNew1");
			this.commandManagerTitleTreeNodeNew1.Name = "commandManagerTitleTreeNodeNew1";
			//Separator1
			this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator1, "Separator1");
			this.Separator1.Name = "Separator1";
			//commandManagerTitleTreeNodeImport1
			resources.ApplyResources(this.commandManagerTitleTreeNodeImport1, "commandManagerTitleTreeNodeImport1");
			this.commandManagerTitleTreeNodeImport1.Name = "commandManagerTitleTreeNodeImport1";
			//commandManagerTitleTreeNodeCommunication1
			resources.ApplyResources(this.commandManagerTitleTreeNodeCommunication1, "commandManagerTitleTreeNodeCommunication1");
			this.commandManagerTitleTreeNodeCommunication1.Name = "commandManagerTitleTreeNodeCommunication1";
			//SeparatorConvert
			this.SeparatorConvert.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.SeparatorConvert, "SeparatorConvert");
			this.SeparatorConvert.Name = "SeparatorConvert";
			//commandManagerTitleTreeNodeConvert1
			resources.ApplyResources(this.commandManagerTitleTreeNodeConvert1, "commandManagerTitleTreeNodeConvert1");
			this.commandManagerTitleTreeNodeConvert1.Name = "commandManagerTitleTreeNodeConvert1";
			//contextMenuProjectTreeNode
			this.contextMenuProjectTreeNode.CommandManager = this.commandManager;
			this.contextMenuProjectTreeNode.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {this.commandManagerExpandCollapse1});
			resources.ApplyResources(this.contextMenuProjectTreeNode, "contextMenuProjectTreeNode");
			this.contextMenuProjectTreeNode.Popup += new System.EventHandler(this.contextMenuProjectTreeNode_Popup);
			//commandManagerExpandCollapse1
			resources.ApplyResources(this.commandManagerExpandCollapse1, "commandManagerExpandCollapse1");
			this.commandManagerExpandCollapse1.Name = "commandManagerExpandCollapse1";
			//contextMenuItemTreeNode
			this.contextMenuItemTreeNode.CommandManager = this.commandManager;
			this.contextMenuItemTreeNode.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {this.commandManagerItemTreeNodeOpen2, this.commandManagerItemTreeNodeClose2, this.Separator4, this.commandManagerItemTreeNodeProperties2, this.Separator5, this.commandManagerItemTreeNodeDelete1, this.Separator10, this.commandManagerExpandCollapse4});
			resources.ApplyResources(this.contextMenuItemTreeNode, "contextMenuItemTreeNode");
			this.contextMenuItemTreeNode.Popup += new System.EventHandler(this.contextMenuItemTreeNode_Popup);
			//commandManagerItemTreeNodeOpen2
			resources.ApplyResources(this.commandManagerItemTreeNodeOpen2, "commandManagerItemTreeNodeOpen2");
			this.commandManagerItemTreeNodeOpen2.Name = "commandManagerItemTreeNodeOpen2";
			//commandManagerItemTreeNodeClose2
			resources.ApplyResources(this.commandManagerItemTreeNodeClose2, "commandManagerItemTreeNodeClose2");
			this.commandManagerItemTreeNodeClose2.Name = "commandManagerItemTreeNodeClose2";
			//Separator4
			this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator4, "Separator4");
			this.Separator4.Name = "Separator4";
			//commandManagerItemTreeNodeProperties2
			resources.ApplyResources(this.commandManagerItemTreeNodeProperties2, "commandManagerItemTreeNodeProperties2");
			this.commandManagerItemTreeNodeProperties2.Name = "commandManagerItemTreeNodeProperties2";
			//Separator5
			this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator5, "Separator5");
			this.Separator5.Name = "Separator5";
			//commandManagerItemTreeNodeDelete1
			resources.ApplyResources(this.commandManagerItemTreeNodeDelete1, "commandManagerItemTreeNodeDelete1");
			this.commandManagerItemTreeNodeDelete1.Name = "commandManagerItemTreeNodeDelete1";
			//Separator10
			this.Separator10.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator10, "Separator10");
			this.Separator10.Name = "Separator10";
			//commandManagerExpandCollapse4
			resources.ApplyResources(this.commandManagerExpandCollapse4, "commandManagerExpandCollapse4");
			this.commandManagerExpandCollapse4.Name = "commandManagerExpandCollapse4";
			//contextMenuDocItemTreeNode
			this.contextMenuDocItemTreeNode.CommandManager = this.commandManager;
			this.contextMenuDocItemTreeNode.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {this.commandManagerItemTreeNodeOpen3, this.commandManagerItemTreeNodeClose3, this.Separator2, this.commandManagerItemTreeNodeProperties1, this.commandManagerSettings1, this.Separator7, this.commandManagerItemTreeNodeImport1, this.commandManagerItemTreeNodeScale1, this.Separator6, this.commandManagerItemTreeNodeSave2, this.commandManagerItemTreeNodeSaveAs2, this.Separator3, this.commandManagerItemTreeNodeDelete2, this.Separator11, this.commandManagerExpandCollapse5});
			resources.ApplyResources(this.contextMenuDocItemTreeNode, "contextMenuDocItemTreeNode");
			this.contextMenuDocItemTreeNode.Popup += new System.EventHandler(this.contextMenuDocItemTreeNode_Popup);
			//commandManagerItemTreeNodeOpen3
			resources.ApplyResources(this.commandManagerItemTreeNodeOpen3, "commandManagerItemTreeNodeOpen3");
			this.commandManagerItemTreeNodeOpen3.Name = "commandManagerItemTreeNodeOpen3";
			//commandManagerItemTreeNodeClose3
			resources.ApplyResources(this.commandManagerItemTreeNodeClose3, "commandManagerItemTreeNodeClose3");
			this.commandManagerItemTreeNodeClose3.Name = "commandManagerItemTreeNodeClose3";
			//Separator2
			this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator2, "Separator2");
			this.Separator2.Name = "Separator2";
			//commandManagerItemTreeNodeProperties1
			resources.ApplyResources(this.commandManagerItemTreeNodeProperties1, "commandManagerItemTreeNodeProperties1");
			this.commandManagerItemTreeNodeProperties1.Name = "commandManagerItemTreeNodeProperties1";
			//commandManagerSettings1
			resources.ApplyResources(this.commandManagerSettings1, "commandManagerSettings1");
			this.commandManagerSettings1.Name = "commandManagerSettings1";
			//Separator7
			this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator7, "Separator7");
			this.Separator7.Name = "Separator7";
			//commandManagerItemTreeNodeImport1
			resources.ApplyResources(this.commandManagerItemTreeNodeImport1, "commandManagerItemTreeNodeImport1");
			this.commandManagerItemTreeNodeImport1.Name = "commandManagerItemTreeNodeImport1";
			//commandManagerItemTreeNodeScale1
			resources.ApplyResources(this.commandManagerItemTreeNodeScale1, "commandManagerItemTreeNodeScale1");
			this.commandManagerItemTreeNodeScale1.Name = "commandManagerItemTreeNodeScale1";
			//Separator6
			this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator6, "Separator6");
			this.Separator6.Name = "Separator6";
			//commandManagerItemTreeNodeSave2
			resources.ApplyResources(this.commandManagerItemTreeNodeSave2, "commandManagerItemTreeNodeSave2");
			this.commandManagerItemTreeNodeSave2.Name = "commandManagerItemTreeNodeSave2";
			//commandManagerItemTreeNodeSaveAs2
			resources.ApplyResources(this.commandManagerItemTreeNodeSaveAs2, "commandManagerItemTreeNodeSaveAs2");
			this.commandManagerItemTreeNodeSaveAs2.Name = "commandManagerItemTreeNodeSaveAs2";
			//Separator3
			this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator3, "Separator3");
			this.Separator3.Name = "Separator3";
			//commandManagerItemTreeNodeDelete2
			resources.ApplyResources(this.commandManagerItemTreeNodeDelete2, "commandManagerItemTreeNodeDelete2");
			this.commandManagerItemTreeNodeDelete2.Name = "commandManagerItemTreeNodeDelete2";
			//Separator11
			this.Separator11.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator11, "Separator11");
			this.Separator11.Name = "Separator11";
			//commandManagerExpandCollapse5
			resources.ApplyResources(this.commandManagerExpandCollapse5, "commandManagerExpandCollapse5");
			this.commandManagerExpandCollapse5.Name = "commandManagerExpandCollapse5";
			//contextMenuLinkItemTreeNode
			this.contextMenuLinkItemTreeNode.CommandManager = this.commandManager;
			this.contextMenuLinkItemTreeNode.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {this.commandManagerItemTreeNodeUnLink1});
			resources.ApplyResources(this.contextMenuLinkItemTreeNode, "contextMenuLinkItemTreeNode");
			this.contextMenuLinkItemTreeNode.Popup += new System.EventHandler(this.contextMenuLinkItemTreeNode_Popup);
			//commandManagerItemTreeNodeUnLink1
			resources.ApplyResources(this.commandManagerItemTreeNodeUnLink1, "commandManagerItemTreeNodeUnLink1");
			this.commandManagerItemTreeNodeUnLink1.Name = "commandManagerItemTreeNodeUnLink1";
			//LeftRebar1
			this.LeftRebar1.CommandManager = this.commandManager;
			resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
			this.LeftRebar1.Name = "LeftRebar1";
			//RightRebar1
			this.RightRebar1.CommandManager = this.commandManager;
			resources.ApplyResources(this.RightRebar1, "RightRebar1");
			this.RightRebar1.Name = "RightRebar1";
			//TopRebar1
			this.TopRebar1.CommandManager = this.commandManager;
			resources.ApplyResources(this.TopRebar1, "TopRebar1");
			this.TopRebar1.Name = "TopRebar1";
			//commandJanusTitleTreeNew
			resources.ApplyResources(this.commandJanusTitleTreeNew, "commandJanusTitleTreeNew");
			this.commandJanusTitleTreeNew.Name = "commandJanusTitleTreeNew";
			//commandManagerExpandCollapse2
			resources.ApplyResources(this.commandManagerExpandCollapse2, "commandManagerExpandCollapse2");
			this.commandManagerExpandCollapse2.Name = "commandManagerExpandCollapse2";
			//commandManagerExpandCollapse3
			resources.ApplyResources(this.commandManagerExpandCollapse3, "commandManagerExpandCollapse3");
			this.commandManagerExpandCollapse3.Name = "commandManagerExpandCollapse3";
			//labelExpired
			resources.ApplyResources(this.labelExpired, "labelExpired");
			this.labelExpired.ForeColor = System.Drawing.Color.Red;
			this.labelExpired.Name = "labelExpired";
			//$this
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelExpired);
			this.Controls.Add(this.treeViewProject);
			this.Controls.Add(this.TopRebar1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Name = "CPProjectControl";
			this.Load += new System.EventHandler(this.CPProjectControl_Load);
			((System.ComponentModel.ISupportInitialize) (this.commandManager)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.BottomRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuTitleTreeNode)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuProjectTreeNode)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuItemTreeNode)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuDocItemTreeNode)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.contextMenuLinkItemTreeNode)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.LeftRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.RightRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.TopRebar1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
