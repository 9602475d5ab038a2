namespace Bentley.topoGRAPH.Dialogs.Surveying.Registration
{
    partial class DlgEquipment
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DlgEquipment ) );
            this.buttonNew = new Janus.Windows.EditControls.UIButton();
            this.buttonDelete = new Janus.Windows.EditControls.UIButton();
            this.gridEquipment = new CPControls.CPGridEX();
            this.groupBoxPG = new Janus.Windows.EditControls.UIGroupBox();
            this.buttonClose = new Janus.Windows.EditControls.UIButton();
            ( (System.ComponentModel.ISupportInitialize)( this.gridEquipment ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupBoxPG ) ).BeginInit();
            this.SuspendLayout();
            // 
            // buttonNew
            // 
            resources.ApplyResources( this.buttonNew, "buttonNew" );
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonNew.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonNew.Click += new System.EventHandler( this.buttonNew_Click );
            // 
            // buttonDelete
            // 
            resources.ApplyResources( this.buttonDelete, "buttonDelete" );
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonDelete.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonDelete.Click += new System.EventHandler( this.buttonDelete_Click );
            // 
            // gridEquipment
            // 
            this.gridEquipment.AllowCardSizing = false;
            this.gridEquipment.AllowColumnDrag = false;
            this.gridEquipment.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridEquipment.AlternatingColors = true;
            resources.ApplyResources( this.gridEquipment, "gridEquipment" );
            this.gridEquipment.AutomaticSort = false;
            this.gridEquipment.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gridEquipment.ConfigName = null;
            this.gridEquipment.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gridEquipment.GroupByBoxVisible = false;
            this.gridEquipment.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gridEquipment.KeepRowSettings = true;
            this.gridEquipment.Name = "gridEquipment";
            this.gridEquipment.NewRowEnterKeyBehavior = Janus.Windows.GridEX.NewRowEnterKeyBehavior.AddRowAndMoveToAddedRow;
            this.gridEquipment.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            this.gridEquipment.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.gridEquipment.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.gridEquipment.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.gridEquipment.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridEquipment.GetNewRow += new Janus.Windows.GridEX.GetNewRowEventHandler( this.gridEquipment_GetNewRow );
            this.gridEquipment.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler( this.gridEquipment_FormattingRow );
            this.gridEquipment.CurrentCellChanging += new Janus.Windows.GridEX.CurrentCellChangingEventHandler( this.gridEquipment_CurrentCellChanging );
            this.gridEquipment.SelectionChanged += new System.EventHandler( this.gridEquipment_SelectionChanged );
            // 
            // groupBoxPG
            // 
            resources.ApplyResources( this.groupBoxPG, "groupBoxPG" );
            this.groupBoxPG.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxPG.BorderColor = System.Drawing.Color.Lavender;
            this.groupBoxPG.FrameStyle = Janus.Windows.EditControls.FrameStyle.None;
            this.groupBoxPG.Name = "groupBoxPG";
            // 
            // buttonClose
            // 
            resources.ApplyResources( this.buttonClose, "buttonClose" );
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgEquipment
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.buttonNew );
            this.Controls.Add( this.groupBoxPG );
            this.Controls.Add( this.buttonDelete );
            this.Controls.Add( this.gridEquipment );
            this.Controls.Add( this.buttonClose );
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgEquipment";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.DlgEquipment_FormClosing );
            this.Load += new System.EventHandler( this.DlgEquipment_Load );
            ( (System.ComponentModel.ISupportInitialize)( this.gridEquipment ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupBoxPG ) ).EndInit();
            this.ResumeLayout( false );
        }

        private Janus.Windows.EditControls.UIGroupBox groupBoxPG;
        private Janus.Windows.EditControls.UIButton buttonClose;
        private CPControls.CPGridEX gridEquipment;
        private Janus.Windows.EditControls.UIButton buttonDelete;
        private Janus.Windows.EditControls.UIButton buttonNew;
    }
}
