// Stand-in for the print API: what a print set is published with.
using System.Collections.Generic;

using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public class PublishingParams
    {
        public IPrinter Printer { get; set; }
        public IDictionary<IPrintDefinition, FileSpec> PrintDefinitions { get; set; }
        public IList<IPrintStyle> AvailablePrintStyles { get; set; }
        public FileSpec PrintSetFspec { get; set; }
        public FileSpec OutputFspec { get; set; }
        public FolderSpec OutputFolderspec { get; set; }
        public bool OutputInSourceDirectory { get; set; }
        public bool UseSeparateJobs { get; set; }
        public bool UseReverseOrder { get; set; }
        public bool PublishToConnect { get; set; }
        public bool StopOnError { get; set; }
        public int NumCopies { get; set; }
        public int TimeoutSec { get; set; }
        /// <summary>The accounting data the publishing fills in (a fresh record until the caller gives one).</summary>
        public PrintSetAccountingData AccountingData { get; set; } = new PrintSetAccountingData();
    }
}
