using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Resources;


using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.GlobalPosition
{
    /// <summary>
    /// This is the main UI exposed by the GPSManager assembly. It is a Panel that forms the main part
    /// of an application that allows configuration and desplay of current GPS information.
    /// 
    /// This object is Windows.Forms based and contains three pages: 
    /// 1. A status page containing GPS satellite information in a table and raw GPS position information in a text box
    /// 2. A setup page that configures GPS attributes:
    ///     a. Which GPS device is connected
    ///     b. Which Bluetooth port to connect to
    ///     c. Options to configure the selected device
    /// 3 An information page that shows the computed position data.
    /// 
    /// If all the properties needed to configure a GPS device are available from the GPSManager, this interface is sufficient to configure GPS.
    /// If extra configuration is required, the Resources for this object can be extended by the caller to contain "Settings"/"Status"/"Position" to
    /// support translated names, and the hostSettings and hostFilters properties can define ECProperties and their filtering in order to extend 
    /// the UI to support additional settings requirements.
    /// </summary>
    public class GPSPanel : Panel
    {
        /// <summary>
        /// This manager may be null. GetLocalizedString and GetLocalizedSize then fall back to
        /// stock values.
        /// </summary>
        private ResourceManager m_resourceManager;  // Supplies localized strings
        private Form m_hostForm;                    // Can be null, but used if present
        private TabControl m_tabControl;
        private TabPage m_statusPage;               // Contains the GPSStatusPanel
        private TabPage m_settingsPage;             // Contains the GPSSettingsPanel
        private TabPage m_positionPage;             // Contains the GPSPositionPanel
        private GPSStatusPanel m_statusPanel;       // Displays status
        private GPSSettingsPanel m_settingsPanel;   // Displays settings
        private GPSPositionPanel m_positionPanel;   // Displays position
        private IFormatter m_formatter;             // To format output
        /// <summary>
        /// These flags are only stored here and are read through the internal fields by the child
        /// panels.
        /// </summary>
        internal bool m_wantCartesian;
        internal bool m_wantZ;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hostForm">Optional form - used for positioning dialogs</param>
        /// <param name="resourceManager">Optional resource manager - lets a host extend or supply localization</param>
        /// <param name="hostSettings">Optional set of host setting instances</param>
        /// <param name="hostFilters">Optional set of filters against which to filter host settings</param>
        public GPSPanel (Form hostForm, ResourceManager resourceManager, ECInstanceList hostSettings, ECFilterList hostFilters, IFormatter formatter, bool wantCartesian, bool wantZ)
        {
            m_hostForm = hostForm;
            m_resourceManager = resourceManager;
            m_formatter = formatter;
            m_wantCartesian = wantCartesian;
            m_wantZ = wantZ;
            InitializeComponent(hostSettings, hostFilters);
        }

        /// <summary>
        /// This initializes the user interface, creating and sizing a TabPane and adding the three
        /// tab pages one at a time. Each type is populated by its own panel object.
        /// </summary>
        private void InitializeComponent(ECInstanceList hostSettings, ECFilterList hostFilters)
        {
            // The only part of the UI is the tab control

            m_tabControl = new TabControl ();

            // We build the settings panel first so that its changed event can be used to
            // re-initialize the GPS.
            m_settingsPage = new TabPage ();
            m_settingsPage.Text = GetLocalizedString("Settings");
            m_settingsPage.Dock = DockStyle.Fill;
            m_settingsPage.TabIndex = 0;
            m_settingsPanel = new GPSSettingsPanel (this, hostSettings, hostFilters, m_tabControl, m_settingsPage);
            m_settingsPanel.Dock = DockStyle.Fill;
            m_settingsPage.Controls.Add (m_settingsPanel);

            // Build the status panel. This is the first page thats visible
            m_statusPage = new TabPage ();
            m_statusPage.Text = GetLocalizedString("Status");
            m_statusPage.Dock = DockStyle.Fill;
            m_statusPage.TabIndex = 1;
            m_statusPanel = new GPSStatusPanel (this, m_tabControl, m_statusPage);
            m_statusPanel.Dock = DockStyle.Fill;
            m_statusPage.Controls.Add (m_statusPanel);

            // Get the position page up
            m_positionPage = new TabPage ();
            m_positionPage.Text = GetLocalizedString("Position");
            m_positionPage.Dock = DockStyle.Fill;
            m_positionPage.TabIndex = 2;
            m_positionPanel = new GPSPositionPanel (this, m_tabControl, m_positionPage);
            m_positionPanel.Dock = DockStyle.Fill;
            m_positionPage.Controls.Add (m_positionPanel);

            // Configure for docking and add pages
            m_tabControl.Location = new System.Drawing.Point(0, 0);
            m_tabControl.SelectedIndex = 0;
            m_tabControl.TabIndex = 0;
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.SuspendLayout ();
            m_tabControl.TabPages.Add (m_settingsPage);
            m_tabControl.TabPages.Add (m_statusPage);
            m_tabControl.TabPages.Add (m_positionPage);
            m_tabControl.ResumeLayout ();

            SuspendLayout ();
            Controls.Add (m_tabControl);
            ResumeLayout ();

            // Start listening for GPS position reports
            GPSManager.Instance.PositionReportAvailable += new PositionReportHandler (GPSPositionReport);
        }

        /// <summary>
        /// Stop listening to the GPSManager singleton before the panel goes away
        /// </summary>
        /// <param name="disposing">True when called from Dispose</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                GPSManager.Instance.PositionReportAvailable -= new PositionReportHandler (GPSPositionReport);
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// This is a delegate that can be used to ensure that the GPSPositionReport procedure runs in the context
        /// of the top-level form's thread (required for the synchronized invoke call).
        /// </summary>
        /// <param name="sender">GPSManager object</param>
        /// <param name="args">Position report and other goodies</param>
        private delegate void GPSPositionReportCallback(Object sender, PositionReportEventArgs args);

        /// <summary>
        /// This callback responds to the GPSManager. It updates the user interface to show the current
        /// status </summary>
        /// We only update the UI if it's being shown, to minimize cost and to prevent confusion if the information is not being shown. 
        /// </summary>
        /// <param name="sender">From the delegate prototype. Should alwats be the GPSManager instance</param>
        /// <param name="args">Position report from Garmin-specific code</param>
        public void GPSPositionReport(object sender, PositionReportEventArgs args)
        {
            // Synthesized positions are not shown.
            if (args.Position.Synthesized) {
                // Synthesized positions return before any thread marshalling, so they never reach
                // a panel.
                return;
            }
            try
            {
                if (this.InvokeRequired)
                {
                    GPSPositionReportCallback callback = new GPSPositionReportCallback(GPSPositionReport);
                    // Invoke is synchronous, so the GPS thread blocks until the UI thread has
                    // handled the report. The re-entered call takes the else branch.
                    Invoke (callback, new object [] { sender, args });
                }
                else
                {
                    // Figure out which tab page that's currently showing. If we don't have a
                    // selected page, just ignore it because there's no place to show it
                    if (null != this.m_tabControl)
                    {
                        TabPage selectedTab = m_tabControl.SelectedTab;
                        if (null != selectedTab)
                        {
                            // Only the visible page is updated. Any other selected tab ignores the
                            // report, including Settings.
                            if (selectedTab == m_statusPage)
                            {
                                m_statusPanel.GotGPSPosition(args.Position);
                            }

                            else if (selectedTab == m_positionPage)
                            {
                                m_positionPanel.GotGPSPosition(args.Position);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Get a localized string out of the panel host's resource manager. This avoids having the individual
        /// UI objects need to know the panel host (which affects their reusability)
        /// </summary>
        /// <param name="key">Resource identifier of string to use</param>
        /// <returns>Requested string. A stock value is provided if the app does't provide a resource manager or the specified value is missing.</returns>
        internal String GetLocalizedString(String key)
        {
            string retValue;

            // A missing key and a missing manager both produce a marker instead of an exception,
            // e.g. "Status" becomes "XX-Status-XX". This makes untranslated text visible in the
            // UI.
            if (null == m_resourceManager || null == (retValue= m_resourceManager.GetString(key)))
            {
                retValue = String.Format ("XX-{0}-XX", key);
            }
            return retValue;
        }

        /// <summary>
        /// Get a localized size object because the default font may not fit as well here
        /// </summary>
        /// <param name="key">Resource identifier of size to use</param>
        /// <returns>Requested size. A stock value is provided if the app doesn't provide a resource manager or the specified value is missing</returns>
        internal Size GetLocalizedSize(String key)
        {
            Object value;

            if (null == m_resourceManager || null == (value = m_resourceManager.GetObject(key)))
            {
                // This stock fallback is used when no manager or entry is present. An entry that
                // is not a Size throws on the cast below.
                return new Size(100, 10);
            }
            return (Size) value;
        }

        /// <summary>
        /// The formatter is used by both the GPSPositionPanel and the GPSStatusPage to convert numeric values
        /// to formatted strings using specified Bentley Formatters.
        /// </summary>
        internal IFormatter Formatter { get { return m_formatter; } }
   }
}
