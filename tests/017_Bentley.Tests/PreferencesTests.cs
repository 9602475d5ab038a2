using System.IO;
using System.Linq;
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

        [Fact]
        public void EachSaveOfAnExistingScopePushesThePreviousValuesIntoTheirHistories()
        {
            string path = Path.Combine(Path.GetTempPath(), "StartPointUserPreferences-" + System.Guid.NewGuid() + ".xml");
            try
            {
                UserPreferences.InitializeDOM(path);
                foreach (string name in new[] { "a", "b", "c", "d" })
                {
                    SPDefaultFileInfo info = new SPDefaultFileInfo();
                    info["Filename"] = "http://server/" + name + "/plan.dgn";
                    info["Filter"] = "*.dgn";
                    UserPreferences.SetDialogUserPreference(-101, 7, "Open", eFileScope.SharePoint, info);
                }

                // Newest first; the unchanged filter is kept once.
                SPDefaultFileInfo read = UserPreferences.GetDialogUserPreference(-101, 7, eFileScope.SharePoint);
                Assert.Equal(new[] { "c", "b", "a" }, new[] { 0, 1, 2 }.Select(i => read[eSavedHistory.Filename, i].Split('/')[3]));
                Assert.Equal(new[] { "*.dgn", null }, new[] { 0, 1 }.Select(i => read[eSavedHistory.Filter, i]));
                Assert.Equal(new[] { "http://server/c/", "http://server/b/", "http://server/a/" }, new[] { 0, 1, 2 }.Select(i => read[eSavedHistory.Directory, i]));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
