using Bentley.Civil;
using Bentley.Civil.MicroStation.Utils;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public class TempPointAnnotation
    {
       
    }
}
