namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Supports the playback of previously captured NMEA files
  /// </summary>
  public interface IGPSPlaybackDevice : IGPSDevice
    {
    /// <summary>
    /// Start playing captured NMEA message file
    /// </summary>
    void Start();

    /// <summary>
    /// Temporarily stop playback
    /// </summary>
    void Pause();

    /// <summary>
    /// Go back to the beginning of the file
    /// </summary>
    void ToBeginning();

    /// <summary>
    /// Stop and reset file playback to the beginning
    /// </summary>
    void Stop();

    /// <summary>
    /// Speed up or slow down the rate of playback by some factor
    /// </summary>
    void MultiplySpeedBy(double factor);
    }
  }
