/*
 * Describes a graphic scale with three attributes kept in StyleGraphicScaleOrder slots: a
 * scale-bar attribute, a line attribute and a label attribute. Each public property reads one
 * field of the attribute in its slot. Most setters copy that attribute, change one field and store
 * the copy back, so a change replaces the slot's object instead of editing it. The named
 * constructor builds white defaults and registers each with the drawing settings' attribute
 * container. It then puts the objects the container returns into the slots. GetAttributeTypeAt
 * reports which attribute kind each slot holds.
 */
using System;
using CPGraphic.Attribute;
using System.Drawing;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.Pattern;

using TortaTix.General;
namespace CPGraphic.Style
{
    public class CPStyleGraphicScale : CPStyle
    {
        #region PROPERTIES

        #region SCALEBAR
        public Color FillColor
        {
            get { return this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar).Color; }
            set
            {
                // The copy is built with this style's DrawingSettings, and the Fill, Width,
                // WidthStr and Height setters build their copies the same way.
                CPAttributeGraphicScale currAttr = this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar), attr = new CPAttributeGraphicScale(currAttr, this.DrawingSettings);
                attr.Color = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.ScaleBar);
            }
        }
        public bool Fill
        {
            get { return this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar).Fill; }
            set
            {
                CPAttributeGraphicScale currAttr = this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar), attr = new CPAttributeGraphicScale(currAttr, this.DrawingSettings);
                attr.Fill = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.ScaleBar);
            }
        }
        public double Width
        {
            get { return this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar).Width; }
            set
            {
                CPAttributeGraphicScale currAttr = this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar), attr = new CPAttributeGraphicScale(currAttr, this.DrawingSettings);
                attr.Width = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.ScaleBar);
            }
        }
        public string WidthStr
        {
            // The 0.00 format rounds, so a width of 3.456 reads as ".cm 3.46" and writing that
            // text back stores 3.46. In a culture with a comma separator the getter writes ".cm
            // 3,46", and the setter finds no dot to swap and parses 3.46, so the text round-trips
            // in either culture.
            get { return String.Format(".cm {0:0.00}", this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar).Width); }
            set
            {
                // The setter drops the first four characters, whatever they are, so input shorter
                // than four characters makes Substring throw. The remainder has "." swapped for
                // the current culture's decimal separator and is parsed with that culture. For
                // example, with a comma separator ".cm 12.50" becomes "12,50" before parsing. Text
                // that does not parse throws, and the attribute is left unchanged.
                double v = Double.Parse(value.Substring(4).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                CPAttributeGraphicScale currAttr = this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar), attr = new CPAttributeGraphicScale(currAttr, this.DrawingSettings);
                attr.Width = v;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.ScaleBar);
            }
        }
        public double Height
        {
            get { return this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar).Height; }
            set
            {
                CPAttributeGraphicScale currAttr = this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar), attr = new CPAttributeGraphicScale(currAttr, this.DrawingSettings);
                attr.Height = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.ScaleBar);
            }
        }
        #endregion

        #region LINE
        public Color LineColor
        {
            get { return this.GetLineAttribute((int)StyleGraphicScaleOrder.Line).Color; }
            set
            {
                // The Line slot follows the same copy-then-store steps as the scale-bar setters,
                // using this style's DrawingSettings.
                CPAttributeLine currAttr = this.GetLineAttribute((int)StyleGraphicScaleOrder.Line), attr = new CPAttributeLine(currAttr, this.DrawingSettings);
                attr.Color = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Line);
            }
        }
        public double LineThickness
        {
            get { return this.GetLineAttribute((int)StyleGraphicScaleOrder.Line).Thickness; }
            set
            {
                CPAttributeLine currAttr = this.GetLineAttribute((int)StyleGraphicScaleOrder.Line), attr = new CPAttributeLine(currAttr, this.DrawingSettings);
                attr.Thickness = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Line);
            }
        }
        public CPPatternLine LinePattern
        {
            get { return this.GetLineAttribute((int)StyleGraphicScaleOrder.Line).PatternLine; }
            set
            {
                // Unlike LineColor and LineThickness, this setter changes the attribute object the
                // getter returns and stores that same object back, with no copy in between.
                CPAttributeLine attr = this.GetLineAttribute((int)StyleGraphicScaleOrder.Line);
                attr.PatternLine = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Line);
            }
        }
        #endregion
        #region LABEL
        /// <summary>
        /// The Label slot is fetched again on every use, so each label getter and setter sees
        /// whatever attribute the slot holds at that moment.
        /// </summary>
        protected CPAttributeLabel AttrLabel { get { return this.GetLabelAttribute((int)StyleGraphicScaleOrder.Label); } }

        public Color LabelColor
        {
            get { return this.AttrLabel.Color; }
            set
            {
                // Each label setter copies the current label attribute with null passed where the
                // other setters pass DrawingSettings, changes one field, and stores the copy in
                // the Label slot.
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Color = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public CPAngle LabelRotation
        {
            // The rotation is kept as a plain number. The getter wraps it in a new CPAngle on each
            // read, and the setter stores the angle's Radian value.
            get { return new CPAngle(this.AttrLabel.Rotation); }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Rotation = value.Radian;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public string FontName
        {
            get { return this.AttrLabel.FontName; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.FontName = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public bool FontBold
        {
            get { return this.AttrLabel.Bold; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Bold = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public bool FontItalic
        {
            get { return this.AttrLabel.Italic; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Italic = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public bool FontUnderline
        {
            get { return this.AttrLabel.Underline; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Underline = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public bool FontStriked
        {
            get { return this.AttrLabel.Striked; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Striked = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public double LabelHeight
        {
            get { return this.AttrLabel.Height; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Height = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public double LabelWidth
        {
            get { return this.AttrLabel.Width; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Width = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public TextAlignment LabelAlignment
        {
            get { return this.AttrLabel.Alignment; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Alignment = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public double LabelDisplacementX
        {
            get { return this.AttrLabel.DisplacementX; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.DisplacementX = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        public double LabelDisplacementY
        {
            get { return this.AttrLabel.DisplacementY; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.DisplacementY = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        #endregion
        #endregion

        #region CTOR
        /// <summary>
        /// Passes an empty name and description and fills no attribute slot; only the named
        /// constructor below seeds defaults.
        /// </summary>
        public CPStyleGraphicScale(CPDrawingSettings drawingSettings)
            : base(StyleType.GraphicScale, String.Empty, String.Empty, drawingSettings)
        {}            
        public CPStyleGraphicScale(String name, String description, CPDrawingSettings drawingSettings)
            : base(StyleType.GraphicScale, name, description, drawingSettings)
        {
            // The line pattern is looked up in the pattern collection by a fixed identifier, and
            // the line attribute below is built with it.
            CPPatternLine lp = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
            CPAttributeLabel labelAttr = new CPAttributeLabel(Color.White, drawingSettings);
            // Both displacements are set before Add, so the container receives the label attribute
            // with its offsets already zero.
            labelAttr.DisplacementX = 0;
            labelAttr.DisplacementY = 0;
            // Each Add result is cast back and kept, so the slots get the container's objects
            // rather than the ones built locally.
            labelAttr = (CPAttributeLabel)DrawingSettings.AttributeContainer.Add(labelAttr);
            
            CPAttributeLine lineAttr = new CPAttributeLine(Color.White, lp, 1, drawingSettings);
            lineAttr = (CPAttributeLine)DrawingSettings.AttributeContainer.Add(lineAttr);
            // The scale-bar default is white with fill turned on.
            CPAttributeGraphicScale scaleBarAttr = new CPAttributeGraphicScale(Color.White, true, 10, 4, drawingSettings);
            scaleBarAttr = (CPAttributeGraphicScale)DrawingSettings.AttributeContainer.Add(scaleBarAttr);

            // Slots are filled only after all three attributes have been registered, in label,
            // line, scale-bar order.
            this.SetAttribute(labelAttr, (int)StyleGraphicScaleOrder.Label);            
            this.SetAttribute(lineAttr, (int)StyleGraphicScaleOrder.Line);
            this.SetAttribute(scaleBarAttr, (int)StyleGraphicScaleOrder.ScaleBar);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Maps each slot to the attribute kind the constructor stores there: Line to Line, Label
        /// to Label, and ScaleBar to GraphicScale.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            // The bound is the member count, which matches the valid range only while members run
            // from zero without gaps. Values outside it throw IndexOutOfRangeException, and an
            // in-range member with no case throws NotImplementedException.
            if (order < 0 || order >= Enum.GetValues(typeof(StyleGraphicScaleOrder)).Length)
                throw new IndexOutOfRangeException();

            StyleGraphicScaleOrder orderAttr = (StyleGraphicScaleOrder)order;
            switch (orderAttr)
            {
                case StyleGraphicScaleOrder.Line:
                    return AttributeType.Line;
                case StyleGraphicScaleOrder.Label:
                    return AttributeType.Label;
                case StyleGraphicScaleOrder.ScaleBar:
                    return AttributeType.GraphicScale;
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion
    }
}
