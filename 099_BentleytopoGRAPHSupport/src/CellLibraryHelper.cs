/*
 * Lists the cell definitions reported by the application's cell information enumerator. Entries
 * named exactly "Default" are left out, and so are entries named "Sheet" unless includeSheetCell
 * is true.
 */
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;
namespace Bentley.topoGRAPH.Support
{
	public static class CellLibraryHelper
  {
  public static CellInformation[] GetAllCellInformation(Application application, bool includeSheetCell = false)
        {
          var e = application.GetCellInformationEnumerator(false, true);
        var result = new List<CellInformation>();
        while (e.MoveNext())
            {
            // String != is ordinal and case-sensitive, so a cell named "default" or "sheet" is
            // kept.
            if (e.Current.Name != "Default")
                {
                    if (includeSheetCell || e.Current.Name != "Sheet")
                    {
                        result.Add(e.Current);
                    }
                }
            }
        return result.ToArray();
        }
  }
}
