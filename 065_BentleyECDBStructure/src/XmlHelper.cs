using System;
using System.Xml;

namespace Bentley.EC.DBStructure
{
    /// <summary>
    /// Reading and writing of the structure XML. An object's ReadXml starts on its start element and
    /// ends on its own last node (the empty element or its end tag); GoToNextTag moves past it.
    /// </summary>
    internal static class XmlHelper
    {
        internal delegate void WriteXmlDelegate(XmlWriter writer);
        internal delegate void ReadXmlDelegate(XmlReader reader);

        internal static void WriteToTag(XmlWriter writer, string tag, WriteXmlDelegate write)
        {
            writer.WriteStartElement(tag);
            write(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Moves to the next start or end tag.
        /// </summary>
        internal static void GoToNextTag(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.EndElement)
                    return;
            }
        }

        /// <summary>
        /// Reads the element when the reader is on one named tag, and moves past it; otherwise does
        /// nothing. A wrapper element has its content read by the delegate; any other element is
        /// given to the delegate itself.
        /// </summary>
        internal static void ReadOptionalTag(XmlReader reader, string tag, ReadXmlDelegate read, bool isWrapper)
        {
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != tag)
                return;
            if (isWrapper)
            {
                if (!reader.IsEmptyElement)
                {
                    GoToNextTag(reader);
                    read(reader);
                }
            }
            else
            {
                read(reader);
            }
            GoToNextTag(reader);
        }

        /// <summary>
        /// Reads consecutive elements named tag, each by the delegate, and moves past them.
        /// </summary>
        internal static void ReadConsecutiveOneNameTags(XmlReader reader, string tag, ReadXmlDelegate read)
        {
            while (reader.NodeType == XmlNodeType.Element && reader.LocalName == tag)
            {
                read(reader);
                GoToNextTag(reader);
            }
        }

        internal static void CheckNodeName(XmlReader reader, string name)
        {
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != name)
                throw new XmlException(string.Format(LocalizedStrings.Tag0IsExpectedBut1IsFound, name, reader.LocalName));
        }

        /// <summary>
        /// A missing required attribute throws; a missing optional one gives null.
        /// </summary>
        internal static string GetAttribute(XmlReader reader, string name, bool required)
        {
            string value = reader.GetAttribute(name);
            if (value == null && required)
                throw new XmlException(string.Format(LocalizedStrings.Attribute0IsMissingInTag1, name, reader.LocalName));
            return value;
        }
    }
}
