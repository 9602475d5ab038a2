namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Indication delegate for devicechange event
  /// </summary>
  public delegate void DeviceChangeHandler(object sender, DeviceChangeEventArgs args);
  }
