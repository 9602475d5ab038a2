// Stand-in for the print API: class LevelOverrideInfo.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public struct LevelOverrideInfo
    {
        public string LevelNameRegex;
        public string FileNameRegex;
        public bool IsOn;
    }
}
