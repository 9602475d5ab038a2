// Stand-in for the print API: interface IPrinterForm (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrinterForm
    {
        string Name { get; }
        Bentley.Geometry.DPoint2d GetPrintableOffset (Bentley.Print.Units units);
        Bentley.Geometry.DPoint2d GetPrintableSize (Bentley.Print.Units units);
        Bentley.Geometry.DPoint2d GetTotalSize (Bentley.Print.Units units);
    }
}
