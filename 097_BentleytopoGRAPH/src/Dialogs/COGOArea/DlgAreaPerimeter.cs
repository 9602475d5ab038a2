/*
 * Shows an area and a perimeter that were already computed and asks which of them to write. The
 * caller passes both values and may set WriteArea and WritePerimeter, which are both true by
 * default, before showing the dialog. Load copies those flags into the check boxes, and OK copies
 * the check box states back; Cancel leaves the properties as they were.
 */
using System;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Dialogs.COGOArea
{
    public class DlgAreaPerimeter : DlgBasic.DlgParent
    {
        private CPGraphic.Document.CPGraphDoc graphDoc;

        private double area;
        private double perimeter;

        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private CPControls.CPNumericEditBox editArea;
        private CPControls.CPNumericEditBox editPerimeter;
        private System.Windows.Forms.CheckBox chkArea;
        private System.Windows.Forms.CheckBox chkPerimeter;

        public bool WriteArea { get; set; }
        public bool WritePerimeter { get; set; }

        public DlgAreaPerimeter(CPGraphic.Document.CPGraphDoc gDoc, double area, double perimeter)
        {
            InitializeComponent();

            graphDoc = gDoc;
            this.area = area;
            this.perimeter = perimeter;

            WriteArea = WritePerimeter = true;
        }

        private void DlgAreaPerimeter_Load(object sender, EventArgs e)
        {
            // Load reads the properties here rather than in the constructor, so values set after
            // construction still reach the check boxes.
            chkArea.Checked = WriteArea;
            chkPerimeter.Checked = WritePerimeter;

            //settings
            this.editArea.FormatString = "0." + new string('0', graphDoc.Settings.AreaPrecision);
            this.editArea.Value = area;
            //settings
            this.editPerimeter.FormatString = "0." + new string('0', graphDoc.Settings.LinearPrecision);
            // Each box takes its precision from the document settings, e.g. a LinearPrecision of 2
            // gives "0.00", which replaces the designer's "0.00 m" format.
            this.editPerimeter.Value = perimeter;
        }

        /// <summary>
        /// Only the check boxes are read back here; the numbers in the two boxes are not returned.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.WriteArea = chkArea.Checked;
            this.WritePerimeter = chkPerimeter.Checked;

            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAreaPerimeter));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.editArea = new CPControls.CPNumericEditBox();
            this.editPerimeter = new CPControls.CPNumericEditBox();
            this.chkArea = new System.Windows.Forms.CheckBox();
            this.chkPerimeter = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            resources.ApplyResources(this.editArea, "editArea");
            this.editArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editArea.DecimalDigits = 2;
            this.editArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editArea.FormatString = "0.00 m";
            this.editArea.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editArea.Name = "editArea";
            this.editArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editArea.RealValue = double.PositiveInfinity;
            this.editArea.ShowUnit = true;
            this.editArea.Value = null;
            this.editArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            resources.ApplyResources(this.editPerimeter, "editPerimeter");
            this.editPerimeter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editPerimeter.DecimalDigits = 2;
            this.editPerimeter.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editPerimeter.FormatString = "0.00 m";
            this.editPerimeter.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editPerimeter.Name = "editPerimeter";
            this.editPerimeter.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editPerimeter.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editPerimeter.RealValue = double.PositiveInfinity;
            this.editPerimeter.ShowUnit = true;
            this.editPerimeter.Value = null;
            this.editPerimeter.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPerimeter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            resources.ApplyResources(this.chkArea, "chkArea");
            this.chkArea.Checked = true;
            this.chkArea.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkArea.Name = "chkArea";
            this.chkArea.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.chkPerimeter, "chkPerimeter");
            this.chkPerimeter.Checked = true;
            this.chkPerimeter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPerimeter.Name = "chkPerimeter";
            this.chkPerimeter.UseVisualStyleBackColor = true;
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.chkPerimeter);
            this.Controls.Add(this.chkArea);
            this.Controls.Add(this.editPerimeter);
            this.Controls.Add(this.editArea);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAreaPerimeter";
            this.Load += new System.EventHandler(this.DlgAreaPerimeter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
