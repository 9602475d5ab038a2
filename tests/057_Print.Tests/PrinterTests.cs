using System.IO;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bentley.MicroStation.Print.Tests
{
    public class PrinterTests
    {
        private static string WritePltcfg(string driver)
        {
            string hfs = Path.Combine(Path.GetTempPath(), "pdfprinter" + System.Guid.NewGuid().ToString("N") + ".pltcfg");
            File.WriteAllText(hfs,
                "<PrinterConfiguration xmlns=\"PrinterConfiguration.01.03\"><Driver>" + driver + "</Driver>" +
                "<Forms><Form><FormName>ANSI A</FormName></Form><Form><FormName>ISO A4</FormName></Form></Forms>" +
                "<PaperSources><PaperSource>Roll 1</PaperSource></PaperSources></PrinterConfiguration>");
            return hfs;
        }

        // The manager's printer (016 PrintManager): a printer read from a .pltcfg takes its driver, forms and paper
        // sources from it, prints a set to one file, and survives serialization (Clone).
        [Fact]
        public void PrinterFromPltcfgPrintsASetAndClones()
        {
            string hfs = WritePltcfg("PDF");
            IPrinter printer = PrintFoundation.CreateAndInitializeDefaultPrinter(new FileSpec(hfs), null, null);

            Printer p = Assert.IsType<Printer>(printer);
            Assert.Equal(PrinterDriver.PDF, p.Driver);
            Assert.Equal("pdf", p.DefaultExtension);
            Assert.Equal(new[] { "ANSI A", "ISO A4" }, System.Linq.Enumerable.Select(p.Forms, f => f.Name));
            Assert.NotNull(p.FindFormByName("ISO A4"));
            Assert.Equal(hfs, p.PrncfgFspec.Hfs);

            string output = Path.ChangeExtension(hfs, ".pdf");
            IInternalPrinterDriver driver = p;
            Assert.True(driver.BeginPrintSet(output));
            Assert.True(driver.EndPrintSet(true));
            Assert.StartsWith("%PDF", File.ReadAllText(output));

            Printer clone = Assert.IsType<Printer>(p.Clone());
            Assert.Equal(p.Name, clone.Name);
            Assert.Equal(PrinterDriver.PDF, clone.Driver);
        }

        // A printer read from a configuration file takes its type from the file's driver: the system printer's is a system
        // printer; a PDF driver's, which writes files, is not.
        [Fact]
        public void PrinterFromPltcfgTakesItsTypeFromTheDriver()
        {
            Printer pdf = new Printer(), system = new Printer();
            Assert.True(pdf.InitializeFromPrncfgFile(new FileSpec(WritePltcfg("PDF"))));
            Assert.True(system.InitializeFromPrncfgFile(new FileSpec(WritePltcfg("SystemPrinter"))));
            Assert.Equal(PrinterDriverConfigurationType.kPrintFile, pdf.PrncfgType);
            Assert.False(pdf.IsSystemPrinter);
            Assert.True(system.IsSystemPrinter);
        }

        // No preferred file and none configured: the system printer; a file that is not a printer
        // configuration does not initialize.
        [Fact]
        public void MissingOrBadConfigurationFallsBackOrFails()
        {
            System.Environment.SetEnvironmentVariable("MS_PLTCFG_DEFAULT", null);
            IPrinter printer = PrintFoundation.CreateAndInitializeDefaultPrinter(null, null, null);
            Assert.True(((Printer) printer).IsSystemPrinter);

            string bad = Path.GetTempFileName();
            Assert.False(new Printer().InitializeFromPrncfgFile(new FileSpec(bad)));
            Assert.Throws<Bentley.Exceptions.ObjectNotInitializedException>(() => new Printer().Driver);
        }
    }
}
