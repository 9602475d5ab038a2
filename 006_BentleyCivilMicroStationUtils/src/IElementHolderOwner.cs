using Bentley.Civil;
using Bentley.MicroStation.DgnScript.Hosting.Elements;
using Bentley.MicroStation.DgnScript.Hosting.Geometry;
using Bentley.MicroStation.InteropServices;
using Bentley.MicroStation.DgnScript.Hosting.Private;
using Bentley.MicroStation.DgnScript.Hosting.Level;
using Bentley.MicroStation.DgnScript.Hosting.Color;
using Bentley.MicroStation.SharedCell;
using Bentley.MicroStation.CustomElement;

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
