// Stand-in for the print API: class ReferenceOverrideInfo.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class ReferenceOverrideInfo
    {
        public string FileNameRegex { get; set; }
        public bool IsOn { get; set; }
    }
}
