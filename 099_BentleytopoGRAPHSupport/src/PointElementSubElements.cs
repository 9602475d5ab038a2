/*
 * Groups the parts of a point element: one symbol Cell and three Text elements for name, elevation
 * and description. The constructor sets all four parts, and none is checked for null.
 */
using Bentley.Internal.MicroStation.Elements;
namespace Bentley.topoGRAPH.Support
{
  public class PointElementSubElements
  {
  public PointElementSubElements(Cell symbolElement, Text nameElement, Text elevationElement, Text descriptionElement)
      {
        SymbolElement = symbolElement;
        NameElement = nameElement;
        ElevationElement = elevationElement;
        DescriptionElement = descriptionElement;
      }
  public Cell SymbolElement { get; set; }
  public Text NameElement { get; set; }
  public Text ElevationElement { get; set; }
  public Text DescriptionElement { get; set; }
  }
}
