/*
 * Holds one position report as a mutable set of values, each paired with a bit in a
 * PositionDataAvailable mask that records which values have been supplied. Every flagged property
 * setter stores its value and ORs its bit into the mask, so the mask tracks assignment, not
 * whether a value is meaningful: assigning zero still marks the field as present. ValidFix reads
 * only this mask plus the fix dimension and fix type to decide whether the report is usable. The
 * copy constructor duplicates values and mask directly, and Synthesized is the one settable value
 * with no bit of its own.
 */
using System;

namespace Bentley.GlobalPosition
{
    /// <summary>
    /// Implementation of IGPSPosition that is returned by the GPS.
    /// </summary>
    public class GPSPosition : IGPSPosition
    {
        /// <summary>
        /// Bitmask of fields that have been assigned; it starts with no bits set under the
        /// parameterless constructor, and only the setters and the copy constructor change it. No
        /// member ever clears a bit, so a field once flagged stays flagged for the life of the
        /// object.
        /// </summary>
        private PositionDataAvailable m_dataAvailable;

        private double m_longitude;
        private double m_latitude;
        private double m_height;
        private double m_elevation;
        private double m_velocity;
        private double m_heading;
        private double m_magneticCorrection;
        
        private DateTime m_UTCTime;

        private int m_fixDimension;
        private FixType m_fixType;
        private double m_PDOP;
        private double m_VDOP;
        private double m_HDOP;
        private double m_TDOP;
        private double m_RMS;

        private double m_sigmaLatitude;
        private double m_sigmaLongitude;
        private double m_sigmaElevation;
        private bool m_synthesized;

        /// <summary>
        /// Both satellite lists are held by reference; the setters and the copy constructor store
        /// the caller's list object rather than copying its contents.
        /// </summary>
        private System.Collections.Generic.List<int> m_satellitesUsed;
        private System.Collections.Generic.List<GPSSatelliteInfo> m_satellitesInView;

        private double m_easting;
        private double m_northing;
        private EastingNorthingFixQuality m_eastingNorthingFixQuality;
        private bool m_useEastingNorthing;

        /// <summary>
        /// cTor
        /// </summary>
        public GPSPosition()
        {
        }

        /// <summary>
        /// Smart object copy constructor
        /// </summary>
        /// <param name="input"></param>
        public GPSPosition(IGPSPosition input)
        {
            // The mask is copied first and every field is assigned directly instead of through the
            // setters; going through the setters would set every bit, making fields the source
            // never supplied look available and possibly turning an incomplete source into a valid
            // fix.
            m_dataAvailable = input.DataAvailable;

            m_longitude = input.Longitude;
            m_latitude = input.Latitude;
            m_height = input.Height;
            m_elevation = input.Elevation;
            m_velocity = input.Velocity;
            m_heading = input.Heading;
            m_magneticCorrection = input.MagneticCorrection;

            m_UTCTime = input.UTCTime;
 
            m_fixDimension = input.FixDimension;
            m_fixType = input.FixType;
            m_PDOP = input.PDOP;
            m_VDOP = input.VDOP;
            m_HDOP = input.HDOP;
            m_TDOP = input.TDOP;
            m_RMS = input.RMS;

            m_sigmaLatitude = input.SigmaLatitude;
            m_sigmaLongitude = input.SigmaLongitude;
            m_sigmaElevation = input.SigmaElevation;
            // Synthesized has no mask bit, so only its value travels with the copy.
            m_synthesized = input.Synthesized;

            m_easting = input.Easting;
            m_northing = input.Northing;
            m_eastingNorthingFixQuality = input.EastingNorthingFixQuality;
            m_useEastingNorthing = input.UseEastingNorthing;

            // These assignments share the source's List objects, so adding or removing satellites
            // through either position changes what both report. A null list in the source stays
            // null here.
            m_satellitesUsed = input.SatellitesUsed;
            m_satellitesInView = input.SatellitesInView;
        }

        #region IGPSPosition Members

        /// <summary>
        /// Tells which values in the position object are currently valid
        /// </summary>
        public PositionDataAvailable DataAvailable
        {
            // Read-only: callers change the mask only indirectly, by assigning properties, and
            // cannot remove a bit once it is set.
            get
            {
                return m_dataAvailable;
            }
        }

        /// <summary>
        /// Latitude in decimal degrees
        /// </summary>
        public double Latitude
        {
            get
            {
                return m_latitude;
            }
            set
            {
                m_latitude = value;
                // OR-ing adds the Latitude bit while keeping the bits of any other fields already
                // set; together with Longitude and UTCTime this bit is one of the three that
                // ValidFix requires.
                m_dataAvailable |= PositionDataAvailable.Latitude;
            }
        }

