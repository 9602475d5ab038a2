// Stand-in for the Janus controls: a cell. Its value is the column's property of the row's object; its text is that
// value shown by the column's value list, format string or the value type's converter, and typed text is read back the
// same way (text that does not read as the column's type leaves the value as it was).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Janus.Windows.GridEX
{
    public class GridEXCell
    {
        internal GridEXCell (GridEXRow row, GridEXColumn column)
        {
            Row = row;
            Column = column;
        }

        public GridEXRow Row { get; private set; }

        public GridEXColumn Column { get; private set; }

        private PropertyDescriptor Property
        {
            get { return Row.DataRow == null ? null : TypeDescriptor.GetProperties (Row.DataRow).Find (Column.DataMember, true); }
        }

        public object Value
        {
            get
            {
                IDictionary<string, object> unbound = Row.DataRow as IDictionary<string, object>;
                if (unbound != null)
                    return unbound.TryGetValue (Column.Key, out object held) ? held : null;
                PropertyDescriptor property = Property;
                return property == null ? null : property.GetValue (Row.DataRow);
            }
            set
            {
                IDictionary<string, object> unbound = Row.DataRow as IDictionary<string, object>;
                if (unbound != null)
                {
                    unbound[Column.Key] = value;
                    return;
                }
                PropertyDescriptor property = Property;
                if (property == null || property.IsReadOnly)
                    return;
                Type type = property.PropertyType;
                if (value != null && !type.IsInstanceOfType (value) && !(value is DBNull))
                    value = TypeDescriptor.GetConverter (Nullable.GetUnderlyingType (type) ?? type).ConvertFrom (null, CultureInfo.CurrentCulture, value);
                property.SetValue (Row.DataRow, value);
            }
        }

        public string Text
        {
            get
            {
                object value = Value;
                if (value == null || value is DBNull)
                    return "";
                if (Column.HasValueList && Column.ValueList.GetText (value) != null)
                    return Column.ValueList.GetText (value);
                IFormattable formattable = value as IFormattable;
                if (Column.FormatString.Length > 0 && formattable != null)
                    return formattable.ToString (Column.FormatString, CultureInfo.CurrentCulture);
                return TypeDescriptor.GetConverter (value).ConvertToString (null, CultureInfo.CurrentCulture, value) ?? "";
            }
            set
            {
                object parsed;
                // Text set by code on a column of no declared type is shown, and the typed value stays.
                if (TryParse (value ?? "", out parsed) && !(parsed is string && Value != null && !(Value is string) && !(Value is DBNull)))
                    Value = parsed;
            }
        }

        /// <summary>The text shown when the mouse rests on the cell (kept by the row).</summary>
        public string ToolTipText
        {
            get { return Row.CellToolTips.TryGetValue (Column, out string text) ? text : null; }
            set { Row.CellToolTips[Column] = value; }
        }

        /// <summary>The cell's own colours and font (kept by the row; painted over the row's).</summary>
        public GridEXFormatStyle FormatStyle
        {
            get { return Row.CellStyles.TryGetValue (Column, out GridEXFormatStyle style) ? style : null; }
            set { Row.CellStyles[Column] = value; Row.GridEX.Invalidate (); }
        }

        /// <summary>The index of the cell's image in the grid's ImageList, -1 for none.</summary>
        public int ImageIndex
        {
            get { return Row.CellImages.TryGetValue (Column, out int index) ? index : -1; }
            set { Row.CellImages[Column] = value; }
        }

        public bool Selected
        {
            get { return Row.GridEX.IsCellSelected (Row.RowIndex, Column); }
        }

        internal bool TryParse (string text, out object value)
        {
            value = null;
            if (Column.HasValueList)
            {
                foreach (var item in Column.ValueList)
                    if (item.Value == text)
                    {
                        value = item.Key;
                        return true;
                    }
                return false;
            }
            PropertyDescriptor property = Property;
            Type type = property == null ? Column.DataType : property.PropertyType;
            if (type == null || type == typeof (string) || type == typeof (object))
            {
                value = text;
                return true;
            }
            Type plain = Nullable.GetUnderlyingType (type) ?? type;
            if (text.Length == 0)
                return !plain.IsValueType || plain != type;
            try
            {
                TypeCode code = Type.GetTypeCode (plain);
                if (code >= TypeCode.SByte && code <= TypeCode.Decimal && !plain.IsEnum)
                    value = Convert.ChangeType (decimal.Parse (text, NumberStyles.Any, CultureInfo.CurrentCulture), plain, CultureInfo.CurrentCulture);
                else
                    value = TypeDescriptor.GetConverter (plain).ConvertFrom (null, CultureInfo.CurrentCulture, text);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is NotSupportedException || e.InnerException is FormatException)
            {
                return false;
            }
            return plain.IsInstanceOfType (value);
        }
    }
}
