/*
 * Collects the parameters for dividing a lot by a front distance: a starting distance, the front
 * distance, the number of the first new point, and whether the base direction is reversed. The
 * document must be assigned before any display setup, because every precision and format property
 * reads the settings of the document's first lot plan. The dialog shows the lot's area read-only
 * and proposes the next free point number. It either derives the reversal flag from the base
 * elements or lets the user choose it. On OK the entered values are copied to public properties
 * for the caller, and the first point number is also written back to the first lot plan.
 */
using System;
using System.Collections.Generic;
using CPControls;
using CPGraphic.Document;
using Bentley.topoGRAPH.LotPlan;

using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;


using Bentley.topoGRAPH.Dialogs.DlgBasic;


namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    public class DlgDivideLotByFrontDistanceAndParallel : DlgParent
    {
        /// <summary>
        /// Elements that form the division base; how many there are decides whether the reversal
        /// check box is computed or left to the user.
        /// </summary>
        private List<Element> baseElements;
        /// <summary>
        /// Document whose first lot plan supplies the display precisions and receives the chosen
        /// first point number.
        /// </summary>
        private CPGraphDoc drawingDoc;

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private System.Windows.Forms.Label labelFirst;
        protected CPControls.CPNumericEditBox editFirst;
        private System.Windows.Forms.Label labelm2;
        private CPControls.CPNumericEditBox editTotalArea;
        private System.Windows.Forms.Label labelTotalArea;
        private Janus.Windows.EditControls.UIButton btCancel;
        private Janus.Windows.EditControls.UIButton btOk;
        private CPControls.CPNumericEditBox editFrontDistance;
        private System.Windows.Forms.Label labelFrontDistance;
        private CPControls.CPNumericEditBox editInitDistance;
        private System.Windows.Forms.Label labelInitDistance;
        private Janus.Windows.EditControls.UICheckBox checkInverse;

        /// <summary>
        ///     Sets or gets the selected lot
        /// </summary>
        public CPTGLot theTGlot { get; set; }

        /// <summary>
        ///     Propriedade para a distancia inicial para a divisão de Lote por Medida Frontal
        /// </summary>
        public double InitialDistance { get; set; }

        public double FrontDistance { get; set; }
        public int FirstPointNumber { get; set; }
        public bool Inverse { get; set; }

        /// <summary>
        ///     <para>O formato para visualização de valores lineares</para>
        /// </summary>
        public string LinearFormatString
        {
            // Builds a custom numeric format with one zero per decimal place, so a linear
            // precision of 3 gives "0.000".
            get { return string.Format("0." + new string('0', drawingDoc.LotPlans[0].LotPlanSettings.LotPlanLinearPrecision)); }
        }

        /// <summary>
        ///     <para>O formato para visualização de  área.</para>
        /// </summary>
        public string AreaFormatString
        {
            get { return string.Format("0." + new string('0', drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAreaM2Precision)); }
        }

        /// <summary>
        ///     <para> A precisão de exibição da área</para>
        /// </summary>
        public int AreaM2Precision
        {
            get { return drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAreaM2Precision; }
        }

        /// <summary>
        ///     <para> a precisão para exibição de valores lineares</para>
        /// </summary>
        public int LinearPrecision
        {
            get { return drawingDoc.LotPlans[0].LotPlanSettings.LotPlanLinearPrecision; }
        }

        /// <summary>
        ///     <para> a precisão para exibição de valores angulares e azimutes</para>
        /// </summary>
        public int AngAzimuthPrecision
        {
            get { return drawingDoc.LotPlans[0].LotPlanSettings.LotPlanAziAnglePrecision; }
        }

        public DlgDivideLotByFrontDistanceAndParallel(CPGraphDoc drawDoc, CPTGLot tgLot, List<Element> bElements)
        {
            InitializeComponent();
            // This must come before the lines below, which read the precisions through drawingDoc.
            drawingDoc = drawDoc; //Tambem pegar acessar a lista de pontos da planta

            editInitDistance.DecimalDigits = LinearPrecision;
            editInitDistance.FormatString = LinearFormatString;
            editFrontDistance.DecimalDigits = LinearPrecision;
            editFrontDistance.FormatString = LinearFormatString;
            editTotalArea.DecimalDigits = AreaM2Precision;
            editTotalArea.FormatString = AreaFormatString;

            editTotalArea.RealValue = tgLot.Lot.Area;
            editInitDistance.RealValue = 0.0;
            // Suggests the number after the document's current point counter; for example, a
            // counter of 57 proposes 58.
            editFirst.Text = (drawDoc.PointNumberCounter + 1).ToString(); //O Primeiro ponto


            baseElements = bElements;
            // With more than one base element, the sense is computed from the lot and the
            // elements; with exactly one it stays unchecked until the user sets it.
            if (baseElements.Count > 1)
            {
                bool isInverted = TGLotDivisionUtil.BaseSenseInverted(tgLot, baseElements);
                checkInverse.Checked = isInverted;
            }
            // The box is editable only for a single base element, so a computed sense cannot be
            // overridden; with zero elements it stays unchecked and disabled.
            checkInverse.Enabled = (baseElements.Count == 1);

        }

        private void DlgDivideLotByFrontDistanceAndParallel_Load(System.Object sender, System.EventArgs e)
        {
        }

        private void btOk_Click(System.Object sender, System.EventArgs e)
        {
            InitialDistance = editInitDistance.RealValue;
            FrontDistance = editFrontDistance.RealValue;
            Inverse = checkInverse.Checked;

            // An empty box falls back to point number 1; any other text goes through
            // Convert.ToInt32, which throws if it is not an integer.
            if (editFirst.Text.Length == 0)
            {
                FirstPointNumber = 1;
            }
            else if (editFirst.Text.Length > 0)
            {
                FirstPointNumber = Convert.ToInt32(editFirst.Text);
            }

            // Besides being exposed as FirstPointNumber, the chosen number is stored as the start
            // number of the document's first lot plan.
            drawingDoc.LotPlans[0].FirstOrStartPointNumber = FirstPointNumber;
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !ReferenceEquals(components, null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (DlgDivideLotByFrontDistanceAndParallel));
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelFirst = new System.Windows.Forms.Label();
            this.editFirst = new CPControls.CPNumericEditBox();
            this.labelm2 = new System.Windows.Forms.Label();
            this.editTotalArea = new CPControls.CPNumericEditBox();
            this.labelTotalArea = new System.Windows.Forms.Label();
            this.btCancel = new Janus.Windows.EditControls.UIButton();
            this.btOk = new Janus.Windows.EditControls.UIButton();
            this.editFrontDistance = new CPControls.CPNumericEditBox();
            this.labelFrontDistance = new System.Windows.Forms.Label();
            this.editInitDistance = new CPControls.CPNumericEditBox();
            this.labelInitDistance = new System.Windows.Forms.Label();
            this.checkInverse = new Janus.Windows.EditControls.UICheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Controls.Add(this.labelFirst);
            this.uiGroupBox1.Controls.Add(this.editFirst);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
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
            this.editFirst.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editFirst.DecimalDigits = 0;
            this.editFirst.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editFirst.FormatString = "0";
            this.editFirst.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editFirst.Name = "editFirst";
            this.editFirst.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFirst.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editFirst.RealValue = double.PositiveInfinity;
            this.editFirst.ShowUnit = true;
            this.editFirst.Value = null;
            this.editFirst.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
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
            this.editTotalArea.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editTotalArea.DecimalDigits = 3;
            this.editTotalArea.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editTotalArea.FormatString = "0.000";
            this.editTotalArea.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editTotalArea.Name = "editTotalArea";
            this.editTotalArea.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editTotalArea.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editTotalArea.ReadOnly = true;
            this.editTotalArea.RealValue = double.PositiveInfinity;
            this.editTotalArea.ShowUnit = false;
            this.editTotalArea.Value = null;
            this.editTotalArea.ValueType = Janus.Windows.GridEX.NumericEditValueType.AngleAzimuth;
            this.editTotalArea.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // labelTotalArea
            // 
            resources.ApplyResources(this.labelTotalArea, "labelTotalArea");
            this.labelTotalArea.Name = "labelTotalArea";
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Name = "btCancel";
            this.btCancel.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Visio2013;
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Name = "btOk";
            this.btOk.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.btOk.VisualStyle = Janus.Windows.UI.VisualStyle.Visio2013;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // editFrontDistance
            // 
            resources.ApplyResources(this.editFrontDistance, "editFrontDistance");
            this.editFrontDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editFrontDistance.DecimalDigits = 5;
            this.editFrontDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editFrontDistance.FormatString = "0.00000";
            this.editFrontDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editFrontDistance.Name = "editFrontDistance";
            this.editFrontDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editFrontDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editFrontDistance.RealValue = double.PositiveInfinity;
            this.editFrontDistance.ShowUnit = true;
            this.editFrontDistance.Value = null;
            this.editFrontDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.AngleAzimuth;
            this.editFrontDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // labelFrontDistance
            // 
            resources.ApplyResources(this.labelFrontDistance, "labelFrontDistance");
            this.labelFrontDistance.Name = "labelFrontDistance";
            // 
            // editInitDistance
            // 
            resources.ApplyResources(this.editInitDistance, "editInitDistance");
            this.editInitDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Solid;
            this.editInitDistance.DecimalDigits = 5;
            this.editInitDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editInitDistance.FormatString = "0.00000";
            this.editInitDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editInitDistance.Name = "editInitDistance";
            this.editInitDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editInitDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editInitDistance.RealValue = double.PositiveInfinity;
            this.editInitDistance.ShowUnit = true;
            this.editInitDistance.Value = null;
            this.editInitDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.AngleAzimuth;
            this.editInitDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // labelInitDistance
            // 
            resources.ApplyResources(this.labelInitDistance, "labelInitDistance");
            this.labelInitDistance.Name = "labelInitDistance";
            // 
            // checkInverse
            // 
            resources.ApplyResources(this.checkInverse, "checkInverse");
            this.checkInverse.Name = "checkInverse";
            this.checkInverse.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.checkInverse.VisualStyle = Janus.Windows.UI.VisualStyle.Visio2013;
            // 
            // DlgDivideLotByFrontDistanceAndParallel
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkInverse);
            this.Controls.Add(this.editFrontDistance);
            this.Controls.Add(this.labelFrontDistance);
            this.Controls.Add(this.editInitDistance);
            this.Controls.Add(this.labelInitDistance);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.labelm2);
            this.Controls.Add(this.editTotalArea);
            this.Controls.Add(this.labelTotalArea);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDivideLotByFrontDistanceAndParallel";
            this.Load += new System.EventHandler(this.DlgDivideLotByFrontDistanceAndParallel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
