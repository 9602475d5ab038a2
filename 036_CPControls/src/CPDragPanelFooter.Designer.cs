using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace CPControls
{
    partial class CPDragPanelFooter
    {

        private IContainer components = null;

        private Label lblHeader;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPDragPanelFooter));
            this.lblHeader = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtAux
            // 
            resources.ApplyResources(this.txtAux, "txtAux");
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblHeader.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblHeader.Name = "lblHeader";
            // 
            // CPDragPanelFooter
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblHeader);
            this.Name = "CPDragPanelFooter";
            this.Controls.SetChildIndex(this.lblHeader, 0);
            this.Controls.SetChildIndex(this.txtAux, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