        /// <summary>
        /// Longitude in decimal degree
        /// </summary>
        public double Longitude
        {
            get
            {
                return m_longitude;
            }
            set
            {
                m_longitude = value;
                m_dataAvailable |= PositionDataAvailable.Longitude;
            }
        }

        /// <summary>
        /// Height above the reference ellipsoid in meters
        /// </summary>
        public double Height
        {
            get
            {
                return m_height;
            }
            set
            {
                m_height = value;
                m_dataAvailable |= PositionDataAvailable.Height;
            }
        }

        /// <summary>
        /// upward component of the WGS84 X,Y,Z velocity vector
        /// </summary>
        public double Elevation
        {
            get { return m_elevation; }
            set
            {
                m_elevation = value;
                m_dataAvailable |= PositionDataAvailable.Elevation;
            }
        }

        /// <summary>
        /// speed in meters per second over ground
        /// </summary>
        public double Velocity
        {
            get { return m_velocity; }
            set
            {
                m_velocity = value;
                m_dataAvailable |= PositionDataAvailable.Velocity;
            }
        }


        /// <summary>
        /// Heading, in decimal degrees to GRID north
        /// (Magnetic Bearing + Magnetic Correction = True Bearing).
        /// </summary>
        public double Heading
        {
            get
            {
                return m_heading;
            }
            set
            {
                m_heading = value;
                m_dataAvailable |= PositionDataAvailable.Heading;
            }
        }


        /// <summary>
        /// Magnetic correction angle, in degrees.(East is postive, West is negative)
        /// </summary>        
        public double MagneticCorrection
        {
            get
            {
                return m_magneticCorrection;
            }
            set
            {
                m_magneticCorrection = value;
                m_dataAvailable |= PositionDataAvailable.MagneticCorrection;
            }
        }


        /// <summary>
        /// Universal Time
        /// </summary>
        public DateTime UTCTime
        {
            get
            {
                return m_UTCTime;
            }
            set
            {
                m_UTCTime = value;
                // UTCTime is the third required bit: a report without a time is never a valid fix.
                m_dataAvailable |= PositionDataAvailable.UTCTime;
            }
        }

        /// <summary>
        /// Once assigned, only 2 or 3 keeps ValidFix true; assigning 0 or 1 flags the field and
        /// makes the fix invalid, while never assigning it leaves the check skipped.
        /// </summary>
        public int FixDimension
        {
            get
            {
                return m_fixDimension;
            }
            set
            {
                m_fixDimension = value;
                m_dataAvailable |= PositionDataAvailable.FixDimension;
            }
        }

        /// <summary>
        /// Assigning FixType.Invalid makes ValidFix false; leaving it unassigned skips that check
        /// entirely.
        /// </summary>
        public FixType FixType
        {
            get
            {
                return m_fixType;
            }
            set
            {
                m_fixType = value;
                m_dataAvailable |= PositionDataAvailable.FixType;
            }
        }

        /// <summary>
        /// Like the other numeric setters, this accepts any double without range checks and flags
        /// the field; ValidFix ignores the DOP, RMS and sigma values.
        /// </summary>
        public double PDOP
        {
            get
            {
                return m_PDOP;
            }
            set
            {
                m_PDOP = value;
                m_dataAvailable |= PositionDataAvailable.PDOP;
            }
        }

        public double HDOP
        {
            get
            {
                return m_HDOP;
            }
            set
            {
                m_HDOP = value;
                m_dataAvailable |= PositionDataAvailable.HDOP;
            }
        }

        public double VDOP
        {
            get
            {
                return m_VDOP;
            }
            set
            {
                m_VDOP = value;
                m_dataAvailable |= PositionDataAvailable.VDOP;
            }
        }

        public double TDOP
        {
            get
            {
                return m_TDOP;
            }
            set
            {
                m_TDOP = value;
                m_dataAvailable |= PositionDataAvailable.TDOP;
            }
        }

        public double RMS
        {
            get
            {
                return m_RMS;
            }
            set
            {
                m_RMS = value;
                m_dataAvailable |= PositionDataAvailable.RMS;
            }
        }

        public double SigmaLatitude
        {
            get
            {
                return m_sigmaLatitude;
            }
            set
            {
                m_sigmaLatitude = value;
                m_dataAvailable |= PositionDataAvailable.SigmaLatitude;
            }
        }

