namespace Bentley.topoGRAPH.Dialogs.Surveying.Options
{
    partial class DlgDescriptionCodes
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

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDescriptionCodes));
            this.gridCodes = new CPControls.CPGridEX();
            this.buttonLoad = new Janus.Windows.EditControls.UIButton();
            this.buttonSave = new Janus.Windows.EditControls.UIButton();
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridCodes)).BeginInit();
            this.SuspendLayout();
            // 
            // gridCodes
            // 
            resources.ApplyResources(this.gridCodes, "gridCodes");
            this.gridCodes.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridCodes.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridCodes.AlternatingColors = true;
            this.gridCodes.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.gridCodes.ConfigName = null;
            this.gridCodes.GroupByBoxVisible = false;
            this.gridCodes.Name = "gridCodes";
            this.gridCodes.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridCodes.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.System;
            this.gridCodes.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.Position;
            this.gridCodes.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridCodes.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gridCodes.UpdateMode = Janus.Windows.GridEX.UpdateMode.DataSetAutoCommit;
            this.gridCodes.VisualStyle = Janus.Windows.GridEX.VisualStyle.OfficeXP;
            this.gridCodes.CurrentCellChanging += new Janus.Windows.GridEX.CurrentCellChangingEventHandler(this.gridCodes_CurrentCellChanging);
            // 
            // buttonLoad
            // 
            resources.ApplyResources(this.buttonLoad, "buttonLoad");
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.buttonLoad.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.buttonSave.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.System;
            this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // DlgDescriptionCodes
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.gridCodes);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDescriptionCodes";
            this.Load += new System.EventHandler(this.DlgDescriptionCodes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridCodes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CPControls.CPGridEX gridCodes;
        private Janus.Windows.EditControls.UIButton buttonLoad;
        private Janus.Windows.EditControls.UIButton buttonSave;
        private Janus.Windows.EditControls.UIButton buttonClose;
    }
}
