// Stand-in for the print API: interface IPrintSet.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintSet
    {
    }
}
