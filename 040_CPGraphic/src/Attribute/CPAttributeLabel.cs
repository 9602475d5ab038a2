#region References

using System;
using System.Drawing;

using SysaNix;
using CPGraphic.Document.Settings;
using CPGraphic.Font;

#endregion

namespace CPGraphic.Attribute
{
	/// <summary>
	/// Label attribute.
	/// </summary>
	public class CPAttributeLabel: CPAttribute
	{
		#region members

		// font name
		private string fontName = "";

		#endregion

		#region properties

		/// <summary>
		/// Status of attribute properties.
		/// </summary>
		/// <param name="index">Name of the attribute property.</param>
		/// <returns>Returns true if the attribute property is selected.</returns>
		public bool this[AttributeLabelFlagType index]
		{

			// The enum value is cast to an index into AttributeActive, which the base is given a
			// length equal to the number of enum values, so the flag values are expected to run
			// from 0 up without gaps.
			get { return this.AttributeActive[(int) index]; }

			set { this.AttributeActive[(int) index] = value; }

		}

		/// <summary>
		/// Color value of the label.
		/// </summary>
		public Color Color { get; set; }

		/// <summary>
		/// Height of the label (mm on paper).
		/// </summary>
		public double Height { get; set; }

		/// <summary>
		/// Width of the label (mm on paper).
		/// </summary>
		public double Width { get; set; }

		/// <summary>
		/// Angle of the rotation of the label (in radians).
		/// </summary>
		public double Rotation { get; set; }

		/// <summary>
		/// Scale in the X axis.
		/// </summary>
		public double ScaleX { get; set; }

		/// <summary> 
		/// Scale in the Y axis.
		/// </summary>
		public double ScaleY { get; set; }

		/// <summary>
		/// Height of the label (mm on earth).
		/// </summary>
		public double HeightWorld { get; set; }


		/// <summary>
		/// Width of the label (mm on earth).
		/// </summary>
		public double WidthWorld { get; set; }

		/// <summary>
		/// Displacement in the X axis of the label (mm on paper).
		/// </summary>
		public double DisplacementX { get; set; }

		/// <summary>
		/// Displacement in the Y axis of the label (mm on paper).
		/// </summary>
		public double DisplacementY { get; set; }

		/// <summary>
		/// Displacement in the X axis of the label (mm on earth).
		/// </summary>
		public double DisplacementXWorld { get; set; }

		/// <summary>
		/// Displacement in the Y axis of the label (mm on earth).
		/// </summary>
		public double DisplacementYWorld { get; set; }


		/// <summary>
		/// Weight of the font. (100-900 a zero value indicates default weight normal-700 bold).
		/// </summary>
		public FontWeight Weight { get; set; }

		/// <summary>
		/// Vector fonts only. Vector fonts are scalable by the GDI. 
		/// This parameter specifies the maximum mipmaps to be generated; 
		/// a mipmap is a prescaled glyph designed to improve performance when 
		/// scaling fonts. Specify 0 to indicate the default maximum value (50).
		/// </summary>
		public int Miplevels { get; set; }

		/// <summary>
		/// Value indicating whether the font is italic.
		/// </summary>
		public bool Italic { get; set; }

		/// <summary>
		/// Value indicating whether the font is bold.
		/// </summary>
		public bool Bold { get; set; }

		/// <summary>
		/// Value indicating whether the font is underline.
		/// </summary>
		public bool Underline { get; set; }

		/// <summary>
		/// Value indicating whether the font is strike out.
		/// </summary>
		public bool Striked { get; set; }

		/// <summary>
		/// Character set of the font.
		/// </summary>
		public CharacterSet CharSet { get; set; }

		/// <summary>
		/// Desired output precision, which defines how closely the output must match 
		/// the requested font's height, width, character orientation, escapement, 
		/// pitch, and font type.
		/// </summary>
		public Precision Output { get; set; }

		/// <summary>
		/// Output quality. The output quality defines how carefully the 
		/// font mapper must attempt to match the logical-font attributes 
		/// to those of an actual physical font.
		/// </summary>
		public FontQuality Quality { get; set; }

