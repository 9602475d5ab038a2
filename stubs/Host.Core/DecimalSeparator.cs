// Stand-in for the host program: the decimal separator setting; other values are the separator character itself.
namespace Bentley.MicroStation
{
    public enum DecimalSeparator
    {
        Default = 0,
    }
}
