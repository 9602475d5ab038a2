using System;
using System.Threading;
namespace Bentley.GlobalPosition
{
    /// <summary>Abstract class from which to inherit to implement a reader to play back recorded files.</summary>
    public abstract class GPSFileReader : IDisposable
    {
        private const int INTERPOLATION_TIME = 60; /* milliseconds */
        private DateTime m_playbackStartTime;
        private DateTime m_recordingStartTime;
        private DateTime m_recordingLastTime;
        private double m_playbackRatio;
        private bool m_disposed = false;
        private IGPSPosition m_lastPosition;
        private ManualResetEvent m_pauseGate;
        private bool m_paused;
        private TimeSpan m_cumulativePauseTime;
        private bool m_restartFlag;
        /// <summary>Function to implement to start reading a file and sending position reports</summary>
        public abstract void StartReading();
        /// <summary>Function to implement to return "true" if a file is currently being read.</summary>
        public abstract bool NowReading();
        /// <summary>Constructor for class GPSFileReader.</summary>
        /// <param name="playbackRatio">Initial ratio of playback rate to recording rate.</param>
        /// <returns>The newly-created GPSFileReader.</returns>
        public GPSFileReader(double playbackRatio)
        {
            m_playbackRatio = playbackRatio;
            m_cumulativePauseTime = new TimeSpan(0);
            m_pauseGate = new ManualResetEvent(true);
            m_paused = false;
        }
        /// <summary>Disposes a GPSFileReader.</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
		}
		/// <summary>Disposes a GPSFileReader. May be overridden by subclasses.</summary>
		/// <param name="disposing">True to verify that Dispose was called, false otherwise</param>
		protected virtual void Dispose(bool disposing)
        {
            // The base class holds a ManualResetEvent, but this only records that disposal has
            // happened.
            if (false == m_disposed)
                m_disposed = true;
        }
        /// <summary>Gets or sets the current playback rate ratio.</summary>
        /// <value>Ratio of playback rate to recording rate. This can be changed during playback, and is effective immediately.</value>
        public double PlaybackRatio
        {
            get {return m_playbackRatio;}
            set
            {
                m_playbackRatio = value;
                // Changing the ratio re-anchors both clocks at the last fix sent, so the new ratio
                // applies only from that point on and earlier elapsed time is not rescaled.
                m_playbackStartTime = System.DateTime.Now;
                m_recordingStartTime = m_recordingLastTime;
                // The pause total belongs to the old anchor and must be cleared with it, or it
                // would be subtracted again from the new playback interval.
                m_cumulativePauseTime = new TimeSpan(0);
            }
        }
        /// <summary>Gets or sets a value indicating whether the file is playing or paused.</summary>
        /// <value>true to play, false to pause. Changes whether the file is playing or paused immediately.</value>
        public bool Paused
        {
            get {return m_paused;}
            set
            {
                if (value)
                {
                    m_paused = true;
                    m_pauseGate.Reset();
                }
                else
                {
                    m_paused = false;
                    m_pauseGate.Set();
                }
            }
        }
        /// <summary>Gets or sets the recording start time.</summary>
        /// <value>The recording time corresponding with the playback start time.</value>
        protected DateTime RecordingStartTime
        {
            get {return m_recordingStartTime;}
            set {m_recordingStartTime = value;}
        }
        /// <summary>Gets or sets the current playback start time.</summary>
        /// <value>The time at which playback of the file is taking place.</value>
        protected DateTime PlaybackStartTime
        {
            get {return m_playbackStartTime;}
            set {m_playbackStartTime = value;}
        }
        /// <summary>Gets or sets the time the playback has spent thus far pausing.</summary>
        /// <value>The time that the file has spent paused, during the replay.</value>
        protected TimeSpan CumulativePauseTime
        {
            get {return m_cumulativePauseTime;}
            set {m_cumulativePauseTime = value;}
        }
        /// <summary>Gets or sets the restart flag.</summary>
        /// <value>A flag which indicates, when true, that the file reader thread should
        /// restart reading the file.</value>
        protected bool RestartFlag
        {
            get {return m_restartFlag;}
            set {m_restartFlag = value;}
        }
		/// <summary>Jumps back to position reports at the beginning of the file.</summary>
		public void ToBeginning()
		{
			// While a read is running, the reader thread is expected to see RestartFlag; it is
			// unpaused first so that the thread is not left blocked on the gate.
			if (this.NowReading())
			{
				this.Paused = false;
				this.RestartFlag = true;
			}
			else
			{
				this.StartReading();
			}
		}
		/// <summary>Used by derived classes when pausing, so that the time spent paused when recording is not played back.</summary>
		/// <param name="recordingPauseTime">The time that the recording spent paused.</param>
		public void AdjustTimeForPauseInRecording(TimeSpan recordingPauseTime)
        {
            // Moving the recording anchor later removes the recorded pause from the elapsed
            // recording time, so it is not waited out during playback.
            m_recordingStartTime = m_recordingStartTime.Add(recordingPauseTime);
        }
        /// <summary>Calculates whether to sleep before sending a position report, and for how long.</summary>
        /// <param name="fromRecording">The time at which the position report was recorded.</param>
        /// <returns>Time in milliseconds to sleep.</returns>
        private int GetWaitTime(DateTime fromRecording)
        {
            // get the time since the recording was started:
            var recordingElapsedTime = new TimeSpan(fromRecording.Ticks - m_recordingStartTime.Ticks);
            
            // get the time since playback was started:
            var playbackElapsedTime = new TimeSpan(System.DateTime.Now.Ticks - m_playbackStartTime.Ticks);
            
            // calculate time in milliseconds between the two events
            double recordingTimeMilliseconds = recordingElapsedTime.TotalMilliseconds;
            // Time spent blocked on the pause gate is subtracted so that a pause does not count as
            // elapsed playback time, otherwise playback would rush through the fixes after
            // resuming.
            double playbackTimeMilliseconds = playbackElapsedTime.TotalMilliseconds - m_cumulativePauseTime.TotalMilliseconds;
            
            // calculate how many milliseconds we need to sleep:
            double desiredWaitTime = (int)((recordingTimeMilliseconds - (playbackTimeMilliseconds * m_playbackRatio)) / m_playbackRatio);
            
            // save the last time recorded
            m_recordingLastTime = fromRecording;
            
            // return a positive value or zero:
            if (desiredWaitTime <= 0)                   {return 0;}
            // Waits are capped at one minute, so a long gap in the recording never stalls playback
            // for more than 60000 ms per fix.
            if (desiredWaitTime > 60000)                {return 60000;}
            return (int)desiredWaitTime;
        }
        /// <summary>Handles position reports as read from a file, including time pauses and interpolation.</summary>
        /// <param name="position">Position report to send, with a timestamp.</param>
        public void SendPositionReports(IGPSPosition position)
        {
            DateTime recordingTime;
            // A fix without a timestamp cannot be scheduled, so it is dropped and does not become
            // the base for interpolation.
            if (DateTime.MinValue == (recordingTime = position.UTCTime))
                return;
            
            // pause this thread, if Paused is true
            DateTime beforePararTime = System.DateTime.Now;
            // Blocks while Paused is true; the gate starts signalled in the constructor, so
            // playback runs until paused.
            m_pauseGate.WaitOne();
            DateTime afterPauseTime = System.DateTime.Now;
            TimeSpan pausedTime = new TimeSpan(afterPauseTime.Ticks - beforePararTime.Ticks);
            // The wait is measured even when the gate is already open, so a few ticks may be added
            // on every fix.
            m_cumulativePauseTime = m_cumulativePauseTime.Add(TimeSpan.FromMilliseconds(pausedTime.TotalMilliseconds));
            
            // determine if we're going to sleep this thread before sending this position report:
            int waitTime = GetWaitTime(recordingTime);
            
            // interpolation, if we have time to waste, and we have a second position report:
            if (null != m_lastPosition && waitTime >= (INTERPOLATION_TIME * 2))
            {
                // determine how many interpolation events to insert, and also what sleep time each should get:
                int numInterpolationEvents = (int)(waitTime / (double)INTERPOLATION_TIME);
                int sleepTimeToUse = (int)(waitTime / (double)(numInterpolationEvents + 1));
                
                // analyze the first two position reports for differences:
                PositionDataAvailable avail1 = m_lastPosition.DataAvailable;
                PositionDataAvailable avail2 = position.DataAvailable;
                // Only fields present in both fixes are interpolated, and any field missing from
                // either stays unset in the estimated position.
                PositionDataAvailable availMatch = avail1 & avail2;
                double longitudeDiff = ((availMatch & PositionDataAvailable.Longitude) != 0)    ? position.Longitude - m_lastPosition.Longitude : 0;
                double latitudeDiff = ((availMatch & PositionDataAvailable.Latitude) != 0)      ? position.Latitude - m_lastPosition.Latitude : 0;
                double velocityDiff = ((availMatch & PositionDataAvailable.Velocity) != 0)      ? position.Velocity - m_lastPosition.Velocity : 0;
                double heightDiff = ((availMatch & PositionDataAvailable.Height) != 0)          ? position.Height - m_lastPosition.Height : 0;
                double elevationDiff = ((availMatch & PositionDataAvailable.Elevation) != 0)    ? position.Elevation - m_lastPosition.Elevation : 0;
                double eastingDiff = ((availMatch & PositionDataAvailable.Easting) != 0)        ? position.Easting - m_lastPosition.Easting : 0;
                double northingDiff = ((availMatch & PositionDataAvailable.Northing) != 0)      ? position.Northing - m_lastPosition.Northing : 0;
                TimeSpan UTCTimeDiff = new TimeSpan(((availMatch & PositionDataAvailable.UTCTime) != 0) ? (position.UTCTime.Ticks - m_lastPosition.UTCTime.Ticks) : 0);
                
                double headingDiff = 0;
                if ((availMatch & PositionDataAvailable.Heading) != 0)
                {
                    headingDiff = position.Heading - m_lastPosition.Heading;
                    // The heading change is folded into -180..180 so the estimate turns the short
                    // way. Example: 350 to 10 gives a difference of +20, not -340.
                    if (headingDiff > 180)
                    {
                        headingDiff -= 360;
                    }
                    else if (headingDiff < -180)
                    {
                        headingDiff += 360;
                    }
                }
                
                // initialize the interpolated position report:
                GPSPosition interpolatedPosition = new GPSPosition();
                interpolatedPosition.Synthesized = true;
                
                // non-interpolated data in interpolated_position (copying from one of the two position reports):
                if ((availMatch & PositionDataAvailable.MagneticCorrection) != 0)       {interpolatedPosition.MagneticCorrection = m_lastPosition.MagneticCorrection;}
                if ((availMatch & PositionDataAvailable.MagneticCorrection) != 0)       {interpolatedPosition.MagneticCorrection = m_lastPosition.MagneticCorrection;}
                if ((availMatch & PositionDataAvailable.PDOP) != 0)                     {interpolatedPosition.PDOP = m_lastPosition.PDOP;}
                if ((availMatch & PositionDataAvailable.HDOP) != 0)                     {interpolatedPosition.HDOP = m_lastPosition.HDOP;}
                if ((availMatch & PositionDataAvailable.VDOP) != 0)                     {interpolatedPosition.VDOP = m_lastPosition.VDOP;}
                if ((availMatch & PositionDataAvailable.SatellitesUsed) != 0)           {interpolatedPosition.SatellitesUsed = m_lastPosition.SatellitesUsed;}
                if ((availMatch & PositionDataAvailable.SatellitesInView) != 0)         {interpolatedPosition.SatellitesInView = m_lastPosition.SatellitesInView;}
                if ((availMatch & PositionDataAvailable.FixDimension) != 0)             {interpolatedPosition.FixDimension = m_lastPosition.FixDimension;}
                if ((availMatch & PositionDataAvailable.FixType) != 0)                  {interpolatedPosition.FixType = m_lastPosition.FixType;}
                if ((availMatch & PositionDataAvailable.EastingNorthingFixQuality) != 0){interpolatedPosition.EastingNorthingFixQuality = m_lastPosition.EastingNorthingFixQuality;}
                if ((availMatch & PositionDataAvailable.UseEastingNorthing) != 0)       {interpolatedPosition.UseEastingNorthing = m_lastPosition.UseEastingNorthing;}
                
                // send interpolation events, interpolate those fields which are available in both:
                for (int i = 1; i <= numInterpolationEvents; ++i)
                {
                    // The fraction runs strictly between 0 and 1, so neither recorded fix is
                    // repeated. Example: 4 events give 0.2, 0.4, 0.6, 0.8.
                    double fraction = i / (double)(numInterpolationEvents + 1);
                    
                    if ((availMatch & PositionDataAvailable.Longitude) != 0)            {interpolatedPosition.Longitude = m_lastPosition.Longitude + (fraction * longitudeDiff);}
                    if ((availMatch & PositionDataAvailable.Latitude) != 0)             {interpolatedPosition.Latitude = m_lastPosition.Latitude + (fraction * latitudeDiff);}
                    if ((availMatch & PositionDataAvailable.Velocity) != 0)             {interpolatedPosition.Velocity = m_lastPosition.Velocity + (fraction * velocityDiff);}
                    if ((availMatch & PositionDataAvailable.Height) != 0)               {interpolatedPosition.Height = m_lastPosition.Height + (fraction * heightDiff);}
                    if ((availMatch & PositionDataAvailable.Elevation) != 0)            {interpolatedPosition.Elevation = m_lastPosition.Elevation + (fraction * elevationDiff);}
                    if ((availMatch & PositionDataAvailable.Easting) != 0)              {interpolatedPosition.Easting = m_lastPosition.Easting + (fraction * eastingDiff);}
                    if ((availMatch & PositionDataAvailable.Northing) != 0)             {interpolatedPosition.Northing = m_lastPosition.Northing + (fraction * northingDiff);}
                    if ((availMatch & PositionDataAvailable.Heading) != 0)
                    {
                        double addresult = m_lastPosition.Heading + (fraction * headingDiff);
                        // Wraps back into 0..360. A result of exactly 360 is kept as is.
                        if (addresult > 360)
                        {
                            addresult -= 360;
                        }
                        else if (addresult < 0)
                        {
                            addresult += 360;
                        }
                        interpolatedPosition.Heading = addresult;
                    }
                    if ((availMatch & PositionDataAvailable.UTCTime) != 0)
                    {
                        DateTime tempDateTime = m_lastPosition.UTCTime;
                        tempDateTime = tempDateTime.AddTicks((long)(fraction * UTCTimeDiff.Ticks));
                        interpolatedPosition.UTCTime = tempDateTime;
                    }
                    
                    // sleep here:
                    Thread.Sleep(sleepTimeToUse);
                    
                    // send a synthesized position report to the G.P.S. manager
                    GPSManager.Instance.SendPositionReport(interpolatedPosition);
                }
                
                // recalculate waitTime after the interpolation events:
                waitTime = GetWaitTime(recordingTime);
            }
            // Stored before sleeping, so the next fix interpolates from this one even if the sleep
            // is long.
            m_lastPosition = position;
                
            // sleep here:
            Thread.Sleep(waitTime);
            
            // send the (non-synthesized) position report to the G.P.S. manager:
            GPSManager.Instance.SendPositionReport(position);
        }
            
