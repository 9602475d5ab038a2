// Stand-in for the host program's COM-style object model: how a closed element is filled.
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdFillMode
    {
        msdFillModeUseActive = -1,
        msdFillModeNotFilled = 0,
        msdFillModeFilled = 1,
        msdFillModeOutlined = 2,
        msdFillModeNone = 0,
        Filled = 1,
    }
}
