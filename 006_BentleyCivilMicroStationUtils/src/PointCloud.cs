using Bentley.Civil;
using Bentley.Civil.Interfaces;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Civil.Alignment.Geometry;
using Bentley.Civil.Alignment;
using Bentley.MicroStation.DgnScript.Hosting.Geometry;
using Bentley.MicroStation.DgnScript.Hosting.Elements;
using Bentley.MicroStation.DgnScript.Hosting.Level;
using Bentley.MicroStation.DgnScript.Hosting.Color;
using Bentley.MicroStation.DgnScript.Hosting;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public class PointCloud
    {

    }
}
