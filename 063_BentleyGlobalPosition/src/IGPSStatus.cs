namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Interface for getting GPS status
  /// </summary>
  public interface IGPSStatus
    {
    /// <summary>
    /// Check if the battery is low
    /// </summary>
    bool BatteryLow
      {
      get;
      }

    /// <summary>
    /// If supplied, get the battery level
    /// </summary>
    int BatteryLevel
      {
      // Meaningful only if the device reports battery levels.
      get;
      }
    }
  }
