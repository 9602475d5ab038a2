using System.Drawing;
using System.IO;

namespace CPGraphic.Attribute
{
    public class CPAttributeGraphicScale : CPAttribute
    {
        /// <summary>
        /// Indexer to reach the flag into the BitArray of the attribute. 
        /// If false the attribute must not be applied.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool this[AttributeGraphicScaleFlagType index]
        {
            get { return this.AttributeActive[(int)index]; }
            set { this.AttributeActive[(int)index] = value; }
        }

        /// <summary>
        /// The color.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// TRUE if graphic scale must be filled.
        /// </summary>
        public bool Fill { get; set; }

        /// <summary>
        /// The width of graphic scale.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// The height of graphic scale.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// The rotation of graphic scale.
        /// </summary>
        public double Rotation { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="drawingSettings"></param>
        public CPAttributeGraphicScale(Document.Settings.CPDrawingSettings drawingSettings)
            : base(drawingSettings)
        {
            this.AttributeType = AttributeType.GraphicScale;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="color"></param>
        /// <param name="fill"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="drawingSettings"></param>
        public CPAttributeGraphicScale(Color color, bool fill, double width, double height, Document.Settings.CPDrawingSettings drawingSettings)
            : base(AttributeType.GraphicScale, System.Enum.GetValues(typeof(AttributeGraphicScaleFlagType)).Length, drawingSettings)
        {
            this.Color = color;
            this.Fill = fill;
            this.Width = width;
            this.Height = height;
            // Rotation is not a constructor argument and always starts at zero.
            this.Rotation = 0.0;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="drawingSettings">the drawing settings in which to insert the copy to</param>
        public CPAttributeGraphicScale(CPAttributeGraphicScale attribute, Document.Settings.CPDrawingSettings drawingSettings = null)
            : base(attribute, drawingSettings)
        {
            this.Color = attribute.Color;
            this.Fill = attribute.Fill;
            this.Width = attribute.Width;
            this.Height = attribute.Height;
            this.Rotation = attribute.Rotation;
        }

        /// <summary>
        /// Creates a string that represents the current graphic scale attribute.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Creates a unique hash code for the graphic scale attribute
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            int hashColor;
            // Color is packed into an int as in the other attributes. Example: R=0, G=0, B=1,
            // A=128 gives 256 + 128 = 384.
            hashColor = (this.Color.R << 24) + (this.Color.G << 16) + (this.Color.B << 8) + this.Color.A;

            // Doubles are hashed with their own GetHashCode, matching the exact comparisons in
            // Equals.
            return base.GetHashCode() + hashColor + this.Fill.GetHashCode() +
                this.Width.GetHashCode() + this.Height.GetHashCode() + this.Rotation.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified CPAttributeGraphicScale is equal to the current CPAttributeGraphicScale
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Equals(SysaNix.CPObject other)
        {
            if (base.Equals(other) == false)
            {
                return false;
            }

            CPAttributeGraphicScale obj = (CPAttributeGraphicScale)other;

            // Width, Height and Rotation must match exactly; doubles are compared with no
            // tolerance.
            return (this.Color.ToArgb() == obj.Color.ToArgb() && this.Fill == obj.Fill &&
                this.Width == obj.Width && this.Height == obj.Height && this.Rotation == obj.Rotation);
        }

        /// <summary>
        /// Interrogator about the color information.
        /// </summary>
        /// <returns>Returns TRUE if color information is complete</returns>
        public bool ColorOK()
        {
            return this[AttributeGraphicScaleFlagType.Color];
        }

        /// <summary>
        /// Interrogator about the fill information.
        /// </summary>
        /// <returns>Returns TRUE if fill information is complete</returns>
        public bool FillOK()
        {
            return this[AttributeGraphicScaleFlagType.Fill];
        }

        /// <summary>
        /// Interrogator about the width information.
        /// </summary>
        /// <returns>Returns TRUE if width information is complete</returns>
        public bool WidthOK()
        {
            return this[AttributeGraphicScaleFlagType.Width];
        }

        /// <summary>
        /// Interrogator about the height information.
        /// </summary>
        /// <returns>Returns TRUE if height information is complete</returns>
        public bool HeightOK()
        {
            return this[AttributeGraphicScaleFlagType.Height];
        }

        /// <summary>
        /// Interrogator about the rotation information.
        /// </summary>
        /// <returns>Returns TRUE if rotation information is complete</returns>
        public bool RotationOK()
        {
            return this[AttributeGraphicScaleFlagType.Rotation];
        }

        /// <summary>
        /// Create a copy of the graphic scale attribute.
        /// </summary>
        /// <param name="drawingSettings"></param>
        /// <returns></returns>
        internal override CPAttribute Copy(Document.Settings.CPDrawingSettings drawingSettings)
        {
            // The source Guid is kept so references by Guid still resolve in the target drawing.
            return new CPAttributeGraphicScale(this, drawingSettings)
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

            // Fields are read only for version 1; the order must match SerializeOut: color, fill,
            // width, height, rotation.
            if (this.Version == 1)
            {
                this.Color = Color.FromArgb(binStream.ReadInt32());
                this.Fill = binStream.ReadBoolean();
                this.Width = binStream.ReadDouble();
                this.Height = binStream.ReadDouble();
                this.Rotation = binStream.ReadDouble();
            }
        }

        /// <summary>
        /// Serialize Out
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(this.Color.ToArgb());
            binStream.Write(this.Fill);
            binStream.Write(this.Width);
            binStream.Write(this.Height);
            binStream.Write(this.Rotation);
        }
    }
}
