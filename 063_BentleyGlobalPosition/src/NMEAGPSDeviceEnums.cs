using System.IO.Ports;

namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// When sentences appear in order, capture is ended and position supplied to upper software layers
  /// </summary>
  enum MessageSequence
    {
    /// <summary>
    /// Haven't seen enough complete sequences
    /// </summary>
    DontKnowYet,
    /// <summary>
    /// GPGGA appears after GPRMC in each gprs position set
    /// </summary>
    EndsOnGGA,
    /// <summary>
    /// GPRMC appears after GPGGA in each gprs position set
    /// </summary>
    EndsOnRMC
    }


  // Tells the NMEA driver where it's getting input from
  enum NMEASource
    {
    /// <summary>
    /// Stored as an integer in settings; values 0 and 1 also index arrays in SettingsClass.
    /// </summary>
    Commport,
    Playback
    }
  }
