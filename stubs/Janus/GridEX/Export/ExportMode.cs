// Stand-in for the Janus controls: which grid rows the exporter writes.
namespace Janus.Windows.GridEX.Export
{
    public enum ExportMode
    {
        AllRows, SelectedRows
    }
}
