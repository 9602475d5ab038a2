namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgInfoViewPavement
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgInfoViewPavement));
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.editNaturalSlope = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightSuper = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.editLeftSuper = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editRightWidening = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.editLeftWidening = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.comboPlatform = new Janus.Windows.EditControls.UIComboBox();
            this.comboCurveSense = new Janus.Windows.EditControls.UIComboBox();
            this.comboReference = new Janus.Windows.EditControls.UIComboBox();
            this.comboShoulder = new Janus.Windows.EditControls.UIComboBox();
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.editEPoint = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.checkUseLeft = new Janus.Windows.EditControls.UICheckBox();
            this.checkUseRight = new Janus.Windows.EditControls.UICheckBox();
            this.SuspendLayout();
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // editNaturalSlope
            // 
            resources.ApplyResources(this.editNaturalSlope, "editNaturalSlope");
            this.editNaturalSlope.BorderStyle = Janus.Windows.GridEX.BorderStyle.Single;
            this.editNaturalSlope.DecimalDigits = 3;
            this.editNaturalSlope.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Numeric;
            this.editNaturalSlope.Name = "editNaturalSlope";
            this.editNaturalSlope.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editNaturalSlope.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editNaturalSlope.Value = null;
            this.editNaturalSlope.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // editRightSuper
            // 
            resources.ApplyResources(this.editRightSuper, "editRightSuper");
            this.editRightSuper.BorderStyle = Janus.Windows.GridEX.BorderStyle.Single;
            this.editRightSuper.DecimalDigits = 3;
            this.editRightSuper.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Numeric;
            this.editRightSuper.Name = "editRightSuper";
            this.editRightSuper.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editRightSuper.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editRightSuper.Value = null;
            this.editRightSuper.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // editLeftSuper
            // 
            resources.ApplyResources(this.editLeftSuper, "editLeftSuper");
            this.editLeftSuper.BorderStyle = Janus.Windows.GridEX.BorderStyle.Single;
            this.editLeftSuper.DecimalDigits = 3;
            this.editLeftSuper.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Numeric;
            this.editLeftSuper.Name = "editLeftSuper";
            this.editLeftSuper.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editLeftSuper.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editLeftSuper.Value = null;
            this.editLeftSuper.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // editRightWidening
            // 
            resources.ApplyResources(this.editRightWidening, "editRightWidening");
            this.editRightWidening.BorderStyle = Janus.Windows.GridEX.BorderStyle.Single;
            this.editRightWidening.DecimalDigits = 3;
            this.editRightWidening.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Numeric;
            this.editRightWidening.Name = "editRightWidening";
            this.editRightWidening.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editRightWidening.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editRightWidening.Value = null;
            this.editRightWidening.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // editLeftWidening
            // 
            resources.ApplyResources(this.editLeftWidening, "editLeftWidening");
            this.editLeftWidening.BorderStyle = Janus.Windows.GridEX.BorderStyle.Single;
            this.editLeftWidening.DecimalDigits = 3;
            this.editLeftWidening.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Numeric;
            this.editLeftWidening.Name = "editLeftWidening";
            this.editLeftWidening.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editLeftWidening.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editLeftWidening.Value = null;
            this.editLeftWidening.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // comboPlatform
            // 
            resources.ApplyResources(this.comboPlatform, "comboPlatform");
            this.comboPlatform.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboPlatform.Name = "comboPlatform";
            this.comboPlatform.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboPlatform.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            // 
            // comboCurveSense
            // 
            resources.ApplyResources(this.comboCurveSense, "comboCurveSense");
            this.comboCurveSense.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboCurveSense.Name = "comboCurveSense";
            this.comboCurveSense.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboCurveSense.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            // 
            // comboReference
            // 
            resources.ApplyResources(this.comboReference, "comboReference");
            this.comboReference.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboReference.Name = "comboReference";
            this.comboReference.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboReference.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            // 
            // comboShoulder
            // 
            resources.ApplyResources(this.comboShoulder, "comboShoulder");
            this.comboShoulder.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.comboShoulder.Name = "comboShoulder";
            this.comboShoulder.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.comboShoulder.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // editEPoint
            // 
            resources.ApplyResources(this.editEPoint, "editEPoint");
            this.editEPoint.BorderStyle = Janus.Windows.GridEX.BorderStyle.Single;
            this.editEPoint.DecimalDigits = 3;
            this.editEPoint.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Numeric;
            this.editEPoint.Name = "editEPoint";
            this.editEPoint.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editEPoint.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Silver;
            this.editEPoint.Value = null;
            this.editEPoint.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // checkUseLeft
            // 
            resources.ApplyResources(this.checkUseLeft, "checkUseLeft");
            this.checkUseLeft.Name = "checkUseLeft";
            this.checkUseLeft.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkUseLeft.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            // 
            // checkUseRight
            // 
            resources.ApplyResources(this.checkUseRight, "checkUseRight");
            this.checkUseRight.Name = "checkUseRight";
            this.checkUseRight.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Silver;
            this.checkUseRight.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            // 
            // DlgInfoViewPavement
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.checkUseRight);
            this.Controls.Add(this.checkUseLeft);
            this.Controls.Add(this.editEPoint);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.comboShoulder);
            this.Controls.Add(this.comboReference);
            this.Controls.Add(this.comboCurveSense);
            this.Controls.Add(this.comboPlatform);
            this.Controls.Add(this.editRightWidening);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.editLeftWidening);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.editNaturalSlope);
            this.Controls.Add(this.editRightSuper);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.editLeftSuper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgInfoViewPavement";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgInfoViewPavement_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editNaturalSlope;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightSuper;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftSuper;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editRightWidening;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editLeftWidening;
        private Janus.Windows.EditControls.UIComboBox comboPlatform;
        private Janus.Windows.EditControls.UIComboBox comboCurveSense;
        private Janus.Windows.EditControls.UIComboBox comboReference;
        private Janus.Windows.EditControls.UIComboBox comboShoulder;
        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOk;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editEPoint;
        private Janus.Windows.EditControls.UICheckBox checkUseLeft;
        private Janus.Windows.EditControls.UICheckBox checkUseRight;
    }
}
