// Stand-in for the print API: interface IPrintManager.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintManager
    {
    }
}
