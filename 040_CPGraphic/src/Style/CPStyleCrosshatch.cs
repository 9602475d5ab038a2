/*
 * Exposes a crosshatch style's settings as properties over four attribute slots of the base style:
 * slot 0 is the border line, 1 the hatch line, 2 the crosshatch settings and 3 the background.
 * Most setters build a new attribute from the slot's current one, change one value, and store it
 * back through SetAttribute. The two pattern setters instead assign the new pattern to the fetched
 * attribute and store that same object. The single-argument constructor passes only the type, a
 * blank name and a blank description; CPStyleCollection.SerializeIn uses it before the style reads
 * its data. The named constructor fills all four slots with defaults taken through the drawing's
 * attribute container.
 */
using CPGraphic.Attribute;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;
using System;
using System.Drawing;

namespace CPGraphic.Style
{
    public class CPStyleCrosshatch : CPStyle
    {
        public Color BorderColor
        {
            get
            {
                Color color1 = this.GetLineAttribute(0).Color;
                return this.GetLineAttribute(0).Color;
            }
            set
            {
                // The change goes to a new CPAttributeLine built from slot 0's attribute, so the
                // object previously in slot 0 is not the one given the new color.
                CPAttributeLine attribute = this.GetLineAttribute(0);
                CPAttributeLine newAttribute1 = new CPAttributeLine(attribute, this.DrawingSettings);
                newAttribute1.Color = value;
                this.SetAttribute(newAttribute1, 0);
            }
        }

        public CPPatternLine BorderPattern
        {
            get
            {
                return this.GetLineAttribute(0).PatternLine;
            }
            set
            {
                // Unlike the color and thickness setters, this assigns the pattern to the
                // attribute returned for slot 0 and passes that same object back, without building
                // a new one.
                CPAttributeLine attribute = this.GetLineAttribute(0);
                attribute.PatternLine = value;
                this.SetAttribute(attribute, 0);
            }
        }

        public double BorderThickness
        {
            get
            {
                return this.GetLineAttribute(0).Thickness;
            }
            set
            {
                CPAttributeLine attribute = this.GetLineAttribute(0);
                CPAttributeLine newAttribute1 = new CPAttributeLine(attribute, this.DrawingSettings);
                newAttribute1.Thickness = value;
                this.SetAttribute(newAttribute1, 0);
            }
        }

        public Color LineColor
        {
            get
            {
                Color color1 = this.GetLineAttribute(1).Color;
                return this.GetLineAttribute(1).Color;
            }
            set
            {
                CPAttributeLine attribute = this.GetLineAttribute(1);
                CPAttributeLine newAttribute1 = new CPAttributeLine(attribute, this.DrawingSettings);
                newAttribute1.Color = value;
                this.SetAttribute(newAttribute1, 1);
            }
        }

        public CPPatternLine LinePattern
        {
            get
            {
                return this.GetLineAttribute(1).PatternLine;
            }
            set
            {
                CPAttributeLine attribute = this.GetLineAttribute(1);
                attribute.PatternLine = value;
                this.SetAttribute(attribute, 1);
            }
        }

        public double LineThickness
        {
            get
            {
                return this.GetLineAttribute(1).Thickness;
            }
            set
            {
                CPAttributeLine attribute = this.GetLineAttribute(1);
                CPAttributeLine newAttribute1 = new CPAttributeLine(attribute, this.DrawingSettings);
                newAttribute1.Thickness = value;
                this.SetAttribute(newAttribute1, 1);
            }
        }

        /// <summary>
        /// Both background properties work on slot 3, and each setter replaces that slot with a new
        /// attribute built from the current one.
        /// </summary>
        public bool BackgroundTurnedOn
        {
            get
            {
                return this.GetBackgroundAttribute(3).TurnedOn;
            }
            set
            {
                CPAttributeBackground attribute = this.GetBackgroundAttribute(3);
                CPAttributeBackground newAttribute1 = new CPAttributeBackground(attribute, this.DrawingSettings);
                newAttribute1.TurnedOn = value;
                this.SetAttribute(newAttribute1, 3);
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return this.GetBackgroundAttribute(3).Color;
            }
            set
            {
                CPAttributeBackground attribute = this.GetBackgroundAttribute(3);
                CPAttributeBackground newAttribute1 = new CPAttributeBackground(attribute, this.DrawingSettings);
                newAttribute1.Color = value;
                this.SetAttribute(newAttribute1, 3);
            }
        }

        /// <summary>
        /// The hatch and border flags, Distance and Angle all live in the single crosshatch
        /// attribute at slot 2. Each setter stores a new attribute there with one value changed.
        /// </summary>
        public bool TurnedOnHatch
        {
            get
            {
                return this.GetCrosshatchAttribute(2).TurnedOnHatch;
            }
            set
            {
                CPAttributeCrosshatch attribute = this.GetCrosshatchAttribute(2);
                CPAttributeCrosshatch newAttribute1 = new CPAttributeCrosshatch(attribute, this.DrawingSettings);
                newAttribute1.TurnedOnHatch = value;
                this.SetAttribute(newAttribute1, 2);
            }
        }

