using Bentley.topoGRAPH.Resources;
namespace Bentley.topoGRAPH.Reporting.Filters
{
    partial class ReportFilterPih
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Bentley.topoGRAPH.Reporting.Filters.ReportFilterPih));
            this.SuspendLayout();
            // 
            // cboTo2
            // 
            this.cboTo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // cboFrom2
            // 
            this.cboFrom2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboValidationStake_KeyPress);
            // 
            // ReportFilterPih
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ReportFilterPih";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
