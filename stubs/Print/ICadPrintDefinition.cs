// Stand-in for the print API: interface ICadPrintDefinition.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface ICadPrintDefinition : IPrintDefinition
    {
        string MasterModelName { get; set; }
        IPrinterForm PrinterForm { get; }
        double ScaleMU { get; }
        double ScalePU { get; }
        Bentley.Print.Units Units { get; set; }
    }
}
