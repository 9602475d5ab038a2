using Bentley.ECObjects.Instance;

namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Factory interface for GPS Devices
  /// </summary>
  /// <remarks>Your device driver must implement this interface to expose your GPS Device to consumers via the 
  /// GPSManger</remarks>

  /// <example>
  /// Implement the methods in this interface and create and instance in order to be automatically enumerated by the GPSManager.  Create an instance as follows:
  /// 
  /// public MyGPSDeviceFactory
  /// 
  /// Simply creating a factory object that implements IGPSFactory, will cause automatic load of your device.  It must be in the same DLL
  /// as BentleyGlobalPosition.dll and have an [InstanceOnLoad] attribute.
  /// </example>
  public interface IGPSFactory
    {
    /// <summary>
    /// Create the device based on the specified arguments
    /// </summary>
    /// <param name="args">A set of strings from the calling program that may contain information from the Command Line
    /// used in determining which GPS Device to create.</param>
    /// <param name="statusReporter">A class capable of sending string status reports to the user.</param>
    /// <returns>IGPSDevice suitable for passing to GPSManager.</returns>
    IGPSDevice CreateDevice(string[] args, IGPSStatusReporter statusReporter);

    /// <summary>
    /// Provide the device name
    /// </summary>
    /// <value>User recognizable string describing the device type, driver interface or manufacturer</value>
    string DeviceName
      {
      // Shown to users and may be localized.
      get;
      }

    /// <summary>
    /// Provide the device driver name
    /// </summary>
    /// <value>Name identifying the driver interface</value>
    string DeviceDriverName
      {
      // A stable, non-localized identifier for the driver.
      get;
      }

    /// <summary>
    /// Provide the device ID
    /// </summary>
    ///<value>Factory must obtain a unique ID for their devices</value>
    int DeviceId
      {
      // Should be unique across factories so users can tell devices apart.
      get;
      }

    /// <summary>
    /// Get the device settings
    /// </summary>
    /// <returns>ECInstanceList containing settings as ECInstances</returns>
    ECInstanceList GetSettings();
    }
  }
