using System;
using System.IO;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>The print organizer's path: the print manager singleton, its objects, file kinds and search folders.</summary>
    public class PrintManagerTests
    {
        private static readonly string s_directory = Path.Combine(Path.GetTempPath(), "printmanager-" + Guid.NewGuid().ToString("N"));

        static PrintManagerTests()
        {
            Directory.CreateDirectory(s_directory);
        }

        [Fact]
        public void ManagerMakesObjectsAndTellsFileKinds()
        {
            IPrintManager manager = PrintManager.Singleton;
            Assert.Same(manager, PrintManager.Singleton);
            Assert.Equal("PrintStyle", manager.CreatePrintStyle().GetType().Name);
            Assert.Equal("PrintSet", manager.CreatePrintSet().GetType().Name);

            string pltcfg = Path.Combine(s_directory, "pdf.pltcfg");
            File.WriteAllText(pltcfg, "<PrinterConfiguration><Driver>PDF</Driver></PrinterConfiguration>");
            string text = Path.Combine(s_directory, "notes.pset");
            File.WriteAllText(text, "not a package");
            PrintManager pm = (PrintManager)manager;
            Assert.True(pm.IsPltcfgFile(new FileSpec(pltcfg)));
            Assert.False(pm.IsSystemPrinterPltcfgFile(new FileSpec(pltcfg)));
            Assert.False(pm.IsPsetFile(new FileSpec(text)));

            Environment.SetEnvironmentVariable("MS_PLTCFG_PATH", s_directory + "/;/nowhere/");
            Assert.Equal(s_directory + "/", pm.GetMsPltcfgPathFirstDir());
            Assert.Equal(pltcfg, pm.FindPrinterConfigurationFile(new FileSpec("pdf")).Hfs);
            Assert.Null(pm.FindPrinterConfigurationFile(new FileSpec("none")));
        }
    }
}
