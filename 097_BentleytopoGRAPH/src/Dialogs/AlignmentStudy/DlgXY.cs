/*
 * Lets the user edit the X and Y of a single 3D point. The constructor stores the settings and
 * takes the caller's point. Load formats both boxes to the coordinate precision and fills them
 * from that point. OK checks each box, writes X and Y into the point and closes with OK, leaving Z
 * as it was.
 */
using System;
using System.Windows.Forms;
using TortaTix.Point;

namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    public class DlgXY : DlgBasic.DlgParent
    {
        CPGraphic.Document.Settings.CPSettings settings;

        /// <summary>
        /// Starts as a new point, so it is not null when the constructor gets a null pt; a non-null
        /// pt replaces it and receives the edited values.
        /// </summary>
        TortaTix.Point.CPPoint3D point = new CPPoint3D();

        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.EditControls.UIButton buttonOk;
        private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.Label labelNX;
        private CPControls.CPNumericEditBox editNX;
        private CPControls.CPNumericEditBox editEY;
        private System.Windows.Forms.Label labelEY;

        public DlgXY(ref CPPoint3D pt, CPGraphic.Document.Settings.CPSettings settings)
        {
            InitializeComponent();
            this.settings = settings;

            if(pt != null)
                point = pt;
        }

        private void DlgXY_Load(object sender, EventArgs e)
        {
            // CoordinatePrecision gives the number of zeros after the point, e.g. 3 gives "0.000";
            // this replaces the designer's "0.000 m" format.
            string coordinateFormatString = "0." + new string('0', settings.CoordinatePrecision);

            this.editNX.FormatString = coordinateFormatString;
            this.editEY.FormatString = coordinateFormatString;

            if (point != null)
            {
                editNX.Value = point.X;
                editEY.Value = point.Y;
            }

            this.labelNX.Focus();
            this.labelNX.Select();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // InitializeComponent sets RealValue to PositiveInfinity, and this check reads that
            // value as no usable X; after the error the dialog stays open.
            if (this.editNX.RealValue == double.PositiveInfinity)
            {
                SysaNix.CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_X_value, "", null, MessageBoxButtons.OK);
                return;
            }
            if (this.editEY.RealValue == double.PositiveInfinity)
            {
                SysaNix.CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_Y_value, "", null, MessageBoxButtons.OK);
                return;
            }

            point.X = this.editNX.RealValue;
            point.Y = this.editEY.RealValue;
            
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgXY));
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.labelNX = new System.Windows.Forms.Label();
            this.editNX = new CPControls.CPNumericEditBox();
            this.editEY = new CPControls.CPNumericEditBox();
            this.labelEY = new System.Windows.Forms.Label();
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
            resources.ApplyResources(this.labelNX, "labelNX");
            this.labelNX.Name = "labelNX";
            resources.ApplyResources(this.editNX, "editNX");
            this.editNX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editNX.DecimalDigits = 3;
            this.editNX.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editNX.FormatString = "0.000 m";
            this.editNX.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editNX.Name = "editNX";
            this.editNX.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editNX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editNX.RealValue = double.PositiveInfinity;
            this.editNX.ShowUnit = true;
            this.editNX.Value = null;
            this.editNX.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editNX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            resources.ApplyResources(this.editEY, "editEY");
            this.editEY.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editEY.DecimalDigits = 3;
            this.editEY.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editEY.FormatString = "0.000 m";
            this.editEY.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEY.Name = "editEY";
            this.editEY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editEY.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editEY.RealValue = double.PositiveInfinity;
            this.editEY.ShowUnit = true;
            this.editEY.Value = null;
            this.editEY.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEY.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            resources.ApplyResources(this.labelEY, "labelEY");
            this.labelEY.Name = "labelEY";
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editEY);
            this.Controls.Add(this.labelEY);
            this.Controls.Add(this.editNX);
            this.Controls.Add(this.labelNX);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgXY";
            this.Load += new System.EventHandler(this.DlgXY_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
