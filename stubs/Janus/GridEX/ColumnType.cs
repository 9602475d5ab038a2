// Stand-in for the Janus controls: how a grid column shows its cells.
namespace Janus.Windows.GridEX
{
    public enum ColumnType
    {
        Text, CheckBox, Image, ImageAndText, Link
    }
}
