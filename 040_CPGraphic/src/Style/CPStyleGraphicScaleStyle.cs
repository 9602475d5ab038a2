/*
 * Describes a graphic scale that keeps name strings for its line and label parts instead of their
 * drawing details. It uses the same StyleGraphicScaleOrder slots as CPStyleGraphicScale. Here the
 * Line slot holds a line-style attribute with an element template, and the Label slot holds a
 * label-style attribute with a text style name. The ScaleBar slot holds the same scale-bar
 * attribute kind as before. Setters copy the slot's attribute, change one field and store the
 * copy. The named constructor registers defaults with the attribute container and stores the
 * objects it returns.
 */
using System;
using CPGraphic.Attribute;
using System.Drawing;
using CPGraphic.Document.Settings;
using CPGraphic.Font;


using TortaTix.General;

namespace CPGraphic.Style
{
    public class CPStyleGraphicScaleStyle : CPStyle
    {        
        #region PROPERTIES

        #region SCALEBAR
        public Color FillColor
        {
            get { return this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar).Color; }
            set
            {
                // The copy is built with this style's DrawingSettings, as in the Width, WidthStr
                // and Height setters.
                CPAttributeGraphicScale currAttr = this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar), attr = new CPAttributeGraphicScale(currAttr, this.DrawingSettings);
                attr.Color = value;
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
        /// <summary>
        /// Text form of the width, with a ".cm " prefix and two decimals. The setter skips four
        /// characters, swaps "." for the current culture's decimal separator, and parses with the
        /// current culture. For example, with a comma separator ".cm 3.00" becomes "3,00" before parsing.
        /// </summary>
        public string WidthStr
        {
            // Two decimals in the current culture: a width of 10 reads as ".cm 10.00", or ".cm
            // 10,00" with a comma separator, and either text parses back to 10.
            get { return String.Format(".cm {0:0.00}", this.GetGraphicScaleAttribute((int)StyleGraphicScaleOrder.ScaleBar).Width); }
            set
            {
                // A value shorter than four characters makes Substring throw. Text that does not
                // parse throws before the attribute is fetched.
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
        public string LineElementTemplate
        {
            get { return this.GetLineStyleAttribute((int)StyleGraphicScaleOrder.Line).ElementTemplate; }
            set
            {
                // The copy is built with null in place of the drawing settings, as the label-style
                // copy below also is.
                CPAttributeLineStyle attr = new CPAttributeLineStyle(this.GetLineStyleAttribute((int)StyleGraphicScaleOrder.Line), null);
                attr.ElementTemplate = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Line);
            }
        }
        #endregion
        #region LABEL
        /// <summary>
        /// Fetched anew on each access, so LabelTextStyleName always copies the label-style
        /// attribute currently in the slot.
        /// </summary>
        protected CPAttributeLabelStyle AttrLabel { get { return this.GetLabelStyleAttribute((int)StyleGraphicScaleOrder.Label); } }

        public string LabelTextStyleName
        {
            get { return this.AttrLabel.TextStyleName; }
            set
            {
                CPAttributeLabelStyle attr = new CPAttributeLabelStyle(this.AttrLabel, null);
                attr.TextStyleName = value;
                this.SetAttribute(attr, (int)StyleGraphicScaleOrder.Label);
            }
        }
        #endregion
        #endregion

        #region CTOR
        /// <summary>
        /// Fills no slot; only the named constructor seeds defaults.
        /// </summary>
        public CPStyleGraphicScaleStyle(CPDrawingSettings drawingSettings)
            : base(StyleType.GraphicScaleStyle, String.Empty, String.Empty, drawingSettings)
        { }

        public CPStyleGraphicScaleStyle(String name, String description, CPDrawingSettings drawingSettings)
            : base(StyleType.GraphicScaleStyle, name, description, drawingSettings)
        {
            // The default text style name and element template are fixed strings, and each
            // attribute is replaced by what the container's Add returns.
            CPAttributeLabelStyle labelAttr = new CPAttributeLabelStyle("TG", drawingSettings);
            labelAttr = (CPAttributeLabelStyle)DrawingSettings.AttributeContainer.Add(labelAttr);

            CPAttributeLineStyle lineAttr = new CPAttributeLineStyle("topoGRAPH\\TG", drawingSettings);
            lineAttr = (CPAttributeLineStyle)DrawingSettings.AttributeContainer.Add(lineAttr);
            // The scale bar starts white with fill on, and this class has no Fill property to
            // change it.
            CPAttributeGraphicScale scaleBarAttr = new CPAttributeGraphicScale(Color.White, true, 10, 4, drawingSettings);
            scaleBarAttr = (CPAttributeGraphicScale)DrawingSettings.AttributeContainer.Add(scaleBarAttr);

            // All three attributes are registered before any slot is set.
            this.SetAttribute(labelAttr, (int)StyleGraphicScaleOrder.Label);
            this.SetAttribute(lineAttr, (int)StyleGraphicScaleOrder.Line);
            this.SetAttribute(scaleBarAttr, (int)StyleGraphicScaleOrder.ScaleBar);
        }
        #endregion
        #region METHODS
        /// <summary>
        /// Uses the same slots as CPStyleGraphicScale but reports LineStyle and LabelStyle for Line
        /// and Label; ScaleBar still reports GraphicScale. Orders outside the member count throw
        /// IndexOutOfRangeException, and unmatched members throw NotImplementedException.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            if (order < 0 || order >= Enum.GetValues(typeof(StyleGraphicScaleOrder)).Length)
                throw new IndexOutOfRangeException();

            StyleGraphicScaleOrder orderAttr = (StyleGraphicScaleOrder)order;
            switch (orderAttr)
            {
                case StyleGraphicScaleOrder.Line:
                    return AttributeType.LineStyle;
                case StyleGraphicScaleOrder.Label:
                    return AttributeType.LabelStyle;
                case StyleGraphicScaleOrder.ScaleBar:
                    return AttributeType.GraphicScale;
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion
    }
}
