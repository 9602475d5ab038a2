#region Using directives

using System;

using Janus.Windows.EditControls;
using System.Windows.Forms;

# endregion

namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    partial class EditSuper
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSuper));

            this.comboDesignSpeed = new Janus.Windows.EditControls.UIComboBox();
            this.labelDesignSpeed = new System.Windows.Forms.Label();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();

            this.SuspendLayout();

            // 
            // comboDesignSpeed
            // 
            resources.ApplyResources(this.comboDesignSpeed, "comboDesignSpeed");
            this.comboDesignSpeed.BorderStyle = (Janus.Windows.UI.BorderStyle)1;
            this.comboDesignSpeed.Name = "comboDesignSpeed";
            this.comboDesignSpeed.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.comboDesignSpeed.VisualStyle = (Janus.Windows.UI.VisualStyle)7;
            // 
            // labelDesignSpeed
            // 
            resources.ApplyResources(this.labelDesignSpeed, "labelDesignSpeed");
            this.labelDesignSpeed.BackColor = System.Drawing.Color.Transparent;
            this.labelDesignSpeed.Name = "labelDesignSpeed";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.buttonCancel.VisualStyle = (Janus.Windows.UI.VisualStyle)6;

            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = (Janus.Windows.UI.OfficeColorScheme)2;
            this.buttonApply.VisualStyle = (Janus.Windows.UI.VisualStyle)6;
            // 
            // EditSuper
            // 
            this.AcceptButton = this.buttonApply;
            this.CancelButton = this.buttonCancel;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.comboDesignSpeed);
            this.Controls.Add(this.labelDesignSpeed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditSuper";
            this.Load += new System.EventHandler(this.EditSuper_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public UIComboBox comboDesignSpeed;
        public System.Windows.Forms.Label labelDesignSpeed;
        public UIButton buttonCancel;
        public UIButton buttonApply;
        
    }
}
