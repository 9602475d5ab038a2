/*
 * Describes an image drawn with a frame line and ray lines, kept in three StyleImageOrder slots:
 * FrameLine, RayLine and Image. The frame and ray properties read and write two separate
 * attributes of the same line kind. The image properties cover frame and camera-position
 * visibility, alpha and distance. Most setters copy the slot's attribute with this style's
 * DrawingSettings, change one field and store the copy back. The named constructor registers
 * yellow frame, magenta ray and image defaults with the attribute container and stores the
 * returned objects.
 */
using System;
using CPGraphic.Attribute;
using System.Drawing;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;

namespace CPGraphic.Style
{
    public class CPStyleImage : CPStyle
    {
        #region PROPERTIES
        #region LINE        
        public Color LineColor
        {
            get { return this.GetLineAttribute((int)StyleImageOrder.FrameLine).Color; }
            set
            {
                // Only a copy of the frame-line attribute is changed and stored, so the ray line
                // in its own slot stays as it was.
                CPAttributeLine currAttr = this.GetLineAttribute((int)StyleImageOrder.FrameLine), attr = new CPAttributeLine(currAttr, this.DrawingSettings);
                attr.Color = value;
                this.SetAttribute(attr, (int)StyleImageOrder.FrameLine);
            }
        }
        public CPPatternLine LinePattern
        {
            get { return this.GetLineAttribute((int)StyleImageOrder.FrameLine).PatternLine; }
            set
            {
                // This setter changes the attribute object the getter returns and stores that same
                // object back, rather than building a copy as LineColor does.
                CPAttributeLine attr = this.GetLineAttribute((int)StyleImageOrder.FrameLine);
                attr.PatternLine = value;
                this.SetAttribute(attr, (int)StyleImageOrder.FrameLine);
            }
        }
        public double LineThickness
        {
            get { return this.GetLineAttribute((int)StyleImageOrder.FrameLine).Thickness; }
            set
            {
                CPAttributeLine currAttr = this.GetLineAttribute((int)StyleImageOrder.FrameLine), attr = new CPAttributeLine(currAttr, this.DrawingSettings);
                attr.Thickness = value;
                this.SetAttribute(attr, (int)StyleImageOrder.FrameLine);
            }
        }
        #endregion
        #region RAYS
        public Color RaysColor
        {
            get { return this.GetLineAttribute((int)StyleImageOrder.RayLine).Color; }
            set
            {
                CPAttributeLine currAttr = this.GetLineAttribute((int)StyleImageOrder.RayLine), attr = new CPAttributeLine(currAttr, this.DrawingSettings);
                attr.Color = value;
                this.SetAttribute(attr, (int)StyleImageOrder.RayLine);
            }
        }
        public CPPatternLine RaysPattern
        {
            get { return this.GetLineAttribute((int)StyleImageOrder.RayLine).PatternLine; }
            set
            {
                // RaysPattern uses the same in-place steps as LinePattern, on the RayLine slot.
                CPAttributeLine attr = this.GetLineAttribute((int)StyleImageOrder.RayLine);
                attr.PatternLine = value;
                this.SetAttribute(attr, (int)StyleImageOrder.RayLine);
            }
        }
        public double RaysThickness
        {
            get { return this.GetLineAttribute((int)StyleImageOrder.RayLine).Thickness; }
            set
            {
                CPAttributeLine currAttr = this.GetLineAttribute((int)StyleImageOrder.RayLine), attr = new CPAttributeLine(currAttr, this.DrawingSettings);
                attr.Thickness = value;
                this.SetAttribute(attr, (int)StyleImageOrder.RayLine);
            }
        }
        #endregion
        #region IMAGE
        public bool ShowFrame
        {
            get { return this.GetImageAttribute((int)StyleImageOrder.Image).ShowFrame; }
            set
            {
                // Each image setter copies only the Image-slot attribute, so the two line slots
                // are untouched.
                CPAttributeImage currAttr = this.GetImageAttribute((int)StyleImageOrder.Image), attr = new CPAttributeImage(currAttr, this.DrawingSettings);
                attr.ShowFrame = value;
                this.SetAttribute(attr, (int)StyleImageOrder.Image);
            }
        }
        public bool ShowPhotoCameraPosition
        {
            get { return this.GetImageAttribute((int)StyleImageOrder.Image).ShowPhotoCameraPosition; }
            set
            {
                CPAttributeImage currAttr = this.GetImageAttribute((int)StyleImageOrder.Image), attr = new CPAttributeImage(currAttr, this.DrawingSettings);
                attr.ShowPhotoCameraPosition = value;
                this.SetAttribute(attr, (int)StyleImageOrder.Image);
            }
        }
        public float Alpha
        {
            get { return this.GetImageAttribute((int)StyleImageOrder.Image).Alpha; }
            set
            {
                CPAttributeImage currAttr = this.GetImageAttribute((int)StyleImageOrder.Image), attr = new CPAttributeImage(currAttr, this.DrawingSettings);
                attr.Alpha = value;
                this.SetAttribute(attr, (int)StyleImageOrder.Image);
            }
        }
        public float Distance
        {
            get { return this.GetImageAttribute((int)StyleImageOrder.Image).Distance; }
            set
            {
                CPAttributeImage currAttr = this.GetImageAttribute((int)StyleImageOrder.Image), attr = new CPAttributeImage(currAttr, this.DrawingSettings);
                attr.Distance = value;
                this.SetAttribute(attr, (int)StyleImageOrder.Image);
            }
        }
        #endregion
        #endregion

