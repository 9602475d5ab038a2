using System;
using System.IO;
using System.Linq;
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

        /// <summary>Adds the CAD definitions of these design files (created empty in the set's folder) to the set.</summary>
        private static ICadPrintDefinition[] AddDefinitions(IPrintSet printSet, params string[] designs)
        {
            return designs.SelectMany(design =>
            {
                File.WriteAllText(Path.Combine(Directory, design), string.Empty);
                IPrintDefinition[] created = printSet.CreatePrintDefinitions(new FileSpec(Path.Combine(Directory, design)), null);
                foreach (IPrintDefinition definition in created)
                    printSet.Items.Add(definition);
                return created.Cast<ICadPrintDefinition>();
            }).ToArray();
        }

        // File > Save over the set's own file writes every definition; the set opens again with them.
        [Fact]
        public void SetSavedOverItsOwnFileKeepsEveryDefinition()
        {
            IPrintSet printSet = NewPrintSet(false);
            AddDefinitions(printSet, "over-plan.dgn");
            string pset = Path.Combine(Directory, "over.pset");
            Assert.True(printSet.WritePrintSetFile(new FileSpec(pset), false));
            AddDefinitions(printSet, "over-site.dgn");
            Assert.True(printSet.WritePrintSetFile(new FileSpec(pset), true));

            IPrintSet opened = PrintManager.Singleton.CreatePrintSet();
            Assert.True(opened.ReadPrintSetFile(new FileSpec(pset)));
            Assert.Equal(2, opened.GetPrintDefinitionCount(true));
        }

        // A definition's units are saved as the schema's integer: a new one reopens as Millimeters, one set to Inches as Inches.
        [Fact]
        public void DefinitionUnitsSavedAndReopened()
        {
            IPrintSet printSet = NewPrintSet(false);
            ICadPrintDefinition[] definitions = AddDefinitions(printSet, "units-new.dgn", "units-inches.dgn");
            definitions[1].Units = Bentley.Print.Units.Inches;
            string pset = Path.Combine(Directory, "units.pset");
            Assert.True(printSet.WritePrintSetFile(new FileSpec(pset), false));

            IPrintSet opened = PrintManager.Singleton.CreatePrintSet();
            Assert.True(opened.ReadPrintSetFile(new FileSpec(pset)));
            var reopened = opened.GetPrintDefinitionList(new System.Collections.Generic.List<IPrintDefinition>(), true).Cast<ICadPrintDefinition>();
            Assert.Equal(new[] { Bentley.Print.Units.Millimeters, Bentley.Print.Units.Inches }, reopened.Select(d => d.Units).ToArray());
        }
    }
}
