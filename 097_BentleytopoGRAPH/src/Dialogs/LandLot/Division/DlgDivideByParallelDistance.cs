/*
 * Lets the user divide a land lot with a line parallel to a selected line at a chosen distance,
 * and shows the areas of both parts. Each edit of the distance box builds a long line offset from
 * the middle of the selected line and intersects it with the lot's traverse. The two intersections
 * nearest the offset point become the division line, and the lot is asked to split itself along
 * it. The split results live in private fields that each edit resets and refills. Only pressing OK
 * copies them into the public properties that callers read after the dialog closes.
 */
namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    using System;
    using System.Collections.Generic;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.topoGRAPH.LotPlan;
    using Bentley.MicroStation.InteropServices;
    using SysaNix;
    using TortaTix.Point;
    using TortaTix.General;
    using CPGraphic.Document;

    public class DlgDivideByParallelDistance : DlgDivide
    {
        /// <summary>
        /// Chooses the offset direction in GetElementAtSideAndPos: Left subtracts MPI from the
        /// azimuth, and any other value adds it.
        /// </summary>
        private SysaNix.PointPosition sideOfDivisionLine;
        private double totalArea;
        /// <summary>
        /// Half-length of the helper line, set to twice the lot's MaxLength so the line reaches
        /// across the lot from either side of the offset point; the whole line spans four times
        /// MaxLength.
        /// </summary>
        private double lineLen;
        private TortaTix.General.CPAzimuth parallelLineAzim;

        #region variables for dividing lots

        /// <summary>
        /// Working copies filled by editDistance_TextChanged; the public auto-properties below are
        /// separate storage and receive these values only in btOk_Click.
        /// </summary>
        private LineElement divLine = null;
        public LineElement DivLine
        {
            get;
            set;
        }

        private double parallelDistance = 0;
        public double ParallelDistance
        {
            get;
            set;
        }

        private Element selectedElement;

        List<Element> sequenceLotA = null;
        public List<Element> SeqAreaA
        {
            get;
            set;
        }

        List<Element> sequenceLotB = null;
        public List<Element> SeqAreaB
        {
            get;
            set;
        }

        private ulong firstId = 0;
        public ulong FirstId
        {
            get;
            set;
        }

        private ulong secondId = 0;
        public ulong SecondId
        {
            get;
            set;
        }

        private int idxFirst = 0;
        public int IdxFirst
        {
            get;
            set;
        }

        private int idxSecond = 0;
        public int IdxSecond
        {
            get;
            set;
        }

        Element firstElementA = null;
        public Element FirstElementA
        {
            get;
            set;
        }

        Element firstElementB = null;
        public Element FirstElementB
        {
            get;
            set;
        }

        Element secondElementA = null;
        public Element SecondElementA
        {
            get;
            set;
        }

        Element secondElementB = null;
        public Element SecondElementB
        {
            get;
            set;
        }

        public CPTGLot theTGlot
        {
            get;
            set;
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private CPControls.CPAngleEditBox editAzimuth;
        private System.Windows.Forms.Label labelAzimuth;
        private CPControls.CPNumericEditBox editDistance;
        private System.Windows.Forms.Label labelDistance;

        public DlgDivideByParallelDistance(CPGraphDoc drawDoc, CPTGLot tgLot, Element selectedEle, double parallelDist,
            SysaNix.PointPosition side, TortaTix.General.CPAzimuth divisionLineAzimuth, double totalArea, double areaA, double areaB)
            : base(drawDoc, totalArea, areaA, areaB, true, true)
        {
            this.InitializeComponent();
            this.theTGlot = tgLot;
            this.selectedElement = selectedEle;
            this.totalArea = totalArea;
            // Areas here come from the geometry, so the percentage boxes are not editable.
            this.editPercentA.Enabled = false;
            this.editPercentB.Enabled = false;
            this.lineLen = this.theTGlot.MaxLength * 2;
            this.parallelDistance = parallelDist;
            this.sideOfDivisionLine = side;
            this.parallelLineAzim = divisionLineAzimuth;

            this.editAzimuth.Decimals = base.AngAzimuthPrecision;
            this.editDistance.DecimalDigits = base.AreaM2Precision;
            this.editDistance.FormatString = base.LinearFormatString;

            this.editAzimuth.SetValue((CPAngle)this.parallelLineAzim);
            this.editDistance.RealValue = this.parallelDistance;
            // Reserves two point numbers for the ends of the division line: with a counter of 100
            // the boxes show 101 and 102, and the counter becomes 102.
            this.editFirst.Text = (drawDoc.PointNumberCounter + 1).ToString();
            this.editSecond.Text = (drawDoc.PointNumberCounter + 2).ToString();
            drawDoc.PointNumberCounter += 2;
        }


        private void DlgDivideByParallelDistance_Load(object sender, EventArgs e)
        {
        }

        protected override void btOk_Click(object sender, EventArgs e)
        {
            // The base handler runs first, then the latest computed division is published; if no
            // edit has produced a division line, the nulls and zeros set at construction are
            // published.
            base.btOk_Click(sender, e);

            this.DivLine = this.divLine;
            this.ParallelDistance = this.parallelDistance;
            this.SeqAreaA = this.sequenceLotA;
            this.SeqAreaB = this.sequenceLotB;
            this.FirstId = this.firstId;
            this.SecondId = this.secondId;
            this.IdxFirst = this.idxFirst;
            this.IdxSecond = this.idxSecond;

            this.FirstElementA = this.firstElementA;
            this.FirstElementB = this.firstElementB;
            this.SecondElementA = this.secondElementA;
            this.SecondElementB = this.secondElementB;

        }


        private void editDistance_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recomputes the division on every text change of the distance box. When the parallel line
        /// crosses the traverse fewer than two times, nothing is updated and the previous division
        /// and areas stay.
        /// </summary>
        private void editDistance_TextChanged(object sender, EventArgs e)
        {
            Application app = Utilities.ComApp;

            parallelDistance = this.editDistance.RealValue;
            Point3d fromPoint;
            LineElement longLine = this.GetElementAtSideAndPos(out fromPoint).AsLineElement();
            Point3d[] intPoints = TGLotDivisionUtil.GetIntersectionPoints(longLine, this.theTGlot.CseTraverse);

            if (intPoints.Length > 1)
            {
                Point3d first, second;
                // Of all intersections, the two closest to the offset point beside the middle of
                // the selected line become the ends of the division line.
                TGUtilities.GetTwoClosesPoint(intPoints, fromPoint, out first, out second);
                this.divLine = app.CreateLineElement2(null, ref first, ref second);

                //clear old...
                this.sequenceLotA = new List<Element>();
                this.sequenceLotB = new List<Element>();
                this.firstId = 0;
                this.idxFirst = 0;
                this.firstElementA = null;
                this.firstElementB = null;
                this.secondId = 0;
                this.idxSecond = 0;
                this.secondElementA = null;
                this.secondElementB = null;

                // DivideLot fills the two boundary sequences and the ids, indices and element
                // pairs for both cut points through ref; the reset above keeps values from an
                // earlier distance out of this result.
                theTGlot.DivideLot(divLine, ref this.sequenceLotA, ref this.sequenceLotB, ref this.firstId, ref this.idxFirst, ref this.firstElementA,
                    ref this.firstElementB, ref this.secondId, ref this.idxSecond, ref this.secondElementA, ref this.secondElementB);

                //get areas
                double areaA = TGUtilities.GetElementSequenceArea(this.sequenceLotA);
                // Part B is the remainder of the total, not measured: with a total of 1000 and
                // part A of 400, part B shows 600.
                this.SetAreas(areaA, this.totalArea - areaA);
            }
        }

        /// <summary>
        /// returns a long line parallel to the selected line,
        /// at the parallel distance on the division side
        /// </summary>
        /// <param name="testPoint">point on the parallel line beside the middle of the selected line</param>
        /// <returns></returns>
        private Element GetElementAtSideAndPos(out Point3d testPoint)
        {
            CPPoint3D middelPoint = new CPPoint3D();
            CPPoint3D resultPoint = new CPPoint3D();
            // Default for a selection that is not a line: the caller then gets a zero-length line
            // at this point at infinity.
            testPoint = Utilities.ComApp.Point3dFromXYZ(
                        double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);

            if (this.selectedElement.IsLineElement())
            {
                LineElement selectedLine = this.selectedElement.AsLineElement();
                middelPoint = new CPPoint3D((selectedLine.StartPoint.X + selectedLine.EndPoint.X) / 2,
                                                (selectedLine.StartPoint.Y + selectedLine.EndPoint.Y) / 2);

                // Offset point: the middle of the selected line moved by parallelDistance along
                // the azimuth adjusted by MPI, with the sign set by the side.
                if (this.sideOfDivisionLine == PointPosition.Left)
                    resultPoint = new CPPoint3D(middelPoint, this.parallelLineAzim.Radian - CPConstants.MPI, this.parallelDistance);
                else
                    resultPoint = new CPPoint3D(middelPoint, this.parallelLineAzim.Radian + CPConstants.MPI, this.parallelDistance);


                // The helper line runs lineLen back along the reversed azimuth (minus PI) and
                // lineLen forward, so it is centred on the offset point.
                CPPoint3D lineStart = new CPPoint3D(resultPoint, parallelLineAzim.Radian - CPConstants.PI, this.lineLen);
                CPPoint3D lineEnd = new CPPoint3D(resultPoint, parallelLineAzim.Radian, this.lineLen);
                LineElement longLine = Utilities.ComApp.CreateLineElement2(null, lineStart.ToPoint3D(), lineEnd.ToPoint3D());

                testPoint = resultPoint.ToPoint3D();
                return longLine;
            }

            return Utilities.ComApp.CreateLineElement2(null, testPoint, testPoint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// editAzimuth is read-only here, so only the distance box drives recomputation through the
        /// TextChanged handler wired below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideByParallelDistance));
            this.editAzimuth = new CPControls.CPAngleEditBox();
            this.labelAzimuth = new System.Windows.Forms.Label();
            this.editDistance = new CPControls.CPNumericEditBox();
            this.labelDistance = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // editSecond
            // 
            resources.ApplyResources(this.editSecond, "editSecond");
            // 
            // editFirst
            // 
            resources.ApplyResources(this.editFirst, "editFirst");
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            // 
            // editAzimuth
            // 
            resources.ApplyResources(this.editAzimuth, "editAzimuth");
            this.editAzimuth.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAzimuth.Decimals = 0;
            this.editAzimuth.Name = "editAzimuth";
            this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editAzimuth.ReadOnly = true;
            this.editAzimuth.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelAzimuth
            // 
            resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
            this.labelAzimuth.Name = "labelAzimuth";
            // 
            // editDistance
            // 
            resources.ApplyResources(this.editDistance, "editDistance");
            this.editDistance.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editDistance.DecimalDigits = 5;
            this.editDistance.EditMode = Janus.Windows.GridEX.NumericEditMode.Value;
            this.editDistance.FormatString = "0.00000";
            this.editDistance.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editDistance.Name = "editDistance";
            this.editDistance.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowDBNull;
            this.editDistance.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editDistance.RealValue = double.PositiveInfinity;
            this.editDistance.ShowUnit = true;
            this.editDistance.Value = null;
            this.editDistance.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editDistance.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editDistance.ValueChanged += new System.EventHandler(this.editDistance_ValueChanged);
            this.editDistance.TextChanged += new System.EventHandler(this.editDistance_TextChanged);
            // 
            // labelDistance
            // 
            resources.ApplyResources(this.labelDistance, "labelDistance");
            this.labelDistance.Name = "labelDistance";
            // 
            // DlgDivideByParallelDistance
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editDistance);
            this.Controls.Add(this.labelDistance);
            this.Controls.Add(this.editAzimuth);
            this.Controls.Add(this.labelAzimuth);
            this.Name = "DlgDivideByParallelDistance";
            this.Load += new System.EventHandler(this.DlgDivideByParallelDistance_Load);
            this.Controls.SetChildIndex(this.btOk, 0);
            this.Controls.SetChildIndex(this.btCancel, 0);
            this.Controls.SetChildIndex(this.labelAzimuth, 0);
            this.Controls.SetChildIndex(this.editAzimuth, 0);
            this.Controls.SetChildIndex(this.labelDistance, 0);
            this.Controls.SetChildIndex(this.editDistance, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
