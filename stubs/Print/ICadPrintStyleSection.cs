// Stand-in for the print API: interface ICadPrintStyleSection.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface ICadPrintStyleSection
    {
    }
}
