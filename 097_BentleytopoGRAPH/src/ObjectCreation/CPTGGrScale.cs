/*
 * Models a graphic scale bar as a MicroStation object: a geometry origin and rotation, bar width
 * and height, a fill colour, and the names of its style, line template and text style. The size
 * and style fields can be compared with or loaded from an ECInstance, or reloaded from the named
 * graphic scale style. DrawScale turns them into a list of shapes, tick lines and text elements.
 * It does this by walking marks along the scale and rotating each point about the origin.
 * SerializeIn and SerializeOut handle the same fields in the same order after the base class data,
 * with a version byte that decides whether a fill colour follows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.Interop.MicroStationDGN;
using Bentley.MicroStation.InteropServices;

using Bentley.topoGRAPH.Core;

using Bentley.Windowing;
using CPControls;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using CPGraphic.Style;
using CPGraphic.Document;
using SysaNix;
using System.Drawing;

namespace Bentley.topoGRAPH.ObjectCreation
{
    #region CPTGGrScale

    /// <summary>
    /// Class that represents graphic scales and its functions
    /// </summary>
    public class CPTGGrScale : CPTGMicrostationObject
    {
        #region Protected properties

        /// <summary>
        /// Return the graphic scale
        /// </summary>
        private CPStyleGraphicScaleStyle GraphicScaleStyle
        {
            // Looked up again on each read from the project's default drawing document, by the
            // current StyleName, not from the document given to the constructor. A style of
            // another type makes the cast throw.
            get
            {
                return (CPStyleGraphicScaleStyle)AppCfg.Instance.CurrentProjectDoc.DefaultDrawingDoc.GetStyle(StyleType.GraphicScaleStyle, StyleName);
            }
        }
        #endregion

        #region public properties
        public Color SystemFillColor { get; set; }
        public CPGrScale GeomGrScale { get; set; }
        /// <summary>
        /// Built afresh from GeomGrScale's origin on each read, so changing the returned point, as
        /// DrawScale does with Z, does not move the scale.
        /// </summary>
        public Point3d PtOrigin 
        { 
            get { return comApp.Point3dFromXYZ(GeomGrScale.PtOrigin.X, GeomGrScale.PtOrigin.Y, GeomGrScale.PtOrigin.Z); }
        }
        /// <summary>
        /// DrawScale multiplies Width by 10 and by CurrentScale / 1000, and Height by CurrentScale
        /// / 1000 only.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public string WidthString 
        { 
            // Format and parse must stay in step. The setter skips the four-character prefix ".cm
            // " and swaps dots for the current culture's decimal separator before Double.Parse.
            get { return String.Format(".cm {0:0.00}", Width); }
            // Example: a Width of 12.5 formats as ".cm 12.50", and parsing that string gives 12.5
            // again. A value shorter than four characters makes Substring throw.
            set { Width = Double.Parse(value.Substring(4).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)); } 
        }
        /// <summary>
        /// Read from GeomGrScale on each call, so every drawing step uses the current angle.
        /// </summary>
        public CPAngle Rotation { get { return GeomGrScale.Rotation; } }
        public string LineTemplateName { get; set; }
        public string TextStyleName { get; set; }
        
        #endregion

        #region Constructors

        /// <summary>
        /// SerializeOut writes TextStyleName and LineTemplateName with BinaryWriter.Write, which
        /// throws on a null string, so both need values before saving.
        /// </summary>
        public CPTGGrScale(CPGraphDoc graphDoc, CPGrScale geomScale, double width, double height, string styleName, string lineTemplateName, string textStyleName)
            : base(styleName, graphDoc)
        {
            GeomGrScale = new CPGrScale(geomScale);
            Width = width;
            Height = height;
            LineTemplateName = lineTemplateName;
            TextStyleName = textStyleName;
        }

        /// <summary>
        /// Leaves GeomGrScale unset. SerializeIn creates it, and PtOrigin, Rotation and DrawScale
        /// all need it.
        /// </summary>
        public CPTGGrScale()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Check if the scale has been changed since it was created
        /// </summary>
        /// <param name="instance">Instance in the case this grscale is constructed from an ECObject</param>
        /// <returns>True if the grscale has been changed</returns>
        public bool HasChanged(IECInstance instance)
        {
            // Style names compare case-insensitively through ToUpper. The size, colour and name
            // fields are only checked when the styles match, so a style change alone decides the
            // result.
            string newStyle = instance.GetPropertyValue("Style").StringValue.ToUpper();
            bool ret = (newStyle.CompareTo(StyleName.ToUpper()) != 0);

            if (!ret)
            {
                // The double.Epsilon threshold makes any difference in Width or Height count as a
                // change. FillColor is compared with SystemFillColor converted by ColorFromSystem
                // for this Model. LineTemplate and TextStyle compare case-sensitively.
                ret = (Math.Abs(instance.GetPropertyValue("Width").DoubleValue - Width) > double.Epsilon) ||
                      (Math.Abs(instance.GetPropertyValue("Height").DoubleValue - Height) > double.Epsilon) ||
                      (instance.GetPropertyValue("FillColor").IntValue != (int)Bentley.topoGRAPH.Core.Utilities.ColorFromSystem(Model, SystemFillColor)) ||
                      (instance.GetPropertyValue("LineTemplate").StringValue != LineTemplateName) ||
                      (instance.GetPropertyValue("TextStyle").StringValue != TextStyleName);
            }
            return ret;
        }
        /// <summary>
        /// Set the grscale properties from an ECInstance
        /// </summary>
        /// <param name="instance">Instance</param>
        public void SetFromECInstance(IECInstance instance)
        {
            StyleName = instance.GetPropertyValue("Style").StringValue;

            // FillColor is taken as an ARGB integer here.
            var color = System.Drawing.Color.FromArgb(instance.GetPropertyValue("FillColor").IntValue);
            SystemFillColor = color;

            Width = instance.GetPropertyValue("Width").DoubleValue;
            Height = instance.GetPropertyValue("Height").DoubleValue;
            LineTemplateName = instance.GetPropertyValue("LineTemplate").StringValue;
            TextStyleName = instance.GetPropertyValue("TextStyle").StringValue;
        }

        /// <summary>
        /// Uses the same case-insensitive style test as HasChanged, without the field comparisons.
        /// </summary>
        public bool StyleHasChanged(IECInstance instance)
        {
            string newStyle = instance.GetPropertyValue("Style").StringValue.ToUpper();
            return (newStyle.CompareTo(StyleName.ToUpper()) != 0);
        }
        /// <summary>
        /// Update the grscale from its styles
        /// </summary>
        /// <param name="instance">Instance</param>
        /// <param name="model">Current Model</param>
        public void UpdateFromStyle(IECInstance instance, ITGModel model)
        {
            // StyleName must be set first, because GraphicScaleStyle looks the style up by it; the
            // four reads below then come from the new style. The fill colour is not touched.
            StyleName = instance.GetPropertyValue("Style").StringValue;
            Width = GraphicScaleStyle.Width;
            Height = GraphicScaleStyle.Height;
            LineTemplateName = GraphicScaleStyle.LineElementTemplate;
            TextStyleName = GraphicScaleStyle.LabelTextStyleName;
        }

        /// <summary>
        /// Draw the scale on the screen
        /// </summary>
        public List<Element> DrawScale()
        {

            // Example: Width 5, Height 4 and CurrentScale 500 give a bar height of 2 and a total
            // width of 25 (5 × 10 × 500 / 1000). The marks fall at 0, 2.5, …, 15, 20 and 25,
            // giving six bars of 2.5 and two of 5. The loop stops at 25, and the closing mark is
            // drawn there.
            List<Element> grScaleElements = new List<Element>();
            Point3d drawPoint = PtOrigin;
            // The initial drawing point
            double height = (Height * CurrentScale) / 1000;
            // Graphic scale bars height 
            double width = ((Width * 10) * CurrentScale) / 1000;
            // Total width of the scale bars

            double actualScalePosition = 0;
            // odd flips after each bar, so the lower and upper halves alternate fill in a
            // checkerboard. The first bar has an unfilled lower half and a filled upper half.
            bool odd = true;
            // Only this local point is changed; every element is built at Z 0.
            drawPoint.Z = 0;

            // Main loop to draw  the scale bars
            while (actualScalePosition < width)
            {
                // DrawScaleBars computes the same increment itself, so each bar ends exactly at
                // the next mark.
                DrawScaleBars(drawPoint, actualScalePosition, odd, height, ref grScaleElements);
                // The last step may overshoot the width: with a width of 45 at scale 0.5, the mark
                // at 37.5 steps by 12.5 to 50. With CurrentScale 0 the width is 0 and the loop
                // never runs, so the zero increment cannot stall it, and only the closing mark at
                // the origin is drawn.
                actualScalePosition += ScaleIncrement(actualScalePosition);
                odd = !odd;
            }

            // Draw the last line
            drawPoint.X = PtOrigin.X + actualScalePosition;
            // The closing mark is rotated about the origin like every other mark, so it lines up
            // with the bars.
            double xRotated = drawPoint.X;
            double yRotated = drawPoint.Y;
            double zRotated = 0;
            CPMath.Rotate2DPoint(PtOrigin.X, PtOrigin.Y, ref xRotated, ref yRotated, Rotation.Radian);
            Point3d originalPoint = comApp.Point3dFromXYZ(xRotated, yRotated, zRotated);

            DrawGraduationLine(originalPoint, height, ref grScaleElements);
            // Its label shows the final position, which can exceed the requested width.
            DrawGraduationText(originalPoint, actualScalePosition, height, ref grScaleElements);

            return grScaleElements;
        }

        /// <summary>
        /// Draws scale bars. A scale bar consists of two stacked rectangles of height Height/2
        /// </summary>
        /// <param name="drawPoint"></param>
        /// <param name="height"></param>
        /// <param name="grScaleElements"></param>
        private void DrawScaleBars(Point3d drawPoint, double actualScalePosition, bool odd, double height, ref List<Element> grScaleElements)
        {
            double rotationRadians = Rotation.Radian;

            // Unrotated position of the mark along the scale's X axis; Y stays at the origin's Y.
            drawPoint.X = PtOrigin.X + actualScalePosition;

            double xRotated = drawPoint.X;
            double yRotated = drawPoint.Y;
            double zRotated = 0;

            // Rotating about PtOrigin places the mark on the turned scale line.
            CPMath.Rotate2DPoint(PtOrigin.X, PtOrigin.Y, ref xRotated, ref yRotated, rotationRadians);
            Point3d originalPoint = comApp.Point3dFromXYZ(xRotated, yRotated, zRotated);
            DrawGraduationLine(originalPoint, height, ref grScaleElements);
            DrawGraduationText(originalPoint, actualScalePosition, height, ref grScaleElements);

            //Distance to the next line
            double scaleIncrement = ScaleIncrement(actualScalePosition);
            // The corners are built in the bar's own frame, starting from originalPoint, and
            // rotated about it. p1 is originalPoint itself, p2 lies scaleIncrement along the axis,
            // and p3 and p4 are height / 2 above them.
            xRotated = originalPoint.X;
            yRotated = originalPoint.Y;
            CPMath.Rotate2DPoint(originalPoint.X, originalPoint.Y, ref xRotated, ref yRotated, rotationRadians);
            Point3d p1 = comApp.Point3dFromXYZ(xRotated, yRotated, 0);

            xRotated = originalPoint.X + scaleIncrement;
            yRotated = originalPoint.Y;
            CPMath.Rotate2DPoint(originalPoint.X, originalPoint.Y, ref xRotated, ref yRotated, rotationRadians);
            Point3d p2 = comApp.Point3dFromXYZ(xRotated, yRotated, 0);

            xRotated = originalPoint.X + scaleIncrement;
            yRotated = originalPoint.Y + height / 2;
            CPMath.Rotate2DPoint(originalPoint.X, originalPoint.Y, ref xRotated, ref yRotated, rotationRadians);
            Point3d p3 = comApp.Point3dFromXYZ(xRotated, yRotated, 0);

            xRotated = originalPoint.X;
            yRotated = originalPoint.Y + height / 2;
            CPMath.Rotate2DPoint(originalPoint.X, originalPoint.Y, ref xRotated, ref yRotated, rotationRadians);
            Point3d p4 = comApp.Point3dFromXYZ(xRotated, yRotated, 0);


            // Draws the shape
            Point3d[] barePoints = new Point3d[5];
            // p1 is repeated as the fifth point to close the outline.
            barePoints[0] = p1;
            barePoints[1] = p2;
            barePoints[2] = p3;
            barePoints[3] = p4;
            barePoints[4] = p1;

            Element nullElement = null;
            // Created unfilled; PaintScaleBar fills it afterwards when needed.
            ShapeElement shape = comApp.CreateShapeElement1(nullElement, barePoints, MsdFillMode.msdFillModeNotFilled);

            // The lower half is filled on the bars where odd is false.
            grScaleElements.Add(shape);

            // Fills with the fill color
            if (!odd)
                PaintScaleBar(shape);


            // Scale bars are straight, calculate the coordinates for the upper bar
            Point3d lowerLeftCoord = comApp.Point3dFromXYZ(drawPoint.X, drawPoint.Y + height / 2, 0);

            // The upper half starts height / 2 above the mark in the unrotated frame and is
            // rotated about PtOrigin. Its corners are then built the same way as the lower half's.
            xRotated = lowerLeftCoord.X;
            yRotated = lowerLeftCoord.Y;
            zRotated = 0;
            CPMath.Rotate2DPoint(PtOrigin.X, PtOrigin.Y, ref xRotated, ref yRotated, rotationRadians);
            originalPoint = comApp.Point3dFromXYZ(xRotated, yRotated, zRotated);

            barePoints = new Point3d[5];

            xRotated = originalPoint.X;
            yRotated = originalPoint.Y;
            CPMath.Rotate2DPoint(originalPoint.X, originalPoint.Y, ref xRotated, ref yRotated, rotationRadians);
            p1 = comApp.Point3dFromXYZ(xRotated, yRotated, 0);

            xRotated = originalPoint.X + scaleIncrement;
            yRotated = originalPoint.Y;
            CPMath.Rotate2DPoint(originalPoint.X, originalPoint.Y, ref xRotated, ref yRotated, rotationRadians);
            p2 = comApp.Point3dFromXYZ(xRotated, yRotated, 0);

            xRotated = originalPoint.X + scaleIncrement;
            yRotated = originalPoint.Y + height / 2;
            CPMath.Rotate2DPoint(originalPoint.X, originalPoint.Y, ref xRotated, ref yRotated, rotationRadians);
            p3 = comApp.Point3dFromXYZ(xRotated, yRotated, 0);

            xRotated = originalPoint.X;
            yRotated = originalPoint.Y + height / 2;
            CPMath.Rotate2DPoint(originalPoint.X, originalPoint.Y, ref xRotated, ref yRotated, rotationRadians);
            p4 = comApp.Point3dFromXYZ(xRotated, yRotated, 0);

            // Draws the shape
            barePoints[0] = p1;
            barePoints[1] = p2;
            barePoints[2] = p3;
            barePoints[3] = p4;
            barePoints[4] = p1;

            nullElement = null;
            shape = comApp.CreateShapeElement1(nullElement, barePoints, MsdFillMode.msdFillModeNotFilled);
            // The upper half is filled on the bars where the lower one is not.
            grScaleElements.Add(shape);

            // Fills with the fill color
            if (odd)
                PaintScaleBar(shape);
        }
        /// <summary>
        /// Draws graduation line
        /// </summary>
        /// <param name="drawPoint"></param>
        /// <param name="height"></param>
        private void DrawGraduationLine(Point3d drawPoint, double height, ref List<Element> grScaleElements)
        {
            // The tick runs from drawPoint to 3 * height / 2 above it, turned about drawPoint, so
            // it rises height / 2 above the two stacked halves. Example: a height of 2 gives bars
            // up to 2 and a tick up to 3.
            double rotationRadians = Rotation.Radian;

            Point3d p5 = comApp.Point3dFromXYZ(drawPoint.X, drawPoint.Y + 3 * height / 2, 0);
            double xRotated = p5.X;
            double yRotated = p5.Y;
            double zRotated = 0;
            CPMath.Rotate2DPoint(drawPoint.X, drawPoint.Y, ref xRotated, ref yRotated, rotationRadians);

            Element nullElement = null;
            LineElement line1 = comApp.CreateLineElement2(nullElement, drawPoint, comApp.Point3dFromXYZ(xRotated, yRotated, zRotated));
            grScaleElements.Add(line1);
        }
        /// <summary>
        /// Draw the number representing the distance
        /// </summary>
        /// <param name="drawPoint"></param>
        /// <param name="actualScalePosition"></param>
        /// <param name="height"></param>
        /// <param name="grScaleElements"></param>
        private void DrawGraduationText(Point3d drawPoint, double actualScalePosition, double height, ref List<Element> grScaleElements)
        {
            double rotationRadians = Rotation.Radian;
            // The label origin sits 0.5 above the top of the tick. That offset is in model units
            // and does not follow CurrentScale.
            Point3d p5 = comApp.Point3dFromXYZ(drawPoint.X, drawPoint.Y + 3 * height / 2 + 0.5, 0);
            double xRotated = p5.X;
            double yRotated = p5.Y; double zRotated = p5.Z;
            CPMath.Rotate2DPoint(drawPoint.X, drawPoint.Y, ref xRotated, ref yRotated, rotationRadians);

            //Draw text
            var text = actualScalePosition.ToString();
            comApp.ActiveDesignFile.Fonts.Find(MsdFontType.msdFontTypeMicroStation, "INTL_ENGINEERING", null);
            Element nullElement = null;
            // Only the origin is rotated; the identity matrix leaves the text itself unrotated.
            var rotMatrix = comApp.Matrix3dIdentity();
            var originForText = comApp.Point3dFromXYZ(xRotated, yRotated, zRotated);
            var tElem = comApp.CreateTextElement1(nullElement, text, originForText, ref rotMatrix);
            // The style is found by TextStyleName in the active design file. Its justification is
            // then set to centre-bottom, so the label is centred above its origin.
            tElem.TextStyle = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile.TextStyles.Find(TextStyleName, null);
            tElem.TextStyle.Justification = MsdTextJustification.msdTextJustificationCenterBottom;
            grScaleElements.Add(tElem);
        }
        /// <summary>
        /// Calculates the distance between each scale marks
        /// </summary>
        /// <param name="actualScalePosition"></param>
        /// <returns></returns>
        private double ScaleIncrement(double actualScalePosition)
        {
            // Steps grow with distance, in units of CurrentScale / 1000: 5 below 30, 10 below 50,
            // 25 below 100, then 50. Example: CurrentScale 1000 puts marks at 0, 5, …, 30, then
            // 40, 50, 75, 100 and 150. A negative position falls through to the largest step.
            double scale = CurrentScale / 1000;
            double scale5 = 5 * scale;
            double scale10 = 10 * scale;
            double scale25 = 25 * scale;
            double scale30 = 30 * scale;
            double scale50 = 50 * scale;
            double scale100 = 100 * scale;

            if (actualScalePosition >= 0 && actualScalePosition < scale30)
            {
                return scale5;
            }
            else if (actualScalePosition >= scale30 && actualScalePosition < scale50)
            {
                return scale10;
            }
            else if (actualScalePosition >= scale50 && actualScalePosition < scale100)
            {
                return scale25;
            }
            else
            {
                return scale50;
            }
        }

        /// <summary>
        /// Mark a shape element with the fill color
        /// </summary>
        /// <param name="shape"></param>
        private void PaintScaleBar(ShapeElement shape)
        {
            if (shape.IsClosedElement())
            {
                // The colour goes through ColorFromSystem for this Model to get the index used by
                // FillColor. Both the fill mode and IsFilled are set.
                shape.AsClosedElement().FillColor = (int)Bentley.topoGRAPH.Core.Utilities.ColorFromSystem(Model, SystemFillColor);
                shape.AsClosedElement().FillMode = MsdFillMode.msdFillModeFilled;
                shape.AsClosedElement().IsFilled = true;
            }

        }

        #endregion

        #region Serialization

        /// <summary>
        /// Base data is read first and decides the layout. A version byte is read only when Version
        /// is 100 after the base reader; otherwise the stream is treated as version 1, which has no
        /// fill colour.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            //Call base serializer
            base.SerializeIn(binStream);

            byte version = 1;
            if (Version == 100)
            {
                version = binStream.ReadByte();
            }

            /* The graphscale has been fully initialized. Check if it has
               more info leaved (ie, if the object is new, or not */
            if (version >= 1)
            {
                // The field order must mirror SerializeOut. A version byte of 0 skips this block
                // and leaves GeomGrScale and the other fields as they were.
                GeomGrScale = new CPGrScale();
                GeomGrScale.SerializeIn(binStream);
                Width = binStream.ReadDouble();
                Height = binStream.ReadDouble();
                TextStyleName = binStream.ReadString();
                LineTemplateName = binStream.ReadString();

                // Version 2 and later append the fill colour.
                if (version >= 2)
                {
                    // Serialize color
                    SystemFillColor = base.SerializeColorIn(binStream);
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            // SerializeIn reads the version byte below only when Version is 100 after the base
            // reader, so this setting and that check go together.
            Version = 100;

            //Call base serializer
            base.SerializeOut(binStream);

            // Version 2 is always written, so the colour is always appended.
            binStream.Write((byte)2); // Version

            // The order is geometry, width, height, text style, line template, then colour, the
            // same as SerializeIn reads it.
            GeomGrScale.SerializeOut(binStream);
            binStream.Write(Width);
            binStream.Write(Height);
            binStream.Write(TextStyleName);
            binStream.Write(LineTemplateName);
            // Serialize color
            SerializeColorOut(binStream, SystemFillColor);
        }

        #endregion
    }
    #endregion
}
