/*
 * Overrides Create to return a new ElementSymbology on every call, so callers never share an
 * instance.
 */
using Bentley.Civil.Objects;
namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public class ElementSymbologyFactory : SymbologyProxyFactory
    {
        public override SymbologyProxy Create()
        {
            return new ElementSymbology();
        }
    }
}
