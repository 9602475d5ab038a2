// Stand-in for the DWG library: the kind of value a run-time variant holds.
namespace Teigha.Runtime
{
    public enum RxVariantType
    {
        String = 0,
        Bool = 1,
        Int8 = 2,
        Int16 = 3,
        Int32 = 4,
        Int64 = 5,
        Double = 6,
        AnsiString = 7,
        IntPtr = 8
    }
}
