using System.Runtime.InteropServices;

using Bentley.ECSystem;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.DgnECPlugin.P11;
using Bentley.DgnECPlugin.Models;
using Bentley.DgnECPlugin.Tools;
using Bentley.Windowing;
using Bentley.Internal.MicroStation.Mdl;
using Bentley.Globalization;


namespace Bentley.Ustn.Relationship
{
    /// <summary>
    /// This structure holds a native variant value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct MSVariant
    {
    }
}
