namespace Bentley.topoGRAPH.Forms
{
	partial class BatchCreateSheetModelUserControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchCreateSheetModelUserControl));
			this.radioButtonCurrentSelection = new System.Windows.Forms.RadioButton();
			this.radioButtonAll = new System.Windows.Forms.RadioButton();
			this.radioButtonBySheetNumber = new System.Windows.Forms.RadioButton();
			this.textBoxSheetNumbers = new System.Windows.Forms.TextBox();
			this.errorProviderTextBox = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProviderTextBox)).BeginInit();
			this.SuspendLayout();
			// 
			// radioButtonCurrentSelection
			// 
			resources.ApplyResources(this.radioButtonCurrentSelection, "radioButtonCurrentSelection");
			this.errorProviderTextBox.SetError(this.radioButtonCurrentSelection, resources.GetString("radioButtonCurrentSelection.Error"));
			this.errorProviderTextBox.SetIconAlignment(this.radioButtonCurrentSelection, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButtonCurrentSelection.IconAlignment"))));
			this.errorProviderTextBox.SetIconPadding(this.radioButtonCurrentSelection, ((int)(resources.GetObject("radioButtonCurrentSelection.IconPadding"))));
			this.radioButtonCurrentSelection.Name = "radioButtonCurrentSelection";
			this.radioButtonCurrentSelection.UseVisualStyleBackColor = true;
			this.radioButtonCurrentSelection.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonAll
			// 
			resources.ApplyResources(this.radioButtonAll, "radioButtonAll");
			this.radioButtonAll.Checked = true;
			this.errorProviderTextBox.SetError(this.radioButtonAll, resources.GetString("radioButtonAll.Error"));
			this.errorProviderTextBox.SetIconAlignment(this.radioButtonAll, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButtonAll.IconAlignment"))));
			this.errorProviderTextBox.SetIconPadding(this.radioButtonAll, ((int)(resources.GetObject("radioButtonAll.IconPadding"))));
			this.radioButtonAll.Name = "radioButtonAll";
			this.radioButtonAll.TabStop = true;
			this.radioButtonAll.UseVisualStyleBackColor = true;
			this.radioButtonAll.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonBySheetNumber
			// 
			resources.ApplyResources(this.radioButtonBySheetNumber, "radioButtonBySheetNumber");
			this.errorProviderTextBox.SetError(this.radioButtonBySheetNumber, resources.GetString("radioButtonBySheetNumber.Error"));
			this.errorProviderTextBox.SetIconAlignment(this.radioButtonBySheetNumber, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButtonBySheetNumber.IconAlignment"))));
			this.errorProviderTextBox.SetIconPadding(this.radioButtonBySheetNumber, ((int)(resources.GetObject("radioButtonBySheetNumber.IconPadding"))));
			this.radioButtonBySheetNumber.Name = "radioButtonBySheetNumber";
			this.radioButtonBySheetNumber.UseVisualStyleBackColor = true;
			this.radioButtonBySheetNumber.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// textBoxSheetNumbers
			// 
			resources.ApplyResources(this.textBoxSheetNumbers, "textBoxSheetNumbers");
			this.errorProviderTextBox.SetError(this.textBoxSheetNumbers, resources.GetString("textBoxSheetNumbers.Error"));
			this.errorProviderTextBox.SetIconAlignment(this.textBoxSheetNumbers, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxSheetNumbers.IconAlignment"))));
			this.errorProviderTextBox.SetIconPadding(this.textBoxSheetNumbers, ((int)(resources.GetObject("textBoxSheetNumbers.IconPadding"))));
			this.textBoxSheetNumbers.Name = "textBoxSheetNumbers";
			this.textBoxSheetNumbers.TextChanged += new System.EventHandler(this.textBoxSheetNumbers_TextChanged);
			this.textBoxSheetNumbers.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxSheetNumbers_Validating);
			this.textBoxSheetNumbers.Validated += new System.EventHandler(this.textBoxSheetNumbers_Validated);
			// 
			// errorProviderTextBox
			// 
			this.errorProviderTextBox.ContainerControl = this;
			resources.ApplyResources(this.errorProviderTextBox, "errorProviderTextBox");
			// 
			// BatchCreateSheetModelUserControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxSheetNumbers);
			this.Controls.Add(this.radioButtonBySheetNumber);
			this.Controls.Add(this.radioButtonAll);
			this.Controls.Add(this.radioButtonCurrentSelection);
			this.errorProviderTextBox.SetError(this, resources.GetString("$this.Error"));
			this.errorProviderTextBox.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this.errorProviderTextBox.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "BatchCreateSheetModelUserControl";
			((System.ComponentModel.ISupportInitialize)(this.errorProviderTextBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.RadioButton radioButtonCurrentSelection;
		private System.Windows.Forms.RadioButton radioButtonAll;
		private System.Windows.Forms.RadioButton radioButtonBySheetNumber;
		private System.Windows.Forms.TextBox textBoxSheetNumbers;
		private System.Windows.Forms.ErrorProvider errorProviderTextBox;
	}
}
