// Stand-in for the host program: part 017 imports the namespace Bentley.MicroStation.ECIntegration and calls none of its
// members here; this type only makes the namespace exist.
namespace Bentley.MicroStation.ECIntegration
{
    public static class ECIntegrationNamespace
    {
    }
}
