using System;
using System.Collections.Generic;

namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Defines the data that could be avaialble in a position report
  /// </summary>
  [Flags]
  public enum PositionDataAvailable
    {
    /// <summary>
    /// Nothing is available
    /// </summary>
    Unknown = 0x0000,
    /// <summary>
    /// Latitude is available
    /// </summary>
    Latitude = 0x0001,
    /// <summary>
    /// Longitude is available
    /// </summary>
    Longitude = 0x0002,
    /// <summary>
    /// Height is available
    /// </summary>
    Height = 0x0004,
    /// <summary>
    /// Elevation is available
    /// </summary>
    Elevation = 0x0008,
    /// <summary>
    /// Velocity is available
    /// </summary>
    Velocity = 0x0010,
    /// <summary>
    /// Heading is available
    /// </summary>
    Heading = 0x0020,
    /// <summary>
    /// Magnetic correction is available
    /// </summary>
    MagneticCorrection = 0x0040,
    /// <summary>
    /// UTC time is available
    /// </summary>
    UTCTime = 0x0080,
    /// <summary>
    /// Fix type is available
    /// </summary>
    FixType = 0x0100,
    /// <summary>
    /// Fix dimension is available
    /// </summary>
    FixDimension = 0x0200,
    /// <summary>
    /// Position dilution of precision is available
    /// </summary>
    PDOP = 0x0400,
    /// <summary>
    /// Horizontal dilution of precision is available
    /// </summary>
    HDOP = 0x0800,
    /// <summary>
    /// Vertical dilution of precision is available
    /// </summary>
    VDOP = 0x1000,
    /// <summary>
    /// Time dilution of precision is available
    /// </summary>
    TDOP = 0x2000,
    /// <summary>
    /// Root mean square is available
    /// </summary>
    RMS = 0x4000,
    /// <summary>
    /// Latitude standard deviation is available
    /// </summary>
    SigmaLatitude = 0x8000,
    /// <summary>
    /// Longitude standard deviation is available
    /// </summary>
    SigmaLongitude = 0x10000,
    /// <summary>
    /// Elevation standard deviation is available
    /// </summary>
    SigmaElevation = 0x20000,
    /// <summary>
    /// Satellites used in a fix are available
    /// </summary>
    SatellitesUsed = 0x40000,
    /// <summary>
    /// Satellites in view are available
    /// </summary>
    SatellitesInView = 0x80000,
    /// <summary>
    /// Any of the satellite information (fix dimension, satellites used or in view) is available
    /// </summary>
    SatelliteInfo = FixDimension | SatellitesUsed | SatellitesInView,
    /// <summary>
    /// Any of the dilutions of precision (PDOP, HDOP, VDOP) is available
    /// </summary>
    DOP = PDOP | HDOP | VDOP,
    /// <summary>
    /// Easting position is available
    /// </summary>
    Easting = 0x100000,
    /// <summary>
    /// Northing position is available
    /// </summary>
    Northing = 0x200000,
    /// <summary>
    /// Easting/Northing fix quality is available
    /// </summary>
    EastingNorthingFixQuality = 0x400000,
    /// <summary>
    /// Use Easting/Northing instead of Latitude/Lingitude is available
    /// </summary>
    UseEastingNorthing = 0x800000,
    }
  // GPS devices have a fix type attribute
  /// <summary>
  /// Defines the possible fix types
  /// </summary>
  public enum FixType
    {
    /// <summary>
    /// Unknown should not be used.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Invalid, primarily for playback where fix is not available
    /// </summary>
    Invalid = 1,
    /// <summary>
    /// Autonomous is a normal satellite visibility fix.
    /// </summary>
    Autonomous = 2,
    /// <summary>
    /// Differential fixes.
    /// </summary>
    Differential = 3,
    /// <summary>
    /// Fix is estimated or projected from previous fix 
    /// </summary>
    Estimated = 4,
    /// <summary>
    /// Fix information synthesized from other fix attributes
    /// </summary>
    Simulated = 5,
    }
  // GPS devices have a quality of fix attribute
  /// <summary>
  /// Defines the quality of the East/North fix
  /// </summary>
  public enum EastingNorthingFixQuality
    {
    /// <summary>
    /// Invalid position
    /// </summary>
    Invalid = 0,
    /// <summary>
    /// Standard GPS fix, not desirable for survey
    /// </summary>
    GPS = 1,
    /// <summary>
    /// DGPS fix is better
    /// </summary>
    DifferentialGPS = 2,
    /// <summary>
    /// High accuracy fixes, best for survey
    /// </summary>
    HighPrecisionNetwork = 3,
    }

  /// <summary>
  /// Defines the methods for supplying position information
  /// </summary>
  public interface IGPSPosition
    {
    /// <summary>
    /// Data elements that are available with this implementation
    /// </summary>
    /// <remarks>Data for elements have default values, it is up to the caller to determine which properties
    /// are valid by examining the DataAvailable enumeration.</remarks>
    PositionDataAvailable DataAvailable
      {
      // Test these flags before trusting any value; unflagged properties hold default values.
      get;
      }

    /// <summary>
    /// Geodetic Model (Lat/Lon) Latitude value
    /// </summary>
    double Latitude
      {
      get;
      }

    /// <summary>
    /// Geodetic Model (Lat/Lon) Longitude value
    /// </summary>
    double Longitude
      {
      get;
      }

    /// <summary>
    /// Height as defined in ECEF
    /// </summary>
    double Height
      {
      get;
      }

    /// <summary>
    /// Elevation calculated relative to the WGS-84 Ellipsoid
    /// </summary>
    double Elevation
      {
      get;
      }

    /// <summary>
    /// Velocity from the last fix
    /// </summary>
    double Velocity
      {
      get;
      }

    /// <summary>
    /// Heading from last fix
    /// </summary>
    double Heading
      {
      get;
      }

    /// <summary>
    /// Magnetic correction value
    /// </summary>
    double MagneticCorrection
      {
      get;
      }

    /// <summary>
    /// UTC time from GPS receiver.
    /// </summary>
    DateTime UTCTime
      {
      get;
      }

    /// <summary>
    /// Dimensionality of the reported position
    /// </summary>
    /// <value>3:  Lat/Lon/Height, 2: No Height, 0: Don't know</value>
    int FixDimension
      {
      // Only 0, 2 and 3 are meaningful.
      get;
      }

    /// <summary>
    /// Type of fix 
    /// </summary>
    FixType FixType
      {
      get;
      }

    /// <summary>
    /// Position dilution of precision
    /// </summary>
    double PDOP
      {
      get;
      }

    /// <summary>
    /// Horizontal dilution of precision
    /// </summary>
    double HDOP
      {
      get;
      }

    /// <summary>
    /// Vertical dilution of precision
    /// </summary>
    double VDOP
      {
      get;
      }

    /// <summary>
    /// Time dilution of precision
    /// </summary>
    double TDOP
      {
      get;
      }

    /// <summary>
    /// Measure of spatial straddle
    /// </summary>
    double RMS
      {
      get;
      }

    /// <summary>
    /// Latitude standard deviation
    /// </summary>
    double SigmaLatitude
      {
      get;
      }

    /// <summary>
    /// Longitude standard deviation
    /// </summary>
    double SigmaLongitude
      {
      get;
      }

    /// <summary>
    /// Elevation standard deviation
    /// </summary>
    double SigmaElevation
      {
      get;
      }

    /// <summary>
    /// Satellites used to derive this fix
    /// </summary>
    /// <remarks>Implementation only returns the PRN value</remarks>
    List<int> SatellitesUsed
      {
      // Holds satellite PRN numbers only.
      get;
      }

    /// <summary>
    /// List of the satellites in view of the receiver
    /// </summary>
    List<GPSSatelliteInfo> SatellitesInView
      {
      get;
      }

    /// <summary>
    /// Fix based on filtered (smoothed) data
    /// </summary>
    bool Synthesized
      {
      get;
      }

    /// <summary>
    /// Valid fix
    /// </summary>
    bool ValidFix
      {
      get;
      }

    /// <summary>
    /// Returns projected Easting (X) position based on UseEastingNorthing.  GlobalPosition does not map projections onto your database.
    /// </summary>
    /// <returns>Easting value if UseEastingNorthing property is true, or NaN</returns>
    double Easting
      {
      // Returns NaN unless UseEastingNorthing is true.
      get;
      }

    /// <summary>
    /// Returns projected Northing (Y) position based on UseEastingNorthing.  GlobalPosition does not map projections onto your database.
    /// </summary>
    /// <returns>Northing value if UseEastingNorthing property is true, or NaN</returns>
    double Northing
      {
      // Returns NaN unless UseEastingNorthing is true.
      get;
      }

    /// <summary>
    /// Returns the quality of the fix for Easting/Northing (if UseEastingNorthing is true).
    /// </summary>
    EastingNorthingFixQuality EastingNorthingFixQuality
      {
      get;
      }

    /// <summary>
    /// Indicates if lon/lat or Easting/Northing, based on receiver capability, should be used. Valid for Topcon Mobile Mapping receivers.
    /// </summary>
    bool UseEastingNorthing
      {
      // When true, use Easting and Northing instead of latitude and longitude.
      get;
      }
    }


  /// <summary>
  /// Happens whenever GPS position information is arrives from the underlying device driver
  /// </summary>
  /// <param name="sender">The object sending this event (GPSManager)</param>
  /// <param name="args">Provides a reference to the positional data</param>
  public delegate void PositionReportHandler(object sender, PositionReportEventArgs args);
  }
