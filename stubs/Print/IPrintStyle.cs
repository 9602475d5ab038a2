// Stand-in for the print API: interface IPrintStyle.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintStyle
    {
    }
}
