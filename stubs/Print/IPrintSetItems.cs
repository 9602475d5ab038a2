// Stand-in for the print API: interface IPrintSetItems (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintSetItems : IList<IPrintSetItem>
    {
    }
}
