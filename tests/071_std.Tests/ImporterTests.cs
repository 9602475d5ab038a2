using System;
using System.Collections.Specialized;
using System.IO;
using Bentley.Internal.MicroStation;
using Xunit;

namespace IModel.Tests
{
    public class ImporterTests
    {
        private static string NewFolder ()
        {
            string folder = Path.Combine (Path.GetTempPath (), "imodel-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (folder);
            return folder;
        }

        [Fact]
        public void ImporterIsTheNewestMatchingVersion ()
        {
            string x86 = NewFolder (), programFiles = NewFolder ();
            System.Environment.SetEnvironmentVariable ("ProgramFiles(x86)", x86);
            System.Environment.SetEnvironmentVariable ("ProgramFiles", programFiles);
            try
            {
                Assert.Null (Module1.DetermineImporterPath ());

                string older = Path.Combine (x86, "Bentley", "ItgDgnDbImporter 1.5");
                string same = Path.Combine (programFiles, "Bentley", "itgdgndbimporter 1.5");
                string newer = Path.Combine (programFiles, "Bentley", "ItgDgnDbImporter 2.0");
                Directory.CreateDirectory (older);
                Directory.CreateDirectory (same);
                Directory.CreateDirectory (newer);
                // The default pattern takes 1.5 only; of two 1.5 folders the later root wins.
                Assert.Equal (same, Module1.DetermineImporterPath ());

                HostSession.DefineConfigurationVariable ("DgnDbImporter_VersionRegex", @"^\d+\.\d+$");
                Assert.Equal (newer, Module1.DetermineImporterPath ());
            }
            finally
            {
                HostSession.DefineConfigurationVariable ("DgnDbImporter_VersionRegex", "");
                Directory.Delete (x86, true);
                Directory.Delete (programFiles, true);
            }
        }

        [Fact]
        public void FontVariablesAreAddedWithoutReplacingTheCallers ()
        {
            string fonts = NewFolder ();
            foreach (string name in new[] { "a.rsc", "B.SHX", "c.ttf", "d.ttf", "e.txt" })
                File.WriteAllText (Path.Combine (fonts, name), "");
            HostSession.DefineConfigurationVariable ("MS_FONTPATH", fonts);
            try
            {
                StringDictionary variables = new StringDictionary ();
                variables.Add ("BENTLEY_DGNDBIMPORTER_SEARCH_FONTS", "0");
                variables.Add ("MS_FONTPATH", "mine");

                Assert.Equal (0, new FontFinder ("package.imodel").AddFontSearchPathsEnvironmentVariables (variables));

                Assert.Equal ("0", variables["BENTLEY_DGNDBIMPORTER_SEARCH_FONTS"]);
                Assert.Equal ("mine", variables["MS_FONTPATH"]);
                Assert.False (variables.ContainsKey ("MS_SYMBRSRC"));
                Assert.Equal (Path.Combine (fonts, "a.rsc"), variables["BENTLEY_DGNDBIMPORTER_RSC_FONT_PATHS"]);
                Assert.Equal (Path.Combine (fonts, "B.SHX"), variables["BENTLEY_DGNDBIMPORTER_SHX_FONT_PATHS"]);
                Assert.Equal (Path.Combine (fonts, "c.ttf") + ";" + Path.Combine (fonts, "d.ttf"), variables["BENTLEY_DGNDBIMPORTER_TTF_FONT_PATHS"]);
            }
            finally
            {
                HostSession.DefineConfigurationVariable ("MS_FONTPATH", "");
                Directory.Delete (fonts, true);
            }
        }
    }
}
