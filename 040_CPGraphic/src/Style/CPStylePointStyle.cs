/*
 * Wraps a generic style so that a point's symbol and its name, description and elevation labels
 * can be read and edited as flat properties. Four numbered slots hold the data, one point-style
 * attribute and three label-style attributes, each addressed through a StylePointStyleOrder value.
 * Every getter reads the current attribute from its slot. Every setter builds a new attribute from
 * that one, changes a single field and stores the result back with SetAttribute. The named
 * constructor fills all four slots with defaults, and the copying constructor fills them from
 * another style. ToPointElementSettings reads every property into an external settings object.
 */
using System;
using CPGraphic.Attribute;
using System.Drawing;
using CPGraphic.Document.Settings;

namespace CPGraphic.Style
{
    /// <summary>
    /// Holds four attribute slots: one point-style attribute (Point) and three label-style
    /// attributes (LabelName, LabelDescription, LabelElevation). GetAttributeTypeAt reports the
    /// type each slot must hold.
    /// </summary>
    public class CPStylePointStyle : CPStyle
    {
        /// <summary>
        /// Each access fetches the slot again, so an instance read before a setter runs still holds
        /// the earlier values and does not show the change.
        /// </summary>
        protected CPAttributeLabelStyle AttrDescription
        {
            get
            {
                return GetLabelStyleAttribute((int)StylePointStyleOrder.LabelDescription);
            }
        }

        protected CPAttributeLabelStyle AttrElevation
        {
            get
            {
                return GetLabelStyleAttribute((int)StylePointStyleOrder.LabelElevation);
            }
        }

        protected CPAttributeLabelStyle AttrName
        {
            get
            {
                return GetLabelStyleAttribute((int)StylePointStyleOrder.LabelName);
            }
        }

        /// <summary>
        /// This one point-style slot holds more than the symbol. It also holds the visibility
        /// switches for all three labels, the elevation decimals and the elevation separator, so
        /// those properties read and write here and not in a label slot.
        /// </summary>
        protected CPAttributePointStyle AttrSymbol
        {
            get
            {
                return GetPointStyleAttribute((int)StylePointStyleOrder.Point);
            }
        }

        #region Public Properties

        public bool ShowNameLabel
        {
            get
            {
                return AttrSymbol.ShowName;
            }

            set
            {
                // The current attribute is not changed in place. A new attribute is built from it,
                // passing null for the drawing settings, one field is changed, and the new object
                // replaces the slot's contents.
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.ShowName = value;
                // The ShowName property and the ShowName entry of the flag indexer are set to the
                // same value, so the two stay in step after every write.
                tmpAttr[AttributePointStyleFlagType.ShowName] = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public string NameLabelTextStyleName
        {
            get
            {
                return AttrName.TextStyleName;
            }
            set
            {
                // Label setters follow the same copy-edit-store pattern as the symbol setters, but
                // on the LabelName slot. The point-style slot is left untouched.
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrName, null);

                tmpAttr.TextStyleName = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelName);
            }
        }

