/*
 * Fits a circle to a list of 3D points in the XY plane and, after the user confirms, returns it as
 * an arc. DoRegression shifts every point so the first one is the origin. It seeds the centre with
 * the mean circumcentre of all non-collinear point triples. It then refines that centre by
 * conjugate-gradient descent, walking each search direction with Newton line steps from
 * CalculateStepForNewtonMethod. After every move, RecalculateRadius resets the radius to the mean
 * distance before CalculateCostFunctionValue scores the fit, and failures show a message and yield
 * null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SysaNix;
using CPGraphic.Document;
using CPGraphic.GraphObject;
using TortaTix.Point;
using TortaTix.BasicObjects;
using System.Windows.Forms;
using Bentley.topoGRAPH.EngineViewer.Managers;
using System.Globalization;
using System.Threading;
using System.Windows.Forms.Design;
using Bentley.topoGRAPH.COGO;

namespace Bentley.topoGRAPH.EngineViewer.Managers.COGO
{
    public class CPCOGOCircularRegressionManager
    {
        /// <summary>
        /// Tolerance used for three cases: a collinear triple, a point lying on the centre, and a
        /// start that already fits.
        /// </summary>
        private static double PROX_ZERO_VAL = 1E-10;
        private static double VAL_INNERTHRESHOLD = 0.1;
        private static double VAL_OUTERTHRESHOLD = 1E-12;
        /// <summary>
        /// Cap on the total number of line steps, shared by the inner and outer loops in
        /// DoRegression.
        /// </summary>
        private static double VAL_ITERMAX = 1000;
        /// <summary>
        /// Sentinel returned by CalculateStepForNewtonMethod when no step can be computed;
        /// DoRegression compares against it exactly.
        /// </summary>
        private static double NO_STEP_FOUND = -double.MaxValue;
        public CPCOGOCircularRegressionManager(CPGraphView currentView, Collection<CPGraphObject> selecteds)
        {

        }

        /// <summary>
        /// If no triple of points is non-collinear, this shows a message and returns null. The arc
        /// is built from a centre and radius in drawing coordinates, and GraphDoc only supplies the
        /// display precision and axis order for the confirmation message.
        /// </summary>
        public static CPArc DoRegression(List<CPPoint3D> points, CPGraphDoc GraphDoc)
        {
            double sumCircumcentreX = 0, sumCircumcentreY = 0;
            int circumcentreCount = 0;


            int pointCount = points.Count;


            // Working copies are taken relative to the first point so the squared terms in the
            // circumcentre formula stay small; the offset is added back at the end.
            Collection<CPPoint3D> collection = new Collection<CPPoint3D>();
            CPPoint3D firstPoint = points[0];
            for (int i = 0; i < pointCount; i++)
            {
                CPPoint3D value = new CPPoint3D(points[i] - firstPoint);
                collection.Add(value);
            }

            // Visits every triple i<k<j once, so n points give n(n−1)(n−2)/6 triples, for example
            // 10 triples for 5 points.
            for (int i = 0; i < pointCount - 2; i++)
            {
                for (int k = i + 1; k < pointCount - 1; k++)
                {
                    for (int j = k + 1; j < pointCount; j++)
                    {
                        CPPoint3D pointI = collection[i];
                        CPPoint3D pointK = collection[k];
                        CPPoint3D pointJ = collection[j];




                        double x = pointI.X;
                        double y = pointI.Y;
                        double xSquared = x * x;
                        double ySquared = y * y;
                        double x2 = pointK.X;
                        double y2 = pointK.Y;
                        double x2Squared = x2 * x2;
                        double y2Squared = y2 * y2;
                        double x3 = pointJ.X;
                        double y3 = pointJ.Y;
                        double x3Squared = x3 * x3;
                        double y3Squared = y3 * y3;
                        // Twice the signed triangle area; a value near zero means the three points
                        // are collinear and have no circumcentre, so the triple is skipped.
                        double twiceArea = (x3 - x2) * (y2 - y) - (x2 - x) * (y3 - y2);
                        if (Math.Abs(twiceArea) > PROX_ZERO_VAL)
                        {
                            // Circumcentre formula. For (0,0), (2,0), (0,2): twiceArea = −4, X =
                            // −8/−8 = 1 and Y = −(8)/−8 = 1, giving the centre (1,1).
                            double circumcentreX = ((y3 - y2) * (xSquared + ySquared) + (y - y3) * (x2Squared + y2Squared) + (y2 - y) * (x3Squared + y3Squared)) / (2 * twiceArea);
                            double circumcentreY = -((x3 - x2) * (xSquared + ySquared) + (x - x3) * (x2Squared + y2Squared) + (x2 - x) * (x3Squared + y3Squared)) / (2 * twiceArea);
                            sumCircumcentreX += circumcentreX;
                            sumCircumcentreY += circumcentreY;
                            circumcentreCount++;
                        }
                    }
                }
            }
            if (0 == circumcentreCount)
            {
                CPUserMessage.Show(COGOStrings.String21, MessageType.Message);

                return null;
            }
            // The starting guess is the plain mean of all circumcentres found.
            double centreX = sumCircumcentreX / circumcentreCount;
            double centreY = sumCircumcentreY / circumcentreCount;
            double cost = 0, dJdx = 0, dJdy = 0;
            double radius = 0;
            RecalculateRadius(collection, centreX, centreY, ref radius);
            if (!CalculateCostFunctionValue(collection, centreX, centreY, radius, ref cost, ref dJdx, ref dJdy))
            {
                return null;
            }
            string text = "";
            bool flag = false;
            // Refinement is skipped when the start already fits, that is, when the cost and the
            // length of (dJdx, dJdy) are both below PROX_ZERO_VAL.
            if (cost >= PROX_ZERO_VAL || CPMath.Hypot(dJdx, dJdy) >= PROX_ZERO_VAL)
            {
                double lastDirectionCost = cost;


                double previousDirectionX = 0, previousDirectionY = 0, previousDJdx = 0, previousDJdy = 0;
                // j counts line steps rather than directions, and the inner loop is what advances
                // it.
                int j = 0;
                while (j < VAL_ITERMAX)
                {
                    double directionX = -dJdx;
                    double directionY = -dJdy;
                    if (j != 0)
                    {
                        // Polak–Ribière factor, which mixes the previous direction into the new
                        // one; on the first pass there is no previous direction, so the plain
                        // negated sums are used.
                        double beta = (dJdx * (dJdx - previousDJdx) + dJdy * (dJdy - previousDJdy)) / (previousDJdx * previousDJdx + previousDJdy * previousDJdy);
                        directionX += beta * previousDirectionX;
                        directionY += beta * previousDirectionY;
                    }
                    previousDJdx = dJdx;
                    previousDJdy = dJdy;
                    previousDirectionX = directionX;
                    previousDirectionY = directionY;
                    double previousCost;
                    // Repeats Newton steps along the same direction until the relative cost change
                    // drops to 10% or below, or the step budget runs out.
                    do
                    {
                        previousCost = cost;
                        double step = CalculateStepForNewtonMethod(collection, centreX, centreY, radius, directionX, directionY);
                        if (step == NO_STEP_FOUND)
                        {
                            CPUserMessage.Show(COGOStrings.String22, MessageType.Message);

                            return null;
                        }
                        centreX += step * directionX;
                        centreY += step * directionY;
                        // The radius must be refreshed before scoring, because both the cost and
                        // the next step assume it is the mean distance from the current centre.
                        RecalculateRadius(collection, centreX, centreY, ref radius);
                        if (!CalculateCostFunctionValue(collection, centreX, centreY, radius, ref cost, ref dJdx, ref dJdy))
                        {
                            return null;
                        }
                        j++;
                    }
                    while (j < VAL_ITERMAX && Math.Abs(cost - previousCost) / cost > VAL_INNERTHRESHOLD);
                    // The fit has converged once a whole direction changes the cost by less than
                    // one part in 10^12 of the current cost.
                    if (Math.Abs(cost - lastDirectionCost) / cost < VAL_OUTERTHRESHOLD)
                    {
                        flag = true;
                        break;
                    }
                    lastDirectionCost = cost;
                }
                // This is reached only when the step budget ran out before convergence.
                if (!flag)
                {
                    text = string.Format(COGOStrings.String23, VAL_ITERMAX);

                    CPUserMessage.Show(text, MessageType.Message);
                    return null;
                }
            }
            // Undoes the first-point shift to return to drawing coordinates.
            double drawingX = centreX + firstPoint.X;
            double drawingY = centreY + firstPoint.Y;
            CPArc cpArc = new CPArc(new CPPoint3D(drawingX, drawingY), radius);
            string message = "";
            NumberFormatInfo numberFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
            string xText = drawingX.ToString(string.Format("N{0}", GraphDoc.Settings.CoordinatePrecision, numberFormat));
            string yText = drawingY.ToString(string.Format("N{0}", GraphDoc.Settings.CoordinatePrecision, numberFormat));
            string radiusText = radius.ToString(string.Format("N{0}", GraphDoc.Settings.LinearPrecision, numberFormat));
            // NEC notation shows X before Y; any other notation swaps the order to Y, X.
            if (GraphDoc.Settings.AxisNotation == AxisNotation.NEC)
            {
                message = string.Format(COGOStrings.String24, xText, yText, radiusText);
            }
            else
            {
                message = string.Format(COGOStrings.String25, yText, xText, radiusText);
            }
            // Cancelling the confirmation discards the fit.
            if (CPUserMessage.Show(message, MessageType.Confirmation) == DialogResult.Cancel)
            {
                return null;
            }
            return cpArc;
        }

        /// <summary>
        /// Sets meanRadius to the average distance from (xc, yc) to the points, which is the
        /// least-squares radius for a fixed centre; points at distances 3, 4 and 5 give 4.
        /// </summary>
        private static void RecalculateRadius(Collection<CPPoint3D> aoPto3D, double xc, double yc, ref double meanRadius)
        {
            meanRadius = 0;
            for (int i = 0; i < aoPto3D.Count; i++)
            {
                double x = aoPto3D[i].X - xc;
                double y = aoPto3D[i].Y - yc;
                meanRadius += CPMath.Hypot(x, y);
            }
            meanRadius /= aoPto3D.Count();
        }

        /// <summary>
        /// Fills valJ with Σ(d−r)(d+r) = Σ(d²−r²), which equals Σ(d−r)² because r is the mean of d;
        /// distances 3, 4, 5 with r = 4 give −7+0+9 = 2 = 1+0+1. dJdx and dJdy get 2·Σx(d−r)/d and
        /// 2·Σy(d−r)/d, with x and y measured from the centre. If any point lies within
        /// PROX_ZERO_VAL of the centre, this shows a message and returns false, since dividing by d
        /// would fail.
        /// </summary>
        private static bool CalculateCostFunctionValue(Collection<CPPoint3D> aoPto3D, double xc, double yc, double meanRadius, ref double valJ, ref double dJdx, ref double dJdy)
        {
            valJ = 0;
            dJdx = 0;
            dJdy = 0;
            for (int i = 0; i < aoPto3D.Count; i++)
            {
                double x = aoPto3D[i].X - xc;
                double y = aoPto3D[i].Y - yc;
                double distance = CPMath.Hypot(x, y);
                if (distance < PROX_ZERO_VAL)
                {
                    CPUserMessage.Show(COGOStrings.String26, MessageType.Message);

                    return false;
                }
                double residual = distance - meanRadius;
                double residualOverDistance = residual / distance;
                valJ += residual * (distance + meanRadius);
                dJdx += x * residualOverDistance;
                dJdy += y * residualOverDistance;
            }
            dJdx *= 2;
            dJdy *= 2;
            return true;
        }

        /// <summary>
        /// Newton step length along direction (u, v) from the centre; returns the NO_STEP_FOUND
        /// sentinel when the denominator is zero.
        /// </summary>
        private static double CalculateStepForNewtonMethod(Collection<CPPoint3D> aoPto3D, double xc, double yc, double meanRadius, double u, double v)
        {
            // Treats the centre as moving along (u, v) by a scalar t and builds the first and
            // second derivatives of ½Σ(d−r)² with respect to t. The returned step is the negated
            // ratio of the two, which is the Newton update for t.
            double slopeSum = 0, residualOverDistanceSum = 0, distanceRateSum = 0, curvatureSum = 0;
            for (int i = 0; i < aoPto3D.Count(); i++)
            {
                // Offsets here run from the point to the centre, the opposite sign to the other
                // methods, so distanceRate is how fast this point's distance grows as t increases.
                double dx = xc - aoPto3D[i].X;
                double dy = yc - aoPto3D[i].Y;
                double distance = CPMath.Hypot(dx, dy);
                double distanceRate = (dx * u + dy * v) / distance;
                double residual = distance - meanRadius;
                slopeSum += distanceRate * residual;
                residualOverDistanceSum += residual / distance;
                distanceRateSum += distanceRate;
                curvatureSum += distanceRate * distanceRate / distance;
            }
            // Second derivative in t. The −(Σ distanceRate)²/n term appears because the radius,
            // being the mean distance, moves with the centre.
            double denominator = (u * u + v * v) * residualOverDistanceSum - distanceRateSum * distanceRateSum / aoPto3D.Count() + meanRadius * curvatureSum;
            if (denominator == 0 || Math.Abs(-slopeSum / denominator) <= NO_STEP_FOUND)
            {
                return NO_STEP_FOUND;
            }
            return -slopeSum / denominator;
        }

    }
}
