using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CPGraphic.Document;
using TortaTix.Surveying;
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

        /// <summary>
        /// Formats the file (these lines, CRLF ends) of the survey folder with the wizard as a user does: the maker, its
        /// first model, the operation, the file, an instrument, Next. A received file (listed as reception lists it) is
        /// added to the list first. Message boxes are answered OK and their texts kept in messages. Returns the field
        /// book of that name the project got (null: none), and the step's fault.
        /// </summary>
        private static CPGraphDocSurveyFieldBook FormatFieldBook (string maker, int operation, string file, bool received, string[] lines, string bookName, List<string> messages, out Exception fault)
        {
            TopoGraphSession.OpenNewModel ();
            string surveyPath = AppCfg.Instance.SurveyPath;
            AppCfg.Instance.SurveyPath = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (AppCfg.Instance.SurveyPath);
            File.WriteAllText (Path.Combine (AppCfg.Instance.SurveyPath, file), string.Join ("\r\n", lines) + "\r\n");
            Exception error = null;
            List<Form> answered = new List<Form> ();
            using (Timer boxes = new Timer ())
            {
                boxes.Interval = 100;
                boxes.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form> ().Where (f => f.Visible && f.GetType ().Name == "MessageBoxForm" && !answered.Contains (f)).ToArray ())
                    {
                        answered.Add (box);
                        messages.Add (TopoGraphSession.MessageText (box));
                        box.DialogResult = DialogResult.OK;
                    }
                };
                boxes.Start ();
                TopoGraphSession.AnswerDialog ("DlgCommunicationWizard", delegate (Form f)
                {
                    try
                    {
                        TopoGraphSession.Find<ListBox> (f, "listBoxManufacturer").SelectedItem = maker;
                        TopoGraphSession.Find<ListBox> (f, "listBoxModel").SelectedIndex = 0;
                        TopoGraphSession.Find<ListBox> (f, "listBoxOperation").SelectedIndex = operation;
                        ((IButtonControl)TopoGraphSession.Find<Control> (f, "buttonNext")).PerformClick ();
                        ListView files = TopoGraphSession.Find<ListView> (f, "listViewDataFile");
                        if (received)
                            files.Items.Add (file);
                        files.Items.Cast<ListViewItem> ().Single (i => i.Text == file).Selected = true;
                        TopoGraphSession.Find<Control> (f, "comboBoxEquipment").Text = "TS1";
                        ((IButtonControl)TopoGraphSession.Find<Control> (f, "buttonNext")).PerformClick ();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                }, DialogResult.Cancel, "tg communication");
            }
            AppCfg.Instance.SurveyPath = surveyPath;
            fault = error;
            CPProjectDoc project = AppCfg.Instance.CurrentProjectDoc;
            CPDocumentInfo info = project.Content.Get (DocInfoType.Fieldbook).SingleOrDefault (d => d.Name == bookName);
            if (null == info)
                return null;
            CPGraphDocSurveyFieldBook book = (CPGraphDocSurveyFieldBook)project.CreateGraphDoc (GraphDocType.SurveyingFieldBook, "", "");
            book.LoadFromMemory (project.ReadDataFromProjectModel (info.GraphDocFileID));
            return book;
        }

        [Fact]
        public void CommunicationWizardFormatsAReceivedLeicaTextFileIntoAFieldBook ()
        {
            // A Leica text listing (as a collector library writes it on reception): header, a station with its
            // backsight and one reading (point, face, code, Hz, V, slope distance, ppm, target height).
            List<string> messages = new List<string> ();
            Exception fault;
            CPGraphDocSurveyFieldBook book = FormatFieldBook ("Leica", 2, "JOB1.TXT", true, new[]
            {
                "Job : JOB1\tOperator : OP1",
                "Date : 2026.05.12",
                "Temp °C : 20\tPress : 1013",
                "Station   : ST1\tN : 1000.000\tE : 2000.000\tH : 100.000\thi : 1.500",
                "Backsight : ST2\tN : 1100.000\tE : 2000.000\tH : 100.000\t-\tHz : 0.00000",
                "Point ID\tFace\tCode\tHz\tV\tSD\tppm\tht",
                "P1\t1\t0\t45.00000\t90.00000\t10.000\t0\t1.600",
                "===",
            }, "JOB1", messages, out fault);
            // The converted job is kept, its reading with the angle it was measured at (degrees, minutes, seconds).
            Assert.Null (fault);
            Assert.Empty (messages);
            CPSurveySightedPointTS shot = book.SurveySessions.Single ().Stations.Single (s => s.Name == "ST1").SightedPoints.Cast<CPSurveySightedPointTS> ().Single (p => p.Name == "P1");
            Assert.Equal (Math.PI / 4, shot.DirectHorizontalAngle.Radian, 6);
        }

        /// <summary>A GSI16 word: index, four info characters, sign, the value padded with zeros to 16.</summary>
        private static string Gsi16 (string index, string value)
        {
            return index + "...." + "+" + value.PadLeft (16, '0');
        }

        [Fact]
        public void CommunicationWizardDropsASanding755rShotBeforeAnyStation ()
        {
            // A shot (point, Hz, V, slope distance, target and instrument heights), then a station and a shot from it.
            string[] shot = { "21", "4500000", "22", "9000000", "31", "10000", "87", "1600", "88", "1500" };
            Func<string, string> shotOf = name => Gsi16 ("11", name) + " " + string.Join (" ", Enumerable.Range (0, 5).Select (i => Gsi16 (shot[2 * i], shot[2 * i + 1])));
            List<string> messages = new List<string> ();
            Exception fault;
            CPGraphDocSurveyFieldBook book = FormatFieldBook ("Sanding", 2, "JOB1.GSI16", false, new[]
            {
                shotOf ("P1"),
                string.Join (" ", Gsi16 ("41", "OCUPAR"), Gsi16 ("42", "0"), Gsi16 ("43", "ST1"), Gsi16 ("44", "150"), Gsi16 ("84", "0"), Gsi16 ("85", "0"), Gsi16 ("86", "0"), Gsi16 ("88", "150")),
                shotOf ("P2"),
            }, "JOB1", messages, out fault);
            Assert.Null (fault);
            Assert.Empty (messages);
            Assert.Equal (new[] { "P2" }, book.SurveySessions.Single ().Stations.Single ().SightedPoints.Cast<CPSurveySightedPointTS> ().Select (p => p.Name));
        }

        /// <summary>A Trimble 3305 DR "For M5" record: sight type digit, code, station, point, then three labelled values in degrees and metres.</summary>
        private static string M5 (int address, char type, string station, string point, string label1, string value1, string label2, string value2, string label3, string value3)
        {
            return string.Format ("For M5|Adr {0:D5}|TI            {1}CODE{2,6}{3,6}|{4,-2} {5,14} m   |{6,-2} {7,14} DEG |{8,-2} {9,14} DEG |",
                address, type, station, point, label1, value1, label2, value2, label3, value3);
        }

        [Fact]
        public void CommunicationWizardFormatsTrimble3305DrShotsIntoAFieldBook ()
        {
            // Station ST1: a backsight (type 0) and a radiated shot (type 3), slope distance, Hz and V each.
            List<string> messages = new List<string> ();
            Exception fault;
            CPGraphDocSurveyFieldBook book = FormatFieldBook ("Trimble", 2, "JOB1.CZJ", false, new[]
            {
                M5 (1, '0', "ST1", "ST2", "SD", "100.000", "Hz", "0.0000", "V1", "90.0000"),
                M5 (2, '3', "ST1", "P1", "SD", "50.000", "Hz", "45.0000", "V1", "85.0000"),
                "END",
            }, "JOB1", messages, out fault);
            Assert.Null (fault);
            Assert.Empty (messages);
            CPSurveyStation station = book.SurveySessions.Single ().Stations.Single ();
            Assert.Equal ("ST1", station.Name);
            Assert.Equal (new[] { "ST2", "P1" }, station.SightedPoints.Cast<CPSurveySightedPointTS> ().Select (p => p.Name));
        }
    }
}
