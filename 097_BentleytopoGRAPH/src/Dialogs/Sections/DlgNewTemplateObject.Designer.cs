using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;
using System;
using Bentley.topoGRAPH.Dialogs.Sections;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    partial class DlgNewTemplateObject
    {
        /// <summary>
        /// Variable del diseñador necesaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén usando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        UIComboBox comboType;
        System.Windows.Forms.Label labelType;
        UIComboBox comboName;
        System.Windows.Forms.Label labelName;
        NumericEditBox editDx;
        System.Windows.Forms.Label labelDx;
        NumericEditBox editDy;
        System.Windows.Forms.Label labelDy;
        NumericEditBox editNumber;
        System.Windows.Forms.Label labelNumber;
        UIButton buttonApply;
        UIButton buttonCancel;
        NumericEditBox editSlope;
        System.Windows.Forms.Label labelSlope;
        NumericEditBox editDummy;
        System.Windows.Forms.Label labelDummy;


        #region Código generado por el Diseñador de componentes

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgNewTemplateObject));
            this.comboType = new Janus.Windows.EditControls.UIComboBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboName = new Janus.Windows.EditControls.UIComboBox();
            this.labelName = new System.Windows.Forms.Label();
            this.editDx = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelDx = new System.Windows.Forms.Label();
            this.editDy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelDy = new System.Windows.Forms.Label();
            this.editNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelNumber = new System.Windows.Forms.Label();
            this.buttonApply = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editSlope = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelSlope = new System.Windows.Forms.Label();
            this.editDummy = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.labelDummy = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboType
            // 
            this.comboType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboType, "comboType");
            this.comboType.Name = "comboType";
            this.comboType.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Metallic;
            this.comboType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // labelType
            // 
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.Name = "labelType";
            // 
            // comboName
            // 
            this.comboName.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.comboName, "comboName");
            this.comboName.Name = "comboName";
            this.comboName.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Metallic;
            this.comboName.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // editDx
            // 
            this.editDx.DecimalDigits = 3;
            resources.ApplyResources(this.editDx, "editDx");
            this.editDx.Name = "editDx";
            this.editDx.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editDx.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Metallic;
            this.editDx.Value = null;
            this.editDx.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editDx.TextChanged += new System.EventHandler(this.editDx_TextChanged);
            // 
            // labelDx
            // 
            resources.ApplyResources(this.labelDx, "labelDx");
            this.labelDx.Name = "labelDx";
            // 
            // editDy
            // 
            this.editDy.DecimalDigits = 3;
            resources.ApplyResources(this.editDy, "editDy");
            this.editDy.Name = "editDy";
            this.editDy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editDy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Metallic;
            this.editDy.Value = null;
            this.editDy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDy
            // 
            resources.ApplyResources(this.labelDy, "labelDy");
            this.labelDy.Name = "labelDy";
            // 
            // editNumber
            // 
            this.editNumber.DecimalDigits = 0;
            resources.ApplyResources(this.editNumber, "editNumber");
            this.editNumber.Name = "editNumber";
            this.editNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Metallic;
            this.editNumber.Value = null;
            this.editNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelNumber
            // 
            resources.ApplyResources(this.labelNumber, "labelNumber");
            this.labelNumber.Name = "labelNumber";
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Metallic;
            this.buttonApply.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Metallic;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // editSlope
            // 
            this.editSlope.DecimalDigits = 2;
            this.editSlope.FormatMask = Janus.Windows.GridEX.NumericEditFormatMask.Numeric;
            resources.ApplyResources(this.editSlope, "editSlope");
            this.editSlope.Name = "editSlope";
            this.editSlope.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editSlope.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Metallic;
            this.editSlope.Value = null;
            this.editSlope.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelSlope
            // 
            resources.ApplyResources(this.labelSlope, "labelSlope");
            this.labelSlope.Name = "labelSlope";
            // 
            // editDummy
            // 
            this.editDummy.DecimalDigits = 0;
            resources.ApplyResources(this.editDummy, "editDummy");
            this.editDummy.Name = "editDummy";
            this.editDummy.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editDummy.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Metallic;
            this.editDummy.Value = null;
            this.editDummy.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelDummy
            // 
            resources.ApplyResources(this.labelDummy, "labelDummy");
            this.labelDummy.Name = "labelDummy";
            // 
            // DlgNewTemplateObject
            // 
            this.AcceptButton = this.buttonApply;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editSlope);
            this.Controls.Add(this.labelSlope);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.editNumber);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.editDy);
            this.Controls.Add(this.labelDy);
            this.Controls.Add(this.editDx);
            this.Controls.Add(this.labelDx);
            this.Controls.Add(this.comboName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.comboType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.editDummy);
            this.Controls.Add(this.labelDummy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgNewTemplateObject";
            this.Load += new System.EventHandler(this.DlgNewTemplateObject_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
