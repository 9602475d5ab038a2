/*
 * Plays back a recorded NMEA text file on a background thread, passing each line to the base
 * class's OnRawGPSDataFromFile. StartReading opens the file and starts the thread. The thread
 * first finds the earliest sentence carrying a time to set RecordingStartTime, then streams lines
 * until end of file. A set RestartFlag rewinds it and resets the timing fields. NowReading is true
 * until the thread clears its own field on exit.
 */
using System;
using System.IO;
using System.Threading;

namespace Bentley.GlobalPosition
  {
  internal class NMEAFileReader : GPSFileReader
    {
    StreamReader m_streamReader;
    Thread m_playbackThread;
    bool m_disposed;
    string m_fileName;

    public NMEAFileReader(string fileName, double playbackRatio)
      : base(playbackRatio)
      {
      m_fileName = fileName;
      }

    protected override void Dispose(bool disposing)
      {
      if (!m_disposed)
        {
        try
          {
          if (disposing)
            {
            if (m_streamReader != null)
              {
              m_streamReader.Dispose();
              m_streamReader = null;
              }
            if (m_playbackThread != null)
              {
              // Stops a playback thread that may still be reading lines.
              m_playbackThread.Abort();
              m_playbackThread = null;
              }
            }
          m_disposed = true;
          }
        finally
          {
          base.Dispose(disposing);
          }
        }
      }
    
    public override void StartReading()
      {
      m_streamReader = new StreamReader(m_fileName);
      m_playbackThread = new Thread(new ThreadStart(this.ReadFileAndSendEvents));
      m_playbackThread.Name = "NMEAPlayback";
      m_playbackThread.Start();
      }

    public override bool NowReading()
      {
      return (null != m_playbackThread);
      }

    /// <summary>
    /// Gets the time from a GPRMC or GPZDA sentence
    /// </summary>
    private DateTime TimeFromSentence(string nmeaSentence)
      {
      // RMC carries time in field 1 and date in field 9; ZDA carries time, day, month and year in
      // fields 1 to 4.
      if (nmeaSentence.StartsWith("$GPRMC"))          // Use the RMC message
        {
        string[] fields = nmeaSentence.Split(',');

        return NMEAGPSDevice.ReadUTCTime(fields[1], fields[9]);
        }
      else if (nmeaSentence.StartsWith("$GPZDA"))
        {
        string[] fields = nmeaSentence.Split(',');

        return NMEAGPSDevice.ReadUTCTime(fields[1], fields[2], fields[3], fields[4]);
        }
      // MinValue means the line has no usable time, which FindFirstTime uses to skip it.
      return DateTime.MinValue;
      }

    private DateTime FindFirstTime()
      {
      string line;

      while (null != (line = m_streamReader.ReadLine()))
        {
        DateTime nmeaTime;
        if (DateTime.MinValue != (nmeaTime = TimeFromSentence(line)))
          {
          // The scan consumed lines, so the file is reopened to replay from the first line.
          m_streamReader.Close();
          m_streamReader = new StreamReader(m_fileName);
          return nmeaTime;
          }
        }
      return DateTime.MinValue;
      }

    private void ReadFileAndSendEvents()
      {
      try
        {
        // If no line has a time, the reader is left at end of file and the loop below sends
        // nothing.
        RecordingStartTime = FindFirstTime();      // Rewind to beginning of file and find the start time
        PlaybackStartTime = DateTime.Now;
        CumulativePauseTime = new TimeSpan(0);

        string line;
        while (null != (line = m_streamReader.ReadLine()))
          {
          if (RestartFlag)
            {
            // The line read when the flag is seen is dropped rather than sent.
            RestartFlag = false;
            m_streamReader.Close();
            m_streamReader = new StreamReader(m_fileName);
            RecordingStartTime = FindFirstTime();      // Rewind to beginning of file and find the start time
            PlaybackStartTime = DateTime.Now;
            CumulativePauseTime = new TimeSpan(0);
            }
          else
            {
            OnRawGPSDataFromFile(line);
            }
          }

        }
      catch (Exception)
        {
        }
      // Runs after normal end and after swallowed errors; it skips the close if the reader was
      // already disposed and set to null.
      StreamReader reader = m_streamReader;
      if (reader != null)
        reader.Close();
      m_streamReader = null;
      // Clearing this makes NowReading return false once playback ends.
      m_playbackThread = null;
      }
    }
  }
