/*
 * Holds one color attribute in the Color slot of StyleColorOnlyOrder. ColorPixel reads that
 * attribute's color. Its setter copies the current attribute, changes the color and stores the
 * copy back. The named constructor seeds the slot with a white attribute registered in the drawing
 * settings' attribute container, and the plain constructor sets no slot.
 */
using System;
using CPGraphic.Attribute;
using System.Drawing;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;

namespace CPGraphic.Style
{
    public class CPStyleColorOnly : CPStyle
    {
        #region PROPERTIES
        #region DISP. COLOR
        public Color ColorPixel
        {
            get { return this.GetColorOnlyAttribute((int)StyleColorOnlyOrder.Color).Color; }
            set
            {
                // The copy is changed and then stored, so the object that was in the slot is never
                // edited.
                CPAttributeColorOnly currAttr = this.GetColorOnlyAttribute((int)StyleColorOnlyOrder.Color), attr = new CPAttributeColorOnly(currAttr, this.DrawingSettings);
                attr.Color = value;
                this.SetAttribute(attr, (int)StyleColorOnlyOrder.Color);
            }
        }
        #endregion
        #endregion

        #region CTOR
        public CPStyleColorOnly(CPDrawingSettings drawingSettings)
            : base(StyleType.ColorOnly, String.Empty, String.Empty, drawingSettings)
        { }
        public CPStyleColorOnly(String name, String description, CPDrawingSettings drawingSettings)
            : base(StyleType.ColorOnly, name, description, drawingSettings)
        {
            CPAttributeColorOnly colorOnlyAttr = new CPAttributeColorOnly(Color.White, drawingSettings);
            // The slot receives whatever object Add returns, which need not be the one just built.
            colorOnlyAttr = (CPAttributeColorOnly)drawingSettings.AttributeContainer.Add(colorOnlyAttr);
            this.SetAttribute(colorOnlyAttr, (int)StyleColorOnlyOrder.Color);
        }
        #endregion
        #region METHODS
        public override AttributeType GetAttributeTypeAt(int order)
        {
            // The bound is the number of StyleColorOnlyOrder members, so it fits only if they are
            // numbered from zero without gaps; an in-range value with no case throws
            // NotImplementedException.
            if (order < 0 || order >= Enum.GetValues(typeof(StyleColorOnlyOrder)).Length)
                throw new IndexOutOfRangeException();

            StyleColorOnlyOrder orderAttr = (StyleColorOnlyOrder)order;
            switch (orderAttr)
            {
                case StyleColorOnlyOrder.Color:
                    return AttributeType.ColorOnly;
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion
    }
}
