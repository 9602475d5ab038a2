using System.Windows.Forms;
using CPGraphic.Document.Settings;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The report settings: the keyins through the host, and the rules they rest on.</summary>
    public class ReportTests
    {
        [Fact]
        public void ReportSettingsAreChangedOnlyByApplyAndOnlyWhereAsked ()
        {
            LotTests.OpenNewDrawing ();
            bool landscape = AppCfg.Instance.AppSettings.ReportingSettings.IsLandscape;

            // Cancelled: the settings stay as they were.
            TopoGraphSession.Answer ("DlgReportingDefinition", f => TopoGraphSession.Find<RadioButton> (f, "radioLandscape").Checked = !landscape,
                DialogResult.Cancel, () => TopoGraphSession.Keyins ("tg appreportsettings"));
            Assert.Equal (landscape, AppCfg.Instance.AppSettings.ReportingSettings.IsLandscape);

            // Applied: the orientation chosen is kept in the application settings.
            TopoGraphSession.Answer ("DlgReportingDefinition", delegate (Form f)
            {
                TopoGraphSession.Find<RadioButton> (f, landscape ? "radioPortrait" : "radioLandscape").Checked = true;
                TopoGraphSession.Find<Button> (f, "btApply").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg appreportsettings"));
            CPReportingSettings settings = AppCfg.Instance.AppSettings.ReportingSettings;
            Assert.Equal (!landscape, settings.IsLandscape);
            Assert.Same (AppCfg.Instance.AppSettings, settings.Parent);

            // The project's settings are changed by theirs, the application's stay.
            CPReportingSettings project = AppCfg.Instance.CurrentProjectDoc.Settings.ReportingSettings;
            bool projectLandscape = project.IsLandscape;
            TopoGraphSession.Answer ("DlgReportingDefinition", delegate (Form f)
            {
                TopoGraphSession.Find<RadioButton> (f, projectLandscape ? "radioPortrait" : "radioLandscape").Checked = true;
                TopoGraphSession.Find<Button> (f, "btApply").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg projreportsettings"));
            Assert.Equal (!projectLandscape, project.IsLandscape);
            Assert.Equal (!landscape, AppCfg.Instance.AppSettings.ReportingSettings.IsLandscape);
        }
    }
}
