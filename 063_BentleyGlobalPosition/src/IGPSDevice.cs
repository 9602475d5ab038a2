using System;

namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Used by GPSManager to supply data to consumers.
  /// </summary>
  public interface IGPSDevice : IDisposable
    {
    /// <summary>
    /// Start tracking positions at the given sampling interval
    /// </summary>
    void StartTracking(int samplingInterval, GPSManager manager);

    /// <summary>
    /// Stop tracking positions
    /// </summary>
    void StopTracking();

    /// <summary>
    /// File filter used when recording raw data from this device
    /// </summary>
    string RecordFileFilter
      {
      // Returns the filter used when recording raw data from this device.
      get;
      }

    /// <summary>
    /// File extension used when recording raw data from this device
    /// </summary>
    string RecordFileExtension
      {
      get;
      }

    /// <summary>
    /// Format a record marking a pause in recording
    /// </summary>
    bool FormatPauseRecord(out string stringData, out byte[] data, DateTime utcTime);

    /// <summary>
    /// Format a record marking the resumption of recording
    /// </summary>
    bool FormatResumeRecord(out string stringData, out byte[] data, DateTime utcTime);

    /// <summary>
    /// Raise an event indicating that raw data is available
    /// </summary>
    event RawGPSDataHandler RawGPSDataAvailable;
    }
  }
