// Stand-in for the civil object library: the symbology a civil object is drawn with, supplied by the CAD side.
namespace Bentley.Civil.Objects
{
    public abstract class SymbologyProxy
    {
    }
}
