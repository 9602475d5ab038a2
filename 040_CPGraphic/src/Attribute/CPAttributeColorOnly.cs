using System.Drawing;
using System.IO;

namespace CPGraphic.Attribute
{
    public class CPAttributeColorOnly : CPAttribute
    {
        /// <summary>
        /// Indexer to reach the flag into the BitArray of the attribute. 
        /// If false the attribute must not be applied.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool this[AttributeColorOnlyFlagType index]
        {
            get { return this.AttributeActive[(int)index]; }
            set { this.AttributeActive[(int)index] = value; }
        }

        /// <summary>
        /// The color
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="drawingSettings"></param>
        public CPAttributeColorOnly(Document.Settings.CPDrawingSettings drawingSettings)
            : base(drawingSettings)
        {
            this.AttributeType = AttributeType.ColorOnly;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="color"></param>
        /// <param name="drawingSettings"></param>
        public CPAttributeColorOnly(Color color, Document.Settings.CPDrawingSettings drawingSettings)
            : base(AttributeType.ColorOnly, System.Enum.GetValues(typeof(AttributeColorOnlyFlagType)).Length, drawingSettings)
        {
            this.Color = color;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="attribute">the attribute to copy</param>
        /// <param name="drawingSettings">the drawing settings in which to insert the copy to</param>
        public CPAttributeColorOnly(CPAttributeColorOnly attribute, Document.Settings.CPDrawingSettings drawingSettings = null)
            : base(attribute, drawingSettings)
        {
            this.Color = attribute.Color;
        }

        /// <summary>
        /// Creates a string that represents the current color only attribute.
        /// </summary>
        /// <returns>the string</returns>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Creates a unique hash code for the color only attribute
        /// </summary>
        /// <returns>the hashcode</returns>
        public override int GetHashCode()
        {
            int hashColor;
            // Same packing as the other color attributes. Example: R=0, G=2, B=0, A=0 gives
            // 131072.
            hashColor = (this.Color.R << 24) + (this.Color.G << 16) + (this.Color.B << 8) + this.Color.A;

            return base.GetHashCode() + hashColor;
        }

        /// <summary>
        /// Determines whether the specified CPAttributeColorOnly is equal to the current CPAttributeColorOnly.
        /// </summary>
        /// <param name="other">the obj to compare with</param>
        /// <returns>if was equal</returns>
        public override bool Equals(SysaNix.CPObject other)
        {
            if (base.Equals(other) == false)
            {
                return false;
            }

            CPAttributeColorOnly obj = (CPAttributeColorOnly)other;

            // Colors are compared by ARGB value, so a named color equals an unnamed one with the
            // same channels.
            return (this.Color.ToArgb() == obj.Color.ToArgb());
        }

        /// <summary>
        /// Interrogator about the color information.
        /// </summary>
        /// <returns>Returns TRUE if color information is complete</returns>
        public bool ColorOK()
        {
            return this[AttributeColorOnlyFlagType.Color];
        }

        /// <summary>
        /// Create a copy of the color only attribute.
        /// </summary>
        /// <param name="drawingSettings"></param>
        /// <returns></returns>
        internal override CPAttribute Copy(Document.Settings.CPDrawingSettings drawingSettings)
        {
            // The source Guid is kept so collections referring to it by Guid still find it after
            // the copy.
            return new CPAttributeColorOnly(this, drawingSettings)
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

            // Unlike the other attributes, the color is read whatever the version, so the stream
            // must always hold it after the base fields.
            this.Color = Color.FromArgb(binStream.ReadInt32());
        }

        /// <summary>
        /// Serialize Out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(this.Color.ToArgb());
        }
    }
}
