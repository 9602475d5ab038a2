namespace Bentley.topoGRAPH.Dialogs
{
	partial class DlgDrawingSettings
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DlgDrawingSettings ) );
			this.btRestoreDefault = new Janus.Windows.EditControls.UIButton();
			this.btOk = new Janus.Windows.EditControls.UIButton();
			this.tabPages = new Janus.Windows.UI.Tab.UITab();
			this.pageDrawing = new Janus.Windows.UI.Tab.UITabPage();
			this.pageGeoreferencing = new Janus.Windows.UI.Tab.UITabPage();
			( (System.ComponentModel.ISupportInitialize)( this.tabPages ) ).BeginInit();
			this.tabPages.SuspendLayout();
			this.SuspendLayout();
			// 
			// btRestoreDefault
			// 
			resources.ApplyResources( this.btRestoreDefault, "btRestoreDefault" );
			this.btRestoreDefault.Name = "btRestoreDefault";
			this.btRestoreDefault.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
			this.btRestoreDefault.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.btRestoreDefault.Click += new System.EventHandler( this.btRestoreDefault_Click );
			// 
			// btOk
			// 
			resources.ApplyResources( this.btOk, "btOk" );
			this.btOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btOk.Name = "btOk";
			this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
			this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			this.btOk.Click += new System.EventHandler( this.btOk_Click );
			// 
			// tabPages
			// 
			resources.ApplyResources( this.tabPages, "tabPages" );
			this.tabPages.BackColor = System.Drawing.Color.Transparent;
			this.tabPages.Name = "tabPages";
			this.tabPages.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
			this.tabPages.TabPages.AddRange( new Janus.Windows.UI.Tab.UITabPage[] {
			this.pageDrawing,
			this.pageGeoreferencing} );
			this.tabPages.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2007;
			// 
			// pageDrawing
			// 
			resources.ApplyResources( this.pageDrawing, "pageDrawing" );
			this.pageDrawing.Key = "Drawing";
			this.pageDrawing.Name = "pageDrawing";
			this.pageDrawing.TabStop = true;
			// 
			// pageGeoreferencing
			// 
			resources.ApplyResources( this.pageGeoreferencing, "pageGeoreferencing" );
			this.pageGeoreferencing.Key = "Drawing";
			this.pageGeoreferencing.Name = "pageGeoreferencing";
			this.pageGeoreferencing.TabStop = true;
			// 
			// DlgDrawingSettings
			// 
			this.AcceptButton = this.btOk;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btOk;
			this.Controls.Add( this.tabPages );
			this.Controls.Add( this.btRestoreDefault );
			this.Controls.Add( this.btOk );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgDrawingSettings";
			this.Load += new System.EventHandler( this.DlgDrawingSettings_Load );
			( (System.ComponentModel.ISupportInitialize)( this.tabPages ) ).EndInit();
			this.tabPages.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion

		private Janus.Windows.EditControls.UIButton btRestoreDefault;
		private Janus.Windows.EditControls.UIButton btOk;
		private Janus.Windows.UI.Tab.UITab tabPages;
		private Janus.Windows.UI.Tab.UITabPage pageDrawing;
		private Janus.Windows.UI.Tab.UITabPage pageGeoreferencing;
	}
}
