using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CPControls
{
    partial class CPDragPanelHeader
    {
        private IContainer components = null;

        private Label label1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPDragPanelHeader));
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtAux
            // 
            resources.ApplyResources(this.txtAux, "txtAux");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.ForeColor = System.Drawing.Color.SteelBlue;
            this.label1.Name = "label1";
            // 
            // CPDragPanelHeader
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Name = "CPDragPanelHeader";
            this.Load += new System.EventHandler(this.CPDragPanelHeader_Load);
            this.Controls.SetChildIndex(this.txtAux, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
