using System;
using System.Drawing;

using SysaNix;
using CPGraphic.Document.Settings;
using CPGraphic.Symbol;

namespace CPGraphic.Attribute
{
	/// <summary>
	/// Point attribute.
	/// </summary>
	public class CPAttributePoint : CPAttribute
	{
		#region properties

		/// <summary>
		/// Status of attribute properties.
		/// </summary>
		/// <param name="index">Name of the attribute property.</param>
		/// <returns>Returns true if the attribute property is selected.</returns>
		public bool this[AttributePointFlagType index]
		{

			get { return this.AttributeActive[(int) index]; }

			set { this.AttributeActive[(int) index] = value; }
		}

		/// <summary>
		/// Color value of the point symbol.
		/// </summary>
		public Color Color { get; set; }

		/// <summary>
		/// Point symbol to show in the 
		/// point features.
		/// </summary>
		public CPSymbol Symbol { get; set; }

		/// <summary>
		/// The angle of the rotation of the 
		/// symbol (in radians).
		/// </summary>
		public double SymbolRotation { get; set; }

		/// <summary>
		/// The symbol scale (mm on paper).
		/// </summary>
		public double SymbolScale { get; set; }

		/// <summary>
		/// The symbol scale (mm on earth).
		/// </summary>
		public double SymbolScaleWorld { get; set; }

		/// <summary>
		/// Number of decimal places of the
		/// elevation text.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public byte Decimals { get; set; }

		/// <summary>
		/// Integer equivalent to the <see cref="Decimals"/> property.
		/// </summary>
		public int IntDecimals
		{
			// Widens the byte stored in Decimals.
			get { return this.Decimals; }
			// The unchecked cast keeps only the low 8 bits, for example 300 becomes 44 and -1
			// becomes 255.
			set { this.Decimals = (byte) value; }
		}

		/// <summary>
		/// Value indicating whether the text
		/// must show the decimal separator.
		/// </summary>
		public bool Separator { get; set; }

		/// <summary>
		/// Value indicating whether the point is showed 
		/// with the name attribute.
		/// </summary>
		public bool ShowName { get; set; }

		/// <summary>
		/// Value indicating whether the point is showed
		/// with the description attribute.
		/// </summary>
		public bool ShowDescription { get; set; }

		/// <summary>
		/// Value indicating whether the point is showed
		/// with the elevation attribute.
		/// </summary>
		public bool ShowElevation { get; set; }

		/// <summary>
		/// Value indicating whether the symbol 
		/// is showed on the point.
		/// </summary>
		public bool ShowSymbol { get; set; }

		#endregion

		#region constructor

		/// <summary>
		/// Point attribute constructor.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributePoint(CPDrawingSettings drawingSettings) : base(drawingSettings)
		{
			this.AttributeType = AttributeType.Point;
		}

		/// <summary>
		/// Point attribute constructor.
		/// </summary>
		/// <param name="color">Point color value.</param>
		/// <param name="symbol">Point symbol.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributePoint(Color color, CPSymbol symbol, CPDrawingSettings drawingSettings)
			: base(AttributeType.Point, Enum.GetValues(typeof(AttributePointFlagType)).Length, drawingSettings)
		{
			this.Color = color;
			this.Symbol = symbol;
			this.SymbolRotation = 0;
			this.SymbolScale = 1;
			this.Decimals = 3;
			this.Separator = true;
			this.ShowName = true;
			this.ShowDescription = false;
			this.ShowElevation = false;
			this.ShowSymbol = true;
		}

		/// <summary>
		/// Creates a new attribute with the specified settings.
		/// </summary>
		/// <param name="properties">Properties of the point attribute.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributePoint(CPPointProperties properties, CPDrawingSettings drawingSettings)
			: base(AttributeType.Point, Enum.GetValues(typeof(AttributePointFlagType)).Length, drawingSettings)
		{
			this.Color = properties.SymbolProperties.Color;
			this.Symbol = properties.SymbolProperties.Symbol;
			this.SymbolRotation = properties.SymbolProperties.Rotation.Radian;
			this.SymbolScale = properties.SymbolProperties.Scale;
			this.Decimals = properties.Decimals;
			this.Separator = properties.ShowSeparator;
			this.ShowName = properties.ShowNameAttribute;
			this.ShowDescription = properties.ShowDescriptionAttribute;
			this.ShowElevation = properties.ShowElevationAttribute;
			this.ShowSymbol = properties.ShowSymbol;
		}

