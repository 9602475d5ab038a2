/*
 * Builds a tabbed GPS panel with Settings, Status and Position pages and feeds GPS data into
 * whichever page is showing. GPSPanel creates the pages and their panels and subscribes to
 * GPSManager position reports. It moves each report onto the UI thread and hands it to the status
 * or position panel, but only while that tab is selected. GPSSettingsPanel merges host and manager
 * settings and filters into one property pane and rebuilds it when the GPS type changes.
 * GPSStatusPanel copies satellite lists into a sky plot and a signal-strength bar chart, and its
 * raw-data control shows recent NMEA sentences while its tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using ECO=Bentley.ECObjects;

namespace Bentley.GlobalPosition
{
    ////    <summary>  GPSPanel: base panel for display of GPS UI elements. </summary>

    public class GPSPanel : Panel
    {
        /// <summary>
        /// Same signature as the position report handler, so GPSPositionReport can wrap itself in
        /// this delegate and re-run through Control.Invoke on the UI thread.
        /// </summary>
        delegate void GPSPositionReportCallback(Object sender,
                    PositionReportEventArgs args);

        // Members

        private ResourceManager m_resourceManager;
        private Form            m_hostForm;
        /// <summary>
        /// Its SelectedTab decides which child panel receives each position report; reports that
        /// arrive while the Settings tab is showing go to no panel.
        /// </summary>
        private TabControl      m_tabControl;
        private TabPage         m_statusPage;
        private TabPage         m_settingsPage;
        private TabPage         m_positionPage;
        private GPSStatusPanel  m_statusPanel;
        private GPSSettingsPanel    m_settingsPanel;
        private GPSPositionPanel    m_positionPanel;
        /// <summary>
        /// Stored for the lifetime of the panel and handed out unchanged through the Formatter
        /// property.
        /// </summary>
        private IFormatter      m_formatter;

        internal bool           m_wantCartesian; // trackpoint UI only doesn't use cartesian_mode
        internal bool           m_wantZ;            // trackpoint UI only doesn't use z field

        ////    <summary> GPSPanel - constructor. </summary>

        public GPSPanel(Form hostForm, ResourceManager resourceManager,
            ECO.Instance.ECInstanceList hostSettings, ECO.UI.ECFilterList hostFilters,
            IFormatter formatter, bool wantCartesian, bool wantZ)
        {
            m_hostForm = hostForm;
            // The resource manager must be set before InitializeComponent runs, because the child
            // panels are built there and call back into GetLocalizedString during their own
            // constructors.
            m_resourceManager = resourceManager;
            m_formatter = formatter;
            m_wantCartesian = wantCartesian;
            m_wantZ = wantZ;

            // Add pane contents.

            InitializeComponent(hostSettings, hostFilters);
        }

        ////    <summary> InitializeComponent: create and arrange the UI elements. </summary>

        private void InitializeComponent(ECO.Instance.ECInstanceList hostSettings, ECO.UI.ECFilterList hostFilters)
        {
            // Components

            m_tabControl = new TabControl();

            m_settingsPage = new TabPage();
            m_settingsPage.Text = GetLocalizedString("Settings");
            m_settingsPage.Dock = DockStyle.Fill;
            m_settingsPage.TabIndex = 0;

                m_settingsPanel = new GPSSettingsPanel(this, hostSettings, hostFilters, m_tabControl, m_settingsPage);
                m_settingsPanel.Dock = DockStyle.Fill;
                m_settingsPage.Controls.Add(m_settingsPanel);

              m_statusPage = new TabPage();
              m_statusPage.Text = GetLocalizedString("Status");
              m_statusPage.Dock = DockStyle.Fill;
              m_statusPage.TabIndex = 1;

                 m_statusPanel = new GPSStatusPanel(this, m_tabControl, m_statusPage);
                 m_statusPanel.Dock = DockStyle.Fill;
                 m_statusPage.Controls.Add(m_statusPanel);

                   m_positionPage = new TabPage();
                   m_positionPage.Text = GetLocalizedString("Position");
                   m_positionPage.Dock = DockStyle.Fill;
                   m_positionPage.TabIndex = 2;

                     m_positionPanel = new GPSPositionPanel(this, m_tabControl, m_positionPage);
                     m_positionPanel.Dock = DockStyle.Fill;
                     m_positionPage.Controls.Add(m_positionPanel);

            // Tab control

            m_tabControl.Location = new System.Drawing.Point(0, 0);
            m_tabControl.SelectedIndex = 0;
            m_tabControl.TabIndex = 0;
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.SuspendLayout();
            m_tabControl.TabPages.Add(m_settingsPage);
            m_tabControl.TabPages.Add(m_statusPage);
            m_tabControl.TabPages.Add(m_positionPage);
            m_tabControl.ResumeLayout();

            // Panel host component.

            this.SuspendLayout();
            this.Controls.Add(m_tabControl);
            this.ResumeLayout();

            // Get ready for GPS updates.

            GPSManager.Instance.PositionReportAvailable += new PositionReportHandler(GPSPositionReport);
        }

        ////    <summary>  GPSPositionReport: handle GPS position report. </summary>

        public void GPSPositionReport(Object sender, PositionReportEventArgs args)
        {
            // Ignore any Synthesized positions sent up by the manager.
            // Registration has no concept of moving to different location.

            if (args.Position.Synthesized == true)
                return;

            // Any exception from marshalling or from a child panel update is swallowed, so a
            // failed report is dropped rather than raised back to the GPS manager.
            try
            {
                // True when the report comes from a GPS worker thread. Invoke re-enters this
                // method on the UI thread and blocks the caller until that second call returns.
                if (this.InvokeRequired)
                {
                    GPSPositionReportCallback call = new GPSPositionReportCallback(GPSPositionReport);
                    this.Invoke(call, new object[] { sender, args });
                }
                else
                {
                    // Only the visible page is refreshed, so hidden tabs do no drawing work.
                    if(null != m_tabControl)
                    {
                        TabPage page = m_tabControl.SelectedTab;

                        if (null != page)
                        {
                            if (page == m_statusPage)
                            {
                                m_statusPanel.GotGPSPosition(args.Position);
                            }
                            else if( page == m_positionPage)
                            {
                                m_positionPanel.GotGPSPosition(args.Position);
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
                // Paired GPS may have device node sleep and disappear.
            }
        }

        ////    <summary>  GetLocalizedString: accessor into localizeable resources. </summary>

        internal string GetLocalizedString(string key)
        {
            // Resource lookup falls back to a marked placeholder when there is no resource manager
            // or no matching key.
            if (null != m_resourceManager)
            {
                string value = m_resourceManager.GetString(key);
                if (null != value)
                {
                    return value;
                }
            }

            // For example, a missing key "Settings" shows as "XX-Settings-XX" on the tab, which
            // makes untranslated text easy to spot.
            return string.Format("XX-{0}-XX", key);
        }

        ////    <summary>   GetLocalizedSize: accessor into size resources. </summary>

        internal System.Drawing.Size GetLocalizedSize(String key)
        {
            if (null != m_resourceManager)
            {
                Object value = m_resourceManager.GetObject(key);
                if (null != value)
                {
                    // The cast throws InvalidCastException if the resource under this key is not a
                    // Size.
                    return (System.Drawing.Size)value;
                }
            }

            // Irregular dimensions to see misses.

            return new System.Drawing.Size(100, 10);
        }

        ////    <summary>   Formatter: coordinate formatter accessor. </summary>

        internal IFormatter Formatter
        {
            get { return m_formatter; }
        }

        /// <summary>
        /// The handler is removed on dispose because the manager is a singleton. Without this, it
        /// would keep this panel alive and keep calling into a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                GPSManager.Instance.PositionReportAvailable -= new PositionReportHandler(GPSPositionReport);
            base.Dispose(disposing);
        }

    } // End GPSPanel.

//
//  GPS Settings panel.
//

    public class GPSSettingsPanel : Panel
    {
        private GPSPanel m_hostPanel;
        private ECO.Instance.ECInstanceList m_allSettings;
        private ECO.UI.ECFilterList m_allFilters;
        private TabPage m_hostPage;
        private ECO.Instance.ECInstanceList m_hostSettings;

        private ECO.UI.ECPropertyPane m_propertyPane;

        /// <summary>
        /// Setup order is: gather the settings, subscribe for GPS type changes, merge host filters
        /// and then manager filters, and build the property pane over the merged list.
        /// </summary>
        public GPSSettingsPanel(GPSPanel host, ECO.Instance.ECInstanceList hostSettings, ECO.UI.ECFilterList hostFilters, TabControl hostControl, TabPage hostPage)
        {
            m_hostPanel = host;
            m_hostPage = hostPage;
            m_hostSettings = hostSettings;

            GetSettingsInstances();

            // When the GPS type changes, ReloadSettings rebuilds the settings list from the new
            // manager settings and rebinds the pane.
            GPSManager.Instance.GPSTypeChanged += ReloadSettings;

            // Filters are merged only here; ReloadSettings refreshes settings but leaves this
            // filter list as first built.
            if (null != hostFilters)
                AllFilters.AddRange(hostFilters);

            ECO.UI.ECFilterList gpsFilters = GPSManager.Instance.GetFilters();

            if (null != gpsFilters)
                AllFilters.AddRange(gpsFilters);

            ECO.Instance.ECInstanceListSet settingsSet = new ECO.Instance.ECInstanceListSet();
            settingsSet.Add(AllSettings);

            // The pane is bound to a one-list set holding the host settings followed by the
            // manager settings.
            m_propertyPane = new ECO.UI.ECPropertyPane(settingsSet, AllFilters, null, "GPSSettings", true, false, true, "GPSPanelSettings", 200);
            m_propertyPane.Dock = DockStyle.Fill;

            this.Controls.Add(m_propertyPane);
            return;
        }

        /// <summary>
        /// Clears first, so repeated calls from ReloadSettings rebuild the list without duplicating
        /// entries. Host settings always come before manager settings.
        /// </summary>
        void GetSettingsInstances()
        {
            AllSettings.Clear();
            if (null != m_hostSettings)
                AllSettings.AddRange(m_hostSettings);

            // One or more manager properties are also added.

            ECO.Instance.ECInstanceList gpsSettings = GPSManager.Instance.GetSettings();

            if (null != gpsSettings)
                AllSettings.AddRange(gpsSettings);

        }

        /// <summary>
        /// A fresh instance list set is handed to the pane so it redisplays the rebuilt list.
        /// </summary>
        void ReloadSettings(Object sender, EventArgs args)
        {
            GetSettingsInstances();
            ECO.Instance.ECInstanceListSet settingsSet = new ECO.Instance.ECInstanceListSet();
            settingsSet.Add(AllSettings);
            m_propertyPane.SetInstanceListSet(settingsSet);
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the same method from the singleton manager's event so a disposed panel is
            // not reloaded.
            if (disposing)
                GPSManager.Instance.GPSTypeChanged -= ReloadSettings;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Created lazily on first use, so callers never see null even before GetSettingsInstances
        /// has run.
        /// </summary>
        ECO.Instance.ECInstanceList AllSettings
        {
            get
            {
                if (null == m_allSettings)
                    m_allSettings = new ECO.Instance.ECInstanceList();
                return m_allSettings;
            }
        }

        /// <summary>
        /// Created lazily like AllSettings, so the constructor can add filters without allocating
        /// the list first.
        /// </summary>
        ECO.UI.ECFilterList AllFilters
        {
            get
            {
                if (null == m_allFilters)
                    m_allFilters = new ECO.UI.ECFilterList() ;
                return m_allFilters;
            }
        }
    };

//
//  GPS Status panel.
//

    public class GPSStatusPanel : Panel, IGPSPositionSensitive
    {
        private GPSPanel        m_hostPanel;
        private TabPage         m_hostPage;

        private GroupBox        m_skyGroupBox;
        private SkyControl      m_skyControl;
        private GroupBox        m_satelliteGroupBox;
        private SatelliteControl m_satelliteControl;
        private GroupBox        m_rawDataGroupBox;
        private RawDataControl  m_rawDataControl;

        ////    <summary> GPSStatusPanel constructor: </summary>

        public GPSStatusPanel(GPSPanel host, TabControl hostControl, TabPage hostPage)
        {
            m_hostPanel = host;
            m_hostPage = hostPage;

            // Layout is fixed in pixels for a 320 by 320 panel. The sky plot sits at the top left
            // (220 wide), the satellite bars at the top right (91 wide), and raw data fills the 86
            // pixel strip below.
            this.SuspendLayout();
            this.Size = new System.Drawing.Size(320, 320);

            // Components

            m_skyGroupBox = new GroupBox();
            m_skyGroupBox.Location = new System.Drawing.Point(2, 0);
            m_skyGroupBox.Size = new System.Drawing.Size(220, 230);
            m_skyGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left ;
            m_skyGroupBox.Text = m_hostPanel.GetLocalizedString("SkyPlot");

                m_skyControl = new SkyControl();
                // Each group box's SuspendLayout is paired with a ResumeLayout at the end of the
                // constructor, after all children are added.
                m_skyGroupBox.SuspendLayout();                
                    m_skyGroupBox.Controls.Add(m_skyControl);

            m_satelliteGroupBox = new GroupBox();
            m_satelliteGroupBox.Location = new System.Drawing.Point(226, 0);
            m_satelliteGroupBox.Size = new System.Drawing.Size(91, 230);
            // Anchored left and right, so this box takes up any extra width while the sky box
            // keeps its size.
            m_satelliteGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_satelliteGroupBox.Text = m_hostPanel.GetLocalizedString("Satellites");

                m_satelliteControl = new SatelliteControl();
                m_satelliteGroupBox.SuspendLayout();
                    m_satelliteGroupBox.Controls.Add(m_satelliteControl);

            m_rawDataGroupBox = new GroupBox();
            m_rawDataGroupBox.Location = new System.Drawing.Point(2, 230);
            m_rawDataGroupBox.Size = new System.Drawing.Size(315, 86);
            m_rawDataGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_rawDataGroupBox.Text = m_hostPanel.GetLocalizedString("RawData");

                // Gets the tab control and this panel's tab page so it can watch tab changes and
                // receive raw data only while the Status tab is showing.
                m_rawDataControl = new RawDataControl(hostControl,hostPage);
                m_rawDataGroupBox.SuspendLayout();
                    m_rawDataGroupBox.Controls.Add(m_rawDataControl);

            // Form

            this.DoubleBuffered = true;
            this.Controls.Add(m_skyGroupBox);
            this.Controls.Add(m_satelliteGroupBox);
            this.Controls.Add(m_rawDataGroupBox);

            m_skyGroupBox.ResumeLayout();
            m_satelliteGroupBox.ResumeLayout();
            m_rawDataGroupBox.ResumeLayout();
            this.ResumeLayout();
        }

        ////    <summary> GotGPSPosition: accept position updates. </summary>

        public void GotGPSPosition(IGPSPosition position)
        {
            // Satellite information contained in some (not all) position objects.

            if (null != position.SatellitesInView)
            {
                // Both controls share the same list objects from the position rather than copies.
                // Positions without satellite data leave the previous lists in place.
                m_skyControl.m_satellitesInView = position.SatellitesInView;
                m_skyControl.m_satellitesUsed   = position.SatellitesUsed;
                m_skyControl.m_newData = true;

                m_satelliteControl.m_satellitesInView = position.SatellitesInView;
                m_satelliteControl.m_satellitesUsed   = position.SatellitesUsed;
                m_satelliteControl.m_newData = true;
            }

            // Refresh invalidates this panel and its child controls and redraws them at once, so
            // both plots repaint with the new lists.
            this.Refresh();
        }

        ////    <summary> SatelliteUsed: determine if a satellite is in use.    </summary>

        private static bool SatelliteUsed (int satelliteNumber, List<int> satellitesUsed)
        {
            // A null used-list means no satellite counts as used, so every satellite is drawn
            // yellow.
            if (null == satellitesUsed)
                return false;

            // Linear search, which is fine for the small satellite counts involved. Both nested
            // controls call this shared static helper when choosing a brush.
            foreach (int usedNumber in satellitesUsed)
            {
                if (usedNumber == satelliteNumber)
                {
                    return true;
                }
            }
            return false;
        }

    //
    //  Display satellites in view on sky.
    //

    internal class SkyControl : Control
    {
        /// <summary>
        /// Equal to pi divided by 180, used to turn the screen angle into radians for Math.Cos and
        /// Math.Sin.
        /// </summary>
        const double RadiansPerDegree = 0.01745329251994333;
        /// <summary>
        /// Pixel radius of each satellite marker, giving a 20 by 20 circle.
        /// </summary>
        const Int32 SATRADIUS = 10;

        internal List<GPSSatelliteInfo>     m_satellitesInView;
        internal List<int>                  m_satellitesUsed;
        internal bool                       m_newData;

        ////    <summary> SkyControl: constructor. </summary>

            internal SkyControl()
        {
        this.Dock = System.Windows.Forms.DockStyle.Fill;
        this.DoubleBuffered = true ;

            m_satellitesInView = null ;
            m_satellitesUsed   = null ;
            m_newData = true;
        }

        ////    <summary> OnPaint: paint position on the sky plot. </summary>

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs arg)
        {
            //  Don't paint from Paint event if no new data.

            if (!m_newData)
                return;

            Graphics graphics = arg.Graphics;

        // Brushes, pen and fonts are created on each paint and disposed before base.OnPaint.
        System.Drawing.SolidBrush blueSkyBrush = new System.Drawing.SolidBrush(System.Drawing.Color.SkyBlue) ;
        System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black ) ;
        System.Drawing.Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black,1.0f) ;
            System.Drawing.SolidBrush yellowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Yellow ) ;
            System.Drawing.SolidBrush greenBrush = new System.Drawing.SolidBrush(System.Drawing.Color.SpringGreen ) ;
            System.Drawing.Font boldFont = new System.Drawing.Font("Microsoft Sans Serif", 14, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, 0);
            System.Drawing.Font bodyFont = new System.Drawing.Font("Microsoft Sans Serif", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            System.Drawing.StringFormat format = new System.Drawing.StringFormat();

        format.LineAlignment = System.Drawing.StringAlignment.Center;
        format.Alignment = System.Drawing.StringAlignment.Center;

            // The sky disc is inset 2 pixels on every side so its outline is not clipped at the
            // control edge.
            System.Drawing.Rectangle skypoint = new System.Drawing.Rectangle(2, 2, this.Width - 4, this.Height - 4);
            graphics.FillEllipse(blueSkyBrush, skypoint);
            graphics.DrawEllipse(blackPen, skypoint);

        // Each compass letter sits in a 14 by 14 box centered on its point. N is centered
        // horizontally, 5 pixels from the top.
        System.Drawing.Rectangle textPos = new System.Drawing.Rectangle(this.Width / 2 - 7, 5, 14, 14);
        graphics.DrawString("N", boldFont, blackBrush, textPos, format);

        // Moving down by Height minus 28 puts S at top Height minus 23, so its box ends 9 pixels
        // above the bottom edge.
        textPos.Offset(0, this.Height - 28);
        graphics.DrawString("S", boldFont, blackBrush, textPos, format);

        textPos = new System.Drawing.Rectangle(6, this.Height / 2 - 7, 14, 14);
        graphics.DrawString("W", boldFont, blackBrush, textPos, format);

        // Moving right by Width minus 28 places E at x equal to Width minus 22, mirroring W's 6
        // pixel margin.
        textPos.Offset(this.Width - 28, 0);
        graphics.DrawString("E", boldFont, blackBrush, textPos, format);

            System.Drawing.Point center = new System.Drawing.Point(this.Width / 2, this.Height / 2);
            // Only the X component is read later, as the plot diameter.
            System.Drawing.Point extent = new System.Drawing.Point(this.Width, this.Height);

            if (null != m_satellitesInView)
            {
                foreach (GPSSatelliteInfo request in m_satellitesInView)
                {
                    System.Drawing.SolidBrush b;

                    // Check if using satellite.

                    if (SatelliteUsed(request.SatelliteNumber, m_satellitesUsed))
                    {
                        b = greenBrush;
                    }
                    else
                    {
                        b = yellowBrush;
                    }

                    DrawSatellite(request, b, center, extent, bodyFont, blackBrush, blackPen, format, graphics);
                }
            }

        blackPen.Dispose();
        blueSkyBrush.Dispose();
        blackBrush.Dispose();
            yellowBrush.Dispose();
            greenBrush.Dispose();
            boldFont.Dispose();
            bodyFont.Dispose();
            base.OnPaint(arg);
    }

    ////    <summary> DrawSatellite: draw in sky at proper location. </summary>

    void DrawSatellite(GPSSatelliteInfo satInfo,
        System.Drawing.Brush satBrush, System.Drawing.Point center, System.Drawing.Point extent,
        System.Drawing.Font font, System.Drawing.Brush fgBrush, System.Drawing.Pen pen,
        System.Drawing.StringFormat format, System.Drawing.Graphics graphics)
    {
        // The horizon radius comes from the width alone, so a tall, narrow control plots
        // satellites inside a circle narrower than the drawn ellipse.
        double radius = (double)extent.X / 2;

        // Distance from the center grows as elevation falls: 90 degrees maps to the center and 0
        // degrees to the horizon. With width 200 and elevation 30, theta is 60/90 × 100 = 66.7
        // pixels.
        double theta = ((90.0 - satInfo.ElevationAngle) / 90.0) * radius;
        // Converts compass azimuth, clockwise from north, to a math angle, counterclockwise from
        // east. Azimuth 0 gives 90 (up) and azimuth 90 gives 0 (right, east).
        double phi = (90.0 - satInfo.AzimuthAngle);

        // Azimuths above 270 give angles below -180 and are wrapped. Azimuth 300 gives -210, which
        // becomes 150. Since sine and cosine repeat every 360 degrees, the plotted point is the
        // same either way.
        if (phi < -180) phi = phi + 360;

        phi *= RadiansPerDegree;

        int x = center.X + (int)(theta * Math.Cos(phi)) ;
        // Y is subtracted because screen Y grows downward. Continuing the example at azimuth 90,
        // phi is 0, so x = 100 + 66 = 166 and y = 100, right of center toward E.
        int y = center.Y - (int)(theta * Math.Sin(phi)) ;


        System.Drawing.Point satCenter = new System.Drawing.Point(x, y);
        // Builds the marker square centered on the satellite point.
        System.Drawing.Rectangle point = new System.Drawing.Rectangle(satCenter.X - SATRADIUS, satCenter.Y - SATRADIUS, 2 * (SATRADIUS), 2 * (SATRADIUS));

        graphics.FillEllipse(satBrush, point);
        graphics.DrawEllipse(pen, point);
        graphics.DrawString(satInfo.SatelliteNumber+"", font, fgBrush, point, format);
    }

};

//
//  Satellite plot.
//

    internal class SatelliteControl : Control
    {
        /// <summary>
        /// Row pitch for the bar chart. Each bar is 2 pixels shorter, leaving a gap between rows.
        /// </summary>
        const Int32 BAR_HEIGHT = 16;
        internal List<GPSSatelliteInfo> m_satellitesInView;
        internal List<int> m_satellitesUsed;
        internal bool m_newData;

        ////    <summary> satelliteControl - constructor. </summary>

        internal SatelliteControl()
        {
            m_satellitesInView = null ;
            m_satellitesUsed = null;
            m_newData = true;

        this.Dock = System.Windows.Forms.DockStyle.Fill;
        this.DoubleBuffered = true ;
        }

        ////    <summary> OnPaint: paint satellite signal strengths. </summary>

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs arg)
        {
        //  Don't paint from Paint event if no new data.

            if (!m_newData)
                return;

            Graphics graphics = arg.Graphics;

        System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black ) ;
        System.Drawing.Pen blackPen = new System.Drawing.Pen(System.Drawing.Color.Black,1.0f) ;
            System.Drawing.Font bodyFont = new System.Drawing.Font("Microsoft Sans Serif", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0) ;
            System.Drawing.StringFormat labelFormat = new System.Drawing.StringFormat() ;
            System.Drawing.Font smallFont = new System.Drawing.Font("Microsoft Sans Serif", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0) ;
            System.Drawing.StringFormat barFormat = new System.Drawing.StringFormat() ;

            System.Drawing.SolidBrush yellowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Yellow ) ;
            System.Drawing.SolidBrush greenBrush = new System.Drawing.SolidBrush(System.Drawing.Color.SpringGreen ) ;
            System.Drawing.Point labelPos = new System.Drawing.Point (4, 2) ;
            // Labels start at x 4 in a 20 pixel column; bars start at x 24 and may span the
            // remaining width.
            System.Drawing.Point barPos = new System.Drawing.Point (24,2) ;
            System.Drawing.Point barExtent = new System.Drawing.Point( this.Width - 24, BAR_HEIGHT - 2) ;
            
            labelFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            labelFormat.Alignment = System.Drawing.StringAlignment.Near;

            barFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            barFormat.Alignment = System.Drawing.StringAlignment.Center;

            if (null != m_satellitesInView)
            {
                // Find the largest signal to noise ratio, round it up to next multiple of 10.

                int prefix = 0;
                // Finds the strongest signal. Because the search starts at 0, zero or negative
                // ratios never raise the scale.
                foreach (GPSSatelliteInfo request in m_satellitesInView)
                {
                    if (request.SignalToNoiseRatio > prefix)
                        prefix = request.SignalToNoiseRatio;
                }
                // Rounds the maximum up to the next multiple of 10: 43 becomes 50, 40 stays 40,
                // and 0 stays 0.
                int newPrefix = ((prefix + 9) / 10) * 10;
                prefix = newPrefix;
                // A zero scale, seen when every ratio is 0 or below, is replaced by 10 so bars
                // have a positive scale.
                if (0 == prefix)
                {
                    prefix = 10;
                }

                // One row per satellite in list order, each 16 pixels below the previous one.
                foreach (GPSSatelliteInfo request in m_satellitesInView)
                {
                    System.Drawing.SolidBrush b;

                    // Check if using satellite.

                    if (SatelliteUsed(request.SatelliteNumber, m_satellitesUsed))
                    {
                        b = greenBrush;
                    }
                    else
                    {
                        b = yellowBrush;
                    }

                    DrawSatellite(request, b, labelPos, barPos, barExtent, prefix, blackBrush, blackPen, bodyFont, labelFormat, smallFont, barFormat, graphics);
                    labelPos.Y += BAR_HEIGHT;
                    barPos.Y   += BAR_HEIGHT;
                }
            }

        blackPen.Dispose();
            blackBrush.Dispose();
            yellowBrush.Dispose();
            greenBrush.Dispose();
            bodyFont.Dispose();
            smallFont.Dispose();
            base.OnPaint(arg);
    }

        ////    <summary> DrawSatellite: draw an individual satellite as a bar. </summary>

        void DrawSatellite (GPSSatelliteInfo satInfo,
            System.Drawing.Brush satBrush, System.Drawing.Point textPosition,
            System.Drawing.Point barPosition, System.Drawing.Point barExtent, int maxSNR,
            System.Drawing.Brush fgBrush, System.Drawing.Pen pen,
            System.Drawing.Font labelFont, System.Drawing.StringFormat labelFormat,
            System.Drawing.Font barFont, System.Drawing.StringFormat barFormat,
            System.Drawing.Graphics graphics)
        {
            // Draw satellite number first.

            System.Drawing.Rectangle pos = new System.Drawing.Rectangle(textPosition.X, textPosition.Y, 20, barExtent.Y);

            // Label box is 20 wide and as tall as the bar, left-aligned and vertically centered.
            graphics.DrawString(satInfo.SatelliteNumber+"", labelFont, fgBrush, pos, labelFormat);

            // Must draw filled rectangle first, otherwise the numbers
            // within it will not be seen.

            int snr = satInfo.SignalToNoiseRatio;
            // Bar width is barExtent.X × snr / (maxSNR + 1). With a 100 pixel extent, scale 50 and
            // ratio 45, that is 100 × 45 / 51 = 88 pixels. The +1 keeps even the strongest bar
            // just short of full width.
            int newX = (int)(barExtent.X * (snr / (double)(maxSNR + 1)));
            Rectangle barlength = new System.Drawing.Rectangle(barPosition.X, barPosition.Y, newX, barExtent.Y);

            graphics.FillRectangle(satBrush, barlength);
            graphics.DrawRectangle(pen, barlength);

            // Must be wide enough to hold numbers, skip if bar too small.

            if (snr > 8)
            {
                // The value is centered inside the bar rectangle; ratios of 8 and below are left
                // unlabelled.
                graphics.DrawString(snr+"", barFont, fgBrush, barlength, barFormat);
            }
        return ;
        }
   };

//
//  RawDataControl.
//

    internal class RawDataControl : Control
    {
        /// <summary>
        /// Seven label rows of 310 by 14 pixels, stacked from y 0 at x 2, so the last row starts at
        /// y 84.
        /// </summary>
        const Int32 NUMLINES = 7;
        const Int32 LINE_X = 2;
        const Int32 LINE_Y = 0;
        const Int32 LINE_W = 310;
        const Int32 LINE_H = 14;
        private Label[] m_nmeaSentenceLines;

        private System.Drawing.Font m_font;
        private System.Drawing.Size m_size;
        private System.Drawing.Color m_bgColor;

        private List<string> m_sentenceList;
        private TabPage m_hostPage;

        ////    <summary> CreateLine: create UI element for position display. </summary>

        private Label CreateLine(Int32 yPosition)
        {

            // Every row shares the control's font, size and background so the lines read as one
            // list.
            Label sentLine = new Label();
            sentLine.Font = m_font;
            sentLine.Size = m_size;
            sentLine.Location = new System.Drawing.Point(LINE_X, yPosition);
            sentLine.BackColor = m_bgColor;
            sentLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            return sentLine;
        }

        ////    <summary> RawDataControl: constructor. </summary>

        internal RawDataControl(TabControl hostControl, TabPage hostPage)
        {
            // Paired with ResumeLayout after all seven labels are added.
            SuspendLayout();

            this.Dock = DockStyle.Fill;
            this.Size = new System.Drawing.Size(LINE_W, 80);

            Int32 yPosition = LINE_Y ;

            // Display & format strings

            m_size = new System.Drawing.Size(LINE_W, LINE_H);
            m_font = new System.Drawing.Font("Microsoft Sans Serif", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            m_bgColor = System.Drawing.Color.FromArgb(245,245,245 );

            // Initialize a list in which to store the last n sentences we know about.
            // This list will grow to a maximum of 7 strings.

            m_sentenceList = new List<string>(NUMLINES);

            // Allocate the array and lay out the GUI

            m_nmeaSentenceLines = new Label[NUMLINES];
            // Rows are placed LINE_H apart: 0, 14, 28, up to 84.
            for (int index = 0; index < NUMLINES; index++)
            {
                m_nmeaSentenceLines[index] = CreateLine(yPosition);
                yPosition += LINE_H;
            }

            Controls.AddRange(m_nmeaSentenceLines);

            ResumeLayout();
            // Compared against the selected page in TabPageChanged to decide whether to listen for
            // raw data.
            m_hostPage = hostPage;

            // Event fires when ANY tab on UI page is selected, not just "Raw Data" tab.

            hostControl.Selected += new TabControlEventHandler(TabPageChanged);
        }

        ////    <summary> TabPageChanged: encapsulate callback in delegate. </summary>

        private void TabPageChanged(Object sender, TabControlEventArgs eventArgs)
        {
            // Selected fires for every tab change on the control, so the handler checks which page
            // became active.
            if (eventArgs.Action == TabControlAction.Selected)
            {
                // Only NMEA devices raise raw data. With any other active device, tab changes
                // leave the display as it is.
                NMEAGPSDevice nmea = GPSManager.Instance.ActiveGPS as NMEAGPSDevice;
                if (null != nmea)
                {
                    // Subscribes when this control's page is selected and unsubscribes when any
                    // other page is. Raw sentences are therefore processed only while they can be
                    // seen.
                    if (eventArgs.TabPage == m_hostPage)
                    {
                        nmea.RawGPSDataAvailable += new RawGPSDataHandler(ShowRawGPSData);
                    }
                    else
                    {
                        nmea.RawGPSDataAvailable -= new RawGPSDataHandler(ShowRawGPSData);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches from whatever device is active at dispose time, so a disposed control
                // stops receiving raw data from it.
                NMEAGPSDevice nmea = GPSManager.Instance.ActiveGPS as NMEAGPSDevice;
                if (null != nmea)
                    nmea.RawGPSDataAvailable -= new RawGPSDataHandler(ShowRawGPSData);
            }
            base.Dispose(disposing);
        }

        ////    <summary> ShowRaw GPSData: accept data updates. </summary>

        private void ShowRawGPSData(Object sender, RawGPSDataEventArgs args)
        {
            // Raw data arrives off the UI thread. Invoke re-enters on the UI thread, and the
            // return stops the worker-thread call from touching the labels.
            if (this.InvokeRequired)
            {
                RawGPSDataHandler handler = new RawGPSDataHandler(ShowRawGPSData);
                this.Invoke(handler, new object[] { sender, args });
                return;
            }

            // Keep history of last n sentences.

            String sent = args.StringData;
            // Null sentences are ignored and leave the display unchanged.
            if(null == sent)
                return;

            // Drops the oldest entries until there is room, so the list never holds more than
            // seven after the add.
            while (m_sentenceList.Count >= NUMLINES)
            {
                m_sentenceList.RemoveAt(0);
            }

            // Down list shows in drawing order, GGA, RMC etc.

            m_sentenceList.Add(sent);
            Int32 index = m_sentenceList.Count;

            for (Int32 i = 0; i < NUMLINES; i++)
            {
                // Row i shows the i-th oldest sentence, and rows beyond the list count are
                // cleared. With 3 sentences, rows 0 to 2 show them oldest first and rows 3 to 6
                // are blank. Once full, the newest is always in row 6 and older lines move up.
                m_nmeaSentenceLines[i].Text = (index <= i) ? string.Empty : m_sentenceList[i];
            }
        }
    };
};

}
