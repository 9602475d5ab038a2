// Stand-in for the EC framework: the parts import the namespace Bentley.EC.Persistence.Lib and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.EC.Persistence.Lib
{
    public static class ECPersistenceLibNamespace
    {
    }
}
