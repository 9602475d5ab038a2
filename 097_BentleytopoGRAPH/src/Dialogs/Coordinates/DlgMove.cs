/*
 * Modal dialog that reads a displacement from three numeric boxes and exposes it through
 * Displacement once closed with OK. On load it sets decimal precision from the settings and, under
 * NEC notation, relabels the boxes North, East and Elevation. The Move click treats
 * PositiveInfinity as an empty box, uses zero for it, and swaps the first two values unless
 * notation is XYZ. The settings passed to the constructor are read on load and on click.
 */
using System;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Point;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    public class DlgMove : DlgBasic.DlgParent
    {
        #region Parametros

        private CPSettings settings;
        /// <summary>
        /// Assigned only by a Move click that passes the empty check, so read it only after the
        /// dialog returns OK.
        /// </summary>
        public CPPoint3D Displacement { get; private set; }

        private System.ComponentModel.IContainer components;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private CPControls.CPNumericEditBox editZ;
        private Label labelZ;
        private CPControls.CPNumericEditBox editY;
        private CPControls.CPNumericEditBox editX;
        private Label labelY;
        private Label labelX;
        private Janus.Windows.EditControls.UIButton buttonMove;
        private Janus.Windows.EditControls.UIButton buttonCancel;

        #endregion

        #region Construtor

        public DlgMove(CPSettings settings)
        {
            InitializeComponent();

            this.settings = settings;
        }

        #endregion

        #region Form Events

        private void DlgMove_Load(object sender, EventArgs e)
        {
            editX.DecimalDigits = settings.CoordinatePrecision;
            editY.DecimalDigits = settings.CoordinatePrecision;
            // Elevation has its own precision, separate from the planimetric boxes.
            editZ.DecimalDigits = settings.ElevationPrecision;

            //Notação de Eixo (NORTE-LESTE ou LESTE-NORTE)
            if (settings.AxisNotation == AxisNotation.NEC)
            {
                // Only NEC relabels; other notations keep the designer labels.
                labelX.Text = Resources.Strings.GlobalStrings.North + ":";
                labelY.Text = Resources.Strings.GlobalStrings.East + ":";
                labelZ.Text = Resources.Strings.GlobalStrings.Elevation + ":";
            }
        }

        #endregion

        #region Métodos e Eventos dos Botões

        private void buttonMove_Click(object sender, EventArgs e)
        {
            // The designer sets each RealValue to PositiveInfinity, so it marks an untouched box;
            // all three empty is rejected and the dialog stays open.
            if (editX.RealValue == double.PositiveInfinity &&
                editY.RealValue == double.PositiveInfinity &&
                editZ.RealValue == double.PositiveInfinity)
            {
                CPUserMessage.ShowError(DlgMoveStrings.At_least_one_coordinate_should_be_informed);
                return;
            }

            // Empty boxes add no movement, e.g. only Z = 2.5 under XYZ gives (0, 0, 2.5).
            double x = 0, y = 0, z = 0;

            if (editX.RealValue != double.PositiveInfinity)
            {
                x = editX.RealValue;
            }
            if (editY.RealValue != double.PositiveInfinity)
            {
                y = editY.RealValue;
            }
            if (editZ.RealValue != double.PositiveInfinity)
            {
                z = editZ.RealValue;
            }

            //Notação de Eixo (NORTE-LESTE ou LESTE-NORTE)
            if (settings.AxisNotation == AxisNotation.XYZ)
            {
                Displacement = new CPPoint3D(x, y, z);
            }
            else
            {
                // The first box holds north here, so it goes into Y: entries 10, 20, 0 give (20,
                // 10, 0).
                Displacement = new CPPoint3D(y, x, z);
            }

            // Setting DialogResult closes the modal dialog; Cancel closes through the button's own
            // DialogResult and leaves Displacement unassigned.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMove));
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.editZ = new CPControls.CPNumericEditBox();
            this.labelZ = new Label();
            this.editY = new CPControls.CPNumericEditBox();
            this.editX = new CPControls.CPNumericEditBox();
            this.labelY = new Label();
            this.labelX = new Label();
            this.buttonMove = new Janus.Windows.EditControls.UIButton();
            this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.editZ);
            this.uiGroupBox1.Controls.Add(this.labelZ);
            this.uiGroupBox1.Controls.Add(this.editY);
            this.uiGroupBox1.Controls.Add(this.editX);
            this.uiGroupBox1.Controls.Add(this.labelY);
            this.uiGroupBox1.Controls.Add(this.labelX);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editZ
            // 
            resources.ApplyResources(this.editZ, "editZ");
            this.editZ.DecimalDigits = 3;
            this.editZ.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editZ.FormatString = "0.000 m";
            this.editZ.LinearUnit = MeasurementSystem.Metric;
            this.editZ.Name = "editZ";
            this.editZ.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editZ.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editZ.RealValue = double.PositiveInfinity;
            this.editZ.ShowUnit = true;
            this.editZ.Value = null;
            this.editZ.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editZ.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelZ
            // 
            resources.ApplyResources(this.labelZ, "labelZ");
            this.labelZ.Name = "labelZ";
            // 
            // editY
            // 
            resources.ApplyResources(this.editY, "editY");
            this.editY.DecimalDigits = 3;
            this.editY.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editY.FormatString = "0.000 m";
            this.editY.LinearUnit = MeasurementSystem.Metric;
            this.editY.Name = "editY";
            this.editY.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editY.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editY.RealValue = double.PositiveInfinity;
            this.editY.ShowUnit = true;
            this.editY.Value = null;
            this.editY.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editY.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editX
            // 
            resources.ApplyResources(this.editX, "editX");
            this.editX.DecimalDigits = 3;
            this.editX.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editX.FormatString = "0.000 m";
            this.editX.LinearUnit = MeasurementSystem.Metric;
            this.editX.Name = "editX";
            this.editX.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editX.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editX.RealValue = double.PositiveInfinity;
            this.editX.ShowUnit = true;
            this.editX.Value = null;
            this.editX.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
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
            // buttonMove
            // 
            resources.ApplyResources(this.buttonMove, "buttonMove");
            this.buttonMove.Name = "buttonMove";
            this.buttonMove.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonMove.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonMove.Click += new EventHandler(this.buttonMove_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // DlgMove
            // 
            this.AcceptButton = this.buttonMove;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonMove);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMove";
            this.Load += new EventHandler(this.DlgMove_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
