// Stand-in for the EC framework: the parts import the namespace Bentley.ECObjects.Rules and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.ECObjects.Rules
{
    public static class ECObjectsRulesNamespace
    {
    }
}
