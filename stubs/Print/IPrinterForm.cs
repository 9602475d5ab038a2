// Stand-in for the print API: interface IPrinterForm.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrinterForm
    {
    }
}
