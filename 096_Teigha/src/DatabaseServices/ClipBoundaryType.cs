using System;
using Teigha.Runtime;


namespace Teigha.DatabaseServices
{
  /// <summary>
  /// Type of the clipping boundary of a raster image.
  /// </summary>
	[Wrapper("OdDbRasterImage::ClipBoundaryType")]
  public enum ClipBoundaryType : int
  {
    /// <summary>
    /// No valid clipping boundary.
    /// </summary>
    Invalid = 0,
    /// <summary>
    /// Rectangular clipping boundary.
    /// </summary>
    Rectangle = 1,
    /// <summary>
    /// Polygonal clipping boundary.
    /// </summary>
    Poly = 2,
  }
}
