/*
 * Collects a starting point number and a spacing distance for dividing a figure of known
 * perimeter. The caller reads InitialNumber and Distance after an OK result. The constructor
 * stores the perimeter and proposes the number after the document's point counter. The Load
 * handler copies these into the controls and applies the document's linear precision. The OK
 * handler validates the fields, stores them and closes the dialog only when every check passes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;
using CPGraphic.Document;
using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.COGODivide
{
	public class DlgDivideByDistance : DlgParent
	{
        /// <summary>
        /// Length passed in by the caller; it is shown read-only and is the upper bound for
        /// Distance.
        /// </summary>
        private double perimeter;

        #region Properties

        public int InitialNumber { get; set; }
        public double Distance { get; set; }
        private CPGraphDoc GraphDoc { get; set; }

        #endregion

        private System.ComponentModel.IContainer components;

		public DlgDivideByDistance(CPGraphDoc gDoc, double perim)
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
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private Janus.Windows.EditControls.UIButton buttonOk;
		private Janus.Windows.EditControls.UIButton buttonCancel;
        private System.Windows.Forms.Label label1;
        private CPControls.CPNumericEditBox editPerimeter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private CPControls.CPNumericEditBox editDistance;
        private Janus.Windows.GridEX.EditControls.NumericEditBox editNumber;

        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideByDistance));
			this.buttonOk = new Janus.Windows.EditControls.UIButton();
			this.buttonCancel = new Janus.Windows.EditControls.UIButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.editPerimeter = new CPControls.CPNumericEditBox();
            this.editDistance = new CPControls.CPNumericEditBox();
            this.editNumber = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.SuspendLayout();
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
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
            // editDistance
            // 
            resources.ApplyResources(this.editDistance, "editDistance");
            this.editDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDistance.DecimalDigits = 3;
            this.editDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editDistance.FormatString = "0.000 m";
            this.editDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDistance.Name = "editDistance";
            this.editDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Olive;
            this.editDistance.RealValue = double.PositiveInfinity;
            this.editDistance.ShowUnit = true;
            this.editDistance.Value = null;
            this.editDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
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
            // DlgDivideByDistance
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.editNumber);
            this.Controls.Add(this.editDistance);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.editPerimeter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDivideByDistance";
            this.Load += new System.EventHandler(this.DlgDivideByDistance_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void DlgDivideByDistance_Load(object sender, System.EventArgs e)
        {
            editPerimeter.Value = perimeter;    
            // Replaces the designer's format with one decimal place per LinearPrecision digit,
            // e.g. a precision of 2 gives "0.00".
            editPerimeter.FormatString = "0." + (new string('0', GraphDoc.Settings.LinearPrecision));
            editDistance.Value = 0d;
            editDistance.FormatString = "0." + (new string('0', GraphDoc.Settings.LinearPrecision));
            editNumber.Value = InitialNumber;
            editNumber.Focus();
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // Each failed check shows a message and returns without setting DialogResult, so the
            // dialog stays open for correction; here the number must be present and zero or more.
            if (editNumber.Value == null || Convert.ToInt32(editNumber.Value) < 0)
            {
                CPUserMessage.Show(DlgDivideByDistanceStrings.String111, MessageType.Message);
                return;
            }

            if (editDistance.Value == null || Convert.ToDouble(editDistance.Value) <= 0)
            {
                CPUserMessage.Show(DlgDivideByDistanceStrings.String11, MessageType.Message);
                return;
            }

            Distance = Convert.ToDouble(editDistance.Value);
            // The distance may not exceed the perimeter, e.g. with a perimeter of 100 a distance
            // of 120 is refused while 100 or 25 passes.
            if (Distance > perimeter)
            {
                CPUserMessage.Show(DlgDivideByDistanceStrings.String2, MessageType.Message);
                return;
            }

            InitialNumber = Convert.ToInt32(editNumber.Value);
            // Setting DialogResult on this path is what closes the form, since buttonOk, unlike
            // buttonCancel, has no DialogResult of its own.
            DialogResult = DialogResult.OK;
        }
    }
}
