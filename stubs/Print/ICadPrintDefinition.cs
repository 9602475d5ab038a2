// Stand-in for the print API: interface ICadPrintDefinition.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface ICadPrintDefinition
    {
    }
}
