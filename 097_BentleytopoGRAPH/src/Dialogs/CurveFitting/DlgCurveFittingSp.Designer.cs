namespace Bentley.topoGRAPH.Dialogs.CurveFitting
{
    partial class DlgCurveFittingSp
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCurveFittingSp));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editA = new CPControls.CPNumericEditBox();
            this.editR = new CPControls.CPNumericEditBox();
            this.editL = new CPControls.CPNumericEditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Managed;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // editA
            // 
            this.editA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editA.DecimalDigits = 5;
            this.editA.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editA.FormatString = "0.00000 m";
            this.editA.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editA, "editA");
            this.editA.Name = "editA";
            this.editA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editA.RealValue = double.PositiveInfinity;
            this.editA.ShowUnit = true;
            this.editA.Value = null;
            this.editA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editR
            // 
            this.editR.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editR.DecimalDigits = 5;
            this.editR.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editR.FormatString = "0.00000 m";
            this.editR.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editR, "editR");
            this.editR.Name = "editR";
            this.editR.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editR.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editR.RealValue = double.PositiveInfinity;
            this.editR.ShowUnit = true;
            this.editR.Value = null;
            this.editR.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editR.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editL
            // 
            this.editL.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editL.DecimalDigits = 5;
            this.editL.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editL.FormatString = "0.00000 m";
            this.editL.LinearUnit = SysaNix.MeasurementSystem.Metric;
            resources.ApplyResources(this.editL, "editL");
            this.editL.Name = "editL";
            this.editL.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editL.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Managed;
            this.editL.RealValue = double.PositiveInfinity;
            this.editL.ShowUnit = true;
            this.editL.Value = null;
            this.editL.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editL.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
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
            // DlgCurveFittingSp
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.editL);
            this.Controls.Add(this.editR);
            this.Controls.Add(this.editA);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCurveFittingSp";
            this.Load += new System.EventHandler(this.DlgCurveFittingSp_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private CPControls.CPNumericEditBox editA;
        private CPControls.CPNumericEditBox editR;
        private CPControls.CPNumericEditBox editL;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
