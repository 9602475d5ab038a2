/*
 * Wraps a generic style for drawing ramps, with three numbered slots addressed through
 * StyleRampOrder. Two slots hold line attributes, MajorLine and MinorLine, and one holds a ramp
 * attribute with the ramp type, trace percents, distance and fix/invert options. Getters read the
 * slot's attribute directly. Most setters build a new attribute from the current one with this
 * style's DrawingSettings, change one field and store it with SetAttribute. The pattern setters
 * differ: they change the fetched attribute itself before storing it.
 */
using System;

using CPGraphic.Attribute;
using CPGraphic.Document.Settings;

namespace CPGraphic.Style
{
    public class CPStyleRamp : CPStyle
    {
        public System.Drawing.Color MajorLineColor
        {
            get
            {
                return GetLineAttribute((int)StyleRampOrder.MajorLine).Color;
            }
            set
            {
                CPAttributeLine attrOld = GetLineAttribute((int)StyleRampOrder.MajorLine);
                // The copy is built with this style's DrawingSettings, so the new attribute is
                // tied to the same settings as the style itself.
                CPAttributeLine attrNew = new CPAttributeLine(attrOld,DrawingSettings);

                attrNew.Color = value;

                SetAttribute(attrNew, (int)StyleRampOrder.MajorLine);

            }
        }

        public double MajorLineThickness
        {
            get
            {
                return GetLineAttribute((int)StyleRampOrder.MajorLine).Thickness;
            }
            set
            {
                CPAttributeLine attrOld = GetLineAttribute((int)StyleRampOrder.MajorLine);
                CPAttributeLine attrNew = new CPAttributeLine(attrOld, DrawingSettings);
                    
                attrNew.Thickness = value;

                SetAttribute(attrNew, (int)StyleRampOrder.MajorLine);
            }
        }

        public CPGraphic.Pattern.CPPatternLine MajorLinePattern
        {
            get
            {
                return GetLineAttribute((int)StyleRampOrder.MajorLine).PatternLine;
            }
            set
            {
                CPAttributeLine attrOld = GetLineAttribute((int)StyleRampOrder.MajorLine);
                // Unlike the color and thickness setters, no new attribute is built here. The
                // pattern is written onto the object GetLineAttribute returned, and that same
                // object is then stored back in the MajorLine slot.
                attrOld.PatternLine = value;

                SetAttribute(attrOld, (int)StyleRampOrder.MajorLine);
            }
        }
        public System.Drawing.Color MinorLineColor
        {
            get
            {
                return GetLineAttribute((int)StyleRampOrder.MinorLine).Color;
            }
            set
            {
                CPAttributeLine attrOld = GetLineAttribute((int)StyleRampOrder.MinorLine);
                CPAttributeLine attrNew = new CPAttributeLine(attrOld, DrawingSettings);

                attrNew.Color = value;

                SetAttribute(attrNew, (int)StyleRampOrder.MinorLine);
            }
        }

        public double MinorLineThickness
        {
            get
            {
                return GetLineAttribute((int)StyleRampOrder.MinorLine).Thickness;
            }
            set
            {
                CPAttributeLine attrOld = GetLineAttribute((int)StyleRampOrder.MinorLine);
                CPAttributeLine attrNew = new CPAttributeLine(attrOld, DrawingSettings);

                attrNew.Thickness = value;

                SetAttribute(attrNew, (int)StyleRampOrder.MinorLine);
            }
        }

        public CPGraphic.Pattern.CPPatternLine MinorLinePattern
        {
            get
            {
                return GetLineAttribute((int)StyleRampOrder.MinorLine).PatternLine;
            }
            set
            {
                CPAttributeLine attrOld = GetLineAttribute((int)StyleRampOrder.MinorLine);
                // Same in-place edit as MajorLinePattern, applied to the attribute in the
                // MinorLine slot.
                attrOld.PatternLine = value;

                SetAttribute(attrOld, (int)StyleRampOrder.MinorLine);
            }
        }

        public RampType RampType
        {
            get
            {
                return GetRampAttribute((int)StyleRampOrder.Ramp).RampType;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampOrder.Ramp);
                // Ramp setters follow the copy-edit-store pattern on the single Ramp slot. Each
                // setter changes only its own field on the new copy.
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld,DrawingSettings);

                attrNew.RampType = value;

