// Stand-in for the print API: interface IPrintDefinition.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintDefinition
    {
    }
}
