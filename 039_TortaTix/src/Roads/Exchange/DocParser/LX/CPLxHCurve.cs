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
            // The central angle is the start direction minus the end direction seen from the
            // centre. Length is the arc length r·θ, so a radius of 100 with 0.5 rad gives 50. An
            // absent radius stays infinite.
            CentreAngle = centreStart - centreEnd;
            Length = CentreAngle.Radian*Radius;
            CPAngle azIn, azOut;
            // The tangent is perpendicular to the radius. Here the direction from the centre to
            // the point is turned by π with the sign chosen by the sense. Anything that is not
            // Left, including Aligned, takes the right-hand branch.
            if (CurveSense == CurveHSense.Left)
            {
                azIn = centreStart - System.Math.PI;
                azOut = centreEnd + System.Math.PI;
            }
            else
            {
                azIn = centreStart + System.Math.PI;
                azOut = centreEnd - System.Math.PI;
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
