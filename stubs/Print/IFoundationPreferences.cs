// Stand-in for the print API: interface IFoundationPreferences.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public interface IFoundationPreferences
    {
        bool EnableVariableDefinitionMode { get; set; }
        int PrintDefsCreationFromModelMode { get; set; }
    }
}
