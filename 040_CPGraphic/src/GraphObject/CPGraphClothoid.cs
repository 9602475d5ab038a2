/*
 * Wraps a CPClothoid as a drawable, snappable and editable graphic object. The object holds its
 * own copy of the geometry and forwards its dimension properties and all geometric transforms to
 * it. Drawing, point export and blips sample the curve by arc length through GetPointAt, using the
 * stretch between L1 and L - L2. Snapping, parallel offsets and extension all rely on the
 * clothoid's projection of a point onto the curve. Line attributes come from slot 0 of the base
 * object. Serialization writes the base data first and then the clothoid, and reads the clothoid
 * back only for version 1.
 */
using SysaNix;

namespace CPGraphic.GraphObject
{
    using Attribute;
    using CPEngineControl;
    using CPEngineControl.Drawable;
    using CPEngineControl.Interfaces;
    using TortaTix;
    using TortaTix.BasicObjects;
    using TortaTix.General;
    using TortaTix.Point;
    using Layer;
    using Pattern;
    using Style;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;

    public class CPGraphClothoid : CPExtendedGraphObject
    {
        #region Proprieta'

        /// <summary>
        /// Line colour, pattern and thickness below all read and write line attribute 0, which is
        /// the slot the drawing code uses.
        /// </summary>
        public Color LineColor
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

        public CPPatternLine LinePattern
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

        public double LineThickness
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
        /// The origin is the clothoid's start point, or null while there is no clothoid;
        /// assignments are ignored, so the origin changes only when the start point itself changes.
        /// </summary>
        public override CPPoint3D PtOrigin
        {
            get
            {
                return Clothoid == null ? null : Clothoid.StartPoint;
            }
            set { }
        }

        /// <summary>
        /// Every constructor shown assigns it, so the forwarding properties below can dereference
        /// it; the private setter means it is replaced only inside this class.
        /// </summary>
        public CPClothoid Clothoid { get; private set; }

        #region parametri come in Clothoid

