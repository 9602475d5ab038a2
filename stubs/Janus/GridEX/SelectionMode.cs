// Stand-in for the Janus controls: what a click selects in the grid.
namespace Janus.Windows.GridEX
{
    public enum SelectionMode
    {
        SingleSelection, MultipleSelection, SingleSelectionByRow, MultipleSelectionByRow, InvisibleMultiSelect
    }
}
