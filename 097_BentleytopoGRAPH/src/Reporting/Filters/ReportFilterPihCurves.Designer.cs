using Bentley.topoGRAPH.Resources;
namespace Bentley.topoGRAPH.Reporting.Filters
{
    partial class ReportFilterPihCurves
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de componentes

        /// <summary> 
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // cboTo2
            // 
            this.cboTo2.Location = new System.Drawing.Point(142, 77);
            this.cboTo2.Size = new System.Drawing.Size(120, 23);
            this.cboTo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom2
            // 
            this.cboFrom2.Location = new System.Drawing.Point(142, 50);
            this.cboFrom2.Size = new System.Drawing.Size(120, 23);
            this.cboFrom2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom1
            // 
            this.cboFrom1.Location = new System.Drawing.Point(142, 50);
            this.cboFrom1.Size = new System.Drawing.Size(120, 23);
            // 
            // cboTo1
            // 
            this.cboTo1.Location = new System.Drawing.Point(142, 77);
            this.cboTo1.Size = new System.Drawing.Size(120, 23);
            // 
            // cboChoice
            // 
            this.cboChoice.Location = new System.Drawing.Point(142, 21);
            this.cboChoice.Size = new System.Drawing.Size(120, 23);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(19, 117);
            this.btnApply.Size = new System.Drawing.Size(112, 27);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(142, 117);
            this.btnCancel.Size = new System.Drawing.Size(120, 27);
            // 
            // ReportFilterPihCurves
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 158);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ReportFilterPihCurves";
            this.Text = "ReportFilterPihCurves";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
