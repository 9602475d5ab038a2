// Stand-in for the print API: class ReferenceOverrideInfo.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public struct ReferenceOverrideInfo
    {
        public string FileNameRegex;
        public bool IsOn;
    }
}
