using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;

namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Standard Rectangle Object class
    /// </summary>
    public class CPGraphRectangle : CPExtendedGraphObject
    {
        /// <summary>constructor</summary>
        /// <param name="layer">The Layer</param>
        /// <param name="style">The Style</param>
        /// <param name="rectangle">The rectangle</param>
        /// <param name="origin">CPPoint3D point of origin</param>
        /// <param name="addToLayer">bool, default = true</param>
        public CPGraphRectangle(CPLayer layer = null, CPStyle style = null, CPRectangle rectangle = null, CPPoint3D origin = null,
                                bool addToLayer = true)
            : base(layer, style, GraphType.Rectangle, addToLayer)
        {
            if (rectangle != null)
            {
                // A copy is stored, so later edits to the caller's rectangle do not affect this
                // object.
                Rectangle = new CPRectangle(rectangle);
            }
            else
            {
                Rectangle = new CPRectangle();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPGraphRectangle"/> class.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <param name="style">The style.</param>
        /// <param name="height">The height.</param>
        /// <param name="width">The width.</param>
        /// <param name="rotation">The rotation.</param>
        /// <param name="origin">The origin.</param>
        /// <param name="addToLayer">if set to <c>true</c> [add to layer].</param>
        public CPGraphRectangle(CPLayer layer, CPStyle style, double height, double width, double rotation,
                                CPPoint3D origin, bool addToLayer = true) : base(layer, style, GraphType.Rectangle, addToLayer)
        {
            Rectangle = new CPRectangle(origin, height, width, rotation);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="obj">The rectangle object to copy.</param>
        public CPGraphRectangle(CPGraphRectangle obj) : base(obj)
        {
            // Deep-copies the rectangle so the copy and the source never share size, angle or
            // origin.
            Rectangle = new CPRectangle(obj.Rectangle);
        }


        /// <summary>
        /// back to a Rectangle
        /// </summary>
        /// <value>The rectangle.</value>
        public CPRectangle Rectangle { get; private set; }

        /// <summary>
        /// The origin of the rectangle.
        /// </summary>
        public override CPPoint3D PtOrigin
        {
            // The origin is the first corner, not the centre. Setting it moves the whole
            // rectangle.
            get { return Rectangle.Origin; }
            set { Rectangle.Origin = value; }
        }

        /// <summary>Lines color</summary>
        /// <value>The color of the line.</value>
        public Color LineColor
        {
            // Line attribute index 0 holds the single outline style used for drawing.
            get { return GetLineColor(0); }
            set { SetLineColor(0, value); }
        }

        /// <summary>
        /// The height of the rectangle.
        /// </summary>
        /// <value>The height.</value>
        [TypeConverter(typeof (CPDimensionConverter))]
        public double Height
        {
            get { return Rectangle.Length; }
            set { Rectangle.Length = value; }
        }


        /// <summary>Lines pattern</summary>
        /// <value>The line pattern.</value>
        public CPPatternLine LinePattern
        {
            get { return GetLinePattern(0); }
            set { SetLinePattern(0, value); }
        }


        /// <summary>Lines thickness</summary>
        /// <value>The width of the line.</value>
        public double LineThickness
        {
            get { return GetLineThickness(0); }
            set { SetLineThickness(0, value); }
        }

        /// <summary>
        /// The width of the rectangle
        /// </summary>
        /// <value>The width.</value>
        [TypeConverter(typeof (CPDimensionConverter))]
        public double Width
        {
            get { return Rectangle.Width; }
            set { Rectangle.Width = value; }
        }


        /// <summary>
        /// rotation angle
        /// </summary>
        /// <value>The rotation.</value>
        public CPAngle Rotation
        {
            get { return Rectangle.Angle; }
            set { Rectangle.Angle = value; }
        }

        /// <summary>
        /// returns the boundary of the centerline points....
        /// Calculates with the rotation
        /// </summary>
        public override CPStatus GetBoundaryPoints(CPPoint3DCollection collection)
        {
            if(collection == null)
                return CPStatus.Generic;


            // Corners are found from the origin: first along the width direction at the rotation
            // angle, then along the height direction at 90° to it. Because cos(π/2 − a) = sin a,
            // delta2x is the x part of the height vector with its sign flipped. For Width 10,
            // Height 5 and angle 0 the corners are (0,0), (10,0), (10,5) and (0,5).
            double deltax = Rectangle.Width*Math.Cos(Rectangle.Angle.Radian);
            double deltay = Rectangle.Width*Math.Sin(Rectangle.Angle.Radian);

            double delta2x = Rectangle.Length*Math.Cos((Math.PI/2) - Rectangle.Angle.Radian);
            double delta2y = Rectangle.Length*Math.Sin((Math.PI/2) - Rectangle.Angle.Radian);
           
            // The four corners are added in order around the outline; the first is the origin.
            // Consumers rely on this order.
            collection.Add(new CPPoint3D(PtOrigin.X, PtOrigin.Y, PtOrigin.Z));
            collection.Add(new CPPoint3D(PtOrigin.X + deltax, PtOrigin.Y + deltay, PtOrigin.Z));
            collection.Add(new CPPoint3D(PtOrigin.X + deltax - delta2x, PtOrigin.Y + deltay + delta2y, PtOrigin.Z));
            collection.Add(new CPPoint3D(PtOrigin.X - delta2x, PtOrigin.Y + delta2y, PtOrigin.Z));

            return CPStatus.OK;
        }

        /// <summary>
        /// Populate the Rectangle Drawable collection.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>CPDrawableCollection</returns>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();
            CPAttributeLine lineAttr = GetLineAttribute(0);
            CPPoint3DCollection polyVertices = new CPPoint3DCollection();
            var actualColor = lineAttr.Color;
            GetFollowColor(ref actualColor);

            if (lineAttr != null)
            {
                DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
                DrawableCollection.AddDrawableFormat(DrawableType.SetColor, actualColor);
                DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, lineAttr.Thickness);

                double deltax = Rectangle.Width * Math.Cos(Rectangle.Angle.Radian);
                double deltay = Rectangle.Width * Math.Sin(Rectangle.Angle.Radian);

                double delta2x = Rectangle.Length * Math.Cos((Math.PI / 2) - Rectangle.Angle.Radian);
                double delta2y = Rectangle.Length * Math.Sin((Math.PI / 2) - Rectangle.Angle.Radian);

                CPPoint3D A = null;
                A = new CPPoint3D(PtOrigin.X, PtOrigin.Y, 0);
                CPPoint3D B = new CPPoint3D(PtOrigin.X + deltax, PtOrigin.Y + deltay, 0);
                CPPoint3D C = new CPPoint3D(PtOrigin.X + deltax - delta2x, PtOrigin.Y + deltay + delta2y, 0);
                CPPoint3D D = new CPPoint3D(PtOrigin.X - delta2x, PtOrigin.Y + delta2y, 0);

                // Each side is listed as its own start/end pair so that the line pattern draws
                // four separate segments.
                polyVertices.Add(A);
                polyVertices.Add(B);
                polyVertices.Add(B);
                polyVertices.Add(C);
                polyVertices.Add(C);
                polyVertices.Add(D);
                polyVertices.Add(D);
                polyVertices.Add(A);

                DrawableCollection.AddRange(lineAttr.PatternLine.PopulateDrawableCollection(polyVertices, PolylineType.Polyline));

                if (isLink)
                {
                    // Adds a link marker in the settings' link colour before the object is closed.
                    DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
                }
                DrawableCollection.AddDrawable(DrawableType.End);
                // The snap and parallel code relies on the centre, first-side azimuth and winding
                // side being refreshed here on every redraw.
                CalculateMaxMin();
                CPPoint3DCollection corners = new CPPoint3DCollection();
                corners.Add(A);
                corners.Add(B);
                corners.Add(C);
                corners.Add(D);
                CalculateCenterPointAndFirstSideAzimuth(corners);
            }
            return DrawableCollection;
        }

        /// <summary>
        /// Get points collection of blips
        /// </summary>
        /// <returns>List</returns>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            var collection = new List<CPBlip>();
            var cpPoint3DCollection = GetPoints();

            foreach (var iPoint in cpPoint3DCollection)
                collection.Add(new CPBlip(this, iPoint.X, iPoint.Y, iPoint.Z, CPBlipType.None));

            return collection;
        }

        /// <summary>
        /// Get points collection of Line
        /// </summary>
        /// <returns>
        /// Collection of CPPoint3D
        /// </returns>
        public override Collection<CPPoint3D> GetPoints()
        {
            // Returns five points: the four corners followed by the first corner again.
            // Consecutive pairs therefore give all four sides, including the closing one.
            Collection<CPPoint3D> tmpCollection = new Collection<CPPoint3D>();
            CPPoint3D origin = new CPPoint3D(0, 0, 0);

            double deltax = Rectangle.Width * Math.Cos(Rectangle.Angle.Radian);
            double deltay = Rectangle.Width * Math.Sin(Rectangle.Angle.Radian);

            double delta2x = Rectangle.Length * Math.Cos((Math.PI / 2) - Rectangle.Angle.Radian);
            double delta2y = Rectangle.Length * Math.Sin((Math.PI / 2) - Rectangle.Angle.Radian);

            tmpCollection.Add(new CPPoint3D(origin.X + PtOrigin.X, origin.Y + PtOrigin.Y, origin.Z + PtOrigin.Z));
            tmpCollection.Add(new CPPoint3D(origin.X + PtOrigin.X + deltax, origin.Y + PtOrigin.Y + deltay, origin.Z + PtOrigin.Z));
            tmpCollection.Add(new CPPoint3D(origin.X + PtOrigin.X + deltax - delta2x, origin.Y + PtOrigin.Y + deltay + delta2y, origin.Z + PtOrigin.Z));
            tmpCollection.Add(new CPPoint3D(origin.X + PtOrigin.X - delta2x, origin.Y + PtOrigin.Y + delta2y, origin.Z + PtOrigin.Z));
            tmpCollection.Add(new CPPoint3D(origin.X + PtOrigin.X, origin.Y + PtOrigin.Y, origin.Z + PtOrigin.Z));

            return tmpCollection;
        }

        /// <summary>
        /// Scale inside a rectangle (SCALE COMMAND)
        /// </summary>
        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            // Only the size changes here. The origin argument does not move the rectangle, so it
            // scales about its own origin corner.
            Width = Width * scale;
            Height = Height * scale;
        }

        /// <summary>
        /// Transpose of a Style
        /// </summary>
        /// <param name="rotRadian">Rotation angle in radian</param>
        public override void RotateObject(double rotRadian)
        {
            // Sets the angle to the given value rather than adding to the current one.
            Rotation = new CPAngle(rotRadian);

            base.RotateObject(rotRadian);
        }

        /// <summary>
        /// Rotate of a Style from rotation origin
        /// </summary>
        /// <param name="rotRadian">Rotation angle in radians</param>
        /// <param name="rotOrigin">CPPoint3D rotation origin</param>
        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            // Moving the origin about the pivot and adding the same angle keeps the whole
            // rectangle rigidly rotated about that point.
            PtOrigin = PtOrigin.Rotate(rotRadian, rotOrigin);
            Rotation.Radian += rotRadian;

            base.RotateObject(rotRadian);
        }

        /// <summary>
        /// Determines whether the specified snap type accepts snap type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// <c>true</c> if the specified snap type accepts snap type; otherwise, <c>false</c>.
        /// </returns>
        public override bool AcceptSnapType(SnapType type)
        {
            // Only these snap types are handled here. Others are passed to the base class in
            // GetSnapPoint.
            return type == SnapType.Vertex
                || type == SnapType.Middle || type == SnapType.Perpendicular
                || type == SnapType.Center;
        }

        /// <summary>
        /// Get snap point.
        /// </summary>
        public override CPPoint3D GetSnapPoint(SnapType snapType, CPPoint3D cursorPosition, CPPoint3D origin = null)
        {
            var vertices = GetPoints();
            switch (snapType)
            {
                case SnapType.Vertex:
                    {
                        // The first and last points are the same corner; the strict comparison
                        // keeps the earlier of any tied points.
                        double minDistance = double.PositiveInfinity;
                        CPPoint3D minPoint = null;

                        foreach (var p in vertices)
                        {
                            double distance = cursorPosition.GetDistance(p);
                            if (distance < minDistance)
                            {
                                minDistance = distance;
                                minPoint = p;
                            }
                        }

                        return new CPPoint3D(minPoint);
                    }
                case SnapType.Perpendicular:
                case SnapType.Middle:
                    {

                        CPLine minLine = null;
                        double minDistance = double.PositiveInfinity;

                        // Uses the closed point list, so i runs over the four sides.
                        for (int i = 0; i < vertices.Count - 1; i++)
                        {
                            CPLine line = new CPLine(vertices[i], vertices[i + 1]);
                            double distance = line.Distance(cursorPosition);

                            if (distance < minDistance)
                            {
                                minDistance = distance;
                                minLine = line;
                            }
                        }

                        if (snapType == SnapType.Middle)
                        {
                            return new CPPoint3D(minLine.MiddlePoint);
                        }
                        // A perpendicular snap needs a valid reference point. Without one, no snap
                        // point is returned.
                        if (origin == null || !origin.IsValid())
                        {
                            return null;
                        }
                        return new CPPoint3D(minLine.PointProjection(origin, false));
                    }
                case SnapType.Center: // centerpoint of the rectangle
                    {
                        // Only the first four points are averaged. The fifth repeats the first and
                        // would shift the centre.
                        double cursorx = (vertices[0].X + vertices[1].X + vertices[2].X + vertices[3].X) / 4;
                        double cursory = (vertices[0].Y + vertices[1].Y + vertices[2].Y + vertices[3].Y) / 4;

                        return new CPPoint3D(cursorx, cursory, PtOrigin.Z);
                    }
                default:
                    return base.GetSnapPoint(snapType, cursorPosition, origin);
            }
        }


        /// <summary>
        /// Determines whether [is closed].
        /// </summary>
        /// <returns>
        /// <c>true</c> if [is closed]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsClosed()
        {
            return true;
        }


        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "\n" + Rectangle.ToString();
            return retVal;
        }

        /// <summary>
        /// calculates the center point of the lst
        /// and the azimuth of the pt1.....
        /// </summary>
        public void CalculateCenterPointAndFirstSideAzimuth(CPPoint3DCollection vertices)
        {
            // centerpoint
            centerPoint = new CPPoint3D((vertices[0].X + vertices[2].X + vertices[1].X + vertices[3].X) / 4,
                                          (vertices[0].Y + vertices[2].Y + vertices[1].Y + vertices[3].Y) / 4,
                                          (vertices[0].Z + vertices[2].Z + vertices[1].Z + vertices[3].Z) / 4);

            // first side azimuth
            firstSideAzimuth = new CPAzimuth(vertices[0], vertices[1]);
            // height
            heightSide = CPMath.Side(vertices[0].X, vertices[0].Y, vertices[1].X, vertices[1].Y, vertices[2].X, vertices[2].Y);
        }

        private CPAzimuth firstSideAzimuth = new CPAzimuth();
        private CPPoint3D centerPoint = new CPPoint3D();

        private PointPosition heightSide;

        /// <summary>
        /// Makes a rectangle parallel to this rectangle in the cursor position side
        /// </summary>
        /// <param name="ptCursor">Position of the cursor</param>
        /// <param name="delta">Receives the size increase of the parallel rectangle</param>
        /// <returns>A CPGraphRectangle parallel to the actual</returns>
        public CPGraphRectangle Parallel(CPPoint3D ptCursor, ref double delta)
        {
            // The clone is built with addToLayer false, so it stays off the layer until the caller
            // places it.
            CPGraphRectangle rClone = new CPGraphRectangle(Layer, Style, Rectangle, PtOrigin, false);
            // Negative when the cursor is inside the rectangle, which shrinks the clone. Zero when
            // no side is crossed, which leaves the clone the same size.
            delta = GetInteractiveParallelDistance(ptCursor);

            double rotInv = heightSide == PointPosition.Right ? 1.0 : -1.0;
            // Stepping the clone's origin back by delta·√2 along a diagonal 45° off the first side
            // moves it delta outward from both sides that meet at the origin. heightSide picks the
            // sign of the 45° turn so the step points away from the interior whichever way the
            // corners wind.
            rClone.PtOrigin.CalcPointCoord(PtOrigin, firstSideAzimuth + rotInv * (Math.PI / 4), -delta * Math.Sqrt(2));
            // The size grows by twice delta because both opposite sides move out by delta. For
            // example, a 10 × 5 rectangle with delta 1 becomes 12 × 7, and the caller receives 2
            // through the ref parameter.
            delta = delta*2;
            // The growth is added to the magnitude and the original sign is kept, so a negative
            // width still grows outward instead of shrinking.
            rClone.Width = Width < 0 ? -(Math.Abs(Width) + delta) : Width + delta; //Adicionando com sinal
            rClone.Height = Height < 0 ? -(Math.Abs(Height) + delta) : Height + delta;

            return rClone;
        }

        /// <summary>
        /// Makes a rectangle parallel to this rectangle in the exact position of parallel
        /// the position of parallelism must be found before
        /// </summary>
        /// <param name="delta">Distance of the parallel; receives the size increase</param>
        /// <returns>A CPGraphRectangle parallel to the actual</returns>
        public CPGraphRectangle Parallel(ref double delta)
        {
            CPGraphRectangle rClone = new CPGraphRectangle(Layer, Style, Rectangle, PtOrigin, false);

            double rotInv = heightSide == PointPosition.Right ? 1.0 : -1.0;
            // This follows the same diagonal step as the cursor-driven overload. Here delta is
            // taken as given rather than measured, so it must already hold the signed offset.
            rClone.PtOrigin.CalcPointCoord(PtOrigin, firstSideAzimuth + rotInv * (Math.PI / 4), -delta * Math.Sqrt(2));
            delta = delta * 2;
            rClone.Width = Width < 0 ? -(Math.Abs(Width) + delta) : Width + delta; //Adicionando com sinal
            rClone.Height = Height < 0 ? -(Math.Abs(Height) + delta) : Height + delta;

            return rClone;
        }

        /// <summary>
        /// Calculates the interactive parallel distance
        /// </summary>
        /// <param name="ptCursor"></param>
        /// <returns></returns>
        public double GetInteractiveParallelDistance(CPPoint3D ptCursor)
        {
            // centerPoint and the other cached values come from the last
            // PopulateDrawableCollection call, so this result reflects the shape as it was last
            // drawn.
            CPLine centerCursorLine = new CPLine(centerPoint, ptCursor);
            // prolong the line to the rectangle intersection
            centerCursorLine.ExtendEndPoint(Width);

            var vertices = GetPoints();
            double localDelta = 0;
            for (int i = 0; i < vertices.Count - 1; i++)
            {
                var line = new CPLine(vertices[i], vertices[i + 1]);
                if (centerCursorLine.Intercept(line))
                {
                    var intersection = centerCursorLine.Intersection(line);
                    double distCenterToPointOnSide = centerPoint.GetDistance(intersection);
                    double distToCursor = ptCursor.GetDistance(centerPoint);

                    // The offset is the perpendicular distance from the cursor to that side. The
                    // check below turns it inward when the cursor lies between the centre and the
                    // side.
                    localDelta = Math.Abs(line.Distance(ptCursor));

                    if (distToCursor < distCenterToPointOnSide)//Convexo
                        localDelta = -localDelta;//Menor que o lado....
                    break;
                }
            }
            return localDelta;
        }

        #region Serialization

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // The rectangle data is read only for version 1 streams. Other versions leave the
            // rectangle as constructed.
            if (this.Version == 1)
            {
                Rectangle.SerializeIn(binStream);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            // Base fields are written first and the rectangle after them. SerializeIn reads in the
            // same order, so both must change together.
            base.SerializeOut(binStream);
            this.Rectangle.SerializeOut(binStream);
        }



        #endregion
    }
}