		/// <summary>
		/// Creates a new attribute with the specified settings.
		/// </summary>
		/// <param name="attributePoint">Settings of the attribute.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributePoint(CPAttributePoint attributePoint, CPDrawingSettings drawingSettings = null)
			: base(attributePoint, drawingSettings)
		{
			this.Color = attributePoint.Color;
			// The symbol is looked up by Guid in this instance's drawing settings, so a copy made
			// for other settings points to that collection's symbol and not to the source object.
			this.Symbol = attributePoint.Symbol == null
				? null
				: this.DrawingSettings.SymbolCollection.Get(attributePoint.Symbol.Guid);
			this.SymbolRotation = attributePoint.SymbolRotation;
			this.SymbolScale = attributePoint.SymbolScale;
			this.Decimals = attributePoint.Decimals;
			this.Separator = attributePoint.Separator;
			this.SymbolScaleWorld = attributePoint.SymbolScaleWorld;
			this.ShowName = attributePoint.ShowName;
			this.ShowDescription = attributePoint.ShowDescription;
			this.ShowElevation = attributePoint.ShowElevation;
			this.ShowSymbol = attributePoint.ShowSymbol;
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
			// Color and Symbol are added below. SymbolScaleWorld is left out, as it is in Equals.
			var hashCode = base.GetHashCode() + this.SymbolRotation.GetHashCode() + this.SymbolScale.GetHashCode()
			               + this.Decimals.GetHashCode() + this.Separator.GetHashCode() + this.ShowName.GetHashCode()
			               + this.ShowDescription.GetHashCode() + this.ShowElevation.GetHashCode()
			               + this.ShowSymbol.GetHashCode();

			var colorHashCode = (this.Color.R << 24) + (this.Color.G << 16) + (this.Color.B << 8) + this.Color.A;
			hashCode += colorHashCode;

			// A null symbol adds nothing to the hash.
			if (this.Symbol != null)
			{
				hashCode += this.Symbol.GetHashCode();
			}

			return hashCode;
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current instance.
		/// </summary>
		/// <param name="other">Object to compare with the current instance.</param>
		/// <returns>true if the instances are equal; false otherwise.</returns>
		/// <remarks>The comparison does not include the attribute guid.</remarks>
		public override bool Equals(CPObject other)
		{
			if (!base.Equals(other))
			{
				return false;
			}

			var attributePoint = (CPAttributePoint) other;

			// SymbolScaleWorld is not compared because it is derived from SymbolScale by
			// SizeWorld.
			if (this.SymbolRotation != attributePoint.SymbolRotation
				|| this.SymbolScale != attributePoint.SymbolScale
				|| this.Decimals != attributePoint.Decimals
				|| this.Separator != attributePoint.Separator
				|| this.ShowName != attributePoint.ShowName
				|| this.ShowDescription != attributePoint.ShowDescription
				|| this.ShowElevation != attributePoint.ShowElevation
				|| this.ShowSymbol != attributePoint.ShowSymbol
				|| this.Color.ToArgb() != attributePoint.Color.ToArgb())
			{
				return false;
			}

			// Symbols are equal only when both are null, or when both exist and have the same
			// Guid.
			if (this.Symbol == null && attributePoint.Symbol != null
			    || this.Symbol != null && attributePoint.Symbol == null
			    || this.Symbol != null &&
			    attributePoint.Symbol != null &&
			    this.Symbol.Guid != attributePoint.Symbol.Guid)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Determines if the color value is ok.
		/// </summary>
		/// <returns>Returns true if the color value is ok.</returns>
		public bool ColorOK()
		{
			return this[AttributePointFlagType.Color];
		}

		/// <summary>
		/// Determines if the symbol value is ok.
		/// </summary>
		/// <returns>Returns true if the symbol value is ok.</returns>
		public bool SymbolOK()
		{
			return this[AttributePointFlagType.Symbol];
		}

		/// <summary>
		/// Determines if the symbol rotation value is ok.
		/// </summary>
		/// <returns>Returns true if the symbol rotation value is ok.</returns>
		public bool SymbolRotationOK()
		{
			return this[AttributePointFlagType.SymbolRotation];
		}

		/// <summary>
		/// Determines if the symbol scale value is ok.
		/// </summary>
		/// <returns>Returns true if the symbol scale value is ok.</returns>
		public bool SymbolScaleOK()
		{
			return this[AttributePointFlagType.SymbolScale];
		}

		/// <summary>
		/// Determines if the decimals value is ok.
		/// </summary>
		/// <returns>Returns true if the decimals value is ok.</returns>
		public bool DecimalsOK()
		{
			return this[AttributePointFlagType.Decimals];
		}

		/// <summary>
		/// Determines if the separator value is ok.
		/// </summary>
		/// <returns>Returns true if the separator value is ok.</returns>
		public bool SeparatorOK()
		{
			return this[AttributePointFlagType.Separator];
		}

		/// <summary>
		/// Determines if the show name value is ok.
		/// </summary>
		/// <returns>Returns true if the show name value is ok.</returns>
		public bool ShowNameOK()
		{
			return this[AttributePointFlagType.ShowName];
		}

		/// <summary>
		/// Determines if the show description value is ok.
		/// </summary>
		/// <returns>Returns true if the show description value is ok.</returns>
		public bool ShowDescriptionOK()
		{
			return this[AttributePointFlagType.ShowDescription];
		}

		/// <summary>
		/// Determines if the show elevation value is ok.
		/// </summary>
		/// <returns>Returns true if the show elevation value is ok.</returns>
		public bool ShowElevationOK()
		{
			return this[AttributePointFlagType.ShowElevation];
		}

		/// <summary>
		/// Determines if the show symbol value is ok.
		/// </summary>
		/// <returns>Returns true if the show symbol value is ok.</returns>
		public bool ShowSymbolOK()
		{
			return this[AttributePointFlagType.ShowSymbol];
		}

		/// <summary>
		/// Copy one attribute to.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		/// <returns>An attribute whose values are copied from the original instance.</returns>
		internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
		{
			// The Guid is kept so the copy keeps this instance's identity.
			var attribute = new CPAttributePoint(this, drawingSettings)
			{
				Guid = this.Guid
			};
			return attribute;
		}

		/// <summary>
		/// Sets the symbol scale on earth: symbol scale on paper * scale.
		/// </summary>
		/// <param name="scale">Current scale.</param>
		public void SizeWorld(double scale)
		{
			// For example, SymbolScale 1 with scale 500 gives SymbolScaleWorld 0.5.
			this.SymbolScaleWorld = this.SymbolScale * scale / 1000;
		}

		/// <summary>
		/// Fill the attribute with data from the bin stream.
		/// </summary>
		/// <param name="binStream">Binary stream.</param>
		public override void SerializeIn(System.IO.BinaryReader binStream)
		{
			base.SerializeIn(binStream);
			// Only the version 1 layout is read. For other versions the point settings keep their
			// current values.
			if (Version == 1)
			{
				this.Color = Color.FromArgb(binStream.ReadInt32());
				this.SymbolRotation = binStream.ReadDouble();
				this.SymbolScale = binStream.ReadDouble();
				// Decimals is stored as a single byte, matching the byte write in SerializeOut.
				this.Decimals = binStream.ReadByte();
				this.Separator = binStream.ReadBoolean();
				this.ShowName = binStream.ReadBoolean();
				this.ShowDescription = binStream.ReadBoolean();
				this.ShowElevation = binStream.ReadBoolean();
				this.ShowSymbol = binStream.ReadBoolean();

				// Guid.Empty marks "no symbol". Any other Guid is looked up in the symbol
				// collection, which must already be loaded.
				var guid = new Guid(binStream.ReadString());
				if (guid == Guid.Empty)
				{
					this.Symbol = null;
					return;
				}
				this.Symbol = this.DrawingSettings.SymbolCollection.Get(guid);
			}
		}

		/// <summary>
		/// Report all the feature data to the bin stream.
		/// </summary>
		/// <param name="binStream">Binary stream.</param>
		public override void SerializeOut(System.IO.BinaryWriter binStream)
		{
			base.SerializeOut(binStream);
			binStream.Write(this.Color.ToArgb());
			binStream.Write(this.SymbolRotation);
			binStream.Write(this.SymbolScale);
			// Decimals is a byte, so exactly one byte is written here.
			binStream.Write(this.Decimals);
			binStream.Write(this.Separator);
			binStream.Write(this.ShowName);
			binStream.Write(this.ShowDescription);
			binStream.Write(this.ShowElevation);
			binStream.Write(this.ShowSymbol);
			if (this.Symbol == null)
			{
				// A null symbol is written as the empty Guid string so SerializeIn can restore it
				// as null.
				binStream.Write(Guid.Empty.ToString());
				return;
			}
			binStream.Write(this.Symbol.Guid.ToString());
		}

		#endregion
	}
}
