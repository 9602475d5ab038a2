using System.Windows.Forms;
using System.Drawing;
using Bentley.Windowing.Docking;
using Bentley.Windowing;

namespace Bentley.MicroStation.WinForms.Docking
{
	/// <summary>
	/// UStationLoader provides Windowing Architecture support for MicroStation.
	/// </summary>
	public class UStationLoader : ICadLoader
	{
		/// <summary>
		/// Initialize UStationLoader
		/// </summary>
		public UStationLoader()
		{
            // Runs for every loader instance. The native window layer is initialized before any
            // zone or form from this loader is created. The argument names the managed window
            // manager to the native side.
            MicrostationNativeWindow.mdlNativeWindow_initialize("Bentley.Windowing.WindowManager");
		}

		#region ICadLoader Members
		/// <summary>
		/// Return MicroStation-specific zone.
		/// </summary>
		public ZoneCadBase GetCadZone(WindowManager manager, CadZoneLocation dockLocation)
		{
			// Primary zones get an empty name. The extra zones use distinct names with a "_2"
			// suffix so they can be told apart from these.
			return new ZoneUStation(manager, "", dockLocation);
		}

		/// <summary>
		/// Dual Monitor support for MicroStation.
		/// </summary>
		public ZoneCollection GetExtraZones(WindowManager manager)
		{
			// Stays null, not an empty collection, when the host shows only one main window, so
			// callers must handle null.
			ZoneCollection zones = null;
			if (MicrostationNativeWindow.mdlNativeWindow_isTwoApplicationWindows() != 0)
			{
				zones = new ZoneCollection();
				// One zone for each edge of the second main window, named to match its location.
				zones.Add(new ZoneUStation(manager, "Top_2", CadZoneLocation.TopCadZone));
				zones.Add(new ZoneUStation(manager, "Bottom_2", CadZoneLocation.BottomCadZone));
				zones.Add(new ZoneUStation(manager, "Left_2", CadZoneLocation.LeftCadZone));
				zones.Add(new ZoneUStation(manager, "Right_2", CadZoneLocation.RightCadZone));
			}
			return zones;
		}

		/// <summary>
		/// MicroStation-specific floating form that translates the Point, size and contents of the proposed
		/// floating form into the native MicroStation bounding coordinates.
		/// </summary>
		public Form GetCadForm(Zone contentZone, Rectangle approxBounds, bool contentBounds, bool mustUseBounds)
		{
            // The bounds and both flags are passed through unchanged. The conversion into host
            // coordinates happens in MicroStationFloatingHost.
            return new MicroStationFloatingHost(contentZone, approxBounds, contentBounds, mustUseBounds);
		}
		#endregion
	}
}
