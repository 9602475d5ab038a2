/*
 * Builds, sets up and runs the traverse wizard dialog, and fills its result grids. The grid
 * methods write one row per error kind into the columns Title2, Errors, Tolerances and Out, where
 * Out shows "X" when the value in ClosureError is worse than the one in ClosureTolerance.
 * PerformTraverseAdjustment picks either the conventional path (CalculateProjections, then
 * MakeAdjustment if distribution is checked) or a least-squares path once the reference data
 * passes validation. CalculateProjections must run before MakeAdjustment, because it fills each
 * point's DepartureDX and LatitudeDY and the two absolute sums that MakeAdjustment divides by. The
 * constructor and the Load handler prepare fieldbookDoc, traverseObj, the unit strings and the
 * edit controls that the other methods read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.Interop.MicroStationDGN;
using SysaNix;
using CPControls;
using TortaTix;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.GeoDatum;
using Bentley.topoGRAPH.Commands;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Tab;
using Geom2d = TortaTix.Point;
using GridEXColumn = Janus.Windows.GridEX.GridEXColumn;
using GridEXRow = Janus.Windows.GridEX.GridEXRow;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public partial class DlgTraverseWizard : DlgBasic.DlgParent
    {
        /// <summary>
        /// Rows are added in a fixed order: angular, linear, X or northing, Y or easting, relative,
        /// altimetrical, and only for ABNT Type3 also transversal and longitudinal. Across these
        /// rows, double.PositiveInfinity, or an invalid angle, means the value was not computed,
        /// and its cells are left blank.
        /// </summary>
        public void ShowAreaErrorTolerancesItens(CPGridEX gridResults)
        {
            // Clearing first means a repeated call replaces the rows instead of appending them.
            // ShowAbntErrors does not clear, so it has to be called after this method to add its
            // rows below these ones.
            gridResults.ClearItems();

            // Angular
            var row = gridResults.AddItem();
            // Each row's cell writes sit between BeginEdit and EndEdit, so the grid commits them
            // together.
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.Angular;
            if (ClosureError.AngularError.IsValid())
            {
                row.Cells["Errors"].Value = ClosureError.AngularError.ToString(Settings.AngularPrecision, Settings.AngularUnits);
                row.Cells["Tolerances"].Value = FormatAngularErrorTolerance();
                // The test uses the radian values, so the angular unit and precision chosen for
                // display have no effect on whether the row is flagged.
                row.Cells["Out"].Value = (ClosureError.AngularError.Radian > ClosureTolerance.AngularTolerance.Radian ? "X" : "");
            }
            else
            {
                row.Cells["Errors"].Value = "";
                row.Cells["Tolerances"].Value = "";
                row.Cells["Out"].Value = "";
            }

            row.EndEdit();

            // Linear
            row = gridResults.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.Linear;
            // Infinity here means no linear closure was computed, for example before an adjustment
            // has run.
            if (ClosureError.TotalLinearError != double.PositiveInfinity)
            {
                row.Cells["Errors"].Value = CPMath.Fix(ClosureError.TotalLinearError, Settings.LinearPrecision) + linearUnit;
            }
            else
            {
                row.Cells["Errors"].Value = "";
            }

            // Only ABNT traverses that are not Type3 have a single linear tolerance. In every
            // other case the new row's Tolerances and Out cells are never set.
            if (collectedToleranceData.UseAbnt && (collectedAbntData.Abnt.TraverseType != ABNTTraverseType.Type3))
            {
                row.Cells["Tolerances"].Value = FormatLinearErrorTolerance();
                row.Cells["Out"].Value = (ClosureError.TotalLinearError > ClosureTolerance.AbntLinearErrorTolerance ? "X" : "");
            }

            row.EndEdit();

            // X Axis
            row = gridResults.AddItem();
            row.BeginEdit();
            // With NEC notation, the first axis row is labelled Northing and shows the Y error,
            // and the next row shows the X error as Easting. With other notation, X comes first
            // and Y second.
            row.Cells["Title2"].Value = (Settings.AxisNotation == AxisNotation.NEC ? SurveyStringTable.Northing : SurveyStringTable.XAxis);
            var value = (Settings.AxisNotation == AxisNotation.NEC ? ClosureError.YLinearError : ClosureError.XLinearError);
            if (value != double.PositiveInfinity)
            {
                row.Cells["Errors"].Value = CPMath.Fix(value, Settings.CoordinatePrecision) + linearUnit;
            }
            else
            {
                row.Cells["Errors"].Value = "";
            }

            // No tolerance exists per axis, so these rows never get an "X".
            row.Cells["Tolerances"].Value = "";
            row.Cells["Out"].Value = "";
            row.EndEdit();

            // Y Axis
            row = gridResults.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = (Settings.AxisNotation == AxisNotation.NEC ? SurveyStringTable.Easting : SurveyStringTable.YAxis);
            value = (Settings.AxisNotation == AxisNotation.NEC ? ClosureError.XLinearError : ClosureError.YLinearError);
            if (value != double.PositiveInfinity)
            {
                row.Cells["Errors"].Value = CPMath.Fix(value, Settings.CoordinatePrecision) + linearUnit;
            }
            else
            {
                row.Cells["Errors"].Value = "";
            }

            row.Cells["Tolerances"].Value = "";
            row.Cells["Out"].Value = "";
            row.EndEdit();

            // Relative
            row = gridResults.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.RelativeLinear;
            // The relative error is shown as a ratio with 0 decimals. A value of 4999.6 shows as
            // "1:5000" followed by the unit string.
            if (ClosureError.RelativeLinearError != double.PositiveInfinity)
            {
                row.Cells["Errors"].Value = "1:" + CPMath.Fix(ClosureError.RelativeLinearError, 0) + linearUnit;
                if (ClosureTolerance.RelativeLinearTolerance != double.PositiveInfinity)
                {
                    row.Cells["Tolerances"].Value = "1:" + CPMath.Fix(ClosureTolerance.RelativeLinearTolerance, 0) + linearUnit;
                    // The comparison is reversed because a larger denominator means better
                    // precision. An error of 1:3000 against a tolerance of 1:5000 gives 3000 <
                    // 5000, so the row is flagged.
                    row.Cells["Out"].Value = (ClosureError.RelativeLinearError < ClosureTolerance.RelativeLinearTolerance ? "X" : "");
                }
                else
                {
                    row.Cells["Tolerances"].Value = "";
                    row.Cells["Out"].Value = "";
                }
            }
            else
            {
                row.Cells["Errors"].Value = "";
                row.Cells["Tolerances"].Value = "";
                row.Cells["Out"].Value = "";
            }

            row.EndEdit();

            // Altimetrical
            row = gridResults.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.Altimetrical;
            if (ClosureError.AltimetricalError != double.PositiveInfinity)
            {
                row.Cells["Errors"].Value = CPMath.Fix(ClosureError.AltimetricalError, Settings.ElevationPrecision) + linearUnit;
                row.Cells["Tolerances"].Value = FormatAltimetricalErrorTolerance();
                // The altimetrical error is signed, so its absolute value is tested. An error of
                // -0.03 against a tolerance of 0.02 gives 0.03 > 0.02 and is flagged.
                row.Cells["Out"].Value = (Math.Abs(ClosureError.AltimetricalError) > ClosureTolerance.AltimetricalTolerance ? "X" : "");
            }
            else
            {
                row.Cells["Errors"].Value = "";
                row.Cells["Tolerances"].Value = "";
                row.Cells["Out"].Value = "";
            }

            row.EndEdit();

            // Transversal
            if (collectedToleranceData.UseAbnt && (collectedAbntData.Abnt.TraverseType == ABNTTraverseType.Type3))
            {
                row = gridResults.AddItem();
                row.BeginEdit();
                row.Cells["Title2"].Value = SurveyStringTable.Transversal;
                if (ClosureError.AbntTransversalError != double.PositiveInfinity)
                {
                    row.Cells["Errors"].Value = CPMath.Fix(ClosureError.AbntTransversalError, Settings.LinearPrecision) + linearUnit;
                    row.Cells["Tolerances"].Value = CPMath.Fix(ClosureTolerance.AbntTransversalErrorTolerance, Settings.LinearPrecision) + linearUnit;
                    row.Cells["Out"].Value = (Math.Abs(ClosureError.AbntTransversalError) > ClosureTolerance.AbntTransversalErrorTolerance ? "X" : "");
                }
                else
                {
                    row.Cells["Errors"].Value = "";
                    row.Cells["Tolerances"].Value = "";
                    row.Cells["Out"].Value = "";
                }

                row.EndEdit();

                // Longitudinal
                row = gridResults.AddItem();
                row.BeginEdit();
                row.Cells["Title2"].Value = SurveyStringTable.Longitudinal;
                if (ClosureError.AbntLongitudinalError != double.PositiveInfinity)
                {
                    row.Cells["Errors"].Value = CPMath.Fix(ClosureError.AbntLongitudinalError, Settings.LinearPrecision) + linearUnit;
                    row.Cells["Tolerances"].Value = CPMath.Fix(ClosureTolerance.AbntLongitudinalErrorTolerance, Settings.LinearPrecision) + linearUnit;
                    row.Cells["Out"].Value = (Math.Abs(ClosureError.AbntLongitudinalError) > ClosureTolerance.AbntLongitudinalErrorTolerance ? "X" : "");
                }
                else
                {
                    row.Cells["Errors"].Value = "";
                    row.Cells["Tolerances"].Value = "";
                    row.Cells["Out"].Value = "";
                }

                row.EndEdit();
            }
        }

        /// <summary>
        /// Appends three ABNT rows below the existing ones: the ErDMax row from
        /// AbntMeanRelativeError, the eV row from AbntMeanCoordinatesError and the eAzimuth row
        /// from AbntMeanAzimuthError. MakeAdjustment writes all three values. Each row is flagged
        /// when the error is greater than its tolerance.
        /// </summary>
        public void ShowAbntErrors(CPGridEX gridResults)
        {
            var row = gridResults.AddItem();

            // ER Max
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.ErDMax;
            // Infinity marks a value that was not computed, and the row is then left blank.
            if (ClosureError.AbntMeanRelativeError != double.PositiveInfinity)
            {
                row.Cells["Errors"].Value = CPMath.Fix(ClosureError.AbntMeanRelativeError, Settings.LinearPrecision) + linearUnit;
                row.Cells["Tolerances"].Value = CPMath.Fix(ClosureTolerance.AbntMeanRelativeErrorTolerance, Settings.LinearPrecision) + linearUnit;
                row.Cells["Out"].Value = (ClosureError.AbntMeanRelativeError > ClosureTolerance.AbntMeanRelativeErrorTolerance ? "X" : "");
            }
            else
            {
                row.Cells["Errors"].Value = "";
                row.Cells["Tolerances"].Value = "";
                row.Cells["Out"].Value = "";
            }

            row.EndEdit();

            // EV
            row = gridResults.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.eV;
            if (ClosureError.AbntMeanCoordinatesError != double.PositiveInfinity)
            {
                row.Cells["Errors"].Value = CPMath.Fix(ClosureError.AbntMeanCoordinatesError, Settings.CoordinatePrecision) + linearUnit;
                row.Cells["Tolerances"].Value = CPMath.Fix(ClosureTolerance.AbntMeanCoordinatesErrorTolerance, Settings.CoordinatePrecision) + linearUnit;
                row.Cells["Out"].Value = (ClosureError.AbntMeanCoordinatesError > ClosureTolerance.AbntMeanCoordinatesErrorTolerance ? "X" : "");
            }
            else
            {
                row.Cells["Errors"].Value = "";
                row.Cells["Tolerances"].Value = "";
                row.Cells["Out"].Value = "";
            }

            row.EndEdit();

            string angularUnit = ClosureError.AngularError.ToString(Settings.AngularPrecision, Settings.AngularUnits);

            // Eaz
            row = gridResults.AddItem();
            row.BeginEdit();
            row.Cells["Title2"].Value = SurveyStringTable.eAzimuth;
            // This is an angle, so validity is checked with IsValid instead of an infinity test.
            if (ClosureError.AbntMeanAzimuthError.IsValid())
            {
                row.Cells["Errors"].Value = ClosureError.AbntMeanAzimuthError.ToString(Settings.AngularPrecision, Settings.AngularUnits) + linearUnit;
                row.Cells["Tolerances"].Value = ClosureTolerance.AbntMeanAzimuthErrorTolerance.ToString(Settings.AngularPrecision, Settings.AngularUnits) + linearUnit;
                // As with the angular row, the comparison uses radians and ignores the display
                // settings.
                row.Cells["Out"].Value = (ClosureError.AbntMeanAzimuthError.Radian > ClosureTolerance.AbntMeanAzimuthErrorTolerance.Radian ? "X" : "");
            }
            else
            {
                row.Cells["Errors"].Value = "";
                row.Cells["Tolerances"].Value = "";
                row.Cells["Out"].Value = "";
            }

            row.EndEdit();
        }

        /// <summary>
        /// Returns an empty string unless both the total angular tolerance and the angular error
        /// are valid. The text starts with the computed total tolerance. For ABNT it adds the
        /// formula with coefficients a and b. Otherwise it adds the per-station tolerance entered
        /// by the user, multiplied by the root of N.
        /// </summary>
        public string FormatAngularErrorTolerance()
        {
            string strFormat = "";

            if (ClosureTolerance.AngularTolerance.IsValid() && ClosureError.AngularError.IsValid())
            {
                if (collectedToleranceData.UseAbnt)
                {
                    strFormat = ClosureTolerance.AngularTolerance.ToString(Settings.AngularPrecision, Settings.AngularUnits) + " (= a + b × N½)";
                }
                else
                {
                    strFormat = ClosureTolerance.AngularTolerance.ToString(Settings.AngularPrecision, Settings.AngularUnits) + " (= " + collectedToleranceData.Tolerances.AngularTolerance.ToString(Settings.AngularPrecision, Settings.AngularUnits) + " × N½)";
                }
            }
            return strFormat;
        }

        /// <summary>
        /// Uses the same ABNT and non-Type3 condition as the linear row in
        /// ShowAreaErrorTolerancesItens, so it returns an empty string in exactly the cases where
        /// that row shows no tolerance. No space is placed between the number and the formula text.
        /// </summary>
        public string FormatLinearErrorTolerance()
        {
            string strtolerance = "";

            if (collectedToleranceData.UseAbnt && (collectedAbntData.Abnt.TraverseType != ABNTTraverseType.Type3))
            {
                strtolerance = CPMath.Fix(ClosureTolerance.AbntLinearErrorTolerance, Settings.LinearPrecision).ToString();
                strtolerance = strtolerance + "(= c + d × L½)";
            }

            return strtolerance;
        }

        /// <summary>
        /// Returns an empty string when the altimetrical tolerance is infinite. Otherwise it writes
        /// ClosureTolerance.InformedAltimToleranceUnit as a side effect before building the text.
        /// The text shows the tolerance at elevation precision, a unit label chosen by measurement
        /// system, and the entered coefficient rounded to 0 decimals. For example, an entered 20.4
        /// is shown as 20.
        /// </summary>
        public string FormatAltimetricalErrorTolerance()
        {
            string strtolerance = "";

            if (ClosureTolerance.AltimetricalTolerance != double.PositiveInfinity)
            {
                string unit = "";

                if (Settings.MeasurementSystem == MeasurementSystem.Metric)
                {
                    unit = SurveyStringTable.Metric;
                }
                else
                {
                    unit = SurveyStringTable.English;
                }

                double abntVal = editAltimetricalTolerance.RealValue;
                // Substring(0, 2) throws ArgumentOutOfRangeException when lblTolUnit.Text is
                // shorter than two characters, so the label must hold at least two characters
                // whenever a finite tolerance exists.
                ClosureTolerance.InformedAltimToleranceUnit = lblTolUnit.Text.Substring(0, 2);

                strtolerance = CPMath.Fix(ClosureTolerance.AltimetricalTolerance, Settings.ElevationPrecision) + " " + unit + " (= " + CPMath.Fix(abntVal, 0) + ClosureTolerance.InformedAltimToleranceUnit + " × K½)";
            }

            return strtolerance;
        }

        /// <summary>
        /// Returns false only when the least-squares path rejects collectedRefData. The
        /// conventional path always reports success.
        /// </summary>
        public bool PerformTraverseAdjustment()
        {
            if (collectedLSMData.AdjustmentMethod == MethodOfAdjustment.Conventional)
            {
                // Conventional
                return ConventionalTraverseAdjustment();
            }
            else
            {
                // Least Square
                if (LeastSquareTraverseValid(collectedRefData) == false)
                {
                    return false;
                }

                return LeastSquareTraverseAdjustment();
            }
        }

        /// <summary>
        /// MakeAdjustment adds each leg's squared correction ratio to this value and then reads the
        /// total to compute AbntMeanCoordinatesError. It is only ever added to here.
        /// </summary>
        private double _sigmaSquaredProjCorrection;
        private double SigmaSquaredProjCorrection
        {
            get { return _sigmaSquaredProjCorrection; }
            set { _sigmaSquaredProjCorrection = value; }
        }

        // metodo convencional
        public bool ConventionalTraverseAdjustment()
        {
            CalculateProjections();

            if (checkDistributeLinear.Checked)
            {
                MakeAdjustment();
            }

            return true;
        }

        /// <summary>
        /// Each leg's correction is proportional to its absolute projection. The closure error is
        /// divided by the sum of absolute departures or latitudes. For example, an X error of 0.10
        /// over a departure sum of 500 gives 0.0002, so a leg with DX 200 is shortened by 0.04. If
        /// a sum is zero, the double division gives infinity or NaN instead of throwing.
        /// </summary>
        public void MakeAdjustment()
        {
            var fConstantDX = ClosureError.XLinearError / sigmaAbsDepartureDX;
            var fConstantDY = ClosureError.YLinearError / sigmaAbsLatitudeDY;
            // The sign comes from the closure error, and Math.Abs removes the leg's own sign.
            // Every leg is therefore corrected in the same direction, opposite to the error.
            var signeDX = (ClosureError.XLinearError < 0) ? -1 : 1;
            var signeDY = (ClosureError.YLinearError < 0) ? -1 : 1;
            // Point 0 is never changed. Each later point is rebuilt from its predecessor after
            // that predecessor has been corrected, so the loop must run in station order.
            var traversePointFrom = traverseObj.Points[0];
            CPSurveyTraversePoint traversePointTo = null;

            for (var i = 1; i < NumberOfStation; ++i)
            {
                traversePointTo = traverseObj.Points[i];
                traversePointTo.Point.X = traversePointFrom.Point.X + traversePointFrom.DepartureDX - (signeDX * Math.Abs(fConstantDX * traversePointFrom.DepartureDX));
                traversePointTo.Point.Y = traversePointFrom.Point.Y + traversePointFrom.LatitudeDY - (signeDY * Math.Abs(fConstantDY * traversePointFrom.LatitudeDY));

                // fErrorSquared is the same for every leg, and fErrorPoint is the squared leg
                // length. With both constants at 0.0002 and a leg length of 100, sqrt(8e-8 /
                // 10000) is about 2.83e-6, and its inverse is about 353553.
                double fErrorSquared = (fConstantDX * fConstantDX) + (fConstantDY * fConstantDY);
                double fErrorPoint = (traversePointFrom.DepartureDX * traversePointFrom.DepartureDX) + (traversePointFrom.LatitudeDY * traversePointFrom.LatitudeDY);

                traversePointFrom.DErrorABNT = 0;

                // A leg of zero length leaves DErrorABNT at 0, which also skips the inversion and
                // the minimum update below.
                if (fErrorPoint != 0)
                {
                    traversePointFrom.DErrorABNT = Math.Sqrt(fErrorSquared / fErrorPoint);
                }

                if (traversePointFrom.DErrorABNT != 0)
                {
                    traversePointFrom.DErrorABNT = 1 / traversePointFrom.DErrorABNT;
                    // AbntMeanRelativeError keeps the smallest inverted value over all legs. It is
                    // only ever lowered here, so its starting value stays whenever every leg gives
                    // a larger value.
                    if (traversePointFrom.DErrorABNT < ClosureError.AbntMeanRelativeError)
                    {
                        ClosureError.AbntMeanRelativeError = traversePointFrom.DErrorABNT;
                    }
                }

                // Soma Quadráticas correção PDE
                SigmaSquaredProjCorrection = SigmaSquaredProjCorrection + fErrorSquared;

                traversePointFrom = traversePointTo;
            }

            // Computes Variance and Standart error of Azimutes - Eq. 4.4 pg
            var fSigmaAzimute = Math.Sqrt(SigmaSquaredAngCorrection / (NumberOfStation - 1));
            ClosureError.AbntMeanAzimuthError.Radian = (fSigmaAzimute * 4.84813681109536e-06);

            // Computes Variance and Standart error of Coordinates Azimutes Eq. 4.4 pg
            ClosureError.AbntMeanCoordinatesError = Math.Sqrt(SigmaSquaredProjCorrection / (NumberOfStation - 2));
        }

        /// <summary>
        /// Resets both sums, then projects each leg from its starting point. Point NumberOfStation
        /// - 1 gets no projection. DX is distance × sin(azimuth) and DY is distance × cos(azimuth),
        /// so a leg of 100 at an azimuth of 90° gives DX = 100 and DY ≈ 0. Geographic systems use
        /// the measured azimuth and horizontal distance, and every other system uses the planar
        /// values.
        /// </summary>
        public void CalculateProjections()
        {
            sigmaAbsDepartureDX = 0;
            sigmaAbsLatitudeDY = 0;
            for (var i = 0; i < NumberOfStation - 1; i++)
            {
                var traversePoint = traverseObj.Points[i];
                double fAngulo;
                double fLado;
                
                if(collectedToleranceData.CoordinateSystem == CoordinateSystem.Geographic)
                {
                    fAngulo = traversePoint.Azimuth.Radian;
                    fLado = traversePoint.HorizontalDistance.Value;
                }
                else
                {
                    fAngulo = traversePoint.PlanarAzimuth.Radian;
                    fLado = traversePoint.PlanarDistance;
                }

                traversePoint.DepartureDX = (fLado * Math.Sin(fAngulo));
                traversePoint.LatitudeDY = (fLado * Math.Cos(fAngulo));

                sigmaAbsDepartureDX += Math.Abs(traversePoint.DepartureDX);
                sigmaAbsLatitudeDY += Math.Abs(traversePoint.LatitudeDY);
            }
        }

        /// <summary>
        /// This reads through fieldbookDoc, so it can only be used after the public constructor has
        /// assigned the document.
        /// </summary>
        private CPSettings Settings
        {
            get { return fieldbookDoc.Settings; }
        }
        public List<string> GraphicStationList { get; set; }
        /// <summary>
        /// These read and write the document's traverse settings directly, so a value set here
        /// changes the fieldbook's settings and not only this dialog.
        /// </summary>
        public double? LinearRelativePrecisionTolerance
        {
            get { return Settings.SurveyingSettings.TraverseSettings.LinearRelativeTolerance; }
            set { Settings.SurveyingSettings.TraverseSettings.LinearRelativeTolerance = value; }
        }
        public double? HeightPrecisionTolerance
        {
            get { return Settings.SurveyingSettings.TraverseSettings.HeightTolerance; }
            set { Settings.SurveyingSettings.TraverseSettings.HeightTolerance = value; }
        }

        private CPStationInfoCollection stationsArray = new CPStationInfoCollection();
        private List<UITabPage> pageStack = new List<UITabPage>();

        /// <summary>
        /// The public constructor chains to this one, so the designer controls exist before any
        /// field is assigned.
        /// </summary>
        private DlgTraverseWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null traverse creates a new one named after the current count, so three existing
        /// traverses give the name "Traverse 4" in the localized word. For an existing traverse, a
        /// copy that keeps the same Guid is stored in traverseBackupObj, while traverseObj refers
        /// to the passed object itself, so edits change that object in place.
        /// </summary>
        public DlgTraverseWizard(CPGraphDocSurveyFieldBook doc, CPSurveyTraverse traverse)
            : this()
        {
            fieldbookDoc = doc;
            stationSummaryArray = null;
            traverseBackupObj = null;
            GraphicStationList = null;

            // Load and FillTraverseTolerances branch on this flag.
            isNewTraverse = (traverse == null);

            if (isNewTraverse)
            {
                string strName = SurveyStringTable.Traverse + " " + (fieldbookDoc.Traverses.Count + 1);
                editName.Text = strName;
                traverseObj = new CPSurveyTraverse(strName, "");
            }
            else
            {
                traverseBackupObj = new CPSurveyTraverse(traverse)
                {
                    Guid = traverse.Guid
                };

                traverseObj = traverse;
            }

            datumClass = new CPDatumClass();

            // The unit strings start metric and are replaced with English units for any other
            // measurement system. The grids append linearUnit to every length.
            linearUnit = (" " + SurveyStringTable.metricLinearUnit);
            areaUnit = (" " + SurveyStringTable.metricAreaUnit);

            if (Settings.MeasurementSystem != MeasurementSystem.Metric)
            {
                linearUnit = (" " + SurveyStringTable.englishLinearUnit);
                areaUnit = (" " + SurveyStringTable.englishAreaUnit);
            }
        }

        /// <summary>
        /// Tabs are hidden so that code switches pages. The combos are filled before the fore-sight
        /// check. If no fore-sights are found, an error is shown and the dialog is cancelled before
        /// any grid is created.
        /// </summary>
        private void DlgTraverseWizard_Load(object sender, EventArgs e)
        {
            uiTabTraverse.ShowTabs = false;
            if (uiTabTraverse.SelectedTab != pageName)
            {
                uiTabTraverse.SelectedTab = pageName;
            }

            if (!isNewTraverse)
            {
                editName.Text = traverseObj.Name;
                editAuthor.Text = traverseObj.Author;
                editDescription.Text = traverseObj.Description;
            }

            PopulateCoodinateSystemCombo();
            PopulateTraverseClassCombo();
            PopulateTraverseTypeCombo();
            PopulateComboHemisphere();
            PopulateEWComboHemisphere();

            // EnableLeastSquareParameters(false) also disables the four standard-error edits that
            // this line enables, so they end up disabled.
            EnableStandardErrors(true);
            EnableLeastSquareParameters(false);

            if (!GetAllForeSights())
            {
                CPUserMessage.ShowError(SurveyStringTable.NoStationSettingsForTraverse);
                DialogResult = DialogResult.Cancel;
                return;
            }

            CreateSequenceGrid();

            uiTabTraverse.SelectedTab = pageName;

            PopulateStartFinishCombo();
            ConfigureEditControls();
            FillTraverseTolerances();
            CreateResultGrids();

            if (GraphicStationList != null)
            {
                FillWithStationList();
            }

            if (!isNewTraverse)
            {
                // The change handlers in this class set fieldbookDoc.Changed, so it is reset after
                // the saved data is loaded into the controls. This keeps loading from counting as
                // an edit.
                FillInTraverseData();
                fieldbookDoc.Changed = false;
            }

            // Start and finish are taken from the current sequence row, and their combos stay
            // disabled so they follow the grid.
            SetStartFinishStation(gridSequence.CurrentRow);
            comboStart.Enabled = false;
            comboFinish.Enabled = false;
        }

        /// <summary>
        /// The angular edits take the document's angular unit and precision. The coordinate and
        /// elevation edits take their precision and hide the unit. With XYZ notation, the N/E
        /// labels are replaced with X/Y. Any angular unit other than Degree labels coefficients a
        /// and b as Grades.
        /// </summary>
        private void ConfigureEditControls()
        {
            editAzimStartReference.AngularUnit = Settings.AngularUnits;
            editAzimStartReference.Decimals = Settings.AngularPrecision;

            editAngularTolerance.AngularUnit = Settings.AngularUnits;
            editAngularTolerance.Decimals = Settings.AngularPrecision;

            editAzimFinishReference.AngularUnit = Settings.AngularUnits;
            editAzimFinishReference.Decimals = Settings.AngularPrecision;

            editCoefficienta.AngularUnit = Settings.AngularUnits;
            editCoefficienta.Decimals = Settings.AngularPrecision;

            editCoefficientb.AngularUnit = Settings.AngularUnits;
            editCoefficientb.Decimals = Settings.AngularPrecision;

            editNXStart.DecimalDigits = Settings.CoordinatePrecision;
            editNXStart.ShowUnit = false;

            editEYStart.DecimalDigits = Settings.CoordinatePrecision;
            editEYStart.ShowUnit = false;

            editElevationStart.DecimalDigits = Settings.ElevationPrecision;
            editElevationStart.ShowUnit = false;

            editNXStartReference.DecimalDigits = Settings.CoordinatePrecision;
            editNXStartReference.ShowUnit = false;

            editEYStartReference.DecimalDigits = Settings.CoordinatePrecision;
            editEYStartReference.ShowUnit = false;

            editElevationStartReference.DecimalDigits = Settings.ElevationPrecision;
            editElevationStartReference.ShowUnit = false;

            editNXFinish.DecimalDigits = Settings.CoordinatePrecision;
            editNXFinish.ShowUnit = false;

            editEYFinish.DecimalDigits = Settings.CoordinatePrecision;
            editEYFinish.ShowUnit = false;

            editElevationFinish.DecimalDigits = Settings.ElevationPrecision;
            editElevationFinish.ShowUnit = false;

            editNXFinishReference.DecimalDigits = Settings.CoordinatePrecision;
            editNXFinishReference.ShowUnit = false;

            editEYFinishReference.DecimalDigits = Settings.CoordinatePrecision;
            editEYFinishReference.ShowUnit = false;

            editElevationFinishReference.DecimalDigits = Settings.ElevationPrecision;
            editElevationFinishReference.ShowUnit = false;

            if (Settings.AxisNotation == AxisNotation.XYZ)
            {
                labelNXStart.Text = labelNXStartReference.Text = labelNXFinish.Text = labelNXFinishReference.Text = SurveyStringTable.XEqual;
                labelEYStart.Text = labelEYStartReference.Text = labelEYFinish.Text = labelEYFinishReference.Text = SurveyStringTable.YEqual;
            }

            string strUnit = "";
            if (Settings.AngularUnits == AngularUnit.Degree)
            {
                strUnit = SurveyStringTable.Degrees;
            }
            else
            {
                strUnit = SurveyStringTable.Grades;
            }

            lblAUnit.Text = lblBUnit.Text = "(" + strUnit + ")";
        }

        /// <summary>
        /// A new traverse takes its angular and height tolerances from the settings, and an
        /// existing one uses the values stored in it. The relative linear tolerance always comes
        /// from the settings. Infinity becomes null so that the edit shows empty.
        /// </summary>
        private void FillTraverseTolerances()
        {
            editAngularTolerance.SetValue(isNewTraverse ? Settings.SurveyingSettings.TraverseSettings.AngularTolerance : traverseObj.Tolerances.InformedAngularTolerance);

            editAltimetricalTolerance.Value = (isNewTraverse ? (HeightPrecisionTolerance == double.PositiveInfinity ? null : (object)HeightPrecisionTolerance) : (traverseObj.Tolerances.InformedAltimetricalTolerance == double.PositiveInfinity ? null : traverseObj.Tolerances.InformedAltimetricalTolerance));

            editRelativeLinear.Value = (LinearRelativePrecisionTolerance == double.PositiveInfinity ? null : (object)LinearRelativePrecisionTolerance);
        }

        private void comboCoordinateSystem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ABNT can only be chosen while the first coordinate system entry is selected.
            checkABNT.Enabled = (comboCoordinateSystem.SelectedIndex == 0);
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index is cast straight to the enum, so the combo's item order must match
            // the order of ABNTTraverseType.
            ABNTTraverseType traverseType = (ABNTTraverseType)comboType.SelectedIndex;

            // All six coefficient edits are enabled first, and then the selected type disables
            // some. Type1 leaves only b and d, Type2 leaves a to d, and Type3 leaves all but d.
            // Any other value leaves all six enabled.
            editCoefficienta.Enabled = editCoefficientb.Enabled = editCoefficientc.Enabled = editCoefficientd.Enabled = editCoefficiente.Enabled = editCoefficientf.Enabled = true;
            if (traverseType == ABNTTraverseType.Type1)
            {
                editCoefficienta.Enabled = editCoefficientc.Enabled = editCoefficiente.Enabled = editCoefficientf.Enabled = false;
            }
            else if (traverseType == ABNTTraverseType.Type2)
            {
                editCoefficiente.Enabled = editCoefficientf.Enabled = false;
            }
            else if (traverseType == ABNTTraverseType.Type3)
            {
                editCoefficientd.Enabled = false;
            }

            fieldbookDoc.Changed = true;
        }

        private void checkEquipSE_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the equipment option disables the manual standard-error edits, and
            // unchecking it enables them again.
            EnableStandardErrors(!checkEquipSE.Checked);
            fieldbookDoc.Changed = true;
        }

        private void EnableStandardErrors(bool enabled)
        {
            editHorizAngleSE.Enabled = editVertAngleSE.Enabled = editMmSE.Enabled = editPpmSE.Enabled = enabled;
        }

        private void radioCoventional_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on both checking and unchecking, and it always disables the least-squares
            // controls.
            EnableLeastSquareParameters(false);
        }

        private void radioLeastSquare_CheckedChanged(object sender, EventArgs e)
        {
            if (radioLeastSquare.Checked)
            {
                // The reference page is read fresh for validation. If it fails, the conventional
                // radio is checked again, and its handler then keeps the least-squares controls
                // disabled.
                ReferenceData refData = CollectReferencePageData();
                if (LeastSquareTraverseValid(refData))
                {
                    EnableLeastSquareParameters(true);
                    return;
                }
                radioCoventional.Checked = true;
            }

        }

        private void EnableLeastSquareParameters(bool enable)
        {
            // The four standard-error edits are also toggled here, so whichever of this method and
            // EnableStandardErrors runs last decides their state.
            lblHorizAng.Enabled = editHorizAngleSE.Enabled = lblHorizAngleUnit.Enabled = lblVertAng.Enabled = editVertAngleSE.Enabled = lblVertAngUnit.Enabled =
            lblDistance.Enabled = editMmSE.Enabled = lblMm.Enabled = editPpmSE.Enabled = lblPpm.Enabled = checkEquipSE.Enabled = lblRepetitionNumber.Enabled = editNumberRepetitionSE.Enabled = enable;

            lblMaxIteraion.Enabled = editMaximumIteration.Enabled = lblTimes.Enabled = lblStops.Enabled = editMinorCorrection.Enabled = enable;
        }

        /// <summary>
        /// The traverse is Closed only when the finish station has a non-empty name and a valid
        /// point, and Open otherwise. collectedRefData must already be filled.
        /// </summary>
        private Traverse_Type GetTraverseType()
        {
            if ((collectedRefData.StartFinish.Finish.Name.Length > 0) && collectedRefData.StartFinish.Finish.PointIsValid())
            {
                return Traverse_Type.Closed;
            }
            else
            {
                return Traverse_Type.Open;
            }
        }
    }
}
