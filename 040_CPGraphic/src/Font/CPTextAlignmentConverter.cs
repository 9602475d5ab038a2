/*
 * Converts text alignment flags to and from a "vertical, horizontal" string so they can be edited
 * in a property grid. Going to a string always writes one vertical and one horizontal word.
 * Reading a string looks for those words anywhere in it: Bottom wins over Middle, and Center wins
 * over Right. Any missing part falls back to Top or Left, and a null or empty value gives TopLeft.
 */
using System.ComponentModel;
using System.Globalization;
using System;
using System.Linq;

namespace CPGraphic.Font
{
	/// <summary>
	/// Create a text alignment converter, usefull for Editing on PropertyGridView
	/// </summary>
	public class CPTextAlignmentConverter : TypeConverter {
			
		/// <summary>
		/// Create a TextAlignment Converter
		/// </summary>
		public CPTextAlignmentConverter() {
	
		}
	
		/// <summary>
		/// Create the converter form string to alignment...
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			if (sourceType == typeof(string)) {
				return true;
			}
	
			return base.CanConvertFrom(context, sourceType);
		}
	
		/// <summary>
		/// Create a converter to StringType
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(string))
			{
			    return true;
			}
		    
	        return base.CanConvertTo(context, destinationType);
		}
	
		/// <summary>
		/// Convert form string to alignment
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			if (value != null) {
				string str = value as string;
				// An empty string and a null value (below) both give TopLeft.
				if (str.Length == 0) return TextAlignment.TopLeft;
				else {
				try { 
					TextAlignment alignVert;
					// Uses substring tests, so the order of the words in the string and any extra
					// text do not matter; Bottom is tested before Middle, and Top is the default.
					if (str.Contains(CPTextAlignmentStrings.Bottom)) alignVert = TextAlignment.Bottom;
					else if (str.Contains(CPTextAlignmentStrings.Middle)) alignVert = TextAlignment.Middle;
					else alignVert = TextAlignment.Top;

					TextAlignment alignHoriz;
					if (str.Contains(CPTextAlignmentStrings.Center)) alignHoriz = TextAlignment.Center;
					else if (str.Contains(CPTextAlignmentStrings.Right)) alignHoriz = TextAlignment.Right;
					else alignHoriz = TextAlignment.Left;
					
					// Joins one vertical flag and one horizontal flag; for example, text holding
					// both the Middle and Right words gives Middle|Right.
					return alignVert|alignHoriz;
				} catch (Exception) {
					return value;
				}
				}
			}
			return TextAlignment.TopLeft;
		}
	
		/// <summary>
		/// Convert from Alignment to string
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string)) {
				// Value must be a TextAlignment, because the cast happens here when a string is
				// asked for.
				TextAlignment textAlignment = (TextAlignment)value;
				string result;
				
				if((textAlignment & TextAlignment.Bottom) != 0) result = CPTextAlignmentStrings.Bottom;
				else if((textAlignment & TextAlignment.Middle) != 0) result = CPTextAlignmentStrings.Middle;
				else result = CPTextAlignmentStrings.Top;
				
				// The result is the vertical word, a comma and a space, then the horizontal word,
				// in the form that ConvertFrom reads back.
				result+= ", ";
				
				if((textAlignment & TextAlignment.Center) != 0) result += CPTextAlignmentStrings.Center;
				else if((textAlignment & TextAlignment.Right) != 0) result +=  CPTextAlignmentStrings.Right;
				else result +=  CPTextAlignmentStrings.Left;
				
				return result;
			}
	
			return base.ConvertTo(context, culture, value, destinationType);	
		}
	
    }
	
}
