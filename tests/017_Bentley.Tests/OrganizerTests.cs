using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.StartPoint;
using Xunit;

namespace StartPoint.Tests
{
    public class OrganizerTests : IDisposable
    {
        private readonly StringWriter m_output = new StringWriter();
        private readonly TextWriter m_console = Console.Out;
        private readonly string m_library = Path.Combine(Path.GetTempPath(), "sp-organizer-" + Guid.NewGuid().ToString("N"));

        public OrganizerTests()
        {
            if (!HostSession.IsAddInLoaded("StartPoint"))
                HostSession.LoadAddIn(typeof(Controller).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(m_library, "Drawings"));
            File.WriteAllText(Path.Combine(m_library, "Drawings", "plan.dgn"), "first");
            StartPointUstationHooks.CurrentRepositoryConnection = null;
            Console.SetOut(m_output);
        }

        public void Dispose()
        {
            Console.SetOut(m_console);
            MSSession.DesignFilesList.Clear();
            MSSession.SelectedFilesList = null;
            Directory.Delete(m_library, true);
        }

        [Fact]
        public void WithoutAConnectionTheOrganizerSaysTheLibraryIsUnreachable()
        {
            Assert.True(HostSession.ProcessKeyin("startpoint sessionfilemanager"));
            Assert.Contains("General_TargetDestinationUnreachable", m_output.ToString());
            Assert.DoesNotContain("Exception", m_output.ToString());
        }

        [Fact]
        public void OrganizerUpdatesTheServerCopyOfACheckedOutSessionDocument()
        {
            SPManagedDocument document = CheckOutAndEdit();
            Assert.Equal(new[] { document.ServerFilename }, Organize("updatesvrcpyBtn", "ApplyBtn"));
            Assert.Equal("second", File.ReadAllText(Path.Combine(m_library, "Drawings", "plan.dgn")));
            Assert.True(document.IsCheckedOutToCurrentUser());
        }

        [Fact]
        public void OrganizerChecksInADocumentThatIsNotActive()
        {
            SPManagedDocument document = CheckOutAndEdit();
            Organize("checkinBtn", "ApplyBtn");
            Assert.Equal("second", File.ReadAllText(Path.Combine(m_library, "Drawings", "plan.dgn")));
            Assert.False(document.IsCheckedOutToCurrentUser());
        }

        [Fact]
        public void UndoCheckOutChosenWithOkIsDoneAsTheAddInUnloads()
        {
            SPManagedDocument document = CheckOutAndEdit();
            Organize("undocheckoutBtn", "OKBtn");
            Assert.True(HostSession.ProcessKeyin("mdl unload StartPoint"));
            Assert.Equal("first", File.ReadAllText(Path.Combine(m_library, "Drawings", "plan.dgn")));
            Assert.False(File.Exists(document.LocalFilename));
            Assert.False(document.IsCheckedOutToCurrentUser());
        }

        [Fact]
        public void ApplyLeavesTheOpenDocumentCheckedOutThoughItsRowIsClicked()
        {
            SPManagedDocument road = CheckOutAndEdit();
            MSSession.IntegratedMode = eIntegratedMode.LocalFileSystem;
            HostSession.ProcessKeyin("startpoint integration");
            File.WriteAllText(Path.Combine(m_library, "Drawings", "kerb.dgn"), "first");
            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/kerb.dgn"));
            SPManagedDocument open = StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument;
            Organize("checkinBtn", "ApplyBtn");
            MSSession.ToggleIntegratedMode();
            Assert.False(road.IsCheckedOutToCurrentUser());
            Assert.True(open.IsCheckedOutToCurrentUser());
        }

        [Fact]
        public void SelectAllTicksEveryRowButTheOpenDocumentListedFirst()
        {
            StartPointUstationHooks.Login(m_library);
            MSSession.IntegratedMode = eIntegratedMode.LocalFileSystem;
            HostSession.ProcessKeyin("startpoint integration");
            File.WriteAllText(Path.Combine(m_library, "Drawings", "kerb.dgn"), "first");
            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/plan.dgn"));
            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/kerb.dgn"));
            SPManagedDocument kerb = StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument;
            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/plan.dgn"));
            SPManagedDocument open = StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument;
            Assert.Equal(open.ServerFilename, Organize("checkinBtn", "ApplyBtn", true)[0]);
            MSSession.ToggleIntegratedMode();
            Assert.False(kerb.IsCheckedOutToCurrentUser());
            Assert.True(open.IsCheckedOutToCurrentUser());
        }

        private SPManagedDocument CheckOutAndEdit()
        {
            StartPointUstationHooks.Login(m_library);
            SPManagedDocument document = new SPManagedDocument();
            document.ServerFilename = m_library + "/Drawings/plan.dgn";
            Assert.Equal(0, document.Fetch(Bentley.Internal.MicroStation.MSDocumentFetchMode.Open, 0));
            MSSession.AddSPManagedDocumentToList(document);
            File.WriteAllText(document.LocalFilename, "second");
            return document;
        }

        /// <summary>Opens the organizer, picks the option, checks each of the library's files and clicks the button
        /// (Cancel closes it after Apply); with selectAll, unchecks them and clicks the list header instead; the files listed.</summary>
        private static string[] Organize(string option, string button, bool selectAll = false)
        {
            string[] listed = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.OfType<OrganizerDialog2007>().FirstOrDefault(f => f.Visible);
                    if (null == form)
                        return;
                    timer.Stop();
                    TreeView tree = (TreeView)form.Controls.Find("treeView1", true)[0];
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    ((RadioButton)form.Controls.Find(option, true)[0]).Checked = true;
                    ListView list = (ListView)form.Controls.Find("listView1", true)[0];
                    listed = list.Items.Cast<ListViewItem>().Select(i => ((SPManagedDocument)i.Tag).ServerFilename).ToArray();
                    foreach (ListViewItem item in list.Items)
                    {
                        item.Checked = false;
                        item.Checked = !selectAll;
                    }
                    if (selectAll)
                        typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new ColumnClickEventArgs(0) });
                    ((Button)form.Controls.Find(button, true)[0]).PerformClick();
                    if ("ApplyBtn" == button)
                        ((Button)form.Controls.Find("CancelBtn", true)[0]).PerformClick();
                };
                timer.Start();
                Assert.True(HostSession.ProcessKeyin("startpoint sessionfilemanager"));
            }
            return listed;
        }
    }
}
