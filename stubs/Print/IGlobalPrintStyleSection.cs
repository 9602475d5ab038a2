// Stand-in for the print API: interface IGlobalPrintStyleSection (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IGlobalPrintStyleSection : IPrintStyleSection
    {
        bool IsPrinterNameDefined { get; }
        bool IsPrncfgFilePathDefined { get; }
        string PrinterName { get; set; }
        string PrncfgFilePath { get; set; }
    }
}
