// Stand-in for the print API: interface IPrintStyleManager.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintStyleManager
    {
    }
}