		/// <summary>
		/// Pitch and family of the font.
		/// </summary>
		public PitchAndFamily Pitch { get; set; }

		/// <summary>
		/// font name.
		/// </summary>
		public string FontName
		{
			get
			{
				return this.fontName;
			}
			set
			{
				this.fontName = value;
				// FontVector is refreshed only when the drawing settings hold a vector font table;
				// otherwise it keeps whatever value it had before.
				if (this.DrawingSettings.VectorFonts != null)
				{
					this.FontVector = this.DrawingSettings.VectorFonts.GetFont(value);
				}
			}
		}

		/// <summary>
		/// Vector font data.
		/// </summary>
		public CPFontVector FontVector { get; set; }

		/// <summary>
		/// Type of the font.
		/// </summary>
		public FontType FontType { get; set; }

		/// <summary>
		/// Alignment of the text in the label point.
		/// </summary>
		public TextAlignment Alignment { get; set; }

		#endregion

		#region constructor

		/// <summary>
		/// Label attribute constructor.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLabel(CPDrawingSettings drawingSettings) : base(drawingSettings)
		{
			this.AttributeType = AttributeType.Label;
		}

		/// <summary>
		/// Label attribute constructor.
		/// </summary>
		/// <param name="color">Color value of the label.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLabel(Color color, CPDrawingSettings drawingSettings)
			: base(AttributeType.Label, Enum.GetValues(typeof(AttributeLabelFlagType)).Length, drawingSettings)
		{
			// Attribute Color
			this.Color = color;

			// Attribute Height
			this.Height = 1.5;

			// Attribute Width
			this.Width = 1.1;

			// Attribute Rotation
			this.Rotation = 0;

			// Attribute ScaleX
			this.ScaleX = 1;

			// Attribute ScaleY
			this.ScaleY = 1;

			// Attribute Displacement X
			this.DisplacementX = 0;
			
			// Attribute Displacement Y
			this.DisplacementY = 0;

			// Font defaults are set here; the properties constructor sets the same defaults except
			// FontName, which comes from the properties.
			this.Weight = FontWeight.Normal;
			this.Miplevels = 50;
			this.Italic = false;
			this.Bold = false;
			this.Underline = false;
			this.Striked = false;
			this.CharSet = CharacterSet.Default;
			this.Output = Precision.Default;
			this.Quality = FontQuality.Default;
			this.Pitch = PitchAndFamily.FamilyDoNotCare;
			// Setting FontName also looks up the vector font in DrawingSettings, so the base
			// constructor must already have stored the drawing settings.
			this.FontName = "SIMPLEX";
			this.FontType = FontType.Vector;
			this.Alignment = TextAlignment.BottomLeft;
			
		}

		/// <summary>
		/// Creates a new attribute with the specified settings.
		/// </summary>
		/// <param name="properties">Properties of the label.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLabel(CPTextProperties properties, CPDrawingSettings drawingSettings)
			: base(AttributeType.Label, Enum.GetValues(typeof(AttributeLabelFlagType)).Length, drawingSettings)
		{
			// Attribute Color
			this.Color = properties.Color;

			// Attribute Height
			this.Height = properties.Height;

			// Attribute Width
			this.Width = properties.Width;

			// Attribute Rotation
			this.Rotation = properties.Rotation.Radian;

			// Attribute Displacement X
			this.DisplacementX = properties.XDisplacement;

			// Attribute Displacement Y
			this.DisplacementY = properties.YDisplacement;

			this.Italic = properties.Italic;
			this.Bold = properties.Bold;
			this.Underline = properties.Underline;
			this.Striked = properties.Striked;
			// The face name goes through the FontName setter, so FontVector is resolved from the
			// drawing settings' vector fonts as well.
			this.FontName = properties.Face;
			this.Alignment = properties.Alignment;

			// Attribute ScaleX
			this.ScaleX = 1;

			// Attribute ScaleY
			this.ScaleY = 1;

			// The properties object carries no scale or font-rendering details, so these take the
			// same defaults as the color constructor.
			this.Weight = FontWeight.Normal;
			this.Miplevels = 50;
			this.CharSet = CharacterSet.Default;
			this.Output = Precision.Default;
			this.Quality = FontQuality.Default;
			this.Pitch = PitchAndFamily.FamilyDoNotCare;
			this.FontType = FontType.Vector;
		}

