// Stand-in for the civil object library: creates the CAD side's symbology proxies.
namespace Bentley.Civil.Objects
{
    public abstract class SymbologyProxyFactory
    {
        public abstract SymbologyProxy Create ();
    }
}
