// Stand-in for the print API: interface IPrinter.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrinter
    {
    }
}
