namespace FontUtilities
	{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Data;

	/// <summary>
	/// Class convertes RscFileLib instatnce into boolean, which indicates whether
	/// the library is empty or not.
	/// </summary>
	[ValueConversion (typeof(RscFileLib), typeof (bool))]
	class RscFileLibEmptyCheck : IValueConverter
		{
		/// <summary>
		/// Method converts the value. It returns true, if the library has been opened;
		/// otherwise, it returns false.
		/// </summary>
		/// <param name="value">RscFileLib instance.</param>
		/// <param name="targetType">Target boolean type.</param>
		/// <param name="parameter">Converter parameter (not used).</param>
		/// <param name="culture">Converter culture (not used).</param>
		/// <returns>Resulting boolean value.</returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
			// This is true for any non-null value, not only an RscFileLib instance. It is false
			// only for null.
			bool result = (null != value) ? true : false;

			return (result);
			}

		/// <summary>
		/// Method converts the value back. It is not used in this context.
		/// </summary>
		/// <param name="value">Any value.</param>
		/// <param name="targetType">Target boolean type.</param>
		/// <param name="parameter">Converter parameter (not used).</param>
		/// <param name="culture">Converter culture (not used).</param>
		/// <returns>Original converted value.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
			// like I said, it is not needed in my case
			return (value);
			}
		}
	}
