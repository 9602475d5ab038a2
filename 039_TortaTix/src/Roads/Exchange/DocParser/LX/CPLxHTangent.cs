/*
 * Wraps a LandXML Line element of a horizontal alignment; it reads no attributes of its own and
 * derives one azimuth from the start and end points that CPLxHElement.Parse has set.
 */
using TortaTix.General;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
    /// <summary>
    /// 
    /// </summary>
    class CPLxHTangent : CPLxHElement
    {
        #region METHODS

        /// <summary>
        /// 
        /// </summary>
        protected override void Calculate()
        {
            // Azimuth stays null when the element has no child nodes, because Calculate is then
            // never called.
            Azimuth = new CPAzimuth(StartPoint, EndPoint);
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void Parse()
        {
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// 
        /// </summary>
        public CPAzimuth Azimuth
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
        public CPLxHTangent(System.Xml.XmlElement element)
            : base(element)
        {
            Azimuth = null;
        }

        #endregion
    }
}
