using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.MicroStation.WinForms.Docking;
using Bentley.Windowing;
using Bentley.Windowing.Docking;
using Xunit;

namespace Docking.Tests
{
    public class LoaderTests
    {
        /// <summary>The host docks (dock code 1 to 4) or undocks (0) a host window, through the part's own import.</summary>
        private static int DockWindow (IntPtr window, int dock)
        {
            Type native = typeof (UStationLoader).Assembly.GetType ("Bentley.MicroStation.WinForms.Docking.MicrostationNativeWindow");
            MethodInfo dockWindow = native.GetMethod ("mdlWindow_dockWindow", BindingFlags.Static | BindingFlags.NonPublic);
            return (int)dockWindow.Invoke (null, new object[] { window, Enum.ToObject (dockWindow.GetParameters ()[1].ParameterType, dock), 1 });
        }

        private static IntPtr HostWindow (Zone zone)
        {
            return (IntPtr)zone.GetType ().GetField ("m_pParent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (zone);
        }

        [Fact]
        public void CadZonesTakeAHostWindowPerEdgeThatRefusesToUndock ()
        {
            WindowManager manager = WindowManager.GetForMicroStation ();
            UStationLoader loader = new UStationLoader ();
            Assert.Null (loader.GetExtraZones (manager));

            ZoneCadBase top = loader.GetCadZone (manager, CadZoneLocation.TopCadZone);
            IntPtr window = HostWindow (top);
            Assert.Equal (4013, Marshal.ReadInt32 (window, 0));
            Assert.Equal (3, Marshal.ReadInt32 (window, 8));
            Assert.Equal (1022, top.Width);
            Assert.NotEqual (0, DockWindow (window, 0));
            Assert.Equal (3, Marshal.ReadInt32 (window, 8));

            Environment.SetEnvironmentVariable ("HOST_APPLICATION_WINDOWS", "2");
            try
            {
                ZoneCollection extra = loader.GetExtraZones (manager);
                Assert.Equal (4, extra.Count);
                Assert.Equal (4023, Marshal.ReadInt32 (HostWindow (extra[0]), 0));
                Assert.Equal (1, Marshal.ReadInt32 (HostWindow (extra[0]), 4));
                Assert.NotNull (new MicroStationWindowLoader ().GetExtraCadWindow (manager));
            }
            finally
            {
                Environment.SetEnvironmentVariable ("HOST_APPLICATION_WINDOWS", null);
            }
        }

        [Fact]
        public void CadWindowFillsTheViewAreaAndFloatingFormsHoldTheirZone ()
        {
            WindowManager manager = WindowManager.GetForMicroStation ();
            MicroStationWindowLoader loader = new MicroStationWindowLoader ();
            ZoneCadWindow cadWindow = loader.GetCadWindow (manager);
            Assert.Equal (new Size (1024, 768), cadWindow.Size);
            Assert.Equal ("FillControl:0", cadWindow.FillControl.Name);
            Assert.Null (loader.GetExtraCadWindow (manager));

            Control content = new Label { Size = new Size (200, 100) };
            WindowContent wc = manager.DockPanel (content, "Probe", "Probe", DockLocation.Floating);
            MicroStationFloatingHost host = Assert.IsType<MicroStationFloatingHost> (content.FindForm ());
            Assert.Equal (new Size (200, 100), host.ClientSize);
            Assert.Same (ZoneContent.FindZoneContent (content), host.Zone);

            Form placed = new UStationLoader ().GetCadForm (new ZoneCadBase (manager, "", CadZoneLocation.Content), new Rectangle (40, 50, 300, 200), false, true);
            Assert.Equal (new Rectangle (40, 50, 300, 200), placed.Bounds);
            host.Close ();
        }
    }
}
