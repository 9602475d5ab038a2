namespace Bentley.topoGRAPH.Dialogs.Reporting
{
	partial class DlgSelectUserDefinedSN
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListBox listBoxUserDefSN;
		private Janus.Windows.EditControls.UIButton buttonCancel;
		private Janus.Windows.EditControls.UIButton buttonSelect;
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSelectUserDefinedSN));
			this.buttonSelect = new Janus.Windows.EditControls.UIButton();
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
			this.listBoxUserDefSN = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// buttonSelect
			// 
			resources.ApplyResources(this.buttonSelect, "buttonSelect");
			this.buttonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
			this.buttonSelect.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Black;
			this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			// 
			// listBoxUserDefSN
			// 
			resources.ApplyResources(this.listBoxUserDefSN, "listBoxUserDefSN");
			this.listBoxUserDefSN.FormattingEnabled = true;
			this.listBoxUserDefSN.Name = "listBoxUserDefSN";
			this.listBoxUserDefSN.SelectedValueChanged += new System.EventHandler(this.listBoxUserDefSN_SelectedValueChanged);
			// 
			// DlgSelectUserDefinedSN
			// 
			this.AcceptButton = this.buttonSelect;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSelect);
			this.Controls.Add(this.listBoxUserDefSN);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSelectUserDefinedSN";
			this.Load += new System.EventHandler(this.DlgSelectUserDefinedSN_Load);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
