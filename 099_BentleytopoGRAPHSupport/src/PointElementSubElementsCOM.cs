/*
 * Uses the same grouping as PointElementSubElements, but with the COM interop types CellElement
 * and TextElement. The constructor assigns all four parts, and the properties stay settable
 * afterwards with no null check.
 */
using Bentley.Interop.MicroStationDGN;
namespace Bentley.topoGRAPH.Support
{
  public class PointElementSubElementsCOM
  {
  public PointElementSubElementsCOM(CellElement symbolElement, TextElement nameElement, TextElement elevationElement, TextElement descriptionElement)
      {
        SymbolElement = symbolElement;
        NameElement = nameElement;
        ElevationElement = elevationElement;
        DescriptionElement = descriptionElement;
      }
  public CellElement SymbolElement { get; set; }
  public TextElement NameElement { get; set; }
  public TextElement ElevationElement { get; set; }
  public TextElement DescriptionElement { get; set; }
  }
}
