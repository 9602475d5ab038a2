using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Bentley.GlobalPosition;
using Xunit;

namespace GlobalPosition.Tests
{
    /// <summary>The Garmin factory registers with the process's one manager once, as a host loading it does.</summary>
    public class GarminUSBTests
    {
        static readonly GarminUSBGPSFactory s_factory = new GarminUSBGPSFactory ();

        class Reporter : IGPSStatusReporter
        {
            public readonly List<string> Messages = new List<string> ();
            public void ShowStatus (string status) { lock (Messages) Messages.Add (status); }
        }

        /// <summary>A recorded record: the Int32 length, then the packet (12-byte header, then its data).</summary>
        public static void WritePacket (BinaryWriter writer, ushort id, byte[] data)
        {
            writer.Write (12 + data.Length);
            writer.Write (20);
            writer.Write ((int)id);
            writer.Write (data.Length);
            writer.Write (data);
        }

        public static byte[] Pvt (short fixType, double timeOfWeek, double latDegrees, double lonDegrees, float east, float north)
        {
            MemoryStream stream = new MemoryStream ();
            BinaryWriter w = new BinaryWriter (stream);
            w.Write (120.5f); w.Write (3f); w.Write (2f); w.Write (4f);
            w.Write (fixType);
            w.Write (timeOfWeek);
            w.Write (latDegrees * Math.PI / 180); w.Write (lonDegrees * Math.PI / 180);
            w.Write (east); w.Write (north); w.Write (0f);
            w.Write (-47.5f);
            w.Write ((short)18);
            w.Write (12418);    // days from 1989-12-31: 2023-12-31
            return stream.ToArray ();
        }

        public static void WriteTrack (string file)
        {
            using (BinaryWriter writer = new BinaryWriter (File.Create (file)))
            {
                byte[] satellites = new byte[84];
                satellites[0] = 7; BitConverter.GetBytes ((short)4550).CopyTo (satellites, 1); satellites[3] = 60; BitConverter.GetBytes ((ushort)210).CopyTo (satellites, 4); satellites[6] = 0x04;
                satellites[7] = 9; BitConverter.GetBytes ((short)3000).CopyTo (satellites, 8); satellites[10] = 15; BitConverter.GetBytes ((ushort)90).CopyTo (satellites, 11); satellites[13] = 0x00;
                WritePacket (writer, 114, satellites);
                WritePacket (writer, 51, Pvt (3, 36018, 47.5, 8.25, 3f, 4f));
                WritePacket (writer, 51, Pvt (5, 36019, 47.5001, 8.2501, -1f, 0f));
            }
        }

        [Fact]
        public void PlaybackTurnsRecordedPacketsIntoPositionReports ()
        {
            string file = Path.GetTempFileName ();
            WriteTrack (file);
            List<IGPSPosition> reports = new List<IGPSPosition> ();
            PositionReportHandler handler = (s, a) => { if (!a.Position.Synthesized) lock (reports) reports.Add (a.Position); };
            GPSManager.Instance.PositionReportAvailable += handler;
            IGPSDevice device = GPSManager.Instance.FindGPS (new[] { "GarminUSB", "FILE:" + file, "8" });
            try
            {
                Assert.IsType<GarminUSBPlaybackDevice> (device);
                device.StartTracking (1000, GPSManager.Instance);
                ((IGPSPlaybackDevice)device).Start ();
                for (int i = 0; i < 100 && reports.Count < 2; i++)
                    Thread.Sleep (50);
            }
            finally
            {
                GPSManager.Instance.PositionReportAvailable -= handler;
            }

            Assert.Equal (2, reports.Count);
            IGPSPosition first = reports[0];
            Assert.Equal (47.5, first.Latitude, 9);
            Assert.Equal (8.25, first.Longitude, 9);
            Assert.Equal (120.5, first.Elevation, 3);
            Assert.Equal (47.5, first.Height, 3);
            Assert.Equal (5.0, first.Velocity, 6);
            Assert.Equal (36.8699, first.Heading, 4);          // atan2 (east 3, north 4)
            Assert.Equal (FixType.Autonomous, first.FixType);
            Assert.Equal (3, first.FixDimension);
            Assert.Equal (new DateTime (2023, 12, 31, 10, 0, 0, DateTimeKind.Utc), first.UTCTime);
            Assert.Equal (new[] { 7 }, first.SatellitesUsed);
            Assert.Equal (2, first.SatellitesInView.Count);
            Assert.Equal (270.0, reports[1].Heading, 6);      // due west
            Assert.Equal (FixType.Differential, reports[1].FixType);
            Assert.Null (reports[1].SatellitesInView);
        }

        [Fact]
        public void LiveUSBWithNoDeviceSaysSoAndGivesNoDevice ()
        {
            Reporter reporter = new Reporter ();
            GPSManager.Instance.StatusReporter = reporter;
            try
            {
                Assert.Null (GPSManager.Instance.FindGPS (new[] { "GarminUSB" }));
                Assert.Equal (new[] { "NoGarminUSBDevice" }, reporter.Messages);
            }
            finally
            {
                GPSManager.Instance.StatusReporter = null;
            }
        }
    }
}
