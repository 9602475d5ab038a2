/*
 * Builds two Windows Forms panels that show incoming GPS fixes, and each one receives them through
 * GotGPSPosition from IGPSPositionSensitive. GPSStatusPanel copies the satellites in view and the
 * numbers used in the fix into a sky plot control and a signal bar control. It marks both as
 * having new data and calls Refresh, so their OnPaint overrides redraw from those shared fields. A
 * third child shows the latest NMEA sentences: it subscribes to the active device's raw data event
 * when its tab page is selected and unsubscribes when another page is. GPSPositionPanel lays out
 * caption and value pairs in a two-column table and fills the values through the host's
 * IFormatter, greying them when the fix is not valid. It holds back satellite-derived values until
 * new satellite data arrives or the last such data is at least five seconds old.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace Bentley.GlobalPosition
{
/// <summary>
/// Three states numbered from zero: NotRecording is 0, Recording is 1 and Paused is 2.
/// </summary>
enum RecordingState
{
    NotRecording = 0,
    Recording,
    Paused
}

/// <summary>
/// Panel of 320 by 320 pixels that holds the sky plot, the signal bars and the raw sentence lines,
/// each inside its own group box titled with a localized string from the host.
/// </summary>
public class GPSStatusPanel : System.Windows.Forms.Panel, IGPSPositionSensitive
    {
    /// <summary>
    /// Host that supplies the localized group box titles.
    /// </summary>
    GPSPanel                m_hostPanel                   = null;
    TabPage                 m_hostPage                    = null;
    GroupBox                m_skyGroupBox                 = null;
    SkyControl              m_skyControl                  = null;
    GroupBox                m_satelliteGroupBox           = null;
    SatelliteControl        m_satelliteControl            = null;
    GroupBox                m_rawDataGroupBox             = null;
    RawDataControl          m_rawDataControl              = null;

    /// <summary>
    /// hostControl and hostPage are passed on to RawDataControl, which needs the tab control's
    /// Selected event and the page to know when this panel is the one being shown.
    /// </summary>
    public GPSStatusPanel (GPSPanel host, TabControl hostControl, TabPage hostPage)
        {
        this.m_hostPanel = host;
        this.m_hostPage = hostPage;

        // Layout is suspended on the panel and on each group box while children are added. It is
        // resumed for the group boxes first and the panel last, so anchoring is applied once to
        // the finished tree.
        this.SuspendLayout ();
            this.Size = new Size (320, 320);

            this.m_skyGroupBox                          = new GroupBox ();
            // The sky box covers the left 220 pixels of the top 230. It is anchored only top and
            // left, so it keeps its size when the panel is resized.
            this.m_skyGroupBox.Location                 = new Point (2, 0);
            this.m_skyGroupBox.Size                     = new Size (220, 230);
            this.m_skyGroupBox.Anchor                   = AnchorStyles.Top | AnchorStyles.Left;
            this.m_skyGroupBox.Text                     = this.m_hostPanel.GetLocalizedString ("SkyPlot");
            this.m_skyControl                           = new SkyControl();
            this.m_skyGroupBox.SuspendLayout ();
                this.m_skyGroupBox.Controls.Add (this.m_skyControl);

            this.m_satelliteGroupBox                    = new GroupBox();
            // Starts 4 pixels right of the sky box (2 + 220 + 4 = 226). Because it is also
            // anchored right, it stretches with the panel's width.
            this.m_satelliteGroupBox.Location           = new Point (226, 0);
            this.m_satelliteGroupBox.Size               = new Size (91, 230);
            this.m_satelliteGroupBox.Anchor             = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_satelliteGroupBox.Text               = this.m_hostPanel.GetLocalizedString ("Satellites");
            this.m_satelliteControl                     = new SatelliteControl();
            this.m_satelliteGroupBox.SuspendLayout ();
                this.m_satelliteGroupBox.Controls.Add (this.m_satelliteControl);

            this.m_rawDataGroupBox                      = new GroupBox();
            // Sits directly under the two upper boxes at y 230 and is anchored on all four sides,
            // so it is the only box that grows with the panel's height.
            this.m_rawDataGroupBox.Location             = new Point (2, 230);
            this.m_rawDataGroupBox.Size                 = new Size (315, 86);
            this.m_rawDataGroupBox.Anchor               = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_rawDataGroupBox.Text                 = this.m_hostPanel.GetLocalizedString ("RawData");
            this.m_rawDataControl                       = new RawDataControl (hostControl, hostPage);
            this.m_rawDataGroupBox.SuspendLayout ();
                this.m_rawDataGroupBox.Controls.Add (this.m_rawDataControl);

            // Double buffering draws the panel off screen first, which avoids flicker when Refresh
            // repaints it on each fix.
            this.DoubleBuffered = true;
            this.Controls.Add (this.m_skyGroupBox);
            this.Controls.Add (this.m_satelliteGroupBox);
            this.Controls.Add (this.m_rawDataGroupBox);

            this.m_skyGroupBox.ResumeLayout ();
            this.m_satelliteGroupBox.ResumeLayout ();
            this.m_rawDataGroupBox.ResumeLayout ();
        this.ResumeLayout ();
        }

    //vvv IGPSPositionSensitive:
    public void GotGPSPosition (IGPSPosition position)
        {
        // A position without a satellite list leaves both child controls showing their previous
        // satellites, and Refresh below still repaints everything.
        if (null != position.SatellitesInView)
            {
            // The lists are shared by reference with the child controls, which read them during
            // their next OnPaint. SatellitesUsed may be null, and SatelliteUsed treats that as no
            // satellite being used.
            this.m_skyControl.m_satellitesInView = position.SatellitesInView;
            this.m_skyControl.m_satellitesUsed = position.SatellitesUsed;
            this.m_skyControl.m_newData = true;

            this.m_satelliteControl.m_satellitesInView = position.SatellitesInView;
            this.m_satelliteControl.m_satellitesUsed = position.SatellitesUsed;
            this.m_satelliteControl.m_newData = true;
            }
        // Refresh invalidates the panel and its children and repaints them immediately, so the new
        // lists are drawn before this call returns.
        Refresh();
        }
    //^^^ IGPSPositionSensitive:

    static bool SatelliteUsed (int satelliteNumber, List<int> satellitesUsed)
        {
        // Does a linear search of the used list, and a null list means no satellite is marked
        // used. With used numbers 3 and 7, satellite 7 returns true and satellite 5 returns false.
        if (null == satellitesUsed)
            return false;
        
        foreach (int usedSatellite in satellitesUsed)
            {
            if (usedSatellite == satelliteNumber)
                return true;
            }
        return false;
        } 

    /// <summary>
    /// Polar sky plot with north at the top. The edge of the control stands for the horizon and the
    /// center for straight overhead, and each satellite is drawn as a numbered circle colored by
    /// whether the fix uses it.
    /// </summary>
    internal class SkyControl : Control
        {

        //constants:
        const double RadiansPerDegree = 0.01745329251994333;
        /// <summary>
        /// Each satellite circle is 20 pixels across, twice this radius, and is centered on its
        /// plotted position.
        /// </summary>
        const int SATRADIUS = 10;

        /// <summary>
        /// Set by GPSStatusPanel.GotGPSPosition. It stays null until the first position that
        /// carries a satellite list, and until then only the compass is drawn.
        /// </summary>
        internal List<GPSSatelliteInfo> m_satellitesInView;
        internal List<int> m_satellitesUsed;
        internal bool m_newData;
        
        internal SkyControl ()
                : base ()
            {
            this.Dock = DockStyle.Fill;
            this.DoubleBuffered = true;

            m_satellitesInView = null;
            m_satellitesUsed = null;
            // Starting as true lets the first paint draw the compass before any position has
            // arrived.
            m_newData = true;
            }

        //vvv Control override:
        protected override void OnPaint (PaintEventArgs arg)
            {
            // If there is no new data to paint, just return
            // This avoids unneccesary painting in response to screen updates
            if (!m_newData)
                return;

            // Each pen, brush and font below is created for this paint and disposed near the end
            // of the method.
            Graphics graphics = arg.Graphics;
            // Create pens and brushes
            SolidBrush whiteBrush = new SolidBrush (System.Drawing.Color.SkyBlue);
            SolidBrush blackBrush = new SolidBrush (System.Drawing.Color.Black);
            Pen blackPen = new Pen (System.Drawing.Color.Black, 1.0f);

            // Paint the background
            Rectangle compassRect = new Rectangle (2, 2, Width - 4, Height - 4);
            Font compassFont = new Font ("Microsoft Sans Serif", 14.0f, FontStyle.Bold, GraphicsUnit.Pixel);
            Font labelFont = new Font ("Microsoft Sans Serif", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);
            SolidBrush satBrush = new SolidBrush (System.Drawing.Color.Yellow);
            SolidBrush usedSatBrush = new SolidBrush (System.Drawing.Color.SpringGreen);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;

            // The compass disc is filled sky blue and outlined, inset 2 pixels from each edge of
            // the control.
            graphics.FillEllipse (whiteBrush, compassRect);
            graphics.DrawEllipse (blackPen, compassRect);
            // Each letter is centered in a 14-pixel box. N sits at the top center, 5 pixels down.
            // S is moved down by Height - 28, so its box ends 9 pixels above the bottom. W sits 6
            // pixels from the left, and E is moved right by Width - 28, so it ends 8 pixels from
            // the right.
            Rectangle letterRect = new Rectangle (Width / 2 - 7, 5, 14, 14);
            graphics.DrawString ("N", compassFont, blackBrush, letterRect, format);
            letterRect.Offset (0, Height - 28);
            graphics.DrawString ("S", compassFont, blackBrush, letterRect, format);
            letterRect = new Rectangle (6, Height / 2 - 7, 14, 14);
            graphics.DrawString ("W", compassFont, blackBrush, letterRect, format);
            letterRect.Offset (Width - 28, 0);
            graphics.DrawString ("E", compassFont, blackBrush, letterRect, format);

            // Find center of the control and create a point for painting the satellites
            Point center = new Point (Width / 2, Height / 2);
            // DrawSatellite reads only extent.X, so the plot radius is half the width whatever the
            // height.
            Point extent = new Point (Width, Height);

            // paint each satellite in view
            if (null != m_satellitesInView)
                {
                // Satellites are drawn in list order, so a later one covers an earlier one plotted
                // close to it.
                foreach (GPSSatelliteInfo satInfo in m_satellitesInView)
                    {
                    // Green marks satellites listed as used in the fix, and yellow marks the
                    // others that are only in view.
                    if (SatelliteUsed (satInfo.SatelliteNumber, m_satellitesUsed))
                        DrawSatellite (satInfo, usedSatBrush, center, extent, labelFont, blackBrush, blackPen, format, graphics);
                    else
                        DrawSatellite (satInfo, satBrush, center, extent, labelFont, blackBrush, blackPen, format, graphics);
                    }
                }
            blackPen.Dispose();
            whiteBrush.Dispose();
            blackBrush.Dispose();
            satBrush.Dispose ();
            usedSatBrush.Dispose ();
            compassFont.Dispose();
            labelFont.Dispose();
            // base.OnPaint still raises the Paint event for any outside handlers after the custom
            // drawing.
            base.OnPaint (arg);
            }
        //^^^ Control override:

        //vvv Drawing help:
        void DrawSatellite (
            GPSSatelliteInfo satInfo,
            Brush satBrush,
            Point center,
            Point extent,
            Font font,
            Brush fgBrush,
            Pen pen,
            StringFormat format,
            Graphics graphics
            )
            {
            // Elevation maps linearly to distance from the center: 90 degrees lands on the center
            // and 0 lands on the edge. With a 200-pixel-wide control the radius is 100, so an
            // elevation of 30 gives 100 * 60 / 90, about 66.7 pixels out.
            double radius = extent.X / 2.0;
            double elevation = satInfo.ElevationAngle;
            // scale elevation to radius of inner circle
            double scaledElevation = radius * ((90.0 - elevation) / 90.0);
            // translate azimuth angle so that it refers to the x axis instead of the y
            double azimuth = 90.0 - satInfo.AzimuthAngle;
            // adjust azimuth angle to be -180 < azimuth <= 180
            if (azimuth < -180.0)
                azimuth += 360;
            // Converts compass azimuth, measured clockwise from north, into a math angle measured
            // counterclockwise from the x axis, then into radians (RadiansPerDegree is pi / 180).
            // Azimuth 0 becomes 90 degrees (up), 90 becomes 0 (right) and 270 becomes -180 (left).
            // Azimuth 300 becomes -210, which the check above turns into 150 (upper left).
            azimuth *= RadiansPerDegree;
            // convert polar coords to euclidean x/y coords
            Point satPosition = new Point (
                                            center.X + (int)(scaledElevation * Math.Cos (azimuth)),
                                            center.Y - (int)(scaledElevation * Math.Sin (azimuth))
                                            );
            // Y is subtracted because screen y grows downward while the sine grows upward. The int
            // casts truncate toward zero, and the rectangle centers the circle on the resulting
            // point.
            Rectangle satRect = new Rectangle (satPosition.X - SATRADIUS, satPosition.Y - SATRADIUS, SATRADIUS*2, SATRADIUS*2);
            graphics.FillEllipse (satBrush, satRect);
            graphics.DrawEllipse (pen, satRect);
            // The satellite number is centered inside its circle using the caller's centered
            // StringFormat.
            graphics.DrawString (satInfo.SatelliteNumber.ToString(), font, fgBrush, satRect, format);
            }
        //^^^ Drawing help:
        }

    /// <summary>
    /// Horizontal signal-to-noise bars, one 16-pixel row per satellite in view. The satellite
    /// number sits at the left, and each bar is scaled against the strongest signal rounded up to a
    /// multiple of ten.
    /// </summary>
    internal class SatelliteControl : Control
        {
        /// <summary>
        /// Row pitch. Each bar is drawn 2 pixels shorter than this, so adjacent bars keep a gap.
        /// </summary>
        const int BAR_HEIGHT = 16;
        internal List<GPSSatelliteInfo> m_satellitesInView;
        internal List<int> m_satellitesUsed;
        internal bool m_newData;

        internal SatelliteControl ()
            : base ()
            {
            this.Dock = DockStyle.Fill;
            this.DoubleBuffered = true;

            m_satellitesInView = null;
            m_satellitesUsed = null;
            m_newData = true;
            }

        //vvv Control override:
        protected override void OnPaint (PaintEventArgs arg)
            {
            // If there is no new data to paint, just return
            // This avoids unneccesary painting in response to screen updates
            if (!m_newData)
                return;

            // As in the sky plot, the pens, brushes and fonts are created for each paint and
            // disposed at the end.
            Graphics graphics = arg.Graphics;
            // Create pens and brushes
            SolidBrush blackBrush = new SolidBrush (System.Drawing.Color.Black);
            Pen blackPen = new Pen (System.Drawing.Color.Black, 1.0f);
            Font labelFont = new Font ("Microsoft Sans Serif", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);
            StringFormat labelFormat = new StringFormat();
            Font barFont = new Font ("Microsoft Sans Serif", 9.0f, FontStyle.Regular, GraphicsUnit.Pixel);
            StringFormat barFormat = new StringFormat();
            SolidBrush satBrush = new SolidBrush (System.Drawing.Color.Yellow);
            SolidBrush usedSatBrush = new SolidBrush (System.Drawing.Color.SpringGreen);
            // Number labels sit at x 4 in a 20-pixel column and bars begin at x 24, so bar length
            // can use the remaining Width - 24 pixels.
            Point textPosition = new Point (4, 2);
            Point barPosition = new Point (24, 2);
            Point barExtent = new Point (Width - 24, BAR_HEIGHT - 2);

            // Labels are left aligned and vertically centered in their row, and the SNR value is
            // centered inside its bar.
            labelFormat.LineAlignment = StringAlignment.Center;
            labelFormat.Alignment = StringAlignment.Near;
            barFormat.LineAlignment = StringAlignment.Center;
            barFormat.Alignment = StringAlignment.Center;

            // paint each satellite in view
            if (null != m_satellitesInView)
                {
                // maxSNR starts at 0, so negative SNR values never raise it.
                int maxSNR = 0;
                foreach (GPSSatelliteInfo satInfo in m_satellitesInView)
                    {
                    if (satInfo.SignalToNoiseRatio > maxSNR)
                        maxSNR = satInfo.SignalToNoiseRatio;
                    }
                // Scale maxSNR so that the bar that has the max SNR fills the entire width of the control
                maxSNR = 10 * ((maxSNR + 9) / 10);
                // Prevent zero division
                if (maxSNR == 0)
                    maxSNR = 10;
                // The rounding above lifts the peak to the next multiple of ten. For example, 43
                // becomes 10 * (52 / 10) = 50, while 40 stays 40 because integer division drops
                // the remainder. An all-zero list gives 0, which is replaced by 10, and every bar
                // then computes to width 0.
                foreach (GPSSatelliteInfo satInfo in m_satellitesInView)
                    {
                    // Same coloring as the sky plot: green for satellites used in the fix, yellow
                    // for the rest.
                    if (SatelliteUsed (satInfo.SatelliteNumber, m_satellitesUsed))
                        DrawSatellite (satInfo, usedSatBrush, textPosition, barPosition, barExtent, maxSNR, blackBrush, blackPen, labelFont, labelFormat, barFont, barFormat, graphics);
                    else
                        DrawSatellite (satInfo, satBrush, textPosition, barPosition, barExtent, maxSNR, blackBrush, blackPen, labelFont, labelFormat, barFont, barFormat, graphics);
                    // advance bar position for the next entry
                    textPosition.Y += BAR_HEIGHT;
                    // Both positions move down one row together, so each label stays level with
                    // its bar.
                    barPosition.Y += BAR_HEIGHT;
                    }
                }
            blackPen.Dispose();
            blackBrush.Dispose();
            satBrush.Dispose();
            usedSatBrush.Dispose ();
            labelFont.Dispose();
            barFont.Dispose();
            base.OnPaint (arg);
            }       //^^^ Control override:

        //vvv Drawing help:
        void DrawSatellite (
            GPSSatelliteInfo    satInfo,
            Brush               satBrush,
            Point               textPosition,
            Point               barPosition,
            Point               barExtent,
            int                 maxSNR,
            Brush               fgBrush,
            Pen                 pen,
            Font                labelFont,
            StringFormat        labelFormat,
            Font                barFont,
            StringFormat        barFormat,
            Graphics            graphics
            )
            {
            // The label box is 20 pixels wide and as tall as the bar, that is BAR_HEIGHT - 2 = 14
            // pixels.
            Rectangle labelRect = new Rectangle (textPosition.X, textPosition.Y, 20, barExtent.Y);
            graphics.DrawString (satInfo.SatelliteNumber.ToString(), labelFont, fgBrush, labelRect, labelFormat);
            int snr = satInfo.SignalToNoiseRatio;
            // Width is barExtent.X * snr / (maxSNR + 1). With a 60-pixel track, snr 43 and maxSNR
            // 50, this is 60 * 43 / 51 = 50.6, truncated to 50. An snr of 50 gives 58, just under
            // the full 60.
            int barWidth = (int)(barExtent.X * (snr / (double)(maxSNR+1)));
            Rectangle satRect = new Rectangle (barPosition.X, barPosition.Y, barWidth, barExtent.Y);
            graphics.FillRectangle (satBrush, satRect);
            graphics.DrawRectangle (pen, satRect);
            // The SNR number is written inside the bar only when it exceeds 8, so smaller values
            // leave the bar unlabeled.
            if (snr > 8)
                graphics.DrawString (snr.ToString(), barFont, fgBrush, satRect, barFormat);
            }       //^^^ Drawing help:
        }

    /// <summary>
    /// Scrolling view of the most recent raw sentences from an NMEA device. It uses seven fixed
    /// labels with the oldest sentence at the top and rewrites them each time a sentence arrives.
    /// </summary>
    internal class RawDataControl : Control
        {
        /// <summary>
        /// The lines start at x 2 and y 0 and are 310 by 14 pixels each. Seven of them fill 98
        /// pixels.
        /// </summary>
        const int
            LINE_X = 2,
            LINE_H = 14,
            LINE_W = 310,
            LINE_Y = 0,
            NUMLINES = 7;

        /// <summary>
        /// Created once in the constructor. The labels keep their positions, and only their Text
        /// changes.
        /// </summary>
        Label[]
            m_nmeaSentenceLines;

        /// <summary>
        /// One font instance shared by all the labels.
        /// </summary>
        Font
            m_font;

        Size
            m_size;

        Color
            m_bgColor;

        /// <summary>
        /// Holds at most NUMLINES sentences in arrival order, with index 0 the oldest, and supplies
        /// the label texts.
        /// </summary>
        List<string>
            m_sentenceList;

        /// <summary>
        /// The page whose selection turns the raw data subscription on.
        /// </summary>
        TabPage
            m_hostPage;

        /// <summary>
        /// Each line gets the shared font, size and light grey background. Anchoring left and right
        /// lets it widen with the group box.
        /// </summary>
        Label CreateLine (int yPosition)
            {
            Label label = new Label();
            label.Font = m_font;
            label.Size = m_size;
            label.Location = new Point (LINE_X, yPosition);
            label.BackColor = m_bgColor;
            label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            return label;
            }

        internal RawDataControl (TabControl hostControl, TabPage hostPage)
            : base()
            {
            this.SuspendLayout();
                this.Dock = DockStyle.Fill;
                this.Size = new Size (LINE_W, 80);
                // yPosition steps down LINE_H pixels per line, placing the lines at 0, 14, 28 and
                // so on up to 84.
                int yPosition = LINE_Y;
                m_size = new Size (LINE_W, LINE_H);
                m_font = new Font ("Microsoft Sans Serif", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);
                // A light grey with 245 in each channel, shared by every line.
                m_bgColor = System.Drawing.Color.FromArgb (245, 245, 245);
                m_sentenceList = new List<string> (NUMLINES);

                m_nmeaSentenceLines = new Label[NUMLINES];
                for (int i = 0; i < NUMLINES; ++i)
                    {
                    m_nmeaSentenceLines[i] = CreateLine (yPosition);
                    yPosition += LINE_H;
                    }
                Controls.AddRange (m_nmeaSentenceLines);
            this.ResumeLayout();

            m_hostPage = hostPage;
            // The raw feed is wired only in response to tab changes, and nothing is subscribed
            // here even if this page is already selected.
            hostControl.Selected += TabPageChanged;
            }

        //vvv GPS panel event handler:
        void TabPageChanged (object sender, TabControlEventArgs eventArgs)
            {
            // Only the Selected action is handled. On each selection the handler adds
            // ShowRawGPSData if the newly selected page is this control's page, and removes it
            // otherwise.
            if (TabControlAction.Selected == eventArgs.Action)
                {
                // Only an NMEAGPSDevice provides the raw feed. Any other active device, or none at
                // all, leaves the subscriptions unchanged.
                NMEAGPSDevice nmeaDevice = GPSManager.Instance.ActiveGPS as NMEAGPSDevice;
                if (null != nmeaDevice)
                    {
                    // Removing with a new delegate works because delegates to the same method on
                    // the same instance compare equal, and removing one that was never added does
                    // nothing.
                    if (eventArgs.TabPage == m_hostPage)
                        nmeaDevice.RawGPSDataAvailable += new RawGPSDataHandler (ShowRawGPSData);
                    else
                        nmeaDevice.RawGPSDataAvailable -= new RawGPSDataHandler (ShowRawGPSData);
                    }
                }
            }

        private void ShowRawGPSData (object sender, RawGPSDataEventArgs args)
            {
            // Raw data events may arrive on a thread other than the UI thread. Invoke reruns this
            // method on the control's thread and waits for it, and the return keeps the original
            // call from touching the labels.
            if (this.InvokeRequired)
                {
                    this.Invoke (
                        new RawGPSDataHandler (ShowRawGPSData),
                        new object [] { sender, args }
                        );
                    return;
                }

            string sentence = args.StringData;
            // A null sentence changes nothing, while an empty string is still stored as a line.
            if (null == sentence)
                return;
            // Drops the oldest entries until there is room, so the list never holds more than
            // NUMLINES after the add.
            while (m_sentenceList.Count >= NUMLINES)
                m_sentenceList.RemoveAt(0);
            m_sentenceList.Add (sentence);
            int numberOfEntries = m_sentenceList.Count;
            for (int i = 0; i < NUMLINES; i++)
                m_nmeaSentenceLines[i].Text = (numberOfEntries > i) ? m_sentenceList[i] : String.Empty;
            }
        }
    }

/// <summary>
/// Table of localized captions and formatted values for one fix, with right-aligned captions in the
/// first column and values in the second.
/// </summary>
public class GPSPositionPanel : System.Windows.Forms.TableLayoutPanel, IGPSPositionSensitive
    {
    /// <summary>
    /// Host that supplies the localized strings and sizes, the formatter, and the m_wantCartesian
    /// and m_wantZ switches.
    /// </summary>
    GPSPanel                m_hostPanel                   = null;
    TabPage                 m_hostPage                    = null;
    Label                   m_latitudeLabel               = null;
    Label                   m_latitudeValue               = null;
    Label                   m_longitudeLabel              = null;
    Label                   m_longitudeValue              = null;
    Label                   m_elevationLabel              = null;
    Label                   m_elevationValue              = null;
    Label                   m_headingLabel                = null;
    Label                   m_headingValue                = null;
    Label                   m_velocityLabel               = null;
    Label                   m_velocityValue               = null;
    Label                   m_timeLabel                   = null;
    Label                   m_timeValue                   = null;
    Label                   m_fixDimLabel                 = null;
    Label                   m_fixDimValue                 = null;
    Label                   m_fixTypeLabel                = null;
    Label                   m_fixTypeValue                = null;
    Label                   m_PDOPLabel                   = null;
    Label                   m_PDOPValue                   = null;
    Label                   m_HDOPLabel                   = null;
    Label                   m_HDOPValue                   = null;
    Label                   m_VDOPLabel                   = null;
    Label                   m_VDOPValue                   = null;
    /// <summary>
    /// These stay null unless the host wants Cartesian output. GotGPSPosition tests m_xCoordValue
    /// and m_zCoordValue for null to tell whether these rows exist.
    /// </summary>
    Label                   m_xCoordLabel                 = null;
    Label                   m_xCoordValue                 = null;
    Label                   m_yCoordLabel                 = null;
    Label                   m_yCoordValue                 = null;
    Label                   m_zCoordLabel                 = null;
    Label                   m_zCoordValue                 = null;
    Font                    m_valueFont                   = null;
    Color                   m_valueBGColor                = Color.White;

    /// <summary>
    /// UTC time of the last fix that carried satellite data. Starting at DateTime.MinValue makes
    /// the first fix without such data count as stale.
    /// </summary>
    DateTime                m_lastReadingWithSatInfo      = DateTime.MinValue;

    public GPSPositionPanel (GPSPanel host, TabControl hostControl, TabPage hostPage)
        {
        this.m_hostPanel = host;
        this.m_hostPage = hostPage;
        // One bold 14-pixel font shared by every value cell.
        m_valueFont = new Font ("Microsoft Sans Serif", 14.0f, FontStyle.Bold, GraphicsUnit.Pixel);
        m_valueBGColor = System.Drawing.Color.FromArgb (245, 245, 245);

        // Layout stays suspended while all rows are added, so the table arranges them once.
        this.SuspendLayout ();
            AddChildren ();
        this.ResumeLayout ();
        }

    /// <summary>
    /// The caption text comes from the host's localized strings, and its size from the host under
    /// the key Label.Size.
    /// </summary>
    Label CreateLabel (string key)
        {
        Label label = new Label ();
        label.Text = this.m_hostPanel.GetLocalizedString (key);
        label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        label.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        label.Size = this.m_hostPanel.GetLocalizedSize ("Label.Size");
        return label;
        }

    /// <summary>
    /// Value cells hold left-aligned bold text in a sunken light grey box, with their size taken
    /// from the host under Value.Size. The text starts empty and is set by GotGPSPosition.
    /// </summary>
    Label CreateValue ()
        {
        Label label = new Label ();
        label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        label.Font = m_valueFont;
        label.Size = this.m_hostPanel.GetLocalizedSize ("Value.Size");
        label.BorderStyle = BorderStyle.Fixed3D;
        label.BackColor = m_valueBGColor;
        label.Padding = new Padding (1);
        return label;
        }

    void AddChildren()
        {
        // Table layout, we only need two columns, we grow the system
        // by adding more rows as needed
        this.ColumnCount = 2;
        // Controls are added in caption-then-value order. With two columns each pair fills one
        // row, and AddRows appends rows as needed, so the order of the Add calls sets the row
        // order.
        this.GrowStyle = TableLayoutPanelGrowStyle.AddRows;

        this.Padding = new Padding (8);
        m_latitudeLabel = CreateLabel ("Latitude");
        m_latitudeValue = CreateValue ();
        m_longitudeLabel = CreateLabel ("Longitude");
        m_longitudeValue = CreateValue ();
        m_elevationLabel = CreateLabel ("Elevation");
        m_elevationValue = CreateValue ();
        m_headingLabel = CreateLabel ("Heading");
        m_headingValue = CreateValue ();
        m_velocityLabel = CreateLabel ("Velocity");
        m_velocityValue = CreateValue ();
        m_timeLabel = CreateLabel ("Time");
        m_timeValue = CreateValue ();
        m_fixDimLabel = CreateLabel ("FixDim");
        m_fixDimValue = CreateValue ();
        m_fixTypeLabel = CreateLabel ("FixType");
        m_fixTypeValue = CreateValue ();
        m_PDOPLabel = CreateLabel ("DilutionOfPrecision");
        m_PDOPValue = CreateValue ();
        m_HDOPLabel = CreateLabel ("HorizontalDOP");
        m_HDOPValue = CreateValue ();
        m_VDOPLabel = CreateLabel ("VerticalDOP");
        m_VDOPValue = CreateValue ();

        this.Controls.Add (m_latitudeLabel);
        this.Controls.Add (m_latitudeValue);
        this.Controls.Add (m_longitudeLabel);
        this.Controls.Add (m_longitudeValue);
        this.Controls.Add (m_elevationLabel);
        this.Controls.Add (m_elevationValue);
        this.Controls.Add (m_headingLabel);
        this.Controls.Add (m_headingValue);
        this.Controls.Add (m_velocityLabel);
        this.Controls.Add (m_velocityValue);
        this.Controls.Add (m_timeLabel);
        this.Controls.Add (m_timeValue);
        this.Controls.Add (m_fixDimLabel);
        this.Controls.Add (m_fixDimValue);
        this.Controls.Add (m_fixTypeLabel);
        this.Controls.Add (m_fixTypeValue);
        this.Controls.Add (m_PDOPLabel);
        this.Controls.Add (m_PDOPValue);
        this.Controls.Add (m_HDOPLabel);
        this.Controls.Add (m_HDOPValue);
        this.Controls.Add (m_VDOPLabel);
        this.Controls.Add (m_VDOPValue);
        // Without Cartesian output, X, Y and Z are all skipped. Z is added only when both
        // m_wantCartesian and m_wantZ are set.
        if (!this.m_hostPanel.m_wantCartesian)
            return;

        m_xCoordLabel = CreateLabel ("X");
        m_xCoordValue = CreateValue ();
        m_yCoordLabel = CreateLabel ("Y");
        m_yCoordValue = CreateValue ();
        this.Controls.Add (m_xCoordLabel);
        this.Controls.Add (m_xCoordValue);
        this.Controls.Add (m_yCoordLabel);
        this.Controls.Add (m_yCoordValue);

        if (!this.m_hostPanel.m_wantZ)
            return;

        m_zCoordLabel = CreateLabel ("Z");
        m_zCoordValue = CreateValue ();
        this.Controls.Add (m_zCoordLabel);
        this.Controls.Add (m_zCoordValue);
        }

    //vvv event helpers:
    void ShowValue (Label value, string valueString, System.Drawing.Color color)
        {
        value.Text = valueString;
        value.ForeColor = color;
        }

    //vvv IGPSPositionSensitive:
    public void GotGPSPosition (IGPSPosition position)
        {
        // Values are black for a valid fix and mid grey otherwise, and the same color applies to
        // every value updated in this call.
        System.Drawing.Color valueColor = position.ValidFix ? System.Drawing.Color.FromArgb (0, 0, 0) : System.Drawing.Color.FromArgb (127, 127, 127);
        IFormatter formatter = this.m_hostPanel.Formatter;
        
        // Bit flags that tell which optional fields this position carries. Each test below masks
        // one flag, and a missing flag blanks its value rather than keeping the old text.
        PositionDataAvailable dataAvailable = position.DataAvailable;

        // Latitude, longitude, elevation and time are always formatted, with no availability
        // check.
        ShowValue (m_latitudeValue, formatter.FormatAngle (position.Latitude), valueColor);
        ShowValue (m_longitudeValue, formatter.FormatAngle (position.Longitude), valueColor);
        ShowValue (m_elevationValue, formatter.FormatElevation (position.Elevation), valueColor);
        ShowValue (m_headingValue,
                   ((PositionDataAvailable.Heading) & dataAvailable) == PositionDataAvailable.Heading ?
                        formatter.FormatDirectionAngle (position.Heading) : String.Empty,
                   valueColor);
        ShowValue (m_velocityValue,
                   ((PositionDataAvailable.Velocity) & dataAvailable) == PositionDataAvailable.Velocity ?
                        formatter.FormatVelocity (position.Velocity) : String.Empty,
                   valueColor);
        ShowValue (m_timeValue, formatter.FormatTime (position.UTCTime), valueColor);
        // The FixType member's name serves as the localization key, so each FixType value needs a
        // matching localized string.
        ShowValue (m_fixTypeValue,
                   ((PositionDataAvailable.FixType) & dataAvailable) == PositionDataAvailable.FixType ?
                        m_hostPanel.GetLocalizedString( Enum.GetName (typeof (FixType), position.FixType) )
                        : String.Empty,
                   valueColor);

        // m_xCoordValue is non-null only when AddChildren created the Cartesian rows.
        if (null != m_xCoordValue)
            {
            string xCoordString;
            string yCoordString;

            // Grid positions format easting, northing and elevation one at a time. Otherwise the
            // formatter converts longitude, latitude and elevation together into three strings.
            if (position.UseEastingNorthing)
                {
                // for UTM, X/Y/Z are in local 'grid' coordinates (which is meters at the master unit resolution)
                xCoordString = formatter.FormatCoordinate (position.Easting, true);
                yCoordString = formatter.FormatCoordinate (position.Northing, true);
                string zCoordString = formatter.FormatCoordinate (position.Elevation, true);
                ShowValue (m_xCoordValue, xCoordString, valueColor);
                ShowValue (m_yCoordValue, yCoordString, valueColor);
                // The Z string is computed either way but is shown only if the Z row exists.
                if (null != m_zCoordValue)
                    ShowValue (m_zCoordValue, zCoordString, valueColor);
                }
            else
                {
                string zCoordString;
                // FormatGeoCoordinates takes longitude before latitude, matching x before y in its
                // out parameters.
                formatter.FormatGeoCoordinates (out xCoordString, out yCoordString, out zCoordString, position.Longitude, position.Latitude, position.Elevation);
                ShowValue (m_xCoordValue, xCoordString, valueColor);
                ShowValue (m_yCoordValue, yCoordString, valueColor);
                if (null != m_zCoordValue)
                    ShowValue (m_zCoordValue, zCoordString, valueColor);
                }
            }
        
        // Do not show the satellite info if no new satellite info is available
        if (((PositionDataAvailable.SatellitesInView) & dataAvailable) != PositionDataAvailable.SatellitesInView)
            {
            // But show it if it is stale (older than 5 seconds)
            TimeSpan noSatelliteInfoTime = new TimeSpan( position.UTCTime.Ticks - this.m_lastReadingWithSatInfo.Ticks );
            // Without new satellite data, a fix less than 5000 ms after the last one that had it
            // returns here and leaves the fix dimension and DOP values as they were. For example,
            // with satellite data at second 10, fixes at seconds 12 and 14 return early, while a
            // fix at second 15 or later falls through. A fix whose UTC time is earlier than the
            // recorded one gives a negative span and also returns.
            if (noSatelliteInfoTime.TotalMilliseconds < 5000.0)
                { 
                return;
                }
            }
        else
            { 
            // Records when satellite data last arrived, the reference point for the staleness test
            // above.
            this.m_lastReadingWithSatInfo = position.UTCTime;
            }

        // The fix dimension is gated by the SatellitesInView flag rather than a flag of its own,
        // so on the stale path it is always cleared.
        ShowValue (m_fixDimValue,
                   ((PositionDataAvailable.SatellitesInView) & dataAvailable) == PositionDataAvailable.SatellitesInView ?
                    String.Format ("{0}", position.FixDimension) : String.Empty,
                   valueColor);
        // Each DOP value follows its own flag, so on the stale path it is still shown if the
        // position carries it.
        ShowValue (m_PDOPValue,
                   ((PositionDataAvailable.PDOP) & dataAvailable) == PositionDataAvailable.PDOP ?
                    String.Format ("{0}", position.PDOP) : String.Empty,
                   valueColor);
        ShowValue (m_HDOPValue,
                   ((PositionDataAvailable.HDOP) & dataAvailable) == PositionDataAvailable.HDOP ?
                    String.Format ("{0}", position.HDOP) : String.Empty,
                   valueColor);
        ShowValue (m_VDOPValue,
                   ((PositionDataAvailable.VDOP) & dataAvailable) == PositionDataAvailable.VDOP ?
                    String.Format ("{0}", position.VDOP) : String.Empty,
                   valueColor);
        }
    //^^^ IGPSPositionSensitive:
    }

/// <summary>
/// Callback that delivers a new position; both panels in this file implement it.
/// </summary>
internal interface IGPSPositionSensitive
    {
    void GotGPSPosition (IGPSPosition position);
    }

/// <summary>
/// Turns position numbers into display strings. FormatGeoCoordinates returns its three strings
/// through out parameters in x, y, z order.
/// </summary>
public interface IFormatter
    {
    string FormatAngle (double angle);
    string FormatDirectionAngle (double angle);
    string FormatElevation (double elevation);
    string FormatVelocity (double velocity);
    string FormatTime (System.DateTime time);
    void FormatGeoCoordinates (out string xString, out string yString, out string zString, double longitude, double latitude, double elevation);
    string FormatCoordinate (double coordinate);
    /// <summary>
    /// The position panel calls this overload with true for easting, northing and elevation when
    /// the position uses grid coordinates.
    /// </summary>
    string FormatCoordinate (double coordinate, bool useMaster);
    }
}
