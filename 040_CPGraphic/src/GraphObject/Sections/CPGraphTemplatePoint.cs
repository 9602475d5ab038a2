using TortaTix.Roads.Sections.Template;

namespace CPGraphic.GraphObject.Sections
{
    /// <summary>
    /// Draws a template point's geometry as a polyline when it provides two or more points.
    /// </summary>
    public class CPGraphTemplatePoint : CPGraphTemplateObject
    {
        #region Properties

        public CPTemplatePoint Point
        {
            get { return this.TemplateObject as CPTemplatePoint; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Contstrutor
        /// </summary>
        /// <param name="point">Template Cross-section object</param>
        public CPGraphTemplatePoint(CPTemplatePoint point)
            : base(point)
        {
        }

        #endregion

        #region Graphic Methods

        /// <summary>
        /// To obtain a list of graph objects that represents the template cross-section
        /// </summary>
        /// <param name="layer">Active layer</param>
        /// <param name="sectionSettings">User Defined Settings</param>
        /// <returns>List of graph objects</returns>
        public System.Collections.Generic.List<CPGraphPolyline> GetGraphObjects(
            CPGraphic.Layer.CPLayer layer, CPGraphic.Document.Settings.CPSectionSettings sectionSettings)
        {
            var graphObjectList = new System.Collections.Generic.List<CPGraphPolyline>();

            var points = this.Point.GetPoints();

            // With fewer than two points nothing is drawn and the list comes back empty.
            if (points != null && points.Count > 1)
            {
                // The platform style name and platform line setting are used here, so template
                // points look the same as the platform surface.
                var style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.TemplatePlatformStyle,
                    sectionSettings.TemplatePlatformLine);
                graphObjectList.Add(CreatePolyline(points, layer, style, this));
            }

            return graphObjectList;
        }

        #endregion
    }
}
