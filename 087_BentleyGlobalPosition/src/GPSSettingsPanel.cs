using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.GlobalPosition
{
    /// <summary>
    /// The GPS settings panel hides a significant amount of logic on behalf of its host. It is responsible for deciding what
    /// GPS settings are shown and organizing them in the order determined by the presentation filters.
    /// This is constructed by the host user interface when its main page becomes necessary. At construction, this panel
    /// contains two major pieces:
    /// 1. A property pane that lists propertie defined by the GPS. The host can pass in filters to prevent the display of
    /// certain otherwise visible settings, which is useful for certain hosts that don't want to allow the same
    /// or all of the settings found in the general UI
    /// 2. A list of instances that is used to populate the property grid with actual setting values
    /// </summary>
    public class GPSSettingsPanel : Panel
    {
        private GPSPanel m_hostPanel;
        private ECInstanceList  m_allSettings;      // Set at constructor, instances describing the GPS setting to display
        private ECFilterList    m_allFilters;       // Set at constructor, filters for prpeprties to display
        private TabPage         m_hostPage;         // Not used now, but will be needed in the future when we control whether this tab is visible
        private ECInstanceList  m_hostSettings;      // One of the sources for all of our hist instances

        private ECPropertyPane  m_propertyPane;

        /// <summary>
        /// Constructor. The host's GPSPanel sets up the arguments here by collecting filters and instances from its host.
        /// These are stored and used when the property grid needs to be populated
        /// </summary>
        /// <param name="host">The GPSPanel that owns this view. Not used now but will be needed in the future when we control whether the panel is visible</param>
        /// <param name="hostSettings">Optional list of host-supplied setting instances</param>
        /// <param name="hostFilters">Optional list of property pane filters. Used to filter the value coming from the host ({@link m_hostSettings}) that are displayed.</param>
        /// <param name="hostControl">Parent of our own tab that will be shown in the host's tab view</param>
        /// <param name="hostPage">This panel's host page. Not used but will be needed in the future when we control visibility of tabs</param>
        public GPSSettingsPanel (
            GPSPanel host,
            ECInstanceList hostSettings, 
            ECFilterList hostFilters,
            TabControl hostControl,
            TabPage hostPage)
        {
            m_hostPanel = host;
            m_hostPage = hostPage;
            m_hostSettings = hostSettings;
            // The instance list must be filled before the property pane is built below. The
            // type-change handler later rebuilds the same list.
            GetSettingsInstances ();
            // This subscription to the GPSManager singleton is removed when the panel is disposed.
            GPSManager.Instance.GPSTypeChanged += new EventHandler (ReloadSettings);

            if (null != hostFilters)
            {
                // Host filters are added before GPSManager filters, which fixes their order in the
                // combined list handed to the pane.
                AllFilters.AddRange (hostFilters);
            }
            ECFilterList localFilters = GPSManager.Instance.GetFilters ();
            if (null != localFilters)
            {
                AllFilters.AddRange (localFilters);
            }

            ECInstanceListSet instanceSets = new ECInstanceListSet ();
            instanceSets.Add (AllSettings);
            // The filters are captured once here. ReloadSettings replaces only the instances, so
            // filters from a new device type are not picked up.
            m_propertyPane = new ECPropertyPane (instanceSets, AllFilters, null, "GPSSettings", true, false, true, "GPSPanelSettings", 200);
 
            m_propertyPane.Dock = DockStyle.Fill;
            Controls.Add (m_propertyPane);
        }

        /// <summary>
        /// Get the list of settings instances from which we will build our prpoerty pane. This is based on instances given to us by our host panel
        /// and additional ones that we get from the GPSManager
        /// </summary>
        private void GetSettingsInstances ()
        {
            // Clearing first keeps a reload from duplicating instances. Host instances always come
            // ahead of GPSManager's.
            AllSettings.Clear ();
            if (null != m_hostSettings)
            {
                AllSettings.AddRange (m_hostSettings);
            }
            ECInstanceList localSettings = GPSManager.Instance.GetSettings ();
            if (null != localSettings)
            {
                AllSettings.AddRange (localSettings);
            }
        }

        /// <summary>
        /// Respond to notification that there's a new ECClass that enumerates the supported setting properties.
        /// This happens because our host switched device types. Collect all instances; get a new ECInstanceListSet, build
        /// a new prpoperty pane and get it installed in the host tab</summary>
        /// <param name="sender">The GPSManager</param>
        /// <param name="args">Ignored</param>
        private void ReloadSettings (object sender, EventArgs args)
        {
            GetSettingsInstances ();
            ECInstanceListSet instanceSets = new ECInstanceListSet ();
            instanceSets.Add (AllSettings);
            // The existing pane is kept and only its data is replaced, so its place in the tab
            // page is unchanged.
            m_propertyPane.SetInstanceListSet (instanceSets);
        }

        /// <summary>
        /// Detach from the GPSManager singleton before the panel goes away
        /// </summary>
        /// <param name="disposing">True when called from Dispose</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                GPSManager.Instance.GPSTypeChanged -= new EventHandler (ReloadSettings);
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Lazily create a list of setting instances</summary>
        /// </summary>
        private ECInstanceList AllSettings
        {
            get
            {
                if (null == m_allSettings)
                {
                    m_allSettings = new ECInstanceList ();
                }
                return m_allSettings;
            }
        }

        /// <summary>
        /// Lazily create a list of setting filters
        /// </summary>
        private ECFilterList AllFilters
        {
            get
            {
                if (null == m_allFilters)
                {
                    m_allFilters = new ECFilterList ();
                }
                return m_allFilters;
            }
        }
    }
}
