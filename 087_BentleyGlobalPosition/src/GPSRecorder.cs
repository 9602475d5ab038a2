using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Resources;
using System.Threading;

namespace Bentley.GlobalPosition
{
    /// <summary>
    /// This class is responsible for recording live GPS data into a user-selected file.
    /// Embedded resources in this assembly are used for icons and text
    /// Normally, the user interface is a simple form containing some buttons, such as Start Recording
    /// and Stop Recording. However, if this executable is started from the command line with the -nogG
    /// argument, or the comand line contains only one argument (the file to hold the captured data)
    /// no user interface is shown, recording goes to teh named file, and ends when this process is
    /// terminated. This mode is provided to support the collection of test data without interactivity.
    /// </summary>
    public class GPSRecorder
    {

        private const int REPORT_INCREMENT = 100;

        private string m_fileName;
        bool m_noUserInterface;

        private FileStream m_fileStream;                // Active file for recording raw GPS data
        private BinaryWriter m_binaryWriter;            // Writes binary blobs to active file;
        private StreamWriter m_streamWriter;            // Writes text strings to active file;

        private RecordingState m_recordingState;
        private int m_recordCount;
        private string m_recordCountFormatString;

        [DllImport("kernel32.dll")]
        private static extern IntPtr SetUnhandledExceptionFilter(IntPtr newHandler);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="args">Arguments from the WinMain function</param>
        public GPSRecorder(string[] args)
        {
            // args[0] is always taken as the output file name, even when it is a switch. With no
            // arguments m_fileName stays null, which StartNoUI would pass straight to FileStream.
            if (args.Length > 0)
            {
                m_fileName = args[0];
            }
            // The GPS is looked up only when at least a device type follows the file name. With a
            // single argument ActiveGPS stays as GPSManager left it, and the headless switch can
            // never be set.
            if (args.Length > 1)
            {
                foreach (string arg in args)
                {
                    // Any argument beginning with "-nog" selects headless mode, so "-nographics"
                    // and "-nogG" both match. The switch is also passed on to FindGPS inside
                    // realArgs.
                    if (arg.StartsWith ("-nog"))
                    {
                        m_noUserInterface = true;
                    }
                }
                // Everything after the file name is handed to FindGPS, e.g.
                // {"out.dat","NMEA","COM3","4800"} becomes {"NMEA","COM3","4800"}.
                string [] realArgs = new string [args.Length - 1];
                Array.Copy (args, 1, realArgs, 0, args.Length - 1);
                GPSManager.Instance.FindGPS(realArgs);
            }
        }

        /// <summary>
        /// Start a pass that collects the GPS raw data non-interactively: no user input needed and no windows
        /// used for output.
        /// This executable was launched from the command line so that data collection can take place without
        /// the possibility of direct user interaction. It was called with the -nogG argument so we
        /// are not pulling up the normal user interface and this method is called instead of <see cref="StartUI"/></br>
        /// No user interface is shown. Data is captured into the file that survived from the command line until it is forcefully terminated.
        /// </summary>
        public void StartNoUI()
        {
            IGPSDevice device = GPSManager.Instance.ActiveGPS;
            if (null == device)
            {
                Console.WriteLine("GPS not found");
                return;
            }

            // FileMode.Create truncates any existing file of this name. Unlike the UI path, an
            // open failure here propagates to the catch in Main.
            m_fileStream = new FileStream(m_fileName, FileMode.Create);
            device.StartTracking(1000, GPSManager.Instance);
            // Tracking starts before the handler is attached, so data raised in between is not
            // captured. The recording state is also set only afterwards, and CaptureRawGPSData
            // drops anything that arrives before Recording.
            device.RawGPSDataAvailable += new RawGPSDataHandler(this.CaptureRawGPSData);
            GPSManager.Instance.PositionReportAvailable += new PositionReportHandler(ShowPositionReport);
            m_recordingState = RecordingState.Recording;

            // Headless mode keeps the process alive here so the tracking callbacks keep writing.
            // The sleep is about 10,000 seconds, roughly 2.8 hours, after which the method returns
            // and Main exits with 0.
            Thread.Sleep(10000000);
        }

        /// <summary>
        /// Get the current state of recording (paused, recording or not recording)</summary>
        /// </summary>
        internal RecordingState RecordingState
        {
            get { return m_recordingState; }
        }

