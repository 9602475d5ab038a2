/*
 * Extends a survey station with a back-sight name and a usage flag. The default and plain-station
 * constructors start the flag as Unused, while copying an informed station carries both the flag
 * and the back-sight name over.
 */
using System;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.Surveying
{  
  public class CPSurveyInformedStation : CPSurveyStation
  {
    public String BackSightName { get; set; }

    public FlagType Flag { get; set; }

    public CPSurveyInformedStation() : base()
    {
      this.Flag = FlagType.Unused;
    }

    public CPSurveyInformedStation(CPSurveyStation st)
      : base(st)
    {
      this.Flag = FlagType.Unused;
    }

    public CPSurveyInformedStation(CPSurveyInformedStation st)
      : base(st)
    {
      this.Flag = st.Flag;
      this.BackSightName = st.BackSightName;
    }
  }
}
