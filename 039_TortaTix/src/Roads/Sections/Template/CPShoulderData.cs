/*
 * Holds the shoulder slope values CPPlatform.CalculateShoulderPoints uses in Table and Formula
 * modes. The table lists are indexed by the surface slope in whole percent, and only the first
 * entry of each formula list is read there. Internal and external values are written and read as
 * interleaved pairs, so each pair of lists shares one count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TortaTix.Roads.Sections.Template
{
  /// <summary>
  /// Slopes of internal and external shoulder.
  /// </summary>
  public class CPShoulderData : SysaNix.CPObject
  {
    #region  Propriedades
    /// <summary>
    /// Index i applies to a surface slope of i% (truncated); CalculateShoulderPoints clamps the
    /// index to 8, so it needs at least nine entries.
    /// </summary>
    public List<Double> InternalTable { get; set; }
    public List<Double> ExternalTable { get; set; }
    /// <summary>
    /// CalculateShoulderPoints reads only index 0: the minimum internal slope and the maximum
    /// external slope.
    /// </summary>
    public List<Double> InternalFormula { get; set; }
    public List<Double> ExternalFormula { get; set; }
    #endregion

    #region  Contrutores
    /// <summary>
    /// Defaults give nine table entries, matching indexes 0 to 8, and three entries in each formula
    /// list.
    /// </summary>
    public CPShoulderData() : base(SysaNix.ObjectType.Geometric)
    {
      InternalTable = new List<double>();
      InternalTable.Add(0.05);
      InternalTable.Add(0.05);
      InternalTable.Add(0.05);
      InternalTable.Add(0.05);
      InternalTable.Add(0.05);
      InternalTable.Add(0.05);
      InternalTable.Add(0.06);
      InternalTable.Add(0.07);
      InternalTable.Add(0.08);
      ExternalTable = new List<double>();
      ExternalTable.Add(0.05);
      ExternalTable.Add(0.05);
      ExternalTable.Add(0.05);
      ExternalTable.Add(0.04);
      ExternalTable.Add(0.03);
      ExternalTable.Add(0.02);
      ExternalTable.Add(0.02);
      ExternalTable.Add(0.02);
      ExternalTable.Add(0.02);
      InternalFormula = new List<double>();
      InternalFormula.Add(0.04);
      InternalFormula.Add(0.04);
      InternalFormula.Add(0.04);
      ExternalFormula = new List<double>();
      ExternalFormula.Add(0.03);
      ExternalFormula.Add(0.03);
      ExternalFormula.Add(0.03);
    }
    #endregion

    #region  Metodos
    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      byte version = 1;
      if (Version >= 100)
        version = binStream.ReadByte();
      if (version >= 1)
      {
        // One count covers both tables, so the stream holds count internal/external pairs.
        int count = binStream.ReadInt32();
        InternalTable = new List<double>();
        ExternalTable = new List<double>();
        for (int i = 0; i < count; ++i)
        {
          InternalTable.Add(binStream.ReadDouble());
          ExternalTable.Add(binStream.ReadDouble());
        }
        count = binStream.ReadInt32();
        InternalFormula = new List<double>();
        ExternalFormula = new List<double>();
        for (int i = 0; i < count; ++i)
        {
          InternalFormula.Add(binStream.ReadDouble());
          ExternalFormula.Add(binStream.ReadDouble());
        }
      }
    }

    /// <summary>
    /// Writing loops over InternalTable.Count and indexes ExternalTable with the same i, so
    /// ExternalTable needs at least as many entries, and likewise for the formula lists.
    /// </summary>
    public override void SerializeOut(BinaryWriter binStream)
    {
      Version = 100;
      base.SerializeOut(binStream);
      binStream.Write((byte)2);
      binStream.Write(InternalTable.Count);
      for (int i = 0; i < InternalTable.Count; ++i)
      {
        binStream.Write(InternalTable[i]);
        binStream.Write(ExternalTable[i]);
      }
      binStream.Write(InternalFormula.Count);
      for (int i = 0; i < InternalFormula.Count; ++i)
      {
        binStream.Write(InternalFormula[i]);
        binStream.Write(ExternalFormula[i]);
      }
    }
    #endregion
  }
}
