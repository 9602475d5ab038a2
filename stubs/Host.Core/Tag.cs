// Stand-in for the host program: a tag element: a named value attached to another element.
namespace Bentley.Internal.MicroStation.Elements
{
    public class Tag : Element
    {
        public Tag (ModelReference model, Element target, string name, string value) : base (model, ElementType.Tag)
        {
            Target = target;
            Name = name;
            Value = value;
            target.AddTag (this);
        }

        public Element Target { get; private set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
