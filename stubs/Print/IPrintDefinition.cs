// Stand-in for the print API: interface IPrintDefinition (the members the parts call).
using System;
using System.Collections.Generic;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public interface IPrintDefinition : IPrintSetItem
    {
        FileSpec SourceFspec { get; set; }
        PrintDefinitionType PrintDefinitionType { get; }
        void Close();
    }
}
