using Bentley.Civil.Alignment.Geometry;
using Bentley.MicroStation.German;
using Bentley.MicroStation.DgnScript.Hosting.Elements;
using Bentley.MicroStation.DgnScript.Hosting.Private;
using Bentley.MicroStation.DgnScript.Hosting.Level;
using Bentley.MicroStation.DgnScript.Hosting.Color;
using Bentley.MicroStation.DgnScript.Hosting.Geometry;
using Bentley.MicroStation.SharedCell;
using Bentley.MicroStation.CustomElement;
using Bentley.MicroStation.DgnScript.Hosting.Font;
using Bentley.MicroStation.InteropServices;
using Bentley.Civil.Services.Generation;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.Interop.MicroStationDGN;
using Bentley.Civil.Services.Schema;
using Bentley.Civil.Description;
using Bentley.Civil.Services;
using Bentley.Civil.Interfaces;
using Bentley.Civil.MicroStation.Base;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public enum ComplexSubType
    {
        /// <summary>
        /// Line, Arc and Spiral each name a segment kind, and Other covers every remaining kind.
        /// </summary>
        Line = 0,
        Arc = 1,
        Spiral = 2,
        Other = 3,
    }

    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public enum ConcatLocation
    {
        /// <summary>
        /// Start is zero and End is one, since End takes the next implicit value.
        /// </summary>
        Start = 0,
        End,
    }
}
