using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.ComponentModel;
using SysaNix;
using TortaTix.Point;
using TortaTix.General;

namespace TortaTix.General
{
  /// <summary>Geometric object base class.</summary>
  public class CPGeomObject : CPObject
  {
    /// <summary>Get or sets the geometric type.</summary>
    [Browsable(false)]
    public GeometricType GeometricType { get; set; }

    /// <summary>Constructor</summary>
    protected CPGeomObject(GeometricType geometricType = GeometricType.Undefined, byte objectVersion = 1)
      : base(ObjectType.Geometric, objectVersion)
    {
      // The type is fixed by the caller; the subclasses shown here all pass Undefined.
      GeometricType = geometricType;
    }

    /// <summary>Copy constructor.</summary>
    /// <param name="obj">Geometric object.</param>
    protected CPGeomObject(CPGeomObject obj)
      : base(obj)
    {
      GeometricType = obj.GeometricType;
    }

    /// <summary>Gets the geometric object status.</summary>
    /// <returns>Object status.</returns>
    public virtual GeometricObjectStatus GetGeomStatus()
    {
      return GeometricObjectStatus.ObjectOk;
    }

    /// <summary>Copy object.</summary>
    /// <returns>A copy of the object.</returns>
    public virtual CPGeomObject Copy()
    {
      // The base returns null, so callers get a real copy only from types that override this.
      return null;
    }

    /// <summary>Convertion to string.</summary>
    /// <returns>String description.</returns>
    public override string ToString()
    {
      string newLine = Environment.NewLine;
      string str = "Class: CPGeomObject " + newLine;
      if (Parent == null)
        str += "Parent: [null] " + newLine;
      else
        str += "Parent: " + "[" + Parent.ToString() + "] " + newLine;
      str += "Geometric type: " + "[" + GeometricType.ToString() + "] " + newLine;
      str += "Geometric Status: " + "[" + GetGeomStatus().ToString() + "] " + newLine;
      return str;
    }

    /// <summary>Gets the obfjects point closest to the point.</summary>
    /// <param name="points">List of available points.</param>
    /// <param name="pt">Reference point.</param>
    /// <returns>Point selected.</returns>
    public CPPoint3D GetNearestPoint(Collection<CPPoint3D> points, CPPoint3D pt)
    {
      int positionNearestPoint = -1;
      // Starting at positive infinity lets the first finite distance always replace it.
      double distance = double.PositiveInfinity;
      for (int i = 0; i < points.Count; ++i)
      {
        CPPoint3D ptDist = points[i];
        double dd = ptDist.GetDistance(pt);
        if (dd < distance)
        {
          distance = dd;
          positionNearestPoint = i;
        }
      }
      // If every distance is NaN, or the list is empty, the index stays -1 and this indexer
      // throws; among equal distances the first point wins because the comparison is strict.
      return points[positionNearestPoint];
    }

    /// <summary>Get the object's parent type.</summary>
    /// <returns>Parent type enum.</returns>
    public TagType GetParentType()
    {
      // An object without a parent reports no tag type, the same as a parent of any type other
      // than TagQ, TagR or TagG.
      if (Parent == null)
        return TagType.Unknown;
      switch (Parent.ObjectType)
      {
        case ObjectType.Geometric:
          return TagType.Geometric;
        case ObjectType.Graphic:
          return TagType.Graphic;
        case ObjectType.GraphDoc:
          return TagType.GraphDoc;
        default:
          return TagType.Unknown;
      }
    }

    /// <summary>Serialize in.</summary>
    /// <param name="binStream">Binary stream.</param>
    public override void SerializeIn(BinaryReader binStream)
    {
      // The base fields are read first so that Version is known before the geometric type is read;
      // the read order must mirror SerializeOut.
      base.SerializeIn(binStream);
      if (Version >= 1)
        GeometricType = (GeometricType)binStream.ReadInt32();
    }

    /// <summary>Serialize out.</summary>
    /// <param name="binStream">Binary stream.</param>
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      // The geometric type is always written as a 32-bit integer after the base data, matching the
      // read in SerializeIn.
      binStream.Write((Int32)GeometricType);
    }
  }
}
