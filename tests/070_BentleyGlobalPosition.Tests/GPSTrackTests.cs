using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Bentley.GeoCoordinates;
using Bentley.Geometry;
using Bentley.GlobalPosition;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.CadInputQueue;
using Bentley.Internal.MicroStation.Elements;
using Xunit;

namespace GlobalPosition.GPSTrack.Tests
{
    /// <summary>
    /// The add-in loaded by the host's core in this process, its keyins run on a window thread as the host's keyin
    /// field runs them. The device is NMEA playback of a file the fixture writes: a square walked ten times.
    /// </summary>
    public class GPSTrackFixture
    {
        private readonly Control m_pump;
        private readonly StringWriter m_output = new StringWriter ();

        public GPSTrackFixture ()
        {
            Environment.SetEnvironmentVariable ("XDG_DATA_HOME", Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "gpstrack" + Guid.NewGuid ().ToString ("N"))).FullName);
            Console.SetOut (TextWriter.Synchronized (m_output));
            ManualResetEvent ready = new ManualResetEvent (false);
            Control pump = null;
            Thread thread = new Thread (() =>
            {
                pump = new Control ();
                pump.CreateControl ();
                ready.Set ();
                Application.Run ();
            });
            thread.IsBackground = true;
            thread.SetApartmentState (ApartmentState.STA);
            thread.Start ();
            ready.WaitOne ();
            m_pump = pump;

