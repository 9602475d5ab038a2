// Stand-in for the DWG library: the DWF versions an export can write.
namespace Teigha.Export_Import
{
    public enum DwfVersion
    {
        Unknown = -1,
        V42 = 0,
        V55 = 1,
        V60 = 2
    }
}
