/*
 * Lays out a location panel made of a plane panel, which holds offset and range rows (each a
 * placeholder panel plus a unit label), together with axis and plane combo boxes. Positions and
 * texts come from the control's resources. Selecting in the axis combo runs OnSynchItem, and
 * selecting in the plane combo runs OnRampChanged. While either combo's list is open,
 * AutoPopManager.Instance.Pinned is true: OnDropDown sets it and OnDropDownClosed clears it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Bentley.Ustn;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation.WinForms.Controls;
using Bentley.MicroStation.WinForms.ECPropertyPane;
using Bentley.Internal.MicroStation;

namespace Bentley.PointCloud
{
    /// <summary>
    ///********************************
    ///***** LOCATION/PLANE PANEL *****
    ///********************************
    /// </summary>
    public partial class PointCloudViewAttributesLocationControl : UserControl
    {
        #region Fields

        protected bool m_suppressChange;
        protected int m_index = 0;

        protected Bentley.Internal.MicroStation.Unit m_unitInfo;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Only a getter is exposed; the index lives in m_index, which starts at 0.
        /// </summary>
        public int ActiveViewIndex { get
            {
                return m_index;
            }
        }
        #endregion
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
        {
            // Managed components are disposed first, and base.Dispose is in finally so it runs
            // even if that throws.
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #region Component Designer generated code

	    private Panel m_planePanel;
	    private FlowLayoutPanel m_offsetPanel;
	    private Panel m_offsetSpinPanel;
	    private Label m_unitLabel1;
	    private FlowLayoutPanel m_rangePanel;
	    private Panel m_rangeSpinPanel;
	    private Label m_unitLabel2;
	    private Label label2;
	    private Label label1;
	    private Label label5;
	    private ComboBox m_axisCombo;
	    private ComboBox m_planeCombo;
	    private UnitNumericUpDown m_rangeSpin;
	    private UnitNumericUpDown m_offsetSpin;
	    /// <summary>
	    /// Both combos use DropDownList, so only listed entries can be picked. Layout is suspended
	    /// while children are added and resumed with PerformLayout at the end.
	    /// </summary>
	    private void InitializeComponent()
	    {
		    ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointCloudViewAttributesLocationControl));
		    this.m_planePanel = new System.Windows.Forms.Panel();
		    this.m_offsetPanel = new FlowLayoutPanel();
		    this.m_offsetSpinPanel = new System.Windows.Forms.Panel();
		    this.m_unitLabel1 = new System.Windows.Forms.Label();
		    this.m_rangePanel = new FlowLayoutPanel();
		    this.m_rangeSpinPanel = new System.Windows.Forms.Panel();
		    this.m_unitLabel2 = new System.Windows.Forms.Label();
		    this.label2 = new System.Windows.Forms.Label();
		    this.label1 = new System.Windows.Forms.Label();
		    this.label5 = new System.Windows.Forms.Label();
		    this.m_axisCombo = new System.Windows.Forms.ComboBox();
		    this.m_planeCombo = new System.Windows.Forms.ComboBox();
		    this.m_planePanel.SuspendLayout();
		    this.m_offsetPanel.SuspendLayout();
		    this.m_rangePanel.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // m_planePanel
		    // 
		    this.m_planePanel.Controls.Add(this.m_offsetPanel);
		    this.m_planePanel.Controls.Add(this.m_rangePanel);
		    this.m_planePanel.Controls.Add(this.label2);
		    this.m_planePanel.Controls.Add(this.label1);
		    resources.ApplyResources(this.m_planePanel, "m_planePanel");
		    this.m_planePanel.Name = "m_planePanel";
		    // 
		    // m_offsetPanel
		    // 
		    this.m_offsetPanel.Controls.Add(this.m_offsetSpinPanel);
		    this.m_offsetPanel.Controls.Add(this.m_unitLabel1);
		    resources.ApplyResources(this.m_offsetPanel, "m_offsetPanel");
		    this.m_offsetPanel.Name = "m_offsetPanel";
		    // 
		    // m_offsetSpinPanel
		    // 
		    resources.ApplyResources(this.m_offsetSpinPanel, "m_offsetSpinPanel");
		    this.m_offsetSpinPanel.MinimumSize = new System.Drawing.Size(20, 20);
		    this.m_offsetSpinPanel.Name = "m_offsetSpinPanel";
		    // 
		    // m_unitLabel1
		    // 
		    resources.ApplyResources(this.m_unitLabel1, "m_unitLabel1");
		    this.m_unitLabel1.Name = "m_unitLabel1";
		    // 
		    // m_rangePanel
		    // 
		    this.m_rangePanel.Controls.Add(this.m_rangeSpinPanel);
		    this.m_rangePanel.Controls.Add(this.m_unitLabel2);
		    resources.ApplyResources(this.m_rangePanel, "m_rangePanel");
		    this.m_rangePanel.Name = "m_rangePanel";
		    // 
		    // m_rangeSpinPanel
		    // 
		    resources.ApplyResources(this.m_rangeSpinPanel, "m_rangeSpinPanel");
		    this.m_rangeSpinPanel.MinimumSize = new System.Drawing.Size(20, 20);
		    this.m_rangeSpinPanel.Name = "m_rangeSpinPanel";
		    // 
		    // m_unitLabel2
		    // 
		    resources.ApplyResources(this.m_unitLabel2, "m_unitLabel2");
		    this.m_unitLabel2.Name = "m_unitLabel2";
		    // 
		    // label2
		    // 
		    resources.ApplyResources(this.label2, "label2");
		    this.label2.Name = "label2";
		    // 
		    // label1
		    // 
		    resources.ApplyResources(this.label1, "label1");
		    this.label1.Name = "label1";
		    // 
		    // label5
		    // 
		    resources.ApplyResources(this.label5, "label5");
		    this.label5.Name = "label5";
		    // 
		    // m_axisCombo
		    // 
		    this.m_axisCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.m_axisCombo.FormattingEnabled = true;
		    resources.ApplyResources(this.m_axisCombo, "m_axisCombo");
		    this.m_axisCombo.Name = "m_axisCombo";
		    this.m_axisCombo.SelectedIndexChanged += new System.EventHandler(this.OnSynchItem);
            this.m_axisCombo.DropDownClosed += new System.EventHandler(OnDropDownClosed);
            this.m_axisCombo.DropDown += new System.EventHandler(OnDropDown);
            // 
		    // m_planeCombo
		    // 
		    this.m_planeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		    this.m_planeCombo.FormattingEnabled = true;
		    resources.ApplyResources(this.m_planeCombo, "m_planeCombo");
		    this.m_planeCombo.Name = "m_planeCombo";
		    this.m_planeCombo.SelectedIndexChanged += new System.EventHandler(this.OnRampChanged);
            this.m_planeCombo.DropDownClosed += new System.EventHandler(OnDropDownClosed);
            this.m_planeCombo.DropDown += new System.EventHandler(OnDropDown);
            // 
		    // PointCloudViewAttributesLocationControl
		    // 
		    resources.ApplyResources(this, "$this");
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.Controls.Add(this.m_planePanel);
		    this.Controls.Add(this.label5);
		    this.Controls.Add(this.m_axisCombo);
		    this.Controls.Add(this.m_planeCombo);
		    this.Name = "PointCloudViewAttributesLocationControl";
		    this.m_planePanel.ResumeLayout(false);
		    this.m_planePanel.PerformLayout();
		    this.m_offsetPanel.ResumeLayout(false);
		    this.m_offsetPanel.PerformLayout();
		    this.m_rangePanel.ResumeLayout(false);
		    this.m_rangePanel.PerformLayout();
		    this.ResumeLayout(false);
		    this.PerformLayout();
        }
        /// <summary>
        ///*******************************
        ///*** CombBox WIN FORM events ***
        ///*******************************
        /// </summary>
        private void OnDropDown(object sender, EventArgs e)
        {
            // --->>> BIM WIN FORM PATCH
            AutoPopManager.Instance.Pinned = true;
            // ---<<<
        }
        /// <summary>
        /// Shared by both combos; it clears the Pinned flag that OnDropDown set when the list
        /// opened.
        /// </summary>
        private void OnDropDownClosed(object sender, EventArgs e)
        {
            // --->>> BIM WIN FORM PATCH
            AutoPopManager.Instance.Pinned = false;
            // ---<<<
        }
        #endregion
    }
}