        public double SigmaLongitude
        {
            get
            {
                return m_sigmaLongitude;
            }
            set
            {
                m_sigmaLongitude = value;
                m_dataAvailable |= PositionDataAvailable.SigmaLongitude;
            }
        }

        public double SigmaElevation
        {
            get
            {
                return m_sigmaElevation;
            }
            set
            {
                m_sigmaElevation = value;
                m_dataAvailable |= PositionDataAvailable.SigmaElevation;
            }
        }

        /// <summary>
        /// Satellites Used to derive the position or null.
        /// </summary>
        public System.Collections.Generic.List<int> SatellitesUsed
        {
            get
            {
                return m_satellitesUsed;
            }
            set
            {
                // Assigning null still sets the SatellitesUsed bit, so the flag means the property
                // was assigned, not that a list is present.
                m_satellitesUsed = value;
                m_dataAvailable |= PositionDataAvailable.SatellitesUsed;
            }
        }

        /// <summary>
        /// Gets a list of GPS satellites that are visible.
        /// </summary>
        public System.Collections.Generic.List<GPSSatelliteInfo> SatellitesInView
        {
            get
            {
                return m_satellitesInView;
            }
            set
            {
                m_satellitesInView = value;
                m_dataAvailable |= PositionDataAvailable.SatellitesInView;
            }
        }

        /// <summary>
        /// True if the position was estimated 
        /// </summary>
        public bool Synthesized
        {
            get
            {
                return m_synthesized;
            }
            // Unlike the other setters this does not touch the mask, so marking a position as
            // estimated changes neither DataAvailable nor ValidFix.
            set
            {
                m_synthesized = value;
            }
        }

        /// <summary>
        /// Determines whether the data in the position object represents a valid fix.
        /// A valid fix must have a valid longitude, latitude, UTC time and, when present,
        /// a valid fix dimension and fix type.
        /// </summary>
        public bool ValidFix
        {
            get
            {
                // The three required fields are checked first, by bit only. Example: a position
                // with Latitude and Longitude assigned but no UTCTime returns false at the third
                // check whatever the coordinate values are, and one with all three returns true if
                // no optional check fails.
                if ((m_dataAvailable & PositionDataAvailable.Longitude) == 0)
                {
                    return false;
                }

                if ((m_dataAvailable & PositionDataAvailable.Latitude) == 0)
                {
                    return false;
                }

                if ((m_dataAvailable & PositionDataAvailable.UTCTime) == 0)
                {
                    return false;
                }

                // Optional check, applied only when the FixDimension bit is set. Example:
                // FixDimension = 3 passes; FixDimension = 0 assigned explicitly fails, because the
                // bit is set and 0 is neither 2 nor 3.
                if ((m_dataAvailable & PositionDataAvailable.FixDimension) != 0 && m_fixDimension != 2 && m_fixDimension != 3)
                {
                    return false;
                }

                // Also optional: an assigned FixType fails only when it equals FixType.Invalid.
                if ((m_dataAvailable & PositionDataAvailable.FixType) != 0 && FixType.Invalid == m_fixType)
                {
                    return false;
                }


                // Reaching here means all required bits are present and the optional checks
                // passed; easting, northing, velocity, heading and accuracy values play no part.
                return true;
            }
        }

        public double Easting
        {
            get
            {
                return m_easting;
            }
            set
            {
                m_easting = value;
                // Easting and Northing get their own bits, but ValidFix never consults them, even
                // when UseEastingNorthing is set; a report carrying only easting and northing is
                // not a valid fix.
                m_dataAvailable |= PositionDataAvailable.Easting;
            }
        }

        public double Northing
        {
            get
            {
                return m_northing;
            }
            set
            {
                m_northing = value;
                m_dataAvailable |= PositionDataAvailable.Northing;
            }
        }

        public EastingNorthingFixQuality EastingNorthingFixQuality
        {
            get
            {
                return m_eastingNorthingFixQuality;
            }
            set
            {
                m_eastingNorthingFixQuality = value;
                m_dataAvailable |= PositionDataAvailable.EastingNorthingFixQuality;
            }
        }

        public bool UseEastingNorthing
        {
            get
            {
                return m_useEastingNorthing;
            }
            set
            {
                m_useEastingNorthing = value;
                // Assigning false still sets the UseEastingNorthing bit, as with every flagged
                // setter.
                m_dataAvailable |= PositionDataAvailable.UseEastingNorthing;
            }
        }

        #endregion
    }
}
