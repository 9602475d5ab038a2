/*
 * Describes a line with a single line attribute in the Line slot, with properties for its color,
 * pattern and thickness. There are three constructors. The first fills no slot. The second
 * registers a white default with the attribute container. The third copies another line style's
 * name, description and line attribute.
 */
using System;
using CPGraphic.Attribute;
using System.Drawing;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;

namespace CPGraphic.Style
{
    public class CPStyleLine : CPStyle
    {
        #region PROPERTIES
        #region LINE
        public Color LineColor
        {
            get { return this.GetLineAttribute((int)StyleLineOrder.Line).Color; }
            set
            {
                // LineColor and LineThickness store a changed copy. LinePattern instead changes
                // the fetched attribute in place and then stores it back.
                CPAttributeLine currAttr = this.GetLineAttribute((int)StyleLineOrder.Line), attr = new CPAttributeLine(currAttr, this.DrawingSettings);
                attr.Color = value;
                this.SetAttribute(attr, (int)StyleLineOrder.Line);
            }
        }
        public CPPatternLine LinePattern
        {
            get { return this.GetLineAttribute((int)StyleLineOrder.Line).PatternLine; }
            set
            {
                CPAttributeLine attr = this.GetLineAttribute((int)StyleLineOrder.Line);
                attr.PatternLine = value;
                this.SetAttribute(attr, (int)StyleLineOrder.Line);
            }
        }
        public double LineThickness
        {
            get { return this.GetLineAttribute((int)StyleLineOrder.Line).Thickness; }
            set
            {
                CPAttributeLine currAttr = this.GetLineAttribute((int)StyleLineOrder.Line), attr = new CPAttributeLine(currAttr, this.DrawingSettings);
                attr.Thickness = value;
                this.SetAttribute(attr, (int)StyleLineOrder.Line);
            }
        }
        #endregion
        #endregion

        #region CTOR
        public CPStyleLine(CPDrawingSettings drawingSettings)
            : base(StyleType.Line, String.Empty, String.Empty, drawingSettings)
        { }

        public CPStyleLine(String name, String description, CPDrawingSettings drawingSettings)
            : base(StyleType.Line, name, description, drawingSettings)
        {
            CPPatternLine lp = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
            CPAttributeLine lineAttr = new CPAttributeLine(Color.White, lp, 1, drawingSettings);
            // The slot gets the object Add returns, not necessarily the one just built.
            lineAttr = (CPAttributeLine)drawingSettings.AttributeContainer.Add(lineAttr);
            this.SetAttribute(lineAttr, (int)StyleLineOrder.Line);
        }

        /// <summary>
        /// lineStyle is read in the base-constructor arguments, so a null source throws there. The
        /// copied attribute is built with the new drawing settings and set directly, without going
        /// through the attribute container.
        /// </summary>
        public CPStyleLine(CPStyleLine lineStyle, CPDrawingSettings drawingSettings)
            : base(StyleType.Line, lineStyle.Name, lineStyle.Description, drawingSettings)
        {
            CPAttributeLine lineAttr = new CPAttributeLine(lineStyle.GetLineAttribute((int)StyleLineOrder.Line), drawingSettings);
            this.SetAttribute(lineAttr, (int)StyleLineOrder.Line);
        }
        #endregion
        #region METHODS
        public override AttributeType GetAttributeTypeAt(int order)
        {
            // The bound is the member count of StyleLineOrder. Only Line has a case, so any other
            // in-range member throws NotImplementedException.
            if (order < 0 || order >= Enum.GetValues(typeof(StyleLineOrder)).Length)
                throw new IndexOutOfRangeException();

            StyleLineOrder orderAttr = (StyleLineOrder)order;
            switch (orderAttr)
            {
                case StyleLineOrder.Line:
                    return AttributeType.Line;
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion
    }
}
