/*
 * Holds a frame's drawing style: border and marker line styles, height, text and title fonts, text
 * orientation, interval, precision, a notables toggle and colour, and superelevation axis styles.
 * One constructor builds defaults from a CPSettings. The other builds a separate set from an
 * existing one and re-resolves the line patterns against the target settings. SerializeIn and
 * SerializeOut handle the same fields in the same order, and SerializeIn needs the nested line and
 * text objects and the Parent settings already in place, which both constructors set up. Two
 * static helpers pair enum values with display strings and throw rather than return when a value
 * lacks a string.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using SysaNix;
using TortaTix.General;
using CPGraphic.Font;
using CPGraphic.Pattern;

namespace CPGraphic.Document.Settings {
    /// <summary>
    /// PropertyOrder numbers run from 10 to 130 in steps of 10 and are read through the
    /// PropertySorter converter attached here; SuperElevationRightAxis carries none because it is
    /// hidden from browsing.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class CPFrameProperties : CPObject {
        [Browsable(false)]
        public CPSettings Settings { get { return (CPSettings)Parent; } }

        [PropertyOrder(10)]
        public CPLineProperties Border { get; set; }

        [PropertyOrder(20)]
        public CPLineProperties Marker { get; set; }

        [TypeConverter(typeof(CPDimensionConverter))]
        [PropertyOrder(30)]
        public double Height { get; set; }

        [CPTextProperties(false, false, false)]
        [PropertyOrder(40)]
        public CPTextProperties Font { get; set; }

        [PropertyOrder(50)]
        public string Title { get; set; }

        [CPTextProperties(false, false, false)]
        [PropertyOrder(60)]
        public CPTextProperties TitleFont { get; set; }

        [PropertyOrder(70)]
        public FrameTextOrientation TextOrientation { get; set; }

        [PropertyOrder(80)]
        public int Interval { get; set; }

        [PropertyOrder(90)]
        public int Precision { get; set; }

        [PropertyOrder(100)]
        public bool DrawHorizontalNotables { get; set; }

        [PropertyOrder(110)]
        public System.Drawing.Color HorizontaNotablesColor { get; set; }

        [PropertyOrder(120)]
        public FrameSuperElevationType SuperElevationType { get; set; }

        [PropertyOrder(130)]
        public CPLineProperties SuperElevationSingleOrLeftAxis { get; set; }

        /// <summary>
        /// Browsable(false) keeps this out of property grid listings, yet it is copied and
        /// serialized exactly like the left axis.
        /// </summary>
        [Browsable(false)]
        public CPLineProperties SuperElevationRightAxis { get; set; }
        public CPFrameProperties( CPSettings settings )
            : base( ObjectType.Style, 1 ) {

                // Set before anything else, because SerializeIn later reaches the pattern
                // collection through Settings, which reads Parent.
                this.Parent = settings;

                // Fetched once and handed to all four line styles built below, so they start out
                // holding the same pattern object.
                CPPatternLine defaultPattern = settings.DrawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));

                this.Border = new CPLineProperties(defaultPattern);
                this.Marker = new CPLineProperties(defaultPattern);
                this.Height = 15;
                this.Font = new CPTextProperties();
                this.Title = "";
                this.TitleFont = new CPTextProperties();
                this.TextOrientation = FrameTextOrientation.Vertical;
                this.Interval = 0;
                // Taken from the settings' ElevationPrecision at creation time; later changes to
                // that setting do not reach an existing frame.
                this.Precision = settings.ElevationPrecision;
                this.DrawHorizontalNotables = false;
                this.HorizontaNotablesColor = Color.LightGreen;
                this.SuperElevationType = FrameSuperElevationType.Longitudinal;
                // The single or left axis defaults to red and the right axis to blue, both with
                // zero thickness through the CPLineProperties constructor.
                this.SuperElevationSingleOrLeftAxis = new CPLineProperties(Color.Red, defaultPattern);
                this.SuperElevationRightAxis = new CPLineProperties(Color.Blue, defaultPattern);

        }
        public CPFrameProperties( CPFrameProperties fProperties, CPSettings settings )
            : base( ObjectType.Style, 1 ) {
                // Line styles are rebuilt against the target settings' pattern collection, so a
                // pattern missing there falls back to the fixed default pattern instead of
                // pointing into the source's collection; plain values are assigned directly.
                this.Parent = settings;

                this.Border = new CPLineProperties(fProperties.Border, settings.DrawingSettings);
                this.Marker = new CPLineProperties(fProperties.Marker, settings.DrawingSettings);
                this.Height = fProperties.Height;
                this.Font = new CPTextProperties(fProperties.Font);
                this.Title = fProperties.Title;
                this.TitleFont = new CPTextProperties(fProperties.TitleFont);
                this.TextOrientation = fProperties.TextOrientation;
                this.Interval = fProperties.Interval;
                this.Precision = fProperties.Precision;
                this.DrawHorizontalNotables = fProperties.DrawHorizontalNotables;
                this.HorizontaNotablesColor = fProperties.HorizontaNotablesColor;
                this.SuperElevationType = fProperties.SuperElevationType;
                this.SuperElevationSingleOrLeftAxis = new CPLineProperties(fProperties.SuperElevationSingleOrLeftAxis, settings.DrawingSettings);
                this.SuperElevationRightAxis = new CPLineProperties(fProperties.SuperElevationRightAxis, settings.DrawingSettings);

        }
        public override void SerializeIn( BinaryReader binStream ) {
            // Base data is read first because SerializeOut writes it first. Every read below must
            // keep the order and type of its matching write, or all later fields shift.
            base.SerializeIn( binStream );

            // Nested line styles need the pattern collection to turn stored pattern Guids back
            // into pattern objects; their one-argument SerializeIn throws.
            this.Border.SerializeIn( binStream, Settings.DrawingSettings.PatternCollection );
            this.Marker.SerializeIn(binStream, Settings.DrawingSettings.PatternCollection);
            this.Height = binStream.ReadDouble();
            this.Font.SerializeIn( binStream );
            this.Title = binStream.ReadString();
            this.TitleFont.SerializeIn( binStream );
            // Enums are stored as Int32 and cast back without range checks.
            this.TextOrientation = (FrameTextOrientation)binStream.ReadInt32();
            this.Interval = binStream.ReadInt32();
            this.Precision = binStream.ReadInt32();
            this.DrawHorizontalNotables = binStream.ReadBoolean();
            // The colour returns as a 32-bit ARGB value, e.g. -65536 (0xFFFF0000) becomes opaque
            // red, but FromArgb yields an unnamed colour even when a named one was saved.
            this.HorizontaNotablesColor = Color.FromArgb(binStream.ReadInt32());
            this.SuperElevationType = (FrameSuperElevationType)binStream.ReadInt32();
            this.SuperElevationSingleOrLeftAxis.SerializeIn(binStream, this.Settings.DrawingSettings.PatternCollection);
            this.SuperElevationRightAxis.SerializeIn(binStream, this.Settings.DrawingSettings.PatternCollection);
        }
        public override void SerializeOut( BinaryWriter binStream ) {
            base.SerializeOut( binStream );

            this.Border.SerializeOut(binStream );
            this.Marker.SerializeOut( binStream );
            binStream.Write( this.Height );
            this.Font.SerializeOut( binStream );
            binStream.Write( this.Title );
            this.TitleFont.SerializeOut( binStream );
            binStream.Write( (int) this.TextOrientation );
            binStream.Write( this.Interval );
            binStream.Write( this.Precision );
            binStream.Write( this.DrawHorizontalNotables );
            // ToArgb keeps only the channel values, so a named default such as LightGreen loads
            // back as an unnamed colour of equal ARGB.
            binStream.Write( this.HorizontaNotablesColor.ToArgb() );
            binStream.Write( (int) this.SuperElevationType );
            this.SuperElevationSingleOrLeftAxis.SerializeOut( binStream );
            this.SuperElevationRightAxis.SerializeOut( binStream );
        }
        #region Methods
        /// <summary>
        /// Metodo que devde la lista de tipos orientacones de texto del frame
        /// </summary>
        /// <returns>diccionario de par clave valor donde la clave es el FrameTextOrientation y el valor el string (asociado)</returns>
        public static Dictionary<FrameTextOrientation, string> FillFrameTextOrientationList() {
            // Entries are added by hand and then counted against the enum: with two enum values a
            // count of 2 passes, but a third value added without an entry gives 3 against 2 and an
            // Exception instead of a partial list; adding a duplicate key throws as well.
            Dictionary<FrameTextOrientation, string> frameTextOrientationDict = new Dictionary<FrameTextOrientation, string>();
            frameTextOrientationDict.Add(FrameTextOrientation.Horizontal, SettingsStrings.Horizontal);
            frameTextOrientationDict.Add(FrameTextOrientation.Vertical, SettingsStrings.Vertical);

            //Si el numero de opciones no coincide, lanzar la excepcion
            if (Enum.GetValues(typeof(FrameTextOrientation)).Length != frameTextOrientationDict.Count) { throw new Exception("A string is missing in the dictionary"); }else{
                return frameTextOrientationDict;
            }
        }

        /// <summary>
        /// Metodo que devde la lista de tipos de superelevacion
        /// </summary>
        /// <returns></returns>
        public static Dictionary<FrameSuperElevationType, string> FillFrameSuperElevationTypeList() {
            // Same guard as the text orientation list: every FrameSuperElevationType value needs
            // exactly one entry here.
            Dictionary<FrameSuperElevationType, string> superElevaionDict = new Dictionary<FrameSuperElevationType, string>();
            superElevaionDict.Add(FrameSuperElevationType.Transversal, SettingsStrings.Trannversal);
            superElevaionDict.Add(FrameSuperElevationType.Longitudinal, SettingsStrings.Longitudinal);
            //Si el numero de opciones no coindice 
            if (Enum.GetValues(typeof(FrameSuperElevationType)).Length != superElevaionDict.Count) { throw new Exception("A string is missing in the dictionary"); }else{
                return superElevaionDict;
            }
        }

        #endregion
        #region Overrides
        /// <summary>
        /// Returns a fixed SettingsStrings label and does not describe the field values.
        /// </summary>
        public override string ToString() { return SettingsStrings.FrameProperties; }
        #endregion
    }
}
