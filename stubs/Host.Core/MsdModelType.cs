// Stand-in for the host program's COM-style object model: the kind of a model.
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdModelType
    {
        msdModelTypeNormal = 0,
        msdModelTypeSheet = 1,
    }
}
