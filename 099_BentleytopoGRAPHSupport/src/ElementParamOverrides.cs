/*
 * Holds optional display overrides for an element: line style, level, weight and RGB color, each
 * null when unset. RgbColorValue stores a color as three bytes from 0 to 255.
 */
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation;
namespace Bentley.topoGRAPH.Support
{
  public class ElementParamOverrides
  {
      public LineStyle LineStyle { get; set; }
      public Level Level { get; set; }
      public Weight? Weight { get; set; }
      public RgbColorValue? Color { get; set; }
  }
  public struct RgbColorValue
  {
  public byte Red { get; set; }
  public byte Green { get; set; }
  public byte Blue { get; set; }
  }
}
