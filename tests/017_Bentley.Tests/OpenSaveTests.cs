using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.StartPoint;
using Xunit;

namespace StartPoint.Tests
{
    public class OpenSaveTests : IDisposable
    {
        private readonly StringWriter m_output = new StringWriter();
        private readonly TextWriter m_console = Console.Out;
        private readonly string m_library = Path.Combine(Path.GetTempPath(), "sp-opensave-" + Guid.NewGuid().ToString("N"));

        public OpenSaveTests()
        {
            if (!HostSession.IsAddInLoaded("StartPoint"))
                HostSession.LoadAddIn(typeof(Controller).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(m_library, "Drawings"));
            File.WriteAllText(Path.Combine(m_library, "Drawings", "plan.dgn"), "first");
            StartPointUstationHooks.CurrentRepositoryConnection = null;
            MSSession.IntegratedMode = eIntegratedMode.LocalFileSystem;
            Console.SetOut(m_output);
        }

        public void Dispose()
        {
            Console.SetOut(m_console);
            if (MSSession.InIntegratedMode())
                MSSession.ToggleIntegratedMode();
            MSSession.DesignFilesList.Clear();
            Directory.Delete(m_library, true);
        }

        [Fact]
        public void HostOpensTheCheckedOutLocalCopyOfALibraryDocumentAndSaveOrSaveAsPutsItBack()
        {
            // Behind the licence check: connected, integrated mode switched on by its keyin.
            StartPointUstationHooks.Login(m_library);
            HostSession.ProcessKeyin("startpoint integration");
            string serverFilename = m_library + "/Drawings/plan.dgn";

            Assert.True(HostSession.ProcessKeyin("rd=" + serverFilename));

            SPManagedDocument document = StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument;
            Assert.NotNull(document);
            Assert.Equal(serverFilename, document.ServerFilename);
            Assert.Equal(document.LocalFilename, Session.Instance.GetActiveFileName(), StringComparer.OrdinalIgnoreCase);
            Assert.NotEqual(Path.GetFullPath(serverFilename), Session.Instance.GetActiveFileName());
            Assert.True(document.IsCheckedOutToCurrentUser());
            Assert.Equal("first", File.ReadAllText(document.LocalFilename));

            File.WriteAllText(document.LocalFilename, "second");
            Assert.True(HostSession.ProcessKeyin("filedesign"));
            Assert.Equal("second", File.ReadAllText(Path.Combine(m_library, "Drawings", "plan.dgn")));

            // Save as: the library's create dialog opens in the document's folder; a new name there is uploaded.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && "Title_File_SaveAs" == f.Text);
                    if (null == form)
                        return;
                    timer.Stop();
                    form.Controls.OfType<TextBox>().Single().Text = "copy.dgn";
                    form.AcceptButton.PerformClick();
                };
                timer.Start();
                Assert.True(HostSession.ProcessKeyin("saveas"));
            }
            SPManagedDocument copy = StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument;
            Assert.Equal(m_library + "/Drawings/copy.dgn", copy.ServerFilename);
            Assert.Equal(copy.LocalFilename, Session.Instance.GetActiveFileName(), StringComparer.OrdinalIgnoreCase);
            Assert.Equal("second", File.ReadAllText(Path.Combine(m_library, "Drawings", "copy.dgn")));

            // A plain file is opened as it is: no library document is active.
            string plain = Path.Combine(m_library, "plain.dgn");
            File.WriteAllText(plain, "plain");
            MSSession.ToggleIntegratedMode();
            Assert.True(HostSession.ProcessKeyin("rd=" + plain));
            Assert.Equal(plain, Session.Instance.GetActiveFileName());
            Assert.Null(global::Module1.GetActiveManagedDocument());
            Assert.DoesNotContain("Exception", m_output.ToString());
        }

        [Fact]
        public void ReopeningADocumentWhoseLocalCopyChangedAsksAndKeepsTheLocalCopy()
        {
            StartPointUstationHooks.Login(m_library);
            HostSession.ProcessKeyin("startpoint integration");
            File.WriteAllText(Path.Combine(m_library, "Drawings", "road.dgn"), "road");
            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/plan.dgn"));
            string localFile = StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument.LocalFilename;
            File.WriteAllText(localFile, "edited");
            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/road.dgn"));

            // The conflict dialog's default answer keeps the local copy.
            int asked = 0;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.OfType<Bentley.EC.Controls.ConflictHandlingForm>().FirstOrDefault(f => f.Visible);
                    if (null == form)
                        return;
                    asked++;
                    form.AcceptButton.PerformClick();
                };
                timer.Start();
                Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/plan.dgn"));
            }

            Assert.Equal(1, asked);
            SPManagedDocument document = StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument;
            Assert.Equal(localFile, Session.Instance.GetActiveFileName(), StringComparer.OrdinalIgnoreCase);
            Assert.Equal("edited", File.ReadAllText(localFile));
            Assert.True(document.IsCheckedOutToCurrentUser());
        }

        [Fact]
        public void ReferenceAttachFetchesALibraryDocumentsCopyWithoutCheckingItOutAndTellsTheHook()
        {
            StartPointUstationHooks.Login(m_library);
            HostSession.ProcessKeyin("startpoint integration");
            File.WriteAllText(Path.Combine(m_library, "Drawings", "site.dgn"), "site");
            Log.DisplayConsoleMessages();
            try
            {
                Assert.True(HostSession.ProcessKeyin("reference attach " + m_library + "/Drawings/site.dgn"));
            }
            finally
            {
                Log.DisplayConsoleMessages();
            }

            ModelReference reference = ModelReference.Active.References.Last();
            ModelReference.Active.DetachReference(reference);
            SPManagedDocument document = MSSession.GetSPManagedDocumentFromList(reference.Name.ToLower());
            Assert.NotNull(document);
            Assert.Equal(m_library + "/Drawings/site.dgn", document.ServerFilename);
            Assert.NotEqual(Path.GetFullPath(document.ServerFilename), reference.Name);
            Assert.Equal("site", File.ReadAllText(reference.Name));
            Assert.False(document.IsCheckedOutToCurrentUser());
            Assert.Contains("cause::SYSTEM_REFATTACHED_NEW", m_output.ToString());
        }
    }
}
