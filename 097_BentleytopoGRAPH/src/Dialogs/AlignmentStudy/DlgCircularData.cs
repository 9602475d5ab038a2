/*
 * Shows a modal dialog that collects the radius and length of a circular arc. When a start point
 * and an incoming direction are given, it also shows the slope from the start point to the arc's
 * end over the terrain. The constructor stores the inputs and moves the start point onto the mesh.
 * The Load handler fills the edit boxes and calls GetGradient once. The OK handler checks the
 * entered values before copying them into Radius and Length. Positive infinity stands for an unset
 * value throughout.
 */
namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    using System;
    using System.Windows.Forms;
    using SysaNix;
    using TortaTix;
    using TortaTix.General;
    using TortaTix.Point;
    using TortaTix.PointCloud.Contours;
    using topoGRAPH.Dialogs.DlgBasic;
    using CPGraphic.Document.Settings;

    /// <summary>
    /// Dialog for entering the radius and length of a circular curve.
    /// </summary>
    public partial class DlgCircularData : DlgParent
    {
        CPSettings settings;             // application settings
        /// <summary>
        /// A copy of the start point, with Z replaced by the mesh height when a mesh is given; it
        /// stays null when no point is passed, and then GetGradient returns infinity.
        /// </summary>
        CPPoint3D initialPoint;          // curve origin     
        CPAzimuth incomingAzimuth;       // input alignment direction
        /// <summary>
        /// Decides whether GetGradient turns the chord left (adding to the azimuth) or right
        /// (subtracting).
        /// </summary>
        CurveHSense curveSense;          // curve sense
        CPTriangularMesh triangularMesh; // triangular mesh for calculating Z

        /// <summary>
        /// Radius and Length carry the caller's starting values in and the checked values out;
        /// positive infinity means no value and leaves the matching box empty.
        /// </summary>
        public double Radius
        {
            get;
            set;
        }
        public double Length
        {
            get;
            set;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public DlgCircularData(CPTriangularMesh mesh, CPPoint3D init, CPAzimuth incoming, CurveHSense sense,
            double rad, double len, CPSettings settings)
        {
            InitializeComponent();

            this.settings = settings;

            triangularMesh = mesh;
            if (init != null)
            {
                initialPoint = new CPPoint3D(init);
                if (triangularMesh != null)
                {
                    initialPoint.Z = triangularMesh.InterpolateZ(initialPoint.X, initialPoint.Y);
                }
            }
            if (incoming != null)
            {
                incomingAzimuth = incoming;
            }
            Radius = rad;
            Length = len;
            curveSense = sense;
        }

        /// <summary>
        /// Init the dialog fields.
        /// </summary>
        private void DlgCircularData_Load(object sender, EventArgs e)
        {
            // Builds the display format from the linear precision, e.g. precision 3 gives
            // "#,###,###0.000"; the gradient box keeps its designer format.
            string prec = new string('0', settings.LinearPrecision);
            string format = string.Format("#,###,###0.{0}", prec);

            editRadius.FormatString = format;
            editLength.FormatString = format;

            if (Radius != double.PositiveInfinity)
            {
                editRadius.Value = Radius;
            }
            if (Length != double.PositiveInfinity)
            {
                editLength.Value = Length;
            }
            // The gradient is computed here on load from the initial Radius and Length.
            double gradient = GetGradient(Length);

            if (gradient != double.PositiveInfinity)
            {
                editGradient.Value = gradient;
            }
            labelRadius.Focus();
            labelRadius.Select();
        }

        /// <summary>
        /// Ok click.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // An empty box reads as positive infinity, so this rejects a missing radius as well as
            // a zero or negative one.
            if (editRadius.RealValue == double.PositiveInfinity ||
                editRadius.RealValue <= 0)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_radius_value);
                return;
            }
            if (editLength.RealValue == double.PositiveInfinity ||
                editLength.RealValue <= 0)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_length_value);
                return;
            }

            Radius = editRadius.RealValue;
            Length = editLength.RealValue;
            // beta is the central angle in radians; an arc of half a circle or more is rejected,
            // e.g. radius 10 and length 31.5 give beta 3.15, above pi.
            double beta = Length / Radius;
            if (beta >= Math.PI)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_arc);
                return;
            }

            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Returns the percent slope from the start point to the arc's end, or positive infinity
        /// when the start point, azimuth or length is missing.
        /// </summary>
        private double GetGradient(double length)
        {
            if (initialPoint != null && incomingAzimuth != null && length != double.PositiveInfinity)
            {
                double beta = length / Radius;

                double azimuth = double.PositiveInfinity;

                if (curveSense == CurveHSense.Left)
                {
                    // The chord to the arc's end leaves at half the central angle off the incoming
                    // direction.
                    azimuth = (double)(incomingAzimuth + beta / 2);
                }
                else
                {
                    azimuth = (double)(incomingAzimuth - beta / 2);
                }

                // Chord length, e.g. radius 100 and length 50 give beta 0.5 and d = 200 · sin 0.25
                // ≈ 49.48.
                double d = 2 * Radius * Math.Sin(beta / 2);


                CPPoint3D p = new CPPoint3D(initialPoint, azimuth, d);
                if (triangularMesh != null)
                {
                    p.Z = triangularMesh.InterpolateZ(p.X, p.Y);
                }

                // The height difference is divided by the arc length, not the chord, and then
                // multiplied by 100, so a 1 m rise over a 50 m arc gives 2.
                return ((p.Z - initialPoint.Z) / length) * 100;
            }

            return double.PositiveInfinity;
        }
    }
}
