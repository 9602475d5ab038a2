/*
 * Computes the geometry and closure checks of the traverse wizard and shows them in its labels and
 * grids. Station coordinates are built leg by leg from each station's azimuth and distance;
 * perimeters, enclosed area, misclosures and tolerances are derived from them and stored in
 * ObservedPerimeter, ObservedArea, AdjustedPerimeter, AdjustedArea, ClosureError and
 * ClosureTolerance, which the Show methods then read. Order matters: ObservedPerimeter must be set
 * before CalculateLinearMisclosure and CalculateAllTolerances divide by it, and coordinates must
 * be computed before any misclosure reads the last station. Throughout, double.PositiveInfinity
 * marks a value that was not read or could not be computed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SysaNix;
using CPControls;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;

using Bentley.topoGRAPH.Dialogs.DlgBasic;

namespace Bentley.topoGRAPH.Dialogs.Surveying
{
    public partial class DlgTraverseWizard : DlgParent
    {
        #region Data Calculation
        /// <summary>
        /// Propagates X and Y from the first station, which stays fixed as the anchor, using the
        /// previous station's azimuth and distance for each leg. topographical selects Azimuth and
        /// HorizontalDistance; otherwise PlanarAzimuth and PlanarDistance are used, though the
        /// guard still tests the topographical values. It returns false at the first leg lacking
        /// data; stations before it are already updated, later ones keep their old coordinates.
        /// Points[0] is read unconditionally, so at least one station must exist.
        /// </summary>
        public bool CalculateCoordinates(bool topographical = true)
        {
            CPSurveyTraversePoint previousPoint = traverseObj.Points[0];
            
            bool success = true;
            
            for (int i = 1; i < traverseObj.Points.Count; i++)
            {
                CPSurveyTraversePoint actualPoint = traverseObj.Points[i];

                // HorizontalDistance is nullable; both null and PositiveInfinity mean the leg
                // distance was not measured, and the leg cannot be located.
                if (previousPoint.Azimuth.IsValid() && previousPoint.HorizontalDistance != null && previousPoint.HorizontalDistance != double.PositiveInfinity)
                {
                    
                    CPPoint3D result = null;

                    if (topographical)
                    {
                        // The cast to double cannot fail here because null was excluded by the
                        // guard.
                        result = previousPoint.Point.Locate(previousPoint.Azimuth, (double)previousPoint.HorizontalDistance);
                    }
                    else
                    {
                        result = previousPoint.Point.Locate(previousPoint.PlanarAzimuth, previousPoint.PlanarDistance);
                    }

                    // Only planimetric coordinates are replaced; elevation is handled separately
                    // below.
                    actualPoint.Point.X = result.X;
                    actualPoint.Point.Y = result.Y;

                    // Once the altimetric misclosure has been distributed, the stored Z values are
                    // kept so recomputing X and Y does not overwrite adjusted elevations.
                    if (!AltimetricalMisclosureDistributed)
                    {
                        // An unread elevation difference marks Z as PositiveInfinity, and since
                        // infinity plus any difference stays infinite, every following station
                        // also becomes infinite; CalculateAltimetricalMisclosure treats that as
                        // unread.
                        if (previousPoint.ElevDifference == double.PositiveInfinity)
                        {
                            actualPoint.Point.Z = double.PositiveInfinity;
                        }
                        else
                        {
                            actualPoint.Point.Z = previousPoint.Point.Z + previousPoint.ElevDifference;
                        }
                    }

                    previousPoint = actualPoint;

                    continue;
                }

                // Reached only when the guard fails, so the loop stops at the first incomplete
                // leg.
                success = false;
                break;
            }

            return success;
        }

        /// <summary>
        /// Sums every station's measured horizontal distance, including the last station's,
        /// skipping null or infinite ones, then rebuilds coordinates in topographical mode and
        /// takes the area from them. The rebuild overwrites X and Y of all stations after the first
        /// with unadjusted values.
        /// </summary>
        public void CalculateObservedPerimeterArea()
        {
            ObservedPerimeter = 0;
            
            for(int i = 0; i < traverseObj.Points.Count; i++)
            {
                CPSurveyTraversePoint actualPoint = traverseObj.Points[i];
                if(actualPoint.HorizontalDistance != null && actualPoint.HorizontalDistance != double.PositiveInfinity)
                {
                    ObservedPerimeter += (double)actualPoint.HorizontalDistance;
                }
            }

            //Calculate Observed Area
            CalculateCoordinates();

            ObservedArea = CalculateArea();
        }

        /// <summary>
        /// Sums the 2D lengths between consecutive stations up to NumberOfStation and recomputes
        /// the area from the current coordinates. For non-closed traverses AdjustedPerimeter stays
        /// 0 and AdjustedArea is left as it was; ShowAreaPerimeterItens treats 0 as not available.
        /// </summary>
        public void CalculateAdjustedPerimeterArea()
        {
            AdjustedPerimeter = 0;

            if (traverseType == Traverse_Type.Closed)
            {

                //Calculate Adjusted Perimeter
                for (int i = 1; i < NumberOfStation; i++)
                {
                    CPSurveyTraversePoint previousPoint = traverseObj.Points[i - 1];
                    CPSurveyTraversePoint actualPoint = traverseObj.Points[i];

                    CPLine line = new CPLine(previousPoint.Point, actualPoint.Point);
                    AdjustedPerimeter += line.Length2D;
                }

                //Calculate Adjusted Area
                AdjustedArea = CalculateArea();
            }
        }

        /// <summary>
        /// Trapezoid (shoelace) area of the closed polygon, returned as an absolute value so
        /// station order direction does not matter. It applies only when first and last stations
        /// share a name; otherwise, or when any used point is invalid, PositiveInfinity is
        /// returned. Example for stations (0,0),(1,0),(1,1),(0,1),(0,0) with NumberOfStation 5: the
        /// loop adds 0, 1 and 0, the closing edge from Points[3] to the start adds 0, giving 1.
        /// </summary>
        public double CalculateArea()
        {
            double area = double.PositiveInfinity;

            CPSurveyTraversePoint startPoint = traverseObj.Points[0];
            CPSurveyTraversePoint finishPoint = traverseObj.Points[NumberOfStation-1];

            if (startPoint.Name == finishPoint.Name)
            {
                area = 0;

                // The last station is skipped because by name it repeats the first; the closing
                // edge below links Points[NumberOfStation-2] back to the start instead.
                for (int i = 1; i < NumberOfStation-1; i++)
                {
                    CPSurveyTraversePoint previousPoint = traverseObj.Points[i - 1];
                    CPSurveyTraversePoint actualPoint = traverseObj.Points[i];

                    if(!previousPoint.Point.IsValid() || !actualPoint.Point.IsValid())
                    {
                        return double.PositiveInfinity;
                    }

                    area += 0.5 * (actualPoint.Point.X + previousPoint.Point.X) * (actualPoint.Point.Y - previousPoint.Point.Y);
                }

                CPSurveyTraversePoint previousPointLast = traverseObj.Points[NumberOfStation-2];

                if(!previousPointLast.Point.IsValid() || !startPoint.Point.IsValid())
                {
                    return double.PositiveInfinity;
                }

                area += 0.5 * (startPoint.Point.X + previousPointLast.Point.X) * (startPoint.Point.Y - previousPointLast.Point.Y);

                
            }

            return Math.Abs(area);
        }

        /// <summary>
        /// Angular misclosure is the last station's azimuth minus the known finish-to-reference
        /// azimuth, using planar azimuths for UTM. Recomputing it clears
        /// AngularMisclosureDistributed, so a previous distribution no longer counts. Non-closed
        /// traverses leave the error untouched.
        /// </summary>
        public void CalculateAngularMisclosure()
        {
            if(traverseType == Traverse_Type.Closed)
            {
                AngularMisclosureDistributed = false;
                CPSurveyTraversePoint lastPoint = traverseObj.Points[traverseObj.Points.Count - 1];

                if(collectedToleranceData.CoordinateSystem == CoordinateSystem.UTM)
                {
                    ClosureError.AngularError.Radian = lastPoint.PlanarAzimuth.Radian - collectedRefData.StartFinish.FinishToRefAzimuth.Radian;
                }
                else
                {
                    ClosureError.AngularError.Radian = lastPoint.Azimuth.Radian - collectedRefData.StartFinish.FinishToRefAzimuth.Radian;
                }


                // The signal defaults to -1 and becomes 1 only when the raw difference exceeds PI,
                // in which case the error is replaced by GetReplementary's value.
                AngularMisclosureSignal = -1;

                if(ClosureError.AngularError.Radian > Math.PI)
                {
                    AngularMisclosureSignal = 1;
                    ClosureError.AngularError.Radian = ClosureError.AngularError.GetReplementary();
                }
            }
        }

        /// <summary>
        /// Starts as PositiveInfinity and stays so if any station elevation is unread or the
        /// traverse is not closed. Otherwise the error is the computed last station's Z minus the
        /// reference finish point's Z.
        /// </summary>
        public void CalculateAltimetricalMisclosure()
        {
            ClosureError.AltimetricalError = double.PositiveInfinity;

            foreach(CPSurveyTraversePoint point in traverseObj.Points)
            {
                if (point.Point.Z == double.PositiveInfinity)
                {
                    return;
                }
            }

            if (traverseType == Traverse_Type.Closed)
            {
                // Despite its name, startPoint holds the reference finish point, the known
                // position the traverse must close on.
                CPPoint3D startPoint = collectedRefData.StartFinish.FinishPoint;
                CPPoint3D finishPoint = traverseObj.Points[traverseObj.Points.Count - 1].Point;

                if (startPoint.Z != double.PositiveInfinity && finishPoint.Z != double.PositiveInfinity) { ClosureError.AltimetricalError = finishPoint.Z - startPoint.Z; }
            }
        }

        /// <summary>
        /// Linear misclosure compares the computed last station with the reference finish point.
        /// Example: X error 0.3 and Y error 0.4 give a total of 0.5; with ObservedPerimeter 1200
        /// the relative error is 2400, shown as 1:2400. A total of 0 makes the ratio infinite
        /// before CPMath.Fix is applied.
        /// </summary>
        public void CalculateLinearMisclosure()
        {
            if(traverseType == Traverse_Type.Closed)
            {
                CPPoint3D startPoint = collectedRefData.StartFinish.FinishPoint;
                CPPoint3D finishPoint = traverseObj.Points[traverseObj.Points.Count - 1].Point;

                if (startPoint.IsValid() && finishPoint.IsValid())
                {
                    ClosureError.XLinearError = finishPoint.X - startPoint.X;
                    ClosureError.YLinearError = finishPoint.Y - startPoint.Y;

                    ClosureError.TotalLinearError = Math.Sqrt(ClosureError.XLinearError * ClosureError.XLinearError + ClosureError.YLinearError * ClosureError.YLinearError);

                    ClosureError.RelativeLinearError = CPMath.Fix(ObservedPerimeter / ClosureError.TotalLinearError, 0d);
                }
            }
        }

        /// <summary>
        /// Builds ClosureTolerance either from the user's per-unit tolerances or from the ABNT
        /// coefficients A to F, then stores it on traverseObj. ObservedPerimeter and
        /// NumberOfStation must already be set; averageDistance divides the perimeter by the
        /// NumberOfStation - 1 legs.
        /// </summary>
        public void CalculateAllTolerances()
        {
            if(traverseType == Traverse_Type.Closed)
            {
                double averageDistance = ObservedPerimeter / (NumberOfStation - 1);
                
                if(collectedToleranceData.Tolerances.AltimetricalTolerance != double.PositiveInfinity)
                {
                    // Altimetric tolerance scales with the square root of the perimeter in
                    // kilometres and converts the input from millimetres: perimeter 4000 and input
                    // 10 give 2 * 0.01 = 0.02.
                    ClosureTolerance.AltimetricalTolerance = Math.Sqrt(ObservedPerimeter / 1000) * (collectedToleranceData.Tolerances.AltimetricalTolerance / 1000);
                }

                if(!collectedToleranceData.UseAbnt)
                {
                    if(collectedToleranceData.Tolerances.AngularTolerance.IsValid())
                    {
                        // Angular tolerance grows with the square root of the number of angles,
                        // e.g. 9 angles give three times the per-angle value.
                        ClosureTolerance.AngularTolerance.Radian = Math.Sqrt(NumberOfAngle) * collectedToleranceData.Tolerances.AngularTolerance.Radian;
                    }
                    ClosureTolerance.RelativeLinearTolerance = collectedToleranceData.Tolerances.RelativeLinearTolerance;

                    if (collectedToleranceData.Tolerances.AltimetricalTolerance != double.PositiveInfinity)
                    {
                        ClosureTolerance.AltimetricalTolerance = Math.Sqrt(ObservedPerimeter / 1000) * (collectedToleranceData.Tolerances.AltimetricalTolerance / 1000);
                    }
                }
                else
                {
                    // ABNT angular tolerance is (A + B) * sqrt(NumberOfAngle), skipping any
                    // invalid coefficient; with both invalid it ends as 0.
                    ClosureTolerance.AngularTolerance.Radian = 0;

                    if (collectedAbntData.Abnt.A.IsValid())
                    {
                        ClosureTolerance.AngularTolerance.Radian += collectedAbntData.Abnt.A.Radian;
                    }

                    if (collectedAbntData.Abnt.B.IsValid())
                    {
                        ClosureTolerance.AngularTolerance.Radian += collectedAbntData.Abnt.B.Radian;
                    }

                    ClosureTolerance.AngularTolerance.Radian *= Math.Sqrt(NumberOfAngle);

                    // For every ABNT type except the approximation one, the linear tolerance is (C
                    // + D) * sqrt(perimeter in km); a zero sum leaves it PositiveInfinity.
                    // Example: C + D = 0.1 and perimeter 4000 give 0.2, and the relative tolerance
                    // becomes 4000 / 0.2 = 20000.
                    if (collectedAbntData.Abnt.TraverseType != ABNTTraverseType.PlanialAltimetricalApproxmitaion)
                    {
                        ClosureTolerance.AbntLinearErrorTolerance = double.PositiveInfinity;

                        double sum = 0;

                        if (collectedAbntData.Abnt.C != double.PositiveInfinity)
                        {
                            sum += collectedAbntData.Abnt.C;
                        }

                        if (collectedAbntData.Abnt.D != double.PositiveInfinity)
                        {
                            sum += collectedAbntData.Abnt.D;
                        }

                        if(sum != 0)
                        {
                            ClosureTolerance.AbntLinearErrorTolerance = sum * Math.Sqrt(ObservedPerimeter / 1000);
                        }                        

                        if (ClosureTolerance.AngularTolerance.IsValid())
                        {
                            ClosureTolerance.AbntMeanAzimuthErrorTolerance.Radian = ClosureTolerance.AngularTolerance.Radian / Math.Sqrt(NumberOfStation);
                        }

                        // With an infinite linear tolerance this mean relative value becomes 0,
                        // and the mean coordinate tolerance below becomes infinite.
                        ClosureTolerance.AbntMeanRelativeErrorTolerance = ObservedPerimeter * Math.Sqrt(NumberOfStation - 1) / (ClosureTolerance.AbntLinearErrorTolerance * (NumberOfStation - 1));
                        ClosureTolerance.AbntMeanCoordinatesErrorTolerance = (1 / ClosureTolerance.AbntMeanRelativeErrorTolerance) * averageDistance;

                        if (ClosureTolerance.AbntLinearErrorTolerance != double.PositiveInfinity)
                        {
                            ClosureTolerance.RelativeLinearTolerance = ObservedPerimeter / ClosureTolerance.AbntLinearErrorTolerance;
                        }

                    }
                    else
                    {
                        // For the approximation type, separate transversal (C + E) and
                        // longitudinal (C + F) tolerances are built, each left PositiveInfinity
                        // when its coefficient sum is 0.
                        double sum = 0;

                        if (collectedAbntData.Abnt.C != double.PositiveInfinity)
                        {
                            sum += collectedAbntData.Abnt.C;
                        }

                        if (collectedAbntData.Abnt.E != double.PositiveInfinity)
                        {
                            sum += collectedAbntData.Abnt.E;
                        }

                        ClosureTolerance.AbntTransversalErrorTolerance = double.PositiveInfinity;
                        
                        if(sum != 0)
                        {
                            // Unlike the longitudinal value, the transversal tolerance scales
                            // linearly with perimeter in km and with the square root of the leg
                            // count.
                            ClosureTolerance.AbntTransversalErrorTolerance = sum * (ObservedPerimeter / 1000) * Math.Sqrt(NumberOfStation - 1);
                        }
                        
                        sum = 0;

                        ClosureTolerance.AbntLongitudinalErrorTolerance = double.PositiveInfinity;
                        
                        if (collectedAbntData.Abnt.C != double.PositiveInfinity)
                        {
                            sum += collectedAbntData.Abnt.C;
                        }

                        if (collectedAbntData.Abnt.F != double.PositiveInfinity)
                        {
                            sum += collectedAbntData.Abnt.F;
                        }

                        if(sum != 0)
                        {
                            ClosureTolerance.AbntLongitudinalErrorTolerance = sum * Math.Sqrt(ObservedPerimeter / 1000);
                        }

                        
                        ClosureTolerance.RelativeLinearTolerance = collectedToleranceData.Tolerances.RelativeLinearTolerance;
                    }
                }

                traverseObj.Tolerances = ClosureTolerance;
            }
        }

        /// <summary>
        /// Rebuilds coordinates first, in planar mode for UTM and topographical otherwise, and
        /// proceeds only if every leg could be located. The closure vector from the reference
        /// finish point to the computed last station is split by the angle between the reference
        /// line azimuth and the closure direction: cosine gives the longitudinal part, sine the
        /// transversal part.
        /// </summary>
        public void CalculateLongitudinalTransversalMisclosure()
        {
            if(traverseType == Traverse_Type.Closed && CalculateCoordinates(collectedToleranceData.CoordinateSystem != CoordinateSystem.UTM))
            {
                CPPoint3D startPoint = collectedRefData.StartFinish.FinishPoint;
                CPPoint3D finishPoint = traverseObj.Points[traverseObj.Points.Count-1].Point;

                if(startPoint.IsValid() && finishPoint.IsValid())
                {
                    double deltaX = finishPoint.X - startPoint.X;
                    double deltaY = finishPoint.Y - startPoint.Y;

                    double distance = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);

                    // Both azimuths are built from point pairs: obs from the reference start to
                    // the reference finish, calc from the reference finish to the computed last
                    // station.
                    CPAzimuth obs = new CPAzimuth(collectedRefData.StartFinish.StartPoint, startPoint);
                    CPAzimuth calc = new CPAzimuth(startPoint, finishPoint);

                    CPAngle difference = (CPAngle)obs - (CPAngle)calc;

                    ClosureError.AbntLongitudinalError = distance * Math.Cos(difference.Radian);
                    ClosureError.AbntTransversalError = distance * Math.Sin(difference.Radian);
                }
            }
        }
        
        #endregion

        #region UI
        /// <summary>
        /// Shows the angular misclosure and compares absolute values with the tolerance; exceeding
        /// it turns the notice red. An invalid error leaves the previous label text in place.
        /// </summary>
        public void ShowAngularMisclosure()
        {
            if (traverseType == Traverse_Type.Closed)
            {
                if (ClosureError.AngularError.IsValid())
                {
                    lblAngularMisclosure.Text = ClosureError.AngularError.ToString(Settings.AngularPrecision, Settings.AngularUnits);
                }

                if(ClosureTolerance.AngularTolerance.IsValid())
                {
                    lblAngularTolerance.Text = FormatAngularErrorTolerance();

                    if (Math.Abs(ClosureError.AngularError.Radian) > Math.Abs(ClosureTolerance.AngularTolerance.Radian))
                    {
                        lblAngleNotification.ForeColor = Color.Red;
                        lblAngleNotification.Text = SurveyStringTable.AngleOutOfTolerance;
                    }
                    else
                    {
                        lblAngleNotification.ForeColor = SystemColors.ControlText;
                        lblAngleNotification.Text = SurveyStringTable.AngleInsideOfTolerance;
                    }
                }
                else
                {
                    // Without an angular tolerance the tolerance label is blanked and a
                    // not-informed notice is shown in normal colour.
                    lblAngularTolerance.Text = "";
                    lblAngleNotification.ForeColor = SystemColors.ControlText;
                    lblAngleNotification.Text = SurveyStringTable.AngularToleranceNotInformed;
                }
                
            }
        }       

        /// <summary>
        /// Clears both value labels and re-enables the distribute option before deciding what to
        /// show, so a previous run's state does not persist.
        /// </summary>
        public void ShowAltimetricalMisclosure()
        {
            lblAltimetricalMisclosure.Text = "";
            lblAltimetricalTolerance.Text = "";

            this.checkDistributeAltimetrical.Enabled = true;

            if(ClosureError.AltimetricalError != double.PositiveInfinity)
            {
                lblAltimetricalMisclosure.Text = CPMath.Fix(ClosureError.AltimetricalError, Settings.ElevationPrecision).ToString() + linearUnit;

                if (ClosureTolerance.AltimetricalTolerance != double.PositiveInfinity)
                {
                    lblAltimetricalTolerance.Text = FormatAltimetricalErrorTolerance();

                    if (Math.Abs(ClosureError.AltimetricalError) > Math.Abs(ClosureTolerance.AltimetricalTolerance))
                    {
                        lblAltimetricalNotification.ForeColor = Color.Red;
                        lblAltimetricalNotification.Text = SurveyStringTable.AltimetricalOutOfTolerance;
                    }
                    else
                    {
                        lblAltimetricalNotification.ForeColor = SystemColors.ControlText;
                        lblAltimetricalNotification.Text = SurveyStringTable.AltimetricalInsideOfTolerance;
                    }
                }
                else
                {
                    lblAltimetricalNotification.ForeColor = SystemColors.ControlText;
                    lblAltimetricalNotification.Text = SurveyStringTable.AltimetricalToleranceNotInformed;
                }
            }
            else
            {
                // An unread altimetric error also unchecks and disables distribution, since there
                // is nothing to distribute.
                lblAltimetricalNotification.Text = SurveyStringTable.AltimetricNotRead;
                this.checkDistributeAltimetrical.Checked = false;
                this.checkDistributeAltimetrical.Enabled = false;
            }
        }

        /// <summary>
        /// Writes X, Y and total linear errors and the relative error as 1:N, then sets the
        /// distribute checkbox caption from the chosen adjustment method.
        /// </summary>
        public void ShowLinearMisclosure()
        {
            lblXMisclosure.Text = CPMath.Fix(ClosureError.XLinearError, Settings.LinearPrecision).ToString() + linearUnit;
            lblYMisclosure.Text = CPMath.Fix(ClosureError.YLinearError, Settings.LinearPrecision).ToString() + linearUnit;
            lblLinearMisclosure.Text = CPMath.Fix(ClosureError.TotalLinearError, Settings.LinearPrecision).ToString() + linearUnit;
            
            String relativeMisclosure = "1:" + CPMath.Fix(ClosureError.RelativeLinearError, 0d).ToString() + linearUnit;
            lblRelativeMisclosure.Text = relativeMisclosure;

            String relativeTolerance = "1:" + CPMath.Fix(ClosureTolerance.RelativeLinearTolerance, 0d).ToString() + linearUnit;

            if(ClosureTolerance.RelativeLinearTolerance != double.PositiveInfinity)
            {
                lblLinearTolerance.Text = relativeTolerance;
                
                // Relative values are ratios, so a smaller number means a worse closure: 1:2400
                // against a 1:5000 tolerance gives 2400 < 5000, which is out of tolerance.
                if (ClosureError.RelativeLinearError < ClosureTolerance.RelativeLinearTolerance)
                {
                    lblLinearNotification.ForeColor = Color.Red;
                    lblLinearNotification.Text = SurveyStringTable.LinearErrorOutOfTolerance;
                }
                else
                {
                    lblLinearNotification.ForeColor = SystemColors.ControlText;
                    lblLinearNotification.Text = SurveyStringTable.LinearErrorInsideOfTolerance;
                }
            }
            else
            {
                lblLinearTolerance.Text = "";
                lblLinearNotification.ForeColor = SystemColors.ControlText;
                lblLinearNotification.Text = SurveyStringTable.LinearRelativeToleranceNotInformed;
            }

            if((LinearSubtensionMethod)collectedLSMData.AdjustmentMethod == LinearSubtensionMethod.Compass)
            {
                checkDistributeLinear.Text = SurveyStringTable.Distributelinear;
            }
            else
            {
                checkDistributeLinear.Text = SurveyStringTable.PerformAdjustment;
            }
        }

        /// <summary>
        /// Shows longitudinal and transversal errors and tolerances without unit suffixes, then
        /// picks one of four notices from the two out-of-tolerance flags; any exceedance turns the
        /// notice red. An infinite tolerance can never be exceeded, so it counts as within.
        /// </summary>
        public void ShowLongitudinalTransversalMisclosures()
        {
            if(traverseType == Traverse_Type.Closed)
            {
                lblLongitudinalMisclosure.Text = CPMath.Fix(ClosureError.AbntLongitudinalError, Settings.LinearPrecision).ToString();
                lblLongitudinalTolerance.Text = CPMath.Fix(ClosureTolerance.AbntLongitudinalErrorTolerance, Settings.LinearPrecision).ToString();

                lblTransversalMisclosure.Text = CPMath.Fix(ClosureError.AbntTransversalError, Settings.LinearPrecision).ToString();
                lblTransversalTolerance.Text = CPMath.Fix(ClosureTolerance.AbntTransversalErrorTolerance, Settings.LinearPrecision).ToString();



                bool longOutbol = false;

                if(Math.Abs(ClosureError.AbntLongitudinalError) > Math.Abs(ClosureTolerance.AbntLongitudinalErrorTolerance))
                {
                    longOutbol = true;
                }

                bool transOutbol = false;

                if(Math.Abs(ClosureError.AbntTransversalError) > Math.Abs(ClosureTolerance.AbntTransversalErrorTolerance))
                {
                    transOutbol = true;
                }
                
                string longTransText = "";

                if(longOutbol == true && transOutbol == true)
                {
                    longTransText = SurveyStringTable.LongTransErrorOut;
                    LongTransNotification.ForeColor = Color.Red;
                }
                else if(longOutbol == true)
                {
                    longTransText = SurveyStringTable.LongErrorOut;
                    LongTransNotification.ForeColor = Color.Red;
                }
                else if(transOutbol == true)
                {
                    longTransText = SurveyStringTable.TransErrorOut;
                    LongTransNotification.ForeColor = Color.Red;
                }
                else
                {
                    LongTransNotification.ForeColor = SystemColors.ControlText;
                    longTransText = SurveyStringTable.LongTransErrorIn;
                }

                LongTransNotification.Text = longTransText;
            }
        }
        #endregion

        #region Reports
        /// <summary>
        /// Defines the result grid columns; the keys given here are the ones rows are filled by,
        /// such as Title1, Observed and Adjusted in ShowAreaPerimeterItens, so renaming one breaks
        /// those lookups.
        /// </summary>
        public void CreateResultGrids()
        {
            gridAreaPerimeterAdjusted.SetTextColumn("Title1", "", 0, 100, true);
            gridAreaPerimeterAdjusted.SetTextColumn("Observed", SurveyStringTable.Observed, 1, 125, true);
            gridAreaPerimeterAdjusted.RootTable.Columns["Observed"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            gridAreaPerimeterAdjusted.SetTextColumn("Adjusted", SurveyStringTable.Adjusted, 2, 155, true);
            gridAreaPerimeterAdjusted.RootTable.Columns["Adjusted"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;


            gridResultsAdjusted.SetTextColumn("Title2", "", 0, 100, true);
            gridResultsAdjusted.SetTextColumn("Errors", SurveyStringTable.Errors, 1, 80, true);
            gridResultsAdjusted.RootTable.Columns["Errors"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            gridResultsAdjusted.SetTextColumn("Tolerances", SurveyStringTable.Tolerances, 2, 170, true);
            gridResultsAdjusted.RootTable.Columns["Tolerances"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            gridResultsAdjusted.SetTextColumn("Out", SurveyStringTable.Out, 3, 30, true);
            gridResultsAdjusted.RootTable.Columns["Out"].TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
        }
        
        /// <summary>
        /// Rebuilds the grid with an area row and a perimeter row, each wrapped in BeginEdit and
        /// EndEdit. Adjusted area is filled only when the observed area is finite; adjusted
        /// perimeter uses 0, not infinity, as its not-available marker.
        /// </summary>
        public void ShowAreaPerimeterItens(CPGridEX gridAreaPerimeter)
        {
            gridAreaPerimeter.ClearItems();
            
            //Show Area
            Janus.Windows.GridEX.GridEXRow rowArea = gridAreaPerimeter.AddItem();
            rowArea.BeginEdit();
            rowArea.Cells["Title1"].Value = SurveyStringTable.Area;
            if(ObservedArea != double.PositiveInfinity)
            {
                rowArea.Cells["Observed"].Value = CPMath.Fix(ObservedArea, Settings.AreaPrecision).ToString() + areaUnit;
                
                if(AdjustedArea != double.PositiveInfinity)
                {
                    rowArea.Cells["Adjusted"].Value = CPMath.Fix(AdjustedArea, Settings.AreaPrecision).ToString() + areaUnit;
                }
                else
                {
                    rowArea.Cells["Adjusted"].Value = "";
                }
            }
            rowArea.EndEdit();
            
            //Show Perimeter
            Janus.Windows.GridEX.GridEXRow rowPerimeter = gridAreaPerimeter.AddItem();
            rowPerimeter.BeginEdit();
            rowPerimeter.Cells["Title1"].Value = SurveyStringTable.Perimeter + linearUnit;
            if(ObservedPerimeter != double.PositiveInfinity)
            {
                rowPerimeter.Cells["Observed"].Value = CPMath.Fix(ObservedPerimeter, Settings.LinearPrecision).ToString() + linearUnit;
            }

            if (ObservedPerimeter != 0)
            {
                if(AdjustedPerimeter != 0)
                {
                    rowPerimeter.Cells["Adjusted"].Value = CPMath.Fix(AdjustedPerimeter, Settings.LinearPrecision).ToString() + linearUnit;
                }
                else
                {
                    rowPerimeter.Cells["Adjusted"].Value = "";
                }
            }
            rowPerimeter.EndEdit();
        }
        #endregion
    }
}
