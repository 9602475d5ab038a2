using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace CPControls
{
   partial class CPDragPanel {

        private IContainer components = null;
        public TextBox txtAux;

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
            this.txtAux = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtAux
            // 
            this.txtAux.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAux.Location = new System.Drawing.Point(122, 5);
            this.txtAux.Name = "txtAux";
            this.txtAux.Size = new System.Drawing.Size(100, 20);
            this.txtAux.TabIndex = 11;
            this.txtAux.Visible = false;
            this.txtAux.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAux_KeyDown);
            // 
            // CPDragPanel
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtAux);            
            this.Name = "CPDragPanel";
            this.Size = new System.Drawing.Size(231, 30);
            this.Click += new System.EventHandler(this.CPDragPanel_Click);            
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CPDragPanel_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.CPDragPanel_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.CPDragPanel_DragOver);
            this.DragLeave += new System.EventHandler(this.CPDragPanel_DragLeave);
            this.DoubleClick += new System.EventHandler(this.CPDragPanel_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CPDragPanel_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CPDragPanel_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CPDragPanel_MouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
