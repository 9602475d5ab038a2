/*
 * A bindable list of radial shot groups tied to one fieldbook, which it assigns to each group it
 * adds, creates or reads. Add and AddNew here hide the base methods rather than override them.
 * Calls made through a BindingList or IBindingList reference therefore reach the base versions and
 * leave the fieldbook unset.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SysaNix;

namespace TortaTix.Surveying
{
  public class CPSurveyRadialShotsCollection : BindingList<CPSurveyRadialShots>
  {
    public CPSurveyFieldbook Fieldbook { get; private set; }

    /// <summary>
    /// A null fieldbook is rejected with NullReferenceException before any state is set.
    /// </summary>
    public CPSurveyRadialShotsCollection(CPSurveyFieldbook parent)
    {
      if (parent == null)
      {
        throw new NullReferenceException();
      }
      this.Fieldbook = parent;
    }

    public CPSurveyRadialShots Find(String radialShotsName)
    {
      return this.FirstOrDefault(rs => rs.Name == radialShotsName);
    }

    public CPSurveyRadialShots Get(Guid guid)
    {
        return this.FirstOrDefault(p => p.Guid == guid);
    }

    public new void Add(CPSurveyRadialShots radialShots)
    {
      // The base add raises ListChanged before the next line runs, so its handlers see the new
      // group without its fieldbook.
      base.Add(radialShots);
      radialShots.Fieldbook = this.Fieldbook;
    }

    public new CPSurveyRadialShots AddNew()
    {
      CPSurveyRadialShots newRadialShots = base.AddNew();
      newRadialShots.Fieldbook = this.Fieldbook;
      return newRadialShots;
    }

    public void SerializeIn(BinaryReader binaryStream)
    {
      Int32 size = binaryStream.ReadInt32();
      for (int i = 0; i < size; i++)
      {
        CPSurveyRadialShots radialShots = new CPSurveyRadialShots();
        radialShots.SerializeIn(binaryStream);
        radialShots.Fieldbook = Fieldbook;
        this.Add(radialShots);
      }
    }

    public void SerializeOut(BinaryWriter binaryStream)
    {
      binaryStream.Write(this.Count);
      foreach (var obj in this)
      {
        obj.SerializeOut(binaryStream);
      }
    }
  }
}
