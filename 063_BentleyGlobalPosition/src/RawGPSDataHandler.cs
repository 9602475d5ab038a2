namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Happens whenever raw data arrives from the underlying device driver
  /// </summary>
  public delegate void RawGPSDataHandler(object sender, RawGPSDataEventArgs args);
  }
