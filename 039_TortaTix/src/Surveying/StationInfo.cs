/*
 * Gives each distinct occupied station a sequence number, in the order that its first summary is
 * added.
 */
using System.Linq;
using System.ComponentModel;

namespace TortaTix.Surveying
{
  public class CPStationInfo
  {
    public CPStationSummary StationSummary { get; set; }
    public string Occupied => StationSummary.Occupied;

    public int Value { get; set; }

    public CPStationInfo(CPStationSummary sts, int val)
    {
      StationSummary = sts;
      Value = val;
    }
  }

  public class CPStationInfoCollection : BindingList<CPStationInfo>
  {
    /// <summary>
    /// Default construtctor method.
    /// </summary>
    public CPStationInfoCollection() : base() { }

    private bool ExistOccupied(string occ)
    {
      return (this.FirstOrDefault(s => s.StationSummary.Occupied == occ) == null ? false : true);
    }

    public void AddSequence(CPStationSummary sts)
    {
      if (!ExistOccupied(sts.Occupied))
      {
        // Taking Count before adding gives 0, 1, 2 and so on. For summaries occupying A, B, A, C,
        // the values are 0, 1 and 2, and the second A is skipped.
        int val = Count;
        CPStationInfo si = new CPStationInfo(sts, val);
        this.Add(si);
      }
    }
  }
}
