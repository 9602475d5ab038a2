using TortaTix.Roads.Sections.Template;

namespace CPGraphic.GraphObject.Sections
{
    /// <summary>
    /// Draws the platform surface and, through a separate method, its left and right shoulders.
    /// </summary>
    public class CPGraphPlatform : CPGraphTemplateObject
    {
        #region Properties

        public CPPlatform Platform
        {
            get { return this.TemplateObject as CPPlatform; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Contstrutor
        /// </summary>
        /// <param name="platform">Template Cross-section object</param>
        public CPGraphPlatform(CPPlatform platform)
            : base(platform)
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

            // Only the surface points are drawn here; shoulders come from GetGraphShoulderObjects,
            // so callers need both methods for the full platform.
            if (this.Platform.SurfacePoints != null && this.Platform.SurfacePoints.Count > 1)
            {
                var style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.TemplatePlatformStyle,
                    sectionSettings.TemplatePlatformLine);
                graphObjectList.Add(CreatePolyline(this.Platform.SurfacePoints, layer, style, this));
            }

            return graphObjectList;
        }

        /// <summary>
        /// To obtain a list of graph objects that represents the template cross-section
        /// </summary>
        /// <param name="layer">Active layer</param>
        /// <param name="sectionSettings">User Defined Settings</param>
        /// <returns>List of graph objects</returns>
        public System.Collections.Generic.List<CPGraphPolyline> GetGraphShoulderObjects(
            CPGraphic.Layer.CPLayer layer, CPGraphic.Document.Settings.CPSectionSettings sectionSettings)
        {
            var graphObjectList = new System.Collections.Generic.List<CPGraphPolyline>();

            // The style is fetched once and shared by both shoulders, even when neither side gets
            // drawn.
            var style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.TemplateShoulderStyle,
                sectionSettings.TemplateShoulderLine);

            // A side is drawn only when its shoulder object exists and has at least two points;
            // each side is checked on its own.
            if (this.Platform.LeftShoulder!=null && 
                this.Platform.LeftShoulderPoints != null && this.Platform.LeftShoulderPoints.Count > 1)
            {
                graphObjectList.Add(CreatePolyline(this.Platform.LeftShoulderPoints, layer, style, this));
            }
 
            if (this.Platform.RightShoulder!=null && 
                this.Platform.RightShoulderPoints != null && this.Platform.RightShoulderPoints.Count > 1)
            {
                graphObjectList.Add(CreatePolyline(this.Platform.RightShoulderPoints, layer, style, this));
            }

            return graphObjectList;
        }

        #endregion
    }
}
