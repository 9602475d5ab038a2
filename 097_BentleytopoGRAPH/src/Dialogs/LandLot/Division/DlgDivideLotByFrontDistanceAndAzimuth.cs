/*
 * Collects the parameters for dividing a land lot: an initial distance, a front distance, an
 * azimuth, an inversion flag and a first point number. The constructor sets each edit box's
 * precision and format from the settings of the drawing document's first lot plan. It also shows
 * the lot's area read-only and proposes the point number after the document's counter. Pressing OK
 * copies the inputs into the public properties for the caller to read, and writes the first point
 * number into the first lot plan.
 */
using TortaTix.General;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using Bentley.topoGRAPH.LotPlan;
using System.Collections.Generic;


namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    public class DlgDivideLotByFrontDistanceAndAzimuth : DlgParent
    {
        #region Variables

        public CPTGLot theTGlot { get; set; }
        private System.ComponentModel.IContainer components;
        private List<Bentley.Interop.MicroStationDGN.Element> baseElements;
        private CPGraphDoc drawingDoc;
        #endregion

        #region Properties

        public double InitialDistance { get; set; }
        public double FrontDistance { get; set; }
        public CPAzimuth Azimuth { get; set; }
        public bool Inverse { get; set; }
        public int FirstPointNumber { get; set; }
        /// <summary>
        /// Builds the format by appending one zero per decimal; a linear precision of 3 gives
        /// "0.000". This and the four properties below read LotPlans[0], so the document needs at
        /// least one lot plan.
        /// </summary>
        public string LinearFormatString { get { return string.Format("0." + new string('0', this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanLinearPrecision)); } }
        public string AreaFormatString { get { return string.Format("0." + new string('0', this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAreaM2Precision)); } }
        public int AreaM2Precision { get { return this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAreaM2Precision; } }
        public int LinearPrecision { get { return this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanLinearPrecision; } }
        public int AngAzimuthPrecision { get { return this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAziAnglePrecision; } }

        #endregion

        #region Constructors

        public DlgDivideLotByFrontDistanceAndAzimuth(CPGraphDoc drawDoc, CPTGLot tgLot, List<Bentley.Interop.MicroStationDGN.Element> bElements)
        {
            InitializeComponent();
            // Must be assigned before the lines below, because every precision and format property
            // dereferences drawingDoc.
            drawingDoc = drawDoc;
            editInitDistance.DecimalDigits = LinearPrecision;
            editInitDistance.FormatString = LinearFormatString;
            editFrontDistance.DecimalDigits = LinearPrecision;
            editFrontDistance.FormatString = LinearFormatString;
            editAzimuth.Decimals = AngAzimuthPrecision;
            editTotalArea.DecimalDigits = AreaM2Precision;
            editTotalArea.FormatString = AreaFormatString;
            editTotalArea.RealValue = tgLot.Lot.Area;
            this.baseElements = bElements;
            editInitDistance.RealValue = 0.0;
            // With several base elements, the direction comes from the lot and base geometry. The
            // checkbox is then locked, since it is enabled only when exactly one base element was
            // given.
            if(baseElements.Count > 1)
            {
                bool informedInverted = TGLotDivisionUtil.BaseSenseInverted(tgLot, baseElements);
                this.checkInverse.Checked = informedInverted;
            }
            checkInverse.Enabled = baseElements.Count == 1;

            // A counter of 41 proposes 42 as the first new point number.
            editFirst.Text = (drawDoc.PointNumberCounter + 1).ToString();

        }

        #endregion

        #region Events

        private void DlgDivideLotByFrontDistanceAndAzimuth_Load(object sender, System.EventArgs e)
        {

        }

        private void btOk_Click(object sender, System.EventArgs e)
        {
            this.InitialDistance = editInitDistance.RealValue;
            this.FrontDistance = editFrontDistance.RealValue;
            // The box displays degrees, but the azimuth is built from its value in radians.
            this.Azimuth = new CPAzimuth(editAzimuth.Value.Radian);
            this.Inverse = checkInverse.Checked;
            // Empty text falls back to 1. Any other text goes through Convert.ToInt32, which
            // throws FormatException if the text is not an integer.
            if (editFirst.Text.Length == 0)
                FirstPointNumber = 1;
            else if (editFirst.Text.Length > 0)
                FirstPointNumber = System.Convert.ToInt32(editFirst.Text);

            // Stored on the document at once, not only in the property.
            drawingDoc.LotPlans[0].FirstOrStartPointNumber = FirstPointNumber;
        }


        #endregion


        #region Windows Form Designer generated code

        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOk;
        private Janus.Windows.EditControls.UICheckBox checkInverse;
        private CPControls.CPAngleEditBox editAzimuth;
        private System.Windows.Forms.Label labelAzimuth;
        private CPControls.CPNumericEditBox editFrontDistance;
        private System.Windows.Forms.Label labelFrontDistance;
        private CPControls.CPNumericEditBox editInitDistance;
        private System.Windows.Forms.Label labelInitDistance;
        private System.Windows.Forms.Label labelm2;
        private CPControls.CPNumericEditBox editTotalArea;
        private System.Windows.Forms.Label labelTotalArea;
        protected Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private System.Windows.Forms.Label labelFirst;
        protected CPControls.CPNumericEditBox editFirst;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The precisions and formats set here (5 linear, 3 area, 0 angle decimals) are overwritten
        /// by the constructor. Because btOk carries DialogResult.OK, the form closes after
        /// btOk_Click runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideLotByFrontDistanceAndAzimuth));
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.checkInverse = new Janus.Windows.EditControls.UICheckBox();
            this.editAzimuth = new CPControls.CPAngleEditBox();
            this.labelAzimuth = new System.Windows.Forms.Label();
            this.editFrontDistance = new CPControls.CPNumericEditBox();
            this.labelFrontDistance = new System.Windows.Forms.Label();
            this.editInitDistance = new CPControls.CPNumericEditBox();
            this.labelInitDistance = new System.Windows.Forms.Label();
            this.labelm2 = new System.Windows.Forms.Label();
            this.editTotalArea = new CPControls.CPNumericEditBox();
            this.labelTotalArea = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelFirst = new System.Windows.Forms.Label();
            this.editFirst = new CPControls.CPNumericEditBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Blue;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // checkInverse
            // 
            resources.ApplyResources(this.checkInverse, "checkInverse");
            this.checkInverse.Name = "checkInverse";
            // 
            // editAzimuth
            // 
            resources.ApplyResources(this.editAzimuth, "editAzimuth");
            this.editAzimuth.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAzimuth.Decimals = 0;
            this.editAzimuth.Name = "editAzimuth";
            this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editAzimuth.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelAzimuth
            // 
            resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
            this.labelAzimuth.Name = "labelAzimuth";
            // 
            // editFrontDistance
            // 
            resources.ApplyResources(this.editFrontDistance, "editFrontDistance");
            this.editFrontDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFrontDistance.DecimalDigits = 5;
            this.editFrontDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editFrontDistance.FormatString = "0.00000";
            this.editFrontDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editFrontDistance.Name = "editFrontDistance";
            this.editFrontDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editFrontDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editFrontDistance.RealValue = double.PositiveInfinity;
            this.editFrontDistance.ShowUnit = true;
            this.editFrontDistance.Value = null;
            this.editFrontDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editFrontDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelFrontDistance
            // 
            resources.ApplyResources(this.labelFrontDistance, "labelFrontDistance");
            this.labelFrontDistance.Name = "labelFrontDistance";
            // 
            // editInitDistance
            // 
            resources.ApplyResources(this.editInitDistance, "editInitDistance");
            this.editInitDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editInitDistance.DecimalDigits = 5;
            this.editInitDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editInitDistance.FormatString = "0.00000";
            this.editInitDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInitDistance.Name = "editInitDistance";
            this.editInitDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editInitDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editInitDistance.RealValue = double.PositiveInfinity;
            this.editInitDistance.ShowUnit = true;
            this.editInitDistance.Value = null;
            this.editInitDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editInitDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelInitDistance
            // 
            resources.ApplyResources(this.labelInitDistance, "labelInitDistance");
            this.labelInitDistance.Name = "labelInitDistance";
            // 
            // labelm2
            // 
            resources.ApplyResources(this.labelm2, "labelm2");
            this.labelm2.Name = "labelm2";
            // 
            // editTotalArea
            // 
            resources.ApplyResources(this.editTotalArea, "editTotalArea");
            this.editTotalArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editTotalArea.DecimalDigits = 3;
            this.editTotalArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editTotalArea.FormatString = "0.000";
            this.editTotalArea.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editTotalArea.Name = "editTotalArea";
            this.editTotalArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editTotalArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editTotalArea.ReadOnly = true;
            this.editTotalArea.RealValue = double.PositiveInfinity;
            this.editTotalArea.ShowUnit = false;
            this.editTotalArea.Value = null;
            this.editTotalArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editTotalArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelTotalArea
            // 
            resources.ApplyResources(this.labelTotalArea, "labelTotalArea");
            this.labelTotalArea.Name = "labelTotalArea";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.labelFirst);
            this.uiGroupBox1.Controls.Add(this.editFirst);
            this.uiGroupBox1.Name = "uiGroupBox1";
            // 
            // labelFirst
            // 
            resources.ApplyResources(this.labelFirst, "labelFirst");
            this.labelFirst.Name = "labelFirst";
            // 
            // editFirst
            // 
            resources.ApplyResources(this.editFirst, "editFirst");
            this.editFirst.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editFirst.DecimalDigits = 0;
            this.editFirst.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editFirst.FormatString = "0";
            this.editFirst.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editFirst.Name = "editFirst";
            this.editFirst.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editFirst.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editFirst.RealValue = double.PositiveInfinity;
            this.editFirst.ShowUnit = true;
            this.editFirst.Value = null;
            this.editFirst.ValueType = Janus.Windows.GridEX.NumericEditValueType.Int32;
            this.editFirst.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // DlgDivideLotByFrontDistanceAndAzimuth
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.labelm2);
            this.Controls.Add(this.editTotalArea);
            this.Controls.Add(this.labelTotalArea);
            this.Controls.Add(this.checkInverse);
            this.Controls.Add(this.editAzimuth);
            this.Controls.Add(this.labelAzimuth);
            this.Controls.Add(this.editFrontDistance);
            this.Controls.Add(this.labelFrontDistance);
            this.Controls.Add(this.editInitDistance);
            this.Controls.Add(this.labelInitDistance);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDivideLotByFrontDistanceAndAzimuth";
            this.Load += new System.EventHandler(this.DlgDivideLotByFrontDistanceAndAzimuth_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
