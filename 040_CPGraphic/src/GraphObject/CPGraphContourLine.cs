/*
 * Shows one contour line of a point-cloud document as a graphic object that cannot be selected and
 * whose visibility follows the document's ShowContours setting. The contour data is held by
 * reference. It comes from the constructor or from a stream, or it is looked up in the point-cloud
 * document by Guid when drawing finds it missing. Drawing first adds elevation labels for main
 * lines that have label positions. It then adds the line itself, as raw points or as a spline
 * depending on the interpolation method. No blips are produced, so the object offers no snap
 * points.
 */
using SysaNix;
using CPStyle = CPGraphic.Style.CPStyle;

namespace CPGraphic.GraphObject
{
    using Attribute;
    using CPEngineControl;
    using CPEngineControl.Drawable;
    using TortaTix.General;
    using TortaTix.Point;
    using TortaTix.PointCloud;
    using TortaTix.PointCloud.Contours;
    using global::CPGraphic.Document;
    using global::CPGraphic.Font;
    using global::CPGraphic.Layer;
    using global::CPGraphic.Style;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    public class CPGraphContourLine : CPExtendedGraphObject
    {
        #region Members

        #region Private

        /// <summary>
        /// Held by reference as given; may be null until PopulateDrawableCollection fetches it.
        /// </summary>
        private CPContourLine contourLine;

        #endregion

        #endregion

        #region Proprieta'

        public CPContourLine ContourLine { get { return contourLine; } }

        /// <summary>
        /// Style for elevation labels; while it is null, which the constructor sets, no labels are
        /// created.
        /// </summary>
        public CPStyleLabel LabelStyle { get; set; }

        /// <summary>
        /// Visibility depends only on the document setting, not on the object's own state.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return GraphDoc.Settings.ContourSettings.ShowContours;
            }
        }

        public override bool IsSelectable
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Costruttori

        public CPGraphContourLine(CPLayer layer,
                                  CPStyle style,
                                  CPContourLine contourLine,
                                  bool addToLayer = true)
            : base(layer, style, GraphType.ContourLine, addToLayer)
        {
            // The contour is stored as given, so changes made to it show on the next redraw.
            this.contourLine = contourLine;
            this.LabelStyle = null;
        }

        #endregion

        /// <summary>
        /// Builds a label showing the elevation at the index-th label position, or returns null
        /// when the contour has no points or no label style is set. The label is not added to the
        /// layer.
        /// </summary>
        private CPGraphLabel CreateQuotaLabelAt(int index)
        {
            if (contourLine.Points.Count > 0 && LabelStyle != null)
            {
                // The direction is taken from the segment nearest to the label's position.
                var ptLabel = contourLine.GetQuotaLabelPointAt(index);
                int segIndex = 0;
                double bestDist = double.MaxValue;
                // Finds the segment closest to the label point in XY by projecting the point onto
                // each segment, with t clamped to [0, 1], and comparing squared distances. For
                // segment (0,0)-(10,0) and label (4,3), t = 0.4, the foot is (4,0) and the squared
                // distance is 9.
                for (int i = 0; i + 1 < contourLine.Points.Count; i++)
                {
                    CPPoint3D ptA = contourLine.Points[i];
                    CPPoint3D ptB = contourLine.Points[i + 1];
                    double dx = ptB.X - ptA.X;
                    double dy = ptB.Y - ptA.Y;
                    double len2 = dx * dx + dy * dy;
                    double t = len2 > 0 ? Math.Max(0, Math.Min(1, ((ptLabel.X - ptA.X) * dx + (ptLabel.Y - ptA.Y) * dy) / len2)) : 0;
                    double ex = ptLabel.X - (ptA.X + t * dx);
                    double ey = ptLabel.Y - (ptA.Y + t * dy);
                    double dist = ex * ex + ey * ey;
                    if (dist < bestDist)
                    {
                        bestDist = dist;
                        segIndex = i;
                    }
                }
                CPPoint3D ptCenter = contourLine.Points[segIndex];
                // With a single point there is no segment, so both ends are the first point.
                CPPoint3D ptBack = contourLine.Points.Count > 1 ? contourLine.Points[segIndex + 1] : contourLine.Points[0];
                CPAngle azCenter = new CPAngle(ptCenter, ptBack);

                var quotaLabel = new CPGraphLabel(Layer, LabelStyle, contourLine.GetQuotaLabelPointAt(index),
                    String.Format("{0:0.###}", contourLine.Elevation), false);
                var labelAttr = quotaLabel.GetLabelAttribute(0);
                // Segment angles above π are turned by a further π and aligned MiddleLeft instead
                // of MiddleRight.
                labelAttr.Rotation = azCenter.Radian > Math.PI ? azCenter.Radian + Math.PI : azCenter.Radian;
                labelAttr[AttributeLabelFlagType.Rotation] = true;
                labelAttr.Alignment = azCenter.Radian > Math.PI ? TextAlignment.MiddleLeft : TextAlignment.MiddleRight;
                labelAttr[AttributeLabelFlagType.Alignment] = true;

                quotaLabel.SetAttribute(labelAttr, 0);

                return quotaLabel;
            }
            else
                return null;
        }

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // The collection is rebuilt from scratch on every call.
            DrawableCollection.Clear();

            // A missing contour is fetched from the point-cloud document by Guid; if that lookup
            // fails, the empty collection is returned.
            if (contourLine == null)
            {
                if (HasValidGuid())
                {
                    contourLine = ((CPGraphDocPointsCloud)GraphDoc).GetContourLine(Guid);
                    if (contourLine == null)
                    {
                        return DrawableCollection;
                    }
                }
            }

            var attributeLine = GetLineAttribute(0);

            Color color = attributeLine.Color;

            // Elevation labels are added before the line's Begin group, each with its own
            // drawables.
            if (contourLine.IsMainLine)
            {
                if (contourLine.HasQuotaLabels())
                {
                    for (int i = 0; i < contourLine.GetQuotaLabelCount(); i++)
                    {
                        var quotaLabel = CreateQuotaLabelAt(i);
                        if (quotaLabel != null)
                            DrawableCollection.AddRange(quotaLabel.PopulateDrawableCollection(filter, isLink));
                    }
                }
            }

            // Each format step must return OK for the next one to run; if one fails, the line and
            // End are skipped.
            if (DrawableCollection.AddDrawableFormat(DrawableType.Begin, this) == CPStatus.OK)
            {
                if (DrawableCollection.AddDrawableFormat(DrawableType.SetColor, color) == CPStatus.OK)
                {
                    if (DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, attributeLine.Thickness) == CPStatus.OK)
                    {
                        CPPoint3D ptOrigin = new CPPoint3D(0, 0, 0);

                        // Normal contours are drawn through their stored points and other methods
                        // through spline points computed here. If the spline fails, Begin is still
                        // closed by End with no line between.
                        if (ContourLine.Method == ContoursInterpolationMethod.Normal)
                        {
                            DrawableCollection.AddDrawable(DrawableType.Continuous);
                            foreach (var point in contourLine.Points)
                            {
                                // Z comes from the contour's elevation, not from the point.
                                DrawableCollection.AddDrawablePoint(ptOrigin.X + point.X, ptOrigin.Y + point.Y, ptOrigin.Z + ContourLine.Elevation);
                            }
                            DrawableCollection.AddDrawable(DrawableType.ContinuousEnd);
                        }
                        else
                        {
                            if (contourLine.CalculateSpLine() == CPStatus.OK)
                            {
                                DrawableCollection.AddDrawable(DrawableType.Continuous);
                                foreach (var spPoint in contourLine.SplinePoints)
                                {
                                    DrawableCollection.AddDrawablePoint(ptOrigin.X + spPoint.X, ptOrigin.Y + spPoint.Y, ptOrigin.Z + ContourLine.Elevation);
                                }
                                DrawableCollection.AddDrawable(DrawableType.ContinuousEnd);
                            }
                        }
                        if (isLink)
                            DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
                        DrawableCollection.AddDrawable(DrawableType.End);
                        CalculateMaxMin();
                    }
                }
            }

            return DrawableCollection;
        }

        /// <summary>
        /// Returns no blips, so the contour gives no snap points.
        /// </summary>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            var blips = new List<CPBlip>();

            return blips;
        }

        #region Serializzazione

        /// <summary>
        /// The contour is read only for version 1, into a fresh CPContourLine; other versions keep
        /// the current reference.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {
                contourLine = new CPContourLine(0, false, ContoursInterpolationMethod.Normal);
                contourLine.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Written after the base data, the order SerializeIn expects.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            contourLine.SerializeOut(binStream);
        }
        #endregion
    }
}
