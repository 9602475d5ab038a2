using TortaTix.Roads.Sections.Template;

namespace CPGraphic.GraphObject.Sections
{
    /// <summary>
    /// Draws the median of a template cross section as one styled polyline.
    /// </summary>
    public class CPGraphMedian : CPGraphTemplateObject
    {
        #region Properties

        public CPMedian Median
        {
            get { return this.TemplateObject as CPMedian; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Contstrutor
        /// </summary>
        /// <param name="median">Template Cross-section object</param>
        public CPGraphMedian(CPMedian median)
            : base(median)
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

            var points = this.Median.GetPoints();
            // A missing point list or fewer than two points produces an empty list instead of a
            // polyline.
            if (points != null && points.Count > 1)
            {
                // The median has its own style name and line setting, separate from the platform
                // and element styles.
                var style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.TemplateMedianStyle,
                    sectionSettings.TemplateMedianLine);
                graphObjectList.Add(CreatePolyline(points, layer, style, this));
            }

            return graphObjectList;
        }

        #endregion
    }
}