		/// <summary>
		/// Creates a new label attribute with the specified settings.
		/// </summary>
		/// <param name="attribute">Attribute settings.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLabel(CPAttributeLabel attribute, CPDrawingSettings drawingSettings = null)
			: base(attribute, drawingSettings)
		{
			// HeightWorld, WidthWorld and the world displacements are copied as well, so the copy
			// does not need SizeWorld to be called again.
			this.Color = attribute.Color;
			this.Height = attribute.Height;
			this.Width = attribute.Width;
			this.HeightWorld = attribute.HeightWorld;
			this.WidthWorld = attribute.WidthWorld;
			this.Rotation = attribute.Rotation;
			this.ScaleX = attribute.ScaleX;
			this.ScaleY = attribute.ScaleY;
			this.DisplacementX = attribute.DisplacementX;
			this.DisplacementY = attribute.DisplacementY;
			this.DisplacementXWorld = attribute.DisplacementXWorld;
			this.DisplacementYWorld = attribute.DisplacementYWorld;
			this.Weight = attribute.Weight;
			this.Miplevels = attribute.Miplevels;
			this.Italic = attribute.Italic;
			this.Bold = attribute.Bold;
			this.Underline = attribute.Underline;
			this.Striked = attribute.Striked;
			this.CharSet = attribute.CharSet;
			this.Output = attribute.Output;
			this.Quality = attribute.Quality;
			this.Pitch = attribute.Pitch;
			// The FontName setter resolves FontVector from this instance's drawing settings.
			// FontVector is then assigned from the source, so the copy ends up with the source's
			// vector font object.
			this.FontName = attribute.FontName;
			this.FontType = attribute.FontType;
			this.FontVector = attribute.FontVector;
			this.Alignment = attribute.Alignment;
		}

		#endregion

		#region methods

		/// <summary>
		/// Returns the text representation of the attribute.
		/// </summary>
		/// <returns>Text representation of the attribute.</returns>
		public override string ToString()
		{
			return base.ToString();
		}

		/// <summary>
		/// Produces the hash code for the instance of the attribute.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			// Packs the ARGB bytes into one int, for example R=1, G=2, B=3, A=4 gives 16909060. An
			// R value of 128 or more makes the result negative, and the sum below may wrap around.
			var colorHashCode = (this.Color.R << 24) + (this.Color.G << 16) + (this.Color.B << 8) + this.Color.A;
			// The world sizes are left out here, as they are in Equals, so two labels that differ
			// only in their derived world sizes hash and compare the same. A null FontName throws.
			return base.GetHashCode() + colorHashCode + this.Height.GetHashCode() + this.Width.GetHashCode()
			       + this.Rotation.GetHashCode() + this.ScaleX.GetHashCode() + this.ScaleY.GetHashCode()
			       + this.DisplacementX.GetHashCode() + this.DisplacementY.GetHashCode() + this.Weight.GetHashCode()
			       + this.Miplevels.GetHashCode() + this.Italic.GetHashCode() + this.Bold.GetHashCode()
			       + this.Underline.GetHashCode() + this.Striked.GetHashCode() + this.CharSet.GetHashCode()
			       + this.Output.GetHashCode() + this.Quality.GetHashCode() + this.Pitch.GetHashCode()
			       + this.FontName.ToUpper().GetHashCode() + this.FontType.GetHashCode() + this.Alignment.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current instance.
		/// </summary>
		/// <param name="other">Object to compare with the current instance.</param>
		/// <returns>true if the instances are equal; false otherwise.</returns>
		/// <remarks>The comparison does not include the attribute guid.</remarks>
		public override bool Equals(CPObject other)
		{
			if (!base.Equals((CPAttribute) other))
			{
				return false;
			}

			// This cast throws if other is not a CPAttributeLabel and base.Equals has let it
			// through.
			var attributeLabel = (CPAttributeLabel) other;

			// Colors are compared by their ARGB value, so a named color and an unnamed one with
			// the same components count as equal.
			return this.Color.ToArgb() == attributeLabel.Color.ToArgb() 
				   && this.Height == attributeLabel.Height
				   && this.Width == attributeLabel.Width
				   && this.Rotation == attributeLabel.Rotation
				   && this.ScaleX == attributeLabel.ScaleX
				   && this.ScaleY == attributeLabel.ScaleY                 
				   && this.DisplacementX == attributeLabel.DisplacementX
				   && this.DisplacementY == attributeLabel.DisplacementY
				   && this.Weight == attributeLabel.Weight
				   && this.Miplevels == attributeLabel.Miplevels
				   && this.Italic == attributeLabel.Italic
				   && this.Bold == attributeLabel.Bold
				   && this.Underline == attributeLabel.Underline
				   && this.Striked == attributeLabel.Striked
				   && this.CharSet == attributeLabel.CharSet
				   && this.Output == attributeLabel.Output
				   && this.Quality == attributeLabel.Quality
				   && this.Pitch == attributeLabel.Pitch
				   && (this.FontName.ToUpper().CompareTo(attributeLabel.FontName.ToUpper()) == 0)
				   && this.FontType == attributeLabel.FontType
				   && this.Alignment == attributeLabel.Alignment;
		}

