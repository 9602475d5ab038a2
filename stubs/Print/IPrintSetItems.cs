// Stand-in for the print API: interface IPrintSetItems.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintSetItems
    {
    }
}
