/*
 * Supplies a WPF string-to-string converter's reverse direction, handing the bound value back
 * without using target type, parameter or culture.
 */
using System;
using System.Windows.Data;
using Bentley.MicroStation;

using System.Windows;
using System.Windows.Controls;


using System.Globalization;

[ValueConversion(typeof(string), typeof(string))]
partial class PathCompacter : IValueConverter
    {
    public virtual Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
        // Edited text returns to the source unchanged.
        return value;
        }
    } /* End class PathCompacter */
