namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    partial class EditWideningControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditWideningControl));
            this.label5 = new System.Windows.Forms.Label();
            this.editDisregardRight = new CPControls.CPNumericEditBox();
            this.editDisregardLeft = new CPControls.CPNumericEditBox();
            this.label6 = new System.Windows.Forms.Label();
            this.editWheelSpace = new CPControls.CPNumericEditBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboDesignSpeed
            // 
            resources.ApplyResources(this.comboDesignSpeed, "comboDesignSpeed");
            this.comboDesignSpeed.SelectedIndexChanged += new System.EventHandler(this.comboDesignSpeed_SelectedIndexChanged);
            // 
            // labelDesignSpeed
            // 
            resources.ApplyResources(this.labelDesignSpeed, "labelDesignSpeed");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            // 
            // editDisregardRight
            // 
            resources.ApplyResources(this.editDisregardRight, "editDisregardRight");
            this.editDisregardRight.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDisregardRight.DecimalDigits = 2;
            this.editDisregardRight.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDisregardRight.FormatString = "0.00 m";
            this.editDisregardRight.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDisregardRight.Name = "editDisregardRight";
            this.editDisregardRight.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editDisregardRight.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDisregardRight.RealValue = double.PositiveInfinity;
            this.editDisregardRight.ShowUnit = true;
            this.editDisregardRight.Value = null;
            this.editDisregardRight.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDisregardRight.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editDisregardRight.ValueChanged += new System.EventHandler(this.editDisregardRight_ValueChanged);
            // 
            // editDisregardLeft
            // 
            resources.ApplyResources(this.editDisregardLeft, "editDisregardLeft");
            this.editDisregardLeft.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDisregardLeft.DecimalDigits = 2;
            this.editDisregardLeft.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDisregardLeft.FormatString = "0.00 m";
            this.editDisregardLeft.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDisregardLeft.Name = "editDisregardLeft";
            this.editDisregardLeft.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editDisregardLeft.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDisregardLeft.RealValue = double.PositiveInfinity;
            this.editDisregardLeft.ShowUnit = true;
            this.editDisregardLeft.Value = null;
            this.editDisregardLeft.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDisregardLeft.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editDisregardLeft.ValueChanged += new System.EventHandler(this.editDisregardLeft_ValueChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Name = "label6";
            // 
            // editWheelSpace
            // 
            resources.ApplyResources(this.editWheelSpace, "editWheelSpace");
            this.editWheelSpace.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editWheelSpace.DecimalDigits = 2;
            this.editWheelSpace.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editWheelSpace.FormatString = "0.00 m";
            this.editWheelSpace.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editWheelSpace.Name = "editWheelSpace";
            this.editWheelSpace.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editWheelSpace.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editWheelSpace.RealValue = double.PositiveInfinity;
            this.editWheelSpace.ShowUnit = true;
            this.editWheelSpace.Value = null;
            this.editWheelSpace.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editWheelSpace.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editWheelSpace.ValueChanged += new System.EventHandler(this.editWheelSpace_ValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // EditWideningControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.editWheelSpace);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.editDisregardLeft);
            this.Controls.Add(this.editDisregardRight);
            this.Controls.Add(this.label6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "EditWideningControl";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditWideningControl_FormClosing);
            this.Load += new System.EventHandler(this.EditWideningControl_Load);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.editDisregardRight, 0);
            this.Controls.SetChildIndex(this.editDisregardLeft, 0);
            this.Controls.SetChildIndex(this.comboDesignSpeed, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.labelDesignSpeed, 0);
            this.Controls.SetChildIndex(this.buttonApply, 0);
            this.Controls.SetChildIndex(this.editWheelSpace, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CPControls.CPNumericEditBox editDisregardRight;
        private CPControls.CPNumericEditBox editDisregardLeft;
        private CPControls.CPNumericEditBox editWheelSpace;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
    }
}
