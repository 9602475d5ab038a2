/*
 * Runs a dialog for starting, pausing, resuming and stopping a recording of GPS data to a file,
 * and shows whether a GPS device is currently sending positions. InitDialog builds the controls
 * once, subscribes to the shared GPSManager's position reports and makes the form its status
 * reporter. OnShown restarts the GPS after a short delay and reattaches the heartbeat and report
 * handling, and OnFormClosed detaches them. Each position report stamps the time of the last
 * reading, and a periodic heartbeat checks how old that stamp is to switch the connection icon and
 * disable recording. The record file path is kept in a lazily built ECObjects settings instance
 * that is written back after every property change.
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using Bentley.ECObjects.UI;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Instance;
using ECO = Bentley.ECObjects.ECObjects;

namespace Bentley.GlobalPosition
    {
    /// <summary>
    /// Acts as the GPS panel's number formatter and as GPSManager's status reporter. InitDialog
    /// must run before the form is used, because ShowStatus, the heartbeat and the button logic all
    /// touch controls that InitDialog creates.
    /// </summary>
    public class RecordingForm : Form, IFormatter, IGPSStatusReporter
        {
        /// <summary>
        /// Milliseconds, used both as the heartbeat timer interval and as the staleness limit, so a
        /// reading older than 2000 ms counts as not connected.
        /// </summary>
        private const int HEARTBEAT_TICKS = 2000;
        private const int DIALOG_WIDTH = 370;
        private const int DIALOG_HEIGHT = 430;
        private const int PANEL_WIDTH = 370;
        private const int PANEL_HEIGHT = 55;
        private const int LINE_WIDTH = 360;
        private const int LINE_HEIGHT = 15;
        private const int LINE_X = 5;
        private const int LINE_Y = 5;
        private const int BUTTON_WIDTH = 96;
        private const int BUTTON_HEIGHT = 24;
        private const int BUTTON_X = 264;
        private const int BUTTON_Y = 28;

        /// <summary>
        /// Image keys also identify buttons: ToolButtonClicked picks its action from the clicked
        /// button's current ImageKey, and the pause button swaps between the Pause and Resume keys
        /// to show its next action.
        /// </summary>
        private const string StartImageKey = "Start";
        private const string PauseImageKey = "Pause";
        private const string ResumeImageKey = "Resume";
        private const string StopImageKey = "Stop";
        private const string GPSConnectedImageKey = "GPSConnected";
        private const string GPSNotConnectedImageKey = "GPSNotConnected";

        private GPSRecorder m_GPSRecorder;
        private GPSPanel m_gpsPanel;
        private ToolStrip m_toolStrip;
        private ResourceManager m_stringResourceManager;
        private Timer m_gpsHeartbeatTimer;
        /// <summary>
        /// Local clock time of the latest position report; it stays at DateTime.MinValue until the
        /// first report, so the heartbeat shows not connected until one arrives.
        /// </summary>
        private DateTime m_lastReading;
        /// <summary>
        /// GPS time of the latest fix, stamped into pause and resume records.
        /// </summary>
        private DateTime m_lastUTCTime;
        private ToolStripButton m_connectedIcon;
        private ToolStripButton m_recordButton;
        private ToolStripButton m_pauseButton;
        private ToolStripButton m_stopButton;
        private Panel m_bottomPanel;
        private Label m_statusLine;
        /// <summary>
        /// Ensures InitDialog creates controls, the timer and the event subscription only once,
        /// however often it is called.
        /// </summary>
        private bool m_UIInitialized;
        private ECSchema m_schema;
        private ECClass m_settingsClass;
        private IECInstance m_ecSettings;
        private GPSSettingsIO m_settingsIO;

        public RecordingForm (GPSRecorder recorder)
            {
            Assembly assm = Assembly.GetExecutingAssembly ();
            // Strings come from the "LocalizableStrings" resource of this assembly;
            // GetLocalizedString supplies a marked fallback when a key is not found.
            m_stringResourceManager = new ResourceManager ("LocalizableStrings", assm);

            m_UIInitialized = false;

            m_GPSRecorder = recorder;
            }

        /// <summary>
        /// Stops the heartbeat timer and removes the position report handler from the shared
        /// manager.
        /// </summary>
        ~RecordingForm ()
            {
            if (null != m_gpsHeartbeatTimer)
                {
                m_gpsHeartbeatTimer.Stop ();
                m_gpsHeartbeatTimer = null;
                }
            GPSManager manager = GPSManager.Instance;
            manager.PositionReportAvailable -= this.GotGPSPositionReport;
            }

        public void InitDialog ()
            {
            GPSManager gpsManager = GPSManager.Instance;

            if (!m_UIInitialized)
                {
                m_toolStrip = CreateToolStrip ();
                ECInstanceList settings = new ECInstanceList ();
                // The panel edits a list that holds only the settings instance; reading
                // HostSettings here loads or creates it, building the schema and class on the way.
                settings.Add (HostSettings);
                
                // Create our user interface
                m_gpsPanel = new GPSPanel (this, m_stringResourceManager, settings, null, this, false, false);
                m_gpsPanel.Dock = DockStyle.Fill;

                CreateBottomPanel ();

                this.Name = "GPSRecorder";
                this.Text = GetLocalizedString ("GPSRecorder");

                // Docked controls are laid out in reverse order of addition, so the fill panel is
                // added first and takes whatever space the tool strip and bottom panel leave.
                this.SuspendLayout ();
                this.Controls.Add (m_gpsPanel);
                this.Controls.Add (m_toolStrip);
                this.Controls.Add (m_bottomPanel);
                this.Size = new Size (DIALOG_WIDTH, DIALOG_HEIGHT);
                this.ResumeLayout ();

                // To show saved GPS connection status, we need a heartbeat
                m_gpsHeartbeatTimer = new Timer ();
                m_gpsHeartbeatTimer.Interval = HEARTBEAT_TICKS;
                m_gpsHeartbeatTimer.Tick += this.GPSHeartbeat;
                m_gpsHeartbeatTimer.Start ();

                // Subscribing to the shared manager's event keeps this form referenced until the
                // handler is removed, which happens when the form closes.
                gpsManager.PositionReportAvailable += this.GotGPSPositionReport;

                m_UIInitialized = true;
                }

                // Assigned on every call, not only the first, so the form takes status output back
                // from any other reporter set in the meantime.
                gpsManager.StatusReporter = this;
            }

        /// <summary>
        /// One-shot handler: it restarts the GPS, then stops the timer that fired it, so the
        /// restart happens once per show.
        /// </summary>
        private void StartGPSAfterShow (Object sender, EventArgs args)
            {
            GPSManager.Instance.RestartGPS ();

            Timer timer = sender as Timer;
            if (null != timer)
                timer.Stop ();
            }

        delegate void OnShownDelegate ();
        protected override void OnShown (EventArgs args)
            {
            // Introduce a 500ms delay to ensure GPS is ready before starting
            // to collect NMEA data.
            Timer timer = new Timer ();
            timer.Interval = 500;
            timer.Tick += this.StartGPSAfterShow;
            timer.Start ();

            // Heartbeat and position reports are stopped on close, so start them again when shown.
            if (null != m_gpsHeartbeatTimer)
                m_gpsHeartbeatTimer.Start ();
            // Removing the handler before adding it leaves exactly one subscription; on the first
            // show InitDialog has already subscribed, and a plain add would deliver each report
            // twice.
            if (m_UIInitialized)
                {
                GPSManager.Instance.PositionReportAvailable -= this.GotGPSPositionReport;
                GPSManager.Instance.PositionReportAvailable += this.GotGPSPositionReport;
                }

            base.OnShown(args);
            }

        /// <summary>
        /// Stops heartbeat checks and position updates for a closed form; OnShown turns both back
        /// on if the form is shown again.
        /// </summary>
        protected override void OnFormClosed (FormClosedEventArgs args)
            {
            if (null != m_gpsHeartbeatTimer)
                m_gpsHeartbeatTimer.Stop ();
            GPSManager.Instance.PositionReportAvailable -= this.GotGPSPositionReport;

            base.OnFormClosed (args);
            }

        delegate void ShowStatusDelegate (string status);
        private void SetStatusLabel (string status)
            {
            m_statusLine.Text = status;
            }

        /// <summary>
        /// GPSManager may call this from a non-UI thread; Invoke runs the update on the label's
        /// thread and blocks until the text is set.
        /// </summary>
        public void ShowStatus (string status)
            {
            if (m_statusLine.InvokeRequired)
                m_statusLine.Invoke (new ShowStatusDelegate (this.SetStatusLabel), status);
            else
                m_statusLine.Text = status;
            }

        private void CreateBottomPanel ()
            {
            m_bottomPanel = new Panel();
            m_bottomPanel.Size = new Size (PANEL_WIDTH, PANEL_HEIGHT);
            m_bottomPanel.Dock = DockStyle.Bottom;
            m_bottomPanel.BorderStyle = BorderStyle.Fixed3D;

            // get status line on the Bottom panel
            Font LINE_FONT = new Font ("Microsoft Sans Serif", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            // The status label is anchored left and right so it stretches with the panel, while
            // the exit button is anchored to the bottom-right corner.
            m_statusLine = new Label ();
            m_statusLine.Font = LINE_FONT;
            m_statusLine.Size = new Size (LINE_WIDTH, LINE_HEIGHT );
            m_statusLine.Location = new Point (LINE_X, LINE_Y );
            m_statusLine.BackColor = System.Drawing.Color.White;
            m_statusLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // a ok button
            Button okButton = new Button();
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point (BUTTON_X, BUTTON_Y);
            okButton.Size = new Size (BUTTON_WIDTH, BUTTON_HEIGHT);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.TabIndex = 10;
            okButton.Text = GetLocalizedString ("Exit");

            //add to the panel
            m_bottomPanel.SuspendLayout ();
            m_bottomPanel.Controls.Add (m_statusLine);
            m_bottomPanel.Controls.Add (okButton);
            m_bottomPanel.ResumeLayout ();
        }

        /// <summary>
        /// Loads an embedded icon at the requested size and stores it under imageKey. Any exception
        /// during loading is swallowed, which leaves that key out of the list and the button that
        /// uses it without an image.
        /// </summary>
        private void AddIcon (ImageList imageList, Size size, string iconName, Assembly assembly,
                              string imageKey)
            {
            try
                {
                Stream icoStream = assembly.GetManifestResourceStream(iconName);
                Icon icon = new Icon(icoStream, size);
                imageList.Images.Add(imageKey, icon);
                icoStream.Close();
                }
            catch (Exception)
                {
                }
            }

        // create image list
        private ImageList GetImageList ()
        {
            // Icons are square at button height (24 by 24) to match the tool strip's
            // ImageScalingSize.
            Size iconSize = new Size (BUTTON_HEIGHT, BUTTON_HEIGHT);
            ImageList imageList = new ImageList ();
            imageList.ImageSize = iconSize;
            imageList.ColorDepth = ColorDepth.Depth32Bit;

            Assembly assm = Assembly.GetExecutingAssembly ();
            AddIcon (imageList, iconSize, "AnimatorRecord.ico", assm, StartImageKey);
            AddIcon (imageList, iconSize, "Pause.ico", assm, PauseImageKey);
            AddIcon (imageList, iconSize, "Play.ico", assm, ResumeImageKey);
            AddIcon (imageList, iconSize, "Stop.ico", assm, StopImageKey);
            AddIcon (imageList, iconSize, "PopsetEnabled.ico", assm, GPSConnectedImageKey);
            AddIcon (imageList, iconSize, "PopsetDisabled.ico", assm, GPSNotConnectedImageKey);

            return imageList;
        }

        // create button array;
        private ToolStrip CreateToolStrip ()
        {
            ToolStrip toolStrip = new ToolStrip ();
            toolStrip.ImageScalingSize = new Size (BUTTON_HEIGHT, BUTTON_HEIGHT);
            toolStrip.ImageList = GetImageList ();

            // Record, pause and stop all start disabled. Record is enabled by a position report
            // that arrives while not recording, and pause and stop are enabled only after a
            // recording starts.
            m_recordButton = new ToolStripButton ();
            m_recordButton.ImageKey = StartImageKey;
            m_recordButton.ToolTipText = GetLocalizedString ("Record");
            m_recordButton.Click += new EventHandler(ToolButtonClicked);
            m_recordButton.Enabled = false;

            m_pauseButton = new ToolStripButton ();
            m_pauseButton.ImageKey = PauseImageKey;
            m_pauseButton.ToolTipText = GetLocalizedString (PauseImageKey);
            m_pauseButton.Click += new EventHandler(ToolButtonClicked);
            m_pauseButton.Enabled = false;

            m_stopButton = new ToolStripButton ();
            m_stopButton.ImageKey = StopImageKey;
            m_stopButton.ToolTipText = GetLocalizedString (StopImageKey);
            m_stopButton.Click += new EventHandler(ToolButtonClicked);
            m_stopButton.Enabled = false;

            // the GPS connection status on the right hand side
            m_connectedIcon = new ToolStripButton ();
            m_connectedIcon.ImageKey = GPSNotConnectedImageKey;
            m_connectedIcon.ToolTipText = GetLocalizedString ("ConnectionStatus");
            m_connectedIcon.Alignment = ToolStripItemAlignment.Right;

            toolStrip.Items.Add (m_recordButton);
            toolStrip.Items.Add (m_pauseButton);
            toolStrip.Items.Add (m_stopButton);
            toolStrip.Items.Add (m_connectedIcon);
            toolStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            return toolStrip;
        }

        private string RecordFileName
            {
            get
                {
                // Returns an empty string instead of null when the property has no value, so
                // callers check Length.
                return  HostSettings["RecordFile"].IsNull ? String.Empty : HostSettings["RecordFile"].StringValue;
                }
            }

        /// <summary>
        /// Handles all three tool buttons and then refreshes the status line. Record asks for a
        /// path and, if the file exists, for overwrite confirmation. Pause and Resume toggle
        /// between Recording and Paused. Stop ends the recording and re-enables Record.
        /// </summary>
        private void ToolButtonClicked (object sender, EventArgs eventArgs)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (null == button || null == button.ImageKey)
                return;

            if (button.ImageKey.Equals (StartImageKey))
                {
                // Ignores Record while a recording is active or paused.
                if (RecordingState.NotRecording != m_GPSRecorder.RecordingState)
                    return;

                string fileName = RecordFileName;
                if (fileName.Length == 0)
                    {
                    MessageBox.Show (this, GetLocalizedString ("MustSpecifyFile"),
                                     GetLocalizedString ("SpecifyFileTitle"),
                                     MessageBoxButtons.OK);
                    return;
                    } 

                if (File.Exists (fileName))
                    {
                    DialogResult result = MessageBox.Show (this,
                                   String.Format (GetLocalizedString("ConfirmOverwrite"), fileName),
                                   GetLocalizedString("GPSRecordingFileExistsTitle"),
                                   MessageBoxButtons.YesNo);
                    if (DialogResult.Yes != result)
                        return;
                    }
                // The buttons change only when StartRecordingFromUI returns true; otherwise Record
                // stays enabled, and the status line still shows the current state.
                if (m_GPSRecorder.StartRecordingFromUI (fileName, this))
                    {
                    m_recordButton.Enabled = false;
                    m_pauseButton.Enabled = true;
                    m_stopButton.Enabled = true;
                    }
                }
            else if (button.ImageKey.Equals(PauseImageKey)
                || button.ImageKey.Equals(ResumeImageKey))
                {
                // The resume marker is written after ResumeRecordingFromUI and the pause marker
                // before PauseRecordingFromUI; both carry the UTC time of the latest fix rather
                // than the local clock.
                if (RecordingState.Paused == m_GPSRecorder.RecordingState)
                    {
                    m_GPSRecorder.ResumeRecordingFromUI ();
                    m_GPSRecorder.WriteResumeRecord (m_lastUTCTime);
                    } 
                else if (RecordingState.Recording == m_GPSRecorder.RecordingState)
                    {
                    m_GPSRecorder.WritePauseRecord (m_lastUTCTime);
                    m_GPSRecorder.PauseRecordingFromUI ();
                    }

                // The icon follows the state read back after the call, so the button shows the
                // recorder's actual state even if the call did not change it.
                if (RecordingState.Paused == m_GPSRecorder.RecordingState)
                    {
                    m_pauseButton.ImageKey = ResumeImageKey;
                    m_pauseButton.ToolTipText = GetLocalizedString (ResumeImageKey);
                    }
                else if (RecordingState.Recording == m_GPSRecorder.RecordingState)
                    {
                    m_pauseButton.ImageKey = PauseImageKey;
                    m_pauseButton.ToolTipText = GetLocalizedString (PauseImageKey);
                    }
                }
            else if (button.ImageKey.Equals(StopImageKey))
                {
                // Record is re-enabled even without a current GPS reading; the next heartbeat
                // disables it again if no report has arrived within 2000 ms.
                m_GPSRecorder.StopRecordingFromUI ();

                m_recordButton.Enabled = true;
                m_pauseButton.Enabled = false;
                m_stopButton.Enabled = false;
                }
            ShowRecordingState ();
        }

        /// <summary>
        /// Maps the recorder state to a localized message; a state not listed leaves the status
        /// line unchanged.
        /// </summary>
        private void ShowRecordingState ()
            {
            String key;

            switch (m_GPSRecorder.RecordingState)
                {
                case RecordingState.Recording:
                    key = "Recording";
                    break;
                case RecordingState.NotRecording:
                    key = "NotRecording";
                    break;
                case RecordingState.Paused:
                    key = "Paused";
                    break;
                default:
                    return;
                }

            String message = GetLocalizedString (key);
            ShowStatus (message);
            }

        delegate void EnableButtonDelegate (ToolStripButton button, bool enabled);
        private void EnableButton (ToolStripButton button, bool enabled)
            {
            button.Enabled = enabled;
            }

        /// <summary>
        /// Example: with the last reading 1500 ms old, the connected icon shows; at 2500 ms the
        /// not-connected icon shows and Record is disabled. The heartbeat only disables Record;
        /// only a position report enables it again.
        /// </summary>
        private void GPSHeartbeat (Object sender, EventArgs args)
            {
            TimeSpan delta = new TimeSpan (DateTime.Now.Ticks - m_lastReading.Ticks);
            bool notHeard = (delta.TotalMilliseconds > HEARTBEAT_TICKS);
            m_connectedIcon.ImageKey = notHeard? GPSNotConnectedImageKey : GPSConnectedImageKey;

            // record button can be dimmed if GPS is not connected or we're already recording
            if (notHeard && null != m_recordButton)
                {
                // The Invoke check covers calls from a non-UI thread; the button is then set on
                // the tool strip's thread.
                if (m_toolStrip.InvokeRequired)
                    m_toolStrip.Invoke (new EnableButtonDelegate (this.EnableButton), m_recordButton, false);
                else
                    m_recordButton.Enabled = false;
                }
            }

        /// <summary>
        /// Called by GPSManager for each position. It refreshes both timestamps that the heartbeat
        /// and the pause and resume records rely on.
        /// </summary>
        private void GotGPSPositionReport (Object sender, PositionReportEventArgs arg)
            {
            m_lastReading = DateTime.Now;
            m_lastUTCTime = arg.Position.UTCTime;

            // record button can be dimmed if GPS is not connected or we're already recording
            if (null != m_recordButton && (RecordingState.NotRecording == m_GPSRecorder.RecordingState))
                {
                if (m_toolStrip.InvokeRequired)
                    m_toolStrip.Invoke (new EnableButtonDelegate (this.EnableButton), m_recordButton, true);
                else
                    m_recordButton.Enabled = true;
                }
            }

        /// <summary>
        /// Example: if "Exit" has no resource entry, the button shows "XX-Exit-XX". A missing
        /// resource manager leads to the same fallback for every key.
        /// </summary>
        internal string GetLocalizedString (string key)
            {
            string value = ((null != m_stringResourceManager) ? m_stringResourceManager.GetString (key) : null);
            return (value ?? string.Format ("XX-{0}-XX", key));
            }


        // IFormatter implementation
        #region IFormatter Members

        public virtual string FormatDirectionAngle (double angle)
            {
            // Four fixed decimals in the current culture, e.g. 12.3456789 becomes "12.3457"; the
            // other numeric formatters below use the same pattern.
            return string.Format ("{0:f4}", angle);
            }

        public virtual string FormatAngle (double angle)
            {
            return string.Format ("{0:f4}", angle);
            }

        public virtual string FormatElevation (double elevation)
            {
            return string.Format ("{0:f4}", elevation);
            }

        public virtual string FormatVelocity (double velocity)
            {
            return string.Format ("{0:f4}", velocity);
            }

        public virtual string FormatTime (DateTime time)
            {
            // SpecifyKind only relabels the value as local time without converting it, so a UTC
            // fix time is shown unshifted in the culture's default format.
            DateTime localTime = DateTime.SpecifyKind (time, DateTimeKind.Local);
            return string.Format ("{0}", localTime);
            }

        public virtual string FormatCoordinate (double coord)
            {
            return string.Format ("{0:f4}", coord);
            }

        public virtual string FormatCoordinate (double coord, bool useMaster)
            {
            // The useMaster flag has no effect; the output matches the single-argument overload.
            return string.Format("{0:f4}", coord);
            }

        public virtual void FormatGeoCoordinates (out string xString, out string yString,
                                                  out string zString, double longitude,
                                                  double latitude, double height)
            {
            // All three outputs are set to empty strings, whatever the longitude, latitude and
            // height.
            xString = string.Empty;
            yString = string.Empty;
            zString = string.Empty;
            }

        #endregion

        /// <summary>
        /// Created on first use for the "GPSRecordSettings" class; reaching HostSchema here builds
        /// the schema if needed.
        /// </summary>
        private GPSSettingsIO SettingsIO
            {
            get
                {
                if (null == m_settingsIO)
                    m_settingsIO = new GPSSettingsIO ("GPSRecordSettings", HostSchema);
                return m_settingsIO;
                }
            }

        /// <summary>
        /// Writes the whole settings instance back after any property change, so a newly chosen
        /// record path persists at once.
        /// </summary>
        private void ECSettingsChanged (Object sender, ECPropertyValueChangedEventArgs args)
            {
            IECPropertyValue propertyValue;
            IECPropertyValue pv = propertyValue = args.PropertyValue;
            if (null != pv)
                {
                if (propertyValue.AccessString.Equals("RecordFile"))
                    {
                    switch (m_GPSRecorder.RecordingState)
                        {
                        case RecordingState.Recording:
                        case RecordingState.Paused:
                            break;
                        }
                    }
                }
            SettingsIO.WriteSettings (m_ecSettings);
            }

        /// <summary>
        /// On first access, tries the saved settings; if there are none, creates an instance whose
        /// path is "GPSRecording" plus the active GPS's record extension (or ".nmea" without an
        /// active GPS) in the user's personal folder. Both branches attach the change handler, so
        /// defaults are written only once something is edited.
        /// </summary>
        private IECInstance HostSettings
            {
            get
                {
                if (null != m_ecSettings)
                    return m_ecSettings;

                if (null != (m_ecSettings = SettingsIO.ReadSettings ()))
                    m_ecSettings.ECPropertyValueChanged += new ECPropertyValueChangedHandler (ECSettingsChanged);

                if (null == m_ecSettings)
                    {
                    String default_directory = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
                    string filter = (null == GPSManager.Instance.ActiveGPS)?
                                    ".nmea" : GPSManager.Instance.ActiveGPS.RecordFileExtension;
                    m_ecSettings = HostSchema.GetClass ("GPSRecordSettings").CreateInstance ();
                    m_ecSettings["RecordFile"].StringValue = Path.Combine(default_directory,
                                         String.Format ("GPSRecording{0}", filter));

                    m_ecSettings.ECPropertyValueChanged += new ECPropertyValueChangedHandler (ECSettingsChanged);
                    }

                return m_ecSettings;
                }
            }

        /// <summary>
        /// Built once, holding the settings class; reading SettingsClass inside builds that class
        /// first.
        /// </summary>
        private ECSchema HostSchema
            {
            get
                {
                if (null == m_schema)
                    {
                    m_schema = new ECSchema ("GPSRecorderSettings", 1, 0, "MstnGPS");
                    m_schema.AddClass (SettingsClass);
                    }
                return m_schema;
                }
            }

        /// <summary>
        /// Defines one string property, RecordFile, shown in a "GPS Recording" category with a
        /// file-picker editor that opens in the personal folder. GPSRecordFilePickerEditor supplies
        /// its file filter. The class is cached after the first build.
        /// </summary>
        private ECClass SettingsClass
            {
            get
                {
                if (null != m_settingsClass)
                    return m_settingsClass;

                // create description class
                IECInstance recordCategory = ECPropertyPane.CreateCategory("GPSRecorder", "GPS Recording", null, 400000, true);
                IECInstance extendedType = ECPropertyPane.CreateExtendedType ("GPSFileType");
                ECPropertyPane.SetExtendedTypeWinFormUIEditor (extendedType, typeof (GPSRecordFilePickerEditor));

                m_settingsClass = new ECClass ("GPSRecordSettings");
                IECProperty fileProperty = new ECProperty ("RecordFile", ECO.StringType);
                fileProperty.DisplayLabel = GetLocalizedString ("RecordFile");
                ECPropertyPane.SetCategory (fileProperty, recordCategory);
                ECPropertyPane.SetPriority (fileProperty, 1000);
                
                String default_directory = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
                ECPropertyPane.SetExtendedType (fileProperty, extendedType);
                ECPropertyPane.SetFilePickerInfo (fileProperty, GetLocalizedString ("OpenRecordFile"),
                                                  null, 0, default_directory,
                                                  false, true, false, false);
                m_settingsClass.Add (fileProperty);

                return m_settingsClass;
                }
            }
        }

    /// <summary>
    /// Replaces the picker's filter list with the active GPS device's record filter when a device
    /// is active and the filter is non-empty. Otherwise the list passed in is left as is, and the
    /// default filter index is never changed.
    /// </summary>
    internal class GPSRecordFilePickerEditor : Bentley.ECObjects.UI.ECFilePickerEditor
        {
        public override void GetFilterList (IECPropertyValue propertyValue, ref string concatenatedFilterList, ref int defaultFilterIndex)
            {
            GPSManager manager = GPSManager.Instance;
            IGPSDevice gps = manager.ActiveGPS;
            if (null != gps)
                {
                string filter = gps.RecordFileFilter;
                if ((null != filter) && (filter.Length > 0))
                    {
                    concatenatedFilterList = filter;
                    }
                }
            }
        }
    }