        /// <summary>
        /// Starts a GPS position data capture pass. Called from a user interface triggered by a button click.
        /// After this point, raw GPS data is collected until <see cref="StopRecordingFromUI"/> is called</summary>,
        /// or <see cref="RecordingState"/> is set to NotRecording.
        /// </summary>
        /// <param name="fileName">Output file name</param>
        /// <param name="form">Return forms parent, used for error reporting</param>
        /// <returns>true if successful, false if there was a problem</returns>
        public bool StartRecordingFromUI(string fileName, RecordingForm form)
        {
            IGPSDevice device = GPSManager.Instance.ActiveGPS;

            // Set up the recording dialog's format string for reporting how many records we've seen. It is localized
            // if there is a resource manager connected that has "RecordCountFormatString" in its resource collection
            m_recordCountFormatString = form.GetLocalizedString("RecordCountFormatString");

            // If no GPS is connected, tell the user
            if (null == device)
            {
                MessageBox.Show(form, form.GetLocalizedString("NoGPSDevice"), form.GetLocalizedString("NoGPSDeviceTitle"), MessageBoxButtons.OK);
                return false;
            }
            try
            {
                // A failed open leaves the earlier state untouched and returns false after showing
                // the exception message.
                m_fileStream = new FileStream(fileName, FileMode.Create);
            }
            catch (Exception e)
            {
                MessageBox.Show(form, e.Message, form.GetLocalizedString("ProblemOpeningTitle"), MessageBoxButtons.OK);
                return false;
            }
            m_fileName = fileName;
            m_recordingState = RecordingState.Recording;
            m_recordCount = 0;
            // The state and the counter are reset before tracking starts, so the first callback is
            // already recorded and counted from 1.
            device.StartTracking(1000, GPSManager.Instance);
            // Any handler left from an earlier start is removed first, so repeated start/stop
            // cycles on the same device deliver each record once.
            device.RawGPSDataAvailable -= new RawGPSDataHandler(this.CaptureRawGPSData);
            device.RawGPSDataAvailable += new RawGPSDataHandler(this.CaptureRawGPSData);
            return true;
        }

        /// <summary>
        /// Pauses the raw data capture. No more data will be written to the capture file until <see cref="ResumeRecordingFromUI()"/> is called.</summary>
        /// This is only valid if we are currently recording, otherwise called from a dialog <see cref="GPSRecordForm.PauseResumeButton_Click"/>.
        /// </summary>
        public bool PauseRecordingFromUI ()
        {
            if (RecordingState.Recording == m_recordingState)
            {
                m_recordingState = RecordingState.Paused;
            }
            return true;
        }

        /// <summary>
        /// Resumes the raw data capture. The state is changed to Recording so <see cref="CaptureRawGPSData"/> will allow capture.
        /// State must have been in Paused state, otherwise this function does nothing. This is called from a dialog <see cref="GPSRecordForm.PauseResumeButton_Click"/>.
        /// /// </summary>
        public bool ResumeRecordingFromUI ()
        {
            if (RecordingState.Paused == m_recordingState)
            {
                m_recordingState = RecordingState.Recording;
            }
            return true;
        }

        /// <summary>
        /// Ask the GPSDevice for a pause record and write it.
        /// </summary>
        /// <param name="utcTime">UTC time of occurrence, derived from system clock if not available from device.</param>
        public void WritePauseRecord (DateTime utcTime)
        {
            IGPSDevice device = GPSManager.Instance.ActiveGPS;
            byte [] data;
            string s;
            // The device chooses the record form. A non-null string wins over bytes, and a false
            // return writes nothing.
            if (device.FormatPauseRecord (out s, out data, utcTime))
            {
                if (null != s)
                {
                    // m_streamWriter and m_binaryWriter are created lazily by CaptureRawGPSData,
                    // so the matching writer must already exist when this record is written.
                    m_streamWriter.WriteLine (s);
                    m_streamWriter.Flush ();
                }
                else if (null != data)
                {
                    // Binary records are length-prefixed with a 4-byte Int32 to match the framing
                    // in CaptureRawGPSData. For example, 12 bytes of data produce 16 bytes in the
                    // file.
                    m_binaryWriter.Write (data.Length);
                    m_binaryWriter.Write (data);
                    m_binaryWriter.Flush ();
                }
            }
        }

