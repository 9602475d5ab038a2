using System;

using SysaNix;
using CPGraphic.Document.Settings;

namespace CPGraphic.Attribute
{
	/// <summary>
	/// LabelStyle attribute.
	/// </summary>
	public class CPAttributeLabelStyle : CPAttribute
	{
		#region properties

		/// <summary>
		/// Status of attribute properties.
		/// </summary>
		/// <param name="index">Name of the attribute property.</param>
		/// <returns>Returns true if the attribute property is selected.</returns>
		public bool this[AttributeLabelFlagType index]
		{

			// The indexer takes AttributeLabelFlagType, as the constructor sizes the
			// flag array from the number of AttributeLabelFlagType values.
			get { return this.AttributeActive[(int)index]; }

			set { this.AttributeActive[(int)index] = value; }

		}
		/// <summary>
		/// name of the text style value of the labelStyle.
		/// </summary>
		public string TextStyleName { get; set; }

		/// <summary>
		/// Displacement in the X axis of the label (mm).
		/// </summary>
		public double DisplacementX { get; set; }

		/// <summary>
		/// Displacement in the Y axis of the label (mm).
		/// </summary>
		public double DisplacementY { get; set; }

		#endregion

		#region constructor

		/// <summary>
		/// LabelStyle attribute constructor.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLabelStyle(CPDrawingSettings drawingSettings)
			: base(drawingSettings)
		{
			this.AttributeType = AttributeType.LabelStyle;
		}

		/// <summary>
		/// LabelStyle attribute constructor.
		/// </summary>
		/// <param name="textStyleName">Name of the TextStyle of the labelStyle.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLabelStyle(string textStyleName, CPDrawingSettings drawingSettings)
			: base(AttributeType.LabelStyle, Enum.GetValues(typeof(AttributeLabelFlagType)).Length, drawingSettings)
		{
			// Attribute Text Style Name
			this.TextStyleName = textStyleName;

			// Attribute Displacement X
			this.DisplacementX = 0;

			// Attribute Displacement Y
			this.DisplacementY = 0;

		}

		/// <summary>
		/// Creates a new attribute with the specified settings.
		/// </summary>
		/// <param name="attribute">Attribute settings.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLabelStyle(CPAttributeLabelStyle attribute, CPDrawingSettings drawingSettings = null)
			: base(attribute, drawingSettings)
		{
			this.TextStyleName = attribute.TextStyleName;
			this.DisplacementX = attribute.DisplacementX;
			this.DisplacementY = attribute.DisplacementY;
		}
		#endregion

		#region methods

		/// <summary>
		/// Produces the hash code for the instance of the attribute.
		/// </summary>
		/// <returns>The hash code.</returns>
		public override int GetHashCode()
		{
			// Throws if TextStyleName is null. The base hash is combined by plain addition.
			return base.GetHashCode() + this.TextStyleName.GetHashCode() +
				   this.DisplacementX.GetHashCode() + this.DisplacementY.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the current instance.
		/// </summary>
		/// <param name="other">Object to compare with the current instance.</param>
		/// <returns>true if the instances are equal; false otherwise.</returns>
		/// <remarks>The comparison does not include the attribute guid.</remarks>
		public override bool Equals(CPObject other)
		{
			if (!base.Equals((CPAttribute)other))
			{
				return false;
			}

			var attributeLabel = (CPAttributeLabelStyle)other;

			// The text style name comparison is ordinal and case-sensitive, unlike the font name
			// comparison in CPAttributeLabel.
			return this.TextStyleName == attributeLabel.TextStyleName &&
				   this.DisplacementX == attributeLabel.DisplacementX
				   && this.DisplacementY == attributeLabel.DisplacementY;
		}

		/// <summary>
		/// Copy one attribute to.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		/// <returns>An attribute whose values are copied from the original instance.</returns>
		internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
		{
			// The Guid is kept so the copy keeps this instance's identity.
			var attribute = new CPAttributeLabelStyle(this, drawingSettings)
			{
				Guid = this.Guid
			};
			return attribute;
		}

		/// <summary>
		/// Fill the attribute with data from the bin stream.
		/// </summary>
		/// <param name="binStream">Binary stream.</param>
		public override void SerializeIn(System.IO.BinaryReader binStream)
		{
			base.SerializeIn(binStream);
			// Only version 1 data is read. For other versions the style name and displacements
			// keep their current values.
			if (Version == 1)
			{
				this.TextStyleName = binStream.ReadString();
				this.DisplacementX = binStream.ReadDouble();
				this.DisplacementY = binStream.ReadDouble();
			}
		}

		/// <summary>
		/// Report all the feature data to the bin stream.
		/// </summary>
		/// <param name="binStream">Binary stream.</param>
		public override void SerializeOut(System.IO.BinaryWriter binStream)
		{
			base.SerializeOut(binStream);
			// The order must stay TextStyleName, DisplacementX, DisplacementY to match
			// SerializeIn.
			binStream.Write(this.TextStyleName);
			binStream.Write(this.DisplacementX);
			binStream.Write(this.DisplacementY);
		}

		#endregion
	}
}
