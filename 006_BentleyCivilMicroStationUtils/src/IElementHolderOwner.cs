using Bentley.Civil;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public interface IElementHolderOwner
    {
        /// <summary>
        /// Implementers receive the holder whose descriptor changed, so one owner can tell several
        /// holders apart.
        /// </summary>
        void DescriptorChanged(ElementHolder holder);
    }
}
