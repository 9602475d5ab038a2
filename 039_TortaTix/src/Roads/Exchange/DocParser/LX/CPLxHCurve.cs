using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.Exchange.LandXML;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
    /// <summary>
    /// 
    /// </summary>
    class CPLxHCurve : CPLxHElement
    {
        #region METHODS

        /// <summary>
        /// 
        /// </summary>
        protected override void Calculate()
        {
            var centreStart = new CPAngle(CentrePoint, StartPoint);
            var centreEnd = new CPAngle(CentrePoint, EndPoint);
            // The central angle is the turn from the start direction to the end direction seen
            // from the centre, counter-clockwise for a Left curve. Length is the arc length r·θ, so
            // a radius of 100 with 0.5 rad gives 50. An absent radius stays infinite.
            CentreAngle = CurveSense == CurveHSense.Left ? centreEnd - centreStart : centreStart - centreEnd;
            Length = CentreAngle.Radian*Radius;
            CPAngle azIn, azOut;
            var radialStart = new CPAzimuth(CentrePoint, StartPoint);
            var radialEnd = new CPAzimuth(CentrePoint, EndPoint);
            // The tangent is perpendicular to the radius. Here the azimuth from the centre to
            // the point is turned by π/2 with the sign chosen by the sense. Anything that is not
            // Left, including Aligned, takes the right-hand branch.
            if (CurveSense == CurveHSense.Left)
            {
                azIn = radialStart - System.Math.PI / 2;
                azOut = radialEnd - System.Math.PI / 2;
            }
            else
            {
                azIn = radialStart + System.Math.PI / 2;
                azOut = radialEnd + System.Math.PI / 2;
            }
            AzimuthIn = new CPAzimuth(azIn.Radian);
            AzimuthOut = new CPAzimuth(azOut.Radian);
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
            var xmlCenter = Element["Center"];
            var sc = System.StringComparison.InvariantCultureIgnoreCase;
            CentrePoint = GetPoint2DValue(xmlCenter);
            CurveSense = GetClockwiseValue(Element);
            Radius = GetDoubleValue(Element, "radius");
            var crvType = Element.GetAttribute("crvType");
            if (crvType.Equals("arc", sc))
            {
                CurveType = CPLxCurveType.Arc;
            }
            else if (crvType.Equals("chord", sc))
            {
                CurveType = CPLxCurveType.Chord;
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// 
        /// </summary>
        public CPAzimuth AzimuthIn
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CPAzimuth AzimuthOut
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CPAngle CentreAngle
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CPPoint2D CentrePoint
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CurveHSense CurveSense
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CPLxCurveType CurveType
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public double Length
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public double Radius
        {
            get;
            protected set;
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        public CPLxHCurve(System.Xml.XmlElement element)
            : base(element)
        {
            AzimuthIn = null;
            AzimuthOut = null;
            CentreAngle = new CPAngle();
            CentrePoint = new CPPoint2D();
            CurveSense = CurveHSense.Aligned;
            CurveType = CPLxCurveType.Undefined;
            Length = double.PositiveInfinity;
            Radius = double.PositiveInfinity;
        }

        #endregion
    }
}
