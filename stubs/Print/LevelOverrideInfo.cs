// Stand-in for the print API: class LevelOverrideInfo.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class LevelOverrideInfo
    {
    }
}
