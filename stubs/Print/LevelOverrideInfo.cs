// Stand-in for the print API: class LevelOverrideInfo.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class LevelOverrideInfo
    {
        public string LevelNameRegex { get; set; }
        public string FileNameRegex { get; set; }
        public bool IsOn { get; set; }
    }
}
