using TortaTix.General;
using TortaTix.Point;
using System;
using System.Data;
using System.IO;

namespace TortaTix.BasicObjects
{
  /// <summary>Represents a rectangular table with data values.</summary>
  public class CPTable : CPGeomObject
  {
    /// <summary>Get or sets the dataset.</summary>
    public DataSet DataSet { get; set; }

    /// <summary>Get or sets the table origin.</summary>
    public CPPoint3D PtOrigin { get; set; }

    /// <summary>Get or sets rotation of the table.</summary>
    public CPAngle Rotation { get; set; }

    /// <summary>Get or sets the number of rows.</summary>
    public int NumRows { get; set; }

    /// <summary>Get or sets the number of colummns.</summary>
    public int NumColumns { get; set; }

    /// <summary>Flag for position referenced to coordinate system or not.</summary>
    public bool IsCoordTable { get; set; }

    /// <summary>Constructor.</summary>
    /// <param name="dataSet">Dataset for source of data.</param>
    /// <param name="ptOrg">Origin point of the table.</param>
    public CPTable(DataSet dataSet, CPPoint3D ptOrg)
      : base(GeometricType.Undefined, 1)
    {
      DataSet = dataSet;
      PtOrigin = ptOrg;
      // Default grid size is two rows by two columns.
      NumRows = 2;
      NumColumns = 2;
      Rotation = new CPAngle(0);
      IsCoordTable = false;
    }

    /// <summary>Constructor.</summary>
    public CPTable()
      : base(GeometricType.Undefined, 1)
    {
      DataSet = null;
      // The origin stays null until it is set or loaded.
      PtOrigin = null;
      NumRows = 2;
      NumColumns = 2;
      Rotation = new CPAngle(0);
      IsCoordTable = false;
    }

    /// <summary>Copy constructor.</summary>
    /// <param name="oTable">Object to be copied.</param>
    public CPTable(CPTable oTable)
      : base(GeometricType.Undefined, 1)
    {
      // The dataset is shared with the source, not copied; the origin and the rotation get new
      // instances.
      DataSet = oTable.DataSet;
      PtOrigin = oTable.PtOrigin == null ? null : new CPPoint3D(oTable.PtOrigin);
      NumRows = oTable.NumRows;
      NumColumns = oTable.NumColumns;
      Rotation = new CPAngle(oTable.Rotation.Radian);
      IsCoordTable = oTable.IsCoordTable;
    }

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      // The dataset is never written or read, so after a load it keeps whatever value it held
      // before.
      if (Version == 1)
      {
        PtOrigin = new CPPoint3D();
        PtOrigin.SerializeIn(binStream);
        // Fields are read in the order origin, rows, columns, flag, rotation, which must match
        // SerializeOut.
        NumRows = binStream.ReadInt32();
        NumColumns = binStream.ReadInt32();
        IsCoordTable = binStream.ReadBoolean();
        Rotation = new CPAngle();
        Rotation.SerializeIn(binStream);
      }
    }
    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      // This throws when PtOrigin is null, as it is after the parameterless constructor, unless an
      // origin was set first.
      PtOrigin.SerializeOut(binStream);
      binStream.Write(NumRows);
      binStream.Write(NumColumns);
      binStream.Write(IsCoordTable);
      Rotation.SerializeOut(binStream);
    }
  }
}
