/*
 * Wraps a CPPointsCloud for display: the graphic object and the cloud refer to each other through
 * GraphPointsCloud, and the graphic reads positions, extents, colours and the triangular mesh from
 * the cloud. PopulateDrawableCollection emits the point array, an optional translation for linked
 * documents and the mesh triangles. GetValue answers the engine's queries for visibility,
 * per-point colours and mesh edges, computing colours on first request and caching them in the
 * cloud. SelectedPoints holds the picked points, drives the blips and is emptied on deselection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;

using CPGraphic.Style;
using CPGraphic.Layer;
using CPGraphic.Document;
using CPGraphic.Document.Settings;

using SysaNix;
using CPEngineControl;
using CPEngineControl.Interfaces;
using CPEngineControl.Drawable;

using TortaTix.PointCloud;
using TortaTix.Point;

using TortaTix.General;



namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Esta clase manipula la grafica de una nube de puntos
    /// </summary>
    public class CPGraphPointsCloud : CPExtendedGraphObject
    {
        /// <summary>
        /// Es el nombre del modelo
        /// </summary>
        public String Name { set; get; }

        /// <summary>
        /// Es la descripcion del modelo
        /// </summary>
        public String Description { set; get; }

        /// <summary>
        /// El puntero a la clase donde se encuentran los parametros del modelo
        /// </summary>
        public CPPointsCloud PointsCloud { get; set; }

        /// <summary>
        /// The cloud colour is stored in point attribute slot 3.
        /// </summary>
        public Color Color { set { SetPointColor(3, value); } get { return GetPointColor(3); } }

        public CPPoint3D this[int index]
        {
            // Returns the cloud's own point object for the index.
            get { return PointsCloud[index]; }
        }

        public override bool Selected
        {
            get { return base.Selected; }
            // Deselecting empties SelectedPoints, so no point blips remain. Selecting keeps any
            // points already picked.
            set
            {
                base.Selected = value;

                if (!base.Selected)
                    SelectedPoints.Clear();
            }
        }

        /// <summary>
        /// El punto de las nubes de puntos cuando esta siendo seleccionado
        /// </summary>
        public CPPoint3DCollection SelectedPoints = new CPPoint3DCollection();

        public CPPoint3D SelectedPoint
        {
            // Gives the first picked point, or null when none is picked.
            get { return (SelectedPoints.Count > 0) ? SelectedPoints[0] : null; }
        }

        /// <summary>
        /// The origin is the cloud's first point, or null for a missing or empty cloud. Assignments
        /// are ignored.
        /// </summary>
        public override CPPoint3D PtOrigin
        {
            get { return (PointsCloud != null && PointsCloud.Count > 0) ? PointsCloud[0] : null; }
            set { }
        }

        /// <summary>
        /// Este constructor es usado cuando se esta creando el model de dibujo
        /// </summary>
        /// <param name="layer">es el layer donde estan contenidas las propiedades de los dibujos</param>
        /// <param name="style">es la clase donde se especifican las propiedades graficas de los dibujos</param>
        /// <param name="bAddToLayer">Idica si el model se debe adicionar al layer</param>
        public CPGraphPointsCloud(CPLayer layer = null, CPStyle style = null, bool bAddToLayer = true)
            : base(layer, style, GraphType.PointCloud, bAddToLayer)
        {
            // The new cloud is linked back to this graphic at once.
            PointsCloud = new CPPointsCloud();
            PointsCloud.GraphPointsCloud = this;
            Name = string.Empty;
            Description = string.Empty;
        }

        /// <summary>
        /// A passed cloud is used as it is and marked as not owned; with none, a new empty cloud is
        /// made, as in the constructor above.
        /// </summary>
        public CPGraphPointsCloud(CPLayer layer, CPStyle style, CPPointsCloud pointsCloud = null, bool bAddToLayer = true)
            : base(layer, style, GraphType.PointCloud, bAddToLayer)
        {
            // Both branches end by linking the cloud back to this graphic. A passed cloud that was
            // linked to another wrapper now points here.
            if (pointsCloud != null)
            {
                PointsCloud = pointsCloud;
                OwnGeomObject = false;
            }
            else
            {
                PointsCloud = new CPPointsCloud();
            }

            Name = string.Empty;
            Description = string.Empty;
            PointsCloud.GraphPointsCloud = this;
        }

        public CPGeomObject GetAttachedGeomObj()
        {
            return PointsCloud;
        }

        public virtual CPPoint3D GetPointAt(int elementPosition)
        {
            // Returns null when there is no cloud; otherwise the cloud's indexer handles the
            // position.
            if (PointsCloud != null)
                return PointsCloud[elementPosition];

            return null;
        }

        protected override List<CPEngineControl.CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPEngineControl.CPBlip> blips = new List<CPEngineControl.CPBlip>();

            // Only picked points get blips, so a cloud with no picked points shows none.
            foreach (CPPoint3D point in SelectedPoints)
                blips.Add(new CPEngineControl.CPBlip(this, point.X, point.Y, point.Z, CPEngineControl.CPBlipType.None));

            return blips;
        }

        public override CPStatus InitMaxMin()
        {
            // Extents are copies of the cloud's PtMax and PtMin, so later changes to this object's
            // box leave the cloud's points untouched.
            PtMax = new CPPoint3D(PointsCloud.PtMax);
            PtMin = new CPPoint3D(PointsCloud.PtMin);

            return CPStatus.OK;
        }

        public override void CalculateMaxMin()
        {
            // Before a drawable collection exists, the base calculation is used; after that,
            // extents come from the cloud through InitMaxMin.
            if (DrawableCollection == null)
                base.CalculateMaxMin();
            else
                InitMaxMin();
        }

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();

            // A missing or empty cloud yields a cleared collection with no Begin/End pair.
            if (PointsCloud == null || PointsCloud.Count == 0)
                return DrawableCollection;

            DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
            // The draw colour is always the contour single colour here. Per-point colours reach
            // the engine through GetValue.
            DrawableCollection.AddDrawableFormat(DrawableType.SetColor, GraphDoc.Settings.ContourSettings.SingleColor);

            DrawableCollection.AddDrawableDoubleArray(PointsCloud.PointsOfTheCloud);

            // GraphDoc must be a CPGraphDocPointsCloud or the cast throws. The offset is the
            // document translation minus LinkTranslation: (100, 200, 0) minus (90, 200, 5) gives
            // (10, 0, -5).
            if (((CPGraphDocPointsCloud)GraphDoc).LinkTranslation != null)
            {
                CPPoint3D aux = ((CPGraphDocPointsCloud)GraphDoc).LinkTranslation;
                CPPoint3D linkTranslation = (GraphDoc.PtTranslation - aux);
                DrawableCollection.AddPointCloudTranslation(linkTranslation.X, linkTranslation.Y, linkTranslation.Z);
            }

            // The mesh is flagged visible only when it is calculated and enabled in settings.
            // Triangles are sent whenever the mesh is calculated.
            DrawableCollection.AddDrawableFormat(DrawableType.SetShowMesh, 
                PointsCloud.TriangularMesh.Calculated && GraphDoc.Settings.ContourSettings.ShowTriangularMesh);

            if (PointsCloud.TriangularMesh.Calculated)
                DrawableCollection.AddDrawableTriangleArray(PointsCloud.TriangularMesh.Triangles);

            if (isLink)
                DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);

            DrawableCollection.AddDrawable(DrawableType.End);

            return DrawableCollection;
        }

        public override bool AcceptSnapType(SnapType type)
        {
            if (type == SnapType.Point)
                return true;

            return false;
        }

        public override string ToString()
        {
            return PointsCloud.ToString();
        }

        public override object GetValue(CPEngineControl.Interfaces.GraphicValueType valueType)
        {
            switch (valueType)
            {
                case GraphicValueType.PointCloudVisible:
                    return (GraphDoc as CPGraphDocPointsCloud).Settings.ContourSettings.ShowPoints;
                case GraphicValueType.MeshVisible:
                    return (GraphDoc.Settings.ContourSettings.ShowTriangularMesh && PointsCloud.TriangularMesh.Calculated);
                case GraphicValueType.PointCloudColorArray:
                    // With SingleColor the result is one Color, not the cloud's colour list.
                    if (GraphDoc.Settings.ContourSettings.ColorOption == PointCloudColorOption.SingleColor)
                        return GraphDoc.Settings.ContourSettings.SingleColor;

                    // Colours are built once and reused while ColorsOfTheCloud is non-null. A
                    // change in settings does not rebuild them on this path.
                    if (PointsCloud.ColorsOfTheCloud == null)
                        CalculateColors();

                    return PointsCloud.ColorsOfTheCloud;
                case GraphicValueType.TriangleEdges:
                    // Returns the mesh sides as the array the engine draws as triangle edges.
                    return PointsCloud.TriangularMesh.TriangleSides.SideArray();
                default:
                    return base.GetValue(valueType);
            }
        }

        /// <summary>
        /// Rebuilds the colour list in point order so that colour i belongs to point i. ClearColors
        /// runs first so that nothing is appended to an old list.
        /// </summary>
        private void CalculateColors()
        {
            PointsCloud.ClearColors();
            CPContoursSettings settings = GraphDoc.Settings.ContourSettings;

            // Range colours use this object's extents, so those extents must already be set, for
            // example by InitMaxMin.
            double maxZ = this.PtMax.Z;
            double minZ = this.PtMin.Z;
            for (int indx = 0; indx < PointsCloud.Count; indx++)
            {
                if (settings.ColorOption == PointCloudColorOption.ByPoint)
                {
                    Color color = PointsCloud.GetPointColor(indx);
                    // A colour with all four channels at zero counts as unset and is replaced by
                    // the single colour.
                    if (color.A == 0 && color.R == 0 && color.G == 0 && color.B == 0)
                        PointsCloud.AddColor(settings.SingleColor);
                    else
                        PointsCloud.AddColor(color);
                }
                else
                {
                    double z = PointsCloud.GetZ(indx);
                    if (settings.ColorOption == PointCloudColorOption.Bands)
                    {
                        // With no colour bands defined, every point falls back to the single
                        // colour.
                        if (settings.PointColorBands.Count == 0)
                            PointsCloud.AddColor(settings.SingleColor);
                        else
                            PointsCloud.AddColor(settings.PointColorBands.GetColor(z));
                    }
                    else//color por rango
                    {
                        // Points with infinite Z (no elevation) get MinPointColor instead of a
                        // range colour.
                        if (z == double.PositiveInfinity)
                            PointsCloud.AddColor(settings.MinPointColor);
                        else
                            PointsCloud.AddColor(settings.GetColorByRange(z, maxZ, minZ));
                    }
                }
            }
        }

        /// <summary>
        /// Only base data is read and written. Name, Description and the cloud points are not part
        /// of this stream.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
        }
    }
}
