using System;
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Boolean operation type.
  /// </summary>
  public enum BooleanOperationType : int
  {
    /// <summary>
    /// Union.
    /// </summary>
    BoolUnite = 0,
    /// <summary>
    /// Intersect.
    /// </summary>
    BoolIntersect = 1,
    /// <summary>
    /// Subtract.
    /// </summary>
    BoolSubtract = 2,
  }
}

namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Values that specify how the hatch or fill should be displayed.
  /// </summary>
  public enum ExposureType : int
  {
    Logarithmic = 1,
    /// <summary>
    /// Automatic is 0, so an unset ExposureType reads as Automatic, not Logarithmic.
    /// </summary>
    Automatic = 0
  }
}
