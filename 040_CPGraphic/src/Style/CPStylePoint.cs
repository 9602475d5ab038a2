/*
 * Holds the display settings of a point style in five attribute slots indexed by StylePointOrder:
 * a point attribute for the symbol, a line attribute, and three label attributes for the name,
 * description and elevation text. Each public property reads one field from one slot. Each setter
 * copies that slot's attribute, changes the field and stores the copy back through SetAttribute,
 * so no setter edits a stored attribute in place. The constructors fill the slots either with
 * fixed defaults or with copies of another style's attributes. Each new attribute is registered
 * with the drawing settings' AttributeContainer, and the instance that Add returns is what gets
 * stored. GetAttributeTypeAt tells callers which attribute kind belongs at each slot index, and
 * GetAttributeProperties exposes the text properties of a label slot.
 */
using System;
using System.Drawing;

using CPGraphic.Attribute;
using CPGraphic.Document;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.Pattern;
using CPGraphic.Symbol;

using TortaTix.General;



namespace CPGraphic.Style
{
    /// <summary>
    /// Attributes are reached through the inherited Get...Attribute and SetAttribute calls; this
    /// class only picks the slot, by casting a StylePointOrder value to int.
    /// </summary>
    public class CPStylePoint:CPStyle
    {
        /// <summary>
        /// These shorthand accessors fetch the attribute from its slot again on every call. A value
        /// read after a setter therefore comes from the replacement attribute, not from a cached
        /// one.
        /// </summary>
        protected CPAttributeLabel AttrDescription { get { return GetLabelAttribute((int)StylePointOrder.LabelDescription); } }
        protected CPAttributeLabel AttrElevation { get { return GetLabelAttribute((int)StylePointOrder.LabelElevation); } }
        protected CPAttributeLabel AttrName { get { return GetLabelAttribute((int)StylePointOrder.LabelName); } }
        /// <summary>
        /// The elevation decimals and separator settings live on this point attribute, not on the
        /// elevation label attribute.
        /// </summary>
        protected CPAttributePoint AttrSymbol { get { return GetPointAttribute((int)StylePointOrder.Point); } }



