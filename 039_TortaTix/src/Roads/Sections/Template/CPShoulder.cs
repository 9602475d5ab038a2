using SysaNix;
using System;
using System.IO;

namespace TortaTix.Roads.Sections.Template
{
  /// <summary>
  /// Element of the super-structure.
  /// </summary>
  public class CPShoulder : CPObject
  {
    #region  Propriedades

    /// <summary>
    /// Is true if it have an shoulder to create.
    /// </summary>
    public bool UseIt { get; set; }

    /// <summary>
    /// Total shoulder width.
    /// </summary>
    public double Width { get; set; }

    /// <summary>
    /// Number of the pavement on the shoulder surface.
    /// </summary>
    public int Number { get; set; }

    /// <summary>
    /// Slope of the shoulder.
    /// </summary>
    public ShoulderSlope Slope { get; set; }
    #endregion

    #region  Construtores
    /// <summary>
    /// By default a new shoulder is turned off, its Width is infinite as an unset marker, it has no
    /// pavement number (-1) and it takes its slope from the table.
    /// </summary>
    public CPShoulder() : base(ObjectType.Geometric)
    {
      UseIt = false;
      Width = Double.PositiveInfinity;
      Number = -1;
      Slope = ShoulderSlope.Table;
    }

    public CPShoulder(CPShoulder shoulder) : base(shoulder)
    {
      UseIt = shoulder.UseIt;
      Width = shoulder.Width;
      Number = shoulder.Number;
      Slope = shoulder.Slope;
    }
    #endregion

    #region  Metodos
    /// <summary>
    /// The fields must be read in the same order SerializeOut writes them. Streams below base
    /// Version 100 carry no layout byte.
    /// </summary>
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      byte version = 1;
      if (Version >= 100)
        version = binStream.ReadByte();
      if (version >= 1)
      {
        UseIt = binStream.ReadBoolean();
        Width = binStream.ReadDouble();
        Number = binStream.ReadInt32();
        Slope = (ShoulderSlope)binStream.ReadInt32();
      }
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      Version = 100;
      base.SerializeOut(binStream);
      binStream.Write((byte)2);
      binStream.Write(UseIt);
      binStream.Write(Width);
      binStream.Write(Number);
      binStream.Write((int)Slope);
    }
    #endregion
  }
}
