using Janus.Windows.UI.Dock;
namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgTemplateSequence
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

        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem insertLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteLineItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAllItem;
        private Janus.Windows.EditControls.UIButton buttonApply;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.EditControls.UIButton buttonWidening;
        private Janus.Windows.EditControls.UIButton buttonSuperelevation;
        private Janus.Windows.EditControls.UIButton btClearTemplates;
        private CPControls.CPGridEX gridTemplate;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgTemplateSequence));
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.gridTemplate = new CPControls.CPGridEX();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteLineItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonWidening = new Janus.Windows.EditControls.UIButton();
            this.buttonSuperelevation = new Janus.Windows.EditControls.UIButton();
            this.btClearTemplates = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridTemplate)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.ExecutableBlue;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.ExecutableBlue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // gridTemplate
            // 
            resources.ApplyResources(this.gridTemplate, "gridTemplate");
            this.gridTemplate.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridTemplate.AllowCardSizing = false;
            this.gridTemplate.AllowColumnDrag = false;
            this.gridTemplate.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridTemplate.AlternatingColors = true;
            this.gridTemplate.AutomaticSort = false;
            this.gridTemplate.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridTemplate.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.OnlyCells;
            this.gridTemplate.ConfigName = null;
            this.gridTemplate.GroupByBoxVisible = false;
            this.gridTemplate.Name = "gridTemplate";
            this.gridTemplate.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridTemplate.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.ExecutableBlue;
            this.gridTemplate.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowIndex;
            this.gridTemplate.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridTemplate.SelectionMode = Janus.Windows.GridEX.SelectionMode.SingleSelection;
            this.gridTemplate.UpdateMode = Janus.Windows.GridEX.UpdateMode.Cell;
            this.gridTemplate.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.gridTemplate.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.Grid_CellValueChanged);
            this.gridTemplate.DropDownHide += new Janus.Windows.GridEX.DropDownHideEventHandler(this.Grid_DropDownHide);
            this.gridTemplate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseClick);
            // 
            // contextMenu
            // 
            resources.ApplyResources(this.contextMenu, "contextMenu");
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertLineItem,
            this.deleteLineItem,
            this.deleteAllItem});
            this.contextMenu.Name = "contextMenu";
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
            // buttonWidening
            // 
            resources.ApplyResources(this.buttonWidening, "buttonWidening");
            this.buttonWidening.Name = "buttonWidening";
            this.buttonWidening.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.ExecutableBlue;
            this.buttonWidening.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.buttonWidening.Click += new System.EventHandler(this.buttonWidening_Click);
            // 
            // buttonSuperelevation
            // 
            resources.ApplyResources(this.buttonSuperelevation, "buttonSuperelevation");
            this.buttonSuperelevation.Name = "buttonSuperelevation";
            this.buttonSuperelevation.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.ExecutableBlue;
            this.buttonSuperelevation.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.buttonSuperelevation.Click += new System.EventHandler(this.buttonSuperelevation_Click);
            // 
            // btClearTemplates
            // 
            resources.ApplyResources(this.btClearTemplates, "btClearTemplates");
            this.btClearTemplates.Name = "btClearTemplates";
            this.btClearTemplates.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.ExecutableBlue;
            this.btClearTemplates.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btClearTemplates.Click += new System.EventHandler(this.btClearTemplates_Click);
            // 
            // DlgTemplateSequence
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btClearTemplates);
            this.Controls.Add(this.buttonWidening);
            this.Controls.Add(this.buttonSuperelevation);
            this.Controls.Add(this.gridTemplate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.MinimizeBox = false;
            this.Name = "DlgTemplateSequence";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgTemplateSequence_FormClosing);
            this.Load += new System.EventHandler(this.DlgTemplateSequence_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridTemplate)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
