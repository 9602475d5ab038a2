// Stand-in for the DWG library: the DWF file formats an export can write.
namespace Teigha.Export_Import
{
    public enum DwfFormat
    {
        Compressed = 0,
        Binary = 1,
        Ascii = 2,
        XPS = 3
    }
}
