namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgInterferences
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgInterferences));
            this.btClear = new Janus.Windows.EditControls.UIButton();
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            this.gridInterference = new CPControls.CPGridEX();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridInterference)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btClear
            // 
            resources.ApplyResources(this.btClear, "btClear");
            this.btClear.Name = "btClear";
            this.btClear.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.btClear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // gridInterference
            // 
            this.gridInterference.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridInterference.AllowCardSizing = false;
            this.gridInterference.AllowColumnDrag = false;
            this.gridInterference.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridInterference.AlternatingColors = true;
            resources.ApplyResources(this.gridInterference, "gridInterference");
            this.gridInterference.AutomaticSort = false;
            this.gridInterference.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.gridInterference.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.SingleCell;
            this.gridInterference.ConfigName = null;
            this.gridInterference.GroupByBoxVisible = false;
            this.gridInterference.Name = "gridInterference";
            this.gridInterference.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridInterference.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.gridInterference.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.gridInterference.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridInterference.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
            this.gridInterference.UpdateMode = Janus.Windows.GridEX.UpdateMode.ImmediateCellUpdate;
            this.gridInterference.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.gridInterference.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridInterference_CellValueChanged);
            this.gridInterference.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridInterference_GetNewRow);
            this.gridInterference.DropDownHide += new Janus.Windows.GridEX.DropDownHideEventHandler(this.gridInterference_DropDownHide);
            this.gridInterference.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridInterference_MouseClick);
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
            this.contextMenu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridInterference_MouseClick);
            // 
            // insertLineItem
            // 
            this.insertLineItem.Name = "insertLineItem";
            resources.ApplyResources(this.insertLineItem, "insertLineItem");
            this.insertLineItem.Click += new System.EventHandler(this.insertLineItem_Click);
            // 
            // deleteLineItem
            // 
            this.deleteLineItem.Name = "deleteLineItem";
            resources.ApplyResources(this.deleteLineItem, "deleteLineItem");
            this.deleteLineItem.Click += new System.EventHandler(this.deleteLineItem_Click);
            // 
            // deleteAllItem
            // 
            this.deleteAllItem.Name = "deleteAllItem";
            resources.ApplyResources(this.deleteAllItem, "deleteAllItem");
            this.deleteAllItem.Click += new System.EventHandler(this.deleteAllItem_Click);
            // 
            // DlgInterferences
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridInterference);
            this.Controls.Add(this.btClear);
            this.Controls.Add(this.buttonClose);
            this.MinimizeBox = false;
            this.Name = "DlgInterferences";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgInterferences_FormClosing);
            this.Load += new System.EventHandler(this.DlgInterferences_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridInterference)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Janus.Windows.EditControls.UIButton btClear;
        private Janus.Windows.EditControls.UIButton buttonClose;
        private CPControls.CPGridEX gridInterference;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem insertLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllItem;
    }
}
