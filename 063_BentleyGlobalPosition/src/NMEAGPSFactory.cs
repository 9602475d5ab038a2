using System;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using System.IO.Ports;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Factory for an NMEA GPS Device
  /// </summary>
  /// <remarks>
  /// To support a different GPS hardware device, you need to implement a factory similar to this one.  You need to
  /// derive from any of the various interfaces found in this library.  
  /// 
  /// IGPSFactory - Required interface for any GPS Device, the main entrypoint is CreateDevice()
  /// IGPSDevice - Main entrypoint for the device driver.  You have to implement all the methods in this interface
  /// IGPSStatusReporter - This interface routes text messages from your GPS driver to any program using this library
  /// List<GPSSatelliteInfo> - Satellite information object list for reporting positions
  /// IGPSPosition - This inteface is for reporting position information from the device
  /// IGPSStatues - This interface is for reporting status information about the GPS device
  /// 
  /// Your classes must be placed in the BentleyGlobalPosition.dll and an instance must be created.  The presence of
  /// an instance of a class that implements  IGPSFactory() causes the GPSManager to automatically create a list of 
  /// all devices  available to the user.  If multiple physical devices are supported, you will see them all in the 
  /// GPS Toolbar or StatusWindow.
  ///
  /// </remarks>

  [InstanceOnLoad]
  // This class that implements the IGPSFactory interface that enables us to supply the ability to open
  // NMEA messages capture from a com port or parse the NMEA messages from a captured file
  public class NMEAGPSFactory : IGPSFactory, IECPresentationFilter
    {
    // We enable the user to view and modify settings pertaining to our factory, similar to the way other
    // property pane settings work.  There is no good reason to write an ECBaseClass to cover this situation,
    // so we build at runtime.
    private IECInstance m_ecSettings;
    /// <summary>
    /// Built only on first use by SettingsSchema, which also builds the settings class and the
    /// serial port extended type.
    /// </summary>
    private ECSchema m_schema;
    private ECClass m_settingsClass;
    private GPSSettingsIO m_settingsIO;

    /// <summary>
    /// Null when the executing assembly's resources cannot be loaded; GetLocalizedString then
    /// returns an "XX-key-XX" marker instead of failing.
    /// </summary>
    private System.Resources.ResourceManager m_stringResourceManager;
    // Support for our property pane interface means we need to supply a list of user visible property names,
    // mostly this means supplying localized on the fly strings, since GPS interface don't prepare resource files
    // for each hardware/protocol implementation.

    bool m_allowFilePlayback;
    /// <summary>
    /// Created by SettingsSchema before SettingsClass runs, so the PortNum property gets the port
    /// name converter only when the schema is built first.
    /// </summary>
    private IECInstance m_serialPortExtendedType;

    // We cannot assume that it there is playback support, so we need to pass that in the constructor

    public NMEAGPSFactory(bool allowFilePlayback)
      {
      // Localized strings are looked up in this assembly's "LocalizableStrings" resources.
      Assembly myAssembly = Assembly.GetExecutingAssembly();
      
      m_stringResourceManager = new System.Resources.ResourceManager("LocalizableStrings", myAssembly);
      // Fixed for the life of the factory; it decides which properties exist, which settings store
      // is used, and whether file arguments are accepted.
      m_allowFilePlayback = allowFilePlayback;

      // Create an instance of this class to cause this factory to be known to the manager, and available
      // to all GPS applications.
      GPSManager.Instance.AddFactory(this);
      }

    // If we take the default constructor, they we allow file playback

    public NMEAGPSFactory()
      : this(true)
      {
      }

    // Create an actual device 
    public IGPSDevice CreateDevice(string[] args, IGPSStatusReporter statusReporter)
      {
      // Any parse or device construction failure is reported through the status reporter, and the
      // method returns null.
      try
        {
        // If there are command line arguments, then we look for a playback specifier, then the port number and baud rate
        if ((null != args) && (args.Length > 0))
          {
          // Only "FILE:" and "file:" are recognised; any other casing falls through to the serial
          // branch.
          if (args[0].StartsWith("FILE:") || args[0].StartsWith("file:"))
            {
            // Make sure file playbacks are allowed
            if (!m_allowFilePlayback)
              {
              if (null != statusReporter)
                {
                // The message is fixed English text, not a localized resource string.
                statusReporter.ShowStatus("Playback not allowed in this mode");
                }
              return null;
              }
            // Playback from a filename
            String fileName = args[0].Substring(5);
            // A ratio of 1.0 replays at recorded speed; a second argument overrides it.
            double playbackSpeed = 1.0;

            if (args.Length > 1)
              {
              // Parsed with invariant culture, so "2.5" means two and a half on every locale.
              playbackSpeed = double.Parse(args[1], System.Globalization.NumberFormatInfo.InvariantInfo);
              }
            return new NMEAGPSPlaybackDevice(fileName, playbackSpeed, statusReporter, m_stringResourceManager);
            }
          else
            {
            // A first argument that does not start with "COM" or "com" still selects the serial
            // branch, with port 1.
            int portNum = 1;

            if (args[0].StartsWith("COM") || args[0].StartsWith("com"))
              {
              // "COM3" yields port 3; text after "COM" that is not an integer throws and lands in
              // the catch.
              portNum = int.Parse(args[0].Substring(3));
              }
            // Used when no baud is given; 4800 is the standard NMEA 0183 rate.
            int baudRate = 4800;
            if (args.Length > 1)
              {
              // Parsed with the current culture, unlike the playback speed.
              baudRate = int.Parse(args[1]);
              }
            return new NMEAGPSDevice(portNum, baudRate, statusReporter, m_stringResourceManager);
            }
          }
        else    // No command line arguments
          {
          // Get the last settings from the user settings in effect
          IECInstance settingsInstance = ECSettings;
          int port;
          int baudRate;
          // Without playback there is no Source property, so a serial port is always used.
          if (!m_allowFilePlayback)       // Just serial port chosen with both playback and capture unallowed
            {
            // Null settings fall back to port 1 here, although freshly created settings get port
            // 8.
            port = settingsInstance["PortNum"].IsNull ? 1 : settingsInstance["PortNum"].IntValue;
            baudRate = settingsInstance["Baud"].IsNull ? 4800 : settingsInstance["Baud"].IntValue;
            return new NMEAGPSDevice(port, baudRate, statusReporter, m_stringResourceManager);
            }
          else            // Both capture and playback are allowed, so it's complicated
            {
            // A null Source counts as serial, so settings saved before Source existed still open a
            // port.
            if (settingsInstance["Source"].IsNull || settingsInstance["Source"].IntValue == (int)NMEASource.Commport)
              {
              port = settingsInstance["PortNum"].IsNull ? 1 : settingsInstance["PortNum"].IntValue;
              baudRate = settingsInstance["Baud"].IsNull ? 4800 : settingsInstance["Baud"].IntValue;
              return new NMEAGPSDevice(port, baudRate, statusReporter, m_stringResourceManager);
              }
            else if (settingsInstance["Source"].IntValue == (int)NMEASource.Playback)
              {
              // A relative default name resolves against the current working directory.
              string fileName = settingsInstance["PlaybackFile"].IsNull ? "GPSFile.txt" : settingsInstance["PlaybackFile"].StringValue;
              double playbackSpeed = settingsInstance["PlaybackSpeed"].IsNull ? 1.0 : settingsInstance["PlaybackSpeed"].DoubleValue;
              // A Source value other than Commport or Playback reaches neither branch and returns
              // null.
              return new NMEAGPSPlaybackDevice(fileName, playbackSpeed, statusReporter, m_stringResourceManager);
              }
            }
          }
        }
      catch (Exception error)
        {
        if (null != statusReporter)
          {
          statusReporter.ShowStatus(error.Message);
          }
        }
      // Null means no device was created; callers must check.
      return null;
      }

    public string DeviceName
      {
      get
        {
        // Display text, localized; DeviceDriverName stays fixed for code that matches on it.
        return GetLocalizedString("NMEAGPS");
        }
      }

    public string DeviceDriverName
      {
      get
        {
        return "NMEAGPS";
        }
      }

    // Manufacturers usually have some sort of registration process where they obtain a

    // unique identifier for their devices.  We have not implemented this process at this

    // time, but provides a way that users could distinguish between multiple GPS devices

    // That are capable of working with multiple GPS protocols and hardware platforms, such

    // as both CSI GPS devices as well as serial NMEA GPS devices.

    public int DeviceId
      {
      get
        {
        // A fixed identifier for this factory; changing it may break any stored reference to the
        // device.
        return 6323;
        }
      }

    public ECInstanceList GetSettings()
      {
      ECInstanceList list = new ECInstanceList();
      // The list always holds exactly one instance, the lazily created settings.
      list.Add(ECSettings);
      return list;
      }

    // We need to filter our properties to display different set of values based on the chosen source

    public PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
      {
      // We're in a weird state when the settings are not initialized
      if (null == m_ecSettings)
        {
        // Unknown leaves the pane's default behaviour unchanged.
        return PresentationFilterReturnValue.Unknown;
        }
      // We should only be displaying our settings class, but check just to cover ourselves

      if (propertyValue.Instance.ClassDefinition != m_settingsClass)
        {
        return PresentationFilterReturnValue.Unknown;
        }
      if (!m_allowFilePlayback)
        {
        // Without playback there is no Source property, so there is nothing to hide.
        return PresentationFilterReturnValue.Unknown;
        }

      // Source is read as an integer without a null check, unlike CreateDevice.
      if (m_ecSettings["Source"].IntValue == (int)NMEASource.Commport)      // Displaying Serial Port properties
        {
        if (propertyValue.AccessString.Equals("PlaybackFile") || propertyValue.AccessString.Equals("PlaybackSpeed"))
          {
          return PresentationFilterReturnValue.Hide;                    // Hide the inappropriate choices
          }
        }
      else if ((int)NMEASource.Playback == m_ecSettings["Source"].IntValue)         // Displaying playback values
        {
        if (propertyValue.AccessString.Equals("PortNum") || propertyValue.AccessString.Equals("Baud"))
          {
          return PresentationFilterReturnValue.Hide;                // Hide the serial port choices
          }
        }
      return PresentationFilterReturnValue.Unknown; //  Status quo, don't change anything
      }

    private string GetLocalizedString(string key)
      {
      string cleanResult;

      if (null == m_stringResourceManager || null == (cleanResult = m_stringResourceManager.GetString(key)))
        {
        // A missing key shows up visibly in the UI, for example "XX-Baud-XX", instead of throwing.
        cleanResult = string.Format("XX-{0}-XX", key);
        }
      return cleanResult;
      }

    private ECProperty CreateProperty(string propertyName, IECType propertyType)
      {
      ECProperty newProperty;

      newProperty = new ECProperty(propertyName, propertyType);
      // The property name doubles as the resource key for its label.
      newProperty.DisplayLabel = GetLocalizedString(propertyName);
      return newProperty;
      }
    
    // Lazy create of the settings class
    private ECClass SettingsClass
      {
      get
        {
        if (null != m_settingsClass)
          {
          return m_settingsClass;
          }
        // The category priority 200000 controls where the NMEA group sits among other categories
        // in the pane.
        IECInstance mainCategoryInstance = ECPropertyPane.CreateCategory("NMEA", GetLocalizedString("NMEAGPSSettings"), null, 200000, true);
        IECInstance fileExtended = ECPropertyPane.CreateExtendedType("GPSFileType");

        // Gives the PlaybackFile property a file picker editor in the pane.
        ECPropertyPane.SetExtendedTypeWinFormUIEditor(fileExtended, typeof(ECFilePickerEditor));

        m_settingsClass = new ECClass("NMEASettings");

        // Create the serial port extended type property type
        // Source MUST BE FIRST
        ECProperty sourceProperty = null;
        // Source is added to the class first; FilterProperty depends on its value to hide the
        // other properties.
        if (m_allowFilePlayback)
          {
          sourceProperty = CreateProperty("Source", ECObjects.ECObjects.IntegerType);
          ECPropertyPane.SetCategory(sourceProperty, mainCategoryInstance);
          ECPropertyPane.SetPriority(sourceProperty, 1000);

          // Array slots are indexed by enum value, so NMEASource values must stay 0 and 1.
          int[] sourceValues = new int[2];
          string[] sourceEnglish = new string[2];

          sourceValues[(int)NMEASource.Commport] = (int)NMEASource.Commport;
          sourceEnglish[(int)NMEASource.Commport] = GetLocalizedString("Serial");
          sourceValues[(int)NMEASource.Playback] = (int)NMEASource.Playback;
          sourceEnglish[(int)NMEASource.Playback] = GetLocalizedString("File");

          ECPropertyPane.SetStandardIntValues(sourceProperty, true, sourceEnglish, sourceValues);
          // Changing Source requires a reload, matching the device restart in ECSettingsChanged.
          ECPropertyPane.SetRequiresReload(sourceProperty);       // Each property change causes restart

          m_settingsClass.Add(sourceProperty);
          }

        ECProperty portNumProperty = CreateProperty("PortNum", ECObjects.ECObjects.IntegerType);

        ECPropertyPane.SetCategory(portNumProperty, mainCategoryInstance);
        ECPropertyPane.SetPriority(portNumProperty, 900);

        // If SettingsClass is built before SettingsSchema runs, this extended type is still null.
        ECPropertyPane.SetExtendedType(portNumProperty, m_serialPortExtendedType);
        m_settingsClass.Add(portNumProperty);

        // Values and their display strings must stay in the same order and length.
        int[] baudRates = new int[] { 1200, 2400, 4800, 9600, 19200, 38400, 56000, 57600, 115200, 128000, 256000 };
        string[] baudEnglish = new string[] { "1200", "2400", "4800", "9600", "19200", "38400", "56000", "57600", "115200", "128000", "256000" };

        ECProperty baudProperty = CreateProperty("Baud", ECObjects.ECObjects.IntegerType);
        ECPropertyPane.SetCategory(baudProperty, mainCategoryInstance);
        ECPropertyPane.SetPriority(baudProperty, 800);
        ECPropertyPane.SetStandardIntValues(baudProperty, true, baudEnglish, baudRates);
        m_settingsClass.Add(baudProperty);

        if (m_allowFilePlayback)
          {
          ECProperty fileProperty = CreateProperty("PlaybackFile", ECObjects.ECObjects.StringType);
          ECPropertyPane.SetCategory(fileProperty, mainCategoryInstance);
          ECPropertyPane.SetPriority(fileProperty, 700);
          string[] gpsFileFilters = new string[] { GetLocalizedString("NMEAFileFilter") };
          // The file picker opens in the user's Documents folder by default.
          string docFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

          ECPropertyPane.SetExtendedType(fileProperty, fileExtended);
          ECPropertyPane.SetFilePickerInfo(fileProperty, GetLocalizedString("OpenNMEAFile"), gpsFileFilters, 0, docFolder, false, false, false, false);

          m_settingsClass.Add(fileProperty);

          ECProperty playbackSpeedProperty = CreateProperty("PlaybackSpeed", ECObjects.ECObjects.DoubleType);
          ECPropertyPane.SetCategory(playbackSpeedProperty, mainCategoryInstance);
          ECPropertyPane.SetPriority(playbackSpeedProperty, 600);
          m_settingsClass.Add(playbackSpeedProperty);
          }

        return m_settingsClass;
        }
      }

    // Lazy create of the settings schema

    private ECSchema SettingsSchema
      {
      get
        {
        // Create the ECSchema if it isn't already created

        if (null != m_schema)
          {
          return m_schema;
          }
        // Note - the serial port name needs to be extended comm port aware
        // The GPS architecture makes is so that the GPSFactory doesn't know what
        // all factories got created, so no one can remove the GPSSchema (which is ok)

        m_serialPortExtendedType = ECPropertyPane.CreateExtendedType("NMEA.SerialPortName");
        ECPropertyPane.SetExtendedTypeTypeConverter(m_serialPortExtendedType, typeof(SerialPortNameTypeConverter));

        // Arguments are the schema name, version 1.0 and the prefix "NMEA".
        m_schema = new ECSchema("NMEASchema", 1, 0, "NMEA");

        // Add our class containing the settings the user can modify
        m_schema.AddClass(SettingsClass);
        return m_schema;
        }
      }

    // Lazy create of the ECSettings
    private IECInstance ECSettings
      {
      get
        {
        if (null != m_ecSettings)
          {
          return m_ecSettings;
          }
        // Saved settings are preferred; defaults are used only when nothing could be read.
        if (null != (m_ecSettings = SettingsIO.ReadSettings()))      // read the latest saved settings for this category
          {
          m_ecSettings.ECPropertyValueChanged += new ECPropertyValueChangedHandler(ECSettingsChanged);
          }
        if (null == m_ecSettings)
          {
          m_ecSettings = SettingsSchema.GetClass("NMEASettings").CreateInstance();
          // New settings default to port 8, not the port 1 used for null values in CreateDevice.
          m_ecSettings["PortNum"].IntValue = 8;
          m_ecSettings["Baud"].IntValue = 4800;
          if (m_allowFilePlayback)
            {
            m_ecSettings["Source"].IntValue = (int)NMEASource.Commport;
            // The default playback ratio is 4.0, four times recorded speed, unlike the 1.0 used
            // for null.
            m_ecSettings["PlaybackSpeed"].DoubleValue = 4.0;
            }
          m_ecSettings.ECPropertyValueChanged += new ECPropertyValueChangedHandler(ECSettingsChanged);
          }
        return m_ecSettings;
        }
      }

    private GPSSettingsIO SettingsIO
      {
      get
        {
        if (null == m_settingsIO)
          {
          // Separate stores keep the playback-enabled and capture-only schemas from reading each
          // other's saved settings.
          m_settingsIO = new GPSSettingsIO(m_allowFilePlayback ? "NMEAGPSSettings" : "NMEACaptureSettings", this.SettingsSchema);
          }
        return m_settingsIO;
        }
      }

    private void ECSettingsChanged(object sender, ECPropertyValueChangedEventArgs args)
      {
      IECPropertyValue pv = args.PropertyValue;

      if (null != pv)
        {
        // We know that the only reload property is the source, everything else is rapidly configurable, unless
        // in conflict
        if (pv.AccessString.Equals("PlaybackSpeed"))
          {
          NMEAGPSPlaybackDevice activeDevice = GPSManager.Instance.ActiveGPS as NMEAGPSPlaybackDevice;
          if (null != activeDevice)
            {
            activeDevice.PlaybackRatio = pv.DoubleValue;
            }
          }
        else
          {
          // Need to restart the device
          GPSManager.Instance.RestartGPS();
          }
        }
        // Every change is saved immediately, including when the property value is null.
        SettingsIO.WriteSettings(m_ecSettings);
      }
    }
  }
