using Bentley.topoGRAPH.EngineViewer;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    partial class EditCoordinates
    {
        /// <summary> 
        /// Variable del diseñador necesaria
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Destroy
        /// <summary> 
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCoordinates));
			this.gridCoordinates = new CPControls.CPGridEX();
			this.comboDatum = new Janus.Windows.EditControls.UIComboBox();
			this.labelDatum = new System.Windows.Forms.Label();
			this.labelMeridianoCentral = new System.Windows.Forms.Label();
			this.comboEWHemisphere = new Janus.Windows.EditControls.UIComboBox();
			this.comboHemisphere = new Janus.Windows.EditControls.UIComboBox();
			this.labelHemisphere = new System.Windows.Forms.Label();
			this.editMeridianoCentral = new CPControls.CPAngleEditBox();
			this.commandManagerCoordinates = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
			this.gridContextMenu = new Janus.Windows.UI.CommandBars.UIContextMenu();
			this.commandInsertPoint2 = new Janus.Windows.UI.CommandBars.UICommand("commandInsertPoint");
			this.commandDeletePoint2 = new Janus.Windows.UI.CommandBars.UICommand("commandDeletePoint");
			this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.CommandExportCSV1 = new Janus.Windows.UI.CommandBars.UICommand("CommandExportCSV");
			this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandSelectAll2 = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAll");
			this.commandUnselectAll2 = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectAll");
			this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.CommandCopy1 = new Janus.Windows.UI.CommandBars.UICommand("CommandCopy");
			this.CommandPaste1 = new Janus.Windows.UI.CommandBars.UICommand("CommandPaste");
			this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.toolBar = new Janus.Windows.UI.CommandBars.UICommandBar();
			this.commandUndo1 = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
			this.commandRedo1 = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
			this.Separator11 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandRotate1 = new Janus.Windows.UI.CommandBars.UICommand("commandRotate");
			this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandTranslate1 = new Janus.Windows.UI.CommandBars.UICommand("commandTranslate");
			this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandRenumber1 = new Janus.Windows.UI.CommandBars.UICommand("commandRenumber");
			this.Separator8 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandReplaceCodes1 = new Janus.Windows.UI.CommandBars.UICommand("commandReplaceCodes");
			this.Separator9 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandSearch1 = new Janus.Windows.UI.CommandBars.UICommand("commandSearch");
			this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandReport1 = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
			this.Separator12 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandAdjustCoordinates1 = new Janus.Windows.UI.CommandBars.UICommand("commandAdjustCoordinates");
			this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandInsertPoint = new Janus.Windows.UI.CommandBars.UICommand("commandInsertPoint");
			this.commandDeletePoint = new Janus.Windows.UI.CommandBars.UICommand("commandDeletePoint");
			this.commandSelectAll = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAll");
			this.commandUnselectAll = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectAll");
			this.CommandExportCSV = new Janus.Windows.UI.CommandBars.UICommand("CommandExportCSV");
			this.CommandCopy = new Janus.Windows.UI.CommandBars.UICommand("CommandCopy");
			this.CommandPaste = new Janus.Windows.UI.CommandBars.UICommand("CommandPaste");
			this.commandUndo = new Janus.Windows.UI.CommandBars.UICommand("commandUndo");
			this.commandRedo = new Janus.Windows.UI.CommandBars.UICommand("commandRedo");
			this.commandRotate = new Janus.Windows.UI.CommandBars.UICommand("commandRotate");
			this.commandTranslate = new Janus.Windows.UI.CommandBars.UICommand("commandTranslate");
			this.commandRenumber = new Janus.Windows.UI.CommandBars.UICommand("commandRenumber");
			this.commandReplaceCodes = new Janus.Windows.UI.CommandBars.UICommand("commandReplaceCodes");
			this.commandSearch = new Janus.Windows.UI.CommandBars.UICommand("commandSearch");
			this.commandSearchByName1 = new Janus.Windows.UI.CommandBars.UICommand("commandSearchByName");
			this.commandSearchByCoordinates1 = new Janus.Windows.UI.CommandBars.UICommand("commandSearchByCoordinates");
			this.commandReport = new Janus.Windows.UI.CommandBars.UICommand("commandReport");
			this.commandreportCoordinates1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportCoordinates");
			this.commandReportArea1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportArea");
			this.commandReportAzimuthDistance1 = new Janus.Windows.UI.CommandBars.UICommand("commandReportAzimuthDistance");
			this.commandSearchByName = new Janus.Windows.UI.CommandBars.UICommand("commandSearchByName");
			this.commandSearchByCoordinates = new Janus.Windows.UI.CommandBars.UICommand("commandSearchByCoordinates");
			this.commandReportArea = new Janus.Windows.UI.CommandBars.UICommand("commandReportArea");
			this.commandReportAzimuthDistance = new Janus.Windows.UI.CommandBars.UICommand("commandReportAzimuthDistance");
			this.commandReportCoordinates = new Janus.Windows.UI.CommandBars.UICommand("commandReportCoordinates");
			this.commandSettings = new Janus.Windows.UI.CommandBars.UICommand("commandSettings");
			this.commandAdjustCoordinates = new Janus.Windows.UI.CommandBars.UICommand("commandAdjustCoordinates");
			this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
			this.TopRebarCoordinates = new Janus.Windows.UI.CommandBars.UIRebar();
			this.commandInsertPoint1 = new Janus.Windows.UI.CommandBars.UICommand("commandInsertPoint");
			this.commandDeletePoint1 = new Janus.Windows.UI.CommandBars.UICommand("commandDeletePoint");
			this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
			this.commandSelectAll1 = new Janus.Windows.UI.CommandBars.UICommand("commandSelectAll");
			this.commandUnselectAll1 = new Janus.Windows.UI.CommandBars.UICommand("commandUnselectAll");
			((System.ComponentModel.ISupportInitialize)(this.gridCoordinates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.commandManagerCoordinates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridContextMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebarCoordinates)).BeginInit();
			this.TopRebarCoordinates.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridCoordinates
			// 
			this.gridCoordinates.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridCoordinates.AllowCardSizing = false;
			this.gridCoordinates.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridCoordinates.AlternatingColors = true;
			resources.ApplyResources(this.gridCoordinates, "gridCoordinates");
			this.gridCoordinates.AutomaticSort = false;
			this.gridCoordinates.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
			this.gridCoordinates.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.MultipleCells;
			this.gridCoordinates.ConfigName = null;
			this.commandManagerCoordinates.SetContextMenu(this.gridCoordinates, this.gridContextMenu);
			this.gridCoordinates.GroupByBoxVisible = false;
			this.gridCoordinates.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
			this.gridCoordinates.Name = "gridCoordinates";
			this.gridCoordinates.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.NextRow;
			this.gridCoordinates.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
			this.gridCoordinates.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
			this.gridCoordinates.RecordNavigator = true;
			this.gridCoordinates.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
			this.gridCoordinates.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridCoordinates.SelectionMode = Janus.Windows.GridEX.SelectionMode.InvisibleMultiSelect;
			this.gridCoordinates.SettingsKey = "cpGridCoordinates";
			this.gridCoordinates.UpdateMode = Janus.Windows.GridEX.UpdateMode.CurrentCell;
			this.gridCoordinates.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.gridCoordinates.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridCoordinates_GetNewRow);
			this.gridCoordinates.ColumnMoved += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridCoordinates_ColumnMoved);
			this.gridCoordinates.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridCoordinates_CellUpdated);
			this.gridCoordinates.DeletingRecords += new System.ComponentModel.CancelEventHandler(this.gridCoordinates_DeletingRecords);
			this.gridCoordinates.RecordsDeleted += new System.EventHandler(this.gridCoordinates_RecordsDeleted);
			this.gridCoordinates.RecordUpdated += new System.EventHandler(this.gridCoordinates_RecordUpdated);
			this.gridCoordinates.RecordAdded += new System.EventHandler(this.gridCoordinates_RecordsAdded);
			this.gridCoordinates.SizingColumn += new Janus.Windows.GridEX.SizingColumnEventHandler(this.gridCoordinates_SizingColumn);
			this.gridCoordinates.SelectionChanged += new System.EventHandler(this.gridCoordinates_SelectionChanged);
			this.gridCoordinates.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridCoordinates_KeyDown);
			this.gridCoordinates.Leave += new System.EventHandler(this.gridCoordinates_Leave);
			// 
			// comboDatum
			// 
			this.comboDatum.BorderStyle = Janus.Windows.UI.BorderStyle.FixedSingle;
			this.comboDatum.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.comboDatum, "comboDatum");
			this.comboDatum.Name = "comboDatum";
			this.comboDatum.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.comboDatum.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.comboDatum.SelectedItemChanged += new System.EventHandler(this.comboDatum_SelectedItemChanged);
			this.comboDatum.Enter += new System.EventHandler(this.comboBox_Enter);
			this.comboDatum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_KeyDown);
			this.comboDatum.Leave += new System.EventHandler(this.comboBox_Leave);
			// 
			// labelDatum
			// 
			resources.ApplyResources(this.labelDatum, "labelDatum");
			this.labelDatum.BackColor = System.Drawing.Color.Transparent;
			this.labelDatum.Name = "labelDatum";
			// 
			// labelMeridianoCentral
			// 
			resources.ApplyResources(this.labelMeridianoCentral, "labelMeridianoCentral");
			this.labelMeridianoCentral.BackColor = System.Drawing.Color.Transparent;
			this.labelMeridianoCentral.Name = "labelMeridianoCentral";
			// 
			// comboEWHemisphere
			// 
			this.comboEWHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.FixedSingle;
			this.comboEWHemisphere.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.comboEWHemisphere, "comboEWHemisphere");
			this.comboEWHemisphere.Name = "comboEWHemisphere";
			this.comboEWHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.comboEWHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.comboEWHemisphere.SelectedItemChanged += new System.EventHandler(this.comboEWHemisphere_SelectedItemChanged);
			this.comboEWHemisphere.Enter += new System.EventHandler(this.comboBox_Enter);
			this.comboEWHemisphere.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_KeyDown);
			this.comboEWHemisphere.Leave += new System.EventHandler(this.comboBox_Leave);
			// 
			// comboHemisphere
			// 
			this.comboHemisphere.BorderStyle = Janus.Windows.UI.BorderStyle.FixedSingle;
			this.comboHemisphere.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			resources.ApplyResources(this.comboHemisphere, "comboHemisphere");
			this.comboHemisphere.Name = "comboHemisphere";
			this.comboHemisphere.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.comboHemisphere.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.comboHemisphere.SelectedItemChanged += new System.EventHandler(this.comboHemisphere_SelectedItemChanged);
			this.comboHemisphere.Enter += new System.EventHandler(this.comboBox_Enter);
			this.comboHemisphere.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_KeyDown);
			this.comboHemisphere.Leave += new System.EventHandler(this.comboBox_Leave);
			// 
			// labelHemisphere
			// 
			resources.ApplyResources(this.labelHemisphere, "labelHemisphere");
			this.labelHemisphere.BackColor = System.Drawing.Color.Transparent;
			this.labelHemisphere.Name = "labelHemisphere";
			// 
			// editMeridianoCentral
			// 
			this.editMeridianoCentral.AngularUnit = SysaNix.AngularUnit.Degree;
			this.editMeridianoCentral.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
			this.editMeridianoCentral.Decimals = 0;
			resources.ApplyResources(this.editMeridianoCentral, "editMeridianoCentral");
			this.editMeridianoCentral.Name = "editMeridianoCentral";
			this.editMeridianoCentral.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
			this.editMeridianoCentral.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
			this.editMeridianoCentral.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
			this.editMeridianoCentral.TextChanged += new System.EventHandler(this.editMeridianoCentral_TextChanged);
			this.editMeridianoCentral.Enter += new System.EventHandler(this.editMeridianoCentral_Enter);
			this.editMeridianoCentral.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControl_KeyDown);
			this.editMeridianoCentral.Leave += new System.EventHandler(this.editMeridianoCentral_Leave);
			// 
			// commandManagerCoordinates
			// 
			this.commandManagerCoordinates.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManagerCoordinates.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
			resources.ApplyResources(this.commandManagerCoordinates, "commandManagerCoordinates");
			this.commandManagerCoordinates.BottomRebar = this.BottomRebar1;
			this.commandManagerCoordinates.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
			this.commandManagerCoordinates.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandInsertPoint,
            this.commandDeletePoint,
            this.commandSelectAll,
            this.commandUnselectAll,
            this.CommandExportCSV,
            this.CommandCopy,
            this.CommandPaste,
            this.commandUndo,
            this.commandRedo,
            this.commandRotate,
            this.commandTranslate,
            this.commandRenumber,
            this.commandReplaceCodes,
            this.commandSearch,
            this.commandReport,
            this.commandSearchByName,
            this.commandSearchByCoordinates,
            this.commandReportArea,
            this.commandReportAzimuthDistance,
            this.commandReportCoordinates,
            this.commandSettings,
            this.commandAdjustCoordinates});
			this.commandManagerCoordinates.ContainerControl = this;
			this.commandManagerCoordinates.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.gridContextMenu});
			this.commandManagerCoordinates.EditContextMenu.Key = resources.GetString("commandManagerCoordinates.EditContextMenu.Key");
			this.commandManagerCoordinates.Id = new System.Guid("1cc2d11a-d309-46b3-b4ae-8542a23f2fac");
			this.commandManagerCoordinates.LeftRebar = this.LeftRebar1;
			this.commandManagerCoordinates.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
			this.commandManagerCoordinates.RightRebar = this.RightRebar1;
			this.commandManagerCoordinates.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManagerCoordinates.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
			this.commandManagerCoordinates.TopRebar = this.TopRebarCoordinates;
			this.commandManagerCoordinates.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			// 
			// gridContextMenu
			// 
			this.gridContextMenu.CommandManager = this.commandManagerCoordinates;
            this.gridContextMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandInsertPoint2,
            this.commandDeletePoint2,
            this.Separator1,
            this.CommandExportCSV1,
            this.Separator2,
            this.commandSelectAll2,
            this.commandUnselectAll2,
            this.Separator4,
            this.CommandCopy1,
            this.CommandPaste1});
			resources.ApplyResources(this.gridContextMenu, "gridContextMenu");
			this.gridContextMenu.Popup += new System.EventHandler(this.gridContextMenu_Popup);
			// 
			// commandInsertPoint2
			// 
			resources.ApplyResources(this.commandInsertPoint2, "commandInsertPoint2");
			this.commandInsertPoint2.Name = "commandInsertPoint2";
			// 
			// commandDeletePoint2
			// 
			resources.ApplyResources(this.commandDeletePoint2, "commandDeletePoint2");
			this.commandDeletePoint2.Name = "commandDeletePoint2";
			// 
			// Separator1
			// 
			this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator1, "Separator1");
			this.Separator1.Name = "Separator1";
			// 
			// CommandExportCSV1
			// 
			resources.ApplyResources(this.CommandExportCSV1, "CommandExportCSV1");
			this.CommandExportCSV1.Name = "CommandExportCSV1";
			// 
			// Separator2
			// 
			this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator2, "Separator2");
			this.Separator2.Name = "Separator2";
			// 
			// commandSelectAll2
			// 
			resources.ApplyResources(this.commandSelectAll2, "commandSelectAll2");
			this.commandSelectAll2.Name = "commandSelectAll2";
			// 
			// commandUnselectAll2
			// 
			resources.ApplyResources(this.commandUnselectAll2, "commandUnselectAll2");
			this.commandUnselectAll2.Name = "commandUnselectAll2";
			// 
			// Separator4
			// 
			this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator4, "Separator4");
			this.Separator4.Name = "Separator4";
			// 
			// CommandCopy1
			// 
			resources.ApplyResources(this.CommandCopy1, "CommandCopy1");
			this.CommandCopy1.Name = "CommandCopy1";
			// 
			// CommandPaste1
			// 
			resources.ApplyResources(this.CommandPaste1, "CommandPaste1");
			this.CommandPaste1.Name = "CommandPaste1";
			// 
			// BottomRebar1
			// 
			this.BottomRebar1.CommandManager = this.commandManagerCoordinates;
			resources.ApplyResources(this.BottomRebar1, "BottomRebar1");
			this.BottomRebar1.Name = "BottomRebar1";
			// 
			// toolBar
			// 
			this.toolBar.CommandManager = this.commandManagerCoordinates;
            this.toolBar.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandUndo1,
            this.commandRedo1,
            this.Separator11,
            this.commandRotate1,
            this.Separator6,
            this.commandTranslate1,
            this.Separator7,
            this.commandRenumber1,
            this.Separator8,
            this.commandReplaceCodes1,
            this.Separator9,
            this.commandSearch1,
            this.Separator10,
            this.commandReport1,
            this.Separator12,
            this.commandAdjustCoordinates1,
            this.Separator5});
			this.toolBar.FullRow = true;
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Name = "toolBar";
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
			// Separator11
			// 
			this.Separator11.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator11, "Separator11");
			this.Separator11.Name = "Separator11";
			// 
			// commandRotate1
			// 
			resources.ApplyResources(this.commandRotate1, "commandRotate1");
			this.commandRotate1.Name = "commandRotate1";
			// 
			// Separator6
			// 
			this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator6, "Separator6");
			this.Separator6.Name = "Separator6";
			// 
			// commandTranslate1
			// 
			resources.ApplyResources(this.commandTranslate1, "commandTranslate1");
			this.commandTranslate1.Name = "commandTranslate1";
			// 
			// Separator7
			// 
			this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator7, "Separator7");
			this.Separator7.Name = "Separator7";
			// 
			// commandRenumber1
			// 
			resources.ApplyResources(this.commandRenumber1, "commandRenumber1");
			this.commandRenumber1.Name = "commandRenumber1";
			// 
			// Separator8
			// 
			this.Separator8.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator8, "Separator8");
			this.Separator8.Name = "Separator8";
			// 
			// commandReplaceCodes1
			// 
			resources.ApplyResources(this.commandReplaceCodes1, "commandReplaceCodes1");
			this.commandReplaceCodes1.Name = "commandReplaceCodes1";
			// 
			// Separator9
			// 
			this.Separator9.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator9, "Separator9");
			this.Separator9.Name = "Separator9";
			// 
			// commandSearch1
			// 
			resources.ApplyResources(this.commandSearch1, "commandSearch1");
			this.commandSearch1.Name = "commandSearch1";
			// 
			// Separator10
			// 
			this.Separator10.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator10, "Separator10");
			this.Separator10.Name = "Separator10";
			// 
			// commandReport1
			// 
			resources.ApplyResources(this.commandReport1, "commandReport1");
			this.commandReport1.Name = "commandReport1";
			// 
			// Separator12
			// 
			this.Separator12.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator12, "Separator12");
			this.Separator12.Name = "Separator12";
			// 
			// commandAdjustCoordinates1
			// 
			resources.ApplyResources(this.commandAdjustCoordinates1, "commandAdjustCoordinates1");
			this.commandAdjustCoordinates1.Name = "commandAdjustCoordinates1";
			// 
			// Separator5
			// 
			this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator5, "Separator5");
			this.Separator5.Name = "Separator5";
			// 
			// commandInsertPoint
			// 
			resources.ApplyResources(this.commandInsertPoint, "commandInsertPoint");
			this.commandInsertPoint.Name = "commandInsertPoint";
			this.commandInsertPoint.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandInsertPoint_Click);
			// 
			// commandDeletePoint
			// 
			resources.ApplyResources(this.commandDeletePoint, "commandDeletePoint");
			this.commandDeletePoint.Name = "commandDeletePoint";
			this.commandDeletePoint.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandDeletePoint_Click);
			// 
			// commandSelectAll
			// 
			resources.ApplyResources(this.commandSelectAll, "commandSelectAll");
			this.commandSelectAll.Name = "commandSelectAll";
			this.commandSelectAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSelectAll_Click);
			// 
			// commandUnselectAll
			// 
			resources.ApplyResources(this.commandUnselectAll, "commandUnselectAll");
			this.commandUnselectAll.Name = "commandUnselectAll";
			this.commandUnselectAll.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUnselectAll_Click);
			// 
			// CommandExportCSV
			// 
			resources.ApplyResources(this.CommandExportCSV, "CommandExportCSV");
			this.CommandExportCSV.Name = "CommandExportCSV";
			this.CommandExportCSV.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandExportCSV_Click);
			// 
			// CommandCopy
			// 
			resources.ApplyResources(this.CommandCopy, "CommandCopy");
			this.CommandCopy.Name = "CommandCopy";
			this.CommandCopy.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandCopy_Click);
			// 
			// CommandPaste
			// 
			resources.ApplyResources(this.CommandPaste, "CommandPaste");
			this.CommandPaste.Name = "CommandPaste";
			this.CommandPaste.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.CommandPaste_Click);
			// 
			// commandUndo
			// 
			resources.ApplyResources(this.commandUndo, "commandUndo");
			this.commandUndo.Name = "commandUndo";
			this.commandUndo.ShowInCustomizeDialog = false;
			this.commandUndo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandUndo_Click);
			// 
			// commandRedo
			// 
			resources.ApplyResources(this.commandRedo, "commandRedo");
			this.commandRedo.Name = "commandRedo";
			this.commandRedo.ShowInCustomizeDialog = false;
			this.commandRedo.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRedo_Click);
			// 
			// commandRotate
			// 
			resources.ApplyResources(this.commandRotate, "commandRotate");
			this.commandRotate.Name = "commandRotate";
			this.commandRotate.ShowInCustomizeDialog = false;
			this.commandRotate.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRotate_Click);
			// 
			// commandTranslate
			// 
			resources.ApplyResources(this.commandTranslate, "commandTranslate");
			this.commandTranslate.Name = "commandTranslate";
			this.commandTranslate.ShowInCustomizeDialog = false;
			this.commandTranslate.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandTranslate_Click);
			// 
			// commandRenumber
			// 
			resources.ApplyResources(this.commandRenumber, "commandRenumber");
			this.commandRenumber.Name = "commandRenumber";
			this.commandRenumber.ShowInCustomizeDialog = false;
			this.commandRenumber.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandRenumber_Click);
			// 
			// commandReplaceCodes
			// 
			resources.ApplyResources(this.commandReplaceCodes, "commandReplaceCodes");
			this.commandReplaceCodes.Name = "commandReplaceCodes";
			this.commandReplaceCodes.ShowInCustomizeDialog = false;
			this.commandReplaceCodes.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReplaceCodes_Click);
			// 
			// commandSearch
			// 
            this.commandSearch.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandSearchByName1,
            this.commandSearchByCoordinates1});
			resources.ApplyResources(this.commandSearch, "commandSearch");
			this.commandSearch.Name = "commandSearch";
			this.commandSearch.ShowInCustomizeDialog = false;
			// 
			// commandSearchByName1
			// 
			resources.ApplyResources(this.commandSearchByName1, "commandSearchByName1");
			this.commandSearchByName1.Name = "commandSearchByName1";
			// 
			// commandSearchByCoordinates1
			// 
			resources.ApplyResources(this.commandSearchByCoordinates1, "commandSearchByCoordinates1");
			this.commandSearchByCoordinates1.Name = "commandSearchByCoordinates1";
			// 
			// commandReport
			// 
			this.commandReport.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.commandreportCoordinates1,
            this.commandReportArea1,
            this.commandReportAzimuthDistance1});
			resources.ApplyResources(this.commandReport, "commandReport");
			this.commandReport.Name = "commandReport";
			this.commandReport.ShowInCustomizeDialog = false;
			this.commandReport.Popup += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReport_Popup);
			// 
			// commandreportCoordinates1
			// 
			resources.ApplyResources(this.commandreportCoordinates1, "commandreportCoordinates1");
			this.commandreportCoordinates1.Name = "commandreportCoordinates1";
			// 
			// commandReportArea1
			// 
			resources.ApplyResources(this.commandReportArea1, "commandReportArea1");
			this.commandReportArea1.Name = "commandReportArea1";
			// 
			// commandReportAzimuthDistance1
			// 
			resources.ApplyResources(this.commandReportAzimuthDistance1, "commandReportAzimuthDistance1");
			this.commandReportAzimuthDistance1.Name = "commandReportAzimuthDistance1";
			// 
			// commandSearchByName
			// 
			resources.ApplyResources(this.commandSearchByName, "commandSearchByName");
			this.commandSearchByName.Name = "commandSearchByName";
			this.commandSearchByName.ShowInCustomizeDialog = false;
			this.commandSearchByName.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSearchByName_Click);
			// 
			// commandSearchByCoordinates
			// 
			resources.ApplyResources(this.commandSearchByCoordinates, "commandSearchByCoordinates");
			this.commandSearchByCoordinates.Name = "commandSearchByCoordinates";
			this.commandSearchByCoordinates.ShowInCustomizeDialog = false;
			this.commandSearchByCoordinates.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSearchByCoordinates_Click);
			// 
			// commandReportArea
			// 
			resources.ApplyResources(this.commandReportArea, "commandReportArea");
			this.commandReportArea.Name = "commandReportArea";
			this.commandReportArea.ShowInCustomizeDialog = false;
			this.commandReportArea.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportArea_Click);
			// 
			// commandReportAzimuthDistance
			// 
			resources.ApplyResources(this.commandReportAzimuthDistance, "commandReportAzimuthDistance");
			this.commandReportAzimuthDistance.Name = "commandReportAzimuthDistance";
			this.commandReportAzimuthDistance.ShowInCustomizeDialog = false;
			this.commandReportAzimuthDistance.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandReportAzimuthDistance_Click);
			// 
			// commandReportCoordinates
			// 
			resources.ApplyResources(this.commandReportCoordinates, "commandReportCoordinates");
			this.commandReportCoordinates.Name = "commandReportCoordinates";
			this.commandReportCoordinates.ShowInCustomizeDialog = false;
			this.commandReportCoordinates.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandreportCoordinates_Click);
			// 
			// commandSettings
			// 
			resources.ApplyResources(this.commandSettings, "commandSettings");
			this.commandSettings.Name = "commandSettings";
			this.commandSettings.ShowInCustomizeDialog = false;
			this.commandSettings.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandSettings_Click);
			// 
			// commandAdjustCoordinates
			// 
			resources.ApplyResources(this.commandAdjustCoordinates, "commandAdjustCoordinates");
			this.commandAdjustCoordinates.Name = "commandAdjustCoordinates";
			this.commandAdjustCoordinates.ShowInCustomizeDialog = false;
			this.commandAdjustCoordinates.Click += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.commandAdjustCoordinates_Click);
			// 
			// LeftRebar1
			// 
			this.LeftRebar1.CommandManager = this.commandManagerCoordinates;
			resources.ApplyResources(this.LeftRebar1, "LeftRebar1");
			this.LeftRebar1.Name = "LeftRebar1";
			// 
			// RightRebar1
			// 
			this.RightRebar1.CommandManager = this.commandManagerCoordinates;
			resources.ApplyResources(this.RightRebar1, "RightRebar1");
			this.RightRebar1.Name = "RightRebar1";
			// 
			// TopRebarCoordinates
			// 
            this.TopRebarCoordinates.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.toolBar});
			this.TopRebarCoordinates.CommandManager = this.commandManagerCoordinates;
			this.TopRebarCoordinates.Controls.Add(this.toolBar);
			resources.ApplyResources(this.TopRebarCoordinates, "TopRebarCoordinates");
			this.TopRebarCoordinates.Name = "TopRebarCoordinates";
			this.TopRebarCoordinates.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			// 
			// commandInsertPoint1
			// 
			resources.ApplyResources(this.commandInsertPoint1, "commandInsertPoint1");
			this.commandInsertPoint1.Name = "commandInsertPoint1";
			// 
			// commandDeletePoint1
			// 
			resources.ApplyResources(this.commandDeletePoint1, "commandDeletePoint1");
			this.commandDeletePoint1.Name = "commandDeletePoint1";
			// 
			// Separator3
			// 
			this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
			resources.ApplyResources(this.Separator3, "Separator3");
			this.Separator3.Name = "Separator3";
			// 
			// commandSelectAll1
			// 
			resources.ApplyResources(this.commandSelectAll1, "commandSelectAll1");
			this.commandSelectAll1.Name = "commandSelectAll1";
			// 
			// commandUnselectAll1
			// 
			resources.ApplyResources(this.commandUnselectAll1, "commandUnselectAll1");
			this.commandUnselectAll1.Name = "commandUnselectAll1";
			// 
			// EditCoordinates
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.gridCoordinates);
			this.Controls.Add(this.labelDatum);
			this.Controls.Add(this.labelMeridianoCentral);
			this.Controls.Add(this.comboDatum);
			this.Controls.Add(this.labelHemisphere);
			this.Controls.Add(this.comboHemisphere);
			this.Controls.Add(this.editMeridianoCentral);
			this.Controls.Add(this.comboEWHemisphere);
			this.Controls.Add(this.TopRebarCoordinates);
			this.Name = "EditCoordinates";
			this.Load += new System.EventHandler(this.EditCoordinates_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridCoordinates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.commandManagerCoordinates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridContextMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopRebarCoordinates)).EndInit();
			this.TopRebarCoordinates.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		private CPControls.CPGridEX gridCoordinates;
        private Janus.Windows.EditControls.UIComboBox comboDatum;
        private System.Windows.Forms.Label labelDatum;
        private System.Windows.Forms.Label labelMeridianoCentral;
        private Janus.Windows.EditControls.UIComboBox comboEWHemisphere;
        private Janus.Windows.EditControls.UIComboBox comboHemisphere;
        private System.Windows.Forms.Label labelHemisphere;
        private CPControls.CPAngleEditBox editMeridianoCentral;
        private Janus.Windows.UI.CommandBars.UICommandManager commandManagerCoordinates;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertPoint;
        private Janus.Windows.UI.CommandBars.UICommand commandDeletePoint;
        private Janus.Windows.UI.CommandBars.UICommand commandSelectAll;
        private Janus.Windows.UI.CommandBars.UICommand commandUnselectAll;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebarCoordinates;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertPoint1;
        private Janus.Windows.UI.CommandBars.UICommand commandDeletePoint1;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand commandSelectAll1;
        private Janus.Windows.UI.CommandBars.UICommand commandUnselectAll1;
        private Janus.Windows.UI.CommandBars.UIContextMenu gridContextMenu;
        private Janus.Windows.UI.CommandBars.UICommand commandInsertPoint2;
        private Janus.Windows.UI.CommandBars.UICommand commandDeletePoint2;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand commandSelectAll2;
        private Janus.Windows.UI.CommandBars.UICommand commandUnselectAll2;
        private Janus.Windows.UI.CommandBars.UICommand CommandExportCSV;
        private Janus.Windows.UI.CommandBars.UICommand CommandExportCSV1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand CommandCopy;
        private Janus.Windows.UI.CommandBars.UICommand CommandPaste;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand CommandCopy1;
        private Janus.Windows.UI.CommandBars.UICommand CommandPaste1;

        private Janus.Windows.UI.CommandBars.UICommand commandRotate;
        private Janus.Windows.UI.CommandBars.UICommand commandTranslate;
        private Janus.Windows.UI.CommandBars.UICommand commandRenumber;
        private Janus.Windows.UI.CommandBars.UICommand commandReplaceCodes;
        private Janus.Windows.UI.CommandBars.UICommand commandSearch;
		private Janus.Windows.UI.CommandBars.UICommand commandSearchByName1;
		private Janus.Windows.UI.CommandBars.UICommand commandSearchByCoordinates1;
        private Janus.Windows.UI.CommandBars.UICommand commandReport;
		private Janus.Windows.UI.CommandBars.UICommand commandReportArea1;
		private Janus.Windows.UI.CommandBars.UICommand commandReportAzimuthDistance1;
        private Janus.Windows.UI.CommandBars.UICommand commandSearchByName;
        private Janus.Windows.UI.CommandBars.UICommand commandSearchByCoordinates;
        private Janus.Windows.UI.CommandBars.UICommand commandReportArea;
        private Janus.Windows.UI.CommandBars.UICommand commandReportAzimuthDistance;
        private Janus.Windows.UI.CommandBars.UICommand commandreportCoordinates1;
        private Janus.Windows.UI.CommandBars.UICommand commandReportCoordinates;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo;
        private Janus.Windows.UI.CommandBars.UICommandBar toolBar;
        private Janus.Windows.UI.CommandBars.UICommand commandRotate1;
        private Janus.Windows.UI.CommandBars.UICommand commandTranslate1;
        private Janus.Windows.UI.CommandBars.UICommand commandRenumber1;
        private Janus.Windows.UI.CommandBars.UICommand commandReplaceCodes1;
        private Janus.Windows.UI.CommandBars.UICommand commandSearch1;
        private Janus.Windows.UI.CommandBars.UICommand commandReport1;
        private Janus.Windows.UI.CommandBars.UICommand commandUndo1;
        private Janus.Windows.UI.CommandBars.UICommand commandRedo1;
		private Janus.Windows.UI.CommandBars.UICommand Separator6;
		private Janus.Windows.UI.CommandBars.UICommand Separator7;
		private Janus.Windows.UI.CommandBars.UICommand Separator8;
		private Janus.Windows.UI.CommandBars.UICommand Separator9;
		private Janus.Windows.UI.CommandBars.UICommand Separator10;
		private Janus.Windows.UI.CommandBars.UICommand commandSettings;
		private Janus.Windows.UI.CommandBars.UICommand Separator11;
		private Janus.Windows.UI.CommandBars.UICommand commandAdjustCoordinates;
		private Janus.Windows.UI.CommandBars.UICommand Separator12;
		private Janus.Windows.UI.CommandBars.UICommand commandAdjustCoordinates1;
		private Janus.Windows.UI.CommandBars.UICommand Separator5;
		#endregion

	}
}
