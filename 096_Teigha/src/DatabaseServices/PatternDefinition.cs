using Teigha.Runtime;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
  /// <group Other_Structs>
  public partial struct PatternDefinition
    {
    /// <summary>
    /// Only the x and y of each point are kept; the dash collection is stored by reference, not
    /// copied.
    /// </summary>
    public PatternDefinition(double patternAngle, Point2d basePoint,
        Point2d offsetVector, DoubleCollection dashOffsets)
    {
        angle = patternAngle;
        baseX = basePoint.x;
        baseY = basePoint.y;
        offsetX = offsetVector.x;
        offsetY = offsetVector.y;
        dashes = dashOffsets;
    }

    /// <summary>
    /// Gets the rotation angle for this hatch pattern
    /// </summary>
    /// <returns>
    /// Returns the rotation angle for this hatch pattern
    /// </returns>
    public double Angle
    {
        get
        {
            return angle;
        }
    }

    /// <summary>
    /// Gets the X-coordinate of the base point for this hatch pattern
    /// </summary>
    /// <returns>
    /// Returns the X-coordinate of the base point for this hatch pattern
    /// </returns>
    public double BaseX
    {
        get
        {
            return baseX;
        }
    }

    /// <summary>
    /// Gets the Y-coordinate of the base point for this hatch pattern
    /// </summary>
    /// <returns>
    /// Returns the Y-coordinate of the base point for this hatch pattern
    /// </returns>
    public double BaseY
    {
        get
        {
            return baseY;
        }
    }

    /// <summary>
    /// Returns the double collection of dash offset values for this pattern
    /// </summary>
    /// <returns>Returns the double collection of dash offsets for this pattern</returns>
    public DoubleCollection GetDashes()
    {
        return dashes;
    }

    /// <summary>
    /// Gets the X-coordinate of the offset vector for this hatch pattern
    /// </summary>
    /// <returns>
    /// Returns the X-coordinate of the offset vector for this hatch pattern
    /// </returns>
    public double OffsetX
    {
        get
        {
            return offsetX;
        }
    }

    /// <summary>
    /// Gets the Y-coordinate of the offset vector for this hatch pattern
    /// </summary>
    /// <returns>
    /// Returns the Y-coordinate of the offset vector for this hatch pattern
    /// </returns>
    public double OffsetY
    {
        get
        {
            return offsetY;
        }
    }
  }
}
