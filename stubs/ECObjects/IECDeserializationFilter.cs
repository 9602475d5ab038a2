// Stand-in for the EC object framework: tells a loader which schemas and classes to load instances of.
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.XML
{
    public interface IECDeserializationFilter
    {
        bool AcceptableSchema (IECSchema schema);
        bool AcceptableClass (IECSchema schema, string className);
    }
}
