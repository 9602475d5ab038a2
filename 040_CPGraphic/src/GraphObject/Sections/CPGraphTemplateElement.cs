using TortaTix.Roads.Sections.Template;

namespace CPGraphic.GraphObject.Sections
{
    /// <summary>
    /// Draws a generic template element as a single polyline with the element style.
    /// </summary>
    public class CPGraphTemplateElement : CPGraphTemplateObject
    {
        #region Properties

        public CPTemplateElement Element
        {
            get { return this.TemplateObject as CPTemplateElement; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Contstrutor
        /// </summary>
        /// <param name="element">Template Cross-section object</param>
        public CPGraphTemplateElement(CPTemplateElement element)
            : base(element)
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

            var points = this.Element.GetPoints();
            // A null point list or fewer than two points leaves the list empty, so callers must
            // handle an empty result.
            if (points != null && points.Count > 1)
            {
                // Element lines use their own style name and line setting from the section
                // settings.
                var style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.TemplateElementStyle,
                    sectionSettings.TemplateElementLine);
                graphObjectList.Add(CreatePolyline(points, layer, style, this));
            }
            return graphObjectList;
        }

        #endregion

    }
}
