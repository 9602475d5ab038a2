/*
 * Base for horizontal alignment pieces read from LandXML, holding the start point, end point and
 * start station that every piece shares. The static Parse is the entry point. It chooses the
 * subclass from the element name, fills the shared values, then runs the subclass's Parse and
 * Calculate in that order.
 */
using TortaTix.Point;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
    /// <summary>
    /// 
    /// </summary>
    abstract class CPLxHElement : CPLxElement
    {
        #region METHODS

        /// <summary>
        /// 
        /// </summary>
        protected abstract void Calculate();

        #endregion

        #region PROPERTIES

        /// <summary>
        /// 
        /// </summary>
        public CPPoint2D EndPoint
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public CPPoint2D StartPoint
        {
            get;
            protected set;
        }

        /// <summary>
        /// 
        /// </summary>
        public double StaStart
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
        protected CPLxHElement(System.Xml.XmlElement element)
            : base(element)
        {
            EndPoint = new CPPoint2D();
            StartPoint = new CPPoint2D();
            StaStart = 0;
        }

        #endregion

        #region FIELDS

        /// <summary>
        /// 
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static CPLxHElement Parse(System.Xml.XmlElement element)
        {
            // A null element gives null. Names are compared ignoring case, and any name other than
            // Curve, Line or Spiral also gives null.
            if (element != null)
            {
                CPLxHElement hElement = null;
                var sc = System.StringComparison.InvariantCultureIgnoreCase;
                if (element.Name.Equals("Curve", sc))
                {
                    hElement = new CPLxHCurve(element);
                }
                else if (element.Name.Equals("Line", sc))
                {
                    hElement = new CPLxHTangent(element);
                }
                else if (element.Name.Equals("Spiral", sc))
                {
                    hElement = new CPLxHSpiral(element);
                }

                // An element with no child nodes is returned as it was created: default points,
                // station 0, nothing parsed or calculated, and azimuths left null.
                if (hElement != null && hElement.Element.HasChildNodes)
                {
                    hElement.StaStart = GetDoubleValue(hElement.Element, "staStart");
                    hElement.EndPoint = GetPoint2DValue(hElement.Element["End"]);
                    hElement.StartPoint = GetPoint2DValue(hElement.Element["Start"]);
                    // Parse must run before Calculate. Calculate needs the values Parse reads,
                    // such as a curve's centre or a spiral's PI, as well as the shared points set
                    // just above.
                    hElement.Parse();
                    hElement.Calculate();
                }

                return hElement;
            }
            return null;
        }

        #endregion
    }
}
