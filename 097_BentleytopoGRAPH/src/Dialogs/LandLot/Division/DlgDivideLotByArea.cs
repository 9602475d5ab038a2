/*
 * Modal dialog that collects the inputs for dividing a lot by area: the target area, an inverse
 * flag and the first point number for new points. The constructor shows the lot's total area
 * read-only, sizes both area boxes to the first lot plan's area precision and suggests the next
 * free point number. The OK handler refuses an area larger than the lot, copies the inputs into
 * public properties for the caller to read after the dialog closes, and stores the start number on
 * the first lot plan.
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
	public class DlgDivideLotByArea : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
	{
		private List<Element> baseElements;
		private CPGraphDoc drawingDoc;
		private System.ComponentModel.IContainer components;
		private Label label1;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
		private Label labelFirst;
		private CPControls.CPNumericEditBox editFirst;
		private Label labelm2;
		private CPControls.CPNumericEditBox editTotalArea;
		private Label labelTotalArea;
		private CPControls.CPNumericEditBox editArea;
		private Label labelFrontDistance;
		private Janus.Windows.EditControls.UIButton btCancel;
		private Janus.Windows.EditControls.UIButton btOk;
		private Janus.Windows.EditControls.UICheckBox checkInverse;

		public CPTGLot theTGlot { get; set; }

		public double Area { get; set; }

		public bool Inverse { get; set; }

		public int FirstPointNumber { get; set; }

		public string AreaFormatString
		{
			get
			{
				// Builds a fixed-decimal pattern from the area precision: a precision of 2 gives
				// "0.00". The document must hold at least one lot plan, or the index fails.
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

		public DlgDivideLotByArea(CPGraphDoc drawDoc, CPTGLot tgLot,
							   List<Element> bElements, TGDivLotSelectionCmd.DivisionTypeId type)
		{
			this.InitializeComponent();

			this.drawingDoc = drawDoc;

			// Only the two by-area division types set a title here; any other type keeps the title
			// loaded from resources.
			if (type == TGDivLotSelectionCmd.DivisionTypeId.BYAREASPARALLEL)

				this.Text = LandLotStrings.Divide_lot_by_Area_and_Parallel;

			else if (type == TGDivLotSelectionCmd.DivisionTypeId.BYAREASPERPENDICULAR)

				this.Text = LandLotStrings.Divide_lot_by_Area_and_Perpendicular;

			// These lines replace the designer's fixed 3 and 5 decimals, so both area boxes follow
			// the lot plan's precision.
			this.editTotalArea.DecimalDigits = this.AreaM2Precision;
			this.editArea.DecimalDigits = this.AreaM2Precision;
			this.editTotalArea.FormatString = this.AreaFormatString;
			this.editArea.FormatString = this.AreaFormatString;

			this.theTGlot = tgLot;
			this.editTotalArea.RealValue = tgLot.Lot.Area;

			this.baseElements = bElements;

			// When there is more than one base element, the user cannot change the inverse option.
			if (this.baseElements.Count > 1)
			{
				this.checkInverse.Enabled = false;
			}

			// Suggests the number after the document's counter: a counter of 120 shows 121.
			this.editFirst.Text = (drawDoc.PointNumberCounter + 1).ToString();
		}

		private void DlgDivideLotByArea_Load(object sender, EventArgs e)
		{
		}

		private void btOk_Click(object sender, EventArgs e)
		{
			this.Area = this.editArea.RealValue;
			// An area equal to the lot's area passes; only a larger one is refused. Setting
			// DialogResult to None keeps the dialog open even though the OK button carries an OK
			// result.
			if (this.Area > this.theTGlot.Lot.Area)
			{
				CPUserMessage.Show(LandLotStrings.Area_cant_be_greater_than_the_total_area, MessageType.Message);
				this.DialogResult = DialogResult.None;
				return;
			}

			// Empty text falls back to the counter plus one; text that does not parse makes
			// int.Parse throw.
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
			// Stores the chosen start number on the document's first lot plan as well as in this
			// dialog's property.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideLotByArea));
			this.label1 = new System.Windows.Forms.Label();
			this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
			this.labelFirst = new System.Windows.Forms.Label();
			this.editFirst = new CPControls.CPNumericEditBox();
			this.labelm2 = new System.Windows.Forms.Label();
			this.editTotalArea = new CPControls.CPNumericEditBox();
			this.labelTotalArea = new System.Windows.Forms.Label();
			this.editArea = new CPControls.CPNumericEditBox();
			this.labelFrontDistance = new System.Windows.Forms.Label();
			this.btCancel = new Janus.Windows.EditControls.UIButton();
			this.btOk = new Janus.Windows.EditControls.UIButton();
			this.checkInverse = new Janus.Windows.EditControls.UICheckBox();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// uiGroupBox1
			// 
			resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
			this.uiGroupBox1.Controls.Add(this.labelFirst);
			this.uiGroupBox1.Controls.Add(this.editFirst);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
			this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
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
			// btCancel
			// 
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.DialogResult = DialogResult.Cancel;
			this.btCancel.Name = "btCancel";
			this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
			this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			// 
			// btOk
			// 
			resources.ApplyResources(this.btOk, "btOk");
			this.btOk.DialogResult = DialogResult.OK;
			this.btOk.Name = "btOk";
			this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
			this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// checkInverse
			// 
			resources.ApplyResources(this.checkInverse, "checkInverse");
			this.checkInverse.Name = "checkInverse";
			this.checkInverse.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Custom;
			this.checkInverse.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			// 
			// DlgDivideLotByArea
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
			this.Controls.Add(this.editArea);
			this.Controls.Add(this.labelFrontDistance);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgDivideLotByArea";
			this.Load += new System.EventHandler(this.DlgDivideLotByArea_Load);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			this.uiGroupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

}
