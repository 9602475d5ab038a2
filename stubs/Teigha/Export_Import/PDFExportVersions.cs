// Stand-in for the DWG library: PDF versions an export can write.
namespace Teigha.Export_Import
{
    public enum PDFExportVersions
    {
        PDFv1_0 = 10,
        PDFv1_1 = 11,
        PDFv1_2 = 12,
        PDFv1_3 = 13,
        PDFv1_4 = 14,
        PDFv1_5 = 15,
        PDFv1_6 = 16
    }
}
