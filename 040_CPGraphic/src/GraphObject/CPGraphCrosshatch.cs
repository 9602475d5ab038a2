/*
 * Draws a region given by a list of boundary points, either as a solid background fill or as
 * parallel hatch lines with an optional border, and turns it into drawables. The properties read
 * and write four attribute slots through the base class: slot 0 for the border line, 1 for the
 * hatch lines, 2 for the hatch settings and 3 for the background. PopulateDrawableCollection
 * clears the shared DrawableCollection and then either emits the filled polygon or calls
 * CreateCrosshatch. CreateCrosshatch sweeps lines across the bounding box through CreateLine,
 * which clips each one against the boundary with RecalculateIfIntercepPolyLine and appends the
 * inside pieces through AddLine. Move, scale and rotate change the boundary points in place before
 * passing on to the base class.
 */
using System;
using System.Collections.Generic;
using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using CPEngineControl.Drawable;
using SysaNix;
using System.Drawing;
using System.ComponentModel;
using System.Collections.ObjectModel;
using CPEngineControl;

namespace CPGraphic.GraphObject
{
    public class CPGraphCrosshatch: CPExtendedGraphObject
    {
        /// <summary>
        /// Orders points by ascending X, so the crossings along one hatch line come out left to
        /// right. Equal X gives 0, and List.Sort leaves the order of such points unspecified.
        /// </summary>
        private static Comparison<CPPoint3D> compareByX = (CPPoint3D p1, CPPoint3D p2) => p1.X == p2.X ? 0 : p1.X > p2.X ? 1 : -1;

        #region [ Public Properties ]

