/*
 * Implements a modal dialog that splits a total area into two parts, A and B, each shown as an
 * area and a percentage, and collects an optional first and second point number. The caller passes
 * the document and the starting areas. On load, the edit boxes take their precision and format
 * from the lot plan settings and show those values. Editing any one of the four area or percent
 * boxes recomputes the other three so that A plus B equals TotalArea. On OK, the edited areas are
 * read back into properties and the point numbers are written to the document's first lot plan.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using CPGraphic.Document.Settings;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    public class DlgDivide : DlgBasic.DlgParent
    {
        private System.ComponentModel.IContainer components;
        protected CPControls.CPNumericEditBox editSecond;
        protected CPControls.CPNumericEditBox editFirst;
        private System.Windows.Forms.Label labelAreaB;
        private System.Windows.Forms.Label labelAreaA;
        private System.Windows.Forms.Label labelTotalArea;
        private CPControls.CPNumericEditBox editAreaB;
        private CPControls.CPNumericEditBox editAreaA;
        private CPControls.CPNumericEditBox editTotalArea;
        private UIGroupBox uiGroupBox1;
        private UIGroupBox uiGroupBox2;
        protected internal Janus.Windows.EditControls.UIButton btCancel;
        protected internal Janus.Windows.EditControls.UIButton btOk;
        protected System.Windows.Forms.Label labelSecond;
        protected System.Windows.Forms.Label labelFirst;
        private System.Windows.Forms.Label labelm2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        protected CPControls.CPNumericEditBox editPercentB;
        protected CPControls.CPNumericEditBox editPercentA;




        /// <summary>
        /// Supplies the decimal precisions used by the format and precision properties below.
        /// </summary>
        public CPGraphic.Document.Settings.CPLotPlanSettings LotPlanSettings { get; set; }

        /// <summary>
        /// Divisor of every percentage computed here; a zero total gives infinite or NaN
        /// percentages under double division.
        /// </summary>
        public double TotalArea { get; set; }
        public double AreaA { get; set; }
        public double AreaB { get; set; }
        /// <summary>
        /// Set only by btOk_Click; callers read it after the dialog closes.
        /// </summary>
        public int FirstPointNumber { get; set; }
        public int SecondPointNumber { get; set; }
        public CPGraphic.Document.CPGraphDoc CurrentDrawDoc { get; set; }

        public string AreaFormatString
        {
            get
            {
                // Builds a fixed-decimal pattern, e.g. precision 2 gives "0.00" and precision 0
                // gives "0.".
                return string.Format("0." + new string('0', LotPlanSettings.LotPlanAreaM2Precision));
            }
        }

        public string LinearFormatString
        {
            get
            {
                return string.Format("0." + new string('0', LotPlanSettings.LotPlanLinearPrecision));
            }
        }


        public int AreaM2Precision
        {
            get
            {
                return LotPlanSettings.LotPlanAreaM2Precision;
            }
        }

        public int AngAzimuthPrecision
        {
            get
            {
                return LotPlanSettings.LotPlanAziAnglePrecision;
            }
        }



        public DlgDivide()
        {
            InitializeComponent();

            // Settings are built with null arguments and no document is attached, so only the
            // formatting members are usable.
            this.LotPlanSettings = new CPLotPlanSettings(null, null);

            this.CurrentDrawDoc = null;

        }

        public DlgDivide(CPGraphDoc drawDoc, double totalArea, double areaA, double areaB, bool readOnlyAreaA = false, bool readOnlyAreaB = false)
        {
            InitializeComponent();
            this.CurrentDrawDoc = drawDoc;
            // Only the first lot plan's settings are used, so the document must hold at least one
            // lot plan.
            this.LotPlanSettings = drawDoc.LotPlans[0].LotPlanSettings;
            TotalArea = totalArea;
            AreaA = areaA;
            AreaB = areaB;
            // Lets the caller lock either side of the split.
            editAreaA.ReadOnly = readOnlyAreaA;
            editAreaB.ReadOnly = readOnlyAreaB;
        }

        /// <summary>
        /// Precision and format are applied before the values are assigned, so the areas display
        /// with the lot plan's decimals; e.g. AreaA 250 of TotalArea 1000 shows 25 in editPercentA.
        /// </summary>
        private void DlgDivide_Load(object sender, EventArgs e)
        {


            editTotalArea.DecimalDigits = AreaM2Precision;
            editAreaA.DecimalDigits = AreaM2Precision;
            editAreaB.DecimalDigits = AreaM2Precision;

            editTotalArea.FormatString = AreaFormatString;
            editAreaA.FormatString = AreaFormatString;
            editAreaB.FormatString = AreaFormatString;


            editTotalArea.RealValue = TotalArea;
            editAreaA.RealValue = AreaA;
            editAreaB.RealValue = AreaB;

            editPercentA.RealValue = AreaA / TotalArea * 100.0;
            editPercentB.RealValue = AreaB / TotalArea * 100.0;


        }

        /// <summary>
        /// Updates only the boxes; AreaA and AreaB are refreshed from the boxes when OK is clicked.
        /// </summary>
        protected void SetAreas(double areaA, double areaB)
        {
            editAreaA.RealValue = areaA;
            editAreaB.RealValue = areaB;

            editPercentA.RealValue = areaA / TotalArea * 100.0;
            editPercentB.RealValue = areaB / TotalArea * 100.0;
        }

        /// <summary>
        /// An empty first box falls back to points 1 and 2. Otherwise the first number is parsed,
        /// and the second is parsed only when its box has text; if not, SecondPointNumber keeps its
        /// earlier value.
        /// </summary>
        protected virtual void btOk_Click(object sender, EventArgs e)
        {
            AreaA = editAreaA.RealValue;
            AreaB = editAreaB.RealValue;

            if (editFirst.Text.Length == 0)
            {
                FirstPointNumber = 1;
                SecondPointNumber = 2;
            }
            else
            {
                FirstPointNumber = Convert.ToInt32(editFirst.Text);
                if (editSecond.Text.Length > 0)
                {
                    SecondPointNumber = Convert.ToInt32(editSecond.Text);
                }
            }

            // Non-positive numbers are not written, so the lot plan keeps its existing points.
            if (FirstPointNumber > 0)
            {
                CurrentDrawDoc.LotPlans[0].FirstOrStartPointNumber = FirstPointNumber;
            }

            if (SecondPointNumber > 0)
            {
                CurrentDrawDoc.LotPlans[0].SecondPointNumber = SecondPointNumber;
            }

        }

        private void editAreaA_ValueChanged(object sender, EventArgs e)
        {
            // Only a user edit in this box drives recalculation; the programmatic updates below
            // change unfocused boxes, whose handlers then do nothing, which avoids update loops.
            if(editAreaA.Focused)
            {
                double areaA = editAreaA.RealValue;
                // E.g. TotalArea 1000 and 400 entered: PercentA 40, AreaB 600, PercentB 60.
                double areaB = this.TotalArea - areaA;

                editPercentA.Value = areaA / this.TotalArea * 100.0;
                editAreaB.Value = this.TotalArea - areaA;
                editPercentB.Value = areaB / this.TotalArea * 100.0;
            }
        }

        private void editAreaB_ValueChanged(object sender, EventArgs e)
        {
            if(editAreaB.Focused)
            {
                double areaB = editAreaB.RealValue;
                double areaA = this.TotalArea - areaB;

                editPercentB.Value = areaB / this.TotalArea * 100.0;
                editAreaA.Value = areaA;
                editPercentA.Value = areaA / this.TotalArea * 100.0;
            }
        }

        private void editPercentA_ValueChanged(object sender, EventArgs e)
        {
            // The box allows null, so a cleared box is skipped instead of treated as a number.
            if(editPercentA.Value != null && editPercentA.Focused)
            {
                double newPercentA = editPercentA.RealValue / 100.0;

                // E.g. 25 entered with TotalArea 1000: AreaA 250, AreaB 750, PercentB 75.
                double newAreaA = TotalArea * newPercentA;

                editAreaA.Value = newAreaA;

                double newAreaB = TotalArea - newAreaA;

                editAreaB.Value = newAreaB;

                editPercentB.Value = newAreaB / TotalArea * 100.0;
            }
        }

        private void editPercentB_ValueChanged(object sender, EventArgs e)
        {
            if(editPercentB.Value != null && editPercentB.Focused)
            {
                double newPercentB = editPercentB.RealValue / 100.0;

                double newAreaB = TotalArea * newPercentB;

                editAreaB.RealValue = newAreaB;

                double newAreaA = TotalArea - newAreaB;

                editAreaA.Value = newAreaA;

                editPercentA.Value = newAreaA / TotalArea * 100.0;
            }
        }

        /// <summary>
        /// Releases designer-held components before the base form cleans up.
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

        /// <summary>
        /// Designer layout. btOk returns DialogResult.OK after its click handler runs, and the
        /// Accept and Cancel buttons map Enter and Esc to OK and Cancel. The area boxes' digits and
        /// format set here are replaced in DlgDivide_Load, while the percent boxes keep "0.000".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivide));
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelm2 = new System.Windows.Forms.Label();
            this.editPercentB = new CPControls.CPNumericEditBox();
            this.editPercentA = new CPControls.CPNumericEditBox();
            this.editAreaB = new CPControls.CPNumericEditBox();
            this.editAreaA = new CPControls.CPNumericEditBox();
            this.editTotalArea = new CPControls.CPNumericEditBox();
            this.labelAreaB = new System.Windows.Forms.Label();
            this.labelAreaA = new System.Windows.Forms.Label();
            this.labelTotalArea = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelSecond = new System.Windows.Forms.Label();
            this.labelFirst = new System.Windows.Forms.Label();
            this.editSecond = new CPControls.CPNumericEditBox();
            this.editFirst = new CPControls.CPNumericEditBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelm2
            // 
            resources.ApplyResources(this.labelm2, "labelm2");
            this.labelm2.Name = "labelm2";
            // 
            // editPercentB
            // 
            resources.ApplyResources(this.editPercentB, "editPercentB");
            this.editPercentB.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editPercentB.DecimalDigits = 0;
            this.editPercentB.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editPercentB.FormatString = "0.000";
            this.editPercentB.LinearUnit = SysaNix.MeasurementSystem.English;
            this.editPercentB.Name = "editPercentB";
            this.editPercentB.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editPercentB.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editPercentB.RealValue = double.PositiveInfinity;
            this.editPercentB.ShowUnit = false;
            this.editPercentB.Value = null;
            this.editPercentB.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPercentB.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editPercentB.ValueChanged += new System.EventHandler(this.editPercentB_ValueChanged);
            // 
            // editPercentA
            // 
            resources.ApplyResources(this.editPercentA, "editPercentA");
            this.editPercentA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editPercentA.DecimalDigits = 0;
            this.editPercentA.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editPercentA.FormatString = "0.000";
            this.editPercentA.LinearUnit = SysaNix.MeasurementSystem.English;
            this.editPercentA.Name = "editPercentA";
            this.editPercentA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editPercentA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editPercentA.RealValue = double.PositiveInfinity;
            this.editPercentA.ShowUnit = false;
            this.editPercentA.Value = null;
            this.editPercentA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPercentA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editPercentA.ValueChanged += new System.EventHandler(this.editPercentA_ValueChanged);
            // 
            // editAreaB
            // 
            resources.ApplyResources(this.editAreaB, "editAreaB");
            this.editAreaB.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editAreaB.DecimalDigits = 3;
            this.editAreaB.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editAreaB.FormatString = "0.000 m2";
            this.editAreaB.LinearUnit = SysaNix.MeasurementSystem.English;
            this.editAreaB.Name = "editAreaB";
            this.editAreaB.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editAreaB.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editAreaB.RealValue = double.PositiveInfinity;
            this.editAreaB.ShowUnit = false;
            this.editAreaB.Value = null;
            this.editAreaB.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editAreaB.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editAreaB.ValueChanged += new System.EventHandler(this.editAreaB_ValueChanged);
            // 
            // editAreaA
            // 
            resources.ApplyResources(this.editAreaA, "editAreaA");
            this.editAreaA.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editAreaA.DecimalDigits = 3;
            this.editAreaA.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editAreaA.FormatString = "0.000 m2";
            this.editAreaA.LinearUnit = SysaNix.MeasurementSystem.English;
            this.editAreaA.Name = "editAreaA";
            this.editAreaA.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editAreaA.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editAreaA.RealValue = double.PositiveInfinity;
            this.editAreaA.ShowUnit = false;
            this.editAreaA.Value = null;
            this.editAreaA.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editAreaA.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editAreaA.ValueChanged += new System.EventHandler(this.editAreaA_ValueChanged);
            // 
            // editTotalArea
            // 
            resources.ApplyResources(this.editTotalArea, "editTotalArea");
            this.editTotalArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editTotalArea.DecimalDigits = 3;
            this.editTotalArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editTotalArea.FormatString = "0.000";
            this.editTotalArea.LinearUnit = SysaNix.MeasurementSystem.English;
            this.editTotalArea.Name = "editTotalArea";
            this.editTotalArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editTotalArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editTotalArea.ReadOnly = true;
            this.editTotalArea.RealValue = double.PositiveInfinity;
            this.editTotalArea.ShowUnit = false;
            this.editTotalArea.Value = null;
            this.editTotalArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editTotalArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelAreaB
            // 
            resources.ApplyResources(this.labelAreaB, "labelAreaB");
            this.labelAreaB.Name = "labelAreaB";
            // 
            // labelAreaA
            // 
            resources.ApplyResources(this.labelAreaA, "labelAreaA");
            this.labelAreaA.Name = "labelAreaA";
            // 
            // labelTotalArea
            // 
            resources.ApplyResources(this.labelTotalArea, "labelTotalArea");
            this.labelTotalArea.Name = "labelTotalArea";
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.labelSecond);
            this.uiGroupBox1.Controls.Add(this.labelFirst);
            this.uiGroupBox1.Controls.Add(this.editSecond);
            this.uiGroupBox1.Controls.Add(this.editFirst);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // labelSecond
            // 
            resources.ApplyResources(this.labelSecond, "labelSecond");
            this.labelSecond.Name = "labelSecond";
            // 
            // labelFirst
            // 
            resources.ApplyResources(this.labelFirst, "labelFirst");
            this.labelFirst.Name = "labelFirst";
            // 
            // editSecond
            // 
            resources.ApplyResources(this.editSecond, "editSecond");
            this.editSecond.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editSecond.DecimalDigits = 0;
            this.editSecond.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editSecond.FormatString = "0";
            this.editSecond.LinearUnit = SysaNix.MeasurementSystem.English;
            this.editSecond.Name = "editSecond";
            this.editSecond.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editSecond.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editSecond.RealValue = double.PositiveInfinity;
            this.editSecond.ShowUnit = true;
            this.editSecond.Value = null;
            this.editSecond.ValueType = Janus.Windows.GridEX.NumericEditValueType.UInt32;
            this.editSecond.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editFirst
            // 
            resources.ApplyResources(this.editFirst, "editFirst");
            this.editFirst.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editFirst.DecimalDigits = 0;
            this.editFirst.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editFirst.FormatString = "0";
            this.editFirst.LinearUnit = SysaNix.MeasurementSystem.English;
            this.editFirst.Name = "editFirst";
            this.editFirst.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFirst.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Office2007;
            this.editFirst.RealValue = double.PositiveInfinity;
            this.editFirst.ShowUnit = true;
            this.editFirst.Value = null;
            this.editFirst.ValueType = Janus.Windows.GridEX.NumericEditValueType.Int32;
            this.editFirst.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Controls.Add(this.label2);
            this.uiGroupBox2.Controls.Add(this.labelTotalArea);
            this.uiGroupBox2.Controls.Add(this.label1);
            this.uiGroupBox2.Controls.Add(this.labelAreaA);
            this.uiGroupBox2.Controls.Add(this.labelm2);
            this.uiGroupBox2.Controls.Add(this.labelAreaB);
            this.uiGroupBox2.Controls.Add(this.editPercentB);
            this.uiGroupBox2.Controls.Add(this.editTotalArea);
            this.uiGroupBox2.Controls.Add(this.editPercentA);
            this.uiGroupBox2.Controls.Add(this.editAreaA);
            this.uiGroupBox2.Controls.Add(this.editAreaB);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Office2007;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // DlgDivide
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDivide";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DlgDivide_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            this.ResumeLayout(false);

        }


    }
}
