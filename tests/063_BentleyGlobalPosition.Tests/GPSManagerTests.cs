using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.GlobalPosition;
using Xunit;

namespace GlobalPosition.Tests
{
    /// <summary>The manager is one per process: the NMEA factory registers with it once, as a host loading it does.</summary>
    public class GPSManagerTests
    {
        static readonly NMEAGPSFactory s_factory = new NMEAGPSFactory ();

        class Reporter : IGPSStatusReporter
        {
            public readonly List<string> Messages = new List<string> ();
            public void ShowStatus (string status) { lock (Messages) Messages.Add (status); }
        }

        internal static string Sentence (string body)
        {
            int sum = 0;
            foreach (char c in body.Substring (1))
                sum ^= c;
            return string.Format ("{0}*{1:X2}", body, sum);
        }

        static IEnumerable<string> Epoch (string time, string lat)
        {
            yield return Sentence ("$GPRMC," + time + ",A," + lat + ",N,01131.000,E,022.4,084.4,230324,003.1,W,A");
            yield return Sentence ("$GPGGA," + time + "," + lat + ",N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,");
            yield return Sentence ("$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1");
            yield return Sentence ("$GPGSV,1,1,02,04,120,45,40,05,200,30,35");
            yield return Sentence ("$GPVTG,084.4,T,087.5,M,022.4,N,041.5,K");
            yield return Sentence ("$GPGST," + time + ",1.5,2.0,1.0,90.0,0.8,0.9,1.7");
            yield return Sentence ("$GPZDA," + time + ",23,03,2024,00,00");
            yield return Sentence ("$PGRME,15.0,M,45.0,M,25.0,M");
        }

        /// <summary>The devices the manager tells of (DeviceChanged) while the action runs.</summary>
        static List<IGPSDevice> DeviceChanges (Action action)
        {
            List<IGPSDevice> changes = new List<IGPSDevice> ();
            DeviceChangeHandler handler = (s, a) => changes.Add (a.Device);
            GPSManager.Instance.GPSDeviceChanged += handler;
            try
            {
                action ();
            }
            finally
            {
                GPSManager.Instance.GPSDeviceChanged -= handler;
            }
            return changes;
        }

        [Fact]
        public void FindGPSPicksTheFactoryByDriverNamePrefixAndRaisesDeviceChanged ()
        {
            List<IGPSDevice> changes = DeviceChanges (() =>
            {
                string file = Path.GetTempFileName ();
                IGPSDevice device = GPSManager.Instance.FindGPS (new[] { "nmea", "FILE:" + file });
                Assert.IsType<NMEAGPSPlaybackDevice> (device);
                // No driver name: the arguments go whole to the default (saved or first) factory.
                Assert.IsType<NMEAGPSPlaybackDevice> (GPSManager.Instance.FindGPS (new[] { "FILE:" + file }));
                // A missing playback file: no device, and DeviceChanged still tells of it.
                Assert.Null (GPSManager.Instance.FindGPS (new[] { "NMEAGPS", "FILE:/nonexistent.nmea" }));
            });
            Assert.Equal (3, changes.Count);
            Assert.Null (changes[2]);
        }

        // Nothing listens for the type change: the device is restarted all the same.
        [Fact]
        public void ChangingTheGPSTypeRestartsTheDeviceWithNoTypeListener ()
        {
            Assert.Single (DeviceChanges (() => GPSManager.Instance.GetSettings ()[0]["GPSType"].IntValue = s_factory.DeviceId));
        }

