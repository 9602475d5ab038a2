// Stand-in for the EC object framework: the extended-parameter entry that holds the schemas (a schema context) a
// query read from XML resolves its classes in.
using Bentley.Collections;

namespace Bentley.EC.Persistence.Query
{
    public class QueryDeserializationSchemaContext : NamedValueAccessor<QueryDeserializationSchemaContext, object>
    {
    }
}
