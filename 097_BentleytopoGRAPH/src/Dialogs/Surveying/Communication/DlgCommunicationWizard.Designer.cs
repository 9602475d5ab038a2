namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
	public partial class DlgCommunicationWizard : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
	{
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		private System.Windows.Forms.ListBox listBoxOperation;
		private Janus.Windows.UI.Tab.UITab uiTabCommunication;
		private System.Windows.Forms.Label label;
	}
}
