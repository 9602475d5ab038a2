// Stand-in for the Janus controls: what a click selects.
namespace Janus.Windows.GridEX
{
    public enum CellSelectionMode
    {
        SingleCell, EntireRow, Standard, RowOnly, OnlyCells, MultipleCells, ExtendedSelect, CurrentRowOnly
    }
}
