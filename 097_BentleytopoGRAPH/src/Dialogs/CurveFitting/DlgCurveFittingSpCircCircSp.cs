/*
 * Collects two sets of spiral values (parameter A, radius R, length L) and two central angles from
 * a modal form, and exposes them through public properties. When OK is clicked, buttonOk_Click
 * resets every property to a sentinel, copies each non-blank field and then calls ValidateData.
 * ValidateData completes each spiral from any two of its three values using A² = R·L. If
 * validation fails, an error is shown and DialogResult is reset to None so the form stays open, so
 * callers should read the properties only after the form closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;
using TortaTix.General;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    public class DlgCurveFittingSpCircCircSp : DlgParent
    {
        /// <summary>
        /// A1, R1 and L1 describe the first spiral and A2, R2 and L2 the second. PositiveInfinity
        /// in any of them means the field was left empty.
        /// </summary>
        public double A1 { get; set; }
        public double R1 { get; set; }
        public double L1 { get; set; }
        public CPAngle CA1 { get; set; }
        public CPAngle CA2 { get; set; }
        public double A2 { get; set; }
        public double R2 { get; set; }
        public double L2 { get; set; }
        public DlgCurveFittingSpCircCircSp()
        {
            InitializeComponent();
        }

        private void DlgCurveFittingSpCircCircSp_Load(object sender, EventArgs e)
        {
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            CA1 = new CPAngle();
            CA2 = new CPAngle();
            // Resetting to PositiveInfinity marks every value as not entered, so values from an
            // earlier OK click cannot leak into the checks in ValidateData.
            A1 = Double.PositiveInfinity;
            R1 = Double.PositiveInfinity;
            L1 = Double.PositiveInfinity;
            A2 = Double.PositiveInfinity;
            R2 = Double.PositiveInfinity;
            L2 = Double.PositiveInfinity;
            // A field is read only when its text is not blank, so an empty box keeps the infinity
            // sentinel instead of whatever RealValue holds.
            if (editInA.Text.Trim().Length > 0)
            {
                A1 = editInA.RealValue;
            }
            if (editInR.Text.Trim().Length > 0)
            {
                R1 = editInR.RealValue;
            }
            if (editInL.Text.Trim().Length > 0)
            {
                L1 = editInL.RealValue;
            }
            if (editCA1.Text.Trim().Length > 0)
            {
                CA1 = editCA1.Value;
            }
            if (editCA2.Text.Trim().Length > 0)
            {
                CA2 = editCA2.Value;
            }
            if (editOutA.Text.Trim().Length > 0)
            {
                A2 = editOutA.RealValue;
            }
            if (editOutR.Text.Trim().Length > 0)
            {
                R2 = editOutR.RealValue;
            }
            if (editOutL.Text.Trim().Length > 0)
            {
                L2 = editOutL.RealValue;
            }

            if (editCA1.Text.Trim().Length > 0) CA1 = editCA1.Value;

            if (!ValidateData())
            {
                // Setting None overrides the OK result carried by the button, so the form stays
                // open for correction.
                this.DialogResult = DialogResult.None;
                return;
            }
        }

        /// <summary>
        /// A spiral's parameter, radius and length are incompatible when A² differs from R·L by
        /// more than rounding.
        /// </summary>
        internal static bool IncompatibleSpiralData(double a, double r, double l)
        {
            // The tolerance scales with R·L, so large and small spirals are judged alike. For
            // example, A = 60, R = 200 and L = 18 gives 3600 − 3600 = 0, which passes.
            return Math.Abs(a * a - r * l) > 1e-9 * Math.Abs(r * l);
        }

        private bool ValidateData()
        {
            String errorMsg = "";

            double cA1 = CA1.Radian;
            double cA2 = CA2.Radian;
            // This reports an error only when neither angle is usable; one valid, non-zero angle
            // is enough to continue.
            if ((!CA1.IsValid() || cA1 == 0) && (!CA2.IsValid() || cA2 == 0))
            {
                errorMsg = DialogsStringTable.CentralAngle1Invalid;
            }
            else
            {
                // Each supplied value adds one bit (A = 1, R = 2, L = 4), and zero counts as
                // empty. The sum picks which value to derive. With A = 60 and R = 200 the sum is
                // 3, so L becomes 3600 / 200 = 18.
                int check = 0;
                if (A1 != Double.PositiveInfinity && A1!= 0.0) check += 1;
                if (R1 != Double.PositiveInfinity && R1 != 0.0) check += 2;
                if (L1 != Double.PositiveInfinity && L1 != 0.0) check += 4;
                switch (check)
                {
                    case 3: //A and R inputs
                        L1 = A1 * A1 / R1;
                        break;
                    case 5: //A and L inputs
                        R1 = A1 * A1 / L1;
                        break;
                    case 6: //R and L inputs
                        // For R = 200 and L = 18, this gives A = √3600 = 60.
                        A1 = Math.Sqrt(R1 * L1);
                        break;
                    case 7: //A and R and L inputs
                        // With all three values given, nothing is derived. A² must equal R·L
                        // within rounding, or the data is reported as incompatible.
                        if (IncompatibleSpiralData(A1, R1, L1))
                        {
                            errorMsg = DialogsStringTable.IncompatibleData;
                        }
                        break;
                    // Sums 0, 1, 2 and 4 mean fewer than two values were given, which is not
                    // enough to fix a spiral.
                    default: //less than two inputs
                        errorMsg = DialogsStringTable.IncompleteData;
                        break;
                }


                // The second spiral is checked the same way. errorMsg is only ever set, never
                // cleared, so when both spirals fail, the second message is the one shown.
                check = 0;
                if (A2 != Double.PositiveInfinity && A2 != 0.0) check += 1;
                if (R2 != Double.PositiveInfinity && R2 != 0.0) check += 2;
                if (L2 != Double.PositiveInfinity && L2 != 0.0) check += 4;
                switch (check)
                {
                    case 3: //A and R inputs
                        L2 = A2 * A2 / R2;
                        break;
                    case 5: //A and L inputs
                        R2 = A2 * A2 / L2;
                        break;
                    case 6: //R and L inputs
                        A2 = Math.Sqrt(R2 * L2);
                        break;
                    case 7: //A and R and L inputs
                        if (IncompatibleSpiralData(A2, R2, L2))
                        {
                            errorMsg = DialogsStringTable.IncompatibleData;
                        }
                        break;
                    default: //less than two inputs
                        errorMsg = DialogsStringTable.IncompleteData;
                        break;
                }
            }

            // Any message set above blocks acceptance. Values already derived and written to the
            // properties remain even when validation fails.
            if (errorMsg.Length > 0)
            {
                CPUserMessage.Show(errorMsg, MessageType.Error);
                return false;
            }

            return true;
        }

        #region Microstation

        /// <summary>
        /// Disposes the designer component container before the base form cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Every numeric box starts with RealValue at PositiveInfinity,
        /// matching the sentinel, and the OK and Cancel buttons are registered as AcceptButton and
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCurveFittingSpCircCircSp));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.editOutR = new CPControls.CPNumericEditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.editOutL = new CPControls.CPNumericEditBox();
            this.editOutA = new CPControls.CPNumericEditBox();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.editInR = new CPControls.CPNumericEditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.editInL = new CPControls.CPNumericEditBox();
            this.editInA = new CPControls.CPNumericEditBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.editCA2 = new CPControls.CPAngleEditBox();
            this.editCA1 = new CPControls.CPAngleEditBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox2.Controls.Add(this.label5);
            this.uiGroupBox2.Controls.Add(this.editOutR);
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.editOutL);
            this.uiGroupBox2.Controls.Add(this.editOutA);
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OfficeXP;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // editOutR
            // 
            this.editOutR.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOutR.DecimalDigits = 5;
            this.editOutR.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editOutR.FormatString = "0.00000 m";
            this.editOutR.LinearUnit = MeasurementSystem.Metric;
            resources.ApplyResources(this.editOutR, "editOutR");
            this.editOutR.Name = "editOutR";
            this.editOutR.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editOutR.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editOutR.RealValue = double.PositiveInfinity;
            this.editOutR.ShowUnit = true;
            this.editOutR.Value = null;
            this.editOutR.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutR.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // editOutL
            // 
            this.editOutL.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOutL.DecimalDigits = 5;
            this.editOutL.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editOutL.FormatString = "0.00000 m";
            this.editOutL.LinearUnit = MeasurementSystem.Metric;
            resources.ApplyResources(this.editOutL, "editOutL");
            this.editOutL.Name = "editOutL";
            this.editOutL.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editOutL.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editOutL.RealValue = double.PositiveInfinity;
            this.editOutL.ShowUnit = true;
            this.editOutL.Value = null;
            this.editOutL.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editOutA
            // 
            this.editOutA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editOutA.DecimalDigits = 5;
            this.editOutA.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editOutA.FormatString = "0.00000 m";
            this.editOutA.LinearUnit = MeasurementSystem.Metric;
            resources.ApplyResources(this.editOutA, "editOutA");
            this.editOutA.Name = "editOutA";
            this.editOutA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editOutA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editOutA.RealValue = double.PositiveInfinity;
            this.editOutA.ShowUnit = true;
            this.editOutA.Value = null;
            this.editOutA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editOutA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox1.Controls.Add(this.label6);
            this.uiGroupBox1.Controls.Add(this.editInR);
            this.uiGroupBox1.Controls.Add(this.label1);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Controls.Add(this.editInL);
            this.uiGroupBox1.Controls.Add(this.editInA);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.OfficeXP;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // editInR
            // 
            this.editInR.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInR.DecimalDigits = 5;
            this.editInR.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editInR.FormatString = "0.00000 m";
            this.editInR.LinearUnit = MeasurementSystem.Metric;
            resources.ApplyResources(this.editInR, "editInR");
            this.editInR.Name = "editInR";
            this.editInR.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editInR.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editInR.RealValue = double.PositiveInfinity;
            this.editInR.ShowUnit = true;
            this.editInR.Value = null;
            this.editInR.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInR.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // editInL
            // 
            this.editInL.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInL.DecimalDigits = 5;
            this.editInL.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editInL.FormatString = "0.00000 m";
            this.editInL.LinearUnit = MeasurementSystem.Metric;
            resources.ApplyResources(this.editInL, "editInL");
            this.editInL.Name = "editInL";
            this.editInL.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editInL.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editInL.RealValue = double.PositiveInfinity;
            this.editInL.ShowUnit = true;
            this.editInL.Value = null;
            this.editInL.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editInA
            // 
            this.editInA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInA.DecimalDigits = 5;
            this.editInA.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editInA.FormatString = "0.00000 m";
            this.editInA.LinearUnit = MeasurementSystem.Metric;
            resources.ApplyResources(this.editInA, "editInA");
            this.editInA.Name = "editInA";
            this.editInA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.NullValue;
            this.editInA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editInA.RealValue = double.PositiveInfinity;
            this.editInA.ShowUnit = true;
            this.editInA.Value = null;
            this.editInA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // editCA2
            // 
            this.editCA2.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCA2.Decimals = 0;
            resources.ApplyResources(this.editCA2, "editCA2");
            this.editCA2.Name = "editCA2";
            this.editCA2.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editCA2.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editCA2.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editCA1
            // 
            this.editCA1.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editCA1.Decimals = 0;
            resources.ApplyResources(this.editCA1, "editCA1");
            this.editCA1.Name = "editCA1";
            this.editCA1.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editCA1.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editCA1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // DlgCurveFittingSpCircCircSp
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.editCA2);
            this.Controls.Add(this.editCA1);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCurveFittingSpCircCircSp";
            this.Load += new System.EventHandler(this.DlgCurveFittingSpCircCircSp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Holds the designer components released in Dispose; it is checked for null there.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private CPControls.CPNumericEditBox editOutL;
        private CPControls.CPNumericEditBox editOutA;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private CPControls.CPNumericEditBox editInL;
        private CPControls.CPNumericEditBox editInA;
        private System.Windows.Forms.Label label5;
        private CPControls.CPNumericEditBox editOutR;
        private System.Windows.Forms.Label label6;
        private CPControls.CPNumericEditBox editInR;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private CPControls.CPAngleEditBox editCA2;
        private CPControls.CPAngleEditBox editCA1;

        #endregion
    }
}
