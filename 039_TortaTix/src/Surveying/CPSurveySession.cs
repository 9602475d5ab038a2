/*
 * Records one survey session: the operator, date, instrument and theodolite used, and the stations
 * observed. The constructors never leave the theodolite null; when none is given, an empty
 * equipment with an empty Guid takes its place. Copy builds a second session with the same
 * identity and settings and a new station list holding the same stations.
 */
using System;
using System.Windows.Forms;
using SysaNix;
using System.IO;
using TortaTix.General;
using System.ComponentModel;
using TortaTix.Surveying.Coordinates;

namespace TortaTix.Surveying
{
  /// <summary>
  /// Date is serialized from version 2; a session of an older stream keeps the constructor's value of today.
  /// </summary>
  public class CPSurveySession : CPNameable
  {
    public String OperatorName { get; set; }
    public DateTime Date { get; set; }
    public CPEquipment Equipment { get; set; }  
    public CPEquipment Theodolite { get; set; }
    public CPSurveyStationCollection Stations { get; set; }

    public CPSurveySession() : base("","")
    {
      this.OperatorName = "";
      this.Date = DateTime.Today;
      this.Equipment = new CPEquipment();
      this.Theodolite = new CPEquipment();
      this.Theodolite.Guid = Guid.Empty;
      this.Stations = new CPSurveyStationCollection();
    }

    public CPSurveySession(String sessionName, String opName, CPEquipment eqp, CPEquipment theodolite, DateTime date) : base(sessionName,"")
    {
      this.OperatorName = opName;
      this.Date = date;
      this.Equipment = eqp;
      // A null theodolite is replaced by a new equipment with an empty Guid, while the given
      // equipment is kept as is, null included.
      if(theodolite != null)
      {
        this.Theodolite = theodolite;
      }
      else
      {
        this.Theodolite = new CPEquipment();
        this.Theodolite.Guid = Guid.Empty;
      }
      this.Stations = new CPSurveyStationCollection();
    }

    /// <summary>
    /// Order: base, operator, equipment, theodolite, stations, then the date from version 2. It
    /// must stay in step with SerializeOut.
    /// </summary>
    public override void SerializeIn(BinaryReader binaryStream)
    {
      base.SerializeIn(binaryStream);
      this.OperatorName = binaryStream.ReadString();
      this.Equipment.SerializeIn(binaryStream);
      this.Theodolite.SerializeIn(binaryStream);
      this.Stations.SerializeIn(binaryStream);
      if (Version >= 2)
        this.Date = new DateTime(binaryStream.ReadInt64());
    }

    public override void SerializeOut(BinaryWriter binaryStream)
    {
      // The version is set before the base writes it, so readers expect the date.
      Version = 2;
      base.SerializeOut(binaryStream);
      binaryStream.Write(this.OperatorName);
      this.Equipment.SerializeOut(binaryStream);
      this.Theodolite.SerializeOut(binaryStream);
      this.Stations.SerializeOut(binaryStream);
      binaryStream.Write(this.Date.Ticks);
    }

    /// <summary>
    /// The copy keeps the source's Guid, so a Guid lookup cannot tell the two apart. Equipment and
    /// theodolite are assigned, not rebuilt, and only the station list itself is new.
    /// </summary>
    public CPSurveySession Copy()
    {
      CPSurveySession cpSession = new CPSurveySession();
      cpSession.Date = this.Date;
      cpSession.Description = this.Description;
      cpSession.Equipment = this.Equipment;
      cpSession.Guid = this.Guid;
      cpSession.Name = this.Name;
      cpSession.ObjectType = this.ObjectType;
      cpSession.OperatorName = this.OperatorName;
      cpSession.Parent = this.Parent;
      cpSession.ParentGuid = this.ParentGuid;
      cpSession.Theodolite = this.Theodolite;
      // Copying Version keeps the copy in the same format state, though SerializeOut sets it to 2
      // again on writing.
      cpSession.Version = this.Version;
      cpSession.Stations = new CPSurveyStationCollection();
      // The loop fills a fresh collection, so adding or removing stations on one session does not
      // change the other's list.
      foreach (var st in this.Stations)
      {
        cpSession.Stations.Add(st);
      }
      return cpSession;
    }
  }
}
