// Stand-in for the print API: what a published print set is accounted with; written as one line per print
// definition, its fields separated by tabs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PrintSetAccountingData
    {
        public string JobName { get; set; }
        public string Printer { get; set; }
        public string PrinterDriverConfiguration { get; set; }
        public int NumPrintDefinitions { get; set; }
        public int NumCopies { get; set; }
        public bool IsSuccess { get; set; }
        public List<PrintDefinitionAccountingData> PrintDefAcctDataList { get; } = new List<PrintDefinitionAccountingData>();

        public void WriteToFile(string fileName)
        {
            using (StreamWriter writer = new StreamWriter(fileName, true))
                foreach (PrintDefinitionAccountingData data in PrintDefAcctDataList)
                    writer.WriteLine(string.Join("\t", JobName, Printer, PrinterDriverConfiguration, data.PrintDefinitionName, data.SourceFile, data.SourceModel, data.FormName,
                        data.PrintSizeX.ToString(CultureInfo.InvariantCulture), data.PrintSizeY.ToString(CultureInfo.InvariantCulture), NumCopies, data.IsSuccess, data.ElapsedTime));
        }
    }
}