        //-----------------------------------------------------------------------------------
        // signal that raw G.P.S. data has been recorded in a file
        /// <summary>Event called when raw data has been read from a file containing G.P.S. receiver messages.</summary>
        /// <param name="GPSFileReader">The file reader in question.</param>
        /// <param name="event args">Object containing the data.</param>
        public event RawGPSDataHandler RawGPSDataFromFile;
        //-----------------------------------------------------------------------------------
        /// <summary>Signal that raw G.P.S. data has been recorded in a file. Used by derived file reader classes.</summary>
        /// <param name="stringData">The raw data.</param>
        protected void OnRawGPSDataFromFile(string stringData)
        {
            // Raised only when a handler is attached; with no subscribers the raw data is
            // discarded.
            if (null != RawGPSDataFromFile)
                RawGPSDataFromFile(this, new RawGPSDataEventArgs(stringData));
        }
        //-----------------------------------------------------------------------------------
        /// <summary>Signal that raw G.P.S. data has been recorded in a file. Used by derived file reader classes.</summary>
        /// <param name="data">The raw data.</param>
        protected void OnRawGPSDataFromFile(byte[] data)
        {
            if (null != RawGPSDataFromFile)
                RawGPSDataFromFile(this, new RawGPSDataEventArgs(data));
        }
    }
}
