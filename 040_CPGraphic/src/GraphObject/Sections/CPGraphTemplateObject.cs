/*
 * Base for the graphic wrappers of cross-section template objects. It keeps the wrapped template
 * object and draws its points as one polyline under the generic template style. It also offers
 * CreatePolyline, which each derived class shown uses to build its lines.
 */
using TortaTix.Point;
using TortaTix.Roads.Sections.Template;

namespace CPGraphic.GraphObject.Sections
{
    public class CPGraphTemplateObject : SysaNix.CPObject
    {
        #region Properties

        /// <summary>
        /// Only the constructor assigns this, and derived classes read it through their own typed
        /// casts.
        /// </summary>
        protected CPTemplateObject TemplateObject { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Contstrutor
        /// </summary>
        /// <param name="obj">Template Cross-section object</param>
        public CPGraphTemplateObject(CPTemplateObject obj)
            : base(SysaNix.ObjectType.Graphic, 1)
        {
            TemplateObject = obj;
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
            // This method is not virtual, so derived classes hide it, and a call through a
            // CPGraphTemplateObject reference runs this version.
            var graphObjectList = new System.Collections.Generic.List<CPGraphPolyline>();

            var points = TemplateObject.GetPoints();

            if (points != null && points.Count > 1)
            {
                var style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.TemplateTemplateStyle,
                    sectionSettings.TemplateTemplateLine);
                graphObjectList.Add(CreatePolyline(points, layer, style, this));
            }

            return graphObjectList;
        }

        /// <summary>
        /// Create a graph polyline 
        /// </summary>
        protected CPGraphPolyline CreatePolyline(
            System.Collections.Generic.List<CPPoint2D> points,
            CPGraphic.Layer.CPLayer layer, CPGraphic.Style.CPStyle style, SysaNix.CPObject obj)
        {
            var graphPolyline = new CPGraphPolyline(layer, style, null, TortaTix.PolylineType.Polyline, false);
            // Reference ties the drawn line to obj, which is null for the pavement reference
            // marks.
            graphPolyline.Reference = obj;
            foreach (var p in points)
            {
                // Cross-section points are 2D, so each vertex gets a Z of 0. An empty list would
                // give a polyline with no vertices, which callers avoid by checking for at least
                // two points.
                graphPolyline.Add3DPoint(p.X, p.Y, 0);
            }
            return graphPolyline;
        }

        #endregion
    }
}
