namespace Bentley.topoGRAPH.Dialogs.Roads {
    partial class DlgSelectSubdivision {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectSubdivision));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.cpGrid = new CPControls.CPGridEX();
            ((System.ComponentModel.ISupportInitialize)(this.cpGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.VisualStudio2010;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // cpGrid
            // 
            this.cpGrid.AlternatingColors = true;
            resources.ApplyResources(this.cpGrid, "cpGrid");
            this.cpGrid.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.cpGrid.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.SingleCell;
            this.cpGrid.ConfigName = null;
            this.cpGrid.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.cpGrid.GroupByBoxVisible = false;
            this.cpGrid.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.cpGrid.Name = "cpGrid";
            this.cpGrid.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.cpGrid.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.cpGrid.RecordNavigator = true;
            this.cpGrid.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.cpGrid.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.cpGrid.VisualStyle = Janus.Windows.GridEX.VisualStyle.VisualStudio2010;
            this.cpGrid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.cpGrid_CellValueChanged);
            this.cpGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cpGrid_MouseDoubleClick);
            // 
            // DlgSelectSubdivision
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.cpGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSelectSubdivision";
            this.Load += new System.EventHandler(this.DlgSelectSubdivision_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cpGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private CPControls.CPGridEX cpGrid;
        private Janus.Windows.EditControls.UIButton buttonOk;
    }
}
