// Stand-in for the EC object framework: the extended-parameter entry that holds the schemas instance XML is read in.
using Bentley.Collections;

namespace Bentley.ECObjects.XML
{
    public class SchemaContextAccessor : NamedValueAccessor<SchemaContextAccessor, object>
    {
    }
}
