/*
 * Holds transition spiral values: a start point, start and end angles and radii, two fractions and
 * an integer type, all zero when constructed. With no serialization override, only the base class
 * fields are streamed.
 */
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.BasicObjects
{
  public class CPTransitionSpiralData : CPGeomObject
  {
    public CPPoint3D StartPoint { get; set; }
    public double StartAngle { get; set; }
    public double EndAngle { get; set; }
    public double StartRradius { get; set; }
    public double EndRadius { get; set; }
    public double FractionA { get; set; }
    public double FractionB { get; set; }
    public int SpiralType { get; set; }

    public CPTransitionSpiralData()
      : base(GeometricType.Undefined, 1)
    {
      StartPoint = new CPPoint3D(0, 0, 0);
      StartAngle = 0;
      EndAngle = 0;
      StartRradius = 0;
      EndRadius = 0;
      FractionA = 0;
      FractionB = 0;
      SpiralType = 0;
    }
  }
}