        public Color NameLabelColor
        {
            get
            {
                return AttrName.Color;
            }
            set
            {
                // Copy the current name label with null drawing settings, change only the color,
                // and switch on the Color flag before storing the copy in the LabelName slot.
                // Every label setter below repeats this copy, change, flag, store sequence for its
                // own field and slot.
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Color = value;
                // Only the flag entry for the field written here is switched on; the other entries
                // are whatever the copy carries.
                attr[AttributeLabelFlagType.Color] = true;
                // Storing a new object instead of changing AttrName leaves the instance currently
                // in the slot untouched. That instance may be the one AttributeContainer.Add
                // handed back.
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public CPAngle NameLabelRotation
        {
            get
            {
                // The getter wraps the stored rotation in a fresh CPAngle on every read, and the
                // setter stores value.Radian. The attribute and its callers therefore never share
                // one angle object.
                return new CPAngle(AttrName.Rotation);
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Rotation = value.Radian;
                attr[AttributeLabelFlagType.Rotation] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public string NameFontName
        {
            get
            {
                return AttrName.FontName;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                // The name is stored as given; nothing here checks that a font of that name
                // exists.
                attr.FontName = value;
                attr[AttributeLabelFlagType.FontName] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public bool NameFontBold
        {
            get
            {
                return AttrName.Bold;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Bold = value;
                attr[AttributeLabelFlagType.Bold] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public bool NameFontItalic
        {
            get
            {
                return AttrName.Italic;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Italic = value;
                attr[AttributeLabelFlagType.Italic] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public bool NameFontUnderline
        {
            get
            {
                return AttrName.Underline;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Underline = value;
                attr[AttributeLabelFlagType.Underline] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public bool NameFontStriked
        {
            get
            {
                return AttrName.Striked;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Striked = value;
                attr[AttributeLabelFlagType.Striked] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public double NameLabelHeight
        {
            get
            {
                // There is no range check on the height or width, so zero or negative values reach
                // the attribute unchanged.
                return AttrName.Height;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Height = value;
                attr[AttributeLabelFlagType.Height] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public double NameLabelWidth
        {
            get
            {
                return AttrName.Width;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Width = value;
                attr[AttributeLabelFlagType.Width] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public TextAlignment NameLabelAlignment
        {
            get
            {
                return AttrName.Alignment;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.Alignment = value;
                attr[AttributeLabelFlagType.Alignment] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }
        public double NameLabelDisplacementX
        {
            get
            {
                // DisplacementX and DisplacementY are written separately, so setting one leaves
                // the other as it was in the copied attribute.
                return AttrName.DisplacementX;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.DisplacementX = value;
                attr[AttributeLabelFlagType.DisplacementX] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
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
                CPAttributeLabel attr = new CPAttributeLabel(AttrName, null);
                attr.DisplacementY = value;
                attr[AttributeLabelFlagType.DisplacementY] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelName);
            }
        }


        /// <summary>
        /// The description label properties mirror the name label ones field for field, but read
        /// from and write to the LabelDescription slot.
        /// </summary>
        public Color DescriptionLabelColor
        {
            get
            {
                return AttrDescription.Color;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.Color = value;
                attr[AttributeLabelFlagType.Color] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public CPAngle DescriptionLabelRotation
        {
            get
            {
                return new CPAngle(AttrDescription.Rotation);
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                // As with the name label, the rotation is stored as the angle's Radian value, not
                // as the CPAngle itself.
                attr.Rotation = value.Radian;
                attr[AttributeLabelFlagType.Rotation] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public string DescriptionFontName
        {
            get
            {
                return AttrDescription.FontName;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.FontName = value;
                attr[AttributeLabelFlagType.FontName] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public bool DescriptionFontBold
        {
            get
            {
                return AttrDescription.Bold;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.Bold = value;
                attr[AttributeLabelFlagType.Bold] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public bool DescriptionFontItalic
        {
            get
            {
                return AttrDescription.Italic;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.Italic = value;
                attr[AttributeLabelFlagType.Italic] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public bool DescriptionFontUnderline
        {
            get
            {
                return AttrDescription.Underline;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.Underline = value;
                attr[AttributeLabelFlagType.Underline] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public bool DescriptionFontStriked
        {
            get
            {
                return AttrDescription.Striked;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.Striked = value;
                attr[AttributeLabelFlagType.Striked] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public double DescriptionLabelHeight
        {
            get
            {
                return AttrDescription.Height;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.Height = value;
                attr[AttributeLabelFlagType.Height] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public double DescriptionLabelWidth
        {
            get
            {
                return AttrDescription.Width;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.Width = value;
                attr[AttributeLabelFlagType.Width] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }
        public TextAlignment DescriptionLabelAlignment
        {
            get
            {
                return AttrDescription.Alignment;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.Alignment = value;
                attr[AttributeLabelFlagType.Alignment] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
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
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.DisplacementX = value;
                attr[AttributeLabelFlagType.DisplacementX] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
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
                CPAttributeLabel attr = new CPAttributeLabel(AttrDescription, null);
                attr.DisplacementY = value;
                attr[AttributeLabelFlagType.DisplacementY] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelDescription);
            }
        }


        /// <summary>
        /// The elevation properties use two slots. Color, rotation, font, size, alignment and
        /// displacement go to the LabelElevation label, while ElevationDecimals and
        /// ElevationSeparator go to the Point attribute.
        /// </summary>
        public Color ElevationLabelColor
        {
            get
            {
                return AttrElevation.Color;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Color = value;
                attr[AttributeLabelFlagType.Color] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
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
                CPAttributePoint attr = new CPAttributePoint(AttrSymbol, null);
                // Decimals is a byte, so in the default unchecked context the cast keeps only the
                // low eight bits: 2 stays 2, but 256 becomes 0 and -1 becomes 255.
                attr.Decimals = (byte)value;
                // This point setter copies with null drawing settings and marks a point flag, like
                // the label setters. ColorSymbol and the Show... setters further down do neither.
                attr[AttributePointFlagType.Decimals] = true;
                SetAttribute(attr, (int)StylePointOrder.Point);
            }
        }
        public CPAngle ElevationLabelRotation
        {
            get
            {
                return new CPAngle(AttrElevation.Rotation);
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Rotation = value.Radian;
                attr[AttributeLabelFlagType.Rotation] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }
        public bool ElevationSeparator
        {
            get
            {
                return AttrSymbol.Separator;
            }
            set
            {
                // The separator is also written to the Point slot, by the same copy, flag, store
                // sequence as ElevationDecimals.
                CPAttributePoint attr = new CPAttributePoint(AttrSymbol, null);
                attr.Separator = value;
                attr[AttributePointFlagType.Separator] = true;
                SetAttribute(attr, (int)StylePointOrder.Point);
            }
        }
        public string ElevationFontName
        {
            get
            {
                return AttrElevation.FontName;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.FontName = value;
                attr[AttributeLabelFlagType.FontName] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }
        public bool ElevationFontBold
        {
            get
            {
                return AttrElevation.Bold;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Bold = value;
                attr[AttributeLabelFlagType.Bold] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }
        public bool ElevationFontItalic
        {
            get
            {
                return AttrElevation.Italic;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Italic = value;
                attr[AttributeLabelFlagType.Italic] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }
        public bool ElevationFontUnderline
        {
            get
            {
                return AttrElevation.Underline;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Underline = value;
                attr[AttributeLabelFlagType.Underline] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }
        public bool ElevationFontStriked
        {
            get
            {
                return AttrElevation.Striked;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Striked = value;
                attr[AttributeLabelFlagType.Striked] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }
        public double ElevationLabelHeight
        {
            get
            {
                return AttrElevation.Height;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Height = value;
                attr[AttributeLabelFlagType.Height] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }
        public double ElevationLabelWidth
        {
            get
            {
                return AttrElevation.Width;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Width = value;
                attr[AttributeLabelFlagType.Width] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }
        public TextAlignment ElevationLabelAlignment
        {
            get
            {
                return AttrElevation.Alignment;
            }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.Alignment = value;
                attr[AttributeLabelFlagType.Alignment] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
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
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.DisplacementX = value;
                attr[AttributeLabelFlagType.DisplacementX] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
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
                CPAttributeLabel attr = new CPAttributeLabel(AttrElevation, null);
                attr.DisplacementY = value;
                attr[AttributeLabelFlagType.DisplacementY] = true;
                SetAttribute(attr, (int)StylePointOrder.LabelElevation);
            }
        }


        public Color ColorSymbol
        {
            get
            {
                // This reads straight from the Point slot, the same attribute that AttrSymbol
                // returns.
                return GetPointAttribute((int)StylePointOrder.Point).Color;
            }
            set
            {
                // This setter and the Symbol and Show... setters below copy the point attribute
                // with this style's DrawingSettings rather than null. They set no flag entry
                // before storing the copy.
                CPAttributePoint attPreview = GetPointAttribute((int)StylePointOrder.Point);
                CPAttributePoint attr = new CPAttributePoint(attPreview, DrawingSettings);
                attr.Color = value;
                SetAttribute(attr, (int)StylePointOrder.Point);
            }
        }
        public CPSymbol Symbol
        {
            get
            {
                return GetPointAttribute((int)StylePointOrder.Point).Symbol;
            }
            set
            {
                CPAttributePoint attPreview = GetPointAttribute((int)StylePointOrder.Point);
                CPAttributePoint attr = new CPAttributePoint(attPreview, DrawingSettings);
                // The symbol object is stored as given. The copying constructor of this class
                // later looks it up again by its Name in the target settings.
                attr.Symbol = value;
                SetAttribute(attr, (int)StylePointOrder.Point);
            }
        }
        public bool ShowName
        {
            get
            {
                return GetPointAttribute((int)StylePointOrder.Point).ShowName;
            }
            set
            {
                // All four Show... switches live on the point attribute, including those named
                // after the labels. The three label slots carry no visibility setting here.
                CPAttributePoint attPreview = GetPointAttribute((int)StylePointOrder.Point);
                CPAttributePoint attr = new CPAttributePoint(attPreview, DrawingSettings);
                attr.ShowName = value;
                SetAttribute(attr, (int)StylePointOrder.Point);
            }
        }
        public bool ShowDescription
        {
            get
            {
                return GetPointAttribute((int)StylePointOrder.Point).ShowDescription;
            }
            set
            {
                CPAttributePoint attPreview = GetPointAttribute((int)StylePointOrder.Point);
                CPAttributePoint attr = new CPAttributePoint(attPreview, DrawingSettings);
                attr.ShowDescription = value;
                SetAttribute(attr, (int)StylePointOrder.Point);
            }
        }
        public bool ShowElevation
        {
            get
            {
                return GetPointAttribute((int)StylePointOrder.Point).ShowElevation;
            }
            set
            {
                CPAttributePoint attPreview = GetPointAttribute((int)StylePointOrder.Point);
                CPAttributePoint attr = new CPAttributePoint(attPreview, DrawingSettings);
                attr.ShowElevation = value;
                SetAttribute(attr, (int)StylePointOrder.Point);
            }
        }
        public bool ShowSymbol
        {
            get
            {
                return GetPointAttribute((int)StylePointOrder.Point).ShowSymbol;
            }
            set
            {
                CPAttributePoint attPreview = GetPointAttribute((int)StylePointOrder.Point);
                CPAttributePoint attr = new CPAttributePoint(attPreview, DrawingSettings);
                attr.ShowSymbol = value;
                SetAttribute(attr, (int)StylePointOrder.Point);
            }
        }



        /// <summary>
        /// Passes an empty name and description to the base and assigns no slots. The accessors
        /// therefore read whatever the base construction leaves in them.
        /// </summary>
        public CPStylePoint(CPDrawingSettings drawingSettings)
            : base(StyleType.Point, "", "", drawingSettings)
        {
        }
        /// <summary>
        /// Builds a complete default style: each attribute is created, registered with the drawing
        /// settings' AttributeContainer, and the instance Add returns is stored in its slot.
        /// </summary>
        public CPStylePoint(string name, string description, CPDrawingSettings drawingSettings)
            : base(StyleType.Point, name, description, drawingSettings)
        {
            // The default symbol is fetched from the settings' SymbolCollection by a fixed Guid.
            // The copying constructor below uses the same Guid as its fallback.
            CPSymbol symbol = drawingSettings.SymbolCollection.Get(new Guid("1cdaa6b0-8046-4e9a-b042-0bf38deb648d"));
            CPAttributePoint attPoint = new CPAttributePoint(Color.White, symbol, drawingSettings);
            // The result of Add is reassigned because the slot must hold the object the container
            // returns, which need not be the one just built.
            attPoint = (CPAttributePoint)drawingSettings.AttributeContainer.Add(attPoint);

            // Name label defaults: red, DisplacementX 1.2, DisplacementY 1, anchored bottom-left.
            CPAttributeLabel attLabelName = new CPAttributeLabel(Color.Red, drawingSettings);
            attLabelName.DisplacementX = 1.2;
            attLabelName.DisplacementY = 1;
            attLabelName.Alignment = TextAlignment.BottomLeft;
            attLabelName = (CPAttributeLabel)drawingSettings.AttributeContainer.Add(attLabelName);

            // Description label defaults: cyan, with the same X offset as the name but
            // DisplacementY 2.2, which is 1.2 more than the name label's 1. It is also anchored
            // bottom-left.
            CPAttributeLabel attLabelDescritption = new CPAttributeLabel(Color.Cyan, drawingSettings);
            attLabelDescritption.DisplacementX = 1.2;
            attLabelDescritption.DisplacementY = 2.2;
            attLabelDescritption.Alignment = TextAlignment.BottomLeft;
            attLabelDescritption = (CPAttributeLabel)drawingSettings.AttributeContainer.Add(attLabelDescritption);

            // Elevation label defaults: yellow, no X offset, and DisplacementY -2.2, the opposite
            // sign to the other two labels. It is anchored bottom-center.
            CPAttributeLabel attLabelElevation = new CPAttributeLabel(Color.Yellow, drawingSettings);
            attLabelElevation.DisplacementX = 0;
            attLabelElevation.DisplacementY = -2.2;
            attLabelElevation.Alignment = TextAlignment.BottomCenter;
            attLabelElevation = (CPAttributeLabel)drawingSettings.AttributeContainer.Add(attLabelElevation);

            // The line attribute uses a pattern fetched by a fixed Guid from the settings'
            // PatternCollection, green, with 1.0 as its numeric argument.
            CPPatternLine patternLine = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
            CPAttributeLine attLine = new CPAttributeLine(Color.Green, patternLine, 1.0, drawingSettings);
            attLine = (CPAttributeLine)drawingSettings.AttributeContainer.Add(attLine);

            // This fills each of the five slots that GetAttributeTypeAt handles, so every accessor
            // in this class has an attribute to read.
            SetAttribute(attPoint, (int)StylePointOrder.Point);
            SetAttribute(attLine, (int)StylePointOrder.Line);
            SetAttribute(attLabelName, (int)StylePointOrder.LabelName);
            SetAttribute(attLabelDescritption, (int)StylePointOrder.LabelDescription);
            SetAttribute(attLabelElevation, (int)StylePointOrder.LabelElevation);
        }
        /// <summary>
        /// Copies another style into the given drawing settings, which may differ from the
        /// source's. Name and description come from the source, and each attribute is copied with
        /// the target drawingSettings and registered in the target's AttributeContainer.
        /// </summary>
        public CPStylePoint(CPStylePoint style, CPDrawingSettings drawingSettings)
            : base(StyleType.Point, style.Name, style.Description, drawingSettings)
        {
            // The symbol is looked up by Name in the target's SymbolCollection instead of reusing
            // the source's object. A null result falls back to the default symbol fetched by Guid.
            CPSymbol symbol = drawingSettings.SymbolCollection.Get(style.Symbol.Name);
            if (symbol == null)
                symbol = drawingSettings.SymbolCollection.Get(new Guid("1cdaa6b0-8046-4e9a-b042-0bf38deb648d"));

            // The point attribute is copied from the source's Point slot. Its symbol is then
            // replaced with the resolved one before registration, so the registered attribute
            // already points at the target collection's symbol.
            CPAttributePoint attPoint = new CPAttributePoint(style.GetPointAttribute((int)StylePointOrder.Point), drawingSettings);
            attPoint.Symbol = symbol;
            attPoint = (CPAttributePoint)drawingSettings.AttributeContainer.Add(attPoint);

            // The labels are copied without changes. The copy receives the target drawingSettings,
            // whereas the property setters pass null.
            CPAttributeLabel attLabelName = new CPAttributeLabel(style.GetLabelAttribute((int)StylePointOrder.LabelName), drawingSettings);
            attLabelName = (CPAttributeLabel)drawingSettings.AttributeContainer.Add(attLabelName);
            CPAttributeLabel attLabelDescritption = new CPAttributeLabel(style.GetLabelAttribute((int)StylePointOrder.LabelDescription), drawingSettings);
            attLabelDescritption = (CPAttributeLabel)drawingSettings.AttributeContainer.Add(attLabelDescritption);
            CPAttributeLabel attLabelElevation = new CPAttributeLabel(style.GetLabelAttribute((int)StylePointOrder.LabelElevation), drawingSettings);
            attLabelElevation = (CPAttributeLabel)drawingSettings.AttributeContainer.Add(attLabelElevation);


            CPPatternLine patternLine = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
            // The line attribute is copied from the source's Line slot and registered like the
            // others.
            CPAttributeLine attLine = new CPAttributeLine(style.GetLineAttribute((int)StylePointOrder.Line), drawingSettings);
            attLine = (CPAttributeLine)drawingSettings.AttributeContainer.Add(attLine);

            // The slots are filled in the same order as in the default constructor.
            SetAttribute(attPoint, (int)StylePointOrder.Point);
            SetAttribute(attLine, (int)StylePointOrder.Line);
            SetAttribute(attLabelName, (int)StylePointOrder.LabelName);
            SetAttribute(attLabelDescritption, (int)StylePointOrder.LabelDescription);
            SetAttribute(attLabelElevation, (int)StylePointOrder.LabelElevation);
        }


        /// <summary>
        /// Maps a slot index to the attribute kind stored there. The bound check counts
        /// StylePointOrder members, so it relies on them being numbered from 0 up: with members 0
        /// to 4, an order of 5 or -1 throws IndexOutOfRangeException.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            if (order < 0 || order >= Enum.GetValues(typeof(StylePointOrder)).Length)
                throw new IndexOutOfRangeException();

            // A value inside the range that the switch does not name, such as any further enum
            // member, falls to default and throws NotImplementedException.
            StylePointOrder styleOrder = (StylePointOrder)order;
            switch (styleOrder)
            {
                case StylePointOrder.Point:
                    return AttributeType.Point;
                case StylePointOrder.LabelName:
                case StylePointOrder.LabelDescription:
                case StylePointOrder.LabelElevation:
                    return AttributeType.Label;
                case StylePointOrder.Line:
                    return AttributeType.Line;
                default:
                    throw new NotImplementedException();
            }
        }
        public CPTextProperties GetAttributeProperties(StylePointOrder labelType)
        {
            // Only the three label slots are accepted; Point or Line throws
            // InvalidOperationException before any attribute is fetched.
            if (labelType != StylePointOrder.LabelName && labelType != StylePointOrder.LabelDescription && labelType != StylePointOrder.LabelElevation)
                throw new InvalidOperationException("labelType has an invalid type");

            CPAttributeLabel attLabel = GetLabelAttribute((int)labelType);
            // The properties come from the attribute currently in the slot, so they reflect the
            // latest setter call for that label.
            return attLabel.GetTextProperties();
        }
    }
}
