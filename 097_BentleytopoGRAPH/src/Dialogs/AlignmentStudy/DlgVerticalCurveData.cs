/*
 * Shows and edits the data of one vertical curve, either a parabola or a circular arc, rebuilding
 * it as the user types. The constructor copies the grades, length, start station, start elevation
 * and alignment from the source curve, cuts the length to a maximum and builds a first curve. Load
 * then fills the edit boxes. Each text change in the grade or length boxes calls
 * UpdateVerticalCurve, which rebuilds the curve through UpdateParabola or UpdateCircular and
 * refreshes the radius and high/low point boxes, leaving the newest curve in VertParab or
 * VertCircular.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document.Settings;
using TortaTix.BasicObjects;
using TortaTix;
using TortaTix.Point;
using TortaTix.General;

namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
	public class DlgVerticalCurveData : Bentley.topoGRAPH.Dialogs.DlgBasic.DlgParent
	{
		/// <summary>
		/// Grades are ratios (0.02 is 2 %), and the boxes show them as percent. These properties
		/// are set only in the constructor, so edits in the dialog change VertParab or VertCircular
		/// but not these values.
		/// </summary>
		public double IncomingGrade {get; private set;}
		public double OutgoingGrade {get; private set;}
		public double Length {get; private set;}
		public double Radius {get; private set;}
		public CPCurveVCircular VertCircular {get; private set;}
		public CPCurveVParabola VertParab {get; private set;}
		
        private CurveVType curveType = CurveVType.vclUndefined;
        private CPSettings settings = null;
        private bool fixedIncomingGrade = false;
        /// <summary>
        /// Infinity marks a value not yet known, and Load skips any box whose value is still
        /// infinite.
        /// </summary>
        private double maxMinDistance = double.PositiveInfinity;
        private double startStation = double.PositiveInfinity;
        private double startElevation = double.PositiveInfinity;
        private CPVAlignment vAlign = null;

		public DlgVerticalCurveData(CPCurveV curveV, CPSettings settings, bool fixedGrade, double maxL)
		{
			InitializeComponent();
			
			this.curveType = curveV.CurveType;
			this.settings = settings;
			
			this.IncomingGrade = curveV.IncomingGradient;
			this.OutgoingGrade = curveV.OutgoingGradient;
			this.Length = curveV.HorizontalLength;
			this.startStation = curveV.StartStation;
			this.startElevation = curveV.StartElevation;
			this.vAlign = curveV.VAlignment;
			
			// if Max what can be change end of PI is more than filter
			if (Length > maxL)
			{
				// Warns the user and cuts Length down to maxL, then rebuilds the curve below for
				// the shorter length.
				if (curveV.HorizontalLength > maxL)
				{
					string warning = String.Format(AlignmentStudyStrings.String2,
					                               maxL);
					CPUserMessage.Show(warning);
					this.Length = maxL;
				}
				
				if (this.curveType == CurveVType.Parabola)
				{ 
                 // get the radius, and need to re-calculate GR (since cant limit length)
                    CPCurveVParabola parab = new CPCurveVParabola((CPCurveVParabola)curveV);
                    CPParabola param = ((CPCurveVParabola)curveV).Parabola;
                    // Takes the slope 2·A·Length + B of the stored parabola as the new outgoing
                    // grade, the grade where the cut curve now ends.
                    this.OutgoingGrade = 2 * param.A * this.Length + param.B;
                 
                    this.UpdateParabola(this.IncomingGrade, this.OutgoingGrade,
                                        this.Length);
				}
				
			// circular
            // unable to limit length param, so need to regenerate
				else if (this.curveType == CurveVType.Circular)
				{
					CPCurveVCircular circ = new CPCurveVCircular((CPCurveVCircular)curveV);
					CPArc arc = ((CPCurveVCircular)curveV).Arc;
					// for circular, we dont have the max, so we need to re-calculate again
					double dL1 = this.startStation + this.Length - arc.Center.X;
					double hL = Math.Sqrt(arc.Radius * arc.Radius - (dL1 * dL1));
					double newX = arc.Center.X + dL1;
					
					// get the new Y
					double newY = 0;
					CPAzimuth newAzimuth = null;
					
					// A sag (outgoing grade above incoming) takes the end point below the centre;
					// a crest takes the point above.
					if (this.OutgoingGrade > this.IncomingGrade)
					{
						newY = arc.Center.Y - hL;
						CPAzimuth oldAzim = new CPAzimuth(newX - arc.Center.X,
						                                  newY - arc.Center.Y);
						// The tangent direction is the radius direction turned by a quarter turn:
						// −π/2 here and +π/2 for a crest.
						newAzimuth = new CPAzimuth(oldAzim.Radian - Math.PI/2);
									                  
					}
					else
					{
						newY = arc.Center.Y + hL;
						CPAzimuth oldAzim = new CPAzimuth(newX - arc.Center.X,
						                                  newY - arc.Center.Y);
						newAzimuth = new CPAzimuth(oldAzim.Radian + Math.PI/2);
					}
					
					// The tangent azimuth at the new end, converted to a ramp, becomes the
					// outgoing grade. The curve is then rebuilt from the grades with the original
					// radius kept.
					this.OutgoingGrade = CPGeomUtil.AzimuthToRamp(newAzimuth.Radian);
					
					// run update on radius
					CPParabolaParam param = new CPParabolaParam(ParabolaParamType.Radius,
					                                             arc.Radius);
					this.UpdateCircular(this.IncomingGrade, this.OutgoingGrade, param);
				} // end if vclArc  
			}
			// else if not over the maximum length
			else
			{
				if (curveType == CurveVType.Parabola)
				{
					this.UpdateParabola(this.IncomingGrade, this.OutgoingGrade, this.Length);
				}
				// else circular, pass length as parameter
				else if (curveType == CurveVType.Circular)
				{
					// Within the limit a circular curve is rebuilt from its length, so
					// UpdateCircular derives the radius.
					CPParabolaParam param = new CPParabolaParam(ParabolaParamType.HorizontalLength, 
					                                            this.Length);
					this.UpdateCircular(this.IncomingGrade, this.OutgoingGrade, param);
				} 
			} // end if over the maximum length
			
            if (curveType == CurveVType.Parabola)
            {
                this.Radius = VertParab.Radius;
                // Station of zero grade: gHL = −g1·L/(g2 − g1). For g1 = 0.02, g2 = −0.03 and L =
                // 100, gHL = 40, so the crest lies 40 past the start. Equal grades make the
                // divisor zero.
                double outRatio = VertParab.OutgoingGradient - this.IncomingGrade;
                double gHL = (-this.IncomingGrade) * this.Length / outRatio;
                maxMinDistance = startStation + gHL;
            }
            else if (curveType == CurveVType.Circular)
            {
                this.Radius = ((CPCurveVCircular)curveV).Radius;
                // For an arc the high or low point lies straight above or below the centre, so its
                // station is Center.X.
                maxMinDistance = ((CPCurveVCircular)curveV).Arc.Center.X;
            }

            this.fixedIncomingGrade = fixedGrade;
            
            this.labelIncomingGradient.Focus();
            this.labelIncomingGradient.Select();

			// With a fixed incoming grade its box is disabled and focus moves to the outgoing
			// grade.
			if (fixedGrade)
			{
				this.editIncomingGrade.Enabled = false;
				this.labelOutgoingGradient.Focus();
				this.labelOutgoingGradient.Select();
			}
		}
		
		
		private void DlgVerticalCurveData_Load(object sender, EventArgs e)
        {
			// Grades show five decimals, and distances use the linear precision from the settings;
			// a precision of 3 gives #,###,###0.000. Grades are multiplied by 100 to display as
			// percent.
			string bFormat = new string('0', 5);
			string format = string.Format("#,###,###0.{0}", bFormat);
			bFormat = new string('0', settings.LinearPrecision);
			string distFormat = string.Format("#,###,###0.{0}", bFormat);

			this.editIncomingGrade.FormatString = format;
			this.editOutgoingGrade.FormatString = format;
			this.editLength.FormatString = distFormat;
			this.editRadius.FormatString = distFormat;
			this.editMaxMinPoint.FormatString = distFormat;

			if (this.IncomingGrade != double.PositiveInfinity)
			{
				this.editIncomingGrade.Value = this.IncomingGrade * 100;
			}
			if (this.OutgoingGrade != double.PositiveInfinity)
			{
				this.editOutgoingGrade.Value = this.OutgoingGrade * 100;
			}
			if (this.Length != double.PositiveInfinity)
			{
				this.editLength.Value = this.Length;
			}
			if (this.Radius != double.PositiveInfinity)
			{
				this.editRadius.Value = this.Radius;
			}
			if (this.maxMinDistance != double.PositiveInfinity)
			{
				this.editMaxMinPoint.Value = this.maxMinDistance;
			}
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
            // Setting DialogResult closes a modal form. Nothing is read back here; the result is
            // the curve built by the last update.
            this.DialogResult = DialogResult.OK;
		}

		
		private void editIncomingGrade_TextChanged(object sender, EventArgs e)
		{
		    this.UpdateVerticalCurve(CurveDataType.incomingGrade);
		}
		
		private void editOutgoingGrade_TextChanged(object sender, EventArgs e)
		{
		    this.UpdateVerticalCurve(CurveDataType.outgoingGrade);
		}
		
		private void editLength_TextChanged(object sender, EventArgs e)
		{
		    this.UpdateVerticalCurve(CurveDataType.length);
		}

		/// <summary>
		/// Returns early while any grade or length box is blank. The boxes hold percent, so grades
		/// are divided by 100. A circular curve is rebuilt from the radius box, so editing the
		/// length of an arc keeps its radius.
		/// </summary>
		private void UpdateVerticalCurve(CurveDataType dataType)
		{
		    // check if values are nulls
		    if (this.editIncomingGrade.Text.Trim().Length == 0
		        || this.editOutgoingGrade.Text.Trim().Length == 0
		        || this.editLength.Text.Trim().Length == 0)
		    {
		        return;
		    }
		    
		    double incomingGRatio = 0;
		    // fix the incoming grade ratio
		    if (fixedIncomingGrade)
		    {
		    	// A fixed incoming grade ignores the box and uses the grade from the source curve.
		    	incomingGRatio = this.IncomingGrade;
		    }
		    else
		    {
		    	incomingGRatio = Convert.ToDouble(this.editIncomingGrade.Value) / 100;
		    }
		    double outgoingGRatio = Convert.ToDouble(this.editOutgoingGrade.Value) / 100;
		    
		    if (curveType == CurveVType.Parabola)
		    {
		    	this.UpdateParabola(incomingGRatio, outgoingGRatio,
		    	                    Convert.ToDouble(this.editLength.Value));
		    }
		    else
		    {
		        CPParabolaParam param = new CPParabolaParam(ParabolaParamType.Radius,
		                                                    Convert.ToDouble(this.editRadius.Value));
		        this.UpdateCircular(incomingGRatio, outgoingGRatio, param);
		    }
		}

        /// <summary>
        /// Builds a parabola from the start point, both grades and the horizontal length. It then
        /// shows the radius and the zero-grade station, using the same formula as the constructor.
        /// </summary>
        private void UpdateParabola(double incomingGrade, double outgoingGrade, double length)
		{
			CPParabolaParam L = new CPParabolaParam(ParabolaParamType.HorizontalLength, length);
			VertParab = new CPCurveVParabola(this.startStation, this.startElevation,
			                                    incomingGrade, outgoingGrade, L,
			                                    this.vAlign);
			
			this.editRadius.Value = this.VertParab.Radius;
			
			// determine the Max Min distance
			double outRatio = outgoingGrade - incomingGrade;
            double gHL = (-incomingGrade) * length / outRatio;
			double mmDistance = this.startStation + gHL;
			this.editMaxMinPoint.Value = mmDistance;
		}

		/// <summary>
		/// Update Circular alignment
		/// </summary>
		private void UpdateCircular(double incomingGrade, double outgoingGrade,
		                            CPParabolaParam param)
		{
			// From a length, the deflection angle gr between the two grade directions gives the
			// radius. For example, grades 0.02 and −0.03 with length 100 give gr ≈ 0.05 rad and a
			// radius of about 2000. Both branches pass the absolute radius and show the centre
			// station as the high or low point.
			if (param.ParamType == ParabolaParamType.HorizontalLength)
			{
				double length = param.Value;
				double gr = Math.Abs(Math.Atan(incomingGrade) - Math.Atan(outgoingGrade));
				double radius = length / (Math.Tan(gr / 2) 
				                          * (Math.Cos(incomingGrade)
				                          + Math.Cos(outgoingGrade)));
				
				this.VertCircular = new CPCurveVCircular(startStation, startElevation,
				                                         incomingGrade, outgoingGrade,
				                                         Math.Abs(radius), vAlign);
				this.editRadius.Value = this.VertCircular.Radius;
				this.editMaxMinPoint.Value = this.VertCircular.Arc.Center.X;
			}
			else if (param.ParamType == ParabolaParamType.Radius)
			{
				double radius = param.Value;
				this.VertCircular = new CPCurveVCircular(startStation, startElevation,
				                                         incomingGrade, outgoingGrade,
				                                         Math.Abs(radius), vAlign);
				
				this.editRadius.Value = this.VertCircular.Radius;
				this.editMaxMinPoint.Value = this.VertCircular.Arc.Center.X;
				
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only the two grade boxes and the length box get TextChanged handlers, so editing the
		/// radius box starts no rebuild until one of those changes. The format strings set here are
		/// replaced in Load.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgVerticalCurveData));
			this.buttonOk = new Janus.Windows.EditControls.UIButton();
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
			this.editRadius = new CPControls.CPNumericEditBox();
			this.labelRadius = new System.Windows.Forms.Label();
			this.editMaxMinPoint = new CPControls.CPNumericEditBox();
			this.labelMaxMin = new System.Windows.Forms.Label();
			this.editLength = new CPControls.CPNumericEditBox();
			this.labelLength = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.editOutgoingGrade = new CPControls.CPNumericEditBox();
			this.labelOutgoingGradient = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.editIncomingGrade = new CPControls.CPNumericEditBox();
			this.labelIncomingGradient = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Standard;
			this.buttonOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Standard;
			this.buttonCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
			// 
			// editRadius
			// 
			resources.ApplyResources(this.editRadius, "editRadius");
			this.editRadius.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editRadius.DecimalDigits = 3;
			this.editRadius.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editRadius.FormatString = "0.000 m";
			this.editRadius.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editRadius.Name = "editRadius";
			this.editRadius.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
			this.editRadius.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Standard;
			this.editRadius.RealValue = double.PositiveInfinity;
			this.editRadius.ShowUnit = true;
			this.editRadius.Value = null;
			this.editRadius.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editRadius.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// labelRadius
			// 
			resources.ApplyResources(this.labelRadius, "labelRadius");
			this.labelRadius.Name = "labelRadius";
			// 
			// editMaxMinPoint
			// 
			resources.ApplyResources(this.editMaxMinPoint, "editMaxMinPoint");
			this.editMaxMinPoint.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editMaxMinPoint.DecimalDigits = 3;
			this.editMaxMinPoint.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editMaxMinPoint.FormatString = "0.000 m";
			this.editMaxMinPoint.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editMaxMinPoint.Name = "editMaxMinPoint";
			this.editMaxMinPoint.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
			this.editMaxMinPoint.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Standard;
			this.editMaxMinPoint.RealValue = double.PositiveInfinity;
			this.editMaxMinPoint.ShowUnit = true;
			this.editMaxMinPoint.Value = null;
			this.editMaxMinPoint.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editMaxMinPoint.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			// 
			// labelMaxMin
			// 
			resources.ApplyResources(this.labelMaxMin, "labelMaxMin");
			this.labelMaxMin.Name = "labelMaxMin";
			// 
			// editLength
			// 
			resources.ApplyResources(this.editLength, "editLength");
			this.editLength.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editLength.DecimalDigits = 3;
			this.editLength.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editLength.FormatString = "0.000 m";
			this.editLength.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editLength.Name = "editLength";
			this.editLength.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
			this.editLength.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Standard;
			this.editLength.RealValue = double.PositiveInfinity;
			this.editLength.ShowUnit = true;
			this.editLength.Value = null;
			this.editLength.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editLength.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.editLength.TextChanged += new System.EventHandler(this.editLength_TextChanged);
			// 
			// labelLength
			// 
			resources.ApplyResources(this.labelLength, "labelLength");
			this.labelLength.Name = "labelLength";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// editOutgoingGrade
			// 
			resources.ApplyResources(this.editOutgoingGrade, "editOutgoingGrade");
			this.editOutgoingGrade.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editOutgoingGrade.DecimalDigits = 5;
			this.editOutgoingGrade.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editOutgoingGrade.FormatString = "0.000 m";
			this.editOutgoingGrade.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editOutgoingGrade.Name = "editOutgoingGrade";
			this.editOutgoingGrade.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
			this.editOutgoingGrade.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Standard;
			this.editOutgoingGrade.RealValue = double.PositiveInfinity;
			this.editOutgoingGrade.ShowUnit = true;
			this.editOutgoingGrade.Value = null;
			this.editOutgoingGrade.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editOutgoingGrade.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.editOutgoingGrade.TextChanged += new System.EventHandler(this.editOutgoingGrade_TextChanged);
			// 
			// labelOutgoingGradient
			// 
			resources.ApplyResources(this.labelOutgoingGradient, "labelOutgoingGradient");
			this.labelOutgoingGradient.Name = "labelOutgoingGradient";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// editIncomingGrade
			// 
			resources.ApplyResources(this.editIncomingGrade, "editIncomingGrade");
			this.editIncomingGrade.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.editIncomingGrade.DecimalDigits = 5;
			this.editIncomingGrade.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
			this.editIncomingGrade.FormatString = "0.000 m";
			this.editIncomingGrade.LinearUnit = SysaNix.MeasurementSystem.Metric;
			this.editIncomingGrade.Name = "editIncomingGrade";
			this.editIncomingGrade.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
			this.editIncomingGrade.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Standard;
			this.editIncomingGrade.RealValue = double.PositiveInfinity;
			this.editIncomingGrade.ShowUnit = true;
			this.editIncomingGrade.Value = null;
			this.editIncomingGrade.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
			this.editIncomingGrade.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.editIncomingGrade.TextChanged += new System.EventHandler(this.editIncomingGrade_TextChanged);
			// 
			// labelIncomingGradient
			// 
			resources.ApplyResources(this.labelIncomingGradient, "labelIncomingGradient");
			this.labelIncomingGradient.Name = "labelIncomingGradient";
			// 
			// DlgVerticalCurveData
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.editRadius);
			this.Controls.Add(this.labelRadius);
			this.Controls.Add(this.editMaxMinPoint);
			this.Controls.Add(this.labelMaxMin);
			this.Controls.Add(this.editLength);
			this.Controls.Add(this.labelLength);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.editOutgoingGrade);
			this.Controls.Add(this.labelOutgoingGradient);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.editIncomingGrade);
			this.Controls.Add(this.labelIncomingGradient);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgVerticalCurveData";
			this.Load += new System.EventHandler(this.DlgVerticalCurveData_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private IContainer components = null;
		
		private Janus.Windows.EditControls.UIButton buttonOk;
		private Janus.Windows.EditControls.UIButton buttonCancel;
		private System.Windows.Forms.Label label2;
		private CPControls.CPNumericEditBox editIncomingGrade;
		private System.Windows.Forms.Label labelIncomingGradient;
		private System.Windows.Forms.Label label1;
		private CPControls.CPNumericEditBox editOutgoingGrade;
		private System.Windows.Forms.Label labelOutgoingGradient;
		private CPControls.CPNumericEditBox editLength;
		private System.Windows.Forms.Label labelLength;
		private CPControls.CPNumericEditBox editMaxMinPoint;
		private System.Windows.Forms.Label labelMaxMin;
		private CPControls.CPNumericEditBox editRadius;
		private System.Windows.Forms.Label labelRadius;
	}
}
