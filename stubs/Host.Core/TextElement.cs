// Stand-in for the host program's COM-style object model: a text element.
namespace Bentley.Interop.MicroStationDGN
{
    public class TextElement
    {
        private readonly Element m_element;

        /// <summary>The text element an element is (see Element.AsTextElement).</summary>
        public TextElement (Element element)
        {
            m_element = element;
        }

        /// <summary>The text's style: the file's style of the element's style id; null for the default.</summary>
        public TextStyle TextStyle
        {
            get { return TextStyle.FromID (m_element.TextStyleId); }
            set { m_element.TextStyleId = null == value ? 0 : value.ID; }
        }
    }
}
