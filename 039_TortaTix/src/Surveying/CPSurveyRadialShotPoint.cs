/*
 * A survey point recorded as a radial shot, with an untyped Parent link hidden from property
 * grids. Serialization just defers to the survey point, so Parent is neither written nor read, and
 * the copy constructor leaves it null.
 */
using System.ComponentModel;
using TortaTix.General;
using TortaTix.Point;
using SysaNix;
using System.IO;

namespace TortaTix.Surveying
{
  public class CPSurveyRadialShotPoint : CPSurveyPoint
  {
    [Browsable(false)]
    public object Parent { get; set; }

    public CPSurveyRadialShotPoint() : base()
    {
      // Left blank intentionally
    }

    public CPSurveyRadialShotPoint(CPSurveyRadialShotPoint radial)
      : base(radial)
    {
      
    }

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
    }
  }
}
