/*
 * Holds a reference to a coordinate system as three read-only parts: a kind (CSType), a display
 * text and an optional Element, all fixed by the constructor. Equals compares these parts in turn:
 * first the kind, then the element, then the text. For the element and the text, two nulls count
 * as a match. GetHashCode is built to agree with Equals. ToString hands back the text.
 */
using System;
using Bentley.Internal.MicroStation.Elements;


namespace Bentley.APModeling.Info
{
    public class BaseCS
    {
        public string Text
        {
            get { return m_text; }
        }
        public CSType Type
        {
            get { return m_type; }
        }
        public Element Element
        {
            get { return m_element; }
        }

        public BaseCS(CSType type, string text, Element element)
        {
            m_type = type;
            m_text = text;
            m_element = element;
        }

        /// <summary>
        /// Two instances are equal only when Type matches and Element and Text are each either both
        /// null or equal by their own Equals. For example, same Type, both elements null and both
        /// texts "Top" gives true.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }
            BaseCS casted = obj as BaseCS;
            if (casted == null || Type != casted.Type)
            {
                return false;
            }

            if(Element == null && casted.Element != null)
            {
                return false;
            }

            if(Element != null && casted.Element == null)
            {
                return false;
            }

            if(Element != null && casted.Element != null && !Element.Equals(casted.Element))
            {
                return false;

            }

            if(Text == null && casted.Text != null)
            {
                return false;
            }

            if(Text != null && casted.Text == null)
            {
                return false;
            }

            if( Text != null && casted.Text != null && !(Text.Equals(casted.Text)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the raw text, so a null text gives null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            return m_text;
        }
        
        /// <summary>
        /// When an element is present, only its hash is used, because equal instances must then
        /// hold equal elements. Otherwise Type is combined with the text's hash, and a null text
        /// adds zero.
        /// </summary>
        public override int GetHashCode()
        {
            if(Element != null)
            {
                return Element.GetHashCode();
            }
            return Type.GetHashCode() ^ (Text != null ? Text.GetHashCode() : 0);
        }

        #region Private Class Methods
        private CSType m_type;
        private string m_text;
        private Element m_element;
        #endregion

        #region Enum Definitions
        /// <summary>
        /// Tags which kind of coordinate system an instance refers to; Equals treats different
        /// kinds as unequal even when text and element match.
        /// </summary>
        public enum CSType
        {
            Unknown,
            Wcs,
            Acs,
            Element
        }
        #endregion
    }
}