        /// <summary>
        /// The border properties use line slot 0. CreateCrosshatch also takes the border's pattern
        /// from this same slot.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return GetLineColor(0);
            }
            set
            {
                SetLineColor(0, value);
            }
        }
        public CPPatternLine BorderPattern
        {
            get
            {
                return GetLinePattern(0);
            }
            set
            {
                SetLinePattern(0, value);
            }
        }
        public double BorderThickness
        {
            get
            {
                return GetLineThickness(0);
            }
            set
            {
                SetLineThickness(0, value);
            }
        }

        /// <summary>
        /// The hatch line properties use slot 1. ChangeLineAttribute copies LineColor and
        /// LineThickness onto every hatch piece.
        /// </summary>
        public Color LineColor
        {
            get
            {
                return GetLineColor(1);
            }
            set
            {
                SetLineColor(1, value);
            }
        }
        public CPPatternLine LinePattern
        {
            get
            {
                return GetLinePattern(1);
            }
            set
            {
                SetLinePattern(1, value);
            }
        }
        public double LineThickness
        {
            get
            {
                return GetLineThickness(1);
            }
            set
            {
                SetLineThickness(1, value);
            }
        }

        /// <summary>
        /// The hatch on/off switches, the spacing and the angle all live in slot 2.
        /// </summary>
        public bool TurnedOnBorder
        {
            get
            {
                return GetCrosshatchShowBorder(2);
            }
            set
            {
                SetCrosshatchShowBorder(2, value);
            }
        }
        public bool TurnedOnHatch
        {
            get
            {
                return GetCrosshatchShowHatch(2);
            }
            set
            {
                SetCrosshatchShowHatch(2, value);
            }
        }
        /// <summary>
        /// This is the perpendicular spacing between hatch lines. CreateCrosshatch turns it into a
        /// vertical step of Distance / cos(angle).
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Distance
        {
            get
            {
                return GetCrosshatchDistance(2);
            }
            set
            {
                SetCrosshatchDistance(2, value);
            }
        }
        /// <summary>
        /// CreateCrosshatch reads this in radians. After at most one subtraction of π it must lie
        /// in 0..π; otherwise neither the hatch nor the border is drawn.
        /// </summary>
        public CPAngle Angle
        {
            get
            {
                return GetCrosshatchAngle(2);
            }
            set
            {
                SetCrosshatchAngle(2, value);
            }
        }

        /// <summary>
        /// This is slot 3. When BackgroundTurnedOn is true, PopulateDrawableCollection emits only
        /// the filled polygon, with no hatch and no border.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return GetBackgroundColor(3);
            }
            set
            {
                SetBackgroundColor(3, value);
            }
        }
        public bool BackgroundTurnedOn
        {
            get
            {
                return GetBackgroundOn(3);
            }
            set
            {
                SetBackgroundOn(3, value);
            }
        }

        /// <summary>
        /// Holds the boundary points that every geometric method reads or changes.
        /// </summary>
        public CPCrosshatch Crosshatch { get; set; }

        #endregion
        #region [ Constructor ]

        /// <summary>
        /// Passes PointsCollection, possibly null, to CPCrosshatch unchanged.
        /// </summary>
        public CPGraphCrosshatch(CPLayer layer = null, CPStyle style = null, Collection<CPPoint3D> PointsCollection = null, bool addToLayer = true)
            : base(layer, style, GraphType.Crosshatch, addToLayer)
        {
            Crosshatch = new CPCrosshatch(PointsCollection);

        }

        /// <summary>
        /// The copy gets its own CPCrosshatch built from the source's, rather than sharing the
        /// source's instance.
        /// </summary>
        public CPGraphCrosshatch(CPGraphCrosshatch graphCrosshatch)
            : base(graphCrosshatch)
        {
            Crosshatch = new CPCrosshatch(graphCrosshatch.Crosshatch);
        }

        #endregion

        #region [ Private Methods ]

        /// <summary>
        /// Clips one sweep line against the boundary. It tests the segment between each pair of
        /// consecutive points i and i+1 and collects every crossing; with fewer than two points the
        /// list stays empty.
        /// </summary>
        private List<CPPoint3D> RecalculateIfIntercepPolyLine(CPGraphPolyline polyline, CPPoint3D Pt1Row1, CPPoint3D Pt2Row1)
        {
            List<CPPoint3D> retList = new List<CPPoint3D>();
            CPPoint3D pt1 = new CPPoint3D();
            CPPoint3D pt2 = new CPPoint3D();
            CPPoint3D point = new CPPoint3D();

            for (int i = 0; i < polyline.Polyline.Points.Count - 1; i++)
            {
                pt1 = polyline.Polyline.Points[i];
                pt2 = polyline.Polyline.Points[i + 1];

                if (CPGeomUtil.Intersec2D(pt1, pt2, Pt1Row1, Pt2Row1, ref point))
                {
                    // Stores a copy, because the same point variable is passed by ref on every
                    // iteration.
                    retList.Add(new CPPoint3D(point));
                }
            }
            return retList;
        }

        /// <summary>
        /// Turns one clipped piece into a two-point polyline with the smaller-X point first, gives
        /// it the hatch attributes, and appends its drawables to this object's DrawableCollection.
        /// </summary>
        private void AddLine(CPPoint3D firstPoint, CPPoint3D secondPoint, bool isLink)
        {

            // Slot 1 supplies only the pattern here. ChangeLineAttribute takes colour and
            // thickness from LineColor and LineThickness, which read the same slot.
            CPAttributeLine line = this.GetLineAttribute(1);

            CPGraphPolyline polyline = new CPGraphPolyline(this.GraphDoc.LayerCollection.CurrentLayer, this.GraphDoc.CurrentStyleCollection[StyleType.Line], null, PolylineType.Polygon, false);

            if (secondPoint.X < firstPoint.X)
            {
                polyline.Add3DPoint(secondPoint);
                polyline.Add3DPoint(firstPoint);
            }
            else
            {
                polyline.Add3DPoint(firstPoint);
                polyline.Add3DPoint(secondPoint);
            }

            // O Método ss não usa as espessuras que ss insere no arquivo sz por isso tornou-=ss necessarrio trocar os atributos das linhas do crosshatch para ter um melhor efeito
            ChangeLineAttribute(line, ref polyline);

            this.DrawableCollection.AddRange(polyline.PopulateDrawableCollection(null, isLink));
        }

        /// <summary>
        /// Copies the hatch colour, thickness and pattern into attribute 0 of the temporary line,
        /// marks all three flags as set, and writes the attribute back with SetAttribute.
        /// </summary>
        private void ChangeLineAttribute(CPAttributeLine crosshatchAttributeLine, ref CPGraphPolyline line)
        {
            CPAttributeLine lineAux = line.GetLineAttribute(0);
            lineAux.Color = LineColor;
            lineAux.Thickness = LineThickness;
            lineAux.PatternLine = crosshatchAttributeLine.PatternLine;

            lineAux[AttributeLineFlagType.Color] = true;
            lineAux[AttributeLineFlagType.Thickness] = true;
            lineAux[AttributeLineFlagType.Pattern] = true;

            line.SetAttribute(lineAux, 0);
        }
        
        /// <summary>
        /// Draws one hatch line that starts at (Xmin, Yn), then advances Yn by YInterval so the
        /// caller's loop moves on to the next line. The crossings with the boundary are sorted and
        /// joined in pairs (0-1, 2-3, …), so each pair bounds one piece.
        /// </summary>
        private void CreateLine(double Xmax, double Ymax, double Xmin, double Ymin, ref double Yn, double YInterval, double rotate, CPGraphPolyline graphPolyline, bool isLink)
        {
            double r = 0;
            double x_aux = 0;
            double y_aux = 0;

            List<CPPoint3D> retPts = null;

            x_aux = Xmax;
            y_aux = Yn;

            CPMath.Rotate2DPoint(Xmin, Yn, ref x_aux, ref y_aux, rotate);

            // r is how far the adjusted point falls short of Xmax. Moving it r in X and
            // r·tan(rotate) in Y keeps it on a line of slope tan(rotate) while putting its X at
            // Xmax.
            r = (Xmax - x_aux);
            x_aux = x_aux + r;
            y_aux = y_aux + (r * Math.Sin(rotate) / Math.Cos(rotate));

            retPts = RecalculateIfIntercepPolyLine(graphPolyline, new CPPoint3D(Xmin, Yn), new CPPoint3D(x_aux, y_aux));

            // After sorting, neighbouring crossings in the list are adjacent along the line, which
            // is what the pairing below relies on.
            retPts.Sort(compareByX);

            // A trailing unpaired crossing is dropped. A pair at the same point is skipped, so no
            // zero-length line is added.
            for (int i = 0; i < retPts.Count; i = i + 2)
            {
                if (i + 1 < retPts.Count)
                {
                    if ((retPts[i].X != retPts[i + 1].X) || (retPts[i].Y != retPts[i + 1].Y))
                        AddLine(retPts[i], retPts[i + 1], isLink);

                }
            }

            // The step comes from CreateCrosshatch. For angles above π/2 it is negative, so Yn
            // moves downward.
            Yn = Yn + YInterval;
        }

        /// <summary>
        /// Appends the hatch pieces first and then the border to DrawableCollection. graphPolyline
        /// serves both as the clipping boundary for CreateLine and as the border that gets drawn.
        /// </summary>
        private void CreateCrosshatch(bool isLink)
        {
            CPAttributeLine line = GetLineAttribute(0);
            double rotate = Angle.Radian;

            // A temporary polygon copied from the boundary points, used for the intersection tests
            // and reused for the border.
            CPGraphPolyline graphPolyline = new CPGraphPolyline(this.GraphDoc.LayerCollection.CurrentLayer, this.GraphDoc.CurrentStyleCollection[StyleType.Line], null, PolylineType.Polygon, false);
            foreach (CPPoint3D p in this.Crosshatch.PointsCollection)
            {
                graphPolyline.Add3DPoint(p.X, p.Y, p.Z);
            }

            // Draw crosshatch; a distance that is not positive would never reach the far bound.
            if (this.TurnedOnHatch && this.Distance > 0)
            {
                // Bounding box of the boundary. With no points the infinities remain, the start Y
                // works out as NaN or infinite, and neither while loop below runs.
                double Xmax = double.NegativeInfinity, Ymax = double.NegativeInfinity, Xmin = double.PositiveInfinity, Ymin = double.PositiveInfinity;
                foreach (CPPoint3D p in this.Crosshatch.PointsCollection)
                {
                    if (p.X > Xmax)
                        Xmax = p.X;

                    if (p.Y > Ymax)
                        Ymax = p.Y;

                    if (p.X < Xmin)
                        Xmin = p.X;

                    if (p.Y < Ymin)
                        Ymin = p.Y;
                }

                double XInterval = 0;
                double YInterval = 0;

                // Hatch lines repeat every π, so an angle in (π, 2π] is brought into (0, π]. Only
                // one π is removed, so a negative angle, or one still above π, reaches the final
                // else and returns before the border is drawn.
                if (rotate > Math.PI)
                {
                    rotate = rotate - Math.PI;
                }

                // For 0..π/2 the sweep runs upward; YInterval holds the current start Y and
                // XInterval the step. The start is lowered by width·tan(rotate), so the first line
                // meets Ymin at Xmax. E.g. Distance 1, rotate 45°, Xmin 0, Xmax 10, Ymin 0: step ≈
                // 1.414 and the sweep starts at Y = -10.
                if (rotate >= 0.0 && rotate <= (Math.PI / 2))
                {
                    XInterval = this.Distance / Math.Cos(rotate);
                    YInterval = (Xmax - Xmin) / Math.Cos(rotate) * Math.Sin(rotate);

                    YInterval = Ymin - YInterval;
                    while (YInterval < Ymax)
                    {
                        CreateLine(Xmax, Ymax, Xmin, Ymin, ref YInterval, XInterval, rotate, graphPolyline, isLink);
                    }

                }
                else if (rotate > (Math.PI / 2) && rotate <= Math.PI)
                {
                    // For (π/2, π], angle = rotate − π has a positive cosine, so the step is
                    // negated and the sweep starts above Ymax and moves down while Y is above
                    // Ymin. E.g. rotate 135°, width 10, Ymax 10, Distance 1: start Y = 20, step ≈
                    // -1.414. CreateLine still receives rotate, whose tangent equals that of
                    // angle.
                    double angle = rotate - Math.PI;
                    XInterval = -(this.Distance / Math.Cos(angle));
                    YInterval = (Xmax - Xmin) / Math.Cos(angle) * Math.Sin(angle);

                    YInterval = Ymax - YInterval;
                    while (YInterval > Ymin)
                    {
                        CreateLine(Xmax, Ymax, Xmin, Ymin, ref YInterval, XInterval, rotate, graphPolyline, isLink);
                    }

                }
                else
                {
                    return;
                }
            }

            // The border uses slot 0's pattern together with BorderColor and BorderThickness, and
            // is appended after the hatch pieces.
            if (TurnedOnBorder)
            {
                CPAttributeLine auxAtrib;
                auxAtrib = graphPolyline.GetLineAttribute(0);
                auxAtrib.Color = BorderColor;
                auxAtrib.PatternLine = line.PatternLine;
                auxAtrib.Thickness = BorderThickness;
                auxAtrib[AttributeLineFlagType.Color] = true;
                auxAtrib[AttributeLineFlagType.Pattern] = true;
                auxAtrib[AttributeLineFlagType.Thickness] = true;

                graphPolyline.SetAttribute(auxAtrib, 0);

                // Draw border
                this.DrawableCollection.AddRange(graphPolyline.PopulateDrawableCollection(null, isLink));
            }
        }

        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// Shifts each boundary point in place by the vector, then hands recalculateDrawables on to
        /// the base class.
        /// </summary>
        public override void MoveObject(CPPoint3D vector, bool recalculateDrawables=true)
        {
            foreach (CPPoint3D point in Crosshatch.PointsCollection)
            {
                point.X += vector.X;
                point.Y += vector.Y;
                point.Z += vector.Z;
            }

            base.MoveObject(vector, recalculateDrawables);
        }

        /// <summary>
        /// Scale returns a new point; its coordinates are copied into the existing point, so the
        /// collection keeps the same objects.
        /// </summary>
        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            foreach (CPPoint3D point in Crosshatch.PointsCollection)
            {
                CPPoint3D pointAux = point.Scale(scale, origin);
                point.X = pointAux.X;
                point.Y = pointAux.Y;
                point.Z = pointAux.Z;
            }

            base.ScaleObject(scale, origin);
        }

        /// <summary>
        /// Rotates each boundary point about rotOrigin around the z axis, copying the result into
        /// the existing point as ScaleObject does.
        /// </summary>
        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            foreach (CPPoint3D point in Crosshatch.PointsCollection)
            {
                CPPoint3D pointAux = point.Rotate(rotRadian, rotOrigin, AxisId.zAxis);
                point.X = pointAux.X;
                point.Y = pointAux.Y;
                point.Z = pointAux.Z;
            }

            base.RotateObject(rotRadian, rotOrigin);
        }

        /// <summary>
        /// Returns the Crosshatch.PointsCollection value as it is, with no copy made here.
        /// </summary>
        public override Collection<CPPoint3D> GetPoints()
        {
            return Crosshatch.PointsCollection;
        }
        
        /// <summary>
        /// Rebuilds DrawableCollection from scratch inside GroupStart/Begin and End/GroupEnd, with
        /// an alpha entry added for links. If slot 0 yields null, the cleared collection is
        /// returned empty.
        /// </summary>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();

            CPAttributeLine line = GetLineAttribute(0);
            // The colour comes from hatch slot 1 and may be replaced by GetFollowColor. The
            // thickness set below comes from slot 0.
            Color color = LineColor;
            GetFollowColor(ref color);

            if (line != null)
            {
                DrawableCollection.AddDrawableFormat(DrawableType.GroupStart, this);
                DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);

                // The background fill replaces the hatch and the border completely: the points are
                // emitted between Continuous and ContinuousEnd with no outline.
                if (BackgroundTurnedOn)
                {
                    DrawableCollection.AddDrawable(DrawableType.Continuous);
                    DrawableCollection.AddDrawableFormat(DrawableType.SetColor, BackgroundColor);

                    foreach (CPPoint3D point in Crosshatch.PointsCollection)
                    {
                        DrawableCollection.AddDrawablePoint(point.X, point.Y, point.Z);
                    }

                    DrawableCollection.AddDrawable(DrawableType.ContinuousEnd);
                }
                else
                {
                    DrawableCollection.AddDrawable(DrawableType.Separator);
                    DrawableCollection.AddDrawableFormat(DrawableType.SetColor, color);
                    DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, line.Thickness);
                    DrawableCollection.AddDrawable(DrawableType.End);

                    DrawableCollection.AddDrawable(DrawableType.GroupStart);

                    CreateCrosshatch(isLink);
                }

                if (isLink)
                {
                    DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
                }

                DrawableCollection.AddDrawable(DrawableType.End);
                DrawableCollection.AddDrawable(DrawableType.GroupEnd);

                CalculateMaxMin();
            }
            return DrawableCollection;
        }

        #endregion

        #region [ Blips ]

        /// <summary>
        /// Makes one blip of type None for each boundary vertex, in point order.
        /// </summary>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPBlip> blipList = new List<CPBlip>();

            foreach (CPPoint3D point in Crosshatch.PointsCollection)
            {
                blipList.Add(new CPBlip(this, point.X, point.Y, point.Z, CPBlipType.None));
            }

            return blipList;
        }

        #endregion

        # region [ Serialization ]

        /// <summary>
        /// Reads the base data first, then reads the boundary only when the base reports Version 1.
        /// For any other version, Crosshatch keeps what the constructor built.
        /// </summary>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (base.Version == 1)
                Crosshatch.SerializeIn(binStream);
        }

        /// <summary>
        /// Always writes the base data and then the boundary, the same order in which SerializeIn
        /// reads them.
        /// </summary>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            Crosshatch.SerializeOut(binStream);
        }

        # endregion
    }
}
