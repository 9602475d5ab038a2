/*
 * Checks the misclosure of a chain of survey coordinates whose first and last points share a name,
 * shows it against project tolerances, and on OK spreads the correction along the chain. The
 * constructor runs a fixed sequence: ValidateCoordinates checks the points and also accumulates
 * leg distances and perimeters, CalculateFormData turns the start-to-end offset into errors,
 * FillCoordinateAdjustmentForm displays them, and the two tolerance validators colour the
 * tolerance boxes. These steps share state through fields, so their order matters. OnOK confirms
 * the tolerances and calls PerformCoordinateAdjustment, which shifts every point after the first
 * in proportion to cumulative 3D distance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SysaNix;
using CPControls;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;
using CPGraphic;
using CPGraphic.Document;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI;
using Janus.Windows.UI.Tab;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using System.Drawing;

namespace Bentley.topoGRAPH.Dialogs.Coordinates
{
    /// <summary>
    /// Reuses the name, author, date and description controls of DlgNewDocument, which
    /// InitializeComponent lays out, and adds one tab page for the start and end points and another
    /// for errors and tolerances.
    /// </summary>
    public class DlgCoordinateAdjustment : DlgNewDocument
    {
        #region Attributes

        /// <summary>
        /// Set by the constructor when ValidateCoordinates fails; the Load handler reads it to
        /// cancel the dialog.
        /// </summary>
        private bool invalidCoordinatesDetected;

        /// <summary>
        /// Stays true until the constructor has computed the errors, so ValueChanged handlers fired
        /// while tolerances are first written don't validate against errors that are still zero.
        /// </summary>
        private bool isLoading = true;

        private CPCoordinateCollection coordinatePoints;

        private CPCoordinate startCoordinate;

        private CPCoordinate endCoordinate;

        /// <summary>
        /// Number of legs, one less than the number of points that passed validation; for example,
        /// five points give four sides.
        /// </summary>
        private int numberOfSides;

        /// <summary>
        /// Sum of the horizontal leg lengths; it is only accumulated, never reset, so
        /// ValidateCoordinates must run once per instance.
        /// </summary>
        private double perimeter2D;

        /// <summary>
        /// Sum of the 3D leg lengths; it is the divisor for every relative error and for the
        /// per-meter corrections.
        /// </summary>
        private double perimeter3D;

        /// <summary>
        /// Entry i holds the 3D length of the leg from point i to point i+1, so the entries add up
        /// to perimeter3D.
        /// </summary>
        private List<double> absoluteDistances = new List<double>();

        /// <summary>
        /// Misclosures (end minus start) in north (Y), east (X), horizontal total and height,
        /// filled by CalculateFormData.
        /// </summary>
        private double errorNorth;

        private double errorEast;

        private double errorTotal;

        private double errorAltimetrical;

        /// <summary>
        /// Height misclosure scaled by 1,000,000 over the perimeter, shown in a box formatted as
        /// mm/Km.
        /// </summary>
        private double errorRelativeAltimetrical;

        /// <summary>
        /// Ratio of perimeter to horizontal misclosure, truncated to a whole number, or positive
        /// infinity when the misclosure is zero.
        /// </summary>
        private double errorRelativeLinear;

        /// <summary>
        /// Copies of the tolerance boxes, set from project settings and again whenever a box loses
        /// focus.
        /// </summary>
        private double? toleranceAltimetrical = null;

        private double? toleranceLinear = null;

        /// <summary>
        /// True only after PerformCoordinateAdjustment has run; OnOK sets it false when start and
        /// end coincide.
        /// </summary>
        public bool coordinateAdjustmentPerformed = false;

        /// <summary>
        /// Set when the document holds no coordinates; the constructor then returns before any
        /// other field is filled.
        /// </summary>
        public bool InitializationAborted = false;

        #endregion

        #region Properties

        public CPGraphDocCoordinates CoordinatesDoc
        {
            // A C# cast, so it throws InvalidCastException when GraphDoc holds a document of
            // another type.
            get { return (CPGraphDocCoordinates)this.GraphDoc; }
        }

        public CPGraphDoc GraphDoc { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The empty name and the flag passed to the base come from the caller's use of
        /// DlgNewDocument; only the coordinate logic below is specific to this dialog.
        /// </summary>
        public DlgCoordinateAdjustment(CPGraphDoc doc, string projectFolder, List<string> existingDocs)
            : base(string.Empty, doc, projectFolder, existingDocs, string.Empty, true)
        {
            this.InitializeComponent();

            this.GraphDoc = doc;

            // Get the coordinate points of the document
            this.coordinatePoints = this.CoordinatesDoc.CoordinatePoints;

            // Abort initialization if there are no coordinates.
            if (this.coordinatePoints.Count == 0)
            {
                // Only the flag and the warning are set here; start, end and all computed fields
                // stay at their defaults.
                this.InitializationAborted = true;
                CPUserMessage.ShowWarning(DlgCoordinateAdjustmentStrings.BlankCoordinateItemMessage, DlgCoordinateAdjustmentStrings.BlankCoordinateItemMessageTitle, null, MessageBoxButtons.OK);
                return;
            }

            // Define start and end coordinates
            this.startCoordinate = this.coordinatePoints[0];
            // The last point must close the chain; ValidateCoordinates checks that it has the same
            // numeric name as the first.
            this.endCoordinate = this.coordinatePoints[this.coordinatePoints.Count - 1];

            // Return if invalid coordinates were detected
            if (!this.ValidateCoordinates())
            {
                // Load reads this flag, because the dialog can't close itself from inside the
                // constructor.
                this.invalidCoordinatesDetected = true;
                return;
            }

            this.ReadTolerancesFromProjectSettings();

            // Must follow ValidateCoordinates, which supplies perimeter3D, and come before
            // FillCoordinateAdjustmentForm, which displays the results.
            this.CalculateFormData();

            this.FillCoordinateAdjustmentForm();

            // Runs the validators once explicitly, because isLoading has kept the ValueChanged
            // handlers from doing it so far.
            this.ValidateAltimetricalTolerance();

            this.ValidateLinearTolerance();

            this.isLoading = false;
        }

        #endregion

        #region Methods

        #region Events

        private void DlgCoordinateAdjustment_Load(object sender, EventArgs e)
        {
            // For a modal dialog, setting DialogResult during Load closes it at once as cancelled.
            if (this.invalidCoordinatesDetected)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Loops through the coordinates to ensure that they are valid.
        /// Valid coordinates must have a name, an integer as name and a valid X, Y, and Z value.
        /// The first and last coordinate must also have the same name.
        /// </summary>
        /// <returns>True if the coordinates are valid, False if otherwise.</returns>
        private bool ValidateCoordinates()
        {
            // On success num ends at Count, so sides = Count - 1; after a break it is the 1-based
            // index of the bad point.
            bool valid = true;
            int num = 0;
            string invalidCoordinateMessage = string.Empty;
            bool nameIsNumber = true;

            for (int iCoordinate = 0; iCoordinate < this.coordinatePoints.Count; iCoordinate++)
            {
                CPCoordinate currentCoor = this.coordinatePoints[iCoordinate];

                num = iCoordinate + 1;
                // Validate data
                if (currentCoor.Name == string.Empty || currentCoor.X == null || currentCoor.Y == null || currentCoor.Z == null)
                {
                    // nameIsNumber is cleared so the start and end name check below, which
                    // converts names with Convert.ToInt32, is skipped.
                    valid = false;
                    nameIsNumber = false;
                    invalidCoordinateMessage = string.Format(DlgCoordinateAdjustmentStrings.InvalidCoordinate, num);
                    break;
                }

                int tempValue;
                if (!int.TryParse(currentCoor.Name, out tempValue))
                {
                    valid = false;
                    nameIsNumber = false;
                    invalidCoordinateMessage = string.Format(DlgCoordinateAdjustmentStrings.NameMustBeNumber, num);
                    break;
                }

                // Calculate perimeters and distances
                if (iCoordinate > 0)
                {
                    // Horizontal length uses only X and Y of the current point against the
                    // previous point, and the 3D length uses the full points.
                    double distance2D = this.coordinatePoints[iCoordinate - 1].Point.GetDistance(new CPPoint2D(this.coordinatePoints[iCoordinate].X.Value, this.coordinatePoints[iCoordinate].Y.Value));
                    double distance3D = this.coordinatePoints[iCoordinate - 1].Point.GetDistance3D(this.coordinatePoints[iCoordinate].Point);

                    this.absoluteDistances.Add(distance3D);

                    this.perimeter2D += distance2D;
                    this.perimeter3D += distance3D;
                }
            }

            if (nameIsNumber)
            {
                // Names are compared as integers, so "01" and "1" count as the same point.
                if (Convert.ToInt32(this.endCoordinate.Name) != Convert.ToInt32(this.startCoordinate.Name))
                {
                    valid = false;
                    invalidCoordinateMessage = DlgCoordinateAdjustmentStrings.StartAndEndCoordinatesMustHaveSameName;
                }
            }

            if (!valid)
            {
                // Only one message is shown: the first failing point, or the start and end
                // mismatch when every point passed.
                CPUserMessage.ShowError(invalidCoordinateMessage, string.Empty, null, MessageBoxButtons.OK);
            }

            this.numberOfSides = num - 1;

            return valid;
        }

        /// <summary>
        /// Fills all the form fields with the collected data.
        /// </summary>
        private void FillCoordinateAdjustmentForm()
        {
            this.editStartPoint.Value = this.startCoordinate.Name;
            this.editStartNorth.Value = this.startCoordinate.Y;
            this.editStartEast.Value = this.startCoordinate.X;
            this.editStartElevation.Value = this.startCoordinate.Z;

            this.editEndPoint.Value = this.endCoordinate.Name;
            this.editEndNorth.Value = this.endCoordinate.Y;
            this.editEndEast.Value = this.endCoordinate.X;
            this.editEndElevation.Value = this.endCoordinate.Z;

            this.editSides.Value = this.numberOfSides;
            this.editPerimeter.Value = this.perimeter3D;

            this.editErrorNorth.Value = this.errorNorth;
            this.editErrorEast.Value = this.errorEast;
            this.editErrorAltimetrical.Value = this.errorAltimetrical;
            this.editErrorTotal.Value =  this.errorTotal;

            // When start and end coincide there is no misclosure, so the relative boxes are
            // cleared instead of showing zero or infinity.
            if (startCoordinate.Point.GetDistance3D(endCoordinate.Point) > 0)
            {
                this.editErrorRelativeLinear.Value = this.errorRelativeLinear;
                this.editErrorRelativeAltimetrical.Value = this.errorRelativeAltimetrical;
            }
            else
            {
                this.editErrorRelativeLinear.Value = null;
                this.editErrorRelativeAltimetrical.Value = null;
            }
        }

        /// <summary>
        /// Reapplies the project-setting tolerances to both boxes, replacing whatever the user
        /// typed.
        /// </summary>
        private void buttonRestoreDefaults_Click(object sender, EventArgs e)
        {
            this.ReadTolerancesFromProjectSettings();
        }

        /// <summary>
        /// Reads the tolerances selected in the project's settings.
        /// </summary>
        private void ReadTolerancesFromProjectSettings()
        {
            // Both values come from the traverse settings of the project that owns this
            // coordinates document.
            this.toleranceAltimetrical = this.CoordinatesDoc.CurrentProjectDoc.Settings.SurveyingSettings.TraverseSettings.HeightTolerance;
            this.toleranceLinear = this.CoordinatesDoc.CurrentProjectDoc.Settings.SurveyingSettings.TraverseSettings.LinearRelativeTolerance;


            this.editToleranceAltimetrical.Value = toleranceAltimetrical;
            this.editToleranceLinear.Value = toleranceLinear;
        }

        /// <summary>
        /// Calculate missing form data.
        /// </summary>
        private void CalculateFormData()
        {
            // Y is treated as north and X as east, matching the display in
            // FillCoordinateAdjustmentForm. Example: start (1000, 2000, 100), end (1000.03,
            // 2000.04, 100.02) gives north 0.04, east 0.03, total 0.05 and height 0.02.
            this.errorNorth = endCoordinate.Y.Value - startCoordinate.Y.Value;
            this.errorEast = endCoordinate.X.Value - startCoordinate.X.Value;
            this.errorTotal = Math.Sqrt(Math.Pow(this.errorNorth, 2) + Math.Pow(this.errorEast, 2));

            this.errorAltimetrical = endCoordinate.Z.Value - startCoordinate.Z.Value;

            // With perimeter3D = 500 and a height error of 0.02, this gives 0.02 * 1000000 / 500 =
            // 40.
            this.errorRelativeAltimetrical = this.errorAltimetrical * 1000000 / this.perimeter3D;
            // With perimeter3D = 500 and total 0.05, this gives (long)(500 / 0.05) = 10000, so the
            // accuracy reads as 1 in 10000; a zero total gives infinity rather than dividing by
            // zero.
            this.errorRelativeLinear = this.errorTotal > 0 ? (long)(this.perimeter3D / this.errorTotal) : double.PositiveInfinity;
        }

        /// <summary>
        /// Adds no checks of its own; validation is left entirely to the base dialog.
        /// </summary>
        protected override bool ValidateControls()
        {
            if (!base.ValidateControls())
            {
                return false;
            }

            return true;
        }

        protected override bool OnOK()
        {
            // The base dialog's checks run first; a false result keeps the dialog open before any
            // coordinate is touched.
            if (!base.OnOK())
            {
                return false;
            }

            if (startCoordinate.Point.GetDistance3D(endCoordinate.Point) == 0)
            {
                // A zero start-to-end distance means nothing to correct; OK still succeeds, but no
                // point is changed.
                CPUserMessage.ShowWarning(DlgCoordinateAdjustmentStrings.NoNeedForCoordinateAdjustment, DlgCoordinateAdjustmentStrings.StartAndEndCoordinatesAreIdentical,null , MessageBoxButtons.OK);
                this.coordinateAdjustmentPerformed = false;
                return true;
            }

            if (!this.ValidateAltimetricalTolerance())
            {
                // Exceeding a tolerance doesn't block the adjustment: Yes goes on, and No returns
                // false so the dialog stays open.
                if (CPUserMessage.ShowWarning(DlgCoordinateAdjustmentStrings.AltimetricalErrorMessageBox, DlgCoordinateAdjustmentStrings.AltimetricalErrorMessageBoxTitle, null, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return false;
                }
            }

            if (!this.ValidateLinearTolerance())
            {
                if (CPUserMessage.ShowWarning(DlgCoordinateAdjustmentStrings.LinearErrorMessageBox, DlgCoordinateAdjustmentStrings.LinearErrorMessageBoxTitle, null, MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return false;
                }
            }

            // Reached only after every check has passed or been accepted, so the points change
            // only when OK succeeds.
            this.PerformCoordinateAdjustment();

            return true;
        }

        /// <summary>
        /// Performs the coordinate adjustment to all of the coordinates referenced in the file.
        /// </summary>
        private void PerformCoordinateAdjustment()
        {
            // Corrections per meter of travel, negated so they cancel the misclosure. Example:
            // errorEast 0.03 over 500 m gives -0.00006 per meter.
            double distancePerMeterEast = -this.errorEast / this.perimeter3D;
            double distancePerMeterNorth = -this.errorNorth / this.perimeter3D;
            double distancePerMeterAltimetrical = -this.errorAltimetrical / this.perimeter3D;

            double additionalX = 0;

            double additionalY = 0;

            double additionalZ = 0;

            // Apply corrections
            for (int iCoordinate = 1; iCoordinate < this.coordinatePoints.Count; iCoordinate++)
            {
                CPPoint3D currentPoint = this.coordinatePoints[iCoordinate].Point;

                // A first leg of 100 m gives 100 * -0.00006 = -0.006 east. Because the leg lengths
                // add up to perimeter3D, the last point receives the full -0.03 and lands back on
                // the start.
                double currentAdditionalX = absoluteDistances[iCoordinate - 1] * distancePerMeterEast;
                double currentAdditionalY = absoluteDistances[iCoordinate - 1] * distancePerMeterNorth;
                double currentAdditionalZ = absoluteDistances[iCoordinate - 1] * distancePerMeterAltimetrical;

                additionalX += currentAdditionalX;
                additionalY += currentAdditionalY;
                additionalZ += currentAdditionalZ;
                
                // Corrections are written through the Point property of each coordinate in the
                // collection.
                currentPoint.X += additionalX;
                currentPoint.Y += additionalY;
                currentPoint.Z += additionalZ;
            }

            this.coordinateAdjustmentPerformed = true;
        }

        private void editToleranceAltimetrical_Leave(object sender, EventArgs e)
        {
            // Keeps the field in step with what the user typed; the validators read the box
            // itself, not this field.
            this.toleranceAltimetrical = this.editToleranceAltimetrical.RealValue;
        }

        private void editToleranceLinear_Leave(object sender, EventArgs e)
        {
            this.toleranceLinear = this.editToleranceLinear.RealValue;
        }

        private void editToleranceAltimetrical_ValueChanged(object sender, EventArgs e)
        {
            // Recolours the tolerance box as the user types, but only after the constructor has
            // computed the errors.
            if (!this.isLoading)
            {
                this.ValidateAltimetricalTolerance();
            }
        }

        private void editToleranceLinear_ValueChanged(object sender, EventArgs e)
        {
            if (!this.isLoading)
            {
                this.ValidateLinearTolerance();
            }
        }

        /// <summary>
        /// Validates the linear tollerance against the linear error.
        /// </summary>
        /// <returns>True if the linear tollerance is less than or equal to the linear error, False if otherwise.</returns>
        private bool ValidateLinearTolerance()
        {
            bool ret = true;
            // An untouched box keeps the positive-infinity RealValue from InitializeComponent,
            // which the check below treats as no tolerance.
            double? linearTol = this.editToleranceLinear.RealValue;

            if (linearTol.Value != double.PositiveInfinity)
            {
                // A larger ratio is better. With an error ratio of 10000, a tolerance of 5000
                // passes and 20000 fails. A zero misclosure gives an infinite ratio and always
                // passes.
                if (this.errorRelativeLinear != double.PositiveInfinity && this.errorRelativeLinear < linearTol.Value)
                {
                    ret = false;
                    this.editToleranceLinear.ForeColor = Color.Red;
                }
                else
                {
                    this.editToleranceLinear.ForeColor = Color.Black;
                }
            }

            return ret;
        }

        /// <summary>
        /// Validates the altimetrical tollerance against the altimetrical error.
        /// </summary>
        /// <returns>True if the altimetrical error is within the maximum error allowed by the altimetrical tolerance, False if otherwise.</returns>
        private bool ValidateAltimetricalTolerance()
        {
            bool ret = true;
            // As with the linear check, a positive-infinity value skips the test, returns true and
            // leaves the box colour as it was.
            double? altmetricalTol = this.editToleranceAltimetrical.RealValue;

            if (altmetricalTol.Value != double.PositiveInfinity)
            {
                // Allowed error grows with the square root of the perimeter. Example: perimeter
                // 500 and tolerance 20 give sqrt(0.5) * 0.02 ≈ 0.0141, so a height error of 0.02
                // fails and the box turns red.
                double maxAltimetricalError = (Math.Sqrt(this.perimeter3D / 1000)) * (altmetricalTol.Value / 1000);
                if (this.errorAltimetrical != double.PositiveInfinity && Math.Abs(this.errorAltimetrical) > Math.Abs(maxAltimetricalError))
                {
                    ret = false;
                    this.editToleranceAltimetrical.ForeColor = Color.Red;
                }
                else
                {
                    this.editToleranceAltimetrical.ForeColor = Color.Black;
                }
            }

            return ret;
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before letting the base form release its
            // own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Controls created by InitializeComponent. Only the edit boxes are read or written by the
        /// logic above; labels and group boxes are layout only.
        /// </summary>
        private UIGroupBox uiGroupBox1;
        private UITab tabControl;
        private CPNumericEditBox editPerimeter;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private UIGroupBox uiGroupBox3;
        private CPNumericEditBox editEndElevation;
        private CPNumericEditBox editEndEast;
        private CPNumericEditBox editEndNorth;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private UIGroupBox uiGroupBox2;
        private CPNumericEditBox editStartElevation;
        private CPNumericEditBox editStartEast;
        private CPNumericEditBox editStartNorth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private UITabPage pageHorizontal;
        private UITabPage pageStakeout;
        private UIGroupBox uiGroupBox6;
        /// <summary>
        /// The two tolerance boxes are the only edit boxes not set ReadOnly in InitializeComponent,
        /// and their ValueChanged and Leave events are wired there.
        /// </summary>
        private CPNumericEditBox editToleranceLinear;
        private CPNumericEditBox editToleranceAltimetrical;
        private System.Windows.Forms.Label lblTolUnit;
        private UIGroupBox uiGroupBox4;
        private CPNumericEditBox editErrorRelativeAltimetrical;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label18;
        private CPNumericEditBox editErrorRelativeLinear;
        private UIGroupBox uiGroupBox5;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private CPNumericEditBox editErrorTotal;
        private CPNumericEditBox editErrorAltimetrical;
        private CPNumericEditBox editErrorEast;
        private CPNumericEditBox editErrorNorth;
        private UIButton buttonRestoreDefaults;
        private CPNumericEditBox editSides;
        private CPNumericEditBox editEndPoint;
        private CPNumericEditBox editStartPoint;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCoordinateAdjustment));
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.tabControl = new Janus.Windows.UI.Tab.UITab();
            this.pageHorizontal = new Janus.Windows.UI.Tab.UITabPage();
            this.editSides = new CPControls.CPNumericEditBox();
            this.editPerimeter = new CPControls.CPNumericEditBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.editEndPoint = new CPControls.CPNumericEditBox();
            this.editEndElevation = new CPControls.CPNumericEditBox();
            this.editEndEast = new CPControls.CPNumericEditBox();
            this.editEndNorth = new CPControls.CPNumericEditBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.editStartPoint = new CPControls.CPNumericEditBox();
            this.editStartElevation = new CPControls.CPNumericEditBox();
            this.editStartEast = new CPControls.CPNumericEditBox();
            this.editStartNorth = new CPControls.CPNumericEditBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pageStakeout = new Janus.Windows.UI.Tab.UITabPage();
            this.uiGroupBox6 = new Janus.Windows.EditControls.UIGroupBox();
            this.editToleranceLinear = new CPControls.CPNumericEditBox();
            this.editToleranceAltimetrical = new CPControls.CPNumericEditBox();
            this.lblTolUnit = new System.Windows.Forms.Label();
            this.buttonRestoreDefaults = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.editErrorRelativeAltimetrical = new CPControls.CPNumericEditBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.editErrorRelativeLinear = new CPControls.CPNumericEditBox();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.editErrorTotal = new CPControls.CPNumericEditBox();
            this.editErrorAltimetrical = new CPControls.CPNumericEditBox();
            this.editErrorEast = new CPControls.CPNumericEditBox();
            this.editErrorNorth = new CPControls.CPNumericEditBox();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.pageHorizontal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            this.pageStakeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox6)).BeginInit();
            this.uiGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // calendarDate
            // 
            resources.ApplyResources(this.calendarDate, "calendarDate");
            // 
            // calendarDate.DropDownCalendar
            // 
            this.calendarDate.DropDownCalendar.AccessibleDescription = resources.GetString("calendarDate.DropDownCalendar.AccessibleDescription");
            this.calendarDate.DropDownCalendar.AccessibleName = resources.GetString("calendarDate.DropDownCalendar.AccessibleName");
            this.calendarDate.DropDownCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarDate.DropDownCalendar.Anchor")));
            this.calendarDate.DropDownCalendar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImage")));
            this.calendarDate.DropDownCalendar.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("calendarDate.DropDownCalendar.BackgroundImageLayout")));
            this.calendarDate.DropDownCalendar.DayOfWeekAbbreviation = ((Janus.Windows.CalendarCombo.DayOfWeekAbbreviation)(resources.GetObject("calendarDate.DropDownCalendar.DayOfWeekAbbreviation")));
            this.calendarDate.DropDownCalendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarDate.DropDownCalendar.Dock")));
            this.calendarDate.DropDownCalendar.FirstDayOfWeek = ((Janus.Windows.CalendarCombo.CalendarDayOfWeek)(resources.GetObject("calendarDate.DropDownCalendar.FirstDayOfWeek")));
            this.calendarDate.DropDownCalendar.Font = ((System.Drawing.Font)(resources.GetObject("calendarDate.DropDownCalendar.Font")));
            this.calendarDate.DropDownCalendar.HeaderFormat = resources.GetString("calendarDate.DropDownCalendar.HeaderFormat");
            this.calendarDate.DropDownCalendar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarDate.DropDownCalendar.ImeMode")));
            this.calendarDate.DropDownCalendar.MaximumSize = ((System.Drawing.Size)(resources.GetObject("calendarDate.DropDownCalendar.MaximumSize")));
            this.calendarDate.DropDownCalendar.OfficeColorScheme = Janus.Windows.CalendarCombo.OfficeColorScheme.Gray;
            this.calendarDate.DropDownCalendar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarDate.DropDownCalendar.RightToLeft")));
            this.calendarDate.DropDownCalendar.Visible = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.Visible")));
            this.calendarDate.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.calendarDate.DropDownCalendar.WeekNumbers = ((bool)(resources.GetObject("calendarDate.DropDownCalendar.WeekNumbers")));
            this.calendarDate.DropDownCalendar.WeekRule = ((System.Globalization.CalendarWeekRule)(resources.GetObject("calendarDate.DropDownCalendar.WeekRule")));
            this.calendarDate.Value = new System.DateTime(2014, 5, 21, 0, 0, 0, 0);
            // 
            // editDescription
            // 
            resources.ApplyResources(this.editDescription, "editDescription");
            // 
            // labelDate
            // 
            resources.ApplyResources(this.labelDate, "labelDate");
            // 
            // labelAuthor
            // 
            resources.ApplyResources(this.labelAuthor, "labelAuthor");
            // 
            // editAuthor
            // 
            resources.ApplyResources(this.editAuthor, "editAuthor");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            // 
            // labelSectionName
            // 
            resources.ApplyResources(this.labelSectionName, "labelSectionName");
            // 
            // editName
            // 
            resources.ApplyResources(this.editName, "editName");
            // 
            // lblAlert
            // 
            resources.ApplyResources(this.lblAlert, "lblAlert");
            // 
            // uiGroupBox1
            // 
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox1.TextAlignment = Janus.Windows.EditControls.TextAlignment.Far;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.BackColor = System.Drawing.SystemColors.Control;
            this.tabControl.Name = "tabControl";
            this.tabControl.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.tabControl.PageBorder = Janus.Windows.UI.Tab.PageBorder.Custom;
            this.tabControl.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.pageHorizontal,
            this.pageStakeout});
            this.tabControl.TabsStateStyles.FormatStyle.BackColor = System.Drawing.SystemColors.Control;
            this.tabControl.TabsStateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.Transparent;
            this.tabControl.UseThemes = false;
            // 
            // pageHorizontal
            // 
            resources.ApplyResources(this.pageHorizontal, "pageHorizontal");
            this.pageHorizontal.Controls.Add(this.editSides);
            this.pageHorizontal.Controls.Add(this.editPerimeter);
            this.pageHorizontal.Controls.Add(this.label14);
            this.pageHorizontal.Controls.Add(this.label15);
            this.pageHorizontal.Controls.Add(this.uiGroupBox3);
            this.pageHorizontal.Controls.Add(this.uiGroupBox2);
            this.pageHorizontal.Name = "pageHorizontal";
            this.pageHorizontal.TabStop = true;
            // 
            // editSides
            // 
            resources.ApplyResources(this.editSides, "editSides");
            this.editSides.DecimalDigits = 0;
            this.editSides.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editSides.FormatString = "0";
            this.editSides.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editSides.Name = "editSides";
            this.editSides.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editSides.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editSides.ReadOnly = true;
            this.editSides.RealValue = double.PositiveInfinity;
            this.editSides.ShowUnit = true;
            this.editSides.Value = null;
            this.editSides.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editSides.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editPerimeter
            // 
            resources.ApplyResources(this.editPerimeter, "editPerimeter");
            this.editPerimeter.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editPerimeter.DecimalDigits = 2;
            this.editPerimeter.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editPerimeter.FormatString = "0.0000 m";
            this.editPerimeter.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editPerimeter.Name = "editPerimeter";
            this.editPerimeter.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editPerimeter.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editPerimeter.ReadOnly = true;
            this.editPerimeter.RealValue = double.PositiveInfinity;
            this.editPerimeter.ShowUnit = true;
            this.editPerimeter.Value = null;
            this.editPerimeter.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editPerimeter.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // uiGroupBox3
            // 
            resources.ApplyResources(this.uiGroupBox3, "uiGroupBox3");
            this.uiGroupBox3.Controls.Add(this.editEndPoint);
            this.uiGroupBox3.Controls.Add(this.editEndElevation);
            this.uiGroupBox3.Controls.Add(this.editEndEast);
            this.uiGroupBox3.Controls.Add(this.editEndNorth);
            this.uiGroupBox3.Controls.Add(this.label10);
            this.uiGroupBox3.Controls.Add(this.label11);
            this.uiGroupBox3.Controls.Add(this.label12);
            this.uiGroupBox3.Controls.Add(this.label13);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editEndPoint
            // 
            resources.ApplyResources(this.editEndPoint, "editEndPoint");
            this.editEndPoint.DecimalDigits = 0;
            this.editEndPoint.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEndPoint.FormatString = "0";
            this.editEndPoint.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEndPoint.Name = "editEndPoint";
            this.editEndPoint.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editEndPoint.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editEndPoint.ReadOnly = true;
            this.editEndPoint.RealValue = double.PositiveInfinity;
            this.editEndPoint.ShowUnit = true;
            this.editEndPoint.Value = null;
            this.editEndPoint.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEndPoint.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editEndElevation
            // 
            resources.ApplyResources(this.editEndElevation, "editEndElevation");
            this.editEndElevation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editEndElevation.DecimalDigits = 2;
            this.editEndElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEndElevation.FormatString = "0.0000 m";
            this.editEndElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEndElevation.Name = "editEndElevation";
            this.editEndElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editEndElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editEndElevation.ReadOnly = true;
            this.editEndElevation.RealValue = double.PositiveInfinity;
            this.editEndElevation.ShowUnit = true;
            this.editEndElevation.Value = null;
            this.editEndElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEndElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editEndEast
            // 
            resources.ApplyResources(this.editEndEast, "editEndEast");
            this.editEndEast.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editEndEast.DecimalDigits = 2;
            this.editEndEast.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEndEast.FormatString = "0.0000 m";
            this.editEndEast.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEndEast.Name = "editEndEast";
            this.editEndEast.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editEndEast.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editEndEast.ReadOnly = true;
            this.editEndEast.RealValue = double.PositiveInfinity;
            this.editEndEast.ShowUnit = true;
            this.editEndEast.Value = null;
            this.editEndEast.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEndEast.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editEndNorth
            // 
            resources.ApplyResources(this.editEndNorth, "editEndNorth");
            this.editEndNorth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editEndNorth.DecimalDigits = 2;
            this.editEndNorth.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editEndNorth.FormatString = "0.0000 m";
            this.editEndNorth.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editEndNorth.Name = "editEndNorth";
            this.editEndNorth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editEndNorth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editEndNorth.ReadOnly = true;
            this.editEndNorth.RealValue = double.PositiveInfinity;
            this.editEndNorth.ShowUnit = true;
            this.editEndNorth.Value = null;
            this.editEndNorth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editEndNorth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // uiGroupBox2
            // 
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox2.Controls.Add(this.editStartPoint);
            this.uiGroupBox2.Controls.Add(this.editStartElevation);
            this.uiGroupBox2.Controls.Add(this.editStartEast);
            this.uiGroupBox2.Controls.Add(this.editStartNorth);
            this.uiGroupBox2.Controls.Add(this.label1);
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Controls.Add(this.label2);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editStartPoint
            // 
            resources.ApplyResources(this.editStartPoint, "editStartPoint");
            this.editStartPoint.DecimalDigits = 0;
            this.editStartPoint.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editStartPoint.FormatString = "0";
            this.editStartPoint.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editStartPoint.Name = "editStartPoint";
            this.editStartPoint.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editStartPoint.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editStartPoint.ReadOnly = true;
            this.editStartPoint.RealValue = double.PositiveInfinity;
            this.editStartPoint.ShowUnit = true;
            this.editStartPoint.Value = null;
            this.editStartPoint.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editStartPoint.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editStartElevation
            // 
            resources.ApplyResources(this.editStartElevation, "editStartElevation");
            this.editStartElevation.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editStartElevation.DecimalDigits = 2;
            this.editStartElevation.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editStartElevation.FormatString = "0.0000 m";
            this.editStartElevation.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editStartElevation.Name = "editStartElevation";
            this.editStartElevation.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editStartElevation.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editStartElevation.ReadOnly = true;
            this.editStartElevation.RealValue = double.PositiveInfinity;
            this.editStartElevation.ShowUnit = true;
            this.editStartElevation.Value = null;
            this.editStartElevation.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editStartElevation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editStartEast
            // 
            resources.ApplyResources(this.editStartEast, "editStartEast");
            this.editStartEast.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editStartEast.DecimalDigits = 2;
            this.editStartEast.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editStartEast.FormatString = "0.0000 m";
            this.editStartEast.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editStartEast.Name = "editStartEast";
            this.editStartEast.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editStartEast.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editStartEast.ReadOnly = true;
            this.editStartEast.RealValue = double.PositiveInfinity;
            this.editStartEast.ShowUnit = true;
            this.editStartEast.Value = null;
            this.editStartEast.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editStartEast.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editStartNorth
            // 
            resources.ApplyResources(this.editStartNorth, "editStartNorth");
            this.editStartNorth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editStartNorth.DecimalDigits = 2;
            this.editStartNorth.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editStartNorth.FormatString = "0.0000 m";
            this.editStartNorth.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editStartNorth.Name = "editStartNorth";
            this.editStartNorth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editStartNorth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editStartNorth.ReadOnly = true;
            this.editStartNorth.RealValue = double.PositiveInfinity;
            this.editStartNorth.ShowUnit = true;
            this.editStartNorth.Value = null;
            this.editStartNorth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editStartNorth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // pageStakeout
            // 
            resources.ApplyResources(this.pageStakeout, "pageStakeout");
            this.pageStakeout.Controls.Add(this.uiGroupBox6);
            this.pageStakeout.Controls.Add(this.uiGroupBox4);
            this.pageStakeout.Controls.Add(this.uiGroupBox5);
            this.pageStakeout.Name = "pageStakeout";
            this.pageStakeout.TabStop = true;
            // 
            // uiGroupBox6
            // 
            resources.ApplyResources(this.uiGroupBox6, "uiGroupBox6");
            this.uiGroupBox6.Controls.Add(this.editToleranceLinear);
            this.uiGroupBox6.Controls.Add(this.editToleranceAltimetrical);
            this.uiGroupBox6.Controls.Add(this.lblTolUnit);
            this.uiGroupBox6.Controls.Add(this.buttonRestoreDefaults);
            this.uiGroupBox6.Name = "uiGroupBox6";
            this.uiGroupBox6.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox6.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editToleranceLinear
            // 
            resources.ApplyResources(this.editToleranceLinear, "editToleranceLinear");
            this.editToleranceLinear.DecimalDigits = 3;
            this.editToleranceLinear.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editToleranceLinear.FormatString = "0.000";
            this.editToleranceLinear.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editToleranceLinear.Name = "editToleranceLinear";
            this.editToleranceLinear.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editToleranceLinear.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editToleranceLinear.RealValue = double.PositiveInfinity;
            this.editToleranceLinear.ShowUnit = true;
            this.editToleranceLinear.Value = null;
            this.editToleranceLinear.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editToleranceLinear.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editToleranceLinear.ValueChanged += new System.EventHandler(this.editToleranceLinear_ValueChanged);
            this.editToleranceLinear.Leave += new System.EventHandler(this.editToleranceLinear_Leave);
            // 
            // editToleranceAltimetrical
            // 
            resources.ApplyResources(this.editToleranceAltimetrical, "editToleranceAltimetrical");
            this.editToleranceAltimetrical.DecimalDigits = 3;
            this.editToleranceAltimetrical.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editToleranceAltimetrical.FormatString = "0.000";
            this.editToleranceAltimetrical.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editToleranceAltimetrical.Name = "editToleranceAltimetrical";
            this.editToleranceAltimetrical.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editToleranceAltimetrical.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editToleranceAltimetrical.RealValue = double.PositiveInfinity;
            this.editToleranceAltimetrical.ShowUnit = true;
            this.editToleranceAltimetrical.Value = null;
            this.editToleranceAltimetrical.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editToleranceAltimetrical.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.editToleranceAltimetrical.ValueChanged += new System.EventHandler(this.editToleranceAltimetrical_ValueChanged);
            this.editToleranceAltimetrical.Leave += new System.EventHandler(this.editToleranceAltimetrical_Leave);
            // 
            // lblTolUnit
            // 
            resources.ApplyResources(this.lblTolUnit, "lblTolUnit");
            this.lblTolUnit.Name = "lblTolUnit";
            // 
            // buttonRestoreDefaults
            // 
            resources.ApplyResources(this.buttonRestoreDefaults, "buttonRestoreDefaults");
            this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
            this.buttonRestoreDefaults.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.buttonRestoreDefaults.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
            // 
            // uiGroupBox4
            // 
            resources.ApplyResources(this.uiGroupBox4, "uiGroupBox4");
            this.uiGroupBox4.Controls.Add(this.editErrorRelativeAltimetrical);
            this.uiGroupBox4.Controls.Add(this.label17);
            this.uiGroupBox4.Controls.Add(this.label6);
            this.uiGroupBox4.Controls.Add(this.label18);
            this.uiGroupBox4.Controls.Add(this.editErrorRelativeLinear);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // editErrorRelativeAltimetrical
            // 
            resources.ApplyResources(this.editErrorRelativeAltimetrical, "editErrorRelativeAltimetrical");
            this.editErrorRelativeAltimetrical.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editErrorRelativeAltimetrical.DecimalDigits = 2;
            this.editErrorRelativeAltimetrical.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editErrorRelativeAltimetrical.FormatString = "0.00000 mm/Km";
            this.editErrorRelativeAltimetrical.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editErrorRelativeAltimetrical.Name = "editErrorRelativeAltimetrical";
            this.editErrorRelativeAltimetrical.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editErrorRelativeAltimetrical.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editErrorRelativeAltimetrical.ReadOnly = true;
            this.editErrorRelativeAltimetrical.RealValue = double.PositiveInfinity;
            this.editErrorRelativeAltimetrical.ShowUnit = true;
            this.editErrorRelativeAltimetrical.Value = null;
            this.editErrorRelativeAltimetrical.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editErrorRelativeAltimetrical.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // editErrorRelativeLinear
            // 
            resources.ApplyResources(this.editErrorRelativeLinear, "editErrorRelativeLinear");
            this.editErrorRelativeLinear.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editErrorRelativeLinear.DecimalDigits = 2;
            this.editErrorRelativeLinear.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editErrorRelativeLinear.FormatString = "0 m";
            this.editErrorRelativeLinear.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editErrorRelativeLinear.Name = "editErrorRelativeLinear";
            this.editErrorRelativeLinear.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editErrorRelativeLinear.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editErrorRelativeLinear.ReadOnly = true;
            this.editErrorRelativeLinear.RealValue = double.PositiveInfinity;
            this.editErrorRelativeLinear.ShowUnit = true;
            this.editErrorRelativeLinear.Value = null;
            this.editErrorRelativeLinear.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editErrorRelativeLinear.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox5
            // 
            resources.ApplyResources(this.uiGroupBox5, "uiGroupBox5");
            this.uiGroupBox5.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox5.Controls.Add(this.label16);
            this.uiGroupBox5.Controls.Add(this.label9);
            this.uiGroupBox5.Controls.Add(this.label7);
            this.uiGroupBox5.Controls.Add(this.label5);
            this.uiGroupBox5.Controls.Add(this.editErrorTotal);
            this.uiGroupBox5.Controls.Add(this.editErrorAltimetrical);
            this.uiGroupBox5.Controls.Add(this.editErrorEast);
            this.uiGroupBox5.Controls.Add(this.editErrorNorth);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.OfficeColorScheme = Janus.Windows.UI.OfficeColorScheme.Gray;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // editErrorTotal
            // 
            resources.ApplyResources(this.editErrorTotal, "editErrorTotal");
            this.editErrorTotal.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editErrorTotal.DecimalDigits = 2;
            this.editErrorTotal.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editErrorTotal.FormatString = "0.0000 m";
            this.editErrorTotal.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editErrorTotal.Name = "editErrorTotal";
            this.editErrorTotal.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editErrorTotal.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editErrorTotal.ReadOnly = true;
            this.editErrorTotal.RealValue = double.PositiveInfinity;
            this.editErrorTotal.ShowUnit = true;
            this.editErrorTotal.Value = null;
            this.editErrorTotal.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editErrorTotal.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editErrorAltimetrical
            // 
            resources.ApplyResources(this.editErrorAltimetrical, "editErrorAltimetrical");
            this.editErrorAltimetrical.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editErrorAltimetrical.DecimalDigits = 2;
            this.editErrorAltimetrical.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editErrorAltimetrical.FormatString = "0.0000 m";
            this.editErrorAltimetrical.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editErrorAltimetrical.Name = "editErrorAltimetrical";
            this.editErrorAltimetrical.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editErrorAltimetrical.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editErrorAltimetrical.ReadOnly = true;
            this.editErrorAltimetrical.RealValue = double.PositiveInfinity;
            this.editErrorAltimetrical.ShowUnit = true;
            this.editErrorAltimetrical.Value = null;
            this.editErrorAltimetrical.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editErrorAltimetrical.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editErrorEast
            // 
            resources.ApplyResources(this.editErrorEast, "editErrorEast");
            this.editErrorEast.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editErrorEast.DecimalDigits = 2;
            this.editErrorEast.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editErrorEast.FormatString = "0.0000 m";
            this.editErrorEast.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editErrorEast.Name = "editErrorEast";
            this.editErrorEast.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editErrorEast.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editErrorEast.ReadOnly = true;
            this.editErrorEast.RealValue = double.PositiveInfinity;
            this.editErrorEast.ShowUnit = true;
            this.editErrorEast.Value = null;
            this.editErrorEast.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editErrorEast.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // editErrorNorth
            // 
            resources.ApplyResources(this.editErrorNorth, "editErrorNorth");
            this.editErrorNorth.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.editErrorNorth.DecimalDigits = 2;
            this.editErrorNorth.EditMode = Janus.Windows.GridEX.NumericEditMode.Decimal;
            this.editErrorNorth.FormatString = "0.0000 m";
            this.editErrorNorth.LinearUnit = SysaNix.MeasurementSystem.Metric;
            this.editErrorNorth.Name = "editErrorNorth";
            this.editErrorNorth.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.AllowNull;
            this.editErrorNorth.OfficeColorScheme = Janus.Windows.GridEX.OfficeColorScheme.Gray;
            this.editErrorNorth.ReadOnly = true;
            this.editErrorNorth.RealValue = double.PositiveInfinity;
            this.editErrorNorth.ShowUnit = true;
            this.editErrorNorth.Value = null;
            this.editErrorNorth.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.editErrorNorth.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // DlgCoordinateAdjustment
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.uiGroupBox1);
            this.Name = "DlgCoordinateAdjustment";
            this.Load += new System.EventHandler(this.DlgCoordinateAdjustment_Load);
            this.Controls.SetChildIndex(this.uiGroupBox1, 0);
            this.Controls.SetChildIndex(this.editName, 0);
            this.Controls.SetChildIndex(this.labelSectionName, 0);
            this.Controls.SetChildIndex(this.labelDescription, 0);
            this.Controls.SetChildIndex(this.buttonCancel, 0);
            this.Controls.SetChildIndex(this.buttonOk, 0);
            this.Controls.SetChildIndex(this.editAuthor, 0);
            this.Controls.SetChildIndex(this.labelAuthor, 0);
            this.Controls.SetChildIndex(this.labelDate, 0);
            this.Controls.SetChildIndex(this.editDescription, 0);
            this.Controls.SetChildIndex(this.calendarDate, 0);
            this.Controls.SetChildIndex(this.lblAlert, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.pageHorizontal.ResumeLayout(false);
            this.pageHorizontal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            this.pageStakeout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox6)).EndInit();
            this.uiGroupBox6.ResumeLayout(false);
            this.uiGroupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            this.uiGroupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
