namespace Bentley.topoGRAPH.Dialogs.Sections
{
	partial class DlgViewVolumes
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private EditVolumesControl editVolumesControl;
		#region Component Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgViewVolumes));
			this.editVolumesControl = new Bentley.topoGRAPH.Dialogs.Sections.EditVolumesControl();
			this.SuspendLayout();
			// 
			// editVolumesControl
			// 
			resources.ApplyResources(this.editVolumesControl, "editVolumesControl");
			this.editVolumesControl.BackColor = System.Drawing.Color.White;
			this.editVolumesControl.Name = "editVolumesControl";
			this.editVolumesControl.Volumes = null;
			// 
			// DlgViewVolumes
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.editVolumesControl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgViewVolumes";
			this.Load += new System.EventHandler(this.DlgViewVolumes_Load);
			this.ResumeLayout(false);

		}
		
		#endregion
  }
}
