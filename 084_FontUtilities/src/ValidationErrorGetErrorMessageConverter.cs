/*
 * Turns a WPF collection of validation errors into the first error's content for display, giving
 * an empty string when there is nothing to show.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Globalization;

class ValidationErrorGetErrorMessageConverter : IValueConverter
    {
    #region Methods

    /// <returns>null collection == string.Empty; empty collection == string.Empty</returns>
    public virtual Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
        if (null == value)
            return string.Empty;

        // Any other input type also gives an empty string rather than an exception.
        ReadOnlyObservableCollection<ValidationError> validationErrorCollection = value as ReadOnlyObservableCollection<ValidationError>;            
        if (null == validationErrorCollection)
            return string.Empty;

        if (0 == validationErrorCollection.Count)
            return string.Empty;

        // Only the first error is shown, and its ErrorContent is passed on as an object, not
        // converted to text.
        return validationErrorCollection.ElementAt(0).ErrorContent;
        }

    /// <summary>
    /// Reverse direction passes the value through unchanged.
    /// </summary>
    public virtual Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
        return value;
        }

    #endregion /* End Methods */
    } /* End class ValidationErrorGetErrorMessageConverter */
