using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The communication wizard's reading of the collectors' files, through the host's keyin.</summary>
    public class CommunicationTests
    {
        [Fact]
        public void CommunicationWizardReadsTheEnglishMonthOfASdrJobsDate ()
        {
            TopoGraphSession.OpenNewModel ();
            string surveyPath = AppCfg.Instance.SurveyPath;
            AppCfg.Instance.SurveyPath = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (AppCfg.Instance.SurveyPath);
            // An SDR33 header dated 12 May 2026 (a month whose English name is not the Portuguese one), then the job.
            File.WriteAllLines (Path.Combine (AppCfg.Instance.SurveyPath, "JOB1.SDR"), new[]
            {
                "00NMSDR33 V04-04.02     12-MAY-26 10:00 11",
                "10NMSURVEY1",
            });
            Exception fault = null;
            string name = null;
            DateTime date = DateTime.MinValue;
            TopoGraphSession.AnswerDialog ("DlgCommunicationWizard", delegate (Form f)
            {
                try
                {
                    TopoGraphSession.Find<ListBox> (f, "listBoxManufacturer").SelectedItem = "Sokkia";
                    TopoGraphSession.Find<ListBox> (f, "listBoxModel").SelectedIndex = 0;
                    TopoGraphSession.Find<ListBox> (f, "listBoxOperation").SelectedIndex = 2;
                    ((IButtonControl)TopoGraphSession.Find<Control> (f, "buttonNext")).PerformClick ();
                    // Picking the file reads its job: name and date.
                    TopoGraphSession.Find<ListView> (f, "listViewDataFile").Items.Cast<ListViewItem> ().Single (i => i.Text == "JOB1.SDR").Selected = true;
                    name = TopoGraphSession.Find<Control> (f, "editDocName").Text;
                    date = TopoGraphSession.Find<DateTimePicker> (f, "calendarDate").Value;
                }
                catch (Exception e)
                {
                    fault = e;
                }
            }, DialogResult.Cancel, "tg communication");
            AppCfg.Instance.SurveyPath = surveyPath;
            Assert.Null (fault);
            Assert.Equal ("SURVEY1", name);
            Assert.Equal (new DateTime (2026, 5, 12), date.Date);
        }
    }
}
