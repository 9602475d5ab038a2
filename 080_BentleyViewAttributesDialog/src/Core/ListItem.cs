using Bentley.Ustn;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Bentley.ViewAttributesDialog.Core
{
    // =====================================================================================
    // ListItem
    // =====================================================================================
    sealed class ListItem<ValueDataType>
    {
        // =====================================================================================
        // Zero-initialized Data
        // =====================================================================================

        // The text (displayable) part.

        string m_text;

        // The associated value.
        ValueDataType m_data;

        // =====================================================================================
        // Properties
        // =====================================================================================

        public string Text { get { return m_text; } set { m_text = value; } }
        public ValueDataType Data { get { return m_data; } set { m_data = value; } }

        // =====================================================================================
        // Constructor
        // =====================================================================================
        public ListItem(string text, ValueDataType data)
        {
            m_text = text;
            m_data = data;
        }

        public ListItem()
        {
            m_text = null; // Default value.
            m_data = default(ValueDataType);
        }

        /// <summary>
        /// A shallow copy: a reference-type Data value is shared with src.
        /// </summary>
        public ListItem(ListItem<ValueDataType> src)
        {
            m_text = src.m_text;
            ValueDataType element = src.m_data;
            m_data = element;
        }

        /// <summary>
        /// Compares the text and data portions of the ListItem.
        /// </summary>
        /// <param name="obj">Another ListItem whose text and data will be compared to this ListItem object.</param>
        /// <returns>
        /// <b>true</b> if the list items' text and data values are the same;
        /// <b>false</b> if they are not the same or if the <i>obj</i> is either null or not a ListItem object.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override sealed bool Equals(object obj)
        {
            if ((null != obj) && this.GetType().IsInstanceOfType(obj))
            {
                ListItem<ValueDataType> val = (ListItem<ValueDataType>)obj;
                // Null Text or Data values compare equal only to null.
                return (string.Equals(val.m_text, m_text) && object.Equals(val.m_data, m_data));
            }
            return false;
        }

        /// <summary>
        /// Gets the string value for the ListItem.
        /// </summary>
        /// <returns>
        /// <b>empty</b> if the member variable m_text is <b>null</b>;
        /// or, the string value held by the member variable m_text.
        /// </returns>
        public override sealed string ToString()
        {
            return (m_text ?? string.Empty);
        }
    }
}
