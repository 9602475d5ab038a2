// Stand-in for the Janus controls: the type of a numeric edit box's value.
namespace Janus.Windows.GridEX
{
    public enum NumericEditValueType
    {
        Double, Decimal, Int32, Int64, DoubleType, Integer, AngleAzimuth, UInt32, UInt, Short, UnitConverterValue
    }
}