                SetAttribute(attrNew, (int)StyleRampOrder.Ramp);
            }
        }

   

        public double MajorTracePercent
        {
            get
            {
                return GetRampAttribute((int)StyleRampOrder.Ramp).MajorTracePercent;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.MajorTracePercent = value;

                SetAttribute(attrNew, (int)StyleRampOrder.Ramp);
            }
        }

        public double MinorTracePercent
        {
            get
            {
                return GetRampAttribute((int)StyleRampOrder.Ramp).MinorTracePercent;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.MinorTracePercent = value;

                SetAttribute(attrNew, (int)StyleRampOrder.Ramp);
            }
        }

        public double Distance
        {
            get
            {
                return GetRampAttribute((int)StyleRampOrder.Ramp).Distance;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.Distance = value;

                SetAttribute(attrNew, (int)StyleRampOrder.Ramp);
            }
        }

        public bool FixCrossLines
        {
            get
            {
                return GetRampAttribute((int)StyleRampOrder.Ramp).FixCrossLines;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.FixCrossLines = value;
                // The FixCrossLines flag entry is set to true for either value of the property,
                // while the property itself receives the given value.
                attrNew[AttributeRampFlagType.FixCrossLines] = true;

                SetAttribute(attrNew, (int)StyleRampOrder.Ramp);
            }
        }

        public bool FixBigSpaces
        {
            get
            {
                return GetRampAttribute((int)StyleRampOrder.Ramp).FixBigSpaces;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.FixBigSpaces = value;
                // The FixBigSpaces flag entry is set to true whatever value is assigned; only the
                // property carries the assigned value.
                attrNew[AttributeRampFlagType.FixBigSpaces] = true;

                SetAttribute(attrNew, (int)StyleRampOrder.Ramp);
            }
        }

        public bool InvertFooter
        {
            get
            {
                return GetRampAttribute((int)StyleRampOrder.Ramp).InvertFooter;
            }

            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.InvertFooter = value;
                // The InvertFooter flag entry is marked true for both true and false assignments;
                // the property holds the actual value.
                attrNew[AttributeRampFlagType.InvertFooter] = true;

                SetAttribute(attrNew, (int)StyleRampOrder.Ramp);
            }
        }

        #region Construction / Destruction

        /// <summary>
        /// No slot is filled here. Only the named constructor assigns the line and ramp attributes.
        /// </summary>
        public CPStyleRamp(CPDrawingSettings drawingSettings)
            : base(StyleType.Ramp, "", "", drawingSettings)
        {
        }

        public CPStyleRamp(string name, string description, CPDrawingSettings drawingSettings) : base(StyleType.Ramp,name,description,drawingSettings)
        {
            //
            //  Create line attribute
            //

            CPGraphic.Pattern.CPPatternLine pattern = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));

            // The default line is white and uses the pattern that the pattern collection returns
            // for a fixed Guid. It is then registered in the drawing settings' attribute
            // container.
            CPAttributeLine attrLine = new CPAttributeLine(System.Drawing.Color.White, pattern, 1,drawingSettings);
            // The instance returned by Add, cast back to a line attribute, is what gets stored in
            // the slots.
            attrLine = (CPAttributeLine)DrawingSettings.AttributeContainer.Add(attrLine);


            //
            //  Ramp attribute
            //

            CPAttributeRamp attrRamp = new CPAttributeRamp(RampType.Head, drawingSettings);
            // The default ramp type is Head. The attribute returned by the container is kept.
            attrRamp = (CPAttributeRamp)DrawingSettings.AttributeContainer.Add(attrRamp);
            

            //
            //  Set attributes to style
            //

            SetAttribute(attrLine, (int)StyleRampOrder.MajorLine);
            // Both the MajorLine and MinorLine slots receive the same line attribute object, so at
            // construction the major and minor lines start with identical color, pattern and
            // thickness.
            SetAttribute(attrLine, (int)StyleRampOrder.MinorLine);
            SetAttribute(attrRamp, (int)StyleRampOrder.Ramp);
        
        }

        #endregion


        #region Methods

        /// <summary>
        /// Maps a slot index to its attribute type: both line slots give Line and the Ramp slot
        /// gives Ramp.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            // Valid orders run from 0 to the StyleRampOrder member count minus one. With three
            // members, an order of 3 or -1 throws IndexOutOfRangeException.
            if ((order < 0) || (order >= Enum.GetValues(typeof(StyleRampOrder)).Length))
                throw (new IndexOutOfRangeException());

            StyleRampOrder iOrder = (StyleRampOrder)order;

            switch (iOrder)
            {
                case StyleRampOrder.MajorLine:
                case StyleRampOrder.MinorLine: return AttributeType.Line;
                case StyleRampOrder.Ramp: return AttributeType.Ramp;
                default: throw new NotImplementedException();
            }

        }

        #endregion

    }
}
