namespace Bentley.GlobalPosition
    {
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.IO;
    using System.IO.Ports;
    using System.Globalization;
    using System.Resources;

    /// <summary>Handles data from a GPS device speaking NMEA (National Marine Electronics Association) protocol.  The precise
    ///          dialect of NMEA handled by this class will be determined over time as we experiment with more and more hardware.  For
    ///          example, current testing of an STI Geonics SXBlue II shows its device to use "$PGRME" (Estimated error) messages from
    ///          the Garmin NMEA dialect when combined with the standard NMEA messages.  In addition, the Leica dialect includes the
    ///          proprietary LLQ (Local position, covariances, and quality) sentence.
    ///
    ///          Protocol documented in an ICD dated April 21 1997.  Specifics of messages discovered in testing.
    /// </summary>
    public class NMEAGPSDevice : IGPSDevice, IDisposable
        {
        /// <summary>Protocol-required delegate for interpretation of the NMEA sentences.</summary>
        /// <param name="sentenceComponents"></param>
        /// <returns></returns>
        public delegate bool NMEASentenceInterpretDelegate (string[] sentenceComponents);
        /// <summary>
        /// One knot is 1852 m per hour, so 1852 / 3600 = 0.51444... m/s; RMC speed is in knots and
        /// is multiplied by this before storing.
        /// </summary>
        private const double KnotsToMetersPerSecond = 0.5144444444444445;

        internal GPSManager m_manager;
        private int m_samplingInterval;
        private SerialPort m_comPort;
        private Dictionary<string, NMEASentenceInterpretDelegate> m_nmeaHandlers;
        internal NMEAGPSPosition m_currentGPSPosition;
        private List<string> m_completedSentences;
        private bool m_tracking;
        private List<GPSSatelliteInfo> m_satellitesInView;
        private ResourceManager m_stringResourceManager;
        private DateTime m_lastGGATime;
        private DateTime m_lastRMCTime;
        private MessageSequence m_messageSequence;
        private bool m_disposed;
        private bool m_continueReading;

        /// <summary>
        /// Event that fires for raw data.
        /// </summary>
        public event RawGPSDataHandler RawGPSDataAvailable;

        /// <summary>Constructor that initializes class members</summary>
        /// <param name="portNum">The desired serial port</param>
        /// <param name="baudRate">The proper baud rate for this com port/device</param>
        /// <param name="statusReporter">A device to receive messages</param>
        /// <param name="stringResourceManager">The ResourceManager instance in which resources are stored.</param>
        public NMEAGPSDevice (int portNum, int baudRate, IGPSStatusReporter statusReporter, ResourceManager stringResourceManager)
            : this (stringResourceManager)
            {
            // Any negative baud rate falls back to 4800, the usual NMEA rate; zero is passed
            // through unchanged.
            if (baudRate < 0)
                {
                baudRate = 4800;
                }

            if (statusReporter != null)
                {
                statusReporter.ShowStatus (String.Format (GetLocalizedString ("OpeningNMEA"), portNum, baudRate));
                }

            m_comPort = new SerialPort ();

            m_comPort.PortName = String.Format ("COM{0}", portNum);
            m_comPort.BaudRate = baudRate;
            m_comPort.DataBits = 8;
            m_comPort.DiscardNull = false;
            m_comPort.Handshake = Handshake.None;
            m_comPort.Parity = Parity.None;
            m_comPort.ReadBufferSize = 1024;
            // DataReceived would not fire for fewer than 10 bytes, but this class reads with
            // ReadLine, which blocks on its own.
            m_comPort.ReceivedBytesThreshold = 10;             // we never expect smaller messages
            // -1 means ReadLine waits indefinitely, so the read loop only wakes on a full line, a
            // port close or an error.
            m_comPort.ReadTimeout = -1;                           // forever
            m_comPort.StopBits = StopBits.One;
            m_comPort.WriteBufferSize = 1024;
            m_comPort.WriteTimeout = 50;

            // Opening and reading run on a separate thread because ReadLine blocks forever; the
            // constructor returns before the port is open, so open failures arrive only through
            // the status reporter.
            Thread comThread = new Thread (new ParameterizedThreadStart (OpenAndReadSerialPort));
            comThread.Name = "OpenGPSCom";
            // Copying the cultures makes the localized status strings on this thread match the
            // caller's language.
            comThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            comThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            comThread.Start (statusReporter);
            }

        /// <summary>
        /// Used directly by the playback subclass, which feeds sentences from a file and never
        /// creates a serial port.
        /// </summary>
        internal NMEAGPSDevice (ResourceManager stringResourceManager)
            {
            InitializeCommandHandlers ();
            InitializeMembers (stringResourceManager);
            }

        private void InitializeMembers (ResourceManager stringResourceManager)
            {
            m_lastGGATime = DateTime.MinValue;
            m_lastRMCTime = DateTime.MinValue;
            m_stringResourceManager = stringResourceManager;
            }

        /// <summary>
        /// Runs on the reader thread until StopTracking or Dispose clears m_continueReading, the
        /// port fails with an IOException, or more than 100 other exceptions occur.
        /// </summary>
        private void OpenAndReadSerialPort (object arg)
            {
            IGPSStatusReporter reporter = arg as IGPSStatusReporter;
            // Malformed sentences make parsers throw, so the loop tolerates up to 100 such
            // failures before giving up; the count is never reset.
            int exceptionCount = 0;               // We do not assume there is a port error if we get one exception

            if (null == m_comPort)
                {
                return;
                }

            string portName = m_comPort.PortName;
            try
                {
                if (!m_comPort.IsOpen)
                    {
                    m_comPort.Open ();
                    }
                if (null != reporter)
                    {
                    reporter.ShowStatus (String.Format (GetLocalizedString ("OpenSuccess"), portName));
                    }
                }
            catch (Exception ex)
                {
                if (null != reporter)
                    {
                    reporter.ShowStatus (String.Format (GetLocalizedString ("ErrorOpening"), portName, ex.Message));
                    }
                return;
                }
            m_continueReading = true;
            while (m_continueReading)
                {
                try
                    {
                    // Lines arriving before StartTracking sets m_tracking are skipped at the
                    // check below, and reading goes on.
                    string readString = m_comPort.ReadLine ();

                    // the above Read should have blocked for a while, but this could have
                    // happened as a result of the communication port closing after StopTracking.
                    if (!m_tracking)
                        {
                        continue;
                        }

                    InterpretNMEASentence (readString);
                    }
                catch (TimeoutException)
                    {
                    // we want to keep blocking, basically, until Tracking stops...
                    }
                catch (System.IO.IOException)
                    {
                    // IOException normally means the port was closed under the blocked ReadLine or
                    // the device was removed, so reading stops.
                    break;
                    }
                catch (Exception)
                    {
                    if (100 < ++exceptionCount)
                        {
                        break;
                        }
                    }
                }
            }

        /// <summary>
        /// Missing resources produce a visible marker such as "XX-OpenSuccess-XX" rather than null,
        /// so String.Format calls on the result never get a null format.
        /// </summary>
        internal string GetLocalizedString (string key)
            {
            string value;
            if (null == this.m_stringResourceManager || null == (value = m_stringResourceManager.GetString (key)))
                {
                value = String.Format ("XX-{0}-XX", key);
                }

            return value;
            }

        #region IDisposable Members

        /// <summary>Dispose.</summary>
        public void Dispose ()
            {
            Dispose (true);

            // Dispose can be called multiple times.  We don't want the destructor to run if one or more Dispose calls were made.
            GC.SuppressFinalize (this);
            }

        /// <summary>
        /// A virtual (in C# parlance) method that can be overwritten to follow the IDisposable pattern.
        /// </summary>
        /// <param name="disposing">Whether the object is currently being disposed, or finalized.</param>
        protected virtual void Dispose (bool disposing)
            {
            // If you need thread safety, use a lock around these  
            // operations, as well as in your methods that use the resource. 
            if (!m_disposed)
                {
                if (disposing)
                    {
                    // Release managed resources.  First close and then dispose if open
                    if (null != m_comPort)
                        {
                        // Cleared before closing so the reader thread, woken by the close, leaves
                        // its loop instead of reading again.
                        m_continueReading = false;

                        if (m_comPort.IsOpen)
                            {
                            m_comPort.Close ();
                            }
                        m_comPort.Dispose ();
                        m_comPort = null;
                        }
                    }

                // Indicate that the instance has been disposed.
                m_disposed = true;
                }
            }

        #endregion

        // Initializes the delegates that know how to interpret the NMEA messages we anticipate
        private void InitializeCommandHandlers ()
            {
            // Keys are the sentence type after the talker prefix is stripped in
            // InterpretNMEASentence, e.g. "$GPGGA" becomes "GGA"; proprietary keys like "$PGRME"
            // keep their full header.
            m_nmeaHandlers = new Dictionary<string, NMEASentenceInterpretDelegate>();

            // These message types are mandatory and standard
            m_nmeaHandlers.Add ("GGA", new NMEASentenceInterpretDelegate (HandlePositionDataSentence));
            m_nmeaHandlers.Add ("RMC", new NMEASentenceInterpretDelegate (HandleRecommendedPositionDataSentence));

            // These message types are optional and standard
            m_nmeaHandlers.Add ("GSA", new NMEASentenceInterpretDelegate (HandleActiveSatellitesSentence));
            m_nmeaHandlers.Add ("GSV", new NMEASentenceInterpretDelegate (HandleSatellitesInViewSentence));
            m_nmeaHandlers.Add ("VTG", new NMEASentenceInterpretDelegate (HandleVelocityAndHeadingSentence));
            m_nmeaHandlers.Add ("GST", new NMEASentenceInterpretDelegate (HandleStandardDeviationsSentence));
            m_nmeaHandlers.Add ("ZDA", new NMEASentenceInterpretDelegate (HandleDateTimeSentence));

            // These message types are optional and Garmin-specific
            m_nmeaHandlers.Add ("$PGRME", new NMEASentenceInterpretDelegate (HandleGarminErrorSentence));

            // These message types are optional and Trimble-specific
            m_nmeaHandlers.Add ("ACK", new NMEASentenceInterpretDelegate (HandleAckSentence));
            m_nmeaHandlers.Add ("FSI", new NMEASentenceInterpretDelegate (HandleFrequencySetSentence));
            m_nmeaHandlers.Add ("SFI", new NMEASentenceInterpretDelegate (HandleScanningFrequencyInformationSentence));

            // These message types are optional and Leica-specific
            m_nmeaHandlers.Add ("STN", new NMEASentenceInterpretDelegate (HandleMultipleDataIdentificationSentence));
            m_nmeaHandlers.Add ("LLQ", new NMEASentenceInterpretDelegate (HandleLeicaLocalPositionQualitySentence));

            return;
            }
        #region IGPSDevice implementation

        /// <summary>Method called by the manager to request position data</summary>
        /// <param name="samplingInterval">Not applicable for NMEA</param>
        /// <param name="manager">Used for callbacks</param>
        public void StartTracking (int samplingInterval, GPSManager manager)
            {
            m_manager = manager;
            m_samplingInterval = samplingInterval;
            // A new list and position per call discard any partial reading from an earlier
            // session.
            m_completedSentences = new List<string>(10);            // There are usually about 8 sentences in one set.
            m_currentGPSPosition = new NMEAGPSPosition ();
            m_tracking = true;
            }

        /// <summary>Called by the manager when it can do no more</summary>
        public void StopTracking ()
            {
            // Cleared first so a ReadLine woken by the close below breaks out instead of
            // interpreting a stale line.
            m_tracking = false;
            if (null != m_comPort)
                {
                m_continueReading = false;

                if (m_comPort.IsOpen)
                    {
                    m_comPort.Close ();
                    }
                m_comPort.Dispose ();
                m_comPort = null;
                }
            }

        /// <summary>Filter for File Open dialog to allow various formats for interpretation</summary>
        public string RecordFileFilter { get { return GetLocalizedString ("NMEAFileFilter"); } }

        /// <summary> File Extension for this record type</summary>
        public string RecordFileExtension { get { return ".nmea"; } }

        /// <summary>Method to create a string containing pause information in recording format</summary>
        /// <param name="utcTime"></param>
        /// <param name="stringData"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool FormatPauseRecord (out string stringData, out byte[] data, DateTime utcTime)
            {
            // Output looks like "$PBSIP,hhmmss.cc*XX"; the playback device recognizes these
            // records and subtracts the paused interval.
            string nmeaFormat = String.Format ("$PBSIP,{0}", FormatUTCTime (utcTime));
            // Convert.ToString(...,16) gives lowercase hex without padding, so a checksum of 10 is
            // written as "a", not "0A".
            stringData = String.Format ("{0}*{1}", nmeaFormat, Convert.ToString (CalculateCheckSum (nmeaFormat ), 16));
            data = null;
            return true;
            }

        #endregion

        // Format time according to UTC protocol, replicated several times for different use cases
        private string FormatUTCTime (DateTime utcTime)
            {
            // Milliseconds are divided by 10 to give hundredths: 12:05:09.470 formats as
            // "120509.47".
            const string UTCFormat = "{0,-2:d2}{1,-2:d2}{2,-2:d2}.{3,-2:d2}";
            return String.Format (UTCFormat, utcTime.Hour, utcTime.Minute, utcTime.Second, utcTime.Millisecond / 10);
            }

        // calculate the checksum according to the NMEA standard
        private int CalculateCheckSum (string input)
            {
            char[] c = input.ToCharArray ();
            int checksum = 0;

            // Starts at 1 to skip the leading '$'; the NMEA checksum is the XOR of every character
            // between '$' and '*'.
            for (int i = 1; i < input.Length; i++)              // yes, skip the dollar sign
                {
                checksum ^= c[i];
                }
            checksum &= 255;
            return checksum;
            }

        /// <summary>Method to create a string containing resume information in recording format</summary>
        /// <param name="utcTime"></param>
        /// <param name="stringData"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool FormatResumeRecord (out string stringData, out byte[] data, DateTime utcTime)
            {
            string nmeaFormat = String.Format ("$PBSIR,{0}", FormatUTCTime (utcTime));
            stringData = String.Format ("{0}*{1}", nmeaFormat, Convert.ToString (CalculateCheckSum (nmeaFormat), 16));
            data = null;
            return true;
            }

        // Examines the checksum coming at the end (if any) to verify the message is not corrupt, then return the number of bytes examined and whether the
        // NMEA sentence seems valid.
        internal static bool VerifyCheckSum (out string withoutChecksum, string nmeaSentence)
            {
            int asteriskPos;

            if (-1 == (asteriskPos = nmeaSentence.LastIndexOf ("*")))
                {
                withoutChecksum = nmeaSentence;
                return false;                           // no nice checksums here
                }

            withoutChecksum = nmeaSentence.Substring (0, asteriskPos);
            // Assumes exactly two characters after '*'; a shorter tail throws
            // ArgumentOutOfRangeException, which callers must absorb.
            string checksumString = nmeaSentence.Substring (asteriskPos + 1, 2);
            int checksum = Convert.ToInt32 (checksumString, 16);

            // Each byte after the asterisk is two hex characters encoded as 1 ASCII, so divide by 2 to find out how many bytes are included.

            char[] c = nmeaSentence.ToCharArray ();
            int xorvalue = 0;
            for (int i = 1; i < asteriskPos; i++)     // Do not include the $
                {
                xorvalue ^= c[i];
                }

            // Only the low 8 bits are compared, matching the two-hex-digit checksum.
            return ((xorvalue ^ checksum) & 255) == 0;
            }

        internal void InterpretNMEASentence (string nmeaSentence)
            {
            if (nmeaSentence.StartsWith ("$") == false)
                {
                return;
                }

            string withoutChecksum;
            if (VerifyCheckSum (out withoutChecksum, nmeaSentence) == false)
                {
                return;
                }

            // Raised only for lines that passed the checksum, before the type is known, so
            // listeners also see sentence types without a handler.
            if (this.RawGPSDataAvailable != null)
                {
                this.RawGPSDataAvailable (this, new RawGPSDataEventArgs(nmeaSentence));
                }

            // handle broken lines and identify the command
            string[] components = withoutChecksum.Split (',');      // break apart the comma-delimited components
            // A Split result of one element means there is no comma and so no data fields.
            if (components.Length <= 1)                         // must have at least two (header + data), and were discounting anything that ends in a trailing comma
                {
                return;
                }

            // Null until StartTracking runs; sentences before that are dropped.
            if (null == m_currentGPSPosition)
                {
                return;
                }

            // Only GPS, combined GNSS and GLONASS talker prefixes are stripped; other talkers fall
            // through to a lookup that fails unless the whole header is a key.
            string header = components[0].Substring (0, 3);
            if (header.Equals ("$GP") || header.Equals ("$GN") || header.Equals ("$GL"))
                {
                components[0] = components[0].Substring (3);
                }

            NMEASentenceInterpretDelegate interpreter;
            if (false == m_nmeaHandlers.TryGetValue (components[0], out interpreter))
                {
                return;
                }

            // Handlers index fields directly, so a short or malformed sentence throws out of here;
            // the serial loop counts these as generic exceptions.
            interpreter (components);
            }

        // For each type of NMEA record we'll want a smarter "PositionData" capable of storing that information...but for now, NMEAGPSPosition will do.
        // Easting/Northing is not an NMEA datum, but can come as part of the Leica messages.
        internal virtual void StartNewReading ()
            {
            // Publishes the accumulated position once both GGA and RMC have been seen, then starts
            // a fresh one; a partial pair is kept and filled further.
            if (null == m_currentGPSPosition)
                {
                m_currentGPSPosition = new NMEAGPSPosition ();
                return;
                }

            // In NMEA systems, the RMC and the GGA sentences are on the same line, one right after another.  We assume that's the case here and
            // only send the location data after both lines are read.
            if (m_currentGPSPosition.GotRMC && m_currentGPSPosition.GotGGA)
                {
                // An LLQ seen during this cycle makes consumers use the local easting/northing
                // instead of latitude/longitude.
                if (m_currentGPSPosition.GotLLQ)
                    {
                    m_currentGPSPosition.UseEastingNorthing = true;
                    }
                m_manager.SendPositionReport (m_currentGPSPosition);
                m_currentGPSPosition = new NMEAGPSPosition ();
                }
            }

        // There are messages in the NMEA protocol (such as GGA) that do not supply the date, so we use the current date along with the time to create a time.
        internal static DateTime GetTime (int year, int month, int day, int hours, int minutes, double seconds)
            {
            // Fractional seconds are truncated to whole milliseconds: 7.259 gives 7 s and 259 ms.
            int insecond = (int)seconds;
            int inmilli = (int)(1000 * (seconds - insecond));
            return new DateTime (year, month, day, hours, minutes, insecond, inmilli, DateTimeKind.Utc);
            }

        // Most NMEA messages supply the date, so this method returns a new date built strictly from the times and dates in the NMEA by using the Gregorian day, month, year.
        internal static DateTime ReadUTCTime (string timeString, string dateString)
            {
            int hours = int.Parse (timeString.Substring (0, 2));
            int minutes = int.Parse (timeString.Substring (2, 2));
            double seconds = double.Parse (timeString.Substring (4), NumberFormatInfo.InvariantInfo);
            int day = int.Parse (dateString.Substring (0, 2));
            int month = int.Parse (dateString.Substring (2, 2));
            // Two-digit years map to 2000-2099: "150324" is 15 March 2024.
            int year = int.Parse (dateString.Substring (4, 2)) + 2000;

            return GetTime (year, month, day, hours, minutes, seconds);
            }

        // Some NMEA messages provide the date in separate strings
        internal static DateTime ReadUTCTime (string timeString, string dayString, string monthString, string yearString)
            {
            int hours = int.Parse (timeString.Substring (0, 2));
            int minutes = int.Parse (timeString.Substring (2, 2));
            double seconds = double.Parse (timeString.Substring (4), NumberFormatInfo.InvariantInfo);
            int day = int.Parse (dayString);
            int month = int.Parse (monthString);
            int year = int.Parse (yearString);

            return GetTime (year, month, day, hours, minutes, seconds);
            }

        // This one takes a datum with the date tacked on the end (typical for NMEA)
        internal static DateTime ReadUTCTime (string timeString)
            {
            int hours = int.Parse (timeString.Substring (0, 2));
            int minutes = int.Parse (timeString.Substring (2, 2));
            double seconds = double.Parse (timeString.Substring (4), NumberFormatInfo.InvariantInfo);
            // The date comes from the local clock, so a GGA time from just before midnight read
            // just after it gets the next day.
            DateTime now = DateTime.UtcNow;

            return GetTime (now.Year, now.Month, now.Day, hours, minutes, seconds);
            }

        // Method to read positional data in degrees
        private static bool ReadLatitude (out double decimalDegrees, string degreesMinutes, string northSouth)
            {
            decimalDegrees = 0.0;
            // Assumes two degree digits for latitude: "4807.038" is 48 + 7.038/60 = 48.1173
            // degrees.
            if (degreesMinutes.Length < 4)          // our anticipated datum is [d]dmm.mm
                {
                return false;
                }

            double degrees = double.Parse (degreesMinutes.Substring (0, 2), NumberFormatInfo.InvariantInfo);
            double minutes = double.Parse (degreesMinutes.Substring (2), NumberFormatInfo.InvariantInfo);
            decimalDegrees = degrees + minutes / 60.0;
            if (northSouth.StartsWith ("S") || northSouth.StartsWith ("s"))   // For G&S purposes, southern latitudes are negative.  Who am I to argue?
                {
                decimalDegrees *= -1;
                }

            return true;
            }

        private static bool ReadLongitude (out double decimalDegrees, string degreesMinutes, string eastWest)
            {
            decimalDegrees = 0.0;
            // Three degree digits for longitude: "01131.000" is 11 + 31/60 = 11.5167 degrees.
            if (degreesMinutes.Length < 4)          // our anticipated datum is [d]ddmm.mm
                {
                return false;
                }

            double degrees = double.Parse (degreesMinutes.Substring (0, 3), NumberFormatInfo.InvariantInfo);
            double minutes = double.Parse (degreesMinutes.Substring (3), NumberFormatInfo.InvariantInfo);
            decimalDegrees = degrees + minutes / 60.0;
            if (eastWest.StartsWith ("W") || eastWest.StartsWith ("w"))   // For G&S purposes, western longitudes are negative.  I think this is right anyway...
                {
                decimalDegrees *= -1.0;
                }

            return true;
            }

        /// <summary>
        ///     Reads the height information.
        /// </summary>
        /// <param name="height">Height in meters.</param> 
        /// <param name="heightString">Height string</param>
        /// <param name="unitsString">Units of measurement</param>
        /// <returns>Whether a reading was available</returns>
        private static bool ReadHeight(out double height, string heightString, string unitsString)
        {
            height = 0.0;
            if (heightString.Length < 1)
            {
                return false;
            }

            height = double.Parse(heightString, NumberFormatInfo.InvariantInfo);

            return true;
        }

        ///<summary>
        /// Reads the elevation from MSL, in meters.
        ///</summary>
        ///<param name="elevation">Elevation in meters above MSL.</param>
        ///<param name="elevationString"></param>
        ///<param name="unitsString"></param>
        /// <returns></returns>
        private static bool ReadElevation (out double elevation, string elevationString, string unitsString)
            {
            elevation = 0.0;
            if (elevationString.Length < 1)
                {
                return false;
                }

            elevation = double.Parse (elevationString, NumberFormatInfo.InvariantInfo);

            return true;
            }

        private static double ReadMagneticCorrection (string degreesMinutes, string eastWest)
            {
            double correction = 0.0;
            string truncatedDegreesMinutes;
            int pos;
            // Only the part before the decimal point is parsed, so "3.9" becomes 3; an unparsable
            // value leaves the correction at 0.
            if (0 < (pos = degreesMinutes.IndexOf ('.')))
                {
                truncatedDegreesMinutes = degreesMinutes.Substring (0, pos);        // We want to ignore the eventual decimal place
                }
            else
                {
                truncatedDegreesMinutes = degreesMinutes;
                }

            try
                {
                correction = double.Parse (truncatedDegreesMinutes, NumberFormatInfo.InvariantInfo);
                }
            catch (Exception)
                {
                }

            if (eastWest.StartsWith ("W") || eastWest.StartsWith ("w"))                 // For G&S purposes, western longitudes are negative.  I think this is right anyway...
                {
                correction *= -1.0;
                }
            return correction;
            }

        /// <summary>
        /// Works out which of GGA and RMC closes each report by comparing gaps between timestamps;
        /// the first call for each type only records a time, and later calls fix m_messageSequence
        /// so this is not called again.
        /// </summary>
        private void DiscoverSequence (DateTime readingTime, bool fromGGA)
            {
            if (fromGGA)
                {
                if (DateTime.MinValue == m_lastGGATime)
                    {
                    m_lastGGATime = readingTime;
                    return;
                    }

                if (DateTime.MinValue == m_lastRMCTime)
                    {
                    m_messageSequence = MessageSequence.EndsOnGGA;
                    return;
                    }

                TimeSpan prevRMCToCurrentGGA = new TimeSpan (m_lastRMCTime.Ticks - m_lastGGATime.Ticks);
                TimeSpan currentRMCToGGA = new TimeSpan (readingTime.Ticks - m_lastRMCTime.Ticks);
                // If the previous RMC was further from the previous GGA than the current GGA is
                // from that RMC, the RMC belongs with this GGA, so GGA ends the pair.
                m_messageSequence = (0 < TimeSpan.Compare (prevRMCToCurrentGGA, currentRMCToGGA)) ? MessageSequence.EndsOnGGA : MessageSequence.EndsOnRMC;
                return;
                }

            if (DateTime.MinValue == m_lastRMCTime)
                {
                m_lastRMCTime = readingTime;
                return;
                }

            if (DateTime.MinValue == m_lastGGATime)
                {
                m_messageSequence = MessageSequence.EndsOnRMC;
                return;
                }

            // More typical case
            TimeSpan prevGGAToCurrentRMC = new TimeSpan (m_lastGGATime.Ticks - m_lastRMCTime.Ticks);
            TimeSpan currentGGAtoRMC = new TimeSpan (readingTime.Ticks - m_lastGGATime.Ticks);
            m_messageSequence = (0 < TimeSpan.Compare (prevGGAToCurrentRMC, currentGGAtoRMC)) ? MessageSequence.EndsOnRMC : MessageSequence.EndsOnGGA;
            }

        private bool HandlePositionDataSentence (string[] components)
            {
            // Field layout: 1 time, 2-3 latitude, 4-5 longitude, 9-10 altitude, 11-12 geoid
            // separation; fewer than 13 fields throws.
            DateTime sentenceTime = ReadUTCTime (components[1]);
            if (MessageSequence.DontKnowYet == m_messageSequence)
                {
                DiscoverSequence (sentenceTime, true);
                }

            // Only the first timestamp of a reading is kept here; the RMC later overwrites it with
            // its full date and time.
            if (DateTime.MinValue == m_currentGPSPosition.UTCTime)
                {
                m_currentGPSPosition.UTCTime = sentenceTime;
                }

            double readValue;
            if (ReadLatitude (out readValue, components[2], components[3]))
                {
                m_currentGPSPosition.Latitude = readValue;
                }

            if (ReadLongitude (out readValue, components[4], components[5]))
                {
                m_currentGPSPosition.Longitude = readValue;
                }

            if (ReadElevation (out readValue, components[9], components[10]))
                {
                m_currentGPSPosition.Elevation = readValue;
                }

            if (ReadHeight (out readValue, components[11], components[12]))
                {
                m_currentGPSPosition.Height = readValue;
                }

            m_currentGPSPosition.GotGGA = true;

            // While the sequence is still unknown, no report is published by either GGA or RMC.
            if (MessageSequence.EndsOnGGA == m_messageSequence)
                {
                StartNewReading ();
                }

            return true;
            }

        private static FixType ReadFixType (string fixTypeString)
            {
            if (fixTypeString.StartsWith ("A"))
                {
                return FixType.Autonomous;
                }
            if (fixTypeString.StartsWith ("D"))
                {
                return FixType.Differential;
                }
            if (fixTypeString.StartsWith ("E"))
                {
                return FixType.Estimated;
                }
            if (fixTypeString.StartsWith ("S"))
                {
                return FixType.Simulated;
                }
            // Anything else "shouldn't" happen, but we are very lenient....
            return FixType.Invalid;
            }

        private bool HandleRecommendedPositionDataSentence (string[] components)
            {
            DateTime sentenceTime = ReadUTCTime (components[1]);
            if (MessageSequence.DontKnowYet == m_messageSequence)
                {
                DiscoverSequence (sentenceTime, false);
                }

            // Kept current on every RMC even though DiscoverSequence reads it only while the
            // sequence is unknown.
            m_lastRMCTime = sentenceTime;
            m_currentGPSPosition.GotRMC = true;

            // the RMC is asynchronous and set sometimes before, sometimes after, the GGA; therefore, it cannot be trusted for latitude/longitude.
            // GSA (Active Satellites) should take care of that.
            if (false == m_currentGPSPosition.GotGGA)
                {
                double readValue;
                if (ReadLatitude (out readValue, components[3], components[4]))
                    {
                    m_currentGPSPosition.Latitude = readValue;
                    }
                if (ReadLongitude (out readValue, components[5], components[6]))
                    {
                    m_currentGPSPosition.Longitude = readValue;
                    }
                }

            // " " mean a zero, so check for data before attempting to convert it to a value.
            if (components[7].Length > 0)
                {
                m_currentGPSPosition.Velocity = double.Parse (components[7], NumberFormatInfo.InvariantInfo) * KnotsToMetersPerSecond;
                }
            if (components[8].Length > 0)
                {
                m_currentGPSPosition.Heading = double.Parse (components[8], NumberFormatInfo.InvariantInfo);
                }
            // Field 10 is magnetic variation in degrees and 11 its E/W direction; both must be
            // present.
            if (components[10].Length > 0 && components[11].Length > 0)
                {
                m_currentGPSPosition.MagneticCorrection = ReadMagneticCorrection (components[10], components[11]);
                }
            // Field 9 is the ddmmyy date, so this timestamp replaces the date-less one taken from
            // GGA.
            m_currentGPSPosition.UTCTime = ReadUTCTime (components[1], components[9]);
            // The mode indicator (field 12) appears only in newer RMC versions, so it is read only
            // when present.
            if (components.Length > 12)
                {
                m_currentGPSPosition.FixType = ReadFixType (components[12]);
                }
            if (MessageSequence.EndsOnRMC == m_messageSequence)
                {
                StartNewReading ();
                }

            return true;
            }

        private static int ReadFixDimension (string dimensionString)
            {
            int dimension = int.Parse (dimensionString);
            // Values 1 and above 3 become 0, leaving only 0, 2 and 3; a non-numeric field throws.
            if (1 == dimension || 3 < dimension)                    // documentation shows 1, 2, or 3, but we've seen them 0..9...
                {
                dimension = 0;
                }
            return dimension;
            }

        // $GPGSA record contain the list of active satellites, which fix is being computed on, and the precise dilution of precision
        private bool HandleActiveSatellitesSentence (string[] components)
            {
            m_currentGPSPosition.FixDimension = ReadFixDimension (components[2]);
            List<int> satellitesUsed = new List<int>();
            int i;
            // Fields 3 through 13 are read, which is 11 satellite slots; the 12th slot at field 14
            // is not read.
            for (i = 3; i < 14; i++)                                // This sentence goes from 3 to 14 inclusive, assuming 12 because it's the max we expect to use
                {
                if (components[i].Length > 0)
                    {
                    satellitesUsed.Add (int.Parse (components[i]));
                    }
                }
            m_currentGPSPosition.SatellitesUsed = satellitesUsed;

            int nComponents = components.Length;

            // These entries are not always there, but in our testing have always been there when they were ready to be there
            if (nComponents > 15 && components[15].Length > 0)
                {
                m_currentGPSPosition.PDOP = double.Parse (components[15], NumberFormatInfo.InvariantInfo);
                }

            if (nComponents > 16 && components[16].Length > 0)
                {
                m_currentGPSPosition.HDOP = double.Parse (components[16], NumberFormatInfo.InvariantInfo);
                }

            if (nComponents > 17 && components[17].Length > 0)
                {
                m_currentGPSPosition.VDOP = double.Parse (components[17], NumberFormatInfo.InvariantInfo);
                }

            return true;
            }

        // The GPS messages are designed to take up multiple lines if they exceed a certain size, with the first two characters telling the total number of lines and the
        // index (1..N) of each line.  For example, a response from a current system had "8" and "1", respectively, for the 8 sentences that make up one satellite status
        // response with 24 satellites in view (8 entries each).
        private bool HandleSatellitesInViewSentence (string[] components)
            {
            // Field 1 is the total message count, 2 this message's number, 3 the number of
            // satellites in view.
            int totalMessages = int.Parse (components[1]);
            int index = int.Parse (components[2]);
            int nSatellitesInView = int.Parse (components[3]);      // how many total about to display

            // New set of messages: delete previous member
            if (index == 1)
                {
                m_satellitesInView = new List<GPSSatelliteInfo>(nSatellitesInView);
                }

            // We may have missed the first one(s)
            if (null == m_satellitesInView)
                {
                return false;
                }

            // Each satellite takes four fields after field 3: with 20 fields, (20 - 3) / 4 = 4
            // satellites; a trailing satellite with no SNR field still counts.
            int nSatellitesInSentence = (components.Length - 3) / 4;
            for (int i = 0; i < nSatellitesInSentence; i++)
                {
                int componentBase = 4 + i * 4;
                // -100 marks an empty field; satellites missing id, azimuth or elevation are
                // skipped, while a missing SNR becomes 0.
                int id = components[componentBase].Length > 0 ? int.Parse (components[componentBase]) : -100;
                int azimuth = components[componentBase + 1].Length > 0 ? int.Parse (components[componentBase + 1]) : -100;
                int elev = components[componentBase + 2].Length > 0 ? int.Parse (components[componentBase + 2]) : -100;
                int snr = 0;
                if (components.Length > componentBase + 3 && components[componentBase + 3].Length > 0)
                    {
                    snr = int.Parse (components[componentBase + 3]);
                    }

                if (id != -100 && azimuth != -100 && elev != -100)
                    {
                    m_satellitesInView.Add (new GPSSatelliteInfo(id, azimuth, elev, snr));
                    }
                }

            // The finished list is handed over only after the last message, so readers never see a
            // partial set.
            if (index == totalMessages)
                {
                m_currentGPSPosition.SatellitesInView = m_satellitesInView;
                m_satellitesInView = null;
                }

            return true;
            }

        // $GPVTG tells us to whom we are talking (whether differential or autonomous), the velocity and heading but, since it is asynchronous, cannot be trusted completely.
        // We use it if we do not have the heading and velocity info from the RMC.
        private bool HandleVelocityAndHeadingSentence (string[] components)
            {
            // Applies only while no velocity has been recorded for this reading, so RMC speed and
            // heading win over VTG.
            if (PositionDataAvailable.Unknown == (m_currentGPSPosition.DataAvailable & PositionDataAvailable.Velocity))
                {
                // Field 5 is the speed in knots in standard VTG; it is converted to m/s, like
                // the RMC speed.
                m_currentGPSPosition.Velocity = components[5].Length > 0 ? double.Parse (components[5], NumberFormatInfo.InvariantInfo) * KnotsToMetersPerSecond : 0.0;

                double headingReal = components[1].Length > 0 ? double.Parse (components[1], NumberFormatInfo.InvariantInfo) : 0.0;
                // A missing magnetic heading defaults to true heading, giving a correction of 0.
                double headingMagnetic = components[3].Length > 0 ? double.Parse (components[3], NumberFormatInfo.InvariantInfo) : headingReal;
                double magneticCorrection = headingMagnetic - headingReal;

                // Folded into -180..180: true 350 and magnetic 10 give -340, which becomes +20.
                if (magneticCorrection > 180)
                    {
                    magneticCorrection -= 360;
                    }
                if (magneticCorrection < -180)
                    {
                    magneticCorrection += 360;
                    }

                m_currentGPSPosition.Heading = headingReal;
                m_currentGPSPosition.MagneticCorrection = magneticCorrection;
                }

            return false;           // doesn't trigger a new reading
            }

        private bool HandleStandardDeviationsSentence (string[] components)
            {
            // Field 2 is RMS, 6-8 the latitude, longitude and altitude standard deviations; empty
            // fields throw.
            m_currentGPSPosition.RMS = double.Parse (components[2], NumberFormatInfo.InvariantInfo);
            m_currentGPSPosition.SigmaLatitude = double.Parse (components[6], NumberFormatInfo.InvariantInfo);
            m_currentGPSPosition.SigmaLongitude = double.Parse (components[7], NumberFormatInfo.InvariantInfo);
            m_currentGPSPosition.SigmaElevation = double.Parse (components[8], NumberFormatInfo.InvariantInfo);

            return true;
            }
        private bool HandleDateTimeSentence (string[] components)
            {
            // Fields 2-4 are day, month and four-digit year, so no 2000 offset applies.
            m_currentGPSPosition.UTCTime = ReadUTCTime (components[1], components[2], components[3], components[4]);
            return true;
            }

        // method called for parsing local positional data (relative to a site origin) in meters.
        private static bool ReadEastingNorthing (out double valueInMeters, string valueString, string unitsString)
            {
            valueInMeters = 0.0;
            if (valueString.Length < 1)
                {
                return false;
                }

            valueInMeters = double.Parse (valueString, NumberFormatInfo.InvariantInfo);

            return true;
            }

        // If this sentence appears (typically once per SATCOM update from a Leica configuration; the base may receive corrections from multiple sites, each of which will need
        // to generate an NMEA message), we use information included to provide enhanced precision and more context for the accuracy of the reading.
        private bool HandleLeicaLocalPositionQualitySentence (string[] components)
            {
            m_currentGPSPosition.GotLLQ = true;             // triggers additional processing when the RMC and GGA messages are passed along

            double value;
            // Fields 3-4 are easting and 5-6 northing, each a value and its unit; units are not
            // checked.
            if (ReadEastingNorthing (out value, components[3], components[4]))
                {
                m_currentGPSPosition.Easting = value;
                }
            if (ReadEastingNorthing (out value, components[5], components[6]))
                {
                m_currentGPSPosition.Northing = value;
                }

            if (components.Length > 7 && components[7].Length > 0)              // Component (7) may be missing, which "should" mean all high precision.  But it has actually been seen here and there to go less than high presision.
                {
                int fixQuality = int.Parse (components[7]);
                // Only quality codes 0-3 map to EastingNorthingFixQuality; other codes keep the
                // earlier value.
                if (fixQuality >= 0 && fixQuality <= 3)
                    {
                    m_currentGPSPosition.EastingNorthingFixQuality = (EastingNorthingFixQuality)fixQuality;
                    }
                }

            // Field 10 is elevation and 11 its unit; an LLQ elevation replaces the one from GGA.
            if (components.Length > 10 && components[10].Length > 0)
                {
                if (ReadElevation (out value, components[10], components[11]))
                    {
                    m_currentGPSPosition.Elevation = value;
                    }
                }

            return true;
            }

        // We are beginning to see these messages at times, so it is important that we do not throw unhandled exceptions, lest we miss the good NMEA messages as well!
        // So the signature and logic are in place to handle them anyway, we just ignore them for now.  This datum is particularly helpful for measured horizontal and vertical
        // standard deviation, whereas GST takes into account the shape of the ellipse (were it to have an actual ellipse-shape because it "slanted" and "grew" over time).
        //
        // Example: $PGRME,15.0,M,45.0,M,25.0,M*22
        //
        // 15.0,m    HPE (Horizontal error, 15 meters)
        // 45.0,m    VPE (Vertical error, 45 meters)
        // 25.0,m    EPE (Estimated position error, 25 meters)
        private bool HandleGarminErrorSentence (string[] components)
            {
            return false;
            }

        // Documentation exists, but we don't need it, so I'm not going to spend any time on it right now.  If used these should be manageable to add...
        private bool HandleAckSentence (string[] components)
            {
            return false;
            }
        private bool HandleFrequencySetSentence (string[] components)
            {
            return false;
            }
        private bool HandleScanningFrequencyInformationSentence (string[] components)
            {
            return false;
            }
        private bool HandleMultipleDataIdentificationSentence (string[] components)
            {
            return false;
            }
        }
    }
