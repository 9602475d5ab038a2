/*
 * Builds the drawing of a graphic scale bar: a row of segments along the object's local X axis
 * from PtOrigin, each made of two stacked rectangles with a tick and a numeric label, all turned
 * by Rotation about PtOrigin. Each property reads or writes one attribute slot: 0 holds the border
 * line, 1 the label text and 2 the scale's own fill, size and rotation. PopulateDrawableCollection
 * writes a header block and then calls DrawGraphicScale, which steps through positions by
 * ScaleIncrement. At each step DrawScaleBars, DrawGraduationLine and DrawGraduationText build
 * throwaway polylines and labels that are not added to a layer, and copy their drawables into this
 * object's DrawableCollection. Every length is multiplied by GraphDoc.CurrentScale / 1000, so the
 * world size follows the document scale.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;

using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Attribute;
using CPGraphic.Font;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;


namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Represents graphic scale GraphObject
    /// </summary>
    public class CPGraphScale : CPExtendedGraphObject
    {
        #region Public Properties
      
        /// <summary>
        /// Get or Set the scale FillColor.
        /// </summary>
        public new Color FillColor
        {
            // Slot 2 holds the scale-specific settings; the line properties below use slot 0 and
            // the label properties use slot 1.
            get { return GetGraphicScaleColor(2); }
            set { SetGraphicScaleColor(2, value); }
        }

        /// <summary>
        /// Get or Set when the scale will be filled or not
        /// </summary>
        public new bool Fill
        {
            get { return GetGraphicScaleFill(2); }
            set { SetGraphicScaleFill(2, value); }
        }

        /// <summary>
        /// Get or Set the scale Width
        /// </summary>
        public double Width
        {
            get { return GetGraphicScaleWidth(2); }
            set { SetGraphicScaleWidth(2, value); }
        }

        /// <summary>
        /// Get or Set the scale Height.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double Height
        {
            get { return GetGraphicScaleHeight(2); }
            set { SetGraphicScaleHeight(2, value); }
        }

        /// <summary>
        /// Get or Set the scale Width in a string workspace format (eg. '.cm 2,5')
        /// </summary>
        public string WidthString
        {
            // Formats with two decimals in the current culture, so 2.5 may come out as ".cm 2.50"
            // or ".cm 2,50"; the setter accepts either separator.
            get { return String.Format(".cm {0:0.00}", Width); }
            // The setter drops the first four characters (the ".cm " prefix written by the getter)
            // and parses the rest, turning ',' into '.' before parsing.
            set { Width = Double.Parse(value.Substring(4).Replace(",", "."), CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Get or Set the scale Rotation
        /// </summary>
        public new CPAngle Rotation
        {
            get { return GetGraphScaleRotation(2); }
            set { SetGraphScaleRotation(2, value); }
        }

        /// <summary>
        /// Get or Set the LineColor (Scale border).
        /// </summary>
        public Color LineColor
        {
            get { return GetLineColor(0); }
            set { SetLineColor(0, value); }
        }

        /// <summary>
        /// Get or Set the Scale border LinePattern
        /// </summary>
        public new CPPatternLine LinePattern
        {
            get { return GetLinePattern(0); }
            set { SetLinePattern(0, value); }
        }

        /// <summary>
        /// Get or  Set the Scale border LineThickness (ex: .203) in mm.
        /// </summary>
        public new double LineThickness
        {
            get { return GetLineThickness(0); }
            set { SetLineThickness(0, value); }
        }

        /// <summary>
        /// Get or Set the Scale label LineColor.
        /// </summary>
        public Color LabelColor
        {
            get { return GetLabelColor(1); }
            set { SetLabelColor(1, value); }
        }

        /// <summary>
        /// Get or Set the scale label Rotation.
        /// </summary>
        public new CPAngle LabelRotation
        {
            get { return GetLabelRotation(1); }
            set { SetLabelRotation(1, value); }
        }

        /// <summary>
        /// Get or Set the scale label FontName.
        /// </summary>
        public string FontName
        {
            get { return GetLabelFontName(1); }
            set { SetLabelFontName(1, value); }
        }

        /// <summary>
        /// Get or Set the scale label FontBold.
        /// </summary>
        public bool FontBold
        {
            get { return GetLabelBold(1); }
            set { SetLabelBold(1, value); }
        }

        /// <summary>
        /// Get or Set the scale label FontItalic.
        /// </summary>
        public bool FontItalic
        {
            get { return GetLabelItalic(1); }
            set { SetLabelItalic(1, value); }
        }

        /// <summary>
        /// Get or Set the scale label FontUnderline.
        /// </summary>
        public bool FontUnderline
        {
            get { return GetLabelUnderline(1); }
            set { SetLabelUnderline(1, value); }
        }

        /// <summary>
        /// Get or Set the scale label FontStriked.
        /// </summary>
        public bool FontStriked
        {
            get { return GetLabelStriked(1); }
            set { SetLabelStriked(1, value); }
        }

        /// <summary>
        /// Get or Set the label Height.
        /// </summary>
        public double LabelHeight
        {
            get { return GetLabelHeight(1); }
            set { SetLabelHeight(1, value); }
        }

        /// <summary>
        /// Get or Set the label Width (0=proprotional).
        /// </summary>
        public double LabelWidth
        {
            get { return GetLabelWidth(1); }
            set { SetLabelWidth(1, value); }
        }

        /// <summary>
        /// Get or Set the label Alignment.
        /// </summary>
        public TextAlignment LabelAlignment
        {
            get { return GetLabelAlignment(1); }
            set { SetLabelAlignment(1, value); }
        }

        /// <summary>
        /// Get or Set the label DisplacementX.
        /// </summary>
        public double LabelDisplacementX
        {
            get { return GetLabelDisplacementX(1); }
            set { SetLabelDisplacementX(1, value); }
        }

        /// <summary>
        /// Get or Set the label DisplacementY.
        /// </summary>
        public double LabelDisplacementY
        {
            get { return GetLabelDisplacementY(1); }
            set { SetLabelDisplacementY(1, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the CPGraphScale class.
        /// </summary>
        public CPGraphScale(CPLayer layer = null, CPStyle style = null,
                                       CPPoint3D ptOrigin = null, bool bAddToLayer = false)
            : base(layer, style, GraphType.GraphicScale, bAddToLayer)
        {
            // The origin is stored as passed; it defaults to null, and drawing, GetPoints and
            // SerializeOut all read PtOrigin's coordinates, so an origin must be set before any of
            // them runs.
            PtOrigin = ptOrigin;
        }

        /// <summary>
        /// Copy constructor of CPGraphScale class.
        /// </summary>
        public CPGraphScale(CPGraphScale graphScale)
            : base(graphScale)
        {
            PtOrigin = graphScale.PtOrigin;
        }

        #endregion

        #region Public CPExtendedGraphObject Methods
        
        /// <summary>
        /// Populates the drawable objects collection.
        /// </summary>
        /// <param name="filter">A CPObjectFilter.</param>
        /// <param name="isLink">
        /// True if this graphobject is used as link, False otherwise.
        /// </param>
        /// <returns>A CPDrawableCollections owing all CPDrawables</returns>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            // The base call runs first, before this method appends its own drawables to the same
            // DrawableCollection.
            base.PopulateDrawableCollection(filter, isLink);

            Color drawColor = LineColor;
            // GetFollowColor may replace the border colour; the same call is repeated in each
            // drawing helper, so every part ends up with one shared colour.
            GetFollowColor(ref drawColor);

            // The && chain stops at the first add that does not return OK, and in that case
            // nothing else is drawn and CalculateMaxMin is skipped.
            if (DrawableCollection.AddDrawableFormat(DrawableType.Begin, this) == CPStatus.OK &&
                DrawableCollection.AddDrawableFormat(DrawableType.SetColor, drawColor) == CPStatus.OK &&
                DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, LineThickness) == CPStatus.OK &&
                DrawableCollection.AddDrawable(DrawableType.End) == CPStatus.OK)
            {
                DrawableCollection.AddDrawable(DrawableType.Separator);

                DrawableCollection.AddDrawable(DrawableType.Separator);

                CPPoint3D drawPoint = null;
                // The copy is handed to DrawGraphicScale, which changes its X and Z as it steps,
                // so PtOrigin itself is never moved.
                drawPoint = new CPPoint3D(PtOrigin.X, PtOrigin.Y, PtOrigin.Z);

                DrawGraphicScale(drawPoint, isLink);

                DrawableCollection.AddDrawable(DrawableType.Separator);

                // Link copies get one more entry carrying the document's alpha colour for links,
                // placed before the closing End.
                if (isLink)
                {
                    DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor,
                                                                                       GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
                }

                // Extents are recomputed only after the closing End was added successfully.
                if (DrawableCollection.AddDrawable(DrawableType.End) == CPStatus.OK)
                {
                    CalculateMaxMin();

                }
            }
            return DrawableCollection;
        }

        #endregion

        #region Private Methods

        private void DrawGraphicScale(CPPoint3D drawPoint, bool isLink)
        {

            // Height and Width are turned into world lengths with the document scale; Width is
            // also multiplied by 10. With Width 2.5, Height 5 and CurrentScale 1000, height is 5
            // and maxX is 25.
            double height = Height * GraphDoc.CurrentScale / 1000;
            double maxX = Width * 10 * GraphDoc.CurrentScale / 1000;
            double actualScalePosition = 0;
            bool odd = true;

            drawPoint.Z = 0;

            // The loop stops at the first position that reaches maxX, so the last segment can
            // overshoot it. With the numbers above the positions are 0, 5, 10, 15 and 20, and the
            // loop ends at 25. With Width 2.2 (maxX 22) it also ends at 25. If CurrentScale is 0,
            // maxX is 0 and no segment is drawn.
            while (actualScalePosition < maxX)
            {
                DrawScaleBars(drawPoint, actualScalePosition, odd, height, isLink);

                // The step is chosen from the position before adding it, which is the same value
                // DrawScaleBars used for that segment's width, so segments touch without gaps.
                actualScalePosition += ScaleIncrement(actualScalePosition);
                // odd flips on each segment, which alternates which of the two stacked rectangles
                // DrawScaleBars passes to PaintScaleBar.
                odd = !odd;
            }

            // After the loop, actualScalePosition is the far end of the last segment. It gets its
            // own tick and label because DrawScaleBars only marks the start of each segment.
            drawPoint.X = PtOrigin.X + actualScalePosition;

            double newPointX = drawPoint.X;
            double newPointY = drawPoint.Y;


            // Rotating about PtOrigin places the local point (origin X + position, origin Y) onto
            // the turned scale axis.
            CPMath.Rotate2DPoint(PtOrigin.X, PtOrigin.Y, ref newPointX, ref newPointY, Rotation.Radian);

            CPPoint3D last = new CPPoint3D(newPointX, newPointY, 0);

            DrawGraduationLine(last, height, isLink);
            DrawGraduationText(last, actualScalePosition, height, isLink);
        }

        private void DrawScaleBars(CPPoint3D drawPoint, double actualScalePosition, bool odd, double height,
                                                 bool isLink)
        {
            double angle = Rotation.Radian;
            Color drawColor = LineColor;
            GetFollowColor(ref drawColor);

            // drawPoint.Y still equals PtOrigin.Y here, so only X moves along the unrotated axis
            // before the point is rotated.
            drawPoint.X = PtOrigin.X + actualScalePosition;
            double newPointX = drawPoint.X;
            double newPointY = drawPoint.Y;
            double newPointZ = 0;


            CPMath.Rotate2DPoint(PtOrigin.X, PtOrigin.Y, ref newPointX, ref newPointY, angle);

            CPPoint3D start = new CPPoint3D(newPointX, newPointY, newPointZ);

            DrawGraduationLine(start, height, isLink);
            DrawGraduationText(start, actualScalePosition, height, isLink);

            // Calling ScaleIncrement with the same position gives the width that DrawGraphicScale
            // will add next.
            double incrementValue = ScaleIncrement(actualScalePosition);

            // The polyline is only a helper to produce drawables: it uses the current layer and
            // line style and passes false so it is not added to a layer.
            CPGraphPolyline polyline = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer,
                GraphDoc.CurrentStyleCollection[StyleType.Line], null, PolylineType.Polyline, false);

            // Each corner is first laid out in the unrotated frame relative to start and then
            // rotated about start. new0 is start itself, because a point rotated about itself does
            // not move.
            newPointX = start.X;
            newPointY = start.Y;
            CPMath.Rotate2DPoint(start.X, start.Y, ref newPointX, ref newPointY, angle);
            CPPoint3D new0 = new CPPoint3D(newPointX, newPointY, 0);

            newPointX = start.X + incrementValue;
            newPointY = start.Y;
            CPMath.Rotate2DPoint(start.X, start.Y, ref newPointX, ref newPointY, angle);
            CPPoint3D new1 = new CPPoint3D(newPointX, newPointY, 0);

            newPointX = start.X + incrementValue;
            newPointY = start.Y + (height / 2);
            CPMath.Rotate2DPoint(start.X, start.Y, ref newPointX, ref newPointY, angle);
            CPPoint3D new2 = new CPPoint3D(newPointX, newPointY, 0);

            newPointX = start.X;
            newPointY = start.Y + (height / 2);
            CPMath.Rotate2DPoint(start.X, start.Y, ref newPointX, ref newPointY, angle);
            CPPoint3D new3 = new CPPoint3D(newPointX, newPointY, 0);

            // Corners are added as four start/end pairs (0-1, 1-2, 2-3, 3-0), one pair for each
            // edge of the lower rectangle, which is incrementValue wide and height/2 tall.
            polyline.Add3DPoint(new0);
            polyline.Add3DPoint(new1);
            polyline.Add3DPoint(new1);
            polyline.Add3DPoint(new2);
            polyline.Add3DPoint(new2);
            polyline.Add3DPoint(new3);
            polyline.Add3DPoint(new3);
            polyline.Add3DPoint(new0);

            polyline.LineColor = drawColor;
            polyline.LineThickness = LineThickness;
            // Owner ties the helper's drawables to this scale before they are copied into
            // DrawableCollection.
            polyline.Owner = this;

            DrawableCollection.AddRange(polyline.PopulateDrawableCollection(null, isLink));

            // The lower rectangle goes to PaintScaleBar on steps where odd is false, and the upper
            // one on steps where it is true, so the two rows alternate.
            if (!odd)
            {
                PaintScaleBar(polyline, isLink);
            }


            // The upper rectangle starts height/2 above the unrotated baseline, so the two
            // rectangles together span the full height.
            CPPoint3D nextDrawPoint = new CPPoint3D(drawPoint.X, drawPoint.Y + (height / 2), 0);

            newPointX = nextDrawPoint.X;
            newPointY = nextDrawPoint.Y;
            newPointZ = 0;
            // The new start is rotated about PtOrigin, like the lower rectangle's start, so both
            // rectangles lie on the same turned axis.
            CPMath.Rotate2DPoint(PtOrigin.X, PtOrigin.Y, ref newPointX, ref newPointY, angle);

            start = new CPPoint3D(newPointX, newPointY, newPointZ);
            polyline = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer,
                                                  GraphDoc.CurrentStyleCollection[StyleType.Line], null, PolylineType.Polyline,
                                                  false);

            newPointX = start.X;
            newPointY = start.Y;
            CPMath.Rotate2DPoint(start.X, start.Y, ref newPointX, ref newPointY, angle);
            new0 = new CPPoint3D(newPointX, newPointY, 0);

            newPointX = start.X + incrementValue;
            newPointY = start.Y;
            CPMath.Rotate2DPoint(start.X, start.Y, ref newPointX, ref newPointY, angle);
            new1 = new CPPoint3D(newPointX, newPointY, 0);

            newPointX = start.X + incrementValue;
            newPointY = start.Y + (height / 2);
            CPMath.Rotate2DPoint(start.X, start.Y, ref newPointX, ref newPointY, angle);
            new2 = new CPPoint3D(newPointX, newPointY, 0);

            newPointX = start.X;
            newPointY = start.Y + (height / 2);
            CPMath.Rotate2DPoint(start.X, start.Y, ref newPointX, ref newPointY, angle);
            new3 = new CPPoint3D(newPointX, newPointY, 0);

            polyline.Add3DPoint(new0);
            polyline.Add3DPoint(new1);
            polyline.Add3DPoint(new1);
            polyline.Add3DPoint(new2);
            polyline.Add3DPoint(new2);
            polyline.Add3DPoint(new3);
            polyline.Add3DPoint(new3);
            polyline.Add3DPoint(new0);

            polyline.LineColor = drawColor;
            polyline.LineThickness = LineThickness;
            polyline.Owner = this;

            DrawableCollection.AddRange(polyline.PopulateDrawableCollection(null, isLink));

            if (odd)
            {
                PaintScaleBar(polyline, isLink);
            }
        }

        private void DrawGraduationLine(CPPoint3D drawPoint, double height, bool isLink)
        {

            double angle = Rotation.Radian;
            // The tick rises 3*height/2 in the local frame, half a height above the top of the
            // stacked rectangles. With height 5 it is 7.5 long.
            CPPoint3D nextDrawPoint = new CPPoint3D(drawPoint.X, drawPoint.Y + ((3 * height) / 2), 0);

            double newPointX = nextDrawPoint.X;
            double newPointY = nextDrawPoint.Y;
            double newPointZ = 0;
            CPMath.Rotate2DPoint(drawPoint.X, drawPoint.Y, ref newPointX, ref newPointY, angle);

            // The tick is rotated about its own foot, which already lies on the rotated axis, so
            // it stays perpendicular to the scale.
            CPLine tickLine = new CPLine(drawPoint, new CPPoint3D(newPointX, newPointY, newPointZ));
            CPGraphPolyline tickPolyline = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer,
                GraphDoc.CurrentStyleCollection[StyleType.Line], tickLine, false);
            Color drawColor = LineColor;
            GetFollowColor(ref drawColor);
            tickPolyline.LineColor = drawColor;
            tickPolyline.LineThickness = LineThickness;
            tickPolyline.Owner = this;

            DrawableCollection.AddRange(tickPolyline.PopulateDrawableCollection(null, isLink));
        }

        private void DrawGraduationText(CPPoint3D drawPoint, double actualScalePosition, double height, bool isLink)
        {

            string text;


            double angle = Rotation.Radian;

            // The label anchor is the tick's top end, computed the same way as in
            // DrawGraduationLine.
            CPPoint3D nextDrawPoint = new CPPoint3D(drawPoint.X, drawPoint.Y + ((3 * height) / 2), 0);
            double newPointX = nextDrawPoint.X;
            double newPointY = nextDrawPoint.Y;
            double newPointZ = nextDrawPoint.Z;

            CPMath.Rotate2DPoint(drawPoint.X, drawPoint.Y, ref newPointX, ref newPointY, angle);
            CPAttributeLabel labelAttribute = GetLabelAttribute(1);
            // SizeWorld is called with the document scale on the slot 1 attribute before that
            // attribute is copied into the label.
            labelAttribute.SizeWorld(GraphDoc.CurrentScale);

            // The number shown is the world distance from the origin, formatted with the current
            // culture; with the numbers above the labels read 0, 5, 10, 15, 20 and 25.
            text = actualScalePosition.ToString();


            // The false argument keeps this label out of the layer; it only exists to produce
            // drawables.
            CPGraphLabel graphLabel = new CPGraphLabel(GraphDoc.LayerCollection.CurrentLayer,
                GraphDoc.CurrentStyleCollection[StyleType.Label],
                new CPPoint3D(newPointX, newPointY, newPointZ), text, false);

            // The scale's label attribute goes into the label's slot 0, which is the slot all of
            // CPGraphLabel's properties read.
            graphLabel.SetAttribute(labelAttribute, 0);

            // Adding the scale angle to the copied label rotation turns the text together with the
            // bar.
            graphLabel.LabelRotation += angle;

            graphLabel.LabelColor = LabelColor;

            // BottomCenter alignment at the tick's top end places the number centred just above
            // the tick.
            graphLabel.LabelAlignment = TextAlignment.BottomCenter;
            graphLabel.FontName = FontName;
            graphLabel.Owner = this;

            // CPGraphLabel.PopulateDrawableCollection returns an empty collection unless the
            // attribute's font type is Vector, so with other font types no numbers are added.
            DrawableCollection.AddRange(graphLabel.PopulateDrawableCollection(null, isLink));
        }

        private double ScaleIncrement(double actualScalePosition)
        {
            // All thresholds and steps are multiples of CurrentScale / 1000. With a scale of 1000
            // the positions run 0, 5, …, 25, 30, 40, 50, 75, 100, 150 and so on.
            double actualScale = GraphDoc.CurrentScale / 1000;
            double increment1 = 5 * actualScale;
            double increment2 = 10 * actualScale;
            double increment3 = 25 * actualScale;
            double windowJump1 = 30 * actualScale;
            double windowJump2 = 50 * actualScale;
            double windowJump3 = 100 * actualScale;
            
            // The bands are half-open: a position of exactly 30 (scaled) already falls in the
            // second band and steps by 10.
            if ((actualScalePosition >= 0) && (actualScalePosition < windowJump1))
            {
                return increment1;
            }

            if ((actualScalePosition >= windowJump1) && (actualScalePosition < windowJump2))
            {
                return increment2;
            }

            if ((actualScalePosition >= windowJump2) && (actualScalePosition < windowJump3))
            {
                return increment3;
            }

            // Positions of 100 (scaled) and above, and any negative position, step by 50 (scaled).
            return windowJump2;
        }
        private void PaintScaleBar(CPGraphPolyline graphPolyline , bool isLink)
        {
        }

        #endregion

        #region Other Public Methods

        public override void RotateObject(double rotRadian)
        {
            // This overload replaces the rotation with the given angle instead of adding to it.
            Rotation = new CPAngle(rotRadian);
            base.RotateObject(rotRadian);
        }

        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            // The origin is moved around rotOrigin about the Z axis, and the angle is added to the
            // current rotation, so the scale keeps its shape and turns with the rest of the
            // selection.
            PtOrigin = PtOrigin.Rotate(rotRadian, rotOrigin, AxisId.zAxis);
            Rotation += rotRadian;
        }

        /// <summary>
        /// Calculates all Graphic Points .
        /// </summary>
        /// <param name="filter">The CPObjectFilter used to calculate blips</param>
        /// <returns>A List of CPBlips for the scale.</returns>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPBlip> blipList = new List<CPBlip>();

            // Blips are the four corners from GetPoints, all with Z set to 0.
            Collection<CPPoint3D> pts = GetPoints();

            foreach (CPPoint3D point in pts)
            {
                blipList.Add(new CPBlip(this, point.X, point.Y, 0, CPBlipType.None));
            }

            return blipList;
        }

        /// <summary>
        /// Calculates all Graphic Points used to represent the scale bar.
        /// </summary>
        /// <returns>A Collection of CPPoint3D for the scale.</returns>
        public override Collection<CPPoint3D> GetPoints()
        {
            // The rectangle uses Width*10 and Height scaled the same way as DrawGraphicScale. It
            // covers the nominal bar only, not the tick overhang, the labels or any overshoot past
            // maxX.
            double currentScale = GraphDoc.CurrentScale / 1000;

            Collection<CPPoint3D> pts = new Collection<CPPoint3D>();

            pts.Add(new CPPoint3D(PtOrigin.X, PtOrigin.Y, PtOrigin.Z));
            // With Width 2.5, Height 5 and scale 1000 the corners, relative to the origin, are
            // (0,0), (25,0), (0,5) and (25,5), in that order.
            pts.Add(new CPPoint3D(PtOrigin.X + Width * currentScale * 10, PtOrigin.Y, PtOrigin.Z));
            pts.Add(new CPPoint3D(PtOrigin.X, PtOrigin.Y + Height * currentScale, PtOrigin.Z));
            pts.Add(new CPPoint3D(PtOrigin.X + Width * currentScale * 10,
                                                     PtOrigin.Y + Height * currentScale,
                                                     PtOrigin.Z));

            double x, y, z;

            foreach (CPPoint3D pt in pts)
            {
                x = pt.X;
                y = pt.Y;
                z = 0;

                // Each corner is rotated about PtOrigin in place and Z is forced to 0, matching
                // the flat drawing.
                CPMath.Rotate2DPoint(PtOrigin.X, PtOrigin.Y, ref x, ref y, Rotation.Radian);

                pt.X = x;
                pt.Y = y;
                pt.Z = z;
            }

            return pts;
        }

        #endregion

        #region SerializeIn/Out

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // The origin is read only when Version is 1; Version is checked after base.SerializeIn
            // has run.
            if (Version == 1)
            {
                PtOrigin = new CPPoint3D();
                PtOrigin.SerializeIn(binStream);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {

            base.SerializeOut(binStream);
            // The origin is written right after the base data, the order SerializeIn reads it back
            // in.
            PtOrigin.SerializeOut(binStream);
        }

        #endregion
    }
}
