using System;

using SysaNix;
using CPGraphic.Document.Settings;

namespace CPGraphic.Attribute
{
	/// <summary>
	/// LineStyle attribute.
	/// </summary>
	public class CPAttributeLineStyle : CPAttribute
	{
		#region properties

		/// <summary>
		/// Status of attribute properties.
		/// </summary>
		/// <param name="index">Name of the attribute property.</param>
		/// <returns>Returns true if the attribute property is selected.</returns>
		public bool this[int index]
		{
			// Takes a raw int index because there is no line style flag enum. Index 0 is the
			// element template flag.
			get { return this.AttributeActive[index]; }

			set { this.AttributeActive[index] = value; }
		}

		/// <summary>
		/// element template of the line style.
		/// </summary>
		public string ElementTemplate { get; set; }

		#endregion

		#region constructor

		/// <summary>
		/// Line attribute constructor.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLineStyle(CPDrawingSettings drawingSettings) : base(drawingSettings)
		{
			this.AttributeType = AttributeType.LineStyle;
		}

		/// <summary>
		/// Line attribute constructor.
		/// </summary>
		/// <param name="elementTemplate">Element Template.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLineStyle(string elementTemplate, CPDrawingSettings drawingSettings)
			: base(AttributeType.LineStyle, Enum.GetValues(typeof(AttributeLineFlagType)).Length, drawingSettings)
		{
			this.ElementTemplate = elementTemplate;
		}

		/// <summary>
		/// Creates a new attribute with the specified settings.
		/// </summary>
		/// <param name="attribute">Settings of the attribute.</param>
		/// <param name="drawingSettings">Drawing settings.</param>
		public CPAttributeLineStyle(CPAttributeLineStyle attribute, CPDrawingSettings drawingSettings = null)
			: base(attribute, drawingSettings)
		{
			this.ElementTemplate = attribute.ElementTemplate;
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

			hashCode += this.ElementTemplate.GetHashCode();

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
			if (!base.Equals((CPAttribute)other))
			{
				return false;
			}

			var attributeLine = (CPAttributeLineStyle)other;

			if (this.ElementTemplate != attributeLine.ElementTemplate)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines if the element template is ok.
		/// </summary>
		/// <returns>Returns true if the element template is ok.</returns>
		public bool ElementTemplateOK()
		{
			// Flag 0 stands for the element template.
			return this[0];
		}

		/// <summary>
		/// Copy one attribute to.
		/// </summary>
		/// <param name="drawingSettings">Drawing settings.</param>
		/// <returns>An attribute whose values are copied from the original instance.</returns>
		internal override CPAttribute Copy(CPDrawingSettings drawingSettings)
		{
			var attribute = new CPAttributeLineStyle(this, drawingSettings)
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
			if (Version == 1)
			{
				// Version 1 stored an Int32 in place of the template. It is read and discarded to
				// keep the stream aligned, and the template is set to "TG".
				binStream.ReadInt32();
				this.ElementTemplate = "TG";
			}
			else
			{
				// Any version other than 1 is read in the version 2 layout, with the template as a
				// string.
				this.ElementTemplate = binStream.ReadString();
			}
		}

		/// <summary>
		/// Report all the feature data to the bin stream.
		/// </summary>
		/// <param name="binStream">Binary stream.</param>
		public override void SerializeOut(System.IO.BinaryWriter binStream)
		{
			// Version is set before the base writes its header, so output is always version 2 and
			// reads back through the string branch.
			Version = 2;
			base.SerializeOut(binStream);
			binStream.Write(this.ElementTemplate);
		}

		#endregion
	}
}
