// Stand-in for the print API: interface IPrintDefinitionFactory.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IPrintDefinitionFactory
    {
        PrintDefinitionType PrintDefinitionType { get; }
        bool CanCreateFromSourceFspec(IPrintSet printSet, Bentley.Print.FileSpec sourceFspec);
    }
}
