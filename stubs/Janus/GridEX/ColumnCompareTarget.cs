// Stand-in for the Janus controls: what a column compares when searching or filtering.
namespace Janus.Windows.GridEX
{
    public enum ColumnCompareTarget
    {
        Value, Text, FormattedValue
    }
}
