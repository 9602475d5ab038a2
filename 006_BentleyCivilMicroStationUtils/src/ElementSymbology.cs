using Bentley.Civil.Objects;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// The symbology a civil object is drawn with on the CAD side; ElementSymbologyFactory creates a new one for
    /// each request.
    /// </summary>
    public class ElementSymbology : SymbologyProxy
    {
    }
}
