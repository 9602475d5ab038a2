using System.Drawing;
using System.IO;

namespace CPGraphic.Attribute
{
    public class CPAttributeBackground: CPAttribute
    {
        /// <summary>
        /// Indexer to reach the flag into the BitArray of the attribute. 
        /// If false the attribute must not be applied.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool this[AttributeBackgroundFlagType index]
        {
            // The flag enum value is used directly as the bit index, so its values must run from
            // zero below the array length.
            get { return this.AttributeActive[(int)index]; }
            set { this.AttributeActive[(int)index] = value; }
        }

        /// <summary>
        /// The background color.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// If the background must be drawn.
        /// </summary>
        public bool TurnedOn { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="drawingSettings"></param>
        public CPAttributeBackground(Document.Settings.CPDrawingSettings drawingSettings)
            : base(drawingSettings)
        {
            this.AttributeType = AttributeType.Background;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="color"></param>
        /// <param name="visible"></param>
        /// <param name="drawingSettings"></param>
        public CPAttributeBackground(Color color, bool visible, Document.Settings.CPDrawingSettings drawingSettings)
            : base(AttributeType.Background, System.Enum.GetValues(typeof(AttributeBackgroundFlagType)).Length, drawingSettings)
        {
            this.Color = color;
            this.TurnedOn = visible;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="attribute">the attribute to copy</param>
        /// <param name="drawingSettings">the drawing settings in which the attribute must inserted</param>
        public CPAttributeBackground(CPAttributeBackground attribute, Document.Settings.CPDrawingSettings drawingSettings = null)
            : base(attribute, drawingSettings)
        {
            this.Color = attribute.Color;
            this.TurnedOn = attribute.TurnedOn;
        }

        /// <summary>
        /// Creates a string that represents the current backround attribute.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Creates a unique hash code for the backround attribute
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            int hashColor;
            // The channels are packed into one int by shifts. Example: R=1, G=0, B=0, A=255 gives
            // 16777216 + 255 = 16777471. R above 127 overflows into a negative value, which is
            // still a valid hash.
            hashColor = (this.Color.R << 24) + (this.Color.G << 16) + (this.Color.B << 8) + this.Color.A;

            return base.GetHashCode() + hashColor + this.TurnedOn.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified CPAttributeBackground is equal to the current CPAttributeBackground.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Equals(SysaNix.CPObject other)
        {
            if (base.Equals(other) == false)
            {
                return false;
            }

            CPAttributeBackground obj = (CPAttributeBackground)other;

            // Colors are compared by ARGB value, so a named color and the same unnamed ARGB color
            // are equal, though Color.Equals would tell them apart.
            return (this.Color.ToArgb() == obj.Color.ToArgb() && this.TurnedOn == obj.TurnedOn);
        }

        /// <summary>
        /// Interrogator about the color information.
        /// </summary>
        /// <returns>Returns TRUE if color information is complete</returns>
        public bool ColorOK()
        {
            return this[AttributeBackgroundFlagType.Color];
        }

        /// <summary>
        /// Interrogator about the turned on information.
        /// </summary>
        /// <returns>Returns TRUE if visible information is complete</returns>
        public bool TurnedOnOK()
        {
            return this[AttributeBackgroundFlagType.TurnedOn];
        }

        /// <summary>
        /// Create a copy of the background attribute.
        /// </summary>
        /// <param name="drawingSettings"></param>
        /// <returns></returns>
        internal override CPAttribute Copy(Document.Settings.CPDrawingSettings drawingSettings)
        {
            // The copy keeps the source Guid so references saved by Guid still resolve in the
            // target drawing.
            return new CPAttributeBackground(this, drawingSettings)
            {
                Guid = this.Guid
            };
        }

        /// <summary>
        /// Serialize In
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Background fields are read only for version 1; any other version leaves Color and
            // TurnedOn at their defaults while the stream position stays before them.
            if (this.Version == 1)
            {
                this.Color = Color.FromArgb(binStream.ReadInt32());
                this.TurnedOn = binStream.ReadBoolean();
            }
        }

        /// <summary>
        /// Serialize Out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // Color is stored as one ARGB int, read back with Color.FromArgb.
            binStream.Write(this.Color.ToArgb());
            binStream.Write(this.TurnedOn);
        }
    }
}
