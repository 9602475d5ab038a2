// Stand-in for the host program: the parts import the namespace Bentley.Internal.MicroStation.Mechanism and call
// none of its members; this type only makes the namespace exist.
namespace Bentley.Internal.MicroStation.Mechanism
{
    public static class MechanismNamespace
    {
    }
}