        public bool TurnedOnBorder
        {
            get
            {
                return this.GetCrosshatchAttribute(2).TurnedOnBorder;
            }
            set
            {
                CPAttributeCrosshatch attribute = this.GetCrosshatchAttribute(2);
                CPAttributeCrosshatch newAttribute1 = new CPAttributeCrosshatch(attribute, this.DrawingSettings);
                newAttribute1.TurnedOnBorder = value;
                this.SetAttribute(newAttribute1, 2);
            }
        }

        public double Distance
        {
            get
            {
                return this.GetCrosshatchAttribute(2).Distance;
            }
            set
            {
                CPAttributeCrosshatch attribute = this.GetCrosshatchAttribute(2);
                CPAttributeCrosshatch newAttribute1 = new CPAttributeCrosshatch(attribute, this.DrawingSettings);
                newAttribute1.Distance = value;
                this.SetAttribute(newAttribute1, 2);
            }
        }

        /// <summary>
        /// The attribute holds the angle as a plain number. The getter wraps it in a new CPAngle on
        /// every call, and the setter stores value.Radian, so the stored figure is in radians.
        /// </summary>
        public TortaTix.General.CPAngle Angle
        {
            get
            {
                return new TortaTix.General.CPAngle(this.GetCrosshatchAttribute(2).Angle);
            }
            set
            {
                CPAttributeCrosshatch attribute = this.GetCrosshatchAttribute(2);
                CPAttributeCrosshatch newAttribute1 = new CPAttributeCrosshatch(attribute, this.DrawingSettings);
                newAttribute1.Angle = value.Radian;
                this.SetAttribute(newAttribute1, 2);
            }
        }

        /// <summary>
        /// CPStyleCollection.SerializeIn calls this through Activator.CreateInstance, passing only
        /// the drawing settings. The style's content then comes from the stream.
        /// </summary>
        public CPStyleCrosshatch(CPDrawingSettings drawingSettings)
            : base(StyleType.Crosshatch, "", "", drawingSettings)
        {
        }

        public CPStyleCrosshatch(string name, string description, CPDrawingSettings drawingSettings)
            : base(StyleType.Crosshatch, name, description, drawingSettings)
        {
            // One line pattern, looked up by a literal Guid in the drawing's pattern collection,
            // is used for both line attributes and for the crosshatch attribute.
            CPPatternLine patternLine = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
            CPAttributeLine newAttribute1 = new CPAttributeLine(Color.White, patternLine, 1.0, drawingSettings);
            // The attribute the container returns is what gets stored, not necessarily the one
            // just built, so the cast result replaces the local.
            newAttribute1 = (CPAttributeLine)drawingSettings.AttributeContainer.Add(newAttribute1);
            this.SetAttribute(newAttribute1, 0);
            // Slots 0 and 1 start out holding the same white line attribute with thickness 1.0.
            // The color and thickness setters put a new object into one slot, leaving the other
            // slot's object in place.
            this.SetAttribute(newAttribute1, 1);
            CPAttributeCrosshatch newAttribute2 = new CPAttributeCrosshatch(true, true, patternLine, 0.7853981633974483, 5.0, drawingSettings);
            newAttribute2 = (CPAttributeCrosshatch)drawingSettings.AttributeContainer.Add(newAttribute2);
            this.SetAttribute(newAttribute2, 2);
            // The background starts out white, built with a false flag. The crosshatch attribute
            // above was built with two true flags, a numeric angle and a distance of 5.0.
            CPAttributeBackground newAttribute3 = new CPAttributeBackground(Color.White, false, drawingSettings);
            newAttribute3 = (CPAttributeBackground)drawingSettings.AttributeContainer.Add(newAttribute3);
            this.SetAttribute(newAttribute3, 3);
        }

        /// <summary>
        /// Maps an attribute slot to its kind through StyleCrosshatchOrder. The bound check uses
        /// the enum's member count: if the four members named in the switch are its only ones,
        /// orders 0 to 3 pass, and 4 or any negative order throws IndexOutOfRangeException. The
        /// NotImplementedException branch is reached only by an in-range value with no case in the
        /// switch.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            if (order < 0 || order >= Enum.GetValues(typeof(StyleCrosshatchOrder)).Length)
                throw new IndexOutOfRangeException();
            switch ((StyleCrosshatchOrder)order)
            {
                case StyleCrosshatchOrder.BorderLine:
                case StyleCrosshatchOrder.CrosshatchLine:
                    return AttributeType.Line;
                case StyleCrosshatchOrder.Background:
                    return AttributeType.Background;
                case StyleCrosshatchOrder.Crosshatch:
                    return AttributeType.Crosshatch;
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
