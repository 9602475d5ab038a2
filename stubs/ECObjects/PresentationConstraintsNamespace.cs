// Stand-in for the EC object framework: the parts import the namespace Bentley.EC.Presentation.Constraints and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.EC.Presentation.Constraints
{
    public static class PresentationConstraintsNamespace
    {
    }
}
