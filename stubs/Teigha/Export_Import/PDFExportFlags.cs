// Stand-in for the DWG library: options of a PDF export.
namespace Teigha.Export_Import
{
    public enum PDFExportFlags
    {
        ZeroFlag = 0,
        EmbededTTF = 1,
        TTFTextAsGeometry = 2,
        SHXTextAsGeometry = 4,
        SimpleGeomOptimization = 8
    }
}
