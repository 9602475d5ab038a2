/*
 * Extension methods that read geometry values of horizontal alignment curves for reports. When a
 * curve kind has no such quantity, they return NaN or an empty string.
 */
using System;
using System.Linq;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix;

using Telerik.Reporting;
 

namespace Bentley.topoGRAPH.Reporting
{
    internal static class CPReportExtensions
    {
        /// <summary>
        /// Circular curves report Radius and spirals report R. Tangents and any other curve type
        /// give NaN.
        /// </summary>
        public static double GetRadius(this CPCurveH curve)
        {
            if (curve is CPCurveHCircular)
            {
                return (curve as CPCurveHCircular).Radius;
            }
            else if (curve is CPCurveHSpiral)
            {
                return (curve as CPCurveHSpiral).R;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Only spirals have the A parameter; every other curve type gives NaN.
        /// </summary>
        public static double GetParamter(this CPCurveH curve)
        {
            if (curve is CPCurveHSpiral)
            {
                return (curve as CPCurveHSpiral).A;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Returns text formatted by the default ToString. For a tangent it gives the outgoing
        /// azimuth rather than a central angle, and other curve types give an empty string.
        /// </summary>
        public static string GetCentralAngle(this CPCurveH curve)
        {
            if (curve is CPCurveHCircular)
            {
                return (curve as CPCurveHCircular).CentralAngle.ToString();
            }
            else if (curve is CPCurveHSpiral)
            {
                return (curve as CPCurveHSpiral).CentralAngle.ToString();
            }
            else if (curve is CPCurveHTangent)
            {
                return (curve as CPCurveHTangent).OutgoingAzimuth.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// A spiral's length is reduced by its L1 value; other curves return their full Length.
        /// </summary>
        public static double GetLength(this CPCurveH curve)
        {
            if (curve is CPCurveHSpiral)
            {
                return (curve as CPCurveHSpiral).Length - (curve as CPCurveHSpiral).L1;
            }
            else
            {
                return curve.Length;
            }
        }

        /// <summary>
        /// Counts the curves of the PI's own alignment that belong to this PI and are incoming,
        /// middle or outgoing spirals. The result is 0 when there are none.
        /// </summary>
        public static int CountSpiralCurves(this CPPhi phi)
        {
            var curves = from c in phi.HAlignment.Curves
                         where c.Pih == phi &&
                         (c.CurveType == TortaTix.CurveHType.IncomingSpiral ||
                         c.CurveType == TortaTix.CurveHType.MiddleSpiral ||
                         c.CurveType == TortaTix.CurveHType.OutgoingSpiral)
                         select c;
            int iCurves = curves.Count();
            return iCurves;
        }

    }
    
}
