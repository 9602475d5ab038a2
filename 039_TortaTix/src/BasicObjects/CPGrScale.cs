using TortaTix.General;
using TortaTix.Point;
using System;
using System.IO;

namespace TortaTix.BasicObjects
{
  /// <summary>Represents a graphic scale.</summary>
  public class CPGrScale : CPGeomObject
  {
    /// <summary>Get or sets the origin of the graphic scale.</summary>
    public CPPoint3D PtOrigin { get; set; }

    /// <summary>Get or sets rotation of the graphic scale.</summary>
    public CPAngle Rotation { get; set; }

    /// <summary>Constructor.</summary>
    public CPGrScale()
      : base(GeometricType.Undefined, 1)
    {
      PtOrigin = new CPPoint3D(0, 0, 0);
      Rotation = new CPAngle(0);
    }

    /// <summary>Constructor.</summary>
    /// <param name="ptInsertion">Origin of the graphic scale.</param>
    public CPGrScale(CPPoint3D ptInsertion)
      : base(GeometricType.Undefined, 1)
    {
      PtOrigin = new CPPoint3D(ptInsertion);
      Rotation = new CPAngle(0);
    }

    /// <summary>Copy constructor.</summary>
    /// <param name="obj">Object to copy.</param>
    public CPGrScale(CPGrScale obj)
      : base(GeometricType.Undefined, 1)
    {
      PtOrigin = new CPPoint3D(obj.PtOrigin);
      // The rotation is assigned as the same instance, not copied, so the copy and the source
      // share one angle object, while the origin is duplicated.
      Rotation = obj.Rotation;
    }

    /// <summary>
    /// When the stream version is not 1, the origin and rotation keep their current values and
    /// nothing more is read.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      // Only last version is implemented
      if (Version == 1)
      {
        // A fresh point is created before reading so the loaded values never change a point shared
        // with another object.
        PtOrigin = new CPPoint3D();
        PtOrigin.SerializeIn(binStream);
        Rotation = new CPAngle();
        Rotation.SerializeIn(binStream);
      }
    }
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      // Only last version is implemented
      PtOrigin.SerializeOut(binStream);
      // Rotation must follow the origin, the same order SerializeIn reads them.
      Rotation.SerializeOut(binStream);
    }
  }
}
