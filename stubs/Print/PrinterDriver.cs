// Stand-in for the print API: the enum PrinterDriver; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum PrinterDriver
    {
        CALS = 0,
        DPR = 1,
        HPGL = 2,
        HPGL2 = 3,
        Init = 4,
        Invalid = 5,
        LORIP = 6,
        MultiSheetPublisher = 8,
        PDF = 8,
        PDFPrinterDriver = 9,
        PcxFile = 10,
        Pdf = 8,
        PostScript = 12,
        PostScriptFile = 13,
        SystemPrinter = 14,
        TIFF = 15,
        Unknown = 16,
        WindowsPlot = 17,
        kApplicationFileOff = 18,
        kNone = 19,
        kRasterFile = 20,
        kRasterFileWithDefaultSettings = 21,
        kVectorFile = 22,
        kVectorFileWithDefaultSettings = 23,
        kWindowsFile = 24,
        kWindowsFileWithGdiPlotOff = 25,
        kWindowsPostScriptOff = 26,
        kWindowsStandard = 27,
    }
}
