// Stand-in for the print API: interface IPrintSetItem.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintSetItem
    {
    }
}
