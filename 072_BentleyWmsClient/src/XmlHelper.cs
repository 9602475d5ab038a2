/*
 * Reads text and attribute values from XmlNodes, turning a missing child or attribute into an
 * empty string.
 */
using System.Xml;

namespace Bentley.WmsClient
{
    /// <summary>
    /// A C# helper for common xml operations.
    /// </summary>
    class XmlHelper
    {
        private XmlHelper() {}

        internal static string ValueFromChild(XmlNode node)
        {
            // Only the first child is read. For an element holding plain text, its Value is that
            // text; a child element gives null.
            node = node.FirstChild;
            if (null == node)
                return string.Empty;
            return node.Value;
        }

        internal static double DoubleValueFromChild(XmlNode node)
        {
            return Utilities.ParseEnglishDouble(ValueFromChild(node));
        }

        internal static string AttributeValue(XmlNode node, string attributeName)
        {
            XmlAttribute attribute;
            XmlAttributeCollection attributes = node.Attributes;
            if (null == attributes)
                return string.Empty;

            attribute = attributes[attributeName];
            if (null == attribute)
                return string.Empty;
            return attribute.Value;
        }
    }
}
