/*
 * Turns an embankment from a road cross-section template into drawable polylines, choosing the
 * line settings by whether the target layer is nested.
 */
using TortaTix.Roads.Sections.Template;

namespace CPGraphic.GraphObject.Sections
{
    public class CPGraphEmbankment : CPGraphTemplateObject
    {
        #region Properties

        public CPEmbankment Embankment
        {
            get { return this.TemplateObject as CPEmbankment; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Contstrutor
        /// </summary>
        /// <param name="embankment">Template Cross-section object</param>
        public CPGraphEmbankment(CPEmbankment embankment)
            : base(embankment)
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

            // Embankment casts the stored template object with as, so it is null unless the
            // constructor received a CPEmbankment.
            var points = this.Embankment.GetPoints();
            // One point cannot form a segment, so fewer than two points, or none, gives an empty
            // list.
            if (points != null && points.Count > 1)
            {
                CPGraphic.Style.CPStyleLine style = null;
                // Both branches use the embankment style name. A top-level layer takes the
                // template embankment line settings, while a layer with a parent takes the project
                // profile line settings.
                if (layer.Parent == null)
                {
                    style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.TemplateEmbankmentStyle,
                        sectionSettings.TemplateEmbankmentLine);
                }
                else
                {
                    style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.TemplateEmbankmentStyle,
                        sectionSettings.ProjectProfileLine);
                }
                // The polyline references this graphic object, not the embankment itself.
                graphObjectList.Add(CreatePolyline(points, layer, style, this));
            }

            return graphObjectList;
        }

        #endregion
    }
}
