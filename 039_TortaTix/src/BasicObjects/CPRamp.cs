using System;
using System.IO;
using TortaTix.Point;
using SysaNix;

namespace TortaTix.BasicObjects
{
  /// <summary>A simple ramp object.</summary>
  public class CPRamp : CPObject
  {
    /// <summary>Get or sets the ramp type.</summary>
    public GeomRampType RampType { get; set; }

    /// <summary>Get or sets the invert footer condition.</summary>
    public bool InvertFooter { get; set; }

    /// <summary>Constructor.</summary>
    public CPRamp()
      : base(ObjectType.Undefined, 1)
    {
      RampType = GeomRampType.Head;
      InvertFooter = false;
    }

    /// <summary>Copy constructor.</summary>
    /// <param name="oRamp">Object to copy.</param>
    public CPRamp(CPRamp oRamp)
      : base(ObjectType.Undefined, 1)
    {
      RampType = oRamp.RampType;
      InvertFooter = oRamp.InvertFooter;
    }

    /// <summary>
    /// Any version other than 1 leaves the defaults from the constructor in place.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      // Only last version is implemented
      if (Version == 1)
      {
        // The ramp type is read before the flag, matching the write order in SerializeOut.
        RampType = (GeomRampType)binStream.ReadInt32();
        InvertFooter = binStream.ReadBoolean();
      }
    }
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      // Only last version is implemented
      binStream.Write((Int32)RampType);
      // The flag is written as a single byte by BinaryWriter.
      binStream.Write(InvertFooter);
    }
  }
}
