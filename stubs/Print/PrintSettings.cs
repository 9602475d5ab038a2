// Stand-in for the print API: class PrintSettings.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class PrintSettings
    {
    }
}
