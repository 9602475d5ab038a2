/*
 * Describes a profile for display and listing: its type, name, date, measurement number,
 * geological category, visibility and drawing colour. Each constructor builds one kind with its
 * own default colour: white for terrain, project or generic profiles, blue for measurements and
 * yellow for geological levels. Visibility and colour are stored only from version 2, so older
 * data keeps the constructor defaults.
 */
using System;
using System.IO;
using System.Drawing;

using SysaNix;

namespace TortaTix.Roads.Sections
{
  public class CPSectionProfileInfo : CPNameable
  {

    public ProfileType Type { get; set; }
    public GeologicalCategory Category { get; set; }
    public DateTime Date { get; set; }
    public int MeasurementNumber { get; set; }
    public bool Visible { get; set; }
    public Color Color { get; set; }

    public CPSectionProfileInfo(ProfileType type = ProfileType.NaturalTerrain, string name = "", string desc = "")
        : base(DefaultName(type, name), desc)
    {
      Type = type;

      Date = DateTime.Today;
      MeasurementNumber = -1;
      Category = GeologicalCategory.Second;
      Visible = true;
      Color = Color.White;
    }

    // An empty name takes the default name of the type before it reaches the base constructor.
    private static string DefaultName(ProfileType type, string name)
    {
      if (name.Length == 0)
      {
        if (type == ProfileType.NaturalTerrain) return TortaTixStringTable.NaturalTerrain;
        if (type == ProfileType.Project) return TortaTixStringTable.Project;
        if (type == ProfileType.Generic) return TortaTixStringTable.Generic;
      }
      return name;
    }

    public CPSectionProfileInfo(DateTime date, int measurementNumber, string name = "Measurement", string desc = "")
        : base(name, desc)
    {
      Type = ProfileType.Measurement;
      Date = date;
      MeasurementNumber = measurementNumber;
      Category = GeologicalCategory.Second;
      Visible = true;
      Color = Color.Blue;
    }

    public CPSectionProfileInfo(GeologicalCategory category, string name = "Geological", string desc = "")
        : base(name, desc)
    {
      Type = ProfileType.GeologicalLevel;
      Date = DateTime.Today;
      MeasurementNumber = -1;
      Category = category;
      Visible = true;
      Color = Color.Yellow;
    }

    #region Persistence

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);

      if (Version >= 1)
      {
        Type = (ProfileType)binStream.ReadInt32();
        Category = (GeologicalCategory)binStream.ReadInt32();
        // The date is stored as ticks, so the DateTime Kind is not kept and reads back as
        // Unspecified.
        Date = new DateTime(binStream.ReadInt64());
        MeasurementNumber = binStream.ReadInt32();
        if (Version >= 2)
        {
          Visible = binStream.ReadBoolean();
          Color = SerializeColorIn(binStream);
        }
      }
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      // Version is set before the base header is written, so the reader then expects the
      // visibility and colour fields.
      Version = 2;
      base.SerializeOut(binStream);

      binStream.Write((int)Type);
      binStream.Write((int)Category);
      binStream.Write(Date.Ticks);
      binStream.Write(MeasurementNumber);
      binStream.Write(Visible);
      SerializeColorOut(binStream, Color);
    }

    #endregion //persistence
  }
}
