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
            get
            {
                System.Collections.Generic.List<Bentley.Internal.MicroStation.TextStyle> styles = Bentley.Internal.MicroStation.TextStyle.GetAll (false);
                int index = m_element.TextStyleId - 1;
                return index >= 0 && index < styles.Count ? new TextStyle (styles[index]) : null;
            }
            set { m_element.TextStyleId = null == value ? 0 : value.ID; }
        }
    }
}
