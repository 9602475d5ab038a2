using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
  public partial struct PatternDefinition
  {
    private double angle;
    private double baseX;
    private double baseY;
    private double offsetX;
    private double offsetY;
    private DoubleCollection dashes;
  }
}
