// Stand-in for the print API: interface IGlobalPrintStyleSection.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IGlobalPrintStyleSection
    {
    }
}
