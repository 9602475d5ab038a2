/*
 * Dialog that collects a pair of coordinate deltas, a name and a description for a new point. The
 * constructor stores the document and the starting deltas. Load places the deltas into the two
 * numeric boxes according to the document's axis notation, proposes the next point number and sets
 * the decimal format. OK validates the input, maps the boxes back to DeltaX and DeltaY, and may
 * advance the document's point counter. Callers read DeltaX, DeltaY, PointName and Description
 * after an OK result.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SysaNix;
using CPGraphic.Document;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;

namespace Bentley.topoGRAPH.Dialogs.COGOLocation {

    public class DlgLocatePointDeltas : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent  {

        private System.ComponentModel.IContainer components;
        private UIGroupBox uiGroupBox2;
        private EditBox editDescription;
        private EditBox editName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private UIButton buttonOk;
        private UIGroupBox uiGroupBox1;
        private CPControls.CPNumericEditBox editDeltaEY;
        private System.Windows.Forms.Label labelEY;
        private System.Windows.Forms.Label labelNX;
        private UIButton buttonCancel;
        private CPControls.CPNumericEditBox editDeltaNX;

        // class attributes

        public CPGraphDoc GraphDoc { get; set; }

        public double DeltaX { get; set; }

        public double DeltaY { get; set; }

        public string PointName
        {
            // Trimmed, so a name made only of spaces counts as empty in the OK check.
            get =>  editName.Text.Trim();
            set => editName.Text = value;
        }

        public string Description { get; set; } // new topographic point Description
        // end class attributes

        // default constructor
        private DlgLocatePointDeltas ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Deltas are passed in X/Y terms whatever the notation; Load decides which box shows each
        /// one.
        /// </summary>
        public DlgLocatePointDeltas(CPGraphDoc graphDoc, double deltaX, double deltaY)
        {
            InitializeComponent();

            GraphDoc = graphDoc;

            DeltaX = deltaX;
            DeltaY = deltaY;
        }

        // Load event
        private void DlgLocatePointDeltas_Load(object sender, EventArgs e)
        {
            // Under NEC the first box shows DeltaY and the second DeltaX; otherwise the labels are
            // renamed and X comes first. buttonOk_Click reverses this same mapping, so both must
            // change together.
            if (GraphDoc.Settings.AxisNotation == AxisNotation.NEC) {
                editDeltaNX.Value = DeltaY;
                editDeltaEY.Value = DeltaX;
            }
            else {
                labelNX.Text = "Delta X:";
                labelEY.Text = "Delta Y:";
                editDeltaNX.Value = DeltaX;
                editDeltaEY.Value = DeltaY;
            }

            // Proposes the number after the document counter; for example, a counter of 41 gives
            // "42".
            PointName = (GraphDoc.PointNumberCounter + 1).ToString();
            Description = "";

            // Uses LinearPrecision zeros after the point; for example, 3 gives "0.000".
            editDeltaNX.FormatString = "0." + new string('0', GraphDoc.Settings.LinearPrecision);
            editDeltaEY.FormatString = "0." + new string('0', GraphDoc.Settings.LinearPrecision);

            editName.Text = PointName;
            editDescription.Text = Description;

            editName.Focus();
        }

        // Ok Click event
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // An empty box shows an error and leaves DialogResult unset, so the dialog stays open.
            if (editDeltaEY.Value == null || editDeltaNX.Value == null) {
                CPUserMessage.ShowError(DlgLocateStrings.DeltasNotInformed, "");
                return;
            }

            if (PointName.Length == 0) {
                CPUserMessage.ShowError(DlgLocateStrings.NameNotInformed, "");
                return;
            }

            if (GraphDoc.Settings.AxisNotation == AxisNotation.NEC) {
                DeltaX = Convert.ToDouble(editDeltaEY.Value);
                DeltaY = Convert.ToDouble(editDeltaNX.Value);
            }
            else {
                DeltaX = Convert.ToDouble(editDeltaNX.Value);
                DeltaY = Convert.ToDouble(editDeltaEY.Value);
            }

            // The digit-only scan rejects signs and spaces that int.TryParse would accept.
            // TryParse still fails on overflow, such as "99999999999", and the counter is then
            // left unchanged.
            bool isNumeric = true;
            for (int i = 0; i < PointName.Length; i++)
            {
                if (PointName[i] < '0' || PointName[i] > '9')
                {
                    isNumeric = false;
                    break;
                }
            }
            if (isNumeric && int.TryParse(PointName, out var pointNumberCounter)) {
                // The counter only moves forward: with a counter of 42, the name "50" sets it to
                // 50, while "7" leaves it at 42.
                if (pointNumberCounter > GraphDoc.PointNumberCounter)
                {
                    GraphDoc.PointNumberCounter = pointNumberCounter;
                }
            }

            Description = editDescription.Text.Trim();

            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        // InitializeComponent
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLocatePointDeltas));
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.editDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.editName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonOk = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.editDeltaNX = new CPControls.CPNumericEditBox();
            this.editDeltaEY = new CPControls.CPNumericEditBox();
            this.labelEY = new System.Windows.Forms.Label();
            this.labelNX = new System.Windows.Forms.Label();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Controls.Add(this.editDescription);
            this.uiGroupBox2.Controls.Add(this.editName);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.label3);
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editDescription
            // 
            this.editDescription.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.editDescription, "editDescription");
            this.editDescription.Multiline = true;
            this.editDescription.Name = "editDescription";
            this.editDescription.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editName
            // 
            this.editName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            resources.ApplyResources(this.editName, "editName");
            this.editName.Name = "editName";
            this.editName.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.editDeltaNX);
            this.uiGroupBox1.Controls.Add(this.editDeltaEY);
            this.uiGroupBox1.Controls.Add(this.labelEY);
            this.uiGroupBox1.Controls.Add(this.labelNX);
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editDeltaNX
            // 
            this.editDeltaNX.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDeltaNX.DecimalDigits = 3;
            this.editDeltaNX.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            resources.ApplyResources(this.editDeltaNX, "editDeltaNX");
            this.editDeltaNX.FormatString = "0.000 m";
            this.editDeltaNX.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDeltaNX.Name = "editDeltaNX";
            this.editDeltaNX.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editDeltaNX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editDeltaNX.RealValue = System.Double.PositiveInfinity;
            this.editDeltaNX.ShowUnit = true;
            this.editDeltaNX.Value = null;
            this.editDeltaNX.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDeltaNX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editDeltaEY
            // 
            this.editDeltaEY.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDeltaEY.DecimalDigits = 3;
            this.editDeltaEY.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            resources.ApplyResources(this.editDeltaEY, "editDeltaEY");
            this.editDeltaEY.FormatString = "0.000 m";
            this.editDeltaEY.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDeltaEY.Name = "editDeltaEY";
            this.editDeltaEY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editDeltaEY.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editDeltaEY.RealValue = System.Double.PositiveInfinity;
            this.editDeltaEY.ShowUnit = true;
            this.editDeltaEY.Value = null;
            this.editDeltaEY.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDeltaEY.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelEY
            // 
            resources.ApplyResources(this.labelEY, "labelEY");
            this.labelEY.Name = "labelEY";
            // 
            // labelNX
            // 
            resources.ApplyResources(this.labelNX, "labelNX");
            this.labelNX.Name = "labelNX";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgLocatePointDeltas
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLocatePointDeltas";
            this.Load += new System.EventHandler(this.DlgLocatePointDeltas_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
