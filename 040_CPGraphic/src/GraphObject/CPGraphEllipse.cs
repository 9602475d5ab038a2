/*
 * Wraps a CPEllipse as a drawable graph object. Its line colour, pattern and thickness live in
 * attribute slot 0, and A, B, Rotation and PtOrigin pass straight through to the wrapped ellipse.
 * PopulateDrawableCollection copies the ellipse's computed points and lets the line pattern turn
 * them into a closed polygon. Blips and snapping expose the centre and four points on the curve.
 * Move, scale and rotate change the centre, axes or angle and then call Ellipse.CalculatePoints,
 * so the point list matches the new shape.
 */
using System;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;
using TortaTix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.BasicObjects;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CPGraphic.GraphObject
{
    public class CPGraphEllipse : CPExtendedGraphObject
    {
        #region [ Public Propertyes ]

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
        /// A and B are stored on Ellipse; this object keeps no copy of them.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double A
        {
            get
            {
                return Ellipse.A;
            }
            set
            {
                Ellipse.A = value;
            }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double B
        {
            get
            {
                return Ellipse.B;
            }
            set
            {
                Ellipse.B = value;
            }
        }

        /// <summary>
        /// Returns Ellipse.Angle itself. RotateObject changes its Radian through this property,
        /// which C# allows only because CPAngle is a class, so the change reaches the ellipse.
        /// </summary>
        public CPAngle Rotation
        {
            get
            {
                return Ellipse.Angle;
            }
            set
            {
                Ellipse.Angle = value;
            }
        }

        public CPEllipse Ellipse { get; private set; }

        /// <summary>
        /// While Ellipse is null, the getter returns null and the setter does nothing.
        /// </summary>
        public override CPPoint3D PtOrigin
        {
            get
            {
                if (Ellipse == null)
                    return null;

                return Ellipse.PtOrigin;
            }
            set
            {
                if (Ellipse != null)
                    Ellipse.PtOrigin = value;
            }
        }
        #endregion
        #region [ Constructor ]

        /// <summary>
        /// A supplied ellipse is copied rather than kept. Without one, a degenerate ellipse is made
        /// at (0,0,0) with A, B and angle all 0.
        /// </summary>
        public CPGraphEllipse(CPLayer layer = null, CPStyle style = null, CPEllipse ellipse = null, bool addToLayer = true)
            : base(layer, style, GraphType.Ellipse, addToLayer)
        {
            if (ellipse != null)
            {
                Ellipse = new CPEllipse(ellipse);
            }
            else
            {
                CPPoint3D ptOriginAux = new CPPoint3D(0, 0, 0);
                Ellipse = new CPEllipse(ptOriginAux, 0, 0, 0);
            }
        }

        public CPGraphEllipse(CPGraphEllipse ellipse)
            : base(ellipse)
        {
            Ellipse = new CPEllipse(ellipse.Ellipse);
        }

        public CPGraphEllipse(CPLayer layer, CPStyle style, CPPoint3D ptOrigin, double A, double B, double angleRadian, bool addToLayer = true)
            : base(layer, style, GraphType.Ellipse, addToLayer)
        {
            Ellipse = new CPEllipse(ptOrigin, A, B, angleRadian);
        }

        #endregion

        #region [ Populate Drawable Collection ]

        /// <summary>
        /// Emits Begin, the colour after GetFollowColor, the thickness, and the pattern's drawables
        /// for the ellipse points treated as a polygon. It then adds an alpha entry for links and
        /// End, and recalculates the extents.
        /// </summary>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();

            CPAttributeLine line = GetLineAttribute(0);
            CPPoint3DCollection collection = new CPPoint3DCollection();
            Color color = line.Color;
            GetFollowColor(ref color);

            if (line != null)
            {
                DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
                DrawableCollection.AddDrawableFormat(DrawableType.SetColor, color);
                DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, line.Thickness);

                CPPoint3D ptAux = null;

                // The points are copied, so the pattern works on new objects rather than on
                // Ellipse.Points.
                foreach (CPPoint3D point in Ellipse.Points)
                {
                    ptAux = new CPPoint3D(point.X, point.Y, point.Z);
                    collection.Add(ptAux);
                }

                DrawableCollection.AddRange(line.PatternLine.PopulateDrawableCollection(collection, PolylineType.Polygon));

                if (isLink)
                {
                    DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, (GraphDoc.Settings.DrawingSettings.AlphaColorForLinks));
                }

                DrawableCollection.AddDrawable(DrawableType.End);
                CalculateMaxMin();
            }
            return DrawableCollection;
        }

        #endregion

        #region [ Blips ]


        /// <summary>
        /// Five blips: the centre, followed by the points GetXY gives for parameters 0, π/2, π and
        /// 3π/2. All of them use the centre's Z.
        /// </summary>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPBlip> blipList = new List<CPBlip>();

            // Origin
            blipList.Add(new CPBlip(this, PtOrigin.X, PtOrigin.Y, PtOrigin.Z, CPBlipType.Center));

            double x = 0;
            double y = 0;

            // Extreme points
            Ellipse.GetXY(0d, ref x, ref y);
            blipList.Add(new CPBlip(this, x, y, PtOrigin.Z, CPBlipType.None));

            Ellipse.GetXY(Math.PI / 2d, ref x, ref y);
            blipList.Add(new CPBlip(this, x, y, PtOrigin.Z, CPBlipType.None));

            Ellipse.GetXY(Math.PI, ref x, ref y);
            blipList.Add(new CPBlip(this, x, y, PtOrigin.Z, CPBlipType.None));

            Ellipse.GetXY(3 * Math.PI / 2, ref x, ref y);
            blipList.Add(new CPBlip(this, x, y, PtOrigin.Z, CPBlipType.None));

            return blipList;
        }
        #endregion
        #region [ Virtual Methods ]

        public override bool IsClosed()
        {
            return true;
        }

        /// <summary>
        /// Moves the centre point in place, then CalculatePoints rebuilds the outline from it.
        /// </summary>
        public override void MoveObject(CPPoint3D vector, bool recalculateDrawables = true)
        {
            PtOrigin.X += vector.X;
            PtOrigin.Y += vector.Y;
            PtOrigin.Z += vector.Z;

            Ellipse.CalculatePoints();
        }

        /// <summary>
        /// The centre is scaled about origin, and A and B by the same factor.
        /// </summary>
        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            PtOrigin = PtOrigin.Scale(scale, origin);
            A *= scale;
            B *= scale;
            Ellipse.CalculatePoints();
        }

        /// <summary>
        /// Rotates the centre about rotOrigin around z and adds the same angle to Rotation, so the
        /// orientation turns along with the position. E.g. rotating an ellipse at 0.2 rad by 0.5
        /// rad leaves it at 0.7 rad.
        /// </summary>
        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            PtOrigin = PtOrigin.Rotate(rotRadian, rotOrigin, AxisId.zAxis);
            Rotation.Radian += rotRadian;
            Ellipse.CalculatePoints();
        }

        /// <summary>
        /// Returns new point objects, so changing them leaves the ellipse untouched. Because the
        /// offset is zero, the coordinates equal those in Ellipse.Points.
        /// </summary>
        public override Collection<CPPoint3D> GetPoints()
        {
            Collection<CPPoint3D> collection = new Collection<CPPoint3D>();
            CPPoint3D origin = new CPPoint3D(0, 0, 0);

            foreach (CPPoint3D point in Ellipse.Points)
            {
                collection.Add(new CPPoint3D(
                                origin.X + point.X,
                                origin.Y + point.Y,
                                origin.Z + point.Z));
            }
            return collection;
        }

        /// <summary>
        /// Only centre snapping is offered. GetSnapPoint answers it with a copy of Ellipse.Centroid
        /// and hands every other type to the base class.
        /// </summary>
        public override bool AcceptSnapType(SnapType type)
        {
            return type == SnapType.Center;
        }

        public override CPPoint3D GetSnapPoint(SnapType snapType, CPPoint3D cursorPosition, CPPoint3D origin = null)
        {
            switch (snapType)
            {
                case SnapType.Center:
                    return new CPPoint3D(Ellipse.Centroid);

                default:
                    return base.GetSnapPoint(snapType, cursorPosition, origin);
            }
        }

        public override string ToString()
        {
            return base.ToString() + "\n" + Ellipse.ToString();
        }


        #endregion
        # region [ Serialization ]

        /// <summary>
        /// Reads the base data first; the ellipse is read only when the base reports Version 1.
        /// </summary>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (base.Version == 1)
                Ellipse.SerializeIn(binStream);
        }

        /// <summary>
        /// Writes in the same order that SerializeIn reads: base data first, then the ellipse.
        /// </summary>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            Ellipse.SerializeOut(binStream);
        }

        # endregion
    }
}
