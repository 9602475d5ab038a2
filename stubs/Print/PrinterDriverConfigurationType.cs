// Stand-in for the print API: the enum PrinterDriverConfigurationType; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum PrinterDriverConfigurationType
    {
        SystemPrinter = 0,
        Unspecified = 1,
        kApplicationFileWithGdiPlotOff = 2,
        kPrintFile = 3,
        kPrintFileWithDefaultSettings = 4,
        kSystemPrinter = 5,
        kVectorFile = 6,
        kVectorFileWithDefaultSettings = 7,
        kWindowsFilePrinter = 8,
        kWindowsFilePrinterWithGdiPlotOff = 9,
        kWindowsPostScriptPrinter = 10,
        kWindowsPostScriptPrinterWithGdiPlotOff = 11,
    }
}
