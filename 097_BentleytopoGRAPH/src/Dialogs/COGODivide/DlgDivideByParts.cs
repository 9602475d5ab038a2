/*
 * Collects a starting point number and a number of parts for dividing a figure of known perimeter.
 * The caller reads InitialNumber and NumberOfParts after an OK result. The constructor stores the
 * perimeter and proposes the number after the document's point counter. Load shows both values
 * with the document's linear precision and sets the parts field to 0. The OK handler checks the
 * inputs and closes the dialog only when they pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.COGODivide
{
    public class DlgDivideByParts : DlgParent
    {
        /// <summary>
        /// Length from the caller, only displayed here; unlike the distance dialog, nothing entered
        /// is checked against it.
        /// </summary>
        private double perimeter;

        #region Properties

        public int InitialNumber { get; set; }
        public int NumberOfParts { get; set; }
        private CPGraphDoc GraphDoc { get; set; }

        #endregion

        private System.ComponentModel.IContainer components;

        public DlgDivideByParts(CPGraphDoc gDoc, double perim)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            GraphDoc = gDoc;
            perimeter = perim;
            // get initial point number
            InitialNumber = GraphDoc.PointNumberCounter + 1;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private CPControls.CPNumericEditBox editPerimeter;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editNumber;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editParts;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideByParts));
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.editPerimeter = new CPControls.CPNumericEditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.editParts = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // editPerimeter
            // 
            resources.ApplyResources(this.editPerimeter, "editPerimeter");
            this.editPerimeter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editPerimeter.DecimalDigits = 3;
            this.editPerimeter.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editPerimeter.FormatString = "0.000 m";
            this.editPerimeter.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editPerimeter.Name = "editPerimeter";
            this.editPerimeter.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editPerimeter.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editPerimeter.ReadOnly = true;
            this.editPerimeter.RealValue = double.PositiveInfinity;
            this.editPerimeter.ShowUnit = true;
            this.editPerimeter.Value = null;
            this.editPerimeter.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPerimeter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Olive;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // editNumber
            // 
            resources.ApplyResources(this.editNumber, "editNumber");
            this.editNumber.Name = "editNumber";
            this.editNumber.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editNumber.Value = null;
            this.editNumber.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
            this.editNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // editParts
            // 
            resources.ApplyResources(this.editParts, "editParts");
            this.editParts.Name = "editParts";
            this.editParts.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editParts.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editParts.Value = null;
            this.editParts.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
            this.editParts.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // DlgDivideByParts
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editParts);
            this.Controls.Add(this.editNumber);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.editPerimeter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDivideByParts";
            this.Load += new System.EventHandler(this.DlgDivideByParts_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void DlgDivideByParts_Load(object sender, System.EventArgs e)
        {
            // Starting at 0 means the parts check refuses OK until the user enters a real count.
            editParts.Value = 0;
            editPerimeter.Value = perimeter;
            editPerimeter.FormatString = "0." + (new string('0', GraphDoc.Settings.LinearPrecision));
            editNumber.Value = InitialNumber;
            editNumber.Focus();
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            if (editNumber.Value == null || Convert.ToInt32(editNumber.Value) < 0)
            {
                CPUserMessage.Show(DlgDivideByPartsStrings.String11, MessageType.Message);
                return;
            }

            // At least two parts are required: an empty field, 0 or 1 shows a message and keeps
            // the dialog open, while 2 passes.
            if (editParts.Value == null || Convert.ToInt32(editParts.Value) <= 1)
            {
                CPUserMessage.Show(DlgDivideByPartsStrings.String1, MessageType.Message);
                return;
            }

            // Values are stored only after both checks succeed, so until OK is accepted
            // NumberOfParts stays 0 and InitialNumber keeps the proposed value.
            NumberOfParts = Convert.ToInt32(editParts.Value);
            InitialNumber = Convert.ToInt32(editNumber.Value);
            DialogResult = DialogResult.OK;
        }
    }
}
