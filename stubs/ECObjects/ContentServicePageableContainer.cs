// Stand-in for the EC presentation framework: the rows a content group's queries gave, with the group (its fields).
using System.Collections.Generic;
using Bentley.EC.Presentation.PresentationElements;

namespace Bentley.EC.Presentation.Content
{
    public class ContentServicePageableContainer : System.IDisposable
    {
        private List<ContentServiceElement> m_elements;

        public ContentServicePageableContainer (ContentGroup contentGroup, List<ContentServiceElement> elements)
        {
            ContentGroup = contentGroup;
            m_elements = elements;
        }

        public ContentGroup ContentGroup { get; private set; }

        public int Count
        {
            get { return m_elements.Count; }
        }

        public IEnumerable<ContentServiceElement> ElementsInAllPages
        {
            get { return m_elements; }
        }

        public void Dispose ()
        {
            m_elements = new List<ContentServiceElement> ();
        }
    }
}
