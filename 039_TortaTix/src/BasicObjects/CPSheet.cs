using System;
using System.IO;
using TortaTix.Point;
using TortaTix.General;

namespace TortaTix.BasicObjects
{
  /// <summary>Retangular sheet.</summary>
  public class CPSheet : CPGeomObject
  {
    /// <summary>Get or sets the origin of the sheet.</summary>
    public CPPoint3D PtOrigin { get; set; }

    /// <summary>Constructor.</summary>
    /// <param name="ptOrig">Origin of the sheet.</param>
    public CPSheet(CPPoint3D ptOrig)
      : base(GeometricType.Undefined, 1)
    {
      PtOrigin = new CPPoint3D(ptOrig);
    }

    /// <summary>Constructor.</summary>
    public CPSheet()
      : base(GeometricType.Undefined, 1)
    {
      PtOrigin = new CPPoint3D();
    }

    /// <summary>Copy constructor.</summary>
    /// <param name="obj">Object to be copied.</param>
    public CPSheet(CPSheet obj)
      : base(GeometricType.Undefined, 1)
    {
      // The origin is copied into a new instance, so the copy and the source do not share one point.
      PtOrigin = new CPPoint3D(obj.PtOrigin);
    }

    /// <summary>
    /// Only version 1 is read; other versions leave the origin as it was.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      // Only last version is implemented
      if (Version == 1)
      {
        // A new point is created before reading so a point shared through the copy constructor is
        // never overwritten.
        PtOrigin = new CPPoint3D();
        PtOrigin.SerializeIn(binStream);
      }
    }
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      // Only last version is implemented
      PtOrigin.SerializeOut(binStream);
    }
  }
}
