// Stand-in for the print API: interface ICadPrintDefinition.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface ICadPrintDefinition : IPrintDefinition
    {
        string MasterModelName { get; set; }
        void UpdateName();
        Bentley.Geometry.DPoint2d Size { get; }
        Bentley.Geometry.DPoint2d Origin { get; }
        Bentley.Geometry.DPoint2d FormTotalSize { get; }
        IPrinterForm PrinterForm { get; }
        double ScaleMU { get; }
        double ScalePU { get; }
        Bentley.Print.Units Units { get; set; }
    }
}
