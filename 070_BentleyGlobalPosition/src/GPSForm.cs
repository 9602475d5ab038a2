/*
 * Hosts the GPS dialog as a single shared instance: a toolbar, a GPSPanel and a settings instance
 * whose edits are copied into the shared native tracking state and written to disk. GetInstance
 * creates the form, and CreateDialog must then run once to build the toolbar, panel and heartbeat
 * timer before the UI members are used. Toolbar clicks are routed by the button's current image
 * key, either into keyins or into the active playback device. A timer compares the time of the
 * last position report against a two-second window to switch the connection icon. The form also
 * serves as the panel's formatter for angles, elevations, velocities, times and coordinates, and
 * as a filter that hides or disables settings rows.
 */
namespace Bentley.GlobalPosition
    {
    using Bentley.GeoCoordinates;
    using Bentley.Geometry;
    using Bentley.ECObjects;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.UI;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Interop;
    using Bentley.MicroStation.WinForms;
    using Bentley.MicroStation.GeoCoordinate;
    using Bentley.UI.Controls.WinForms;
    using Bentley.PowerPlatform;
    using Bentley.PowerPlatform.MicroStation;
    using System;
    using System.Resources;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Drawing;
    
    /// <summary>
    /// Summary description for GPSDialog.
    /// </summary>
    public class GPSForm : MicroStation.WinForms.Adapter, IFormatter, IECPresentationFilter
        {
        /// <summary>
        /// Created in CreateDialog and cleared in OnHostDestroyed, so it is null whenever the UI
        /// has not been built.
        /// </summary>
        private GPSPanel                m_gpsPanel;
        private ToolStrip               m_toolStrip;
        /// <summary>
        /// Backs GetLocalizedString; while it is null, every lookup returns the XX-key-XX fallback.
        /// </summary>
        private ResourceManager         m_stringResourceManager;
        private ECSchema                m_schema;
        /// <summary>
        /// Built once by the SettingsClass getter; FilterProperty compares against it to recognise
        /// rows belonging to this form's settings.
        /// </summary>
        private ECClass                 m_settingsClass;
        /// <summary>
        /// Cached settings instance returned by HostSettings; ECSettingsChanged is attached to it
        /// as soon as it is read or created.
        /// </summary>
        private IECInstance             m_ecSettings;
        private GPSSettingsIO           m_settingsIO;
        /// <summary>
        /// Created and started only in CreateDialog; ticks every HEARTBEAT_TICKS milliseconds to
        /// refresh the connection icon.
        /// </summary>
        private Timer                   m_gpsHeartbeatTimer;
        private ToolStripButton         m_connectedIcon;
        /// <summary>
        /// Left at DateTime.MinValue until the first position report arrives, so the icon shows
        /// not-connected from the start.
        /// </summary>
        private DateTime                m_lastReading;
        /// <summary>
        /// Used both as the timer interval and as the staleness threshold, so the icon is
        /// re-checked exactly as often as the window it tests.
        /// </summary>
        private const int               HEARTBEAT_TICKS = 2000;        // Timeout in milliseconds for 'GPS data stuck' detection
        private ToolStripButton         m_dataPointButton;
        private ToolStripButton         m_centerViewButton;
        private ToolStripSeparator      m_toolStripSeparator;
        private ToolStripButton         m_goToStartButton;
        private ToolStripButton         m_pausePlayButton;
        private ToolStripButton         m_fastForwardButton;
        private ToolStripButton         m_stopButton;
        /// <summary>
        /// Guards CreateDialog so the UI is built only once per host; OnHostDestroyed resets it so
        /// the next call builds the UI again.
        /// </summary>
        private bool                    m_UIInitialized;
        /// <summary>
        /// Null when no project geographic coordinate system exists, which makes
        /// FormatGeoCoordinates return empty strings.
        /// </summary>
        private GeoTransformer          m_transformer;
        /// <summary>
        /// Internal, and null when the feature aspect for tracking is not allowed; every use is
        /// guarded by a null check.
        /// </summary>
        internal ToolStripButton        m_trackButton;
        internal ToolStripButton        m_trailButton;
        
        /// <summary>
        /// Each key names an image in the toolbar image list and also identifies the button's
        /// action in ToolButtonClicked, so changing a button's ImageKey changes what a click does.
        /// </summary>
        private static string           GPSTrackImageKey = "GPSTrack";
        private static string           GPSTrailImageKey = "GPSTrail";
        private static string           GPSPointImageKey = "GPSPoint";
        private static string           GPSConnectedImageKey = "GPSConnected";
        private static string           GPSNotConnectedImageKey = "GPSNotConnected";
        private static string           GPSCenterViewImageKey = "GPSViewCenter";
        private static string           GPSGoToStartImageKey = "GPSGoToStart";
        /// <summary>
        /// The pause/play button switches between the Play and Pause keys, which makes the same
        /// button start or pause playback.
        /// </summary>
        private static string           GPSPlayImageKey = "GPSPlay";
        private static string           GPSPauseImageKey = "GPSPause";

        /// <summary>
        /// Set by GetInstance and cleared in FreeAllResources, so a disposed form is never handed
        /// out again.
        /// </summary>
        internal static GPSForm s_instance;

        /// <summary>
        /// Native call used as a flag: a return of 0 is treated as a 2D active model, which forces
        /// elevation to zero and hides the elevation source row.
        /// </summary>
        [DllImport ("ustation.dll")]
        private static extern int mdlActiveModel_is3d ();
        
        /// <summary>
        /// Private so that GetInstance is the only way to construct the form. It loads the string
        /// resources and subscribes to device changes; the UI is built later in CreateDialog.
        /// </summary>
        private GPSForm ()
            {
            // Stays false if anything in the try block throws, so the finally block can release
            // the partly built base adapter.
            bool success = false;
            try
                {
                // 'Load' the resource used for displaying localized strings
                //
                Assembly appAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                // Resources are looked up by the base name LocalizableStrings in the executing
                // assembly; a missing key does not throw here but falls back in
                // GetLocalizedString.
                m_stringResourceManager = new ResourceManager ("LocalizableStrings", appAssembly);

                // Register for GPS Port change events
                //
                GPSManager.Instance.GPSDeviceChanged += new DeviceChangeHandler(GPSDeviceChanged);

                // The UI is not built here; CreateDialog checks this flag and builds it on first
                // use.
                m_UIInitialized = false;
                success = true;
                }
            finally
                {
                if (!success)
                    base.Dispose (true);     // Cleanup already created non-manged resources
                }
            }
        /// <summary>
        /// Managed disposal releases subscriptions and the timer first, then always reaches the
        /// base dispose through the finally block, even if FreeAllResources throws.
        /// </summary>
        protected override void Dispose (bool disposing)
            {
            if (disposing)
                {
                try
                    {
                    FreeAllResources();
                    }
                finally
                    {
                    base.Dispose (true);
                    }
                }
            else
                base.Dispose (false);

            } // Dispose
        /// <summary>
        /// Undoes the subscriptions made in the constructor, CreateDialog and HostSettings, stops
        /// the timer and clears the shared instance.
        /// </summary>
        private void FreeAllResources ()
            {
            // Removing a handler built from a new delegate works because delegates compare equal
            // when they share the same target and method.
            if (null != m_ecSettings)
                m_ecSettings.ECPropertyValueChanged -= new ECPropertyValueChangedHandler(ECSettingsChanged);

            // it is important that we do not react to any changes after our Cleanup
            m_ecSettings = null;
            // Clearing the static instance means a later GetInstance(true) constructs a fresh form
            // instead of returning this disposed one.
            s_instance = null;

            // The timer is stopped before the reference is dropped so GPSHeartbeat no longer fires
            // on a disposed form.
            m_gpsHeartbeatTimer.Stop();
            m_gpsHeartbeatTimer = null;

            // Both GPS manager events are detached so the manager holds no references back to this
            // form.
            GPSManager gpsManager = GPSManager.Instance;
            gpsManager.PositionReportAvailable -= new PositionReportHandler(GotGPSPositionReport);
            gpsManager.GPSDeviceChanged -= new DeviceChangeHandler(GPSDeviceChanged);
            
            } // FreeAllResources

        /// <summary>
        /// Implements our <see cref="IFormatter"/> function for Elevation.
        /// </summary>
        /// <param name="currentElevation"></param>
        /// <returns></returns>
        public double GetElevation (double currentElevation)
            {
            if (0 == mdlActiveModel_is3d ())
                return 0.0; 

            // Reading HostSettings may load the settings from disk or create the defaults on first
            // use.
            IECInstance ecSettings = this.HostSettings;

            // These defaults apply when the settings instance is missing or a property is null,
            // giving a result of 0.
            ElevationSource elevationSource = ElevationSource.AlwaysZero;
            double offset = 0;

            if (null != ecSettings)
                {
                // Null checks prevent IntValue and DoubleValue from being read on unset
                // properties.
                if (!ecSettings["ElevationSource"].IsNull)
                    elevationSource = (ElevationSource) ecSettings["ElevationSource"].IntValue;

                if (!ecSettings["Elevation"].IsNull)
                    offset = ecSettings["Elevation"].DoubleValue;
                }

            if (ElevationSource.AlwaysZero == elevationSource)
                return 0.0;

            // Fixed returns the stored offset in place of the reading. FromGPS passes the GPS
            // elevation through unchanged.
            if (ElevationSource.Fixed == elevationSource)
                return offset;
            else
                return currentElevation;
            } // GetElevation

        /// <summary>
        /// Returns our singleton - the one and only form instance that will ever exist, or possibly null.
        /// </summary>
        /// <param name="createIfNull"></param>
        /// <returns>null if the form has not been created (createIfNull false) or has been destoyed</returns>
        static public GPSForm GetInstance  (bool createIfNull)
            {
            if (null == s_instance && createIfNull)
                s_instance = new GPSForm();

            return s_instance;
            }

        /// <summary>
        ///  Creates the dialog with the basic default state (just strings, no GPS operations.)
        /// </summary>
        public void CreateDialog()
            {
            if (!m_UIInitialized)
                {
                // Built first because the toolbar fields it sets are used by SetupPlaybackButtons
                // and by the heartbeat timer.
                m_toolStrip = CreateToolStrip ();
                
                m_transformer = new GeoTransformer();
                // Output3D is read before the transformer may be discarded, so the panel still
                // receives the 3D flag when no project GCS exists.
                bool output3d = m_transformer.Output3D ();

                // Without a GCS, FormatGeoCoordinates falls back to empty strings rather than
                // converting.
                if (null == m_transformer.GCS)  // No project GCS ... don't report cartesian
                    m_transformer = null;

                // Reading HostSettings here loads or creates the settings, and attaches the change
                // handler, before the panel is given them.
                ECInstanceList hostSettings = new ECInstanceList ();
                hostSettings.Add (this.HostSettings);
                ECFilterList filterList = new ECFilterList ();
                filterList.Add (this);
                // The form is passed both as the formatter and, through the filter list, as the
                // presentation filter for the panel's property rows.
                m_gpsPanel = new GPSPanel (this, m_stringResourceManager, hostSettings, filterList, this, true, output3d);

                m_gpsPanel.Dock = DockStyle.Fill;

                Name = "GPSDialog";

                Text = GetLocalizedString("GPSDialog");          
                // Layout is suspended while both controls are added and the size is set, then
                // resumed once.
                SuspendLayout();

                this.Controls.Add (m_gpsPanel);
                this.Controls.Add (m_toolStrip);

                // The dialog opens at a fixed 370 by 370 pixels.
                Size dialogSize = new Size (370, 370);

                this.Size = dialogSize;

                this.ResumeLayout();

                // Create the tick-count timer for heartbeat monitoring & connection icon updates
                //
                m_gpsHeartbeatTimer = new Timer();
                // With a 2000 ms interval, the icon state lags a lost connection by at most about
                // two intervals.
                m_gpsHeartbeatTimer.Interval = HEARTBEAT_TICKS;
                m_gpsHeartbeatTimer.Tick += new EventHandler(GPSHeartbeat);
                m_gpsHeartbeatTimer.Start();

                // Register to display incoming GPS Position Report messages
                GPSManager.Instance.PositionReportAvailable += new PositionReportHandler (GotGPSPositionReport);

                // Set last, so an exception earlier in this block leaves the flag false and a
                // later call retries the build.
                m_UIInitialized = true;
                } // Not yet initialized
            } // CreateDialog

        /// <summary>
        /// The host's controls are gone, so the references are dropped and the flag reset, letting
        /// CreateDialog rebuild the UI for a new host.
        /// </summary>
        public override void OnHostDestroyed ()
            {
            base.OnHostDestroyed ();
            m_toolStrip = null;
            m_gpsPanel = null;
            m_UIInitialized = false;
            } // OnHostDestroyed

        /// <summary>
        /// Shows the separator, go-to-start and pause/play buttons only when the active device is a
        /// playback device. The pause/play button offers Play when playback is paused or not
        /// started and Pause otherwise, which through its image key also selects the click action.
        /// </summary>
        public void SetupPlaybackButtons (IGPSDevice activeGPS, bool notStarted, bool paused)
            {
            // A null device, or any device that is not a playback device, hides the playback
            // controls.
            bool playbackActive = (null != (activeGPS as IGPSPlaybackDevice));

            m_toolStripSeparator.Visible = playbackActive;
            m_goToStartButton.Visible = playbackActive;
            m_pausePlayButton.Visible = playbackActive;

            if (paused || notStarted)
                {
                m_pausePlayButton.ImageKey = GPSPlayImageKey;
                m_pausePlayButton.ToolTipText = GetLocalizedString ("Play");
                }
            else
                {
                m_pausePlayButton.ImageKey = GPSPauseImageKey;
                m_pausePlayButton.ToolTipText = GetLocalizedString ("Pause");
                }
            } // SetupPlaybackButtons
    
        
        /// <summary>
        /// Loads a named icon from the command table at the given size and stores it in the image
        /// list under imageKey, which later selects both the picture and the click action.
        /// </summary>
        private void AddIcon (ImageList imageList, System.Drawing.Size size, string iconName, string imageKey)
            {
            Bentley.MicroStation.WinForms.Icon activeIcon = new Bentley.MicroStation.WinForms.Icon (iconName, 
                  Bentley.MicroStation.IconType.CommandTable, 
                  Bentley.MicroStation.IconStyle.Background, 
                  unchecked ((Bentley.MicroStation.ColorIndex)(-1)), 
                  ref size);

            // The icon's image is added before the icon object is disposed.
            imageList.Images.Add (imageKey, activeIcon.GetIcon());
            if (null != activeIcon)
                activeIcon.Dispose();
            } 
        
        /// <summary>
        /// Builds the shared 24 by 24, 32-bit image list holding all nine toolbar images, each
        /// stored under its image key.
        /// </summary>
        private ImageList GetImageList()
            {
            ImageList imageList = new ImageList();   // image list for the toolbar buttons
            System.Drawing.Size iconSize;
            // This size matches the ImageScalingSize set on the toolbar in CreateToolStrip.
            iconSize = new System.Drawing.Size  (24, 24);   // Force the toolbar icon size - 24x24

            imageList.ImageSize = iconSize;
            imageList.ColorDepth = ColorDepth.Depth32Bit;

            AddIcon (imageList, iconSize, "GPSTrack", GPSTrackImageKey );
            AddIcon (imageList, iconSize, "GPSTrail", GPSTrailImageKey );
            AddIcon (imageList, iconSize, "GPSPoint", GPSPointImageKey );
            AddIcon (imageList, iconSize, "PopsetEnabled", GPSConnectedImageKey );
            AddIcon (imageList, iconSize, "PopsetDisabled", GPSNotConnectedImageKey );
            AddIcon (imageList, iconSize, "SnapCenter", GPSCenterViewImageKey );
            AddIcon (imageList, iconSize, "GoToStart", GPSGoToStartImageKey );
            AddIcon (imageList, iconSize, "Play",  GPSPlayImageKey );
            AddIcon (imageList, iconSize, "Pause",  GPSPauseImageKey);

            return imageList;
            } // GetImageList

        /// <summary>
        /// Builds the toolbar. The track, trail, point and center-view buttons exist only when
        /// their feature aspect is allowed, so those fields may stay null. The connection icon and
        /// the playback controls are always created so that other methods can use them without null
        /// checks.
        /// </summary>
        private ToolStrip CreateToolStrip()
            {
            ToolStrip toolStrip = new ToolBoxToolStrip();

            toolStrip.ImageScalingSize = new Size (24, 24);
            toolStrip.ImageList = GetImageList();

            // When the aspect is disallowed, m_trackButton stays null, and the Play handler skips
            // turning tracking on.
            if (FeatureAspects.IsAllowed (AspectID.GpsToolbarCommandTrack))
                {
                // TRACK
                m_trackButton = new ToolStripButton ();
                m_trackButton.ImageKey = GPSTrackImageKey;
                m_trackButton.ToolTipText = GetLocalizedString("Track");
                // Checked is not toggled by clicks; UpdateTrackingTrailingButtons sets it from the
                // shared tracking state.
                m_trackButton.Checked = false;
                m_trackButton.Click += new System.EventHandler(ToolButtonClicked);
                toolStrip.Items.Add (m_trackButton);
                }

            if (FeatureAspects.IsAllowed (AspectID.GpsToolbarCommandTrail))
                {
                // TRAIL
                m_trailButton = new ToolStripButton ();
                m_trailButton.ImageKey = GPSTrailImageKey;
                m_trailButton.ToolTipText = GetLocalizedString("Trail");
                m_trailButton.Checked = false;
                m_trailButton.Click += new System.EventHandler(ToolButtonClicked);
                // Trail, point and center view start disabled; EnablePoints turns them on or off
                // together.
                m_trailButton.Enabled = false;  // Default
                toolStrip.Items.Add (m_trailButton);
                }

            if (FeatureAspects.IsAllowed (AspectID.GpsToolbarCommandPoint))
                {
                // POINT
                m_dataPointButton = new ToolStripButton ();
                m_dataPointButton.ImageKey = GPSPointImageKey;
                m_dataPointButton.ToolTipText = GetLocalizedString("DataPoint");
                m_dataPointButton.Click += new System.EventHandler(ToolButtonClicked);
                m_dataPointButton.Enabled = false;   // Default
                toolStrip.Items.Add (m_dataPointButton);
                }

            if (FeatureAspects.IsAllowed (AspectID.GpsToolbarCommandView))
                {
                m_centerViewButton = new ToolStripButton();
                m_centerViewButton.ImageKey = GPSCenterViewImageKey;
                m_centerViewButton.ToolTipText = GetLocalizedString("CenterView");
                m_centerViewButton.Click += new System.EventHandler(ToolButtonClicked);
                m_centerViewButton.Enabled = false;  // Default
                toolStrip.Items.Add (m_centerViewButton);
                }

            // Has no click handler and only displays state; GPSHeartbeat swaps its image between
            // the connected and not-connected keys.
            m_connectedIcon = new ToolStripButton();
            m_connectedIcon.ImageKey = GPSNotConnectedImageKey;
            m_connectedIcon.ToolTipText = GetLocalizedString("ConnectionStatus");
            m_connectedIcon.Alignment = ToolStripItemAlignment.Right;
                
            // The separator and both playback buttons start hidden; SetupPlaybackButtons shows
            // them when a playback device becomes active.
            m_toolStripSeparator = new ToolStripSeparator();
            m_toolStripSeparator.Visible = false;
            m_goToStartButton = new ToolStripButton ();
            m_goToStartButton.ImageKey = GPSGoToStartImageKey;
            m_goToStartButton.ToolTipText = GetLocalizedString("GoToStart");
            m_goToStartButton.Click += new System.EventHandler(ToolButtonClicked);
            m_goToStartButton.Visible = false;

            m_pausePlayButton = new ToolStripButton ();
            m_pausePlayButton.ImageKey = GPSPlayImageKey;
            m_pausePlayButton.ToolTipText = GetLocalizedString("Play");
            m_pausePlayButton.Click += new System.EventHandler (ToolButtonClicked);
            m_pausePlayButton.Visible = false;

            toolStrip.Items.Add (m_toolStripSeparator);
            toolStrip.Items.Add (m_goToStartButton);
            toolStrip.Items.Add (m_pausePlayButton);
            // Added last with right alignment, so it sits at the far end of the toolbar.
            toolStrip.Items.Add (m_connectedIcon);
            toolStrip.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) ));

            return (toolStrip);
            } // CreateToolStrip

        /// <summary>
        /// Shared click handler that dispatches on the sender's current ImageKey. Track and trail
        /// send the start command when the button is unchecked and the stop command when it is
        /// checked. Point and center view call the matching keyins. Play, pause and go-to-start act
        /// on the active playback device, then refresh the playback buttons.
        /// </summary>
        private void ToolButtonClicked (object sender, EventArgs eventArgs)
            {
            Exception gpsException = null;

            // Clicks from anything other than a ToolStripButton are ignored.
            ToolStripButton toolStripButton = sender as ToolStripButton;
            if (null != toolStripButton)
                {
                string imageKey = toolStripButton.ImageKey;

                if (null != imageKey)
                    {
                    if (imageKey.Equals (GPSTrackImageKey))
                        {
                        // The checked state reflects whether tracking is on, so an unchecked
                        // button starts tracking and a checked one stops it.
                        if (! toolStripButton.Checked)
                            Session.Instance.EnqueueKeyin ("GPS TRACK");
                        else
                            Session.Instance.EnqueueKeyin ("GPS STOPTRACK");
                        }
                    else if (imageKey.Equals (GPSTrailImageKey))
                        {
                        // Trailing is toggled directly through Keyins rather than by queuing a
                        // keyin string.
                        if (! toolStripButton.Checked)
                            Keyins.StartTrailing (null);
                        else
                            Keyins.StopTrailing (null);                        
                        }
                    else if (imageKey.Equals (GPSPointImageKey))
                        {
                        Keyins.DataPoint (null);
                        }
                    else if (imageKey.Equals (GPSCenterViewImageKey))
                        {
                        Keyins.CenterView (null);
                        }
                    else if (imageKey.Equals (GPSPlayImageKey))
                        {
                        // Play acts only while the shared form exists; with createIfNull false, no
                        // form is created here.
                        GPSForm form = GetInstance (false);
                        if (null != form)
                            {
                            // Tracking is queued before playback starts so that replayed positions
                            // are tracked.
                            if (null != (form.m_trackButton) && false == form.m_trackButton.Checked)
                                Session.Instance.EnqueueKeyin ("GPS TRACK"); // Auto-turn on Tracking for playback
                                
                            IGPSPlaybackDevice playbackDevice = GPSManager.Instance.ActiveGPS as IGPSPlaybackDevice;
                            if (null != playbackDevice)
                                {
                                try
                                    {
                                    // A failure to start is shown on the status reporter rather
                                    // than propagated out of the click handler.
                                    playbackDevice.Start();
                                    }
                                catch (Exception ex)
                                    {
                                    gpsException = ex;
                                    GPSManager.Instance.StatusReporter.ShowStatus (gpsException.Message);
                                    }

                                // Runs even when Start threw, so the button then shows Pause.
                                SetupPlaybackButtons (playbackDevice, false, false);
                                } // ActiveGPS is playbackdevice
                            } // GetInstance
                        } // Play button clicked
                    else if (imageKey.Equals (GPSPauseImageKey))
                        {
                        IGPSPlaybackDevice playbackDevice = GPSManager.Instance.ActiveGPS as IGPSPlaybackDevice;
                        if (null != playbackDevice)
                            {
                            // Marks the device as paused so the button flips back to Play and its
                            // next click calls Start.
                            playbackDevice.Pause();
                            SetupPlaybackButtons (playbackDevice, false, true);
                            }
                        }
                    else if (imageKey.Equals (GPSGoToStartImageKey))
                        {
                        IGPSPlaybackDevice playbackDevice = GPSManager.Instance.ActiveGPS as IGPSPlaybackDevice;
                        if (null != playbackDevice)
                            {
                            // Rewinding keeps the running state: the button shows Pause
                            // afterwards.
                            playbackDevice.ToBeginning();
                            SetupPlaybackButtons (playbackDevice, false, false);
                            }
                        }
                    } // imageKey != null
                } // button != null
            } // ToolButtonClicked

        /// <summary>
        /// A newly selected device is treated as not started, so the pause/play button resets to
        /// Play, and the playback controls show or hide to suit the new device.
        /// </summary>
        private void GPSDeviceChanged (object sender, DeviceChangeEventArgs eventArgs)
            {
            SetupPlaybackButtons (eventArgs.Device, true, false);
            }

        /// <summary>
        /// Called every HEARTBEAT_TICKS tick count, used to update the 'Connected/Not connected' icon
        /// based on the lack of an incoming GPS report message within HEARTBEAT_TICKS.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void GPSHeartbeat (object sender, EventArgs args)
            {
            string connectionImageKey;

            DateTime currentTime = DateTime.Now;

            // Built from the tick difference; the initial MinValue of m_lastReading yields a very
            // large span, which reads as not connected.
            TimeSpan spanBetweenReads = new TimeSpan (currentTime.Ticks - m_lastReading.Ticks);

            if (spanBetweenReads.TotalMilliseconds > HEARTBEAT_TICKS)
                connectionImageKey = GPSNotConnectedImageKey;
            else
                connectionImageKey = GPSConnectedImageKey;
            
            m_connectedIcon.ImageKey = connectionImageKey;
            } // GPSHeartbeat

        /// <summary>
        /// Only records the arrival time; GPSHeartbeat uses it on the next tick to decide the
        /// connection state.
        /// </summary>
        private void GotGPSPositionReport (object sender, PositionReportEventArgs arg)
            {
            m_lastReading = DateTime.Now;
            } // GotGPSPositionReport

        /// <summary>
        /// Return a localized copy of a string identified by the passed-in key, or
        /// a formed replacement if the key can't be found.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetLocalizedString (string key)
            {
            string s;
            ResourceManager rm = m_stringResourceManager;
            if (null != rm)
                {
                s = rm.GetString (key);
                if (null != s)
                    return s;
                }

            return string.Format ("XX-{0}-XX", key);
            }

        /// <summary>
        /// Mirrors the shared native tracking state into the toolbar: track is checked whenever the
        /// shared state pointer exists, and trail only when that state also has a nonzero trailing
        /// flag.
        /// </summary>
        internal unsafe void UpdateTrackingTrailingButtons ()
            {
            if (null != m_trackButton)
                m_trackButton.Checked = null != InputQueue.m_shared;

            if (null != m_trailButton)
                {
                byte trailingEnabled;
                // The pointer is checked before being dereferenced, so a missing shared state
                // reads as trailing off.
                if (null != InputQueue.m_shared && 0 != InputQueue.m_shared->trailing)
                    trailingEnabled = 1;
                else
                    trailingEnabled = 0;

                m_trailButton.Checked = trailingEnabled != 0;
                }
            } // UpdateTrackingTrailingButtons

        /// <summary>
        /// Enable or disable the Point, CenterView, and Trail buttons
        /// </summary>
        /// <param name="state"></param>
        internal void EnablePoints (bool state)
            {
            if (null != m_dataPointButton)
                m_dataPointButton.Enabled = state;

            if (null != m_centerViewButton)
                m_centerViewButton.Enabled = state;

            if (null != m_trailButton)
                m_trailButton.Enabled = state;
            } // EnablePoints

        /// <summary>
        /// Returns an instance of our I/O object - used to read and write our ECSettings to/from disk
        /// </summary>
        GPSSettingsIO SettingsIO
            {
            get
                {
                if (null == m_settingsIO)
                    m_settingsIO = new GPSSettingsIO ("MstnGPSSettings", HostSchema);
                return m_settingsIO;
                }
            }

        /// <summary>
        /// Handler for settings that change within the ECPropertyPane. Modifies our Mstn-wide settings to match any 
        /// changes made via the PowerPlatform or the 'ECDialog'
        /// </summary>
        unsafe private void ECSettingsChanged (object sender, ECPropertyValueChangedEventArgs args)
            {
            IECPropertyValue propertyValue = args.PropertyValue; 
            if (null != propertyValue)
                {
                if (propertyValue.AccessString.Equals("ElevationSource"))
                    {
                    // The stored integer is cast straight to ElevationSource, matching the values
                    // offered in SettingsClass.
                    ElevationSource elevationSource = (ElevationSource) propertyValue.IntValue ;

                    if (null != InputQueue.m_shared)
                        InputQueue.m_shared->altitudeSource = elevationSource;
                    }
                else if (propertyValue.AccessString.Equals("Elevation"))
                    {
                    double offset = propertyValue.DoubleValue;

                    if (null != InputQueue.m_shared)
                        InputQueue.m_shared->altitudeOffset = offset;
                    }
                else if (propertyValue.AccessString.Equals("Scale"))
                    {
                    double scale = propertyValue.DoubleValue;

                    // Scale goes through InputQueue.SetScale instead of a direct field write.
                    if (null != InputQueue.m_shared)
                        InputQueue.SetScale (InputQueue.m_shared, scale);
                    }
                else if (propertyValue.AccessString.Equals("DistanceTolerance"))
                    {
                    double distanceTolerance = propertyValue.DoubleValue;

                    if (null != InputQueue.m_shared)
                        InputQueue.m_shared->distanceTolerance = distanceTolerance;
                    }  
                else if (propertyValue.AccessString.Equals("AngleTolerance"))
                    {
                    double angleTolerance = propertyValue.DoubleValue;

                    if (null != InputQueue.m_shared)
                        InputQueue.m_shared->angleTolerance = angleTolerance;
                    }  
                else if (propertyValue.AccessString.Equals("AreaTolerance"))
                    {
                    double areaTolerance= propertyValue.DoubleValue;

                    if (null != InputQueue.m_shared)
                        InputQueue.m_shared->areaTolerance = areaTolerance;
                    }
                else if (propertyValue.AccessString.Equals("Persistence"))
                    {
                    TrailPersistence trailPersistence = (TrailPersistence) propertyValue.IntValue;
                    
                    if (null != InputQueue.m_shared)
                        InputQueue.m_shared->persistence = trailPersistence;
                    }
                else if (propertyValue.AccessString.Equals("ShowReason"))
                    {
                    // Collapses any nonzero value to 1 so the byte flag holds only 0 or 1.
                    int showReasonNum = (0 == propertyValue.IntValue) ? 0 : 1;

                    if (null != InputQueue.m_shared)
                        InputQueue.m_shared->showReason = (byte)showReasonNum;
                    }

                } // Settings changed

            // Runs after every change notification, including ones with no matching branch, so the
            // file always reflects the current instance.
            SettingsIO.WriteSettings (m_ecSettings);

            } // ECSettingsChanged

        /// <summary>
        /// Returns our host settings ECInstance, used to retreive Settings.ecschema bag of settings
        /// </summary>
        internal IECInstance HostSettings
            {
            get 
                {
                if (null != m_ecSettings)
                    return m_ecSettings;

                // Reading may build HostSchema and SettingsClass first, which sets m_settingsClass
                // for FilterProperty.
                m_ecSettings = SettingsIO.ReadSettings ();

                if (null != m_ecSettings)
                    m_ecSettings.ECPropertyValueChanged += new ECPropertyValueChangedHandler (ECSettingsChanged); 

                if (null == m_ecSettings)
                    {
                    // Make a new host Settings object and set to defaults.
                    m_ecSettings = HostSchema.GetClass ("Settings").CreateInstance ();
                    // Defaults: tracking cell GPS01, zero elevation, scale 1, session persistence,
                    // tolerances of 10 distance, 3 angle and 0.05 area, and ShowReason on.
                    // CellLibrary is left unset.
                    m_ecSettings["TrackingCell"].StringValue = "GPS01";
                    m_ecSettings["ElevationSource"].IntValue = (int)ElevationSource.AlwaysZero;
                    m_ecSettings["Elevation"].DoubleValue = 0.0; 
                    m_ecSettings["Scale"].DoubleValue = 1.0; 
                    m_ecSettings["Persistence"].IntValue = (int)TrailPersistence.Session;
                    m_ecSettings["DistanceTolerance"].DoubleValue = 10.0;
                    m_ecSettings["AngleTolerance"].DoubleValue = 3.0;
                    m_ecSettings["AreaTolerance"].DoubleValue = .05;
                    m_ecSettings["ShowReason"].IntValue = 1;

                    m_ecSettings.ECPropertyValueChanged += new ECPropertyValueChangedHandler (ECSettingsChanged); // Changes in ECPropertyPane update os Mstn
                    } // Null settings object

                return m_ecSettings;
                } // get HostSettings
            }

        /// <summary>
        /// Adjusts only rows of this form's Settings class: ElevationSource is hidden in a 2D
        /// model, and Elevation is disabled unless the source is Fixed. Every other case returns
        /// Unknown.
        /// </summary>
        public virtual PresentationFilterReturnValue FilterProperty
                    (
                    string requestor,
                    string controlType,
                    string propertyEnabler,
                    string category,
                    string stateFileName,
                    IECPropertyValue propertyValue,
                    ECInstanceListSet instanceListSet
                    )
            {
            // Don't modify it if we don't have a settings bag, or this isn't our class
            if (null == m_ecSettings)
                return PresentationFilterReturnValue.Unknown;

            // Rows from any other class return Unknown.
            if (propertyValue.Instance.ClassDefinition != m_settingsClass)
                return PresentationFilterReturnValue.Unknown;
                
            // See if we need to change it from enabled to disabled...
            string propertyName = propertyValue.AccessString;

            if (propertyName.Equals ("ElevationSource"))
                {
                if (0 == mdlActiveModel_is3d ())
                    {
                    return PresentationFilterReturnValue.Hide;
                    }
                }
            else if (propertyName.Equals ("Elevation"))
                {
                // Reads the live settings, so the Elevation row follows the current
                // ElevationSource value.
                int elevationSource = m_ecSettings["ElevationSource"].IntValue;

                if (((int)ElevationSource.Fixed) != elevationSource )
                    return PresentationFilterReturnValue.Disable;
                }

            return PresentationFilterReturnValue.Unknown;
            } // FilterProperty

        /// <summary>
        /// Builds the settings schema once, holding only the Settings class, and caches it for
        /// SettingsIO and for creating the default instance.
        /// </summary>
        private ECSchema HostSchema
            {
            get
                {
                if (null == m_schema)
                    {
                    // This schema is used for our 'settings file'.. needs to match what's in the settings file.
                    m_schema = new ECSchema ("MstnGPSSettings"/*NAMESPACE_PREFIX*/, 1, 0, "MstnGPS");

                    m_schema.AddClass (this.SettingsClass);
                    }
                return m_schema;
                }
            }

        /// <summary>
        /// The display label is the localized string whose key is the property name, so each
        /// property name also needs a matching resource entry.
        /// </summary>
        private ECProperty CreateProperty (string propertyName, IECType propertyType)
            {
            ECProperty property = new ECProperty (propertyName, propertyType);

            property.DisplayLabel = GetLocalizedString (propertyName);
            return property;
            } // CreateProperty 

        /// <summary>
        /// Return our ECClass for the view settings
        /// </summary>
        private IECClass SettingsClass
            {
            get
                {
                if (null == m_settingsClass)
                    {
                    m_settingsClass = new ECClass ("Settings");

                    // Track is given priority 201000 and Trail 200500, placing the two categories
                    // in that order.
                    IECInstance trackCategory = ECPropertyPane.CreateCategory ("Track", GetLocalizedString ("TrackingSettings"), null, 201000, true);
                    IECInstance trailCategory = ECPropertyPane.CreateCategory ("Trail", GetLocalizedString ("TrailSettings"), null, 200500, true);

                    IECInstance booleanDisplayStrings = ECPropertyPane.CreateBooleanDisplayStringsAttribute 
                                    (
                                    Bentley.GeoCoordinates.GeoCoordinateLocalization.GetLocalizedString("Yes"),  // "Yes", 
                                    Bentley.GeoCoordinates.GeoCoordinateLocalization.GetLocalizedString("No")    // "No"
                                    );

                    IECInstance gpsFilterTypeEditor = ECPropertyPane.CreateExtendedType ("GPSFileType");
                    ECPropertyPane.SetExtendedTypeWinFormUIEditor (gpsFilterTypeEditor, typeof (ECFilePickerEditor));

                    ECProperty trackingCellProperty = CreateProperty ("TrackingCell", ECObjects.StringType);
                    m_settingsClass.Add (trackingCellProperty);
                    ECPropertyPane.SetCategory (trackingCellProperty, trackCategory);
                    ECPropertyPane.SetPriority (trackingCellProperty, 1000);

                    ECProperty cellLibraryProperty = CreateProperty ("CellLibrary", ECObjects.StringType); 
                    m_settingsClass.Add (cellLibraryProperty);
                    ECPropertyPane.SetCategory (cellLibraryProperty, trackCategory);
                    ECPropertyPane.SetPriority (cellLibraryProperty, 900);
                    ECPropertyPane.SetExtendedType (cellLibraryProperty, gpsFilterTypeEditor);
                    string[] cellFilters =  new string [1];
                    cellFilters[0] = GetLocalizedString ("CellLibFilter");
                    // The cell library picker starts in the first folder of MS_CELL; for example,
                    // an expansion of "a;b" gives "a", and a value with no ';' is used whole.
                    string appName = Bentley.Internal.MicroStation.Interop.MdlConfigVar.ExpandConfigVar ("$(MS_CELL)");
                    int semiPos = appName.IndexOf (';');
                    if (-1 != semiPos)
                        appName = appName.Substring (0, semiPos);
                    
                    ECPropertyPane.SetFilePickerInfo (cellLibraryProperty, GetLocalizedString ("CellLibrary"), cellFilters, 0, appName, false, false, false, false);  

                    ECProperty scaleProperty = CreateProperty ("Scale", ECObjects.DoubleType);
                    m_settingsClass.Add (scaleProperty);
                    ECPropertyPane.SetCategory (scaleProperty, trackCategory);
                    ECPropertyPane.SetPriority (scaleProperty, 800);

                    // The values are matched to elevationSourceNames by position: FromGPS shows as
                    // FromGPS, AlwaysZero as Zero, and Fixed as Offset.
                    int[] elevationSourceValues = new int[] {
                                                          (int)ElevationSource.FromGPS, /*"FromGPS"*/
                                                          (int)ElevationSource.AlwaysZero, /*"AlwaysZero"*/
                                                          (int)ElevationSource.Fixed /*"Fixed"*/
                                                        };
            
                    string[] elevationSourceNames = new string[] {
                                                          GetLocalizedString ("FromGPS"), /*"FromGPS"*/
                                                          GetLocalizedString ("Zero"), /*"Zero"*/
                                                          GetLocalizedString ("Offset") /*"Offset"*/
                                                        };

                    ECProperty elevationSourceProperty = CreateProperty ("ElevationSource", ECObjects.IntegerType);
                    m_settingsClass.Add (elevationSourceProperty);
                    ECPropertyPane.SetCategory (elevationSourceProperty, trackCategory);
                    ECPropertyPane.SetPriority (elevationSourceProperty, 700);
                    ECPropertyPane.SetStandardIntValues (elevationSourceProperty, /*isEnum*/true, elevationSourceNames, elevationSourceValues );
                    // FilterProperty reads this value to decide whether the Elevation row is
                    // enabled.
                    ECPropertyPane.SetRequiresReload (elevationSourceProperty);

                    ECProperty elevationProperty = CreateProperty ("Elevation", ECObjects.DoubleType);
                    m_settingsClass.Add (elevationProperty);
                    ECPropertyPane.SetCategory (elevationProperty, trackCategory);
                    ECPropertyPane.SetPriority (elevationProperty, 600);

                    // The values are matched to trailPersistenceNames by position.
                    int[] trailPersistenceValues = new int[] {
                                                          (int)TrailPersistence.WhileOn, /*"On"*/
                                                          (int)TrailPersistence.Session, /*"Session"*/
                                                          (int)TrailPersistence.Permanent /*"Permanent"*/
                                                        };
            
                    string[] trailPersistenceNames = new string[] {
                                                          GetLocalizedString ("WhileOn"), /*"On"*/
                                                          GetLocalizedString ("Session"), /*"Session"*/
                                                          GetLocalizedString ("Permanent") /*"Permanent"*/
                                                        };

                    ECProperty persistenceProperty = CreateProperty ("Persistence", ECObjects.IntegerType);
                    m_settingsClass.Add (persistenceProperty);
                    ECPropertyPane.SetStandardIntValues (persistenceProperty, /*isEnum*/true, trailPersistenceNames, trailPersistenceValues );
                    ECPropertyPane.SetCategory (persistenceProperty, trailCategory);
                    ECPropertyPane.SetPriority (persistenceProperty, 1000);

                    ECProperty distanceTolerance = CreateProperty ("DistanceTolerance", ECObjects.DoubleType);
                    m_settingsClass.Add (distanceTolerance);
                    ECPropertyPane.SetCategory (distanceTolerance, trailCategory);
                    ECPropertyPane.SetPriority (distanceTolerance, 900);

                    ECProperty angleTolerance = CreateProperty ("AngleTolerance", ECObjects.DoubleType);
                    m_settingsClass.Add (angleTolerance);
                    ECPropertyPane.SetCategory (angleTolerance, trailCategory);
                    ECPropertyPane.SetPriority (angleTolerance, 800);

                    ECProperty areaTolerance = CreateProperty ("AreaTolerance", ECObjects.DoubleType);
                    m_settingsClass.Add (areaTolerance);
                    ECPropertyPane.SetCategory (areaTolerance, trailCategory);
                    ECPropertyPane.SetPriority (areaTolerance, 700);

                    // Boolean property whose values are shown with the localized Yes and No
                    // strings; ECSettingsChanged stores it as a 0/1 byte.
                    ECProperty showReason = CreateProperty ("ShowReason", ECObjects.BooleanType); // "Show Reason"
                    m_settingsClass.Add (showReason);
                    ECPropertyPane.SetCategory (showReason, trailCategory);
                    ECPropertyPane.SetPriority (showReason, 600);
                    showReason.SetCustomAttribute (booleanDisplayStrings);

                    } // Null settings class;

                return m_settingsClass;
                } // SettingsClass get
            }

        /// <summary>
        /// Converts the angle to the north-based convention, measures it from the quarter turn
        /// (halfFull * 0.5), and wraps the result into [0, full). For example, if halfFull is 180
        /// and the angle is 100, (90 - 100) % 360 gives -10, which wraps to 350.
        /// </summary>
        public virtual string FormatDirectionAngle(double angle)
            {
            double  angleFromSouth, full, halfFull;

            angle = MdlString.ConvertAgainstEastToAgainstNorth(angle);


            halfFull = MdlString.ConvertAgainstEastToAgainstNorth(180.0);
            full     = halfFull * 2.0;
            angleFromSouth = (halfFull * 0.5 - angle) % full;
            // In C#, % keeps the sign of the left operand, so a negative remainder is shifted up
            // by one full turn.
            if  (angleFromSouth < 0.0)
                angleFromSouth += full;
            

            return MdlString.FormatDirectionAngle (angleFromSouth, AngleFormat.Default, false, false, AngleMeasureMode.Default, -1, false, false, '.');
            }

        /// <summary>
        /// Converts from the east-based to the north-based convention, then formats with default
        /// settings.
        /// </summary>
        public virtual string FormatAngle(double angle)
            {
            double  value;
            value = MdlString.ConvertAgainstEastToAgainstNorth(angle);
            return MdlString.FormatAngle (value, AngleFormat.Default, false, -1, false, false, '.', true);
            }

        /// <summary>
        /// Multiplies by UORs per meter before formatting, so the elevation argument is taken as
        /// meters; with no active model, the result is an empty string.
        /// </summary>
        public virtual string FormatElevation(double elevation)
            {
            ModelReference activeModel = ModelReference.Active;
            if (null == activeModel)
                return string.Empty;

            double uorScale = activeModel.UORsPerMeter;

            return activeModel.FormatCoordinate (uorScale * elevation, false);
            }

        /// <summary>
        /// Scales by storage units per meter and prints one decimal place; for example, a scale of
        /// 1000 and a velocity of 1.234 give "1234.0". With no active model, the result is an empty
        /// string.
        /// </summary>
        public virtual string FormatVelocity (double velocity)
            {
            ModelReference activeModel = ModelReference.Active;
            if (null == activeModel)
                return string.Empty;

            double storageScale = activeModel.StorageUnitsPerMeter;

            return string.Format("{0:f1}", storageScale * velocity);
            }
        
        public virtual string FormatTime(DateTime time)
            {
            // Take the passed in time, ignore what it is formalized as, and make it local.  
            // If they pass in a UTC time, our formalization call to the GPS device won't
            // take it.
            DateTime localTime  = DateTime.SpecifyKind  (time, DateTimeKind.Local);
            // The default DateTime format of the current culture is used.
            return string.Format ("{0}", localTime);
            }

        public virtual void
        FormatGeoCoordinates
            (
            out string        xString,
            out string        yString,
            out string        zString,
            double            longitude,
            double            latitude,
            double            height
            )
            {
            // With no transformer, meaning no project GCS, all three strings are empty.
            if (null == m_transformer)
                {
                xString = "";
                yString = "";
                zString = "";
                }
            else
                {
                GeoPoint     llPoint;
                DPoint3d     xyzPoint;

                xyzPoint = new DPoint3d ();
                llPoint = new GeoPoint ();

                llPoint.Init (longitude, latitude, height);
                // Converts the longitude, latitude and height to Cartesian coordinates through the
                // project GCS; each result is then formatted without further scaling.
                m_transformer.CartesianFromLatLong (out xyzPoint, llPoint);

                xString = this.FormatCoordinate (xyzPoint.x);
                yString = this.FormatCoordinate (xyzPoint.y);
                zString = this.FormatCoordinate (xyzPoint.z);
                }
            } // FormatGeoCoordinates

        /// <summary>
        /// Multiplies by UORs per master unit when useMaster is true and by UORs per meter
        /// otherwise, then formats. With no active model, the result is an empty string.
        /// </summary>
        public virtual string FormatCoordinate(double coord, bool useMaster)
            {
            ModelReference activeModel = ModelReference.Active;
            if (null == activeModel)
                return string.Empty;

            double storageScale;

            if (useMaster)
                storageScale = activeModel.UORsPerMasterUnit;
            else
                storageScale = activeModel.UORsPerMeter;

            return activeModel.FormatCoordinate (storageScale * coord, false);
            }

        /// <summary>
        /// Formats the value as given with no unit scaling; FormatGeoCoordinates uses this
        /// overload.
        /// </summary>
        public virtual string FormatCoordinate(double coord)
            {
            ModelReference activeModel = ModelReference.Active;
            if (null == activeModel)
                return string.Empty;

            return activeModel.FormatCoordinate (coord, false);
            }

        } // GPSForm
    }
