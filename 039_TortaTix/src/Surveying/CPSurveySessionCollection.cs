/*
 * A bindable list of survey sessions stored as an Int32 count followed by each session's own data.
 * SerializeIn appends freshly built sessions after any already in the list, and SerializeOut
 * writes them in list order.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SysaNix;
using TortaTix.General;

namespace TortaTix.Surveying
{
  public class CPSurveySessionCollection : BindingList<CPSurveySession>
  {
    public CPSurveySessionCollection() : base()
    {
    }

    public void SerializeIn(System.IO.BinaryReader binaryStream)
    {
      Int32 size = binaryStream.ReadInt32();
      for (int i = 0; i < size; i++)
      {
        CPSurveySession session = new CPSurveySession();
        session.SerializeIn(binaryStream);
        this.Add(session);
      }
    }

    public void SerializeOut(System.IO.BinaryWriter binaryStream)
    {
      binaryStream.Write(this.Count);
      foreach (var obj in this)
      {
        obj.SerializeOut(binaryStream);
      }
    }
  }
}
