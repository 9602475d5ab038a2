/*
 * Lets the user divide a land lot with a line that starts at a fixed topographic point and runs
 * along an editable azimuth, and shows the areas of both parts. Each change of the azimuth text
 * casts a long line from the point and intersects it with the lot's traverse. The nearest crossing
 * away from the point becomes the far end of the division line, and the lot is asked to split
 * itself along it. Results live in private fields that each edit resets and refills. Only OK
 * copies them into the public properties read by the caller.
 */
namespace Bentley.topoGRAPH.Dialogs.LandLot.Division
{
    using System;
    using System.Collections.Generic;
    using Bentley.Interop.MicroStationDGN;
    using Bentley.topoGRAPH.LotPlan;
    using Bentley.MicroStation.InteropServices;
    using TortaTix.Point;
    using TortaTix.General;
    using TortaTix.Surveying;
    using CPGraphic.Document;

    public class DlgDivideByPointAndAzimuth : DlgDivide
    {
        private double totalArea;
        private CPTopographicPoint fixedPoint;
        /// <summary>
        /// Length of the line cast from the fixed point, twice the lot's MaxLength.
        /// </summary>
        private double lineLen;
        /// <summary>
        /// The fixed point as a Point3d, used for the distance checks and as the start of the
        /// division line.
        /// </summary>
        private Point3d fixed3d;
        private Matrix3d mat3d;

        #region variables for dividing lots

        /// <summary>
        /// Working copies filled by editAzimuth_TextChanged; the public auto-properties are
        /// separate storage, set only in btOk_Click.
        /// </summary>
        private LineElement divLine = null;
        public LineElement DivLine
        {
            get;
            set;
        }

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
        private Janus.Windows.GridEX.EditControls.EditBox editPointNumber;
        private System.Windows.Forms.Label labelPoint;
        private CPControls.CPAngleEditBox editAzimuth;
        private System.Windows.Forms.Label labelAzimuth;

        public DlgDivideByPointAndAzimuth(CPGraphDoc drawDoc, CPTGLot tgLot, CPTopographicPoint point, CPAzimuth divisionLineAzimuth,
            double totalArea, double areaA, double areaB)
            : base(drawDoc, totalArea, areaA, areaB, true, true)
        {
            this.InitializeComponent();
            this.theTGlot = tgLot;
            this.totalArea = totalArea;

            this.lineLen = this.theTGlot.MaxLength * 2;
            this.fixedPoint = point;
            this.fixed3d = point.Point.ToPoint3D();

            // Only one new point is created, so the second-number controls are hidden and the
            // first label is relabelled for the point.
            this.editSecond.Visible = false;
            this.labelSecond.Visible = false;
            this.labelFirst.Text = LandLotStrings.Point;
            this.editPointNumber.Text = point.Name;

            this.editAzimuth.Decimals = base.AngAzimuthPrecision;
            this.editAzimuth.SetValue((CPAngle)divisionLineAzimuth);
            // Reserves one point number for the far end: a counter of 100 shows 101 and the
            // counter becomes 101.
            this.editFirst.Text = (drawDoc.PointNumberCounter + 1).ToString();
            drawDoc.PointNumberCounter++;
            this.mat3d = Utilities.ComApp.Matrix3dIdentity();
        }

        private void DlgDivideByPointAndAzimuth_Load(object sender, EventArgs e)
        {
        }

