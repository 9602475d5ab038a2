/*
 * Shows a modal dialog that asks for a rotation base point and a rotation angle, checks them, and
 * exposes them through Point and RotationAngle. The constructor keeps the settings object. The
 * Load handler then uses it to set decimal places, the axis labels and the angle format. Pressing
 * Rotate checks the three entries in order and stops at the first invalid one. If all are valid,
 * it builds the point in the order the axis notation requires and sets DialogResult to OK, which
 * closes the dialog. Callers should read the outputs only after an OK result.
 */
using Bentley.topoGRAPH.Resources.Strings;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CPGraphic.Document.Settings;
using CPControls;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Janus.Windows.UI.Dock;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    /// <summary>
    /// Dialog box that ask for a point, a rotation angle, and perform the rotation of the choosen elements
    /// </summary>
    public class DlgRotate : DlgParent
    {
        /// <summary>
        /// Settings object
        /// </summary>
        private CPSettings settings;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        //---------Controls---------
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        /// <summary>
        /// Both coordinate boxes start with RealValue set to PositiveInfinity, and
        /// buttonRotate_Click treats that value as a missing or invalid entry.
        /// </summary>
        private CPControls.CPNumericEditBox editY;
        private CPControls.CPNumericEditBox editX;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.Label label1;
        private CPControls.CPAngleEditBox editAngle;
        /// <summary>
        /// This button is also the form's AcceptButton, so pressing Enter runs the same checks.
        /// </summary>
        private Janus.Windows.EditControls.UIButton buttonRotate;
        /// <summary>
        /// This button has DialogResult Cancel and is the form's CancelButton, so it closes the
        /// dialog without assigning Point or RotationAngle.
        /// </summary>
        private Janus.Windows.EditControls.UIButton buttonCancel;

        #region OUTPUTS
        /// <summary>
        /// Coordinates of the base point used as rotation's origin
        /// </summary>
        /// <remarks>
        /// Cohordinates are in point's value. Point's names is not important
        /// </remarks>
        public CPPoint3D Point { get; private set; }

        /// <summary>
        /// Rotation angle
        /// </summary>
        public CPAngle RotationAngle { get; private set; }
        #endregion OUTPUTS

        #region CONSTRUCTOR
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="settings">Settings object</param>
        public DlgRotate(CPSettings settings)
        {
            //Required for Windows Form Designer support
            InitializeComponent();

            //Store the settings
            this.settings = settings;
        }
        #endregion CONSTRUCTOR

        #region EVENTS
        /// <summary>
        /// Loads the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgRotate_Load(object sender, EventArgs e)
        {
            //Precision
            editX.DecimalDigits = this.settings.CoordinatePrecision;
            // The coordinate precision from the settings replaces the designer's 3 decimal digits.
            editY.DecimalDigits = this.settings.CoordinatePrecision;

            // Only NEC notation relabels the boxes, with editX as North and editY as East; any
            // other notation keeps the labels from the resources.
            if (this.settings.AxisNotation == AxisNotation.NEC)
            {
                labelX.Text = GlobalStrings.North + ":";
                labelY.Text = GlobalStrings.East + ":";
            }

            //Angle format
            editAngle.AngularUnit = this.settings.AngularUnits;
            // The settings replace the designer's default of degrees with 0 decimals.
            editAngle.Decimals = this.settings.AngularPrecision;
        }

        /// <summary>
        /// Checks that all values are valid and closes the dialog box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRotate_Click(object sender, EventArgs e)
        {
            //Check values
            if (this.editX.RealValue == double.PositiveInfinity)
            {
                //Invalid point
                if (this.settings.AxisNotation == AxisNotation.XYZ)
                    CPUserMessage.ShowError(DlgRotateStrings.Invalid_X_coordinate, "");
                else
                    CPUserMessage.ShowError(DlgRotateStrings.Invalid_north_coordinate, "");

                // Returning before DialogResult is set keeps the dialog open so the user can
                // correct the value.
                return;
            }
            else if (this.editY.RealValue == double.PositiveInfinity)
            {
                //Invalid point
                if (this.settings.AxisNotation == AxisNotation.XYZ)
                    CPUserMessage.ShowError(DlgRotateStrings.Invalid_Y_coordinate, "");
                else
                    CPUserMessage.ShowError(DlgRotateStrings.Invalid_east_coordinate, "");

                // The Y/east check runs only after X passes, so just one error message is shown
                // per click.
                return;
            }
            else if (!this.editAngle.Value.IsValid())
            {
                //Invalid rotation angle
                CPUserMessage.ShowError(DlgRotateStrings.Invalid_rotation_angle, "");

                // Point and RotationAngle are assigned only after all three checks pass.
                return;
            }

            //Set the variables
            if (this.settings.AxisNotation == AxisNotation.XYZ)
            {
                // In XYZ notation the boxes map straight to the point: X comes first and Y second.
                Point = new CPPoint3D(this.editX.RealValue, this.editY.RealValue);
            }
            else
            {
                // In NEC notation editX holds North and editY holds East, so they are swapped. For
                // example, North 200 and East 100 produce CPPoint3D(100, 200).
                Point = new CPPoint3D(this.editY.RealValue, this.editX.RealValue);
            }

            // The angle is stored in whatever unit editAngle was set to in the Load handler.
            RotationAngle = this.editAngle.Value;

            //OK
            DialogResult = DialogResult.OK;
        }
        #endregion EVENTS

        #region DISPOSE
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this null check stops Dispose from
            // throwing.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgRotate));
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.editY = new CPControls.CPNumericEditBox();
            this.editX = new CPControls.CPNumericEditBox();
            this.labelY = new System.Windows.Forms.Label();
            this.labelX = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.editAngle = new CPControls.CPAngleEditBox();
            this.buttonRotate = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.editY);
            this.uiGroupBox1.Controls.Add(this.editX);
            this.uiGroupBox1.Controls.Add(this.labelY);
            this.uiGroupBox1.Controls.Add(this.labelX);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // editY
            // 
            resources.ApplyResources(this.editY, "editY");
            this.editY.DecimalDigits = 3;
            this.editY.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editY.FormatString = "0.000 m";
            this.editY.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editY.Name = "editY";
            this.editY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editY.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editY.RealValue = double.PositiveInfinity;
            this.editY.ShowUnit = true;
            this.editY.Value = null;
            this.editY.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editY.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // editX
            // 
            resources.ApplyResources(this.editX, "editX");
            this.editX.DecimalDigits = 3;
            this.editX.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editX.FormatString = "0.000 m";
            this.editX.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editX.Name = "editX";
            this.editX.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.ZeroValue;
            this.editX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editX.RealValue = double.PositiveInfinity;
            this.editX.ShowUnit = true;
            this.editX.Value = null;
            this.editX.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // labelY
            // 
            resources.ApplyResources(this.labelY, "labelY");
            this.labelY.Name = "labelY";
            // 
            // labelX
            // 
            resources.ApplyResources(this.labelX, "labelX");
            this.labelX.Name = "labelX";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // editAngle
            // 
            resources.ApplyResources(this.editAngle, "editAngle");
            this.editAngle.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAngle.Decimals = 0;
            this.editAngle.Name = "editAngle";
            this.editAngle.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editAngle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editAngle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // buttonRotate
            // 
            resources.ApplyResources(this.buttonRotate, "buttonRotate");
            this.buttonRotate.Name = "buttonRotate";
            this.buttonRotate.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonRotate.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonRotate.Click += new System.EventHandler(this.buttonRotate_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgRotate
            // 
            this.AcceptButton = this.buttonRotate;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonRotate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.editAngle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.uiGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgRotate";
            this.Load += new System.EventHandler(this.DlgRotate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion DISPOSE
    }
}
