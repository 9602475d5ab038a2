using Bentley.Civil;
using Ustation.Civil.Localization;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.GenericConfigVars;
using Bentley.FileFormats;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// Holds no members, so it carries no state and does nothing when created.
    /// </summary>
    public class ConfigVar
    {
    }
}