        #region CTOR
        /// <summary>
        /// Fills no slot; only the named constructor seeds defaults.
        /// </summary>
        public CPStyleImage(CPDrawingSettings drawingSettings)
            : base(StyleType.Image, String.Empty, String.Empty, drawingSettings)
        {}
        public CPStyleImage(String name, String description, CPDrawingSettings drawingSettings)
            : base(StyleType.Image, name, description, drawingSettings)
        {
            // Both line defaults share the pattern found under one fixed identifier in the pattern
            // collection.
            CPPatternLine lp = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
            CPAttributeLine lineAttr1 = new CPAttributeLine(Color.Yellow, lp, 1, drawingSettings);
            // Add may hand back a different object, so the cast result replaces the local before
            // it goes into a slot.
            lineAttr1 = (CPAttributeLine)DrawingSettings.AttributeContainer.Add(lineAttr1);
            CPAttributeLine lineAttr2 = new CPAttributeLine(Color.Magenta, lp, 1, drawingSettings);
            lineAttr2 = (CPAttributeLine)DrawingSettings.AttributeContainer.Add(lineAttr2);
            CPAttributeImage imageAttr = new CPAttributeImage(true, false, 1, 1, drawingSettings);
            imageAttr = (CPAttributeImage)DrawingSettings.AttributeContainer.Add(imageAttr);

            // Slots are set only after all three attributes are registered. The first line goes to
            // FrameLine and the second to RayLine, so the frame starts yellow and the rays
            // magenta.
            this.SetAttribute(lineAttr1, (int)StyleImageOrder.FrameLine);            
            this.SetAttribute(lineAttr2, (int)StyleImageOrder.RayLine);
            this.SetAttribute(imageAttr, (int)StyleImageOrder.Image);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// FrameLine and RayLine share one case and both report Line; Image reports Image.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            // The member count bounds the check, which fits only enum values numbered from zero
            // without gaps. Outside it IndexOutOfRangeException is thrown, and an in-range member
            // without a case throws NotImplementedException.
            if (order < 0 || order >= Enum.GetValues(typeof(StyleImageOrder)).Length)
                throw new IndexOutOfRangeException();

            StyleImageOrder orderAttr = (StyleImageOrder)order;
            switch (orderAttr)
            {
                case StyleImageOrder.FrameLine:                    
                case StyleImageOrder.RayLine:
                    return AttributeType.Line;
                case StyleImageOrder.Image:
                    return AttributeType.Image;
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion
    }
}
