/*
 * Describes how a survey point is drawn: whether its symbol shows and with which symbol
 * properties, and whether the name, description and elevation labels appear, each with its own
 * text properties. It also holds a decimal count and a separator flag for the elevation label. One
 * constructor builds defaults from a symbol, color and scale; the other copies an instance into
 * new sub-objects. SerializeIn fills the existing sub-objects from a stream, so it relies on a
 * constructor having created them, and it takes the symbol collection for the symbol properties.
 */
using System;
using System.Drawing;

using System.ComponentModel;

using Microsoft.Win32;

using SysaNix;

using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;


using CPGraphic.Symbol;
using CPGraphic.Font;

namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// PropertyOrder sets each property's rank for the PropertySorter converter; IntDecimals (73)
    /// and ShowSeparator (76) sit between ShowElevationAttribute (70) and ElevationAttributeFont
    /// (80).
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CPPointProperties : CPObject
    {
        [PropertyOrder(10)]
        public bool ShowSymbol { get; set; }

        [PropertyOrder(20)]
        public CPSymbolProperties SymbolProperties { get; set; }

        [PropertyOrder(30)]
        public bool ShowNameAttribute { get; set; }

        [PropertyOrder(40)]
        public CPTextProperties NameAttributeFont { get; set; }

        [PropertyOrder(50)]
        public bool ShowDescriptionAttribute { get; set; }

        [PropertyOrder(60)]
        public CPTextProperties DescriptionAttributeFont { get; set; }

        [PropertyOrder(70)]
        public bool ShowElevationAttribute { get; set; }

        /// <summary>
        /// Browsable(false) hides this byte from property browsing while IntDecimals shows the same
        /// value as an int; this byte is what gets serialized.
        /// </summary>
        [Browsable(false)]
        public byte Decimals { get; set; }

        /// <summary>
        /// The setter casts without a range check: in the default unchecked context, 300 becomes 44
        /// and -1 becomes 255.
        /// </summary>
        [PropertyOrder(73)]
        public int IntDecimals
        {
            get { return this.Decimals; }
            set
            {
                this.Decimals = (byte)value;
            }
        }

        [PropertyOrder(76)]
        public bool ShowSeparator { get; set; }

        [PropertyOrder(80)]
        public CPTextProperties ElevationAttributeFont { get; set; }

        /// <summary>
        /// ShowSymbol is always true here, whatever the arguments, and the symbol starts with zero
        /// rotation. The labels get fixed colors and offsets: name at (0.7, 0.7) bottom-left,
        /// description at (0.7, 2.5) bottom-left, and elevation at (0, -0.7) top-centered with 2
        /// decimals.
        /// </summary>
        public CPPointProperties(CPSymbol symbol, System.Drawing.Color symbolColor, double symbolScale, bool showName, bool showDescription, bool showElevation)
            :base(ObjectType.Style, 1)
        {
            this.ShowSymbol = true;
            this.SymbolProperties = new CPSymbolProperties(symbol, symbolColor, symbolScale, new CPAngle(0.0));

            this.ShowNameAttribute = showName;
            this.NameAttributeFont = new CPTextProperties();
            this.NameAttributeFont.Color = System.Drawing.Color.Red;
            this.NameAttributeFont.XDisplacement = 0.7;
            this.NameAttributeFont.YDisplacement = 0.7;
            this.NameAttributeFont.Alignment = TextAlignment.BottomLeft;

            this.ShowDescriptionAttribute = showDescription;
            this.DescriptionAttributeFont = new CPTextProperties();
            this.DescriptionAttributeFont.Color = System.Drawing.Color.Yellow;
            this.DescriptionAttributeFont.XDisplacement = 0.7;
            this.DescriptionAttributeFont.YDisplacement = 2.5;
            this.DescriptionAttributeFont.Alignment = TextAlignment.BottomLeft;

            this.ShowElevationAttribute = showElevation;
            this.Decimals = 2;
            this.ShowSeparator = true;
            this.ElevationAttributeFont = new CPTextProperties();
            this.ElevationAttributeFont.Color = System.Drawing.Color.Cyan;
            this.ElevationAttributeFont.XDisplacement = 0;
            this.ElevationAttributeFont.YDisplacement = -0.7;
            this.ElevationAttributeFont.Alignment = TextAlignment.TopCenter;
        }

        /// <summary>
        /// Builds new sub-objects from the source's, so the copy holds its own symbol and text
        /// property instances; drawingSettings is passed only to the symbol properties copy.
        /// </summary>
        public CPPointProperties(CPPointProperties pointProperties, CPDrawingSettings drawingSettings)
            : base(ObjectType.Style, 1)
        {
            this.ShowSymbol = pointProperties.ShowSymbol;
            this.SymbolProperties = new CPSymbolProperties( pointProperties.SymbolProperties, drawingSettings );

            this.ShowNameAttribute = pointProperties.ShowNameAttribute;
            this.NameAttributeFont = new CPTextProperties(pointProperties.NameAttributeFont);

            this.ShowDescriptionAttribute = pointProperties.ShowDescriptionAttribute;
            this.DescriptionAttributeFont = new CPTextProperties(pointProperties.DescriptionAttributeFont);

            this.ShowElevationAttribute = pointProperties.ShowElevationAttribute;
            this.Decimals = pointProperties.Decimals;
            this.ShowSeparator = pointProperties.ShowSeparator;
            this.ElevationAttributeFont = new CPTextProperties(pointProperties.ElevationAttributeFont);
        }

        /// <summary>
        /// symbols is handed on to SymbolProperties.SerializeIn; fields are read in the order
        /// SerializeOut writes them.
        /// </summary>
        public virtual void SerializeIn(System.IO.BinaryReader binStream, CPSymbolCollection symbols)
        {
            base.SerializeIn(binStream);

            // Fields are read only when the base Version is 1 or later; version 2 adds
            // ShowSeparator at the end.
            if (this.Version >= 1)
            {
                this.ShowSymbol = binStream.ReadBoolean();
                this.SymbolProperties.SerializeIn(binStream, symbols);

                this.ShowNameAttribute = binStream.ReadBoolean();
                this.NameAttributeFont.SerializeIn( binStream );

                this.ShowDescriptionAttribute = binStream.ReadBoolean();
                this.DescriptionAttributeFont.SerializeIn( binStream );

                this.ShowElevationAttribute = binStream.ReadBoolean();
                this.Decimals = binStream.ReadByte();
                this.ElevationAttributeFont.SerializeIn( binStream );
                // A version 1 stream has no ShowSeparator. After loading it keeps its constructor
                // value, which is true for new objects or the source's value for copies.
                if (this.Version >= 2)
                {
                    this.ShowSeparator = binStream.ReadBoolean();
                }
            }
        }
        /// <summary>
        /// Throws unconditionally, so code holding this object through the base type must call the
        /// two-argument overload instead.
        /// </summary>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            throw new Exception("Use SerializeIn( BinaryReader binStream, CPSymbolCollection symbols )");
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            // Version 2 adds ShowSeparator at the end; it is stamped before the header is written.
            this.Version = 2;
            base.SerializeOut(binStream);

            binStream.Write(this.ShowSymbol);
            this.SymbolProperties.SerializeOut(binStream);

            binStream.Write(this.ShowNameAttribute);
            this.NameAttributeFont.SerializeOut(binStream);

            binStream.Write(this.ShowDescriptionAttribute);
            this.DescriptionAttributeFont.SerializeOut(binStream);

            binStream.Write(this.ShowElevationAttribute);
            binStream.Write(this.Decimals);
            this.ElevationAttributeFont.SerializeOut(binStream);
            binStream.Write(this.ShowSeparator);
        }

        /// <summary>
        /// Returns the symbol name, a comma and the color. A named color gives its name, as in
        /// "&lt;symbol&gt;, Red"; any other color gives Color.ToString(), which lists its ARGB
        /// components. SymbolProperties and its Symbol must be non-null.
        /// </summary>
        public override string ToString()
        {
            string name = "";

            Color color = this.SymbolProperties.Color;

            if (color.IsNamedColor == true)
            {
                name = this.SymbolProperties.Symbol.Name + ", " + this.SymbolProperties.Color.Name;
            }
            else
            {
                name = this.SymbolProperties.Symbol.Name + ", " + this.SymbolProperties.Color.ToString();
            }

            return name;
        }
    }

    /// <summary>
    /// Attribute that carries two flags, ShowRotation and ShowScale, both set through its
    /// constructor.
    /// </summary>
    public class CPPointPropertiesAttribute : System.Attribute
    {
        public bool ShowRotation { get; set; }
        public bool ShowScale { get; set; }

        public CPPointPropertiesAttribute(bool showRotation, bool showScale)
        {
            this.ShowRotation = showRotation;
            this.ShowScale = showScale;
        }
    }
}
