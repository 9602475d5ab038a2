/*
 * Modal dialog that collects the inputs for dividing a lot by area along a given azimuth: the
 * target area, the azimuth, an inverse flag and the first point number. The constructor reads the
 * area and azimuth precision from the first lot plan, shows the lot's total area read-only and
 * suggests the next free point number. On OK it refuses an area above the lot's area and wraps the
 * entered angle as a CPAzimuth. It then publishes area, azimuth, inverse flag and start number
 * through public properties for the caller, and writes the start number to the first lot plan.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using CPGraphic.Symbol;
using CPGraphic.Style;
using CPGraphic.Document;
using SysaNix;
using CPGraphic;
using TortaTix.General;
using Bentley.topoGRAPH.LotPlan;



namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    public class DlgDivideLotByAreaAzimuth : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
    {
		#region Fields

		private List<Element> baseElements;
		private CPGraphDoc drawingDoc;
		private System.ComponentModel.IContainer components;
		private Janus.Windows.EditControls.UIButton btCancel;
		private Janus.Windows.EditControls.UIButton btOk;
		/// <summary>
		/// The group box and the point-number box are protected, so derived dialogs can reach them.
		/// </summary>
		protected Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
		private Label labelFirst;
		protected CPControls.CPNumericEditBox editFirst;
		private Label labelm2;
		private CPControls.CPNumericEditBox editTotalArea;
		private Label labelTotalArea;
		private CPControls.CPAngleEditBox editAzimuth;
		private Label labelAzimuth;
		private CPControls.CPNumericEditBox editArea;
		private Label labelFrontDistance;
		private Label label1;
		private Janus.Windows.EditControls.UICheckBox checkInverse;

		#endregion

		#region Properties
		public CPTGLot theTGlot { get; set; }

		public double Area { get; set; }

		public CPAzimuth Azimuth { get; set; }

        public bool Inverse { get; set; }

        public int FirstPointNumber { get; set; }

        public string AreaFormatString
        {
            get
            {
                // The area pattern repeats one zero per decimal, so a precision of 3 gives
                // "0.000". It needs at least one lot plan in the document.
                return "0." + new string('0', this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAreaM2Precision);
            }
        }

        public string LinearFormatString
        {
            get
            {
                return "0." + new string('0', this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanLinearPrecision);
            }
        }

        public int AreaM2Precision
        {
            get
            {
                return this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAreaM2Precision;
            }
        }

        public int AngAzimuthPrecision
        {
            get
            {
                // The angular precision comes from the same first lot plan and sets the azimuth
                // box's decimals.
                return this.drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAziAnglePrecision;
            }
        }
		#endregion

		public DlgDivideLotByAreaAzimuth(CPGraphDoc drawDoc, CPTGLot tgLot,  
											List<Element> bElements)
            			
		{
			this.InitializeComponent();

			this.drawingDoc = drawDoc;

                // These lines override the designer's 3 and 5 area decimals and the azimuth box's
                // 0 decimals with the lot plan settings.
                this.editTotalArea.DecimalDigits = this.AreaM2Precision;
                this.editArea.DecimalDigits = this.AreaM2Precision;

                this.editTotalArea.FormatString = this.AreaFormatString;
                this.editArea.FormatString = this.AreaFormatString;
                this.editAzimuth.Decimals = this.AngAzimuthPrecision;

                this.theTGlot = tgLot;
                this.editTotalArea.RealValue = tgLot.Lot.Area;

                this.baseElements = bElements;

                // When there is more than one base element, the inverse checkbox is disabled, so
                // the user cannot change it.
                if (this.baseElements.Count > 1)
                {
                    this.checkInverse.Enabled = false;
                }

                // Pre-fills the start number with the counter plus one, for example 57 when the
                // counter is 56.
                this.editFirst.Text = (drawDoc.PointNumberCounter + 1).ToString();
            }

        private void DlgDivideLotByAreaAzimuth_Load(object sender, EventArgs e)
        {
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            this.Area = this.editArea.RealValue;
            // Only an area strictly above the lot's area is refused. Setting DialogResult to None
            // cancels the close that the OK button's result would cause, so the user can correct
            // the value.
            if (this.Area > this.theTGlot.Lot.Area)
            {
                CPUserMessage.Show(LandLotStrings.Area_cant_be_greater_than_the_total_area, MessageType.Message);
                this.DialogResult = DialogResult.None;
                return;
            }

            // The angle is read in radians, whatever unit the box displays; the designer sets it
            // to degrees.
            this.Azimuth = new CPAzimuth(this.editAzimuth.Value.Radian);

			// An empty field yields the counter plus one; otherwise the text is parsed as an
			// integer, which throws on text that is not numeric.
			this.FirstPointNumber = this.editFirst.Text.Length == 0 ? drawingDoc.PointNumberCounter + 1 : int.Parse(editFirst.Text);

            this.Inverse = this.checkInverse.Checked;

            if (editFirst.Text.Length == 0)
            {
                this.FirstPointNumber = drawingDoc.PointNumberCounter + 1;
            }
            else if (editFirst.Text.Length > 0)
            {
                this.FirstPointNumber = Convert.ToInt32(editFirst.Text);
            }
			// Writes the start number into the document's first lot plan, so the value persists
			// beyond this dialog's property.
			this.drawingDoc.LotPlans[0].FirstOrStartPointNumber = FirstPointNumber;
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

        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideLotByAreaAzimuth));
			this.btCancel = new Janus.Windows.EditControls.UIButton();
			this.btOk = new Janus.Windows.EditControls.UIButton();
			this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
			this.labelFirst = new System.Windows.Forms.Label();
			this.editFirst = new CPControls.CPNumericEditBox();
			this.labelm2 = new System.Windows.Forms.Label();
			this.editTotalArea = new CPControls.CPNumericEditBox();
			this.labelTotalArea = new System.Windows.Forms.Label();
			this.editAzimuth = new CPControls.CPAngleEditBox();
			this.labelAzimuth = new System.Windows.Forms.Label();
			this.editArea = new CPControls.CPNumericEditBox();
			this.labelFrontDistance = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.checkInverse = new Janus.Windows.EditControls.UICheckBox();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Name = "btCancel";
			this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
			this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			// 
			// btOk
			// 
			resources.ApplyResources(this.btOk, "btOk");
			this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOk.Name = "btOk";
			this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
			this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// uiGroupBox1
			// 
			resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
			this.uiGroupBox1.Controls.Add(this.labelFirst);
			this.uiGroupBox1.Controls.Add(this.editFirst);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
			this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
			// 
			// labelFirst
			// 
			resources.ApplyResources(this.labelFirst, "labelFirst");
			this.labelFirst.Name = "labelFirst";
			// 
			// editFirst
			// 
			resources.ApplyResources(this.editFirst, "editFirst");
			this.editFirst.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
			this.editFirst.DecimalDigits = 0;
			this.editFirst.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
			this.editFirst.FormatString = "0";
			this.editFirst.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editFirst.Name = "editFirst";
			this.editFirst.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
			this.editFirst.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
			this.editFirst.RealValue = double.PositiveInfinity;
			this.editFirst.ShowUnit = true;
			this.editFirst.Value = null;
			this.editFirst.ValueType = Janus.Windows.GridEX.NumericEditValueType.UInt;
			this.editFirst.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// labelm2
			// 
			resources.ApplyResources(this.labelm2, "labelm2");
			this.labelm2.Name = "labelm2";
			// 
			// editTotalArea
			// 
			resources.ApplyResources(this.editTotalArea, "editTotalArea");
			this.editTotalArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
			this.editTotalArea.DecimalDigits = 3;
			this.editTotalArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
			this.editTotalArea.FormatString = "0.000";
			this.editTotalArea.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editTotalArea.Name = "editTotalArea";
			this.editTotalArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
			this.editTotalArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
			this.editTotalArea.ReadOnly = true;
			this.editTotalArea.RealValue = double.PositiveInfinity;
			this.editTotalArea.ShowUnit = false;
			this.editTotalArea.Value = null;
			this.editTotalArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editTotalArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// labelTotalArea
			// 
			resources.ApplyResources(this.labelTotalArea, "labelTotalArea");
			this.labelTotalArea.Name = "labelTotalArea";
			// 
			// editAzimuth
			// 
			resources.ApplyResources(this.editAzimuth, "editAzimuth");
			this.editAzimuth.AngularUnit = SysaNix.AngularUnit.Degree;
			this.editAzimuth.Decimals = 0;
			this.editAzimuth.Name = "editAzimuth";
			this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
			this.editAzimuth.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
			this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// labelAzimuth
			// 
			resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
			this.labelAzimuth.Name = "labelAzimuth";
			// 
			// editArea
			// 
			resources.ApplyResources(this.editArea, "editArea");
			this.editArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Sunken;
			this.editArea.DecimalDigits = 5;
			this.editArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
			this.editArea.FormatString = "0.00000";
			this.editArea.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editArea.Name = "editArea";
			this.editArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
			this.editArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Custom;
			this.editArea.RealValue = double.PositiveInfinity;
			this.editArea.ShowUnit = true;
			this.editArea.Value = null;
			this.editArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// labelFrontDistance
			// 
			resources.ApplyResources(this.labelFrontDistance, "labelFrontDistance");
			this.labelFrontDistance.Name = "labelFrontDistance";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// checkInverse
			// 
			resources.ApplyResources(this.checkInverse, "checkInverse");
			this.checkInverse.Name = "checkInverse";
			this.checkInverse.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
			this.checkInverse.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			// 
			// DlgDivideLotByAreaAzimuth
			// 
			resources.ApplyResources(this, "$this");
			this.AcceptButton = this.btOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.Controls.Add(this.checkInverse);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.uiGroupBox1);
			this.Controls.Add(this.labelm2);
			this.Controls.Add(this.editTotalArea);
			this.Controls.Add(this.labelTotalArea);
			this.Controls.Add(this.editAzimuth);
			this.Controls.Add(this.labelAzimuth);
			this.Controls.Add(this.editArea);
			this.Controls.Add(this.labelFrontDistance);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgDivideLotByAreaAzimuth";
			this.Load += new System.EventHandler(this.DlgDivideLotByAreaAzimuth_Load);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
