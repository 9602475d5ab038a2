using System;
using System.Drawing;

using SysaNix;
using CPGraphic.Document.Settings;
using CPGraphic.Pattern;

namespace CPGraphic.Attribute
{
	/// <summary>
	/// Line attribute.
	/// </summary>
	public class CPAttributeLine : CPAttribute
	{
		#region properties

		/// <summary>
		/// Status of attribute properties.
		/// </summary>
		/// <param name="index">Name of the attribute property.</param>
		/// <returns>Returns true if the attribute property is selected.</returns>
		public bool this[AttributeLineFlagType index]
		{

			get { return this.AttributeActive[(int) index]; }

			set { this.AttributeActive[(int) index] = value; }

		}

		/// <summary>
		/// Color value of the line.
		/// </summary>
		public Color Color { get; set; }

		/// <summary>
		/// Thickness of the line.
		/// </summary>
		public double Thickness { get; set; }

		/// <summary>
		/// Pattern of the line.
		/// </summary>
		public CPPatternLine PatternLine { get; set; }

		#endregion

		#region constructor

		/// <summary>
		/// Line attribute constructor.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLine(CPDrawingSettings drawingSettings) : base(drawingSettings)
		{
			this.AttributeType = AttributeType.Line;
		}

		/// <summary>
		/// Line attribute constructor.
		/// </summary>
		/// <param name="color">Color value of the attribute.</param>
		/// <param name="patternLine">Line pattern of the attribute.</param>
		/// <param name="thickness">Thickness of the attribute.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLine(Color color, CPPatternLine patternLine, double thickness, CPDrawingSettings drawingSettings)
			: base(AttributeType.Line, Enum.GetValues(typeof(AttributeLineFlagType)).Length, drawingSettings)
		{
			this.Color = color;
			this.Thickness = thickness;
			this.PatternLine = patternLine;
		}

		/// <summary>
		/// Creates a new attribute with the specified settings.
		/// </summary>
		/// <param name="properties">Settings of the attribute.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLine(CPLineProperties properties, CPDrawingSettings drawingSettings)
			: base(AttributeType.Line, Enum.GetValues(typeof(AttributeLineFlagType)).Length, drawingSettings)
		{
			this.Color = properties.Color;
			this.Thickness = properties.Thickness;
			this.PatternLine = properties.Pattern;
		}

		/// <summary>
		/// Creates a new attribute with the specified settings.
		/// </summary>
		/// <param name="attribute">Settings of the attribute.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLine(CPAttributeLine attribute, CPDrawingSettings drawingSettings = null)
			: base(attribute, drawingSettings)
		{
			this.Color = attribute.Color;
			this.PatternLine = attribute.PatternLine;
			this.Thickness = attribute.Thickness;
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
			var hashCode = base.GetHashCode();

			// Same ARGB packing as the other attributes. High red values give a negative int.
			var colorHashCode = (this.Color.R << 24) + (this.Color.G << 16) + (this.Color.B << 8) + this.Color.A;
			hashCode += colorHashCode;

			hashCode += this.Thickness.GetHashCode();

			// A null pattern adds nothing, so it hashes the same as any pattern whose hash code is
			// 0.
			if (this.PatternLine != null)
			{
				hashCode += this.PatternLine.GetHashCode();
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
			if (!base.Equals((CPAttribute) other))
			{
				return false;
			}

			var attributeLine = (CPAttributeLine) other;

			if (this.Color.ToArgb() != attributeLine.Color.ToArgb()
			    || this.Thickness != attributeLine.Thickness)
			{
				return false;
			}

			// Patterns are equal only when both are null, or when both exist and have the same
			// Guid. The contents of the patterns are not compared.
			if (this.PatternLine != null && attributeLine.PatternLine == null
			    || this.PatternLine == null && attributeLine.PatternLine != null
			    || this.PatternLine != null &&
			    attributeLine.PatternLine != null &&
			    this.PatternLine.Guid != attributeLine.PatternLine.Guid)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Copy one attribute to.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		/// <returns>An attribute whose values are copied from the original instance.</returns>
		internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
		{
			var attribute = new CPAttributeLine(this, drawingSettings)
			{
				Guid = this.Guid
			};
			return attribute;
		}

		/// <summary>
		/// Determines if the color value is ok.
		/// </summary>
		/// <returns>Returns true if the color value is ok.</returns>
		public bool ColorOK()
		{
			return this[AttributeLineFlagType.Color];
		}

		/// <summary>
		/// Determines if the thickness value is ok.
		/// </summary>
		/// <returns>Returns true if the thickness value is ok.</returns>
		public bool ThicknessOK()
		{
			return this[AttributeLineFlagType.Thickness];
		}

		/// <summary>
		/// Determines if the pattern value is ok.
		/// </summary>
		/// <returns>Returns true if the pattern value is ok.</returns>
		public bool PatternOK()
		{
			return this[AttributeLineFlagType.Pattern];
		}

		/// <summary>
		/// Fill the attribute with data from the bin stream.
		/// </summary>
		/// <param name="binStream">Binary stream.</param>
		public override void SerializeIn(System.IO.BinaryReader binStream)
		{
			base.SerializeIn(binStream);
			if (Version == 1)
			{
				this.Color = Color.FromArgb(binStream.ReadInt32());
				this.Thickness = binStream.ReadDouble();

				// The pattern is stored as its Guid string. A string that is not a valid Guid
				// makes the Guid constructor throw FormatException.
				var guid = new Guid(binStream.ReadString());
				// Guid.Empty marks "no pattern", which mirrors SerializeOut.
				if (guid == Guid.Empty)
				{
					this.PatternLine = null;
					return;
				}
				// The pattern is looked up by Guid in the drawing settings' pattern collection, so
				// that collection must already be loaded before the attribute is read.
				this.PatternLine = this.DrawingSettings.PatternCollection.Get(guid);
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
			binStream.Write(this.Thickness);
			if (this.PatternLine == null)
			{
				// A null pattern is written as the empty Guid so the reader can tell it apart from
				// a real pattern.
				binStream.Write(Guid.Empty.ToString());
				return;
			}
			binStream.Write(this.PatternLine.Guid.ToString());
		}

		#endregion
	}
}
