using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrintOrganizer.CadProvider
    {
    //=======================================================================================
    //! @bsiclass
    //=======================================================================================
    partial class MultiEditAdvLayout
        {
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose (disposing);
            }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiEditAdvLayout));
            this.m_groupboxDisproportionateScaling = new System.Windows.Forms.GroupBox();
            this.m_textboxRescaleY = new System.Windows.Forms.TextBox();
            this.m_textboxSizeY = new System.Windows.Forms.TextBox();
            this.m_textboxRescaleX = new System.Windows.Forms.TextBox();
            this.m_labelUnits = new System.Windows.Forms.Label();
            this.m_labelRescale = new System.Windows.Forms.Label();
            this.m_textboxSizeX = new System.Windows.Forms.TextBox();
            this.m_labelSizeXY = new System.Windows.Forms.Label();
            this.m_comboboxAlignment = new System.Windows.Forms.ComboBox();
            this.m_labelAlignment = new System.Windows.Forms.Label();
            this.m_comboboxMirror = new System.Windows.Forms.ComboBox();
            this.m_labelMirror = new System.Windows.Forms.Label();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.m_groupboxDisproportionateScaling.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_groupboxDisproportionateScaling
            // 
            resources.ApplyResources(this.m_groupboxDisproportionateScaling, "m_groupboxDisproportionateScaling");
            this.m_groupboxDisproportionateScaling.Controls.Add(this.m_textboxRescaleY);
            this.m_groupboxDisproportionateScaling.Controls.Add(this.m_textboxSizeY);
            this.m_groupboxDisproportionateScaling.Controls.Add(this.m_textboxRescaleX);
            this.m_groupboxDisproportionateScaling.Controls.Add(this.m_labelUnits);
            this.m_groupboxDisproportionateScaling.Controls.Add(this.m_labelRescale);
            this.m_groupboxDisproportionateScaling.Controls.Add(this.m_textboxSizeX);
            this.m_groupboxDisproportionateScaling.Controls.Add(this.m_labelSizeXY);
            this.m_groupboxDisproportionateScaling.Name = "m_groupboxDisproportionateScaling";
            this.m_groupboxDisproportionateScaling.TabStop = false;
            // 
            // m_textboxRescaleY
            // 
            resources.ApplyResources(this.m_textboxRescaleY, "m_textboxRescaleY");
            this.m_textboxRescaleY.Name = "m_textboxRescaleY";
            // 
            // m_textboxSizeY
            // 
            resources.ApplyResources(this.m_textboxSizeY, "m_textboxSizeY");
            this.m_textboxSizeY.Name = "m_textboxSizeY";
            // 
            // m_textboxRescaleX
            // 
            resources.ApplyResources(this.m_textboxRescaleX, "m_textboxRescaleX");
            this.m_textboxRescaleX.Name = "m_textboxRescaleX";
            // 
            // m_labelUnits
            // 
            resources.ApplyResources(this.m_labelUnits, "m_labelUnits");
            this.m_labelUnits.Name = "m_labelUnits";
            // 
            // m_labelRescale
            // 
            resources.ApplyResources(this.m_labelRescale, "m_labelRescale");
            this.m_labelRescale.Name = "m_labelRescale";
            // 
            // m_textboxSizeX
            // 
            resources.ApplyResources(this.m_textboxSizeX, "m_textboxSizeX");
            this.m_textboxSizeX.Name = "m_textboxSizeX";
            // 
            // m_labelSizeXY
            // 
            resources.ApplyResources(this.m_labelSizeXY, "m_labelSizeXY");
            this.m_labelSizeXY.Name = "m_labelSizeXY";
            // 
            // m_comboboxAlignment
            // 
            resources.ApplyResources(this.m_comboboxAlignment, "m_comboboxAlignment");
            this.m_comboboxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxAlignment.FormattingEnabled = true;
            this.m_comboboxAlignment.Name = "m_comboboxAlignment";
            // 
            // m_labelAlignment
            // 
            resources.ApplyResources(this.m_labelAlignment, "m_labelAlignment");
            this.m_labelAlignment.Name = "m_labelAlignment";
            // 
            // m_comboboxMirror
            // 
            resources.ApplyResources(this.m_comboboxMirror, "m_comboboxMirror");
            this.m_comboboxMirror.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboboxMirror.FormattingEnabled = true;
            this.m_comboboxMirror.Name = "m_comboboxMirror";
            // 
            // m_labelMirror
            // 
            resources.ApplyResources(this.m_labelMirror, "m_labelMirror");
            this.m_labelMirror.Name = "m_labelMirror";
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_groupboxDisproportionateScaling);
            this.Controls.Add(this.m_comboboxAlignment);
            this.Controls.Add(this.m_labelAlignment);
            this.Controls.Add(this.m_comboboxMirror);
            this.Controls.Add(this.m_labelMirror);
            this.Name = "MultiEditAdvLayout";
            this.ShowIcon = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Dialog_Closed);
            this.m_groupboxDisproportionateScaling.ResumeLayout(false);
            this.m_groupboxDisproportionateScaling.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        private System.Windows.Forms.GroupBox m_groupboxDisproportionateScaling;
        private System.Windows.Forms.TextBox m_textboxRescaleY;
        private System.Windows.Forms.TextBox m_textboxSizeY;
        private System.Windows.Forms.TextBox m_textboxRescaleX;
        private System.Windows.Forms.Label m_labelUnits;
        private System.Windows.Forms.Label m_labelRescale;
        private System.Windows.Forms.TextBox m_textboxSizeX;
        private System.Windows.Forms.Label m_labelSizeXY;
        private System.Windows.Forms.ComboBox m_comboboxAlignment;
        private System.Windows.Forms.Label m_labelAlignment;
        private System.Windows.Forms.ComboBox m_comboboxMirror;
        private System.Windows.Forms.Label m_labelMirror;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOk;
        }
    }
