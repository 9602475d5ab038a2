namespace Bentley.topoGRAPH.Dialogs.DTM
{
    partial class DlgDTMVolume
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Janus.Windows.EditControls.UIGroupBox groupInformation;
        private CPControls.CPNumericEditBox editMinimumZ;
        private CPControls.CPNumericEditBox editMaximumZ;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelReferenceElevation;
        private CPControls.CPNumericEditBox editReferenceElevation;
        private CPControls.CPNumericEditBox editUpperElevation;
        private System.Windows.Forms.Label labelUpperElevation;
        private CPControls.CPNumericEditBox editLowerElevation;
        private System.Windows.Forms.Label labelLowerElevation;
        private Janus.Windows.EditControls.UIButton buttonCalculate;
        private Janus.Windows.EditControls.UIButton buttonCancel;

        #region Windows Form Designer generated code
        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDTMVolume));
            this.groupInformation = new Janus.Windows.EditControls.UIGroupBox();
            this.editMinimumZ = new CPControls.CPNumericEditBox();
            this.editMaximumZ = new CPControls.CPNumericEditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelReferenceElevation = new System.Windows.Forms.Label();
            this.editReferenceElevation = new CPControls.CPNumericEditBox();
            this.editUpperElevation = new CPControls.CPNumericEditBox();
            this.labelUpperElevation = new System.Windows.Forms.Label();
            this.editLowerElevation = new CPControls.CPNumericEditBox();
            this.labelLowerElevation = new System.Windows.Forms.Label();
            this.buttonCalculate = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupInformation)).BeginInit();
            this.groupInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupInformation
            // 
            resources.ApplyResources(this.groupInformation, "groupInformation");
            this.groupInformation.Controls.Add(this.editMinimumZ);
            this.groupInformation.Controls.Add(this.editMaximumZ);
            this.groupInformation.Controls.Add(this.label5);
            this.groupInformation.Controls.Add(this.label4);
            this.groupInformation.Name = "groupInformation";
            this.groupInformation.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.groupInformation.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editMinimumZ
            // 
            resources.ApplyResources(this.editMinimumZ, "editMinimumZ");
            this.editMinimumZ.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
            this.editMinimumZ.DecimalDigits = 3;
            this.editMinimumZ.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editMinimumZ.FormatString = "0.000 m";
            this.editMinimumZ.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMinimumZ.Name = "editMinimumZ";
            this.editMinimumZ.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editMinimumZ.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editMinimumZ.ReadOnly = true;
            this.editMinimumZ.RealValue = double.PositiveInfinity;
            this.editMinimumZ.ShowUnit = true;
            this.editMinimumZ.TabStop = false;
            this.editMinimumZ.Value = null;
            this.editMinimumZ.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMinimumZ.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editMaximumZ
            // 
            resources.ApplyResources(this.editMaximumZ, "editMaximumZ");
            this.editMaximumZ.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
            this.editMaximumZ.DecimalDigits = 3;
            this.editMaximumZ.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editMaximumZ.FormatString = "0.000 m";
            this.editMaximumZ.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editMaximumZ.Name = "editMaximumZ";
            this.editMaximumZ.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editMaximumZ.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editMaximumZ.ReadOnly = true;
            this.editMaximumZ.RealValue = double.PositiveInfinity;
            this.editMaximumZ.ShowUnit = true;
            this.editMaximumZ.TabStop = false;
            this.editMaximumZ.Value = null;
            this.editMaximumZ.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editMaximumZ.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelReferenceElevation
            // 
            resources.ApplyResources(this.labelReferenceElevation, "labelReferenceElevation");
            this.labelReferenceElevation.Name = "labelReferenceElevation";
            // 
            // editReferenceElevation
            // 
            resources.ApplyResources(this.editReferenceElevation, "editReferenceElevation");
            this.editReferenceElevation.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
            this.editReferenceElevation.DecimalDigits = 3;
            this.editReferenceElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editReferenceElevation.FormatString = "0.000 m";
            this.editReferenceElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editReferenceElevation.Name = "editReferenceElevation";
            this.editReferenceElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editReferenceElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editReferenceElevation.RealValue = double.PositiveInfinity;
            this.editReferenceElevation.ShowUnit = true;
            this.editReferenceElevation.Value = null;
            this.editReferenceElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editReferenceElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editUpperElevation
            // 
            resources.ApplyResources(this.editUpperElevation, "editUpperElevation");
            this.editUpperElevation.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
            this.editUpperElevation.DecimalDigits = 3;
            this.editUpperElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editUpperElevation.FormatString = "0.000 m";
            this.editUpperElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editUpperElevation.Name = "editUpperElevation";
            this.editUpperElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editUpperElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editUpperElevation.RealValue = double.PositiveInfinity;
            this.editUpperElevation.ShowUnit = true;
            this.editUpperElevation.Value = null;
            this.editUpperElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editUpperElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelUpperElevation
            // 
            resources.ApplyResources(this.labelUpperElevation, "labelUpperElevation");
            this.labelUpperElevation.Name = "labelUpperElevation";
            // 
            // editLowerElevation
            // 
            resources.ApplyResources(this.editLowerElevation, "editLowerElevation");
            this.editLowerElevation.BorderStyle = Janus.Windows.GridEX.BorderStyle.FixedSingle;
            this.editLowerElevation.DecimalDigits = 3;
            this.editLowerElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editLowerElevation.FormatString = "0.000 m";
            this.editLowerElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editLowerElevation.Name = "editLowerElevation";
            this.editLowerElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editLowerElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
            this.editLowerElevation.RealValue = double.PositiveInfinity;
            this.editLowerElevation.ShowUnit = true;
            this.editLowerElevation.Value = null;
            this.editLowerElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editLowerElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelLowerElevation
            // 
            resources.ApplyResources(this.labelLowerElevation, "labelLowerElevation");
            this.labelLowerElevation.Name = "labelLowerElevation";
            // 
            // buttonCalculate
            // 
            resources.ApplyResources(this.buttonCalculate, "buttonCalculate");
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonCalculate.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // DlgDTMVolume
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.buttonCalculate;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonCalculate);
            this.Controls.Add(this.editLowerElevation);
            this.Controls.Add(this.labelLowerElevation);
            this.Controls.Add(this.labelReferenceElevation);
            this.Controls.Add(this.editReferenceElevation);
            this.Controls.Add(this.editUpperElevation);
            this.Controls.Add(this.labelUpperElevation);
            this.Controls.Add(this.groupInformation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDTMVolume";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Auto;
            this.Load += new System.EventHandler(this.DlgDTMVolume_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupInformation)).EndInit();
            this.groupInformation.ResumeLayout(false);
            this.groupInformation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