        /// <summary>
        /// Each of these properties reads or writes the matching member of Clothoid directly, with
        /// no validation or redraw here; CPDimensionConverter governs how they are shown and
        /// edited.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double A
        {
            get
            {
                return Clothoid.A;
            }
            set
            {
                Clothoid.A = value;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double Delta
        {
            get
            {
                return Clothoid.Delta;
            }
            set
            {
                Clothoid.Delta = value;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double L
        {
            get
            {
                return Clothoid.L;
            }
            set
            {
                Clothoid.L = value;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double L1
        {
            get
            {
                return Clothoid.L1;
            }
            set
            {
                Clothoid.L1 = value;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double L2
        {
            get
            {
                return Clothoid.L2;
            }
            set
            {
                Clothoid.L2 = value;
            }
        }

        /// <summary>
        /// Maps to the clothoid's R member.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Radius
        {
            get
            {
                return Clothoid.R;
            }
            set
            {
                Clothoid.R = value;
            }
        }

        #endregion

        #endregion

        #region Costruttori

        /// <summary>
        /// A passed clothoid is copied, so later edits to this object never touch the caller's
        /// instance; without one, a default CPClothoid is created.
        /// </summary>
        public CPGraphClothoid(CPLayer layer = null,
                               CPStyle style = null,
                               CPClothoid clothoid = null,
                               bool addToLayer = true)
            : base(layer, style, GraphType.Clothoid, addToLayer)
        {
            if (clothoid != null)
            {
                this.Clothoid = new CPClothoid(clothoid);
            }
            else
            {
                this.Clothoid = new CPClothoid();
            }
            this.OwnGeomObject = false;
        }

        /// <summary>
        /// Copy constructor: the base class copies the base state and the geometry is duplicated,
        /// so the two objects can be edited independently.
        /// </summary>
        public CPGraphClothoid(CPGraphClothoid clothoid)
            : base(clothoid)
        {
            this.Clothoid = new CPClothoid(clothoid.Clothoid);
            this.OwnGeomObject = false;
        }

        /// <summary>
        /// Builds the geometry directly from a start point, a start azimuth, two parameter sets, a
        /// type and a sense.
        /// </summary>
        public CPGraphClothoid(CPLayer layer, CPStyle style, CPPoint3D point, CPAzimuth azimuth, CPClothoidParam clothoidParam1, CPClothoidParam clothoidParam2, ClothoidType clothoidType, ClothoidSense clothoidSense, bool addToLayer = true)
            : base(layer, style, GraphType.Clothoid, addToLayer)
        {
            Clothoid = new CPClothoid(point, azimuth, clothoidParam1, clothoidParam2, clothoidType, clothoidSense);
        }

        #endregion

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // The base call runs first; the Begin marker and the formats below are then appended
            // to the shared DrawableCollection.
            base.PopulateDrawableCollection(filter, isLink);

            CPPoint3D ptOrigin = new CPPoint3D(PtOrigin);
            if (Block != null)
            {
                ptOrigin.X += Block.PtOrigin.X;
                ptOrigin.Y += Block.PtOrigin.Y;
                ptOrigin.Z += Block.PtOrigin.Z;
            }

            // Attributes
            var lineAttr = GetLineAttribute(0);
            Color color = lineAttr.Color;
            // GetFollowColor may replace the attribute colour through the ref argument before it
            // is emitted.
            GetFollowColor(ref color);

            // Begin, colour and thickness must come before the geometry so that the pattern
            // strokes are drawn with them.
            DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
            DrawableCollection.AddDrawableFormat(DrawableType.SetColor, color);
            DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, lineAttr.Thickness);

            // Create the linstrokes associated with the geometric points
            CPPoint3DCollection ptCollection = new CPPoint3DCollection();

            // Sampling interval in length units: one point per unit plus a final clamped point.
            double stepDelta = 1;

            // Incoming clothoids are sampled from the L1 side towards L - L2 and other types in
            // reverse, so the point order of the stroke depends on the type.
            if (Clothoid.ClothoidType == ClothoidType.Incoming)
            {
                // Sampling starts just past L1 and walks forward in steps of 1 up to L - L2; the
                // last step is clamped so the final point lands exactly there. With L1 = L2 = 0 and
                // L = 3.4 the distances are 0.001, 1.001, 2.001, 3.001, then 3.4.
                double dist = Clothoid.L1 + 0.001;
                double distance = Clothoid.L - Clothoid.L2;

                while (dist <= distance)
                {
                    ptCollection.Add(Clothoid.GetPointAt(dist));
                    // When the next step would overshoot, the end value is taken instead; once
                    // dist equals it, the else branch steps past it and the loop ends.
                    if (dist + stepDelta > distance && dist < distance) //l'ultimo punto sposto
                        dist = distance;
                    else
                        dist += stepDelta;
                }
            }
            else
            {
                // Mirror of the start case: walks backward from just below L - L2 down to L1,
                // clamping the last step onto L1.
                double dist = Clothoid.L - Clothoid.L2 - 0.001;
                double distance = Clothoid.L1;

                while (dist >= distance)
                {
                    ptCollection.Add(Clothoid.GetPointAt(dist));
                    // Same clamp going backward: when dist reaches L1 exactly, the next
                    // subtraction drops below it and ends the loop.
                    if (dist - stepDelta < distance && dist > distance) //l'ultimo punto sposto
                        dist = distance;
                    else
                        dist -= stepDelta;
                }
            }

            // The line pattern turns the sampled points into polyline drawables, so dashes follow
            // the curve.
            DrawableCollection.AddRange(lineAttr.PatternLine.PopulateDrawableCollection(ptCollection, PolylineType.Polyline));

            // Links get an extra alpha format from the document's drawing settings, added before
            // End closes the group.
            if (isLink)
                DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);

            // Aggiungo l'oggetto nella lista drawable
            DrawableCollection.AddDrawable(DrawableType.End);

            // Extents are recomputed once the collection is complete.
            CalculateMaxMin();

            return DrawableCollection;
        }

        /// <summary>
        /// Always samples forward from L1 to L - L2, whatever the clothoid type, so the order can
        /// differ from the drawn direction.
        /// </summary>
        public override Collection<CPPoint3D> GetPoints()
        {
            var Points = new Collection<CPPoint3D>();

            // Create the linstrokes associated with the geometric points
            double stepDelta = 1;

            // The 0.001 offset keeps the first sample just inside the used stretch; with L1 = 2,
            // L2 = 0 and L = 4.5 the samples are at 2.001, 3.001, 4.001 and 4.5.
            double dist = Clothoid.L1 + 0.001;
            double distance = Clothoid.L - Clothoid.L2;

            while (dist <= distance)
            {
                var ptNew = Clothoid.GetPointAt(dist);
                if (dist + stepDelta > distance && dist < distance) //l'ultimo punto sposto
                    dist = distance;
                else
                    dist += stepDelta;

                // Each sample is stored as a new CPPoint3D built from the evaluated point.
                Points.Add(new CPPoint3D(ptNew));
            }

            return Points;
        }

        public override void MoveObject(CPPoint3D vector, bool recalculateDrawables = true)
        {
            // Only the start point is translated; the azimuth and the lengths stay unchanged.
            Clothoid.StartPoint.Move(vector);
        }

        /// <summary>
        /// Scales the start point about origin and every length by the same factor. A, R and L are
        /// multiplied only while they differ from positive infinity, so an infinite value stays as
        /// it is. L1, L2 and Delta are always scaled. With scale 2, R = 100 and L1 = 5 become 200
        /// and 10.
        /// </summary>
        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            Clothoid.StartPoint = Clothoid.StartPoint.Scale(scale, origin);

            if (Clothoid.A != Double.PositiveInfinity)
            {
                Clothoid.A *= scale;
            }

            if (Clothoid.R != Double.PositiveInfinity)
            {
                Clothoid.R *= scale;
            }

            if (Clothoid.L != Double.PositiveInfinity)
            {
                Clothoid.L *= scale;
            }

            Clothoid.L1 *= scale;
            Clothoid.L2 *= scale;
            Clothoid.Delta *= scale;
        }

        /// <summary>
        /// The start point is rotated about rotOrigin and the azimuth is reduced by the same angle,
        /// so a rotation of 0.5 rad turns an azimuth of 1.2 rad into 0.7 rad.
        /// </summary>
        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            Clothoid.StartPoint = Clothoid.StartPoint.Rotate(rotRadian, rotOrigin);
            Clothoid.Azimuth.Radian -= rotRadian;
        }

        /// <summary>
        /// Length of the used stretch only: with L = 10, L1 = 2 and L2 = 3 the result is 5.
        /// </summary>
        public override double GetLength()
        {
            return L - (L1 + L2);
        }

        /// <summary>
        /// Blips sample the whole length L in sixths. There is an EndPoint blip just past L1,
        /// MiddlePoint blips at L1 plus each sixth while below L, and a Center-type blip at the end
        /// point. With L1 = 0 and L = 6 the middle blips fall at 1, 2, 3, 4 and 5.
        /// </summary>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            var blips = new List<CPBlip>();

            // Aggiunge il middle point
            double distance = Clothoid.L;
            double stepDelta = distance / 6;

            double dist = Clothoid.L1 + stepDelta;
            var pt = Clothoid.GetPointAt(Clothoid.L1 + 0.001);

            blips.Add(new CPBlip(this,
                                 pt.X, pt.Y, pt.Z,
                                 CPBlipType.EndPoint));

            for (; dist < distance; dist += stepDelta)
            {
                var ptNew = Clothoid.GetPointAt(dist);
                blips.Add(new CPBlip(this,
                                     ptNew.X, ptNew.Y, ptNew.Z,
                                     CPBlipType.MiddlePoint));
                // When the next step would pass L, dist is set to L and the loop increment then
                // carries it past L, ending the loop.
                if (dist + stepDelta > distance && dist < distance) //l'ultimo punto sposto
                    dist = distance;
            }

            blips.Add(new CPBlip(this,
                                 Clothoid.EndPoint.X, Clothoid.EndPoint.Y, Clothoid.EndPoint.Z,
                                 CPBlipType.Center));

            return blips;
        }

        /// <summary>
        /// Only vertex, middle, center and perpendicular snaps are offered; GetSnapPoint handles
        /// these four itself.
        /// </summary>
        public override bool AcceptSnapType(SnapType type)
        {
            switch (type)
            {
                case SnapType.Vertex:
                case SnapType.Middle:
                case SnapType.Center:
                case SnapType.Perpendicular:
                    return true;
            }

            return false;
        }

        public override CPPoint3D GetSnapPoint(SnapType snapType,
                                               CPPoint3D cursorPosition,
                                               CPPoint3D origin = null)
        {
            switch (snapType)
            {
                // Picks the nearer of the start and end points; on equal distances the end point
                // wins.
                case SnapType.Vertex:
                    double distStart = cursorPosition.GetDistance(Clothoid.StartPoint);
                    double distEnd = cursorPosition.GetDistance(Clothoid.EndPoint);
                    return distStart < distEnd ? new CPPoint3D(Clothoid.StartPoint) : new CPPoint3D(Clothoid.EndPoint);

                // With L = 10, L1 = 2 and L2 = 3 the point is taken at 2 + 5 / 2 = 4.5, the middle
                // of the used stretch by length.
                case SnapType.Middle:
                    // The evaluation distance is L1 plus half of the used length.
                    double interDelta = Clothoid.L1 + ((Clothoid.L - Clothoid.L1 - Clothoid.L2) / 2);
                    return Clothoid.GetPointAt(interDelta);

                case SnapType.Center:
                    return new CPPoint3D(Clothoid.Center);

                // Returns no snap (null) without a valid reference origin, and also when the
                // projection's X is positive infinity.
                case SnapType.Perpendicular:
                    if (origin == null || !origin.IsValid())
                    {
                        return null;
                    }
                    CPPoint3D ptProj = Clothoid.PointProjection(origin);
                    if (ptProj.X == Double.PositiveInfinity)
                    {
                        return null;
                    }
                    return ptProj;
            }

            // Any other snap type falls back to the base class.
            return base.GetSnapPoint(snapType, cursorPosition, origin);
        }

        public override string ToString()
        {
            return base.ToString() + "\n" + Clothoid.ToString();
        }

        /// <summary>
        /// Builds an offset copy of this clothoid through the cursor, without adding it to the
        /// layer. delta returns the signed offset applied. When the cursor has no valid projection,
        /// delta is positive infinity and the copy is left unchanged; the same holds when delta is
        /// zero.
        /// </summary>
        public CPGraphClothoid Parallel(CPPoint3D ptCursor, ref double delta)
        {
            var parClothoid = new CPGraphClothoid(this.Layer, this.Style, Clothoid, false);

            double interDelta;
            CPPoint3D ptProj;
            Clothoid.PointProjection(ptCursor, out ptProj, out interDelta);
            delta = ptProj.IsValid() ? ptCursor.GetDistance(ptProj) : Double.PositiveInfinity;

            if (delta != 0 && delta != Double.PositiveInfinity)
            {
                CPPoint3D ptCenter = Clothoid.GetCenterAt(interDelta);

                CPAzimuth azOld = new CPAzimuth(ptProj, ptCenter);
                CPAzimuth azPar = new CPAzimuth(ptProj, ptCursor);

                // If the cursor lies in the same direction from the projection as the curve's
                // centre there (compared with CPMath.Fix at precision 1), the offset goes towards
                // the centre: it is capped at Radius and made negative. With Radius 50 and the
                // cursor 60 away on the centre side, delta becomes -50.
                if (CPMath.Fix(azOld.Radian, 1) == CPMath.Fix(azPar.Radian, 1))
                {
                    if (CPMath.Fix(delta, 3) >= CPMath.Fix(Radius, 3))
                    {
                        delta = Radius;
                    }
                    delta *= -1.0;
                }

                parClothoid.Delta = delta;
            }

            return parClothoid;
        }

        /// <summary>
        /// Extends the start or the end of this clothoid up to targetObject, changing Clothoid in
        /// place, and returns whether it succeeded. Target types other than line, polyline, arc and
        /// clothoid return false with no change.
        /// </summary>
        public override bool ExtentObject(CPGraphObject targetObject, CPPoint3D pt)
        {
            CPClothoid clothoid = Clothoid;
            CPPoint3D ptProj = clothoid.PointProjection(pt);
            double dist = clothoid.GetInteractiveLength(ptProj);
            CPPoint3D ptCursor = clothoid.GetPointAt(dist);
            // The end to extend is the one nearer the projected pick point, comparing the point at
            // L1 with EndPoint; ties go to the end.
            bool atEnd = true;
            CPPoint3D ptClothoidEnd = clothoid.GetPointAt(Clothoid.L1);

            if (ptCursor.GetDistance(ptClothoidEnd) < ptCursor.GetDistance(clothoid.EndPoint))
            {
                atEnd = false;
            }

            bool bExtend = false;
            CPClothoid targetClothoid = null;
            if (targetObject.GraphType == GraphType.Line)
            {
                // Line and clothoid targets are intersected with the fully extended clothoid;
                // polyline and arc targets use a plain copy.
                targetClothoid = clothoid.GetFullyExtendedClothoid();
                bExtend = targetClothoid.Extent(((CPGraphPolyline)targetObject).Line, atEnd);
            }
            else if (targetObject.GraphType == GraphType.Polyline)
            {
                targetClothoid = new CPClothoid(clothoid);
                bExtend = targetClothoid.Extent(((CPGraphPolyline)targetObject).Polyline, atEnd);
            }
            else if (targetObject.GraphType == GraphType.Arc)
            {
                targetClothoid = new CPClothoid(clothoid);
                bExtend = targetClothoid.Extent(((CPGraphArc)targetObject).Arc, atEnd);
            }
            else if (targetObject.GraphType == GraphType.Clothoid)
            {
                targetClothoid = clothoid.GetFullyExtendedClothoid();
                bExtend = targetClothoid.Extent(((CPGraphClothoid)targetObject).Clothoid, atEnd);
            }

            // Only the length bounding the chosen end is copied back, and only when finite: L for
            // the end, L1 for the start.
            if (bExtend)
            {
                if (atEnd)
                {
                    if (targetClothoid.L != double.PositiveInfinity)
                        clothoid.L = targetClothoid.L;
                }
                else if (targetClothoid.L1 != double.PositiveInfinity)
                {
                    clothoid.L1 = targetClothoid.L1;
                }
            }
            return bExtend;
        }

        #region Serializzazione

        /// <summary>
        /// Base data is read first, matching the order of SerializeOut. The clothoid is read only
        /// when Version is 1; otherwise the current clothoid is kept.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {
                Clothoid.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Writes the base data and then the clothoid, the order SerializeIn reads them in.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            Clothoid.SerializeOut(binStream);
        }
        #endregion
    }
}
