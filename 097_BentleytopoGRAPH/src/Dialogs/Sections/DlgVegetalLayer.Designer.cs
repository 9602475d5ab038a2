namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgVegetalLayer
    {
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgVegetalLayer));
            this.gridVegetalLayer = new CPControls.CPGridEX();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            this.btClear = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridVegetalLayer)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridVegetalLayer
            // 
            this.gridVegetalLayer.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridVegetalLayer.AllowCardSizing = false;
            this.gridVegetalLayer.AllowColumnDrag = false;
            this.gridVegetalLayer.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridVegetalLayer.AlternatingColors = true;
            resources.ApplyResources(this.gridVegetalLayer, "gridVegetalLayer");
            this.gridVegetalLayer.AutomaticSort = false;
            this.gridVegetalLayer.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridVegetalLayer.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.EntireRow;
            this.gridVegetalLayer.ConfigName = null;
            this.gridVegetalLayer.GroupByBoxVisible = false;
            this.gridVegetalLayer.Name = "gridVegetalLayer";
            this.gridVegetalLayer.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridVegetalLayer.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridVegetalLayer.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridVegetalLayer.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridVegetalLayer.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gridVegetalLayer.UpdateMode = Janus.Windows.GridEX.UpdateMode.CellUpdate;
            this.gridVegetalLayer.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.gridVegetalLayer.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridVegetalLayer_CellValueChanged);
            this.gridVegetalLayer.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridVegetalLayer_GetNewRow);
            this.gridVegetalLayer.DropDownHide += new Janus.Windows.GridEX.DropDownHideEventHandler(this.gridVegetalLayer_DropDownHide);
            this.gridVegetalLayer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridVegetalLayer_MouseClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertLineItem,
            this.deleteLineItem,
            this.deleteAllItem});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // insertLineItem
            // 
            resources.ApplyResources(this.insertLineItem, "insertLineItem");
            this.insertLineItem.Name = "insertLineItem";
            this.insertLineItem.Click += new System.EventHandler(this.insertLineItem_Click);
            // 
            // deleteLineItem
            // 
            resources.ApplyResources(this.deleteLineItem, "deleteLineItem");
            this.deleteLineItem.Name = "deleteLineItem";
            this.deleteLineItem.Click += new System.EventHandler(this.deleteLineItem_Click);
            // 
            // deleteAllItem
            // 
            resources.ApplyResources(this.deleteAllItem, "deleteAllItem");
            this.deleteAllItem.Name = "deleteAllItem";
            this.deleteAllItem.Click += new System.EventHandler(this.deleteAllItem_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // btClear
            // 
            resources.ApplyResources(this.btClear, "btClear");
            this.btClear.Name = "btClear";
            this.btClear.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.btClear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // DlgVegetalLayer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btClear);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.gridVegetalLayer);
            this.MinimizeBox = false;
            this.Name = "DlgVegetalLayer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgVegetalLayer_FormClosing);
            this.Load += new System.EventHandler(this.DlgVegetalLayer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridVegetalLayer)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private CPControls.CPGridEX gridVegetalLayer;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem insertLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllItem;
        private Janus.Windows.EditControls.UIButton buttonClose;
        private Janus.Windows.EditControls.UIButton btClear;
    }
}