		/// <summary>
		/// Copy one attribute to.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		/// <returns>An attribute whose values are copied from the original instance.</returns>
		internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
		{
			// The Guid is assigned after construction so the copy carries this instance's
			// identity, even when it is bound to other drawing settings.
			var attribute = new CPAttributeLabel(this, drawingSettings)
			{
				Guid = this.Guid
			};
			return attribute;
		}

		/// <summary>
		/// Sets the label size on earth: label size on paper * scale.
		/// </summary>
		/// <param name="scale">Current scale.</param>
		public void SizeWorld(double scale)
		{
			// Converts paper sizes to world sizes by dividing by 1000 and multiplying by the
			// scale. For example, Height 1.5 with scale 500 gives HeightWorld 0.75.
			this.HeightWorld = (this.Height / 1000) * scale;
			this.WidthWorld = (this.Width / 1000) * scale;
			this.DisplacementXWorld = (this.DisplacementX / 1000) * scale;
			this.DisplacementYWorld = (this.DisplacementY / 1000) * scale; ;
		}
	
		/// <summary>
		/// Gets the properties of the label.
		/// </summary>
		/// <returns>Properties of the label.</returns>
		public CPTextProperties GetTextProperties()
		{
			var properties = new CPTextProperties
			{
				Color = this.Color,
				Height = this.Height,
				Width = this.Width,
				Rotation = new TortaTix.General.CPAngle(this.Rotation),
				XDisplacement = this.DisplacementX,
				YDisplacement = this.DisplacementY,
				Italic = this.Italic,
				Bold = this.Bold,
				Underline = this.Underline,
				Striked = this.Striked,
				Face = this.FontName,
				Alignment = this.Alignment
			};

			return properties;
		}

		/// <summary>
		/// Determines if the color value is ok.
		/// </summary>
		/// <returns>Returns true if the color value is ok.</returns>
		public bool ColorOK()
		{
			// Each xxxOK method reports the active flag for that property, not whether the value
			// itself is valid.
			return this[AttributeLabelFlagType.Color];
		}

		/// <summary>
		/// Determines if the rotation value is ok.
		/// </summary>
		/// <returns>Returns true if the rotation value is ok.</returns>
		public bool RotationOK()
		{
			return this[AttributeLabelFlagType.Rotation];
		}

		/// <summary>
		/// Determines if the height value is ok.
		/// </summary>
		/// <returns>Returns true if the height value is ok.</returns>
		public bool HeightOK()
		{
			return this[AttributeLabelFlagType.Height];
		}

