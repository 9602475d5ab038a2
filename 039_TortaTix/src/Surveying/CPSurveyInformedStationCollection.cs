/*
 * A plain list of informed stations with linear first-match lookups by name, by Guid, by the
 * Unused flag, and by an occupied-name and back-sight-name pair; every lookup returns null when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortaTix.General;

namespace TortaTix.Surveying
{
	public class CPSurveyInformedStationCollection : List<CPSurveyInformedStation>
  {

    public CPSurveyInformedStationCollection()
    {
    }

    public CPSurveyInformedStation FindStation(String occName)
    {
      return this.FirstOrDefault(s => s.Name == occName);
    }

    public CPSurveyInformedStation FindStationByGuid(Guid guid)
    {
      return this.FirstOrDefault(s => s.Guid == guid);
    }

    public CPSurveyInformedStation FindUnused()
    {
      return this.FirstOrDefault(s => s.Flag == FlagType.Unused);
    }

    /// <summary>
    /// Both names must match on the same station, and when no station matches, null is returned
    /// rather than an empty azimuth.
    /// </summary>
    public CPAzimuth FindBackAzimuth(String occName, String backName)
    {
      CPSurveyInformedStation st = this.FirstOrDefault(s => (s.Name == occName) && (s.BackSightName == backName));
      if(st != null)
      {
        return st.BackAzimuth;
      }
      return null;
    }
  }
}
