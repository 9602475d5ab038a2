// Stand-in for the Janus controls: how a numeric edit box holds its number.
namespace Janus.Windows.GridEX
{
    public enum NumericEditMode
    {
        Value, Decimal
    }
}