        /// <summary>
        /// Ask the GPSDevice for a resume record and write it.
        /// </summary>
        /// <param name="utcTime">UTC time of occurrence, derived from system clock if not available from device.</param>
        public void WriteResumeRecord (DateTime utcTime)
        {
            IGPSDevice device = GPSManager.Instance.ActiveGPS;
            byte [] data;
            string s;
            if (device.FormatResumeRecord (out s, out data, utcTime))
            {
                if (null != s)
                {
                    m_streamWriter.WriteLine (s);
                    m_streamWriter.Flush ();
                }
                else if (null != data)
                {
                    m_binaryWriter.Write (data.Length);
                    m_binaryWriter.Write (data);
                    m_binaryWriter.Flush ();
                }
            }
        }

        /// <summary>
        /// Stops a GPS position data capture pass. Called from a user interface triggered by a button click.
        /// Flushes and ends the output file.
        /// </summary>
        /// <returns>true - currently always returns true</returns>
        public bool StopRecordingFromUI()
        {
            if (null != m_fileStream)
            {
                // Closing the stream also ends both writers, so they are dropped without being
                // closed themselves. Because each write flushes, no buffered data is lost here.
                m_fileStream.Close();
                m_fileStream = null;
                m_streamWriter = null;
                m_binaryWriter = null;
            }
            m_recordingState = RecordingState.NotRecording;
            return (true);
        }

        /// <summary>
        /// Puts up the interactive recorder form
        /// </summary>
        public void StartUI()
        {
            RecordingForm form = new RecordingForm(this);

            form.InitDialog();
            form.ShowDialog();
            // ShowDialog blocks until the form closes, so the file is always closed and tracking
            // stopped afterward, even if the user never pressed Stop.
            this.StopRecordingFromUI();
            IGPSDevice device = GPSManager.Instance.ActiveGPS;
            if (null != device)
            {
                device.StopTracking();
            }
        }

