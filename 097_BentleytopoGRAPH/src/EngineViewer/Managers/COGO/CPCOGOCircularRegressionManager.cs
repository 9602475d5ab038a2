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
        private static double PROX_ZERO_VAL = 1E-10;
        private static double VAL_INNERTHRESHOLD = 0.1;
        private static double VAL_OUTERTHRESHOLD = 1E-12;
        private static double VAL_ITERMAX = 1000;
        private static double DBL_EPSILON = (-1.7976931348623157E+308);
        public CPCOGOCircularRegressionManager(CPGraphView currentView, Collection<CPGraphObject> selecteds)
        {

        }

        /// <summary>
        /// Seeds the centre with the average circumcentre of every non-collinear triple, then
        /// refines it by conjugate-gradient steps on the cost sum of (d^2 - r^2). Needs at least
        /// one point; with fewer than three, no triple exists and the user sees a message and null.
        /// </summary>
        public static CPArc DoRegression(List<CPPoint3D> points, CPGraphDoc GraphDoc)
        {
            double num = 0, num2 = 0;
            int num3 = 0;


            int num8 = points.Count;


            // Coordinates are shifted so the first point is the origin, which keeps the squared
            // terms small; the first point is added back to the centre before returning.
            Collection<CPPoint3D> collection = new Collection<CPPoint3D>();
            CPPoint3D cpPoint3D = points[0];
            for (int i = 0; i < num8; i++)
            {
                CPPoint3D value = new CPPoint3D(points[i] - cpPoint3D);
                collection.Add(value);
            }

            for (int i = 0; i < num8 - 2; i++)
            {
                for (int k = i + 1; k < num8 - 1; k++)
                {
                    for (int j = k + 1; j < num8; j++)
                    {
                        CPPoint3D cpPoint3D2 = collection[i];
                        CPPoint3D cpPoint3D3 = collection[k];
                        CPPoint3D cpPoint3D4 = collection[j];




                        double x = cpPoint3D2.X;
                        double y = cpPoint3D2.Y;
                        double num18 = x * x;
                        double num19 = y * y;
                        double x2 = cpPoint3D3.X;
                        double y2 = cpPoint3D3.Y;
                        double num22 = x2 * x2;
                        double num18b = y2 * y2;
                        double x3 = cpPoint3D4.X;
                        double y3 = cpPoint3D4.Y;
                        double num24 = x3 * x3;
                        double num25 = y3 * y3;
                        // Twice the signed triangle area of the three points; near zero means they
                        // are collinear and have no circumcentre, so the triple is skipped.
                        double num26 = (x3 - x2) * (y2 - y) - (x2 - x) * (y3 - y2);
                        if (Math.Abs(num26) > PROX_ZERO_VAL)
                        {
                            // Circumcentre of the triple. Example: (0,0), (2,0), (0,2) gives area
                            // term 4 and centre (1,1).
                            double num27 = ((y3 - y2) * (num18 + num19) + (y - y3) * (num22 + num18b) + (y2 - y) * (num24 + num25)) / (2 * num26);
                            double num28 = -((x3 - x2) * (num18 + num19) + (x - x3) * (num22 + num18b) + (x2 - x) * (num24 + num25)) / (2 * num26);
                            num += num27;
                            num2 += num28;
                            num3++;
                        }
                    }
                }
            }
            if (0 == num3)
            {
                CPUserMessage.Show(COGOStrings.String21, MessageType.Message);

                return null;
            }
            // Mean of all circumcentres is the starting centre.
            double num29 = num / num3;
            double num30 = num2 / num3;
            double num31 = 0, num32 = 0, num33 = 0;
            double num34 = 0;
            RecalculateRadius(collection, num29, num30, ref num34);
            if (!CalculateCostFunctionValue(collection, num29, num30, num34, ref num31, ref num32, ref num33))
            {
                return null;
            }
            string text = "";
            bool flag = false;
            // Refinement is skipped when the start already has near-zero cost and gradient, e.g.
            // all points exactly on one circle.
            if (num31 >= PROX_ZERO_VAL || CPMath.Hypot(num32, num33) >= PROX_ZERO_VAL)
            {
                double num35 = num31;


                double num36 = 0, num37 = 0, num38 = 0, num39 = 0;
                int j = 0;
                // Outer loop picks a search direction; the inner loop takes line-search steps
                // along it. j counts inner steps, so VAL_ITERMAX caps all steps combined.
                while (j < VAL_ITERMAX)
                {
                    double num40 = -num32;
                    double num41 = -num33;
                    if (j != 0)
                    {
                        // Fletcher-Reeves style factor mixing the previous direction into the new
                        // steepest-descent direction; the first pass uses the plain negative
                        // gradient.
                        double num42 = (num32 * (num32 - num38) + num33 * (num33 - num39)) / (num38 * num38 + num39 * num39);
                        num40 += num42 * num36;
                        num41 += num42 * num37;
                    }
                    num38 = num32;
                    num39 = num33;
                    num36 = num40;
                    num37 = num41;
                    double num43;
                    do
                    {
                        num43 = num31;
                        double num44 = CalculateStepForNewtonMethod(collection, num29, num30, num34, num40, num41);
                        // The sentinel means no usable step length was found.
                        if (num44 == DBL_EPSILON)
                        {
                            CPUserMessage.Show(COGOStrings.String22, MessageType.Message);

                            return null;
                        }
                        num29 += num44 * num40;
                        num30 += num44 * num41;
                        RecalculateRadius(collection, num29, num30, ref num34);
                        if (!CalculateCostFunctionValue(collection, num29, num30, num34, ref num31, ref num32, ref num33))
                        {
                            return null;
                        }
                        int num45 = j + 1;
                        j = num45;
                    }
                    while (j < VAL_ITERMAX && Math.Abs(num31 - num43) / num31 > VAL_INNERTHRESHOLD);
                    // Converged once a whole direction changes the cost by less than 1E-12
                    // relative.
                    if (Math.Abs(num31 - num35) / num31 < VAL_OUTERTHRESHOLD)
                    {
                        flag = true;
                        break;
                    }
                    num35 = num31;
                }
                if (!flag)
                {
                    text = string.Format(COGOStrings.String23, VAL_ITERMAX);

                    CPUserMessage.Show(text, MessageType.Message);
                    return null;
                }
            }
            // Undo the shift by the first point to return to drawing coordinates.
            double num46 = (double)(num29 + cpPoint3D.X);
            double num47 = (double)(num30 + cpPoint3D.Y);
            CPArc cpArc = new CPArc(new CPPoint3D((double)num46, (double)num47), num34);
            string text2 = "";
            NumberFormatInfo numberFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
            string text3 = num46.ToString(string.Format("N{0}", GraphDoc.Settings.CoordinatePrecision, numberFormat));
            string text4 = num47.ToString(string.Format("N{0}", GraphDoc.Settings.CoordinatePrecision, numberFormat));
            string text5 = num34.ToString(string.Format("N{0}", GraphDoc.Settings.LinearPrecision, numberFormat));
            // Argument order differs by axis notation so the coordinates appear in the order the
            // notation expects.
            if (GraphDoc.Settings.AxisNotation == AxisNotation.NEC)
            {
                text2 = string.Format(COGOStrings.String24, text3, text4, text5);
            }
            else
            {
                text2 = string.Format(COGOStrings.String25, text4, text3, text5);
            }
            // Cancel in the confirmation dialog discards the fitted circle.
            if (CPUserMessage.Show(text2, MessageType.Confirmation) == DialogResult.Cancel)
            {
                return null;
            }
            return cpArc;
        }

        /// <summary>
        /// Mean distance from the centre to the points; this is the radius that goes with a given
        /// centre.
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
        /// Returns false, after showing a message, if any point lies on the centre, because the
        /// gradient divides by that distance.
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
                double num = CPMath.Hypot(x, y);
                if (num < PROX_ZERO_VAL)
                {
                    CPUserMessage.Show(COGOStrings.String26, MessageType.Message);

                    return false;
                }
                double num2 = num - meanRadius;
                double num3 = num2 / num;
                // (d - r)(d + r) = d^2 - r^2, so valJ sums how far each squared distance is from
                // the squared radius.
                valJ += num2 * (num + meanRadius);
                dJdx += x * num3;
                dJdy += y * num3;
            }
            dJdx *= 2;
            dJdy *= 2;
            return true;
        }

        /// <summary>
        /// Newton step length along direction (u, v) from the centre; returns the DBL_EPSILON
        /// sentinel when the denominator is zero.
        /// </summary>
        private static double CalculateStepForNewtonMethod(Collection<CPPoint3D> aoPto3D, double xc, double yc, double meanRadius, double u, double v)
        {
            double num = 0, num2 = 0, num3 = 0, num4 = 0;
            for (int i = 0; i < aoPto3D.Count(); i++)
            {
                double num5 = xc - aoPto3D[i].X;
                double num6 = yc - aoPto3D[i].Y;
                double num7 = CPMath.Hypot(num5, num6);
                double num8 = (num5 * u + num6 * v) / num7;
                double num9 = num7 - meanRadius;
                num += num8 * num9;
                num2 += num9 / num7;
                num3 += (double)num8;
                num4 += num8 * num8 / num7;
            }
            // Dividing the squared sum by the count accounts for the mean radius also moving as
            // the centre moves.
            double denominator = (u * u + v * v) * num2 - (double)(num3 * num3) / aoPto3D.Count() + (double)(meanRadius * num4);
            if (denominator == 0 || Math.Abs(-num / denominator) <= DBL_EPSILON)
            {
                return DBL_EPSILON;
            }
            return -num / denominator;
        }

    }
}
