// Stand-in for the EC presentation framework: one row of a content model: the object (instance) it shows.
namespace Bentley.EC.Presentation.Content
{
    public class ContentServiceElement
    {
        public ContentServiceElement (object element)
        {
            Element = element;
        }

        public object Element { get; private set; }
    }
}