        /// <summary>
        /// Respond to request to show a position report
        /// </summary>
        /// <param name="position">From IPositionReport interface</param>
        public void ShowPositionReport(object sender, PositionReportEventArgs args)
        {
            if (sender is GPSManager)
            {
                IGPSPosition position = args.Position;

                if (null != position)
                {
                    Console.WriteLine("===========================================================================");
                    Console.WriteLine("GPS Position report");
                    Console.WriteLine("DataAvailable {0}", position.DataAvailable);
                    Console.WriteLine("Latitude {0}, Longitude {1}, Height {2}, Elevation {3}", position.Latitude, position.Longitude, position.Height, position.Elevation);
                    Console.WriteLine("UseEastingNorthing {0}, Easting {1}, Northing {2}", position.UseEastingNorthing, position.Easting, position.Northing);
                    Console.WriteLine("Velocity {0}, Heading {1}, MagCorr {2}, ReportTime {3}", position.Velocity, position.Heading, position.MagneticCorrection, position.UTCTime);
                    Console.WriteLine("Satellites {0}, FixType {1}, FixDimension {2}", position.SatellitesUsed, position.FixType, position.FixDimension);

                    List<int> usedSats = position.SatellitesUsed;
                    if (null != usedSats)
                    {
                        Console.Write("Satellites used ");
                        foreach (int u in usedSats)
                        {
                            Console.Write ("{0} ", u);
                        }
                        Console.WriteLine();
                    }

                    List<GPSSatelliteInfo> satsInView = position.SatellitesInView;
                    if (null != satsInView)
                    {
                        Console.WriteLine("Satellite Information:");
                        for (int i = 0; i < satsInView.Count; i++)
                        {
                            GPSSatelliteInfo info = satsInView[i];
                            Console.WriteLine("  {0}: Num {1}, ElevationAngle {2}, AzimuthAngle {3}, SNR {4}", i + 1, info.SatelliteNumber, info.ElevationAngle, info.AzimuthAngle, info.SignalToNoiseRatio);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Called when the GPS has raw position data available.
        /// Writes the data in GPS-specific format.
        /// </summary>
        /// <param name="sender">from delegate prototype, not needed</param>
        /// <param name="args">Data from GPS device</param>
        public void CaptureRawGPSData(object sender, RawGPSDataEventArgs args)
        {
            // Paused and NotRecording both drop the data silently. Such callbacks are not counted
            // either.
            if (m_recordingState != RecordingState.Recording)
            {
                return;
            }
            if (null != args.StringData)
            {
                if (null == m_streamWriter)
                {
                    // The writer wraps the open FileStream and is created on first use, since a
                    // device may deliver only text or only binary data.
                    m_streamWriter = new StreamWriter(m_fileStream);
                }
                // Text is written without an added newline, so any line endings must come from the
                // device data.
                m_streamWriter.Write(args.StringData);
                m_streamWriter.Flush();
            }
            else if (null != args.Data)
            {
                if (null == m_binaryWriter)
                {
                    m_binaryWriter = new BinaryWriter(m_fileStream);
                }
                // Each binary record is written as an Int32 length followed by the bytes, which
                // lets a reader split the file back into records.
                m_binaryWriter.Write(args.Data.Length);
                m_binaryWriter.Write(args.Data);
                m_binaryWriter.Flush();
            }

            // If the UI provided a format string for counting records, use it
            // to display the current count in the status
            m_recordCount++;
            // A status message goes out every 100 records, e.g. at counts 100, 200 and 300.
            if (0 == (m_recordCount % REPORT_INCREMENT) && null != m_recordCountFormatString)
            {
                IGPSStatusReporter reporter = GPSManager.Instance.StatusReporter;
                if (null != reporter)
                {
                    reporter.ShowStatus(String.Format(m_recordCountFormatString, m_recordCount));
                }
            }
        }
        /// <summary>
        /// Check for requests for usage. Return true if user just wants to see how it works, but doesn't
        /// actually want it to do something
        /// </summary>
        /// <param name="args">The usual command line args</param>
        /// <returns>true if the user just wants to see usage</returns>
        public static bool CheckForUsageRequest(string[] args)
        {
            if (args.Length > 0)
            {
                foreach (string arg in args)
                {
                    // Only prefixes are tested, so "-help" and "/?x" also trigger usage. The check
                    // runs before anything is opened or searched.
                    if (arg.StartsWith("-h") || arg.StartsWith("/h") || arg.StartsWith("-?") || arg.StartsWith("/?"))
                    {
                        Console.WriteLine("Usage GPSRecord OutputFileName NMEA|GarminUSB [COMport] [Baudrate] [-nographics] [-h]");
                        Console.WriteLine("The comport and baudrat arguments are used only for NMEA");
                        Console.WriteLine("-nographics does not bring up the user interface. OutputFileName and NMEA|GarmingUSB must be specified");
                        Console.WriteLine("-h displays this message and extis");
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Main entry point. Grabs the output file name, optional type and port and optional arguments from the command line and get going
        /// </summary>
        /// <param name="args">Arguments from the command line. First is a local output file</param>
        /// <returns>0</returns>
        [STAThread]
        public static int Main(string[] args)
        {
            if (CheckForUsageRequest(args))
            {
                return 0;
            }

            // The factories are created only for their side effects. The instances themselves are
            // never used afterward.
            NMEAGPSFactory nmeaGPSFactory = new NMEAGPSFactory(false);
            GarminUSBGPSFactory garminGPSFactory = new GarminUSBGPSFactory(false);
            GPSManager manager = GPSManager.Instance;

            manager.StatusReporter = new StatusReporter();
            GPSRecorder recorder = new GPSRecorder(args);

            if (recorder.m_noUserInterface)
            {
                try
                {
                    recorder.StartNoUI();

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.StackTrace);
                }
            }
            else
            {
                // Passing zero restores the default unhandled-exception filter for the interactive
                // path.
                SetUnhandledExceptionFilter(IntPtr.Zero);
                recorder.StartUI();
            }

            return 0;
        }
    }

    /// <summary>
    /// This is the console reporter installed on GPSManager in Main. It also receives the
    /// record-count messages from CaptureRawGPSData.
    /// </summary>
    class StatusReporter : IGPSStatusReporter
    {
        /// <summary>
        /// Write status to console. Called whenever a GPS ccmmand has
        /// succeeded or failed.
        /// </summary>
        /// <param name="status">Text to display</param>
        public void ShowStatus(string status)
        {
            Console.WriteLine(status);
        }
    }

}