        [Fact]
        public void NMEAPlaybackReportsPositionsFromChecksummedSentences ()
        {
            string file = Path.GetTempFileName ();
            List<string> lines = new List<string> ();
            lines.AddRange (Epoch ("123519.00", "4807.038"));
            lines.Add ("$GPGGA,123519.50,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*00");   // bad checksum: dropped
            lines.AddRange (Epoch ("123520.00", "4807.098"));
            lines.AddRange (Epoch ("123521.00", "4807.158"));
            File.WriteAllLines (file, lines);

            List<IGPSPosition> reports = new List<IGPSPosition> ();
            List<string> raw = new List<string> ();
            PositionReportHandler handler = (s, a) => { if (!a.Position.Synthesized) lock (reports) reports.Add (a.Position); };
            GPSManager.Instance.PositionReportAvailable += handler;
            IGPSDevice device = GPSManager.Instance.FindGPS (new[] { "NMEA", "FILE:" + file, "4" });
            try
            {
                device.RawGPSDataAvailable += (s, a) => { lock (raw) raw.Add (a.StringData); };
                device.StartTracking (1000, GPSManager.Instance);
                ((IGPSPlaybackDevice)device).Start ();
                for (int i = 0; i < 100 && reports.Count < 2; i++)
                    Thread.Sleep (50);
            }
            finally
            {
                GPSManager.Instance.PositionReportAvailable -= handler;
            }

            Assert.True (reports.Count >= 2, "reports: " + reports.Count);
            // The first pair only shows which sentence ends a reading: reports start with the second.
            IGPSPosition position = reports[0];
            Assert.Equal (48.1183, position.Latitude, 4);
            Assert.Equal (11.516667, position.Longitude, 5);
            Assert.Equal (545.4, position.Elevation, 3);
            Assert.Equal (22.4 * 0.5144444444444445, position.Velocity, 6);
            Assert.Equal (FixType.Autonomous, position.FixType);
            Assert.Equal (3, position.FixDimension);
            Assert.Equal (new[] { 4, 5, 9, 12, 24 }, position.SatellitesUsed);
            Assert.Equal (2, position.SatellitesInView.Count);
            Assert.Equal (new DateTime (2024, 3, 23, 12, 35, 20, DateTimeKind.Utc), position.UTCTime);
            Assert.NotNull (GPSManager.Instance.LatestPosition);
            Assert.DoesNotContain (raw, r => r.EndsWith ("*00"));
        }

        // An RMC without speed leaves it to the VTG, whose speed is in knots: the report has it in m/s.
        [Fact]
        public void NMEAPlaybackTakesTheVTGSpeedInKnots ()
        {
            string file = Path.GetTempFileName ();
            File.WriteAllLines (file, Epoch ("123519.00", "4807.038").Concat (Epoch ("123520.00", "4807.098")).Concat (Epoch ("123521.00", "4807.158"))
                .Select (l => l.StartsWith ("$GPRMC") ? Sentence (l.Substring (0, l.IndexOf ('*')).Replace (",E,022.4,", ",E,,")) : l));

            List<IGPSPosition> reports = new List<IGPSPosition> ();
            PositionReportHandler handler = (s, a) => { if (!a.Position.Synthesized) lock (reports) reports.Add (a.Position); };
            GPSManager.Instance.PositionReportAvailable += handler;
            try
            {
                IGPSDevice device = GPSManager.Instance.FindGPS (new[] { "NMEA", "FILE:" + file, "4" });
                device.StartTracking (1000, GPSManager.Instance);
                ((IGPSPlaybackDevice)device).Start ();
                for (int i = 0; i < 100 && reports.Count < 1; i++)
                    Thread.Sleep (50);
            }
            finally
            {
                GPSManager.Instance.PositionReportAvailable -= handler;
            }

            Assert.NotEmpty (reports);
            Assert.Equal (22.4 * 0.5144444444444445, reports[0].Velocity, 6);
        }

        [Fact]
        public void SettingsAreWrittenToTheUserDataFolderAndReadBack ()
        {
            ECSchema schema = new ECSchema ("TestSettingsSchema", 1, 0, "Test");
            ECClass settingsClass = new ECClass ("TestSettings");
            settingsClass.Add (new ECProperty ("PortNum", Bentley.ECObjects.ECObjects.IntegerType));
            settingsClass.Add (new ECProperty ("PlaybackFile", Bentley.ECObjects.ECObjects.StringType));
            schema.AddClass (settingsClass);
            string name = "GPSSettingsIOTest" + Guid.NewGuid ().ToString ("N");
            GPSSettingsIO io = new GPSSettingsIO (name, schema);
            Assert.Null (io.ReadSettings ());

            IECInstance settings = settingsClass.CreateInstance ();
            settings["PortNum"].IntValue = 7;
            settings["PlaybackFile"].StringValue = "track.nmea";
            io.WriteSettings (settings);
            string path = Path.Combine (Bentley.General.Switchboard.StandardFileLocations.LocalUserApplicationDataPath, name);
            try
            {
                Assert.True (File.Exists (path));
                IECInstance read = io.ReadSettings ();
                Assert.Equal (7, read["PortNum"].IntValue);
                Assert.Equal ("track.nmea", read["PlaybackFile"].StringValue);
            }
            finally
            {
                File.Delete (path);
            }
        }
    }
}
