/*
 * Groups the radial shot stations of one survey with its date, author and georeference, and links
 * to a fieldbook through the inherited Parent. ReplaceDescriptionCodes walks every shot of every
 * station. The serialization methods write and read the fields in one fixed order after the base
 * data.
 */
using System;
using System.ComponentModel;
using System.IO;
using SysaNix;
using TortaTix.Surveying.Configurations;
using TortaTix.Surveying.Coordinates;
using TortaTix.General;

namespace TortaTix.Surveying
{
  public class CPSurveyRadialShots : CPNameable
  {
    public DateTime Date { get; set; }
    public String Author { get; set; }
    public CPRadialShotStationCollection Stations { get; set; }

    public CPGeoReferenceFrame Georreference { get; set; }
    public Boolean IsUTM { get; set; }

    /// <summary>
    /// Reading casts whatever Parent holds, so a null parent gives null and a parent of another
    /// type throws InvalidCastException.
    /// </summary>
    [Browsable(false)]
    public CPSurveyFieldbook Fieldbook { get { return (CPSurveyFieldbook)this.Parent; } set { this.Parent = value; } }

    /// <summary>
    /// A call with no arguments binds to this constructor rather than to the one with optional
    /// parameters, because C# prefers the overload that needs no defaults.
    /// </summary>
    public CPSurveyRadialShots() : base("", "")
    {
      this.Author = "";
      this.Stations = new CPRadialShotStationCollection();
      this.Georreference = new CPGeoReferenceFrame();
    }

    public CPSurveyRadialShots(String name = "", String description = "") : base(name, description)
    {
      this.Author = "";
      this.Stations = new CPRadialShotStationCollection();
      this.Georreference = new CPGeoReferenceFrame();
    }

    public bool ReplaceDescriptionCodes(CPDescriptionCodeCollection codes)
    {
      Boolean someCodeWasUsed = false;
      foreach (CPRadialShotStation st in this.Stations)
      {
        foreach (CPSurveyRadialShotPoint pt in st.RadialShots)
        {
          // A null from ReplaceCode leaves the description unchanged; any other result replaces it
          // and makes the method return true.
          String deCode = codes.ReplaceCode(pt.Description);
          if (deCode != null)
          {
            pt.Description = deCode;
            someCodeWasUsed = true;
          }
        }
      }
      return someCodeWasUsed;
    }

    public override void SerializeIn(BinaryReader binStream)
    {
      base.SerializeIn(binStream);
      // Only the ticks are stored, so the read date has an unspecified kind whatever kind was
      // written.
      Int64 ticks = binStream.ReadInt64();
      this.Date = new DateTime(ticks);
      this.Author = binStream.ReadString();
      this.Stations.SerializeIn(binStream);
      this.Georreference.SerializeIn(binStream);
      this.IsUTM = binStream.ReadBoolean();      
    }

    public override void SerializeOut(BinaryWriter binStream)
    {
      base.SerializeOut(binStream);
      binStream.Write(this.Date.Ticks);
      binStream.Write(this.Author);
      this.Stations.SerializeOut(binStream);
      this.Georreference.SerializeOut(binStream);
      binStream.Write(this.IsUTM);
    }
  }
}
