using System.IO;
using Bentley.MicroStation.StartPoint;
using Xunit;

namespace StartPoint.Tests
{
    public class PreferencesTests
    {
        [Fact]
        public void DialogPreferenceIsKeptPerDialogAndScopeAcrossSessions()
        {
            string path = Path.Combine(Path.GetTempPath(), "StartPointUserPreferences-" + System.Guid.NewGuid() + ".xml");
            try
            {
                UserPreferences.InitializeDOM(path);
                SPDefaultFileInfo info = new SPDefaultFileInfo();
                info["Filename"] = "http://server/site/Docs/plan.dgn";
                info["Filter"] = "*.dgn";
                UserPreferences.SetDialogUserPreference(-101, 7, "Open", eFileScope.SharePoint, info);
                UserPreferences.SaveUserPreferences();

                // A new session reads the file back.
                UserPreferences.InitializeDOM(path);
                SPDefaultFileInfo read = UserPreferences.GetDialogUserPreference(-101, 7, eFileScope.SharePoint);
                Assert.NotNull(read);
                Assert.Equal("http://server/site/Docs/plan.dgn", read["Filename"]);
                Assert.Equal("*.dgn", read["Filter"]);
                Assert.Equal("http://server/site/Docs/", read["Directory"]);
                Assert.Null(UserPreferences.GetDialogUserPreference(-101, 8, eFileScope.SharePoint));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
