using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.StartPoint;
using Xunit;

namespace StartPoint.Tests
{
    public class SessionJobTests : IDisposable
    {
        private readonly StringWriter m_output = new StringWriter();
        private readonly TextWriter m_console = Console.Out;
        private readonly string m_library = Path.Combine(Path.GetTempPath(), "sp-session-" + Guid.NewGuid().ToString("N"));

        public SessionJobTests()
        {
            if (!HostSession.IsAddInLoaded("StartPoint"))
                HostSession.LoadAddIn(typeof(Controller).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(m_library, "Drawings"));
            File.WriteAllText(Path.Combine(m_library, "Drawings", "plan.dgn"), "design");
            StartPointUstationHooks.CurrentRepositoryConnection = null;
            Console.SetOut(m_output);
        }

        public void Dispose()
        {
            Console.SetOut(m_console);
            MSSession.DesignFilesList.Clear();
            Directory.Delete(m_library, true);
        }

        private SPManagedDocument CheckOut(string relativePath)
        {
            StartPointUstationHooks.Login(m_library);
            SPManagedDocument document = new SPManagedDocument();
            document.ServerFilename = m_library + "/" + relativePath;
            Assert.Equal(0, document.Fetch(MSDocumentFetchMode.Open, 0));
            return document;
        }

        [Fact]
        public void WorkspaceDialogOpensOnlyForAnInvalidEntryAndKeepsWhatIsChosen()
        {
            int shown = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    SelectWorkspaceDialog form = Application.OpenForms.OfType<SelectWorkspaceDialog>().FirstOrDefault(f => f.Visible);
                    if (null == form)
                        return;
                    shown++;
                    form.userComboBox.Text = "drafter";
                    form.projectComboBox.Text = "bridge";
                    form.DialogResult = DialogResult.OK;
                };
                timer.Start();
                // The keyin's workspace holds a valid entry: nothing to ask.
                Assert.True(HostSession.ProcessKeyin("startpoint workspaceset"));
                Assert.Equal(0, shown);

                MSWorkspace workspace = new MSWorkspace("ustation", "user", "project", "default");
                workspace.ValidEntryIsFound = false;
                workspace.ShowDialogIfNeeded();
                Assert.Equal(1, shown);
                Assert.Equal("drafter", workspace.User);
                Assert.Equal("bridge", workspace.Project);
                Assert.Equal("default", workspace.Interface);
            }
        }

        [Fact]
        public void RedlineCopyOutTurnsRedlinesOnForTheActiveDocumentUntilCleaned()
        {
            File.WriteAllText(Path.Combine(m_library, "Drawings", "plan.rdl"), "redline");
            SPManagedDocument document = CheckOut("Drawings/plan.dgn");
            MSSession.AddSPManagedDocumentToList(document);
            Assert.True(HostSession.ProcessKeyin("rd=" + document.LocalFilename));

            // The candidates are fetched in RefreshOnSave mode, which the document's Fetch does not map to
            // any fetch option: the copy is refused and nothing but the flag changes.
            StartPointUstationHooks.RedfilesCopyOut();
            Assert.True(MSSession.RedfileOn);
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(document.LocalFilename), "plan.rdl")));

            StartPointUstationHooks.RedfilesClean();
            Assert.False(MSSession.RedfileOn);
        }

        [Fact]
        public unsafe void PrintToFilePostUploadsTheTemporaryPrintDocumentSetThroughItsProperty()
        {
            StartPointUstationHooks.Login(m_library);
            string printed = Path.Combine(m_library, "plan.plt");
            File.WriteAllText(printed, "plot");
            SPManagedDocument document = new SPManagedDocument();
            document.ECDirNode = ECOMProvider.GetNodeByMoniker(m_library + "/Drawings");
            document.LocalFilename = printed;
            document.DocumentCreateState = MSDocumentState.NonEC;
            StartPointUstationHooks.TempPrintSPManagedDocument = document;

            Assert.Equal(0, StartPointUstationHooks.MSPrintToFilePost(0, null));
            Assert.Equal("plot", File.ReadAllText(Path.Combine(m_library, "Drawings", "plan.plt")));
            Assert.Null(StartPointUstationHooks.TempPrintSPManagedDocument);
        }

        [Fact]
        public void DownloadPerformanceTestStampsTheCheckOutOfItsFile()
        {
            string logDirectory = Path.Combine(m_library, "perf");
            Directory.CreateDirectory(logDirectory);
            PerfTestLogFile.Directory = logDirectory;
            HostSession.DefineConfigurationVariable("_SP_DOWNLOAD_PERFTEST", "1");
            try
            {
                PerfTestLogFile.Initialize();
                string serverFilename = m_library + "/Drawings/plan.dgn";
                Assert.True(PerfTestLogFile.StartDownloadTest(serverFilename));
                CheckOut("Drawings/plan.dgn");
                Assert.False(PerfTestLogFile.AddDownloadTimeStamp(m_library + "/Drawings/other.dgn", "beginCheckout"));
                Assert.True(PerfTestLogFile.StopDownloadTest(serverFilename));
                Assert.False(PerfTestLogFile.StartUploadTest(serverFilename));
            }
            finally
            {
                HostSession.DefineConfigurationVariable("_SP_DOWNLOAD_PERFTEST", null);
                PerfTestLogFile.Initialize();
            }

            XmlDocument log = new XmlDocument();
            log.Load(Path.Combine(logDirectory, "StartPointPerformanceTest.xml"));
            XmlElement test = (XmlElement)log.SelectSingleNode("/PerformanceTests/DownloadTests/DownloadTest");
            Assert.Equal(m_library + "/Drawings/plan.dgn", test.GetAttribute("filename"));
            foreach (string stamp in new[] { "start", "beginCheckout", "endCheckout", "stop", "interval" })
                Assert.NotEqual("", test.GetAttribute(stamp));
            Assert.Null(log.SelectSingleNode("/PerformanceTests/UploadTests/UploadTest"));
        }
    }
}
