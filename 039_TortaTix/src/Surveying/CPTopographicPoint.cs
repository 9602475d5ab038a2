/*
 * A named, described 3D point that underlies survey stations and survey points. Positive infinity
 * in a coordinate means the coordinate is unknown, and X, Y and Z translate it to and from null.
 * Serialization writes the base data, name, description and point in that order, and SerializeIn
 * reads them back in the same order.
 */
using System;
using TortaTix.General;
using TortaTix.Point;
using SysaNix;
using System.IO;

namespace TortaTix.Surveying
{
  public class CPTopographicPoint : CPGeomObject
  {
    public String Name { get;set;}
    public String Description { get;set;}
    public CPPoint3D Point { get;set;}

    public double? X
    {
      // For example, a Point.X of 120.5 reads as 120.5, positive infinity reads as null, and
      // assigning null writes positive infinity back.
      get { return Point.X == Double.PositiveInfinity ? null : Point.X; }
      set { Point.X = value.HasValue ? value.Value : Double.PositiveInfinity; }
    }

    public double? Y
    {
      get { return Point.Y == Double.PositiveInfinity ? null : Point.Y; }
      set { Point.Y = value.HasValue ? value.Value : Double.PositiveInfinity; }
    }

    public double? Z
    {
      get { return Point.Z == Double.PositiveInfinity ? null : Point.Z; }
      set { Point.Z = value.HasValue ? value.Value : Double.PositiveInfinity; }
    }

    public CPTopographicPoint() : base(GeometricType.TopographicalPoint, 1)
    {
      this.Name = "";
      this.Description = "";
      this.Point = new CPPoint3D();
    }
    
    public CPTopographicPoint(CPTopographicPoint pt) : base(GeometricType.TopographicalPoint, 1)
    {
      this.Name = pt.Name;
      this.Description = pt.Description;
      // The point is rebuilt rather than shared, and its geometric type is then set from the
      // source explicitly.
      this.Point = new CPPoint3D(pt.Point);
      this.Point.GeometricType = pt.Point.GeometricType;
    }

    public CPTopographicPoint(String name, String descript, CPPoint3D point) : base(GeometricType.TopographicalPoint, 1)
    {
      this.Name = name;
      this.Description = descript;
      // The caller's point object is kept, not copied, so later changes to it show in this point.
      this.Point = point;
    }

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      this.Name = binStream.ReadString();
      this.Description = binStream.ReadString();
      this.Point.SerializeIn(binStream);
    }
    
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut (binStream);
      binStream.Write(this.Name);
      binStream.Write(this.Description);
      this.Point.SerializeOut(binStream);
    }
  }
}
