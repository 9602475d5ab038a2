using System;
using System.IO;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>Print sets saved to and opened from .pset packages, as the organizer's File > Save/Open do.</summary>
    public class PrintSetFileTests
    {
        internal static readonly string Directory = Path.Combine(Path.GetTempPath(), "printset-" + Guid.NewGuid().ToString("N"));

        internal static IPrintSet NewPrintSet(bool useWorker = true)
        {
            // The host has loaded the expression evaluator (its symbol providers name the outputs) before any set is made.
            Assert.NotNull(Bentley.Expressions.ExpressionEvaluator.Instance);
            System.IO.Directory.CreateDirectory(Directory);
            string hfs = Path.Combine(Directory, "pdf.pltcfg");
            if (!File.Exists(hfs))
                Assert.True(PrinterConfigurationUtil.WriteInstanceToPrnCfgFile(PrinterConfigurationUtil.CreateNewInstanceForDriver(PrinterDriver.PostScript, true), hfs, true));
            IPrinter printer = PrintManager.Singleton.CreatePrinter();
            Assert.True(((Printer)printer).InitializeFromPrncfgFile(new FileSpec(hfs)));
            IPrintSet printSet = PrintManager.Singleton.CreatePrintSet();
            // Set before the printer, as the organizer's option does (the interface stand-in does not list it).
            printSet.GetType().GetProperty("UseWorkerMicroStation").SetValue(printSet, useWorker);
            Assert.True(printSet.InitializeFromPrinter(printer));
            return printSet;
        }

        // A set saved as a package opens again under the file's name, with the printer its configuration makes.
        [Fact]
        public void PrintSetSavedAndOpened()
        {
            IPrintSet printSet = NewPrintSet();
            string pset = Path.Combine(Directory, "saved.pset");
            Assert.True(printSet.WritePrintSetFile(new FileSpec(pset), false));
            Assert.True(PrintManager.Singleton is PrintManager pm && pm.IsPsetFile(new FileSpec(pset)));

            IPrintSet opened = PrintManager.Singleton.CreatePrintSet();
            Assert.True(opened.ReadPrintSetFile(new FileSpec(pset)));
            Assert.Equal("saved", opened.Name);
            // The printer comes back from the configuration file the package names (a struct member).
            Assert.Equal(Path.Combine(Directory, "pdf.pltcfg"), ((Printer)opened.Printer).PrncfgFspec.Ufs);
        }
    }
}
