/*
 * Adapts a horizontal curve (CPCurveH) for editing in a property grid. The hidden Curve holds the
 * data, and every member except CurveType reads and writes through to it. The numeric properties
 * turn double.PositiveInfinity, which the curve uses as its unset value, into null and back, so a
 * blank cell clears the value. While Curve is null, each getter returns null and each setter does
 * nothing.
 */
using System.ComponentModel;

using TortaTix;
using TortaTix.Roads;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    internal class TagHCurve
    {        
        [Browsable(false)]
        public TortaTix.Roads.HorizontalAlignment.CPCurveH Curve { get; set; }

        /// <summary>
        /// Stored on the tag itself and not forwarded to Curve, so it can be set before or without
        /// a curve.
        /// </summary>
        public CurveHType? CurveType { get; set; }

        public string StartPointName
        {
            get
            {
                return (Curve == null)
                    ? null
                    : Curve.StartPointName;
            }
            set { if (Curve != null) Curve.StartPointName = value; }
        }

        /// <summary>
        /// Example: assigning null stores PositiveInfinity in StartProgressive and the getter then
        /// returns null; assigning 12.5 stores 12.5 and reads back 12.5.
        /// </summary>
        public double? Progressive
        {
            get
            {
                return (Curve != null && Curve.StartProgressive != double.PositiveInfinity)
                    ? Curve.StartProgressive
                    : null;
            }
            set
            {
                if (Curve == null)
                    return;

                if (!value.HasValue)
                {
                    Curve.StartProgressive = double.PositiveInfinity;
                    return;
                }

                Curve.StartProgressive = value.Value;
            }
        }

        /// <summary>
        /// X and Y write the coordinates of Curve.StartPoint and follow the same infinity-as-empty
        /// rule as Progressive.
        /// </summary>
        public double? X
        {
            get
            {
                return (Curve != null && Curve.StartPoint.X != double.PositiveInfinity)
                    ? Curve.StartPoint.X
                    : null;
            }
            set
            {
                if (Curve == null)
                    return;

                if (!value.HasValue)
                {
                    Curve.StartPoint.X = double.PositiveInfinity;
                    return;
                }

                Curve.StartPoint.X = value.Value;
            }
        }

        public double? Y
        {
            get
            {
                return (Curve != null && Curve.StartPoint.Y != double.PositiveInfinity)
                    ? Curve.StartPoint.Y
                    : null;
            }
            set
            {
                if (Curve == null)
                    return;

                if (!value.HasValue)
                {
                    Curve.StartPoint.Y = double.PositiveInfinity;
                    return;
                }

                Curve.StartPoint.Y = value.Value;
            }
        }                                                                               
    }
}
