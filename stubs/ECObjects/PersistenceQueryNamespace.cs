// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.Persistence.Query and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.ECObjects.Persistence.Query
{
    public static class PersistenceQueryNamespace
    {
    }
}
