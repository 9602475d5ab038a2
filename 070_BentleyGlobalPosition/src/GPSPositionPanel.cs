/*
 * Shows a live GPS reading as a two-column grid of localized captions and value boxes, refreshed
 * each time a position arrives through the IGPSPositionSensitive callback. The constructor builds
 * every row from the host panel's localized strings and sizes. X and Y rows are added only when
 * the host wants Cartesian output, and a Z row only when it also wants Z. Each reading is
 * formatted through the host's IFormatter and greyed when the fix is invalid. The satellite and
 * DOP rows are left untouched for five seconds after the last reading that carried satellite
 * information.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.GlobalPosition
    {
    /// <summary>
    /// Implemented by anything that reacts to each new position; the panel below is one such
    /// receiver.
    /// </summary>
    internal interface IGPSPositionSensitive
        {
        void GotGPSPosition (IGPSPosition position);
        }

    /// <summary>
    /// Rows follow the order in which controls are added: with two columns and rows added on
    /// growth, each caption fills the left cell and the value box after it fills the right cell.
    /// </summary>
    public class GPSPositionPanel : TableLayoutPanel, IGPSPositionSensitive
        {
        /// <summary>
        /// Supplies the localized text, sizes, formatter and the Cartesian and Z flags, so it must
        /// be assigned before AddChildren runs.
        /// </summary>
        private GPSPanel        m_hostPanel;
        private TabPage         m_hostPage;
          
        private Label           m_latitudeLabel;
        private Label           m_latitudeValue;
        private Label           m_longitudeLabel;
        private Label           m_longitudeValue;
        private Label           m_elevationLabel;
        private Label           m_elevationValue;
        private Label           m_headingLabel;
        private Label           m_headingValue;
        private Label           m_velocityLabel;
        private Label           m_velocityValue;
        private Label           m_timeLabel;
        private Label           m_timeValue;
        private Label           m_fixDimLabel;
        private Label           m_fixDimValue;
        private Label           m_fixTypeLabel;
        private Label           m_fixTypeValue;
        private Label           m_PDOPLabel;
        private Label           m_PDOPValue;
        private Label           m_HDOPLabel;
        private Label           m_HDOPValue;
        private Label           m_VDOPLabel;
        private Label           m_VDOPValue;
        private Label           m_xCoordLabel;
        private Label           m_xCoordValue;
        private Label           m_yCoordLabel;
        private Label           m_yCoordValue;
        private Label           m_zCoordLabel;
        private Label           m_zCoordValue;
         
        private Font            m_valueFont;
        private Color           m_valueBGColor;
        
        /// <summary>
        /// Holds the UTC time of the latest reading flagged with SatelliteInfo. It starts at the
        /// DateTime default, so a first reading without satellite data falls outside the
        /// five-second window and clears those rows.
        /// </summary>
        private DateTime        m_lastReadingWithSatInfo;

        /// <summary>
        /// The host, font and background colour are set before AddChildren because CreateLabel and
        /// CreateValue read them. Layout is suspended around the additions so the table is arranged
        /// once rather than per control.
        /// </summary>
        public GPSPositionPanel(GPSPanel host, TabControl hostControl, TabPage hostPage)
            {
            m_hostPanel = host;
            m_hostPage = hostPage;

            m_valueFont = new Font("Microsoft Sans Serif", 14, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            m_valueBGColor = Color.FromArgb(245, 245, 245);
    
            this.SuspendLayout();

            AddChildren();

            this.ResumeLayout();
            }

        /// <summary>
        /// Right-aligned and anchored top-right, so the caption sits against its value box. The key
        /// is looked up through the host's localization, and the width and height come from the
        /// shared "Label.Size" entry.
        /// </summary>
        Label CreateLabel(string key)
            {
            Label result = new Label();
            result.Text = m_hostPanel.GetLocalizedString(key);
            result.TextAlign = ContentAlignment.MiddleRight;
            result.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            result.Size = m_hostPanel.GetLocalizedSize("Label.Size");

            return result;
            }

        /// <summary>
        /// Starts with no text; GotGPSPosition fills it. Every value box shares the single
        /// m_valueFont instance.
        /// </summary>
        Label CreateValue()
            {
            Label result = new Label();

            result.TextAlign = ContentAlignment.MiddleLeft;
            result.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            result.Font = m_valueFont;
            result.Size = m_hostPanel.GetLocalizedSize("Value.Size");
            result.BorderStyle = BorderStyle.Fixed3D;
            result.BackColor = m_valueBGColor;
            result.Padding = new Padding(1);
            
            return result;
            }

        void AddChildren()
            {
            ColumnCount = 2;
            GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            Padding = new Padding(8);

            m_latitudeLabel     = CreateLabel("Latitude");
            m_latitudeValue     = CreateValue();

            m_longitudeLabel    = CreateLabel("Longitude");
            m_longitudeValue    = CreateValue();

            m_elevationLabel    = CreateLabel("Elevation");
            m_elevationValue    = CreateValue();

            m_headingLabel      = CreateLabel("Heading");
            m_headingValue      = CreateValue();

            m_velocityLabel     = CreateLabel("Velocity");
            m_velocityValue     = CreateValue();

            m_timeLabel     = CreateLabel("Time");
            m_timeValue     = CreateValue();

            m_fixDimLabel = CreateLabel("FixDim");
            m_fixDimValue = CreateValue();

            m_fixTypeLabel = CreateLabel("FixType");
            m_fixTypeValue = CreateValue();

            m_PDOPLabel = CreateLabel("DilutionOfPrecision");
            m_PDOPValue = CreateValue();

            m_HDOPLabel = CreateLabel("HorizontalDOP");
            m_HDOPValue = CreateValue();

            m_VDOPLabel = CreateLabel("VerticalDOP");
            m_VDOPValue = CreateValue();

            // Each caption must be added directly before its value box, or the pair would split
            // across rows.
            Controls.Add(m_latitudeLabel);
            Controls.Add(m_latitudeValue);

            Controls.Add(m_longitudeLabel);
            Controls.Add(m_longitudeValue);

            Controls.Add(m_elevationLabel);
            Controls.Add(m_elevationValue);

            Controls.Add(m_headingLabel);
            Controls.Add(m_headingValue);

            Controls.Add( m_velocityLabel);
            Controls.Add( m_velocityValue);

            Controls.Add(m_timeLabel);
            Controls.Add(m_timeValue);

            Controls.Add(m_fixDimLabel);
            Controls.Add(m_fixDimValue);

            Controls.Add(m_fixTypeLabel);
            Controls.Add(m_fixTypeValue);

            Controls.Add(m_PDOPLabel);
            Controls.Add(m_PDOPValue);

            Controls.Add(m_HDOPLabel);
            Controls.Add(m_HDOPValue);

            Controls.Add(m_VDOPLabel);
            Controls.Add(m_VDOPValue);

            // When the Cartesian rows are skipped, m_xCoordValue stays null, and GotGPSPosition
            // checks exactly that to decide whether to fill them.
            if (false == m_hostPanel.m_wantCartesian)
                return;

            m_xCoordLabel = CreateLabel("X");
            m_xCoordValue = CreateValue();

            m_yCoordLabel = CreateLabel("Y");
            m_yCoordValue = CreateValue();

            Controls.Add(m_xCoordLabel);
            Controls.Add(m_xCoordValue);

            Controls.Add(m_yCoordLabel);
            Controls.Add(m_yCoordValue);

            // This check is reached only after the X and Y rows exist, so a Z row is shown only
            // when both flags are set.
            if (false == m_hostPanel.m_wantZ)
                return;
 
            m_zCoordLabel = CreateLabel("Z");
            m_zCoordValue = CreateValue();

            Controls.Add(m_zCoordLabel);
            Controls.Add(m_zCoordValue);
            }

     
        void ShowValue(Label value, string valueString, Color color)
            {
            value.Text = valueString;
            value.ForeColor = color;
            }

        public void GotGPSPosition(IGPSPosition position)
            {
            // Every box in one update gets the same colour: mid-grey (127,127,127) when the fix is
            // invalid, black otherwise.
            Color color         = (false == position.ValidFix ? Color.FromArgb (127, 127, 127) : Color.FromArgb (0, 0, 0));

            IFormatter formatter    = m_hostPanel.Formatter;
            
            PositionDataAvailable available = position.DataAvailable;

            ShowValue(m_latitudeValue,  formatter.FormatAngle(position.Latitude), color);
            ShowValue(m_longitudeValue, formatter.FormatAngle(position.Longitude), color);
            ShowValue(m_elevationValue, formatter.FormatElevation(position.Elevation), color);
            // Heading, velocity and fix type are shown only when their bit is set in
            // DataAvailable. Otherwise the box is set to an empty string, so a value from an
            // earlier reading does not linger.
            ShowValue(m_headingValue,   0 != (available & PositionDataAvailable.Heading) ? formatter.FormatDirectionAngle(position.Heading) : string.Empty, color);
            ShowValue(m_velocityValue,  0 != (available & PositionDataAvailable.Velocity) ? formatter.FormatVelocity(position.Velocity) : string.Empty, color);
            ShowValue(m_timeValue,      formatter.FormatTime(position.UTCTime), color);
            // The enum member's name is itself used as the localization key.
            ShowValue(m_fixTypeValue,   0 != (available & PositionDataAvailable.FixType) ? m_hostPanel.GetLocalizedString (Enum.GetName (typeof (Bentley.GlobalPosition.FixType), position.FixType)) : string.Empty, color);

            if (null != m_xCoordValue)
                {
                string xCurrent, yCurrent, zCurrent;
    
                // Easting and northing are already planar and are formatted directly with
                // useMaster set to true. Otherwise the formatter turns longitude, latitude and
                // elevation into all three strings at once.
                if (position.UseEastingNorthing)
                    {
                    xCurrent= formatter.FormatCoordinate (position.Easting, true);
                    yCurrent= formatter.FormatCoordinate (position.Northing, true);
                    zCurrent= formatter.FormatCoordinate (position.Elevation, true);
                    }
                else
                    {
                    formatter.FormatGeoCoordinates(out xCurrent, out yCurrent, out zCurrent, position.Longitude,   position.Latitude, position.Elevation);
                    }
                ShowValue(m_xCoordValue,    xCurrent, color);
                ShowValue(m_yCoordValue,    yCurrent, color);
                // zCurrent is always computed but is shown only when the Z row was created.
                if (null != m_zCoordValue)
                    ShowValue(m_zCoordValue,    zCurrent, color);
                }
            
            // The disposition of the next batch of fields should show their order present at the time we received the last reading with satellite information.

            if (0 != (position.DataAvailable & PositionDataAvailable.SatelliteInfo))
                {
                // Records the time of this reading so that later readings without satellite data
                // can be measured against it.
                m_lastReadingWithSatInfo    = position.UTCTime;
                }
            else if (position.UTCTime - m_lastReadingWithSatInfo < new TimeSpan(0, 0, 0, 0, 5000))
                {
                // Example: satellite data last arrived at time T. A reading at T+3 s without it is
                // under 5000 ms, so the method returns and keeps the earlier fix dimension and
                // DOP. A reading at T+6 s falls through, clearing fix dimension and clearing each
                // DOP box unless its DOP flag is set.
                return;
                }


            // These values are printed with composite formatting through "{0}", not through the
            // formatter.
            ShowValue(m_fixDimValue,    0 != (position.DataAvailable & PositionDataAvailable.SatelliteInfo) ? string.Format ("{0}",    position.FixDimension) : string.Empty, color);
            ShowValue(m_PDOPValue,      0 != (position.DataAvailable & PositionDataAvailable.DOP)       ? string.Format ("{0}",    position.PDOP)         : string.Empty, color);
            ShowValue(m_HDOPValue,      0 != (position.DataAvailable & PositionDataAvailable.DOP)       ? string.Format ("{0}",    position.HDOP)         : string.Empty, color);
            ShowValue(m_VDOPValue,      0 != (position.DataAvailable & PositionDataAvailable.DOP)       ? string.Format ("{0}",    position.VDOP)         : string.Empty, color);
            }
        }
    }
