// Stand-in for the FrontPage RPC client library: one meta-info property of a document (name, type code, value).
namespace Bentley.FrontPageRPC
{
    public class DocumentProperty
    {
        public DocumentProperty (string name, string type, object value)
        {
            Name = name;
            Type = type;
            PropertyValue = value;
        }

        public string Name { get; private set; }

        /// <summary>The RPC type code before the '|' (SW string, IR integer, TR time, BR boolean, VX vector).</summary>
        public string Type { get; private set; }

        public object PropertyValue { get; private set; }
    }
}
