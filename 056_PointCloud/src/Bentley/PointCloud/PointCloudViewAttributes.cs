/*
 * Lays out a user control with an intensity drop-down list and panels for brightness and contrast,
 * placing and sizing each from the control's resources. Setting ActiveViewIndex stores the index
 * and then calls SynchItems. While the drop-down list is open, the shared AutoPopManager instance
 * is pinned, and closing the list unpins it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.MicroStation.WinForms;
using Bentley.Ustn;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;

namespace Bentley.PointCloud
{
    public partial class PointCloudViewAttributesIntensityControl : System.Windows.Forms.UserControl
    {
        protected bool                        m_suppressChange;
        protected Int32                       m_index;
        protected HorizontalScale             m_contrastScale;
        protected HorizontalScale             m_brightnessScale;
        protected NumericTextBox              m_brightnessTextBox;
        protected NumericTextBox              m_contrastTextBox;
        private System.Windows.Forms.ComboBox m_intensityCombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel m_brightnessPanel;
        private System.Windows.Forms.Panel m_contrastPanel;
        private System.Windows.Forms.Panel m_contrastNumericPanel;
        private System.Windows.Forms.Panel m_brightnessNumericPanel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel m_intensityPanel;
        private System.ComponentModel.Container components = null;

        public Int32 ActiveViewIndex
        {
            get
                {
                return m_index;
                }

            // The index is stored before SynchItems runs, so SynchItems reads the new value;
            // setting an unchanged index still calls it.
            set
                {
                m_index = value;
                SynchItems ();
                }
        }
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing)
            {
                if(components != null)
                    {
                    components.Dispose();
                    }
                }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Layout is suspended while children are added and resumed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (PointCloudViewAttributesIntensityControl));
            this.m_intensityCombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label m_brightnessLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label m_contrastLabel = new System.Windows.Forms.Label();
            this.m_brightnessPanel = new System.Windows.Forms.Panel();
            this.m_contrastPanel = new System.Windows.Forms.Panel();
            this.m_contrastNumericPanel = new System.Windows.Forms.Panel();
            this.m_brightnessNumericPanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.m_intensityPanel = new System.Windows.Forms.Panel();
            this.m_intensityPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_brightnessLabel
            // 
            resources.ApplyResources (m_brightnessLabel, "m_brightnessLabel");
            m_brightnessLabel.Name = "m_brightnessLabel";
            // 
            // m_contrastLabel
            // 
            resources.ApplyResources (m_contrastLabel, "m_contrastLabel");
            m_contrastLabel.Name = "m_contrastLabel";
            // 
            // m_intensityCombo
            // 
            this.m_intensityCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_intensityCombo.FormattingEnabled = true;
            resources.ApplyResources (this.m_intensityCombo, "m_intensityCombo");
            this.m_intensityCombo.Name = "m_intensityCombo";
            this.m_intensityCombo.SelectedIndexChanged += new System.EventHandler (this.OnRampChanged);
            this.m_intensityCombo.DropDownClosed += new System.EventHandler (this.OnDropDownClosed);
            this.m_intensityCombo.DropDown += new System.EventHandler (this.OnDropDown);
            // 
            // label3
            // 
            resources.ApplyResources (this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_brightnessPanel
            // 
            resources.ApplyResources (this.m_brightnessPanel, "m_brightnessPanel");
            this.m_brightnessPanel.Name = "m_brightnessPanel";
            // 
            // m_contrastPanel
            // 
            resources.ApplyResources (this.m_contrastPanel, "m_contrastPanel");
            this.m_contrastPanel.Name = "m_contrastPanel";
            // 
            // m_contrastNumericPanel
            // 
            resources.ApplyResources (this.m_contrastNumericPanel, "m_contrastNumericPanel");
            this.m_contrastNumericPanel.Name = "m_contrastNumericPanel";
            // 
            // m_brightnessNumericPanel
            // 
            resources.ApplyResources (this.m_brightnessNumericPanel, "m_brightnessNumericPanel");
            this.m_brightnessNumericPanel.Name = "m_brightnessNumericPanel";
            // 
            // label4
            // 
            resources.ApplyResources (this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label6
            // 
            resources.ApplyResources (this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // m_intensityPanel
            // 
            this.m_intensityPanel.Controls.Add (this.label6);
            this.m_intensityPanel.Controls.Add (this.label4);
            this.m_intensityPanel.Controls.Add (this.m_brightnessNumericPanel);
            this.m_intensityPanel.Controls.Add (this.m_contrastNumericPanel);
            this.m_intensityPanel.Controls.Add (m_contrastLabel);
            this.m_intensityPanel.Controls.Add (this.m_contrastPanel);
            this.m_intensityPanel.Controls.Add (m_brightnessLabel);
            this.m_intensityPanel.Controls.Add (this.m_brightnessPanel);
            resources.ApplyResources (this.m_intensityPanel, "m_intensityPanel");
            this.m_intensityPanel.Name = "m_intensityPanel";
            // 
            // PointCloudViewAttributesIntensityControl
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.m_intensityCombo);
            this.Controls.Add (this.m_intensityPanel);
            this.Controls.Add (this.label3);
            this.Name = "PointCloudViewAttributesIntensityControl";
            this.m_intensityPanel.ResumeLayout (false);
            this.m_intensityPanel.PerformLayout();
            this.ResumeLayout (false);
            this.PerformLayout();

        }

        private void OnDropDown(object sender, EventArgs e)
        {
            // OnDropDownClosed clears this pin.
            AutoPopManager.Instance.Pinned = true;
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            AutoPopManager.Instance.Pinned = false;
        }
    }
}