        public double NameLabelDisplacementX
        {
            get
            {
                return AttrName.DisplacementX;
            }
            set
            {
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrName, null);

                tmpAttr.DisplacementX = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelName);
            }
        }

        public double NameLabelDisplacementY
        {
            get
            {
                return AttrName.DisplacementY;
            }
            set
            {
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrName, null);

                tmpAttr.DisplacementY = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelName);
            }
        }

        public bool ShowDescriptionLabel
        {
            get
            {
                return AttrSymbol.ShowDescription;
            }

            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.ShowDescription = value;
                // The property and the ShowDescription flag entry are written together with the
                // same value, as ShowNameLabel does.
                tmpAttr[AttributePointStyleFlagType.ShowDescription] = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public string DescriptionLabelTextStyleName
        {
            get
            {
                return AttrDescription.TextStyleName;
            }
            set
            {
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrDescription, null);

                tmpAttr.TextStyleName = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelDescription);
            }
        }

        public double DescriptionLabelDisplacementX
        {
            get
            {
                return AttrDescription.DisplacementX;

            }
            set
            {
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrDescription, null);

                tmpAttr.DisplacementX = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelDescription);
            }
        }

        public double DescriptionLabelDisplacementY
        {
            get
            {
                return AttrDescription.DisplacementY;
            }
            set
            {
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrDescription, null);

                tmpAttr.DisplacementY = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelDescription);
            }
        }

        public bool ShowElevationLabel
        {
            get
            {
                return AttrSymbol.ShowElevation;
            }

            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.ShowElevation = value;
                // The property and the ShowElevation flag entry are written together with the same
                // value, as the other two label switches do.
                tmpAttr[AttributePointStyleFlagType.ShowElevation] = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public string ElevationLabelTextStyleName
        {
            get
            {
                return AttrElevation.TextStyleName;
            }
            set
            {
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrElevation, null);

                tmpAttr.TextStyleName = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelElevation);
            }
        }

        public int ElevationDecimals
        {
            get
            {
                return AttrSymbol.Decimals;
            }
            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                // The int is narrowed to a byte. In an unchecked context, values outside 0 to 255
                // wrap around: 300 becomes 44 and -1 becomes 255, and the getter then returns that
                // wrapped number.
                tmpAttr.Decimals = (byte)value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public bool ElevationSeparator
        {
            get
            {
                // Although the name refers to elevation, the separator lives on the point-style
                // attribute and not on the elevation label attribute.
                return AttrSymbol.Separator;
            }
            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.Separator = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public double ElevationLabelDisplacementX
        {
            get
            {
                return AttrElevation.DisplacementX;
            }
            set
            {
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrElevation, null);

                tmpAttr.DisplacementX = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelElevation);
            }
        }

        public double ElevationLabelDisplacementY
        {
            get
            {
                return AttrElevation.DisplacementY;
            }
            set
            {
                CPAttributeLabelStyle tmpAttr = new CPAttributeLabelStyle(AttrElevation, null);

                tmpAttr.DisplacementY = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.LabelElevation);
            }
        }

        public Color SymbolColor
        {
            get
            {
                return AttrSymbol.Color;
            }
            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.Color = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public string Symbol
        {
            get
            {
                return AttrSymbol.Symbol;
            }
            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.Symbol = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public bool ShowSymbol
        {
            get
            {
                return AttrSymbol.ShowSymbol;
            }
            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.ShowSymbol = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public double SymbolScale
        {
            get
            {
                return AttrSymbol.SymbolScale;
            }
            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.SymbolScale = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }

        public double SymbolRotation
        {
            get
            {
                return AttrSymbol.SymbolRotation;
            }
            set
            {
                CPAttributePointStyle tmpAttr = new CPAttributePointStyle(AttrSymbol, null);

                tmpAttr.SymbolRotation = value;

                SetAttribute(tmpAttr, (int)StylePointStyleOrder.Point);
            }
        }
        #endregion

        #region Construction / Destruction

        /// <summary>
        /// Only the base is set up here. No attribute is placed in any slot, unlike the named
        /// constructor, so the slots must be filled by other means before the property getters have
        /// data to read.
        /// </summary>
        public CPStylePointStyle(CPDrawingSettings drawingSettings) : base(StyleType.PointStyle, "", "", drawingSettings) { }

        public CPStylePointStyle(string name, string description, CPDrawingSettings drawingSettings) : base(StyleType.PointStyle, name, description, drawingSettings)
        {
            // Default symbol is a green cross, built with the given drawing settings.
            CPAttributePointStyle attrPointStyle = new CPAttributePointStyle(Color.Green, CPStyleStrings.Cross, drawingSettings);
            // The attribute returned by the container's Add is kept and cast back, so the object
            // stored in the slot is whatever Add returns, not necessarily the local instance.
            attrPointStyle = (CPAttributePointStyle)drawingSettings.AttributeContainer.Add(attrPointStyle);

            CPAttributeLabelStyle attrLabelStyleName = new CPAttributeLabelStyle(CPStyleStrings.TG_Name, drawingSettings);
            // The name label starts offset by 0.0007 on both axes from the point.
            attrLabelStyleName.DisplacementX = 0.0007;
            attrLabelStyleName.DisplacementY = 0.0007;
            attrLabelStyleName = (CPAttributeLabelStyle)drawingSettings.AttributeContainer.Add(attrLabelStyleName);

            CPAttributeLabelStyle attrLabelStyleDescription = new CPAttributeLabelStyle(CPStyleStrings.TG_Description, drawingSettings);
            attrLabelStyleDescription.DisplacementX = 0.0007;
            // The description label shares the name's X offset, 0.0007, but has a larger Y offset,
            // 0.0025, so it sits further along Y than the name label.
            attrLabelStyleDescription.DisplacementY = 0.0025;
            attrLabelStyleDescription = (CPAttributeLabelStyle)drawingSettings.AttributeContainer.Add(attrLabelStyleDescription);

            CPAttributeLabelStyle attrLabelStyleElevation = new CPAttributeLabelStyle(CPStyleStrings.TG_Elevation, drawingSettings);
            attrLabelStyleElevation.DisplacementX = 0.0000;
            // The elevation label has no X offset and a negative Y offset, -0.0007, which puts it
            // on the opposite side of the point along Y from the other two labels.
            attrLabelStyleElevation.DisplacementY = -0.0007;
            attrLabelStyleElevation = (CPAttributeLabelStyle)drawingSettings.AttributeContainer.Add(attrLabelStyleElevation);


            // Slots are filled only after all four attributes have passed through the container,
            // so each slot receives the instance that Add returned.
            base.SetAttribute(attrPointStyle, ((int)StylePointStyleOrder.Point));
            base.SetAttribute(attrLabelStyleName, ((int)StylePointStyleOrder.LabelName));
            base.SetAttribute(attrLabelStyleDescription, ((int)StylePointStyleOrder.LabelDescription));
            base.SetAttribute(attrLabelStyleElevation, ((int)StylePointStyleOrder.LabelElevation));
        }

        /// <summary>
        /// Copying constructor: it takes the name and description from the source style and builds
        /// each of the four attributes from the source's slot. It uses the new drawing settings and
        /// registers each result in that settings object's container.
        /// </summary>
        public CPStylePointStyle(CPStylePointStyle style, CPDrawingSettings drawingSettings)
            : base(StyleType.PointStyle, style.Name, style.Description, drawingSettings)
        {
            CPAttributePointStyle attrPointStyle = new CPAttributePointStyle(style.GetPointStyleAttribute((int)StylePointStyleOrder.Point), drawingSettings);
            // The symbol is assigned again from the source's Symbol property, which reads the same
            // source slot the new attribute was built from.
            attrPointStyle.Symbol = style.Symbol;
            // As in the named constructor, the attribute returned by Add replaces the local one
            // before it is stored.
            attrPointStyle = (CPAttributePointStyle)drawingSettings.AttributeContainer.Add(attrPointStyle);

            CPAttributeLabelStyle attrLabelStyleName = new CPAttributeLabelStyle(style.GetLabelStyleAttribute((int)StylePointStyleOrder.LabelName), drawingSettings);
            attrLabelStyleName = (CPAttributeLabelStyle)drawingSettings.AttributeContainer.Add(attrLabelStyleName);

            CPAttributeLabelStyle attrLabelStyleDescription = new CPAttributeLabelStyle(style.GetLabelStyleAttribute((int)StylePointStyleOrder.LabelDescription), drawingSettings);
            attrLabelStyleDescription = (CPAttributeLabelStyle)drawingSettings.AttributeContainer.Add(attrLabelStyleDescription);

            CPAttributeLabelStyle attrLabelStyleElevation = new CPAttributeLabelStyle(style.GetLabelStyleAttribute((int)StylePointStyleOrder.LabelElevation), drawingSettings);
            attrLabelStyleElevation = (CPAttributeLabelStyle)drawingSettings.AttributeContainer.Add(attrLabelStyleElevation);


            base.SetAttribute(attrPointStyle, ((int)StylePointStyleOrder.Point));
            base.SetAttribute(attrLabelStyleName, ((int)StylePointStyleOrder.LabelName));
            base.SetAttribute(attrLabelStyleDescription, ((int)StylePointStyleOrder.LabelDescription));
            base.SetAttribute(attrLabelStyleElevation, ((int)StylePointStyleOrder.LabelElevation));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Maps a slot index to the attribute type it holds. The Point slot holds a point style,
        /// and the three label slots hold label styles.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            // Valid orders run from 0 to the number of StylePointStyleOrder members minus one. For
            // example, with four members, -1 or 4 throws IndexOutOfRangeException. This test
            // assumes the enum values are numbered from 0 without gaps.
            if ((order < 0) || (order >= Enum.GetValues(typeof(StylePointStyleOrder)).Length))
                throw (new IndexOutOfRangeException());

            StylePointStyleOrder iOrder = (StylePointStyleOrder)order;

            switch (iOrder)
            {
                case StylePointStyleOrder.Point: return AttributeType.PointStyle;
                case StylePointStyleOrder.LabelName:
                case StylePointStyleOrder.LabelDescription:
                case StylePointStyleOrder.LabelElevation: return AttributeType.LabelStyle;
                // Reached only by an in-range order whose enum value is not one of the four listed
                // cases.
                default: throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Builds the external point settings by reading each property once. Every value comes from
        /// the current slot attributes at the moment of the call, so later changes to this style do
        /// not reach the returned object.
        /// </summary>
        public Bentley.topoGRAPH.Support.PointElementSettings ToPointElementSettings()
        {
            return (new Bentley.topoGRAPH.Support.PointElementSettings()
            {
                PointVisible = ShowSymbol,
                PointCellName = Symbol,
                PointRotation = SymbolRotation,
                PointScale = SymbolScale,
                PointColor = SymbolColor,
                NameVisible = ShowNameLabel,
                NameTextStyleName = NameLabelTextStyleName,
                NameDisplacementX = NameLabelDisplacementX,
                NameDisplacementY = NameLabelDisplacementY,
                ElevationVisible = ShowElevationLabel,
                ElevationTextStyleName = ElevationLabelTextStyleName,
                ElevationDisplacementX = ElevationLabelDisplacementX,
                ElevationDisplacementY = ElevationLabelDisplacementY,
                ElevationDecimalPlaces = ElevationDecimals,
                ElevationShowSeparator = ElevationSeparator,
                DescriptionVisible = ShowDescriptionLabel,
                DescriptionTextStyleName = DescriptionLabelTextStyleName,
                DescriptionDisplacementX = DescriptionLabelDisplacementX,
                DescriptionDisplacementY = DescriptionLabelDisplacementY
            });
        }

        #endregion
    }
}
