using System;
using System.IO;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>Print styles as the organizer keeps them: written to a file, read back, merged and cloned.</summary>
    public class PrintStyleFileTests
    {
        // A style written to a file reads back equal; merged over another, the input's defined values win and the
        // style keeps the values it alone has; a clone carries the sections and the merge list.
        [Fact]
        public void StyleWrittenReadMergedAndCloned()
        {
            IPrintStyle style = PrintManager.Singleton.CreatePrintStyle();
            style.Name = "A3 pdf";
            IGlobalPrintStyleSection global = (IGlobalPrintStyleSection)style.AddSection(PrintStyleSectionType.Global);
            global.PrinterName = "plotter";
            global.PrncfgFilePath = "pdf.pltcfg";
            string file = Path.Combine(Path.GetTempPath(), "style-" + Guid.NewGuid().ToString("N") + ".xml");
            Assert.True(style.WriteToFile(new FileSpec(file)));

            IPrintStyle read = PrintManager.Singleton.CreatePrintStyle();
            Assert.True(read.InitializeFromFile(new FileSpec(file)));
            Assert.Equal(file, read.SourceFspec.Ufs);
            Assert.Equal("plotter", ((IGlobalPrintStyleSection)read.GetSection(PrintStyleSectionType.Global)).PrinterName);

            IPrintStyle over = PrintManager.Singleton.CreatePrintStyle();
            over.Name = "override";
            ((IGlobalPrintStyleSection)over.AddSection(PrintStyleSectionType.Global)).PrinterName = "office";
            Assert.True(read.Merge(over));
            Assert.False(read.Merge(PrintManager.Singleton.CreatePrintStyle()));
            IGlobalPrintStyleSection merged = (IGlobalPrintStyleSection)read.GetSection(PrintStyleSectionType.Global);
            Assert.Equal("office", merged.PrinterName);
            Assert.Equal("pdf.pltcfg", merged.PrncfgFilePath);
            Assert.Single(read.MergeList);

            IPrintStyle clone = (IPrintStyle)read.Clone();
            Assert.Equal("office", ((IGlobalPrintStyleSection)clone.GetSection(PrintStyleSectionType.Global)).PrinterName);
            Assert.Equal("override", Assert.Single(clone.MergeList).Name);
            Assert.False(Assert.IsAssignableFrom<IPrintStyle>(PrintManager.Singleton.CreatePrintStyle()).InitializeFromXml("<not"));
        }
    }
}
