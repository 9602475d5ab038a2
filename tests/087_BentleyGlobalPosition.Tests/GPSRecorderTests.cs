using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Bentley.GlobalPosition;
using Xunit;

namespace GlobalPosition.Tests
{
    public class GPSRecorderTests
    {
        static string Run (params string[] args)
        {
            string exe = typeof (GPSRecorder).Assembly.Location;
            ProcessStartInfo start = new ProcessStartInfo ("mono", "\"" + exe + "\" " + string.Join (" ", args)) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start (start))
            {
                string output = process.StandardOutput.ReadToEnd ();
                Assert.True (process.WaitForExit (30000));
                Assert.Equal (0, process.ExitCode);
                return output;
            }
        }

        [Fact]
        public void HeadlessRecorderShowsUsageOrReportsTheMissingDevice ()
        {
            Assert.StartsWith ("Usage GPSRecord OutputFileName NMEA|GarminUSB", Run ("-h"));
            string output = Run (Path.Combine (Path.GetTempPath (), "out.gusb"), "GarminUSB", "-nographics");
            Assert.Equal (new[] { "NoGarminUSBDevice", "GPS not found" }, output.Split (new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void RecordsBinaryPacketsAsLengthPrefixedRecordsWithPauseAndResume ()
        {
            string track = Path.GetTempFileName ();
            GarminUSBTests.WriteTrack (track);
            new GarminUSBGPSFactory ();
            string output = Path.GetTempFileName ();
            GPSRecorder recorder = new GPSRecorder (new[] { output, "GarminUSB", "FILE:" + track, "8" });
            Assert.True (recorder.StartRecordingFromUI (output, new RecordingForm (recorder)));
            IGPSPlaybackDevice device = (IGPSPlaybackDevice)GPSManager.Instance.ActiveGPS;
            device.Start ();
            Thread.Sleep (1500);
            recorder.WritePauseRecord (new DateTime (2023, 12, 31, 10, 0, 1, DateTimeKind.Utc));
            recorder.PauseRecordingFromUI ();
            recorder.ResumeRecordingFromUI ();
            recorder.WriteResumeRecord (new DateTime (2023, 12, 31, 10, 0, 5, DateTimeKind.Utc));
            recorder.StopRecordingFromUI ();

            using (BinaryReader reader = new BinaryReader (File.OpenRead (output)))
            {
                int[] ids = new int[5];
                int count = 0;
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    byte[] record = reader.ReadBytes (reader.ReadInt32 ());
                    ids[count++] = BitConverter.ToUInt16 (record, 4);
                }
                Assert.Equal (new[] { 114, 51, 51, 0x50, 0x52 }, ids);
            }
        }

        [Fact]
        public void RecordingAgainAfterStopWritesEachPacketOnce ()
        {
            string track = Path.GetTempFileName ();
            GarminUSBTests.WriteTrack (track);
            new GarminUSBGPSFactory ();
            string first = Path.GetTempFileName (), second = Path.GetTempFileName ();
            GPSRecorder recorder = new GPSRecorder (new[] { first, "GarminUSB", "FILE:" + track, "8" });
            RecordingForm form = new RecordingForm (recorder);
            Assert.True (recorder.StartRecordingFromUI (first, form));
            recorder.StopRecordingFromUI ();
            Assert.True (recorder.StartRecordingFromUI (second, form));
            ((IGPSPlaybackDevice)GPSManager.Instance.ActiveGPS).Start ();
            Thread.Sleep (1500);
            recorder.StopRecordingFromUI ();

            using (BinaryReader reader = new BinaryReader (File.OpenRead (second)))
            {
                int count = 0;
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    reader.ReadBytes (reader.ReadInt32 ());
                    count++;
                }
                Assert.Equal (3, count);
            }
        }
    }
}