		/// <summary>
		/// Determines if the width value is ok.
		/// </summary>
		/// <returns>Returns true if the width value is ok.</returns>
		public bool WidthOK()
		{
			return this[AttributeLabelFlagType.Width];
		}

		/// <summary>
		/// Determines if the font name value is ok.
		/// </summary>
		/// <returns>Returns true if the font name value is ok.</returns>
		public bool FontNameOK()
		{
			return this[AttributeLabelFlagType.FontName];
		}

		/// <summary>
		/// Determines if the bold value is ok.
		/// </summary>
		/// <returns>Returns true if the bold value is ok.</returns>
		public bool BoldOK()
		{
			return this[AttributeLabelFlagType.Bold];
		}

		/// <summary>
		/// Determines if the italic value is ok.
		/// </summary>
		/// <returns>Returns true if the italic value is ok.</returns>
		public bool ItalicOK()
		{
			return this[AttributeLabelFlagType.Italic];
		}

		/// <summary>
		/// Determines if the underline value is ok.
		/// </summary>
		/// <returns>Returns true if the underline value is ok.</returns>
		public bool UnderlineOK()
		{
			return this[AttributeLabelFlagType.Underline];
		}

		/// <summary>
		/// Determines if the striked value is ok.
		/// </summary>
		/// <returns>Returns true if the striked value is ok.</returns>
		public bool StrikedOK()
		{
			return this[AttributeLabelFlagType.Striked];
		}

		/// <summary>
		/// Determines if the alignment value is ok.
		/// </summary>
		/// <returns>Returns true if the alignment value is ok.</returns>
		public bool AlignmentOK()
		{
			return this[AttributeLabelFlagType.Alignment];
		}

		/// <summary>
		/// Determines if the X scale value is ok.
		/// </summary>
		/// <returns>Returns true if the X scale is ok.</returns>
		public bool ScaleXOK()
		{
			return this[AttributeLabelFlagType.ScaleX];
		}

		/// <summary>
		/// Determines if the Y scale value is ok.
		/// </summary>
		/// <returns>Returns true if the Y scale is ok.</returns>
		public bool ScaleYOK()
		{
			return this[AttributeLabelFlagType.ScaleY];
		}

		/// <summary>
		/// Determines if the X displacement value is ok.
		/// </summary>
		/// <returns>Returns true if the X displacement is ok.</returns>
		public bool DisplacementXOK()
		{
			return this[AttributeLabelFlagType.DisplacementX];
		}

		/// <summary>
		/// Determines if the Y displacement value is ok.
		/// </summary>
		/// <returns>Returns true if the Y displacement is ok.</returns>
		public bool DisplacementYOK()
		{
			return this[AttributeLabelFlagType.DisplacementY];
		}

		/// <summary>
		/// Determines if the weight value is ok.
		/// </summary>
		/// <returns>Returns true if the weight value is ok.</returns>
		public bool WeightOK()
		{
			return this[AttributeLabelFlagType.Weight];
		}

		/// <summary>
		/// Determines if the mip level is ok.
		/// </summary>
		/// <returns>Returns true if the mip level is ok.</returns>
		public bool MipLevelOK()
		{
			return this[AttributeLabelFlagType.MipsLevel];
		}

		/// <summary>
		/// Determines if the character set value is ok.
		/// </summary>
		/// <returns>Returns true if the character set is ok.</returns>
		public bool CharSetOK()
		{
			return this[AttributeLabelFlagType.CharSet];
		}

		/// <summary>
		/// Determines if the output is ok.
		/// </summary>
		/// <returns>Returns true if the output is ok.</returns>
		public bool OutputOK()
		{
			return this[AttributeLabelFlagType.Output];
		}

		/// <summary>
		/// Determines if the quality value is ok.
		/// </summary>
		/// <returns>Returns true if the quality is ok.</returns>
		public bool QualityOK()
		{
			return this[AttributeLabelFlagType.Quality];
		}

