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

        internal static IPrintSet NewPrintSet()
        {
            System.IO.Directory.CreateDirectory(Directory);
            string hfs = Path.Combine(Directory, "pdf.pltcfg");
            if (!File.Exists(hfs))
                Assert.True(PrinterConfigurationUtil.WriteInstanceToPrnCfgFile(PrinterConfigurationUtil.CreateNewInstanceForDriver(PrinterDriver.PostScript, true), hfs, true));
            IPrinter printer = PrintManager.Singleton.CreatePrinter();
            Assert.True(((Printer)printer).InitializeFromPrncfgFile(new FileSpec(hfs)));
            IPrintSet printSet = PrintManager.Singleton.CreatePrintSet();
            Assert.True(printSet.InitializeFromPrinter(printer));
            return printSet;
        }

        [Fact]
        public void PrintSetSavedAndOpened()
        {
            IPrintSet printSet = NewPrintSet();
            string pset = Path.Combine(Directory, "saved.pset");
            printSet.GetType().GetEvent("OnUserMessage").AddEventHandler(printSet, new UserMessageDelegate(m => Console.WriteLine("MSG " + m.Details + " | " + m)));
            FileSpec probe = new FileSpec(pset);
            Console.WriteLine("build " + printSet.FileManager.BuildAndCreateHfs(probe) + " " + probe.Hfs);
            Assert.True(printSet.WritePrintSetFile(new FileSpec(pset), false));
            Assert.True(PrintManager.Singleton is PrintManager pm && pm.IsPsetFile(new FileSpec(pset)));

            IPrintSet opened = PrintManager.Singleton.CreatePrintSet();
            Assert.True(opened.ReadPrintSetFile(new FileSpec(pset)));
            Assert.Equal("saved", opened.Name);
            Assert.NotNull(opened.Printer);
        }
    }
}
