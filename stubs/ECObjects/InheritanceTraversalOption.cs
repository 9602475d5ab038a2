// Stand-in for the EC object framework: whether a schema edit on a class's property also reaches the classes derived
// from it.
namespace Bentley.EC.SchemaEvolution
{
    public enum InheritanceTraversalOption
    {
        BaseOnly = 0,
        BaseAndDerived = 1,
    }
}
