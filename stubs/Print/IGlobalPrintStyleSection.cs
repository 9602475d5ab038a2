// Stand-in for the print API: interface IGlobalPrintStyleSection (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IGlobalPrintStyleSection : IPrintStyleSection
    {
        bool ClearData();
        bool IsPrinterNameDefined { get; set; }
        bool IsPrncfgFilePathDefined { get; set; }
        string PrinterName { get; set; }
        string PrncfgFilePath { get; set; }
    }
}
