/*
 * Shows a message in a label and a list of errors in a scrolling multiline box, with one Close
 * button. The constructor stores both texts. Load puts them into the controls and focuses Close.
 * Close is both the accept and the cancel button, so Enter and Escape close the dialog with
 * DialogResult.Cancel.
 */
namespace Bentley.topoGRAPH.Dialogs.DlgBasic
{
	using System;
	using System.Windows.Forms;
	
	/// <summary>
	/// Shows a message together with a list of errors.
	/// </summary>
	public class DlgShowErrors : DlgParent
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelMessage;
        private Janus.Windows.GridEX.EditControls.EditBox editErrors;
        private Janus.Windows.EditControls.UIButton buttonClose;

        string _Errors = "";
        string _Message = "";

        /// <summary>
        /// errors is shown as one block of text, so line breaks in it become separate lines in the
        /// box.
        /// </summary>
        public DlgShowErrors(string message, string errors)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

            _Errors = errors;
            _Message = message;
		}
		
		//-------------------------------------------------------------------------

		private void DlgShowErrors_Load(object sender, EventArgs e)
		{
            this.editErrors.Text = _Errors;
            this.labelMessage.Text = _Message;

            this.buttonClose.Focus();
		}

		//-------------------------------------------------------------------------

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgShowErrors));
			this.labelMessage = new System.Windows.Forms.Label();
			this.editErrors = new Janus.Windows.GridEX.EditControls.EditBox();
			this.buttonClose = new Janus.Windows.EditControls.UIButton();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			resources.ApplyResources(this.labelMessage, "labelMessage");
			this.labelMessage.Name = "labelMessage";
			// 
			// editErrors
			// 
			this.editErrors.AcceptsReturn = true;
			resources.ApplyResources(this.editErrors, "editErrors");
			this.editErrors.Multiline = true;
			this.editErrors.Name = "editErrors";
			this.editErrors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// buttonClose
			// 
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
			this.buttonClose.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
			// 
			// $this
			// 
			this.AcceptButton = this.buttonClose;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.editErrors);
			this.Controls.Add(this.labelMessage);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgShowErrors";
			this.Load += new System.EventHandler(this.DlgShowErrors_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
