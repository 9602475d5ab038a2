using System.Windows.Forms;
namespace Bentley.topoGRAPH.Dialogs.Roads
{
    partial class DlgInsertion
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
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgInsertion));
            this.btClear = new Janus.Windows.EditControls.UIButton();
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            this.gridInsertion = new CPControls.CPGridEX();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertStakeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteStakeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btInsert = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridInsertion)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btClear
            // 
            resources.ApplyResources(this.btClear, "btClear");
            this.btClear.Name = "btClear";
            this.btClear.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.btClear.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // gridInsertion
            // 
            resources.ApplyResources(this.gridInsertion, "gridInsertion");
            this.gridInsertion.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridInsertion.AllowCardSizing = false;
            this.gridInsertion.AllowColumnDrag = false;
            this.gridInsertion.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridInsertion.AlternatingColors = true;
            this.gridInsertion.AutomaticSort = false;
            this.gridInsertion.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridInsertion.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.EntireRow;
            this.gridInsertion.ConfigName = null;
            this.gridInsertion.ContextMenuStrip = this.contextMenu;
            this.gridInsertion.GroupByBoxVisible = false;
            this.gridInsertion.Name = "gridInsertion";
            this.gridInsertion.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridInsertion.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.DarkGray;
            this.gridInsertion.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridInsertion.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridInsertion.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
            this.gridInsertion.UpdateMode = Janus.Windows.GridEX.UpdateMode.RowUpdate;
            this.gridInsertion.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridInsertion.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridInsertion_CellValueChanged);
            this.gridInsertion.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler(this.gridInsertion_GetNewRow);
            this.gridInsertion.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridInsertion_CellEdited);
            this.gridInsertion.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridInsertion_MouseClick);
            // 
            // contextMenu
            // 
            resources.ApplyResources(this.contextMenu, "contextMenu");
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertStakeToolStripMenuItem,
            this.deleteStakeToolStripMenuItem,
            this.deleteAllToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            // 
            // insertStakeToolStripMenuItem
            // 
            resources.ApplyResources(this.insertStakeToolStripMenuItem, "insertStakeToolStripMenuItem");
            this.insertStakeToolStripMenuItem.Name = "insertStakeToolStripMenuItem";
            this.insertStakeToolStripMenuItem.Click += new System.EventHandler(this.insertStakeToolStripMenuItem_Click);
            // 
            // deleteStakeToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteStakeToolStripMenuItem, "deleteStakeToolStripMenuItem");
            this.deleteStakeToolStripMenuItem.Name = "deleteStakeToolStripMenuItem";
            this.deleteStakeToolStripMenuItem.Click += new System.EventHandler(this.deleteStakeToolStripMenuItem_Click);
            // 
            // deleteAllToolStripMenuItem
            // 
            resources.ApplyResources(this.deleteAllToolStripMenuItem, "deleteAllToolStripMenuItem");
            this.deleteAllToolStripMenuItem.Name = "deleteAllToolStripMenuItem";
            this.deleteAllToolStripMenuItem.Click += new System.EventHandler(this.deleteAllToolStripMenuItem_Click);
            // 
            // btInsert
            // 
            resources.ApplyResources(this.btInsert, "btInsert");
            this.btInsert.Name = "btInsert";
            this.btInsert.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.DarkGray;
            this.btInsert.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btInsert.Click += new System.EventHandler(this.btInsert_Click);
            // 
            // DlgInsertion
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btInsert);
            this.Controls.Add(this.gridInsertion);
            this.Controls.Add(this.btClear);
            this.Controls.Add(this.buttonClose);
            this.MinimizeBox = false;
            this.Name = "DlgInsertion";
            this.Load += new System.EventHandler(this.DlgInsertion_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridInsertion)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Janus.Windows.EditControls.UIButton btClear;
        private Janus.Windows.EditControls.UIButton buttonClose;
        private CPControls.CPGridEX gridInsertion;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem insertStakeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteStakeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllToolStripMenuItem;
        private Janus.Windows.EditControls.UIButton btInsert;
    }
}
