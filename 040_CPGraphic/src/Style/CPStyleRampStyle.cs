/*
 * Wraps a generic style for ramps drawn from a named line template, with two slots addressed
 * through StyleRampStyleOrder. The LineTemplate slot holds a line-style attribute whose
 * ElementTemplate is the template name. The Ramp slot holds the ramp type, trace percents,
 * distance and fix/invert options. Setters build a new attribute from the current one, change one
 * field and store it with SetAttribute. The named constructor fills both slots with defaults.
 */
using System;

using CPGraphic.Attribute;
using CPGraphic.Document.Settings;

namespace CPGraphic.Style
{
    public class CPStyleRampStyle : CPStyle
    {
        #region Public properties

        public string LineTemplateName
        {
            get
            {
                return GetLineStyleAttribute((int)StyleRampStyleOrder.LineTemplate).ElementTemplate;
            }
            set
            {
                // The replacement line-style attribute is built from the current one with null
                // drawing settings. The ramp setters below pass this style's DrawingSettings
                // instead.
                CPAttributeLineStyle attrNew = new CPAttributeLineStyle(GetLineStyleAttribute((int)StyleRampStyleOrder.LineTemplate),null);

                attrNew.ElementTemplate = value;

                SetAttribute(attrNew, (int)StyleRampStyleOrder.LineTemplate);

            }
        }


        public RampType RampType
        {
            get
            {
                return GetRampAttribute((int)StyleRampStyleOrder.Ramp).RampType;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampStyleOrder.Ramp);
                // Ramp setters copy the current ramp attribute with DrawingSettings, change one
                // field and put the copy back in the Ramp slot.
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld,DrawingSettings);

                attrNew.RampType = value;

                SetAttribute(attrNew, (int)StyleRampStyleOrder.Ramp);
            }
        }

   

        public double MajorTracePercent
        {
            get
            {
                return GetRampAttribute((int)StyleRampStyleOrder.Ramp).MajorTracePercent;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampStyleOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.MajorTracePercent = value;

                SetAttribute(attrNew, (int)StyleRampStyleOrder.Ramp);
            }
        }

        public double MinorTracePercent
        {
            get
            {
                return GetRampAttribute((int)StyleRampStyleOrder.Ramp).MinorTracePercent;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampStyleOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.MinorTracePercent = value;

                SetAttribute(attrNew, (int)StyleRampStyleOrder.Ramp);
            }
        }

        public double Distance
        {
            get
            {
                return GetRampAttribute((int)StyleRampStyleOrder.Ramp).Distance;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampStyleOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.Distance = value;

                SetAttribute(attrNew, (int)StyleRampStyleOrder.Ramp);
            }
        }

        public bool FixCrossLines
        {
            get
            {
                return GetRampAttribute((int)StyleRampStyleOrder.Ramp).FixCrossLines;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampStyleOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.FixCrossLines = value;
                // The flag entry for FixCrossLines is set to true whether the property receives
                // true or false.
                attrNew[AttributeRampFlagType.FixCrossLines] = true;

                SetAttribute(attrNew, (int)StyleRampStyleOrder.Ramp);
            }
        }

        public bool FixBigSpaces
        {
            get
            {
                return GetRampAttribute((int)StyleRampStyleOrder.Ramp).FixBigSpaces;
            }
            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampStyleOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.FixBigSpaces = value;
                // The FixBigSpaces flag entry is set to true regardless of the assigned value.
                attrNew[AttributeRampFlagType.FixBigSpaces] = true;

                SetAttribute(attrNew, (int)StyleRampStyleOrder.Ramp);
            }
        }

        public bool InvertFooter
        {
            get
            {
                return GetRampAttribute((int)StyleRampStyleOrder.Ramp).InvertFooter;
            }

            set
            {
                CPAttributeRamp attrOld = GetRampAttribute((int)StyleRampStyleOrder.Ramp);
                CPAttributeRamp attrNew = new CPAttributeRamp(attrOld, DrawingSettings);

                attrNew.InvertFooter = value;
                // The InvertFooter flag entry is set to true for any assigned value; the property
                // keeps the real value.
                attrNew[AttributeRampFlagType.InvertFooter] = true;

                SetAttribute(attrNew, (int)StyleRampStyleOrder.Ramp);
            }
        }

        #endregion

        #region Construction / Destruction
        /// <summary>
        /// Only the base is set up here; neither slot receives an attribute in this constructor.
        /// </summary>
        public CPStyleRampStyle(CPDrawingSettings drawingSettings): base(StyleType.RampStyle,"","",drawingSettings) { }

        public CPStyleRampStyle(string name, string description, CPDrawingSettings drawingSettings)
            : base(StyleType.RampStyle, name, description, drawingSettings)
        {
            // The default template name is a verbatim string, so the backslash is a literal
            // character in the name and not an escape.
            CPAttributeLineStyle attrLineTemplate = new CPAttributeLineStyle(@"topoGRAPH\TG", drawingSettings);
            // As with the ramp attribute below, the object returned by the container's Add is the
            // one stored in the slot.
            attrLineTemplate = (CPAttributeLineStyle)DrawingSettings.AttributeContainer.Add(attrLineTemplate);

            CPAttributeRamp attrRamp = new CPAttributeRamp(CPGraphic.Attribute.RampType.Head, drawingSettings);
            attrRamp = (CPAttributeRamp)DrawingSettings.AttributeContainer.Add(attrRamp);

            //
            //  Set attributes to style
            //

            SetAttribute(attrLineTemplate, (int)StyleRampStyleOrder.LineTemplate);
            // Both slots are filled only after both attributes have been registered in the
            // container.
            SetAttribute(attrRamp, (int)StyleRampStyleOrder.Ramp);
        }

        #endregion

        #region Methods
        public override AttributeType GetAttributeTypeAt(int order)
        {
             // Valid orders run from 0 to the StyleRampStyleOrder member count minus one. With two
             // members, only 0 and 1 pass, and 2 or -1 throws IndexOutOfRangeException.
             if ((order < 0) || (order >= Enum.GetValues(typeof(StyleRampStyleOrder)).Length))
                throw (new IndexOutOfRangeException());

            StyleRampStyleOrder iOrder = (StyleRampStyleOrder)order;

            switch (iOrder)
            {
                case StyleRampStyleOrder.LineTemplate: return AttributeType.LineStyle; 
                case StyleRampStyleOrder.Ramp: return AttributeType.Ramp; 
                // Reached only by an in-range order that is neither LineTemplate nor Ramp.
                default: throw new NotImplementedException();
            }


        }
        #endregion

    }
}
