// Stand-in for the Janus controls: whether a cell of the grid is being edited.
namespace Janus.Windows.GridEX
{
    public enum EditMode
    {
        Inactive, EditOn
    }
}
