/*
 * Keeps backsight, occupied and foresight name triples in a bindable list that rejects repeated
 * triples.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace TortaTix.Surveying
{
  public class CPStationSummary
  {
    public string Backsight { get; set; }
    public string Occupied { get; set; }
    public string Foresight { get; set; }
    public SightType Type { get; set; }

    public CPStationSummary(string bs, string occ, string fs, SightType type)
    {
      Backsight = bs;
      Occupied = occ;
      Foresight = fs;
      Type = type;
    }
  }

  public class CPStationSummaryCollection : BindingList<CPStationSummary>
  {
    public CPStationSummaryCollection() : base() { }

    public void AddSummary(CPStationSummary sts)
    {
      // Duplicates are judged on the three names only, so a summary that differs only in Type is
      // dropped. base.Add is used so the call does not go back through the hiding Add below.
      if (this.FirstOrDefault(s => s.Backsight == sts.Backsight && 
                                   s.Occupied == sts.Occupied && 
                                   s.Foresight == sts.Foresight) == null)
        base.Add(sts);
    }

    /// <summary>
    /// Hides rather than overrides, so calls made through a BindingList or IList reference reach
    /// the base Add and skip the duplicate check.
    /// </summary>
    public new void Add(CPStationSummary sts)
    {
      AddSummary(sts);
    }
  }
}
