using System;
using System.IO;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>The set's file manager, as the publisher uses it: files found on a search path, output files made.</summary>
    public class FileManagerTests
    {
        // A file is found on the search path (not in a folder off it); an output file gets its host name in an existing
        // folder only.
        [Fact]
        public void FilesFoundOrMade()
        {
            string folder = Path.Combine(Path.GetTempPath(), "psfiles-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "found.dgn"), string.Empty);
            IPrintSet printSet = PrintSetFileTests.NewPrintSet(false);
            IFileManager files = (IFileManager)printSet.GetType().GetProperty("FileManager").GetValue(printSet);

            FileSpec found = new FileSpec("found.dgn");
            Assert.True(files.SearchForHfs(found, folder + "/;/nowhere/"));
            Assert.Equal(Path.Combine(folder, "found.dgn"), found.Hfs);
            Assert.False(files.SearchForHfs(new FileSpec("missing.dgn"), folder + "/"));

            FileSpec output = new FileSpec(Path.Combine(folder, "out.ps"));
            Assert.True(files.BuildAndCreateHfs(output));
            Assert.Equal(Path.Combine(folder, "out.ps"), output.Hfs);
            FileSpec lost = new FileSpec(Path.Combine(folder, "none", "out.ps"));
            Assert.False(files.BuildAndCreateHfs(lost) && null != lost.Hfs);
            WorkerTests.ClosePrintSet(printSet);
        }
    }
}
