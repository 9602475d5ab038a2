using System.IO;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    public class PrintStyleTests
    {
        // Print styles as 016's manager keeps them: a style saved in the active design file is read back from its
        // XML; a same-named style of a dgnlib gives way to it and is read-only; merged in, the outer (same level)
        // value wins, an inner one keeps its own; deleted from the active file, the dgnlib's shows again.
        [Fact]
        public void StylesOfActiveFileAndDgnlibsRoundTripAndMerge()
        {
            string folder = Path.Combine(Path.GetTempPath(), "styles" + System.Guid.NewGuid().ToString("N"));
            string cwd = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            try
            {
                string dgnlib = Path.Combine(folder, "styles.dgnlib");
                HostSession.DefineConfigurationVariable("MS_PRINTSTYLE_DGNLIBLIST", dgnlib);
                PrintStyleManager manager = new PrintStyleManager();
                Assert.Empty(manager.GetPrintStyleNames(true, true));

                TestPrintStyle style = (TestPrintStyle) manager.CreatePrintStyle();
                style.Name = "A3 pdf";
                style.Global.PrinterName = "library printer";
                style.Global.PrncfgFilePath = "pdf.pltcfg";
                Assert.True(manager.SavePrintStyleInActiveDgnFile(style));
                File.Copy(Path.Combine(folder, "Untitled.dgn"), dgnlib);
                style.Global.ClearData();
                style.Global.PrinterName = "active printer";
                Assert.True(manager.SavePrintStyleInActiveDgnFile(style));

                manager = new PrintStyleManager();
                PrintStyleName name = Assert.Single(manager.GetPrintStyleNames(true, true));
                TestPrintStyle active = (TestPrintStyle) manager.GetPrintStyleByName(name);
                TestPrintStyle library = (TestPrintStyle) manager.GetPrintStyleByName(new PrintStyleName(dgnlib, "a3 PDF"));
                Assert.Equal("active printer", active.Global.PrinterName);
                Assert.False(active.Global.IsPrncfgFilePathDefined);
                Assert.False(manager.IsPrintStyleReadOnly(active));
                Assert.True(manager.IsPrintStyleReadOnly(library));

                library.Type = PrintStyleType.Printer;
                active.Type = PrintStyleType.Saved;
                Assert.True(active.Merge(library));
                Assert.Equal("active printer", active.Global.PrinterName);
                Assert.Equal("pdf.pltcfg", active.Global.PrncfgFilePath);
                active.Type = PrintStyleType.Printer;
                Assert.True(active.Merge(library));
                Assert.Equal("library printer", active.Global.PrinterName);

                Assert.True(manager.DeletePrintStyleFromActiveDgnFile(active));
                Assert.False(manager.DeletePrintStyleFromActiveDgnFile(library));
                Assert.True(manager.ReloadPrintStyles(true, true));
                name = Assert.Single(manager.GetPrintStyleNames(true, true));
                Assert.Equal(dgnlib, name.SourceFileName);
                manager.Close();
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(folder, true);
            }
        }
    }
}
