namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
	partial class DlgDivideByPoint
	{
		/// <summary>
		/// Variable usada para o designer.
		/// </summary> 
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Método exigido para suporte do designer - não modifique 
		/// o conteúdo deste método com o editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideByPoint));
			this.labelPoint = new System.Windows.Forms.Label();
			this.editPointNumber = new Janus.Windows.GridEX.EditControls.EditBox();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			resources.ApplyResources(this.btCancel, "btCancel");
			// 
			// btOk
			// 
			resources.ApplyResources(this.btOk, "btOk");
			// 
			// labelPoint
			// 
			resources.ApplyResources(this.labelPoint, "labelPoint");
			this.labelPoint.Name = "labelPoint";
			// 
			// editPointNumber
			// 
			resources.ApplyResources(this.editPointNumber, "editPointNumber");
			this.editPointNumber.Name = "editPointNumber";
			this.editPointNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
			this.editPointNumber.ReadOnly = true;
			this.editPointNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.OfficeXP;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.editPointNumber);
			this.Controls.Add(this.labelPoint);
			this.Name = "DlgDivideByPoint";
			this.Load += new System.EventHandler(this.DlgDivideByPoint_Load);
			this.Controls.SetChildIndex(this.btOk, 0);
			this.Controls.SetChildIndex(this.btCancel, 0);
			this.Controls.SetChildIndex(this.labelPoint, 0);
			this.Controls.SetChildIndex(this.editPointNumber, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.Label labelPoint;
		private Janus.Windows.GridEX.EditControls.EditBox editPointNumber;
	}
}
