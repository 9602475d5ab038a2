// Stand-in for the print API: what one printed print definition is accounted with.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PrintDefinitionAccountingData
    {
        public string PrintDefinitionName { get; set; }
        public string SourceFile { get; set; }
        public string SourceModel { get; set; }
        public string FormName { get; set; }
        public double PrintScaleMU { get; set; }
        public double PrintScalePU { get; set; }
        public bool IsMillimeters { get; set; }
        public double FormSizeX { get; set; }
        public double FormSizeY { get; set; }
        public double PrintSizeX { get; set; }
        public double PrintSizeY { get; set; }
        public double PrintOriginX { get; set; }
        public double PrintOriginY { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public TimeSpan ElapsedTime { get; set; }
        public bool IsSuccess { get; set; }
    }
}
