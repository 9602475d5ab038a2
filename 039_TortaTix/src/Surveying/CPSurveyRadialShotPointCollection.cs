/*
 * A bindable list of radial shot points with first-match lookups by name or Guid. Its binary form
 * is an Int32 count followed by each point's own serialized data.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms.Design;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.Surveying
{
  public class CPSurveyRadialShotPointCollection : BindingList<CPSurveyRadialShotPoint>
  {
    public CPSurveyRadialShotPointCollection() : base()
    {
      // Left blank intentionally
    }

    /// <summary>
    /// Each point is rebuilt through its copy constructor, so the two collections hold distinct
    /// point objects.
    /// </summary>
    public CPSurveyRadialShotPointCollection(CPSurveyRadialShotPointCollection array)
    {
      foreach(var radial in array)
      {
        this.Add(new CPSurveyRadialShotPoint(radial));
      }
    }

    public CPSurveyRadialShotPoint Find(String ptName)
    {
      return this.FirstOrDefault(r => r.Name == ptName);
    }

    public CPSurveyRadialShotPoint Find(Guid guid)
    {
      return this.FirstOrDefault(r => r.Guid == guid);
    }

    /// <summary>
    /// Read points are appended, so reading into a non-empty collection keeps the existing items
    /// ahead of them.
    /// </summary>
    public void SerializeIn(BinaryReader binaryStream)
    {
      Int32 size = binaryStream.ReadInt32();
      for (int i = 0; i < size; i++)
      {
        CPSurveyRadialShotPoint radial = new CPSurveyRadialShotPoint();
        radial.SerializeIn(binaryStream);
        this.Add(radial);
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
