namespace Bentley.GlobalPosition
  {
  /// <summary>
  /// Provide a mechanism for drivers to apply corrections (post-processing) without changeing the underlying driver
  /// </summary>
  /// <remarks>Not implemented in this version of applications and libraries</remarks>
  public interface IGPSPositionCorrector
    {
    /// <summary>
    /// Correct the raw position supplied 
    /// </summary>
    /// <param name="uncorrected">Uncorrected position read from the gpslib device driver</param>
    /// <returns>Corrected position after post processing (implementation dependent)</returns>
    IGPSPosition CorrectPosition(IGPSPosition uncorrected);
    }
  }
