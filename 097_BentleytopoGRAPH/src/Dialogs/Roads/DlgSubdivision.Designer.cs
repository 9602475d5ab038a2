namespace Bentley.topoGRAPH.Dialogs.Roads
{
    partial class DlgSubdivision
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSubdivision));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label4 = new System.Windows.Forms.Label();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.editInitialProgressive = new CPControls.CPNumericEditBox();
            this.editEndProgressive = new CPControls.CPNumericEditBox();
            this.editInterval = new CPControls.CPNumericEditBox();
            this.SuspendLayout();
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
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // editInitialProgressive
            // 
            resources.ApplyResources(this.editInitialProgressive, "editInitialProgressive");
            this.editInitialProgressive.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editInitialProgressive.DecimalDigits = 3;
            this.editInitialProgressive.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInitialProgressive.FormatString = "0.000 m";
            this.editInitialProgressive.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInitialProgressive.Name = "editInitialProgressive";
            this.editInitialProgressive.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editInitialProgressive.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editInitialProgressive.RealValue = double.PositiveInfinity;
            this.editInitialProgressive.ShowUnit = true;
            this.editInitialProgressive.Value = null;
            this.editInitialProgressive.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInitialProgressive.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // editEndProgressive
            // 
            resources.ApplyResources(this.editEndProgressive, "editEndProgressive");
            this.editEndProgressive.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editEndProgressive.DecimalDigits = 3;
            this.editEndProgressive.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editEndProgressive.FormatString = "0.000 m";
            this.editEndProgressive.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEndProgressive.Name = "editEndProgressive";
            this.editEndProgressive.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editEndProgressive.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editEndProgressive.RealValue = double.PositiveInfinity;
            this.editEndProgressive.ShowUnit = true;
            this.editEndProgressive.Value = null;
            this.editEndProgressive.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEndProgressive.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // editInterval
            // 
            resources.ApplyResources(this.editInterval, "editInterval");
            this.editInterval.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editInterval.DecimalDigits = 3;
            this.editInterval.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInterval.FormatString = "0.000 m";
            this.editInterval.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInterval.Name = "editInterval";
            this.editInterval.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editInterval.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editInterval.RealValue = double.PositiveInfinity;
            this.editInterval.ShowUnit = true;
            this.editInterval.Value = null;
            this.editInterval.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInterval.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // DlgSubdivision
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editInterval);
            this.Controls.Add(this.editEndProgressive);
            this.Controls.Add(this.editInitialProgressive);
            this.Controls.Add(this.editDescription);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.editName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSubdivision";
            this.Load += new System.EventHandler(this.CPSubdivision_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.GridEX.EditControls.EditBox editName;
        private System.Windows.Forms.Label label4;
        private Janus.Windows.GridEX.EditControls.EditBox editDescription;
        private System.Windows.Forms.Label label5;
        private CPControls.CPNumericEditBox editInitialProgressive;
        private CPControls.CPNumericEditBox editEndProgressive;
        private CPControls.CPNumericEditBox editInterval;
    }
}
