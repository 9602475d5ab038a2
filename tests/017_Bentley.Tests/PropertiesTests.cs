using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.StartPoint;
using Xunit;

namespace StartPoint.Tests
{
    public class PropertiesTests : IDisposable
    {
        private readonly StringWriter m_output = new StringWriter();
        private readonly TextWriter m_console = Console.Out;
        private readonly string m_library = Path.Combine(Path.GetTempPath(), "sp-properties-" + Guid.NewGuid().ToString("N"));

        public PropertiesTests()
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
            DocumentPropertiesDialog.Get().DoCloseIfOpen();
            if (MSSession.InIntegratedMode())
                MSSession.ToggleIntegratedMode();
            MSSession.DesignFilesList.Clear();
            Directory.Delete(m_library, true);
        }

        [Fact]
        public void PropertiesShowTheActiveLibraryDocument()
        {
            StartPointUstationHooks.Login(m_library);
            HostSession.ProcessKeyin("startpoint integration");
            SPManagedDocument document = new SPManagedDocument();
            document.ServerFilename = m_library + "/Drawings/plan.dgn";
            Assert.Equal(0, document.Fetch(MSDocumentFetchMode.Open, 0));
            MSSession.AddSPManagedDocumentToList(document);
            Assert.True(HostSession.ProcessKeyin("rd=" + document.LocalFilename));
            Assert.Same(document, StartPointUstationHooks.CurrentMSSession.ActiveSPManagedDocument);

            Assert.True(HostSession.ProcessKeyin("startpoint properties"));
            Form panel = Application.OpenForms.Cast<Form>().Single(f => f.Visible && "FORM_NAME_Document_Properties" == f.Text);
            Bentley.ECObjects.UI.ECPropertyPane pane = Assert.Single(Controls(panel).OfType<Bentley.ECObjects.UI.ECPropertyPane>());
            // The pane shows the document's library properties, through the document enabler the host asks.
            System.Collections.Generic.Dictionary<string, string> shown = pane.ShownValues.ToDictionary(v => v.Property.DisplayLabel, v => v.StringValue);
            Assert.Equal("plan.dgn", shown["Name"]);
            Assert.Equal("plan", shown["Title"]);
            Assert.Equal(document.ServerFilename, shown["FileRef"]);
            Assert.DoesNotContain("Exception", m_output.ToString());
        }

        [Fact]
        public void AnUpdatedTitleIsKeptByTheLibrary()
        {
            File.WriteAllText(Path.Combine(m_library, "Drawings", "road.dgn"), "road");
            StartPointUstationHooks.Login(m_library);
            HostSession.ProcessKeyin("startpoint integration");
            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/plan.dgn"));
            Assert.True(HostSession.ProcessKeyin("startpoint properties"));
            Form panel = Application.OpenForms.Cast<Form>().Single(f => f.Visible && "FORM_NAME_Document_Properties" == f.Text);
            PropertyGrid grid = Controls(panel).OfType<PropertyGrid>().Single();
            System.ComponentModel.TypeDescriptor.GetProperties(grid.SelectedObject)["Title"].SetValue(grid.SelectedObject, "Plan-North");
            Controls(panel).OfType<Button>().Single(b => "Update" == b.Text).PerformClick();

            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/road.dgn"));
            Assert.True(HostSession.ProcessKeyin("rd=" + m_library + "/Drawings/plan.dgn"));
            Assert.True(HostSession.ProcessKeyin("startpoint properties"));
            panel = Application.OpenForms.Cast<Form>().Single(f => f.Visible && "FORM_NAME_Document_Properties" == f.Text);
            Bentley.ECObjects.UI.ECPropertyPane pane = Controls(panel).OfType<Bentley.ECObjects.UI.ECPropertyPane>().Single();
            Assert.Equal("Plan-North", pane.ShownValues.Single(v => "Title" == v.Property.DisplayLabel).StringValue);
        }

        private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Controls(child))
                    yield return grandChild;
            }
        }
    }
}
