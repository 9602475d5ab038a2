// Stand-in for the host program: where a named expression is found: its name and the design file holding it.
namespace Bentley.Internal.MicroStation
{
    public class NamedExpressionLookupSpec
    {
        public NamedExpressionLookupSpec (string name, string filename)
        {
            Name = name;
            Filename = filename;
        }

        public string Name { get; private set; }

        public string Filename { get; private set; }
    }
}