		/// <summary>
		/// Determines if the pitch value is ok.
		/// </summary>
		/// <returns>Returns true if the pitch value is ok.</returns>
		public bool PitchOK()
		{
			return this[AttributeLabelFlagType.Pitch];
		}

		/// <summary>
		/// Determines if the font type is ok.
		/// </summary>
		/// <returns>Returns true if the font type is ok.</returns>
		public bool FontTypeOK()
		{
			return this[AttributeLabelFlagType.FontType];
		}

		/// <summary>
		/// Fill the attribute with data from the bin stream.
		/// </summary>
		/// <param name="binStream">Binary stream.</param>
		public override void SerializeIn(System.IO.BinaryReader binStream)
		{
			base.SerializeIn(binStream);
			// Only the version 1 layout is read. For any other version only the base data is
			// loaded and these properties keep their current values.
			if (Version == 1)
			{
				this.Color = Color.FromArgb(binStream.ReadInt32());
				// The field is assigned first and then passed through the property setter, so
				// FontVector is resolved from the name that was just read.
				this.fontName = binStream.ReadString();
				this.FontName = this.fontName;
				// The read order must match SerializeOut field for field, since the stream carries
				// no names or tags.
				this.Height = binStream.ReadDouble();
				this.Width = binStream.ReadDouble();
				this.Rotation = binStream.ReadDouble();
				this.ScaleX = binStream.ReadDouble();
				this.ScaleY = binStream.ReadDouble();
				this.HeightWorld = binStream.ReadDouble();
				this.WidthWorld = binStream.ReadDouble();
				this.DisplacementX = binStream.ReadDouble();
				this.DisplacementY = binStream.ReadDouble();
				this.DisplacementXWorld = binStream.ReadDouble();
				this.DisplacementYWorld = binStream.ReadDouble();
				this.Miplevels = binStream.ReadInt32();
				this.Italic = binStream.ReadBoolean();
				this.Bold = binStream.ReadBoolean();
				this.Underline = binStream.ReadBoolean();
				this.Striked = binStream.ReadBoolean();
				// Enums are stored as Int32. Values that are not defined in the enum are accepted
				// without any check.
				this.Weight = (FontWeight) binStream.ReadInt32();
				this.CharSet = (CharacterSet) binStream.ReadInt32();
				this.Output = (Precision) binStream.ReadInt32();
				this.FontType = (FontType)binStream.ReadInt32();
				this.Quality = (FontQuality)binStream.ReadInt32();
				this.Pitch = (PitchAndFamily)binStream.ReadInt32();
				this.Alignment = (TextAlignment)binStream.ReadInt32();
			}
		}

		/// <summary>
		/// Report all the feature data to the bin stream.
		/// </summary>
		/// <param name="binStream">Binary stream.</param>
		public override void SerializeOut(System.IO.BinaryWriter binStream)
		{
			// The write order here is the version 1 layout that SerializeIn reads back.
			base.SerializeOut(binStream);
			binStream.Write(this.Color.ToArgb());
			// The backing field is written directly. BinaryWriter throws if it is null.
			binStream.Write(this.fontName);
			binStream.Write(this.Height);
			binStream.Write(this.Width);
			binStream.Write(this.Rotation);
			binStream.Write(this.ScaleX);
			binStream.Write(this.ScaleY);
			binStream.Write(this.HeightWorld);
			binStream.Write(this.WidthWorld);
			binStream.Write(this.DisplacementX);
			binStream.Write(this.DisplacementY);
			binStream.Write(this.DisplacementXWorld);
			binStream.Write(this.DisplacementYWorld);
			binStream.Write(this.Miplevels);
			binStream.Write(this.Italic);
			binStream.Write(this.Bold);
			binStream.Write(this.Underline);
			binStream.Write(this.Striked);
			binStream.Write((int) this.Weight);
			binStream.Write((int) this.CharSet);
			binStream.Write((int) this.Output);
			binStream.Write((int)this.FontType);
			binStream.Write((int)this.Quality);
			binStream.Write((int)this.Pitch);
			binStream.Write((int)this.Alignment);
		}

		#endregion
	}
}
