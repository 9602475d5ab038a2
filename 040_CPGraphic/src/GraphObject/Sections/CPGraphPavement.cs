/*
 * Draws a pavement template as polylines, one set for each pavement layer whose type the section
 * settings show, each styled under a name picked from the layer type. Shoulder layers add left and
 * right shoulder lines. They also add, at most once per side, a three-point concordance line that
 * joins the shoulder to the pavement's concordance points. An optional project profile line
 * follows. CreateReferenceLines draws a small cross marker at a given point, and all polylines
 * come from the base class's CreatePolyline.
 */
using System;
using TortaTix.Point;
using TortaTix.Roads.Sections.Template;

namespace CPGraphic.GraphObject.Sections
{
    /// <summary>
    /// Template Cross-section graph pavement
    /// </summary>
    public class CPGraphPavement : CPGraphTemplateObject
    {
        #region Properties

        public TortaTix.Roads.Sections.Template.CPPavement Pavement
        {
            // Null when the wrapped template object is not a CPPavement, and GetGraphObjects
            // assumes it is one.
            get { return this.TemplateObject as TortaTix.Roads.Sections.Template.CPPavement; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pavement"></param>
        public CPGraphPavement(TortaTix.Roads.Sections.Template.CPPavement pavement)
            : base(pavement)
        {
        }

        #endregion

        #region Graphic Methods

        /// <summary>
        /// Maps each layer type to the document style name under which its line style is looked up.
        /// </summary>
        private string GetStyleName(TortaTix.Roads.Sections.Template.PavementLayerType type)
        {
            switch (type)
            {
                case PavementLayerType.Generic:
                    return CPGraphic.Document.GraphDocStrings.GenericPavement;
                case PavementLayerType.Surface:
                    return CPGraphic.Document.GraphDocStrings.SurfacePavement;
                case PavementLayerType.Base:
                    return CPGraphic.Document.GraphDocStrings.BasePavement;
                case PavementLayerType.SubBase:
                    return CPGraphic.Document.GraphDocStrings.SubBasePavement;
                case PavementLayerType.SubGrade:
                    return CPGraphic.Document.GraphDocStrings.SubGradePavement;
                case PavementLayerType.Shoulder:
                    return CPGraphic.Document.GraphDocStrings.ShoulderPavement;
                default:
                    // A type outside the six listed values raises InvalidEnumArgumentException, so
                    // adding a PavementLayerType needs a matching case here.
                    throw new System.ComponentModel.InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// To obtain a list of graph objects that represents the template cross-section
        /// </summary>
        /// <param name="layer">Active layer</param>
        /// <param name="sectionSettings">User Defined Settings</param>
        /// <returns>List of graph objects</returns>
        public System.Collections.Generic.List<CPGraphPolyline> GetGraphObjects
            (CPGraphic.Layer.CPLayer layer, CPGraphic.Document.Settings.CPSectionSettings sectionSettings, bool showProjectProfileLine)
        {
            var graphObjectList = new System.Collections.Generic.List<CPGraphPolyline>();

            // These flags limit the concordance line to the first shoulder layer that has enough
            // points on that side.
            var hasLeftConcordance=false;
            var hasRightConcordance=false;
            for (int i=0;i<this.Pavement.Layers.Count;i++)
            {
                var pavementLayer = this.Pavement.Layers[i];
                // Hidden layer types get no style lookup and no polylines.
                if (sectionSettings.ShowPavementLine(pavementLayer.Type) == false)
                    continue;

                // The same style serves every polyline of this layer, including its shoulder and
                // concordance lines.
                var style = layer.GraphDoc.GetLineStyle(this.GetStyleName(pavementLayer.Type),
                    sectionSettings.GetPavementLine(pavementLayer.Type));

                if (pavementLayer.Type == PavementLayerType.Shoulder)
                {
                    if (pavementLayer.LeftShoulderPoints != null &&
                        pavementLayer.LeftShoulderPoints.Count > 1)
                    {
                        // Shoulder and concordance polylines reference the pavement layer, so a
                        // picked line leads back to the layer that produced it.
                        var  polyline=this.CreatePolyline(pavementLayer.LeftShoulderPoints, layer, style, pavementLayer);
                        graphObjectList.Add(polyline);

                        if (hasLeftConcordance==false)
                        {
                            if (this.Pavement.FirstLeftConcordancePoint!=null)
                            {
                                var points=new System.Collections.Generic.List<CPPoint2D>(); 
                                // The left concordance runs from the first left shoulder point
                                // through the first and second left concordance points, all tagged
                                // FillingAndFreeboard.
                                points.Add(new CPPoint2D(pavementLayer.LeftShoulderPoints[0], TortaTix.General.GeometricType.FillingAndFreeboard));
                                points.Add(new CPPoint2D(this.Pavement.FirstLeftConcordancePoint,TortaTix.General.GeometricType.FillingAndFreeboard));
                                points.Add(new CPPoint2D(this.Pavement.SecondLeftConcordancePoint, TortaTix.General.GeometricType.FillingAndFreeboard));
                                var polylineConcordance=this.CreatePolyline(points, layer, style, pavementLayer);
                                graphObjectList.Add(polylineConcordance);
                            }
                            // This is set even when no concordance point exists, so later shoulder
                            // layers do not try again on this side.
                            hasLeftConcordance=true;
                        }
                    }

                    if (pavementLayer.RightShoulderPoints != null &&
                        pavementLayer.RightShoulderPoints.Count > 1)
                    {
                        var polyline = this.CreatePolyline(pavementLayer.RightShoulderPoints, layer, style, pavementLayer);
                        graphObjectList.Add(polyline);
                        if (hasRightConcordance==false)
                        {
                            if (this.Pavement.LastRightConcordancePoint!=null)
                            {
                                var points=new System.Collections.Generic.List<CPPoint2D>();
                                // On the right the line starts at the second shoulder point, index
                                // 1, then runs to the last and the second right concordance
                                // points.
                                points.Add(new CPPoint2D(pavementLayer.RightShoulderPoints[1], TortaTix.General.GeometricType.FillingAndFreeboard));
                                points.Add(new CPPoint2D(this.Pavement.LastRightConcordancePoint, TortaTix.General.GeometricType.FillingAndFreeboard));
                                points.Add(new CPPoint2D(this.Pavement.SecondRightConcordancePoint, TortaTix.General.GeometricType.FillingAndFreeboard));
                                var polylineConcordance=this.CreatePolyline(points, layer, style, pavementLayer);
                                graphObjectList.Add(polylineConcordance);
                            }
                            hasRightConcordance=true;
                        }
                    }
                }

                // This also runs for shoulder layers, so one shoulder layer can yield its side
                // lines plus its main points line.
                if (pavementLayer.Points!=null && pavementLayer.Points.Count>1)
                {
                    var polyline = CreatePolyline(pavementLayer.Points, layer, style, pavementLayer);
                    graphObjectList.Add(polyline);
                }
            }

            // Drawn after all layers and only when the caller asks for it. It references the
            // pavement rather than a layer.
            if (showProjectProfileLine==true && this.Pavement.ProjectPoints != null && this.Pavement.ProjectPoints.Count > 1)
            {
                var style = layer.GraphDoc.GetLineStyle(CPGraphic.Document.GraphDocStrings.ProjectProfileStyle,
                    sectionSettings.ProjectProfileLine);
                graphObjectList.Add(CreatePolyline(this.Pavement.ProjectPoints, layer, style, this.Pavement));
            }

            return graphObjectList;
        }

        /// <summary>
        /// Returns two segments that cross at referencePoint, each 0.4 units long. For (10, 5) the
        /// horizontal runs from (9.8, 5) to (10.2, 5) and the vertical from (10, 4.8) to (10, 5.2).
        /// Neither segment references a template object.
        /// </summary>
        public System.Collections.Generic.List<CPGraphPolyline> CreateReferenceLines(CPPoint2D referencePoint,
            CPGraphic.Layer.CPLayer layer, CPGraphic.Style.CPStyle style)
        {
            var graphObjectList = new System.Collections.Generic.List<CPGraphPolyline>();

            var points = new System.Collections.Generic.List<CPPoint2D>();
            points.Add(new CPPoint2D(referencePoint.X - 0.2, referencePoint.Y));
            points.Add(new CPPoint2D(referencePoint.X + 0.2, referencePoint.Y));
            graphObjectList.Add(this.CreatePolyline(points, layer, style, null));

            points = new System.Collections.Generic.List<CPPoint2D>();
            points.Add(new CPPoint2D(referencePoint.X, referencePoint.Y -0.2));
            points.Add(new CPPoint2D(referencePoint.X, referencePoint.Y + 0.2));
            graphObjectList.Add(this.CreatePolyline(points, layer, style, null));

            return graphObjectList;
        }

        #endregion
    }
}