            PlaybackFile = Path.Combine (Path.GetTempPath (), "gpstrack" + Guid.NewGuid ().ToString ("N") + ".nmea");
            File.WriteAllLines (PlaybackFile, Walk ());
            Run (() =>
            {
                HostSession.DefineConfigurationVariable ("MS_GPSDEVICES", "Bentley.GlobalPosition.dll");
                HostSession.LoadAddIn (typeof (GCSAddIn).Assembly.Location);
                HostSession.LoadAddIn (typeof (GPSAddIn).Assembly.Location);
                HostSession.ProcessKeyin ("geocoordinate assign noquery UTM84-32N");
                HostSession.ProcessKeyin ("gps start");
                // The device chosen, as the settings pane chooses it, and tracked by the manager as the start keyin does.
                GPSManager.Instance.FindGPS (new[] { "NMEA", "FILE:" + PlaybackFile, "4" }).StartTracking (1000, GPSManager.Instance);
            });
        }

        public string PlaybackFile { get; private set; }

        /// <summary>Runs the action on the window thread.</summary>
        public void Run (Action action)
        {
            m_pump.Invoke (action);
        }

        /// <summary>The output of the keyins (the message center's and the host's lines).</summary>
        public string Keyin (params string[] keyins)
        {
            int start = m_output.GetStringBuilder ().Length;
            Run (() => { foreach (string keyin in keyins) HostSession.ProcessKeyin (keyin); });
            lock (m_output)
                return m_output.GetStringBuilder ().ToString (start, m_output.GetStringBuilder ().Length - start);
        }

        /// <summary>Waits (at most 20 s) until the condition, checked on the window thread, holds.</summary>
        public bool WaitFor (Func<bool> condition)
        {
            for (int i = 0; i < 400; i++)
            {
                bool met = false;
                Run (() => met = condition ());
                if (met)
                    return true;
                Thread.Sleep (50);
            }
            return false;
        }

        internal static string Sentence (string body)
        {
            int sum = 0;
            foreach (char c in body.Substring (1))
                sum ^= c;
            return string.Format ("{0}*{1:X2}", body, sum);
        }

        /// <summary>A reading a second: 10 north, 10 east, 10 south, 10 west, 18.5 m a step, ten times.</summary>
        private static IEnumerable<string> Walk ()
        {
            double lat = 4807.0, lon = 1131.0;
            for (int i = 0; i < 400; i++)
            {
                int leg = (i / 10) % 4;
                lat += 0 == leg ? 0.01 : 2 == leg ? -0.01 : 0.0;
                lon += 1 == leg ? 0.015 : 3 == leg ? -0.015 : 0.0;
                TimeSpan t = new TimeSpan (12, 0, 0).Add (TimeSpan.FromSeconds (i));
                string time = string.Format ("{0:00}{1:00}{2:00}.00", t.Hours, t.Minutes, t.Seconds);
                string position = string.Format (System.Globalization.CultureInfo.InvariantCulture, "{0:0000.0000},N,{1:00000.0000},E", lat, lon);
                yield return Sentence ("$GPRMC," + time + ",A," + position + ",002.4,000.0,230324,003.1,W,A");
                yield return Sentence ("$GPGGA," + time + "," + position + ",1,08,0.9,545.4,M,46.9,M,,");
                yield return Sentence ("$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1");
            }
        }
    }

    public class GPSTrackTests : IClassFixture<GPSTrackFixture>
    {
        private readonly GPSTrackFixture m_host;

        public GPSTrackTests (GPSTrackFixture host)
        {
            m_host = host;
            // The dialog's play button starts the playback (and tracking) once.
            m_host.Run (() =>
            {
                GPSForm form = GPSForm.GetInstance (false);
                if (null == form || !form.Visible)
                    m_host.Keyin ("gps dialog");
                ToolStripItem play = Buttons ().FirstOrDefault (b => "GPSPlay" == b.ImageKey);
                if (null != play && play.Visible)
                    play.PerformClick ();
            });
        }

        private static IEnumerable<ToolStripItem> Buttons ()
        {
            return GPSForm.GetInstance (false).Controls.OfType<ToolStrip> ().Single ().Items.Cast<ToolStripItem> ();
        }

        /// <summary>The design point of a GPS position: UTM 32N in meters, 1000 units of resolution a meter.</summary>
        private static DPoint3d Expected (IGPSPosition position)
        {
            DPoint3d cartesian = new DPoint3d ();
            GeoPoint latLong = new GeoPoint ();
            latLong.Init (position.Longitude, position.Latitude, 0.0);
            new BaseGeoCoordinateSystem ("EPSG:32632").CartesianFromLatLong (ref cartesian, ref latLong);
            return new DPoint3d (cartesian.x * 1000.0, cartesian.y * 1000.0, 0.0);
        }

        private void WaitForPosition ()
        {
            Assert.True (m_host.WaitFor (() => !m_host.Keyin ("gps datapoint").Contains ("Error:")), "no GPS position");
        }

        [Fact]
        public void StartLoadsTheListedDevicesAndShowsTheirStatus ()
        {
            string home = Directory.CreateDirectory (Path.Combine (Path.GetTempPath (), "gpsstart" + Guid.NewGuid ().ToString ("N"))).FullName;
            string bin = Path.GetDirectoryName (typeof (GPSAddIn).Assembly.Location);
            while (!File.Exists (Path.Combine (bin, "Directory.Build.props")) || File.Exists (Path.Combine (bin, "..", "Directory.Build.props")))
                bin = Path.GetDirectoryName (bin.TrimEnd ('/'));
            ProcessStartInfo start = new ProcessStartInfo ("mono", "Host.exe -n -k \"gps start\" -k \"gps start\" -k \"gps restart\"")
            {
                WorkingDirectory = Path.Combine (bin, "bin"),
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["XDG_DATA_HOME"] = home;
            string output;
            using (Process host = Process.Start (start))
            {
                host.StandardInput.Close ();
                output = host.StandardOutput.ReadToEnd ();
                host.WaitForExit ();
            }
            Assert.Contains ("Loaded GPSTRACK", output);
            // The NMEA device of the listed library opens its port, once for the start (a second start does nothing)
            // and once more for the restart.
            Assert.Equal (2, output.Split ('\n').Count (l => l.StartsWith ("Status: OpeningNMEA")));
        }

        [Fact]
        public void TrackTurnsTrackingOnAndStopTrackOff ()
        {
            string output = m_host.Keyin ("gps stoptrack", "gps datapoint", "gps track");
            Assert.Contains ("Status: GPS tracking off", output);
            Assert.Contains ("Error: No GPS position to use", output);
            Assert.Contains ("Status: GPS tracking on", output);
            WaitForPosition ();
            m_host.Run (() => Assert.True (((ToolStripButton)Buttons ().Single (b => "GPSTrack" == b.ImageKey)).Checked));
        }

        [Fact]
        public void DataPointGoesInAtTheGPSPositionInTheDesign ()
        {
            m_host.Keyin ("gps track");
            WaitForPosition ();
            IGPSPosition position = null;
            string output = null;
            m_host.Run (() => { output = m_host.Keyin ("gps datapoint"); position = GPSManager.Instance.LatestPosition; });
            DPoint3d expected = Expected (position), point = CadInput.LastDataPoint.Value;
            Assert.Contains ("(view 1)", output);
            // The playback goes on: the point is the position of this reading or the one before (18.5 m a step).
            Assert.InRange (Math.Sqrt ((point.x - expected.x) * (point.x - expected.x) + (point.y - expected.y) * (point.y - expected.y)), 0.0, 25000.0);
            Assert.Equal (0.0, point.z);
        }

        [Fact]
        public void CenterViewCentresViewOneOnTheGPSPosition ()
        {
            m_host.Keyin ("gps track");
            WaitForPosition ();
            IGPSPosition position = null;
            string output = null;
            m_host.Run (() => { output = m_host.Keyin ("gps centerview"); position = GPSManager.Instance.LatestPosition; });
            DPoint3d expected = Expected (position), center = DesignView.Get (1).Center;
            Assert.Contains ("View 1 centre: ", output);
            Assert.InRange (Math.Sqrt ((center.x - expected.x) * (center.x - expected.x) + (center.y - expected.y) * (center.y - expected.y)), 0.0, 25000.0);
        }

        [Fact]
        public void TrailingDrawsTheTrailAsALineStringTurningAtTheCorners ()
        {
            m_host.Keyin ("gps track", "gps trailing enable");
            Func<Element> trail = () => ModelReference.Active.Elements.LastOrDefault (e => Element.ElementType.LINE_STRING == e.Type);
            Assert.True (m_host.WaitFor (() => null != trail () && trail ().Points.Count >= 3), "no trail");
            m_host.Run (() => Assert.True (((ToolStripButton)Buttons ().Single (b => "GPSTrail" == b.ImageKey)).Checked));
            List<DPoint3d> points = null;
            m_host.Run (() => { m_host.Keyin ("gps trailing disable"); points = trail ().Points.ToList (); });
            // Straight on the end moves; a vertex is added only where the walk turns (a right angle).
            DPoint3d a = points[points.Count - 3], b = points[points.Count - 2], c = points[points.Count - 1];
            double turn = Math.Abs (Math.Atan2 ((b.x - a.x) * (c.y - b.y) - (b.y - a.y) * (c.x - b.x), (b.x - a.x) * (c.x - b.x) + (b.y - a.y) * (c.y - b.y))) * 180.0 / Math.PI;
            Assert.InRange (turn, 80.0, 100.0);
            Thread.Sleep (1000);
            m_host.Run (() => Assert.Equal (points.Count, trail ().Points.Count));
        }

        [Fact]
        public void DialogShowsThePlaybackButtonsOfThePlaybackDevice ()
        {
            m_host.Run (() =>
            {
                GPSForm form = GPSForm.GetInstance (false);
                Assert.True (form.Visible);
                Assert.Equal ("GPSDialog", form.Text);
                Assert.True (Buttons ().Single (b => "GPSGoToStart" == b.ImageKey).Visible);
                Assert.True (Buttons ().Single (b => "GPSPause" == b.ImageKey).Visible);
            });
        }

        [Fact]
        public void LatLongGivesADesignPointOnlyWhenTheModelHasACoordinateSystem ()
        {
            m_host.Run (() =>
            {
                GeoPoint latLong = new GeoPoint ();
                latLong.Init (11.5, 48.1, 545.4);
                DPoint3d point;
                Assert.Equal (0, new GeoTransformer ().CartesianFromLatLong (out point, latLong));
                DPoint3d expected = new DPoint3d ();
                new BaseGeoCoordinateSystem ("EPSG:32632").CartesianFromLatLong (ref expected, ref latLong);
                Assert.Equal (expected.x * 1000.0, point.x, 3);
                Assert.Equal (expected.y * 1000.0, point.y, 3);

                ModelReference active = ModelReference.Active;
                ModelReference.Active = new ModelReference ("NoCoordinates");
                try
                {
                    Assert.Equal (-1, new GeoTransformer ().CartesianFromLatLong (out point, latLong));
                    Assert.Equal (new DPoint3d (0, 0, 0), point);
                }
                finally
                {
                    ModelReference.Active = active;
                }
            });
        }
    }
}
