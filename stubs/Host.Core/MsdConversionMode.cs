// Stand-in for the host program's COM-style object model: how a cell library of another format is converted on
// attaching.
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdConversionMode
    {
        msdConversionModeAlways = 1,
    }
}
