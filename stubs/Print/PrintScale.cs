// Stand-in for the print API: the print scale, master units to paper units.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PrintScale
    {
        public PrintScale(double masterUnits, double paperUnits)
        {
            MasterUnits = masterUnits;
            PaperUnits = paperUnits;
        }

        public double MasterUnits { get; set; }
        public double PaperUnits { get; set; }
    }
}
