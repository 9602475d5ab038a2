// Stand-in for the Janus controls: the display mask of a numeric edit box.
namespace Janus.Windows.GridEX
{
    public enum NumericEditFormatMask
    {
        General, GeneralNumber, Numeric, NP, PercentageValue
    }
}
