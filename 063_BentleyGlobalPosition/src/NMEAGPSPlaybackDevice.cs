namespace Bentley.GlobalPosition
    {
    using System;
    using System.IO;
    using System.Resources;

    /// <summary>Almost exactly like the GPSDevice in terms of handling the NMEA sentences, but obviously subclasses the NMEA device instead of implementing the regular device--
    /// very useful for playback testing purposes</summary>
    public class NMEAGPSPlaybackDevice : NMEAGPSDevice, IGPSPlaybackDevice
        {
        private NMEAFileReader m_playbackReader;
        private bool m_disposed;
        private DateTime m_pauseStartTime;

        /// <summary>Constructor that takes only the filename and obtains necessary resources from the environment.</summary>
        /// <param name="fileName">Name of the file that contains a playback log</param>
        /// <param name="playbackRatio">Ratio at which the file will play back</param>
        /// <param name="statusReporter">Object to which status messages may be sent</param>
        /// <param name="stringResourceManager">The ResourceManager instance in which resources are stored.</param>
        public NMEAGPSPlaybackDevice (string fileName, double playbackRatio, IGPSStatusReporter statusReporter, ResourceManager stringResourceManager)
            : base (stringResourceManager)
            {
            // Checked up front so a missing file gets its own message instead of the generic
            // playback error.
            if (!File.Exists (fileName))
                {
                throw new GPSException (String.Format (GetLocalizedString ("PlaybackNoFile"), fileName));
                }

            try
                {
                // It is important that we read forwards.
                // Reason: Each GGA and RMC sentence has its own timestamp, which helps smooth out movement.  If we read backwards, when we see the older
                // RMC we would alternate backwards and forward jerky movements as we go.
                this.m_playbackReader = new NMEAFileReader (fileName, playbackRatio);
                // File lines go through pause/resume handling before the normal interpreter.
                this.m_playbackReader.RawGPSDataFromFile += new RawGPSDataHandler(SimulatedGPSDataAvailable);
                if (null != statusReporter)
                    {
                    statusReporter.ShowStatus (String.Format (GetLocalizedString ("NMEAPlayback"), fileName));
                    }
                }
            catch (Exception ex)            // could be IO Exception on file open or InvalidCast exception on row field conversion
                {
                throw new GPSException (String.Format (GetLocalizedString("PlaybackError"), fileName, ex.Message));
                }
            }

        // A stop or pause GPS simulation message between BeginReadLog and EndReadLog indicating that, in the (typical) next sentence,
        // a session has been resumed.  On playback we simply need to adjust for any time gaps in the log.
        private bool HandlePauseOrResumeSentence (string nmeaSentence)
            {
            // Recorded pause and resume records are handled here; they never reach
            // InterpretNMEASentence, which would not know them.
            if (!nmeaSentence.StartsWith ("$PBSI"))              // Not a pausing/resumption of logging, go on with somewhat normal processing
                {
                return false;
                }

            string withoutChecksum;
            if (NMEAGPSDevice.VerifyCheckSum (out withoutChecksum, nmeaSentence) == false)
                {
                return false;
                }

            // handle broken lines and identify the command
            string[] components = withoutChecksum.Split(',');				// break apart the comma-delimited components
            if (components.Length < 2)							// must have at least two (header + data), and were discounting anything that ends in a trailing comma
                {
                return false;
                }

            // In this case, we create a DateTime instance to keep track of when stopped, and subtract that from the datetime of the resumed record.
            if (nmeaSentence.StartsWith("$PBSIP"))
                {
                this.m_pauseStartTime = ReadUTCTime(components[1]);
                return true;
                }

            // resume...?
            if (nmeaSentence.StartsWith("$PBSIR"))
                {
                // Zero ticks means no pause is open, so a resume without a matching pause is
                // ignored.
                if (0 == this.m_pauseStartTime.Ticks)               // erroneous $PBSIR in recording, break out, nothing to do...
                    {
                    return true;
                    }

                DateTime tempTime = ReadUTCTime (components[1]);                  // grab the string cheats to create a valid UTC date...
                // The pause length is resume time minus pause time; both carry the current date,
                // so a pause across midnight comes out negative.
                TimeSpan timeOfPause = new TimeSpan(tempTime.Ticks - this.m_pauseStartTime.Ticks);     // and calculate difference
                this.m_playbackReader.AdjustTimeForPauseInRecording(timeOfPause);   // which is sent to the reader class so that it may adjust its stop time.
                // Resetting to zero ticks closes the pause so a repeated resume is ignored.
                this.m_pauseStartTime = new DateTime(0);                                  // For debugging, and reset as a sentinel
                return true;
                }
         		       
            return false;		// $PBSI not for us
            }

        private void SimulatedGPSDataAvailable(object sender, RawGPSDataEventArgs args)
            {
            if (!HandlePauseOrResumeSentence (args.StringData))
                {
                InterpretNMEASentence (args.StringData);
                }
            }

        #region "override" methods

        // Sends the GPSPosition to ourself if there's no reader available (which means the user
        // is recording new data while not playing back old data), or to the client so that it may be annotated
        // with simulation timings.
        internal override void StartNewReading ()
            {
            if (null == m_currentGPSPosition)
                {
                m_currentGPSPosition = new NMEAGPSPosition ();
                return;
                }

            // In NMEA systems, the RMC and the GGA sentences are on the same line, one right after another.  We assume that's the case here and
            // only send the location data after both lines are read.
            if (m_currentGPSPosition.GotRMC && m_currentGPSPosition.GotGGA)
                {
                // Playback reports go through the reader, which paces them by recorded time and
                // the playback ratio.
                if (null == m_playbackReader)
                    {
                    m_manager.SendPositionReport (m_currentGPSPosition);
                    }
                else
                    {
                    m_playbackReader.SendPositionReports (m_currentGPSPosition);
                    }
                m_currentGPSPosition = new NMEAGPSPosition ();
                }
            }

        #endregion

        #region IGPSPlaybackDevice implementation

        /// <summary>
        ///     Tells the mechanism that metes out the packets to start
        /// </summary>
        public virtual void Start ()
            {
            // Start both resumes a paused reader and begins a stopped one.
            if (null != this.m_playbackReader)
                {
                if (this.m_playbackReader.Paused)
                    {
                    m_playbackReader.Paused = false;
                    }
                else
                    {
                    this.m_playbackReader.StartReading ();
                    }
                }
            }

        /// <summary>
        ///     Tells the mechanism that metes out the packets to pause
        /// </summary>
        public virtual void Pause ()
            {
            if (null != this.m_playbackReader)
                {
                m_playbackReader.Paused = true;
                }
            }

        /// <summary>
        ///     Reset to the beginning of the logs
        /// </summary>
        public virtual void ToBeginning ()
            {
            if (null != this.m_playbackReader)
                {
                this.m_playbackReader.ToBeginning ();
                }
            }

        /// <summary>
        ///     Tells the mechanism that metes out the packets to stop
        /// </summary>
        public virtual void Stop ()
            {
            }

        /// <summary>
        ///     Changes of playback speed are not supported by this device
        /// </summary>
        public virtual void MultiplySpeedBy (double factor)
            {
            }

        /// <summary>Gets or sets the playback ratio; called by the user interface. Must not be less than zero.</summary>
        internal double PlaybackRatio
            {
            get
                {
                if (this.m_playbackReader != null)
                    {
                    return this.m_playbackReader.PlaybackRatio;
                    }
                    
                return 1.0;
                }
            set
                {
                if (this.m_playbackReader != null)
                    {
                    this.m_playbackReader.PlaybackRatio = value;
                    }
                }
            }

        #endregion
    
        /// <summary>Dispose pattern.</summary>
        protected override void Dispose (bool disposing)
            {
            // If you need thread safety, use a lock around these  
            // operations, as well as in your methods that use the resource. 
            if (!m_disposed)
                {
                try
                    {
                    if (disposing)
                        {
                        // Release managed resources.
                        if (null != this.m_playbackReader)
                            {
                            this.m_playbackReader.Dispose ();
                            this.m_playbackReader = null;
                            }
                        }
                    // Set before the base call so a second Dispose does nothing, even if the base
                    // throws.
                    m_disposed = true;              // Avoid thread hangover
                    }
                finally
                    {
                    base.Dispose (disposing);
                    }
                }
            }
        }
    }
