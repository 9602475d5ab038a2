// Stand-in for the Janus controls: what an empty numeric edit box holds.
namespace Janus.Windows.GridEX
{
    public enum NumericEditNullBehavior
    {
        AllowNull, AllowDBNull, NullValue, ShowAsEmpty, ZeroValue
    }
}
