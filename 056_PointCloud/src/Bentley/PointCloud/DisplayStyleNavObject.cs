using Bentley.Internal.MicroStation.Elements;

namespace Bentley.PointCloud
{
    /// <summary>The domain object of a display style's node in the styles tree: the style's element.</summary>
    public class DisplayStyleNavObject
    {
        private readonly Element m_element;

        public DisplayStyleNavObject(Element element)
        {
            m_element = element;
        }

        public Element GetElement()
        {
            return m_element;
        }
    }
}
