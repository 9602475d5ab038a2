using Bentley.Civil;
using Bentley.Civil.Interfaces;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Civil.Alignment.Geometry;
using Bentley.Civil.Alignment;
using Bentley.Civil.MicroStation.Utils;
using Bentley.MicroStation.DgnScript.Hosting.Data;
using Bentley.MicroStation.DgnScript.Hosting.Geometry;
using Bentley.MicroStation.DgnScript.Hosting.Interfaces;
using Bentley.MicroStation.DgnScript.Hosting.Elements;
using Bentley.MicroStation.DgnScript.Hosting.Level;
using Bentley.MicroStation.DgnScript.Hosting.Color;
using Bentley.MicroStation.DgnScript.Hosting.Font;
using Bentley.MicroStation.InteropServices;
using Bentley.Civil.Services;
using Bentley.Service.Framework;
using Bentley.Civil.Description;
using Bentley.Civil.Services.Generation;
using Bentley.Civil.Services.Schema;
using Bentley.Civil.MicroStation.Base;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public class TempPointAnnotation
    {
       
    }
}
