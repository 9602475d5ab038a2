// Stand-in for the print API: interface IPrintStyleSection.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintStyleSection
    {
    }
}
