namespace Bentley.topoGRAPH.Dialogs
{
	partial class DlgGeomPoints
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DlgGeomPoints ) );
			this.buttonOK = new Janus.Windows.EditControls.UIButton();
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
			this.gridPoints = new CPControls.CPGridEX();
			( (System.ComponentModel.ISupportInitialize)( this.gridPoints ) ).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			resources.ApplyResources( this.buttonOK, "buttonOK" );
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
			this.buttonOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// buttonCancel
			// 
			resources.ApplyResources( this.buttonCancel, "buttonCancel" );
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
			this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			// 
			// gridPoints
			// 
			this.gridPoints.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridPoints.AllowColumnDrag = false;
			this.gridPoints.AlternatingColors = true;
			resources.ApplyResources( this.gridPoints, "gridPoints" );
			this.gridPoints.AutomaticSort = false;
			this.gridPoints.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.gridPoints.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.SingleCell;
			this.gridPoints.ConfigName = null;
			this.gridPoints.GroupByBoxVisible = false;
			this.gridPoints.Name = "gridPoints";
			this.gridPoints.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
			this.gridPoints.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
			this.gridPoints.RecordNavigator = true;
			this.gridPoints.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
			this.gridPoints.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
			this.gridPoints.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.gridPoints.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler( this.gridPoints_FormattingRow );
			// 
			// DlgGeomPoints
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add( this.gridPoints );
			this.Controls.Add( this.buttonCancel );
			this.Controls.Add( this.buttonOK );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgGeomPoints";
			this.Load += new System.EventHandler( this.DlgPoints_Load );
			( (System.ComponentModel.ISupportInitialize)( this.gridPoints ) ).EndInit();
			this.ResumeLayout( false );
		}

		#endregion

		private Janus.Windows.EditControls.UIButton buttonOK;
		private Janus.Windows.EditControls.UIButton buttonCancel;
		private CPControls.CPGridEX gridPoints;
	}
}
