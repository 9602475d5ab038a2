using Bentley.MicroStation.DgnScript.Hosting.Elements;
using Bentley.MicroStation.DgnScript.Hosting.Level;
using Bentley.MicroStation.DgnScript.Hosting.Color;
using Bentley.MicroStation.SharedCell;
using Bentley.MicroStation.DgnScript.Hosting.Geometry;
using Bentley.Civil.Alignment.Geometry;
using Bentley.MicroStation.CustomElement;
using Bentley.MicroStation.InteropServices;
using Bentley.GPC.Administrator.Services.Interfaces;
using Bentley.Civil.Objects;
using Bentley.MicroStation.DgnScript.Hosting.Font;

namespace Bentley.Civil.MicroStation.Utils
{
}
