using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;


namespace Bentley.GlobalPosition
{
    /// <summary>
    /// Class that manages the loading and use of GPS device modules
    /// </summary>
    public class GPSManager
    {
        #region Private fields
        private List<IGPSFactory> m_factoryList;
        private IGPSPosition m_latestPosition;               // latest Position that was reported, accounting for corrections
        private IGPSPosition m_latestUncorrectedPosition;    // latest Position that was reported before
        /// <summary>
        /// Created on first access to Instance and kept afterwards; nothing here resets it.
        /// </summary>
        private static GPSManager s_instance;

        private GPSStatus m_gpsStatus;
        private IGPSDevice m_activeGPS;                      // The device constructed by the factory
        private IGPSStatusReporter m_statusReporter;
		private IGPSPositionCorrector m_positionCorrector;
        private IECInstance m_ecSettings;
        private ECSchema m_schema;
        private ECClass m_settingsClass;
		private GPSSettingsIO m_settingsIO;
        private ResourceManager m_stringResourceManager;
        #endregion

        #region Properties

        // Property accessor for GPSManager singleton object
        public static GPSManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new GPSManager();
                }

                return s_instance;
            }
        }

        // cTor
        // GPSManager is a singleton object
        private GPSManager()
        {
            m_gpsStatus = new GPSStatus();
            m_settingsIO = null;
            Assembly thisAssemby = Assembly.GetExecutingAssembly();
            // Localized labels come from the "LocalizableStrings" resources in this assembly.
            // GetLocalizedString handles a missing resource or key.
            m_stringResourceManager = new ResourceManager("LocalizableStrings", thisAssemby);
        }

        // This is internal--called by IGPSFactory implementations so they can register...
        // Used by IGPSFactory implementations only.
		public void AddFactory(IGPSFactory factory)
		{
			if (m_factoryList == null)
			{
				m_factoryList = new List<IGPSFactory>();
			}
			// Registration order matters. The first factory is the fallback default, and
			// GetFactoryFromString returns the earliest prefix match. Duplicates are not checked.
			m_factoryList.Add(factory);
		}

        // Determine which of the registered factories will be used by default.
        // First considers whether the user has any stored preference.
        private IGPSFactory DefaultFactory
        {
            get
            {
                if (null == m_factoryList)
                {
                    return null;
                }

                // See if the caller has any stored preferences
                int type = -1;
                // Reading ECSettings may load the settings file, or build a fresh instance, on
                // first use.
                IECInstance settings = ECSettings;
                if (null != settings)
                {
                    IECPropertyValue val = settings.GetPropertyValue("GPSType");
                    if (null != val && !val.IsNull)
                    {
                        type = val.IntValue;
                    }
                }

                // See if the caller's preferred type is available
                foreach (IGPSFactory factory in m_factoryList)
                {
                    // A missing or negative stored type accepts the first factory in the list.
                    if (type < 0 || type == factory.DeviceId)
                    {
                        return factory;
                    }
                }

                // No hope for the preference, so offer the first one we have
                if (m_factoryList.Count > 0)
                {
                    return m_factoryList[0];
                }

                return null;

            }
        }

        // Compare the supplied string with device driver names registered with the SwitchBoard until a match is found.
        private IGPSFactory GetFactoryFromString(string gpsName)
        {
            if (m_factoryList == null)
            {
                return null;
            }

            // The match is a case-insensitive prefix match, so an argument "ab" selects a driver
            // named "ABC". An empty argument matches every name, so the first factory is returned.
            string upargument = gpsName.ToUpper();
            // Get all installed factory objects
            foreach (IGPSFactory factory in m_factoryList)
            {
                string factoryName = factory.DeviceDriverName.ToUpper();
                if (factoryName.StartsWith(upargument))
                {
                    return factory;
                }
            }
            return null;
        }
        #endregion

        // Build a device object from the supplied arguments
        // If no factory can be inferred from the arguments, the default factory
        // is used.
        public IGPSDevice FindGPS(String[] args)
        {
            // The previous device is stopped and disposed before a new one is chosen. If no
            // factory is found, ActiveGPS stays null.
            if (m_activeGPS != null)
            {
                m_activeGPS.StopTracking();
                m_activeGPS.Dispose();
                m_activeGPS = null;
            }

            IGPSFactory factory = null;
            if ((args != null) && (args.Length > 0))
            {
                // A matched driver name is consumed: {"abc", "x", "y"} passes {"x", "y"} to the
                // device. Unmatched arguments go whole to the default factory.
                if ((factory = GetFactoryFromString(args[0])) != null)
                {
                    //shift all the elements
                    string[] clean = new string[args.Length - 1];
                    Array.Copy(args, 1, clean, 0, args.Length - 1);
                    args = clean;
                }
            }

            if (factory == null) factory = DefaultFactory;

            if (factory != null)
            {
                m_activeGPS = factory.CreateDevice(args, m_statusReporter);
            }

            // Raised on every call, with null when no device could be created.
            OnGPSDeviceChanged(m_activeGPS);

            return m_activeGPS;
        }

        /// <summary>
        /// Returns the currently selected GPS Device.
        /// </summary>
        /// <returns></returns>
        public IGPSDevice RestartGPS()
        {
            // Null arguments select the default factory, which reflects the saved GPSType.
            // Tracking starts only if a device was created.
            if (FindGPS(null) != null)
            {
                m_activeGPS.StartTracking(1000, this);
            }
            return m_activeGPS;
        }

        /// <summary>
        /// Gets the resource manager used to retrieve localized strings used
        /// by the GPSManager and the GPS factories and devices it contains.
        /// </summary>
        public ResourceManager StringResourceManager
        {
            get
            {
                return m_stringResourceManager;
            }
        }

        /// <summary>
        /// Gets the currently selected GPS device.
        /// </summary>
        public IGPSDevice ActiveGPS
        {
            get
            {
                return m_activeGPS;
            }
        }

        /// <summary>
        /// Gets or sets the active corrector object
        /// </summary>
        public IGPSPositionCorrector PositionCorrector
        {
            get
            {
                return m_positionCorrector;
            }

            set
            {
                m_positionCorrector = value;
            }
        }

        /// <summary>
        /// Gets or sets the status reporter that is handed to devices
        /// when they are created by a factory.
        /// </summary>
        public IGPSStatusReporter StatusReporter
        {
            get
            {
                return m_statusReporter;
            }

            set
            {
                m_statusReporter = value;
            }
        }

        /// <summary>
        /// Gets the latest valid GPS position that was read, after correction (if any).
        /// Note that getting a changed value of LatestPosition does not cause an event to be raised.
        /// </summary>
        public IGPSPosition LatestPosition
        {
            get
            {
                return m_latestPosition;
            }
        }

        // Get a snapshot of the current GPS status
        public IGPSStatus GetStatus()
        {
            // Returns the shared status object, not a copy, so callers see later changes to it.
            return m_gpsStatus;
        }

        // Device driver implementations use this to send status back to the manager,
        // who may or may not forward it to interested parties on the event queue etc.
        // Pass a position object containing any data reported by GPS device.
        //
        public void SendPositionReport(IGPSPosition gpsPosition)
        {
            // Invalid fixes leave LatestPosition unchanged but are still forwarded to listeners
            // below.
            if (gpsPosition.ValidFix)
            {
                // The uncorrected position is kept even when a correction succeeds.
                m_latestUncorrectedPosition = gpsPosition;
                m_latestPosition = gpsPosition;

                if (m_positionCorrector != null)
                {
                    //
                    // See if we can make a correction to this position that will make
                    // position more accurate (like a differential correction)
                    //
                    IGPSPosition correctedPosition = m_positionCorrector.CorrectPosition(gpsPosition);
                    // A null result from the corrector means no correction, so the raw position is
                    // kept and forwarded.
                    if (correctedPosition != null)
                    {
                        m_latestPosition = correctedPosition;
                        gpsPosition = correctedPosition;
                    }
                }


            }

            // This is how we forward status events to whomever wants to listen
            if (PositionReportAvailable != null)
            {
                // Listeners receive the corrected position when one was produced, otherwise the
                // position as reported.
                PositionReportAvailable(this, new PositionReportEventArgs(gpsPosition));
            }
        }

        // Interested parties add handlers to this event to hear about
        // data reported by the GPS (location info, etc.)
        public event PositionReportHandler PositionReportAvailable = null;

        // Every time the user changes GPS settings, this event is raised to tell our clients
        public event EventHandler GPSTypeChanged = null;
        public event DeviceChangeHandler GPSDeviceChanged = null;

        public ECInstanceList GetSettings()
        {
            ECInstanceList settings = new ECInstanceList();
            // The manager's own settings come first, followed by those of the currently selected
            // factory only.
            settings.Add(ECSettings);
            if (m_factoryList != null)
            {
                foreach (IGPSFactory factory in m_factoryList)
                {
                    // DefaultFactory is re-evaluated for each factory and reads the stored GPSType
                    // every time.
                    if (factory == DefaultFactory)
                    {
                        ECInstanceList factorySettings = factory.GetSettings();
                        if (factorySettings != null)
                        {
                            settings.AddRange(factorySettings);
                        }
                    }
                }
            }
            return settings;
        }

        private ECSchema SettingsSchema
        {
            get
            {
                // lazily instantiate schema and class
                if (m_schema != null) return m_schema;

                // Built once; later calls return the cached schema holding the settings class.
                m_schema = new ECSchema("GPSMgrSchema", 1, 0, "GPSMgr");
                m_schema.AddClass(SettingsClass);

                return m_schema;
            }
        }

        private string GetLocalizedString(string key)
        {
            string displayLabel;
            if (null == m_stringResourceManager || (null == (displayLabel = m_stringResourceManager.GetString(key))))
            {
                // A missing resource or key gives a visible placeholder, e.g. key "GPSType" is
                // shown as "XX-GPSType-XX".
                displayLabel = string.Format("XX-{0}-XX", key);
            }
            return displayLabel;
        }

        private ECProperty CreateProperty(string propertyName, IECType propertyType)
        {
            ECProperty property = new ECProperty(propertyName, propertyType);
            // The property name doubles as the resource key for its label.
            property.DisplayLabel = GetLocalizedString(propertyName);
            return property;
        }

        private ECClass SettingsClass
        {
            get
            {
                if (m_settingsClass != null) return m_settingsClass;

                // add a category for the device type setting
                IECInstance settingsDeviceCategory = ECPropertyPane.CreateCategory(
                   "GPSType",
                   GetLocalizedString("GPSTypeCategory"),
                   null, // no image
                   201500,
                   true);

                m_settingsClass = new ECClass("GPSMgrSettings");

                IECProperty gpsTypeProperty = CreateProperty("GPSType", ECObjects.ECObjects.IntegerType);
                ECPropertyPane.SetCategory(gpsTypeProperty, settingsDeviceCategory);
                ECPropertyPane.SetPriority(gpsTypeProperty, 1000);
				// Choices are taken from the factories registered when the class is first built.
				// The class is cached, so factories added later are not listed.
				if (m_factoryList != null && m_factoryList.Count > 0)
				{
					int[] values = new int[m_factoryList.Count];
					string[] labels = new string[m_factoryList.Count];
					int i = 0;
					foreach (IGPSFactory factory in m_factoryList)
					{
						// values and labels are parallel arrays in registration order: entry i
						// pairs a DeviceId with its DeviceName.
						values[i] = factory.DeviceId;
						labels[i] = factory.DeviceName;
						i++;
					}
					ECPropertyPane.SetStandardIntValues(gpsTypeProperty, true, labels, values);
				}
                ECPropertyPane.SetRequiresReload(gpsTypeProperty);
                m_settingsClass.Add(gpsTypeProperty);
                return m_settingsClass;
            }
        }

        private GPSSettingsIO SettingsIO
        {
            get
            {
                if (m_settingsIO == null)
                {
                    m_settingsIO = new GPSSettingsIO("GPSMgrSettings", SettingsSchema);
                }
                return m_settingsIO;
            }
        }

        private IECInstance ECSettings
        {
            get
            {
                if (m_ecSettings != null) return m_ecSettings;

                // A saved instance from the settings file wins. A fresh one is built only when
                // none can be read.
                m_ecSettings = SettingsIO.ReadSettings();
                if (m_ecSettings != null)
                {
                    m_ecSettings.ECPropertyValueChanged += new ECPropertyValueChangedHandler(ECSettingsChanged);
                }
                if (m_ecSettings == null)
                {
                    // m_ecSettings must be assigned before DefaultFactory runs. DefaultFactory
                    // reads ECSettings, which then returns this instance instead of entering this
                    // branch again.
                    m_ecSettings = SettingsSchema.GetClass("GPSMgrSettings").CreateInstance();
                    IGPSFactory defaultFactory = DefaultFactory;
                    if (defaultFactory != null)
                    {
                        m_ecSettings["GPSType"].IntValue = defaultFactory.DeviceId;
                    }
                    // The change handler is attached on both paths, so every later edit is saved.
                    m_ecSettings.ECPropertyValueChanged += new ECPropertyValueChangedHandler(ECSettingsChanged);
                }
                return m_ecSettings;
            }
        }

        private void ECSettingsChanged(object sender, ECPropertyValueChangedEventArgs args)
        {
            IECPropertyValue propValue = args.PropertyValue;

            // if it's our prop, tell listeners and restart the device in response immediately
            if (null != propValue && (propValue.AccessString.Equals("GPSType")))
            {
                // Tell the world that the GPS Type changed.
                if (GPSTypeChanged != null)
                {
                    GPSTypeChanged(this, new EventArgs());
                }
                RestartGPS();
            }
            // Every property change rewrites the whole settings instance to the file, not only
            // changes to GPSType.
            SettingsIO.WriteSettings(m_ecSettings);
        }

        // Tell the world that we are now using a new device
        private void OnGPSDeviceChanged(IGPSDevice device)
        {
            if (GPSDeviceChanged != null)
            {
                GPSDeviceChanged(this, new DeviceChangeEventArgs(device));
            }
        }

        /// <summary>
        /// Some devices want to present additional configuration UI in their own way. For such cases
        /// we provide some extensions to the standard ECSQLX approach that allow this to happen. Any
        /// configruation type objects that a factory would like to see cached will support the
        /// ECFilter interface. We will look at all our factories that support this interface and return
        /// them in an ECFilterList.
        /// </summary>
        /// <returns></returns>
        public ECFilterList GetFilters()
        {
            // Returns null, never an empty list, when there are no factories or none of them
            // implements IECPresentationFilter.
            if (m_factoryList == null)
            {
                return null;
            }

            // Only factories that support a presentation filter are returned.
            ECFilterList filterList = null;

            foreach (IGPSFactory factory in m_factoryList)
            {
                IECPresentationFilter presentationFilter = factory as IECPresentationFilter;
                if (null != presentationFilter)
                {
                    // add to list
                    if (null == filterList)
                    {
                        filterList = new ECFilterList();
                    }
                    filterList.Add(presentationFilter);
                }
            }

            return filterList;
        }
    }
}
