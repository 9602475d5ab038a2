// Stand-in for the print API: interface IPrintDefinitionList.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintDefinitionList
    {
    }
}
