/*
 * Dialog that edits a spiral's radius and length, shows the resulting parameter and a speed range,
 * and estimates the average gradient along the spiral from a terrain mesh. The constructor stores
 * the geometry inputs and lifts the start point onto the mesh. The Load handler fills the boxes,
 * asks GetGradient for the slope and calls UpdateParameterAndSpeed, which the two TextChanged
 * handlers call again on each edit. The OK handler checks the boxes and writes Radius and Length
 * back for the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaTix.Point;
using TortaTix.BasicObjects;
using TortaTix;
using TortaTix.General;
using CPGraphic.Document.Settings;
using SysaNix;
using CPControls;
using TortaTix.PointCloud;
using TortaTix.PointCloud.Contours;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using CPGraphic.Document;

namespace Bentley.topoGRAPH.Dialogs.AlignmentStudy
{
    /// <summary>
    /// This form allows to input spiral data.
    /// In the a starting point can be provided when calling this interface. The point is used
    /// to get the average gradient for the spiral
    /// </summary>
    public partial class DlgSpiralData : DlgParent
    {

        private CPSettings settings;
        /// <summary>
        /// This is a new point built from init, so setting its Z from the mesh leaves the caller's
        /// point untouched. It stays null when init is null, and then GetGradient gives no result.
        /// </summary>
        private CPPoint3D initialPoint;
        private CPAzimuth incomingAzimuth;
        private CurveHSense curveSense;
        private ClothoidType clotType;
        private CPTriangularMesh triangularMesh;

        public double Radius { get; set; }
        public double Length { get; set; }

        public DlgSpiralData(CPTriangularMesh mesh, CPPoint3D init, CPAzimuth incoming, CurveHSense sense, ClothoidType type, double rad, double len, CPSettings settings)
        {
            InitializeComponent();

            this.settings = settings;

            // Initialize the Mesh 
            triangularMesh = mesh;
            
            if (init != null)
            {
                // Initial Point 
                initialPoint = new CPPoint3D(init);
                
                // Initialize the Z coordinate of the initial point using the mesh
                if (triangularMesh != null)
                    initialPoint.Z = triangularMesh.InterpolateZ(initialPoint.X, initialPoint.Y);
            }

            // Incoming azimuth
            if (incoming != null)
            {
                // This stays null when no azimuth is given, which also makes GetGradient return
                // infinity.
                incomingAzimuth = incoming;
            }

            // Spiral Characteristics
            Radius = rad;
            Length = len;
            curveSense = sense;
            clotType = type;


        }

        /// <summary>
        /// Unit format adquisition. It is performed when loading the form
        /// </summary>
        private void DlgSpiralData_Load(object sender, EventArgs e)
        {
            //obtain format from settings
            string auxUnitFormat = new string('0', this.settings.LinearPrecision);
            string editFormat = string.Format("#,###,###0.{0}",auxUnitFormat);
            this.editRadius.FormatString = editFormat;
            this.editLength.FormatString = editFormat;

            //initialize data into input boxes if it has value.
            if (this.Radius != double.PositiveInfinity)
                this.editRadius.Value = this.Radius;
            if (this.Length != double.PositiveInfinity)
            {
                this.editLength.Value = this.Length;
                // The gradient is estimated only here on load. Later edits to radius or length do
                // not refresh it.
                double avgSlope = this.GetGradient(this.Length);
                if (avgSlope != double.PositiveInfinity)
                    this.editGradient.Value = avgSlope;
            }

            UpdateParameterAndSpeed();

            //to avoid Focus on textBox
            this.labelRadius.Focus();
            this.labelRadius.Select();
        }

        //***************************************************************************
        //** Buttons Ok / Cancel
        //***************************************************************************
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Radius and length must be finite and above zero. A failure shows an error and
            // returns, so the dialog stays open and Radius and Length keep their old values.
            if (this.editRadius.RealValue == double.PositiveInfinity || this.editRadius.RealValue <= 0.0)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_radius_value);
                return;
            }
            if (this.editLength.RealValue == double.PositiveInfinity || this.editLength.RealValue <= 0.0)
            {
                CPUserMessage.ShowError(AlignmentStudyStrings.Invalid_length_value);
                return;
            }

            this.Radius = this.editRadius.RealValue;
            this.Length = this.editLength.RealValue;
            
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Compute the average gradient for the outgoing spiral
        /// </summary>
        /// <returns></returns>
        private double GetGradient(double length)
        {
            // This needs a start point, an azimuth and a finite length. Otherwise it returns
            // infinity, which Load treats as no gradient to show.
            if (this.initialPoint != null && incomingAzimuth != null && length != double.PositiveInfinity)
            {
                CPClothoidParam radParameter = new CPClothoidParam(ClothoidParamType.R, this.Radius);
                CPClothoidParam lenParameter = new CPClothoidParam(ClothoidParamType.L, this.Length);
                CPClothoid clothoid = null;

                ClothoidSense clotSense = this.curveSense == CurveHSense.Right ? ClothoidSense.Right : ClothoidSense.Left;

                CPPoint3D finalPoint = null;
                // For an incoming spiral the slope is measured to the clothoid's EndPoint.
                // Otherwise the clothoid comes from CreateOutgoingClothoid and the slope is
                // measured to its StartPoint.
                if (this.clotType == ClothoidType.Incoming)
                {
                    clothoid = new CPClothoid(this.initialPoint, this.incomingAzimuth,
                        radParameter, lenParameter, this.clotType, clotSense);
                    finalPoint = clothoid.EndPoint;
                }
                else
                {
                    // The square root of radius times length is passed on, e.g. radius 400 and
                    // length 100 give 200.
                    double L = Math.Sqrt(this.Radius * length);
                    clothoid = CPClothoid.CreateOutgoingClothoid(this.initialPoint, this.incomingAzimuth, clotSense, this.Radius, L);
                    finalPoint = clothoid.StartPoint;
                }

                if (this.triangularMesh != null)
                    finalPoint.Z = this.triangularMesh.InterpolateZ(finalPoint.X, finalPoint.Y);

                // This is the rise over the length in percent, e.g. a 2 m climb over 100 m gives
                // 2, and a drop gives a negative value. Without a mesh, the end Z is whatever the
                // clothoid provides.
                return (finalPoint.Z - this.initialPoint.Z) / length * 100;
            }
            return double.PositiveInfinity;
        }

        private void UpdateParameterAndSpeed ()
        {
            // This runs only when both boxes have text. When either box is empty, or either value
            // stays infinite, the labels keep their previous text.
            if (this.editRadius.Text.Trim().Length > 0 && this.editLength.Text.Trim().Length > 0)
            {
                // Text the box formatted with its unit, such as "400.000 m", gives the box's value.
                double auxRadius, auxLength;
                if (!double.TryParse(this.editRadius.Text.Trim(), out auxRadius))
                    auxRadius = this.editRadius.RealValue;
                if (!double.TryParse(this.editLength.Text.Trim(), out auxLength))
                    auxLength = this.editLength.RealValue;
                // A box that fails to parse and whose RealValue is infinity stops the update here.
                if (double.IsInfinity(auxRadius) || double.IsInfinity(auxLength))
                    return;
                // Worked case: radius 400 and length 100 give 40000 × 46.656 = 1,866,240. The cube
                // roots of 559,872 and 1,119,744 are about 82.4 and 103.8, and the int cast
                // truncates them to 82 and 103.
                double curveF = auxRadius * auxLength * 46.656;
                int minSpeed = (int)Math.Pow((curveF * 0.3), 1.0 / 3.0);
                int maxSpeed = (int)Math.Pow((curveF * 0.6), 1.0 / 3.0);

                // The parameter is the square root of radius times length, 200 in the case above,
                // formatted by CPFormatter with 3.
                this.labelParameterVal.Text = CPFormatter.FormatValue(Math.Sqrt(auxRadius * auxLength), 3);
                this.labelSpeedLimits.Text = string.Format(DlgSpiralDataStrings.String1, minSpeed.ToString(), maxSpeed.ToString());
            }
        }

        /// <summary>
        /// Both boxes recompute the labels on every change of their text.
        /// </summary>
        private void editRadius_TextChanged(object sender, EventArgs e)
        {
            UpdateParameterAndSpeed();
        }

        private void editLength_TextChanged(object sender, EventArgs e)
        {
            UpdateParameterAndSpeed();
        }
    }
}
