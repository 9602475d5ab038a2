/*
 * Reads a LandXML Spiral element into its PI point, length, start and end radii, rotation sense
 * and spiral type, and derives incoming and outgoing azimuths. CPLxHElement.Parse fills the shared
 * start and end points first, then calls Parse and Calculate here, in that order.
 */
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Roads.Exchange.LandXML;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
    /// <summary>
    /// 
    /// </summary>
    class CPLxHSpiral : CPLxHElement
    {
        #region METHODS

        /// <summary>
        /// 
        /// </summary>
        protected override void Calculate()
        {
            // Both azimuths pair an end point of the spiral with PI, so they depend on Parse
            // having read PI first. A missing PI element leaves PI at the default point.
            AzimuthIn = new CPAzimuth(StartPoint, PI);
            AzimuthOut = new CPAzimuth(EndPoint, PI);
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
            var xmlPI = Element["PI"];
            PI = GetPoint2DValue(xmlPI);
            // Each of these three attributes reads as positive infinity when it is missing or
            // written as INF.
            Length = GetDoubleValue(Element, "length");
            RadiusEnd = GetDoubleValue(Element, "radiusEnd");
            RadiusStart = GetDoubleValue(Element, "radiusStart");
            SpiralSense = GetClockwiseValue(Element);
            // The enum value is taken from the position in this list. It must match the
            // CPLxSpiralType order used by ToString, which is 1-based, so idx here starts at 1.
            // With no match, SpiralType stays Undefined.
            int idx = 1;
            var spiType = Element.GetAttribute("spiType");
            string[] options =
            {
                "biquadratic", "bloss", "clothoid", "cosine", "cubic", "sinusoid", "revBiquadratic",
                "revBloss", "revCosine", "revSinusoid", "sineHalfWave", "biquadraticParabola",
                "cubicParabola", "japaneseCubic", "radioid", "weinerBogen"
            };
            foreach (var option in options)
            {
                if (spiType.Equals(option, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    // For "Clothoid" the third option matches, so idx is 3 and SpiralType becomes
                    // (CPLxSpiralType)3. CPLxConfigurator.ToString maps that back through
                    // options[2] to "clothoid".
                    SpiralType = (CPLxSpiralType) idx;
                    break;
                }
                idx++;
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
        public double Length
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CPPoint2D PI
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public double RadiusEnd
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public double RadiusStart
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CurveHSense SpiralSense
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CPLxSpiralType SpiralType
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
        public CPLxHSpiral(System.Xml.XmlElement element)
            : base(element)
        {
            // Until Parse runs, the numbers are infinite, the sense is Aligned and the type is
            // Undefined. An element with no child nodes keeps these values, because
            // CPLxHElement.Parse then skips both Parse and Calculate.
            AzimuthIn = null;
            AzimuthOut = null;
            Length = double.PositiveInfinity;
            PI = new CPPoint2D();
            RadiusEnd = double.PositiveInfinity;
            RadiusStart = double.PositiveInfinity;
            SpiralSense = CurveHSense.Aligned;
            SpiralType = CPLxSpiralType.Undefined;
        }

        #endregion
    }
}
