// Stand-in for the print API: class SettingsAutoArea.
using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Print
{
    public class SettingsAutoArea
    {
        public AutoAreaMode Mode { get; set; }
        public bool SearchMasterModel { get; set; }
        public bool SearchReferences { get; set; }
        public List<string> References { get; } = new List<string>();
        public List<string> Levels { get; } = new List<string>();
        public List<string> CellNames { get; } = new List<string>();
        /// <summary>One flag per color index, line weight, line style and element type: true where the scan takes it.</summary>
        public bool[] Colors { get; } = new bool[256];
        public bool[] Weights { get; } = new bool[32];
        public bool[] Styles { get; } = new bool[8];
        public bool[] Types { get; } = new bool[128];
        public bool IsColorsDefined { get; set; }
        public bool IsWeightsDefined { get; set; }
        public bool IsStylesDefined { get; set; }
        public bool IsTypesDefined { get; set; }
    }
}