        protected override void btOk_Click(object sender, EventArgs e)
        {
            // The base handler runs first, then the last computed division is published to the
            // public properties.
            base.btOk_Click(sender, e);

            this.DivLine = this.divLine;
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

        /// <summary>
        /// Recomputes on every text change of the azimuth box; with fewer than two intersections
        /// nothing changes, and the earlier division and areas stay.
        /// </summary>
        private void editAzimuth_TextChanged(object sender, EventArgs e)
        {
            Application app = Utilities.ComApp;

            //prepare the line
            CPAzimuth azim = new CPAzimuth(this.editAzimuth.Value.Radian);
            // End of the cast line: lineLen from the fixed point along the entered azimuth.
            CPPoint3D azimPoint = new CPPoint3D(this.fixedPoint.Point, (double)azim, this.lineLen);
            LineElement perpLine = app.CreateLineElement2(null, this.fixed3d, azimPoint.ToPoint3D());
            Point3d[] intPoints = TGLotDivisionUtil.GetIntersectionPoints(perpLine, this.theTGlot.CseTraverse);

            if (intPoints.Length > 1)
            {
                //take the closer one to the fixed point...
                double prevDist = double.MaxValue;
                int closerInd = 0;
                for (int x = 0; x < intPoints.Length; x++)
                {
                    // Crossings within 0.001 in XY of the fixed point are skipped, so the point
                    // itself is not taken as the far end. For example, distances 0.0004, 35.2 and
                    // 80.1 select index 1. If every crossing is skipped, index 0 is used.
                    if (app.Point3dDistanceXY(ref intPoints[x], ref this.fixed3d) > 0.001)
                    {
                        double dist = app.Point3dDistanceXY(ref this.fixed3d, ref intPoints[x]);
                        if (dist < prevDist)
                        {
                            prevDist = dist;
                            closerInd = x;
                        }
                    }
                }
                //only one point is needed to divide two polyons
                this.divLine = app.CreateLineElement2(null, ref this.fixed3d, ref intPoints[closerInd]);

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

                // DivideLot fills the sequences, ids, indices and element pairs through ref; the
                // reset above keeps results of an earlier azimuth out of this one.
                this.theTGlot.DivideLot(divLine, ref this.sequenceLotA, ref this.sequenceLotB, ref this.firstId, ref this.idxFirst,
                    ref this.firstElementA, ref this.firstElementB, ref this.secondId, ref this.idxSecond,
                    ref this.secondElementA, ref this.secondElementB);

                //get areas
                double areaA = TGUtilities.GetElementSequenceArea(this.sequenceLotA);
                // Part B is the remainder: a total of 1000 and part A of 250 give part B 750.
                this.SetAreas(areaA, this.totalArea - areaA);
            }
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
        /// Here the azimuth box is editable, and its TextChanged handler, wired below, drives every
        /// recomputation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDivideByPointAndAzimuth));
            this.editPointNumber = new Janus.Windows.GridEX.EditControls.EditBox();
            this.labelPoint = new System.Windows.Forms.Label();
            this.editAzimuth = new CPControls.CPAngleEditBox();
            this.labelAzimuth = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            // 
            // editPointNumber
            // 
            resources.ApplyResources(this.editPointNumber, "editPointNumber");
            this.editPointNumber.Name = "editPointNumber";
            this.editPointNumber.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editPointNumber.ReadOnly = true;
            this.editPointNumber.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // labelPoint
            // 
            resources.ApplyResources(this.labelPoint, "labelPoint");
            this.labelPoint.Name = "labelPoint";
            // 
            // editAzimuth
            // 
            this.editAzimuth.AngularUnit = SysaNix.AngularUnit.Degree;
            this.editAzimuth.Decimals = 0;
            resources.ApplyResources(this.editAzimuth, "editAzimuth");
            this.editAzimuth.Name = "editAzimuth";
            this.editAzimuth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Blue;
            this.editAzimuth.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.editAzimuth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editAzimuth.TextChanged += new System.EventHandler(this.editAzimuth_TextChanged);
            // 
            // labelAzimuth
            // 
            resources.ApplyResources(this.labelAzimuth, "labelAzimuth");
            this.labelAzimuth.Name = "labelAzimuth";
            // 
            // DlgDivideByPointAndAzimuth
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editAzimuth);
            this.Controls.Add(this.labelAzimuth);
            this.Controls.Add(this.editPointNumber);
            this.Controls.Add(this.labelPoint);
            this.Name = "DlgDivideByPointAndAzimuth";
            this.Load += new System.EventHandler(this.DlgDivideByPointAndAzimuth_Load);
            this.Controls.SetChildIndex(this.btOk, 0);
            this.Controls.SetChildIndex(this.btCancel, 0);
            this.Controls.SetChildIndex(this.labelPoint, 0);
            this.Controls.SetChildIndex(this.editPointNumber, 0);
            this.Controls.SetChildIndex(this.labelAzimuth, 0);
            this.Controls.SetChildIndex(this.editAzimuth, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
