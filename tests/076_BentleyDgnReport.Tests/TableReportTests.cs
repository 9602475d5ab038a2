using System.Collections.Generic;
using System.Linq;
using Bentley.DgnReport;
using Bentley.EC.Persistence.Query;
using Bentley.EC.ReportingServices;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.CadInputQueue;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Interop.MicroStationDGN;
using Element = Bentley.Internal.MicroStation.Elements.Element;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace DgnReport.Tests
{
    public class TableReportTests
    {
        /// <summary>A report as the reporting framework hands it over: its instance, name and query.</summary>
        private class Report : IECReport
        {
            public IECInstance Instance { get; set; }
            public string Name { get; set; }
            public string DisplayLabel { get { return Name; } }
            public ECQuery Query { get; set; }
        }

        /// <summary>The report's query rows become a grid table (with the item column) placed at the data point.</summary>
        [Fact]
        public void GeneratedReportPlacesAGridTableOfTheQueryRows ()
        {
            ECSchema schema = new ECSchema ("Doors", 1, 0, "d");
            ECClass door = new ECClass ("Door");
            door.Add (new ECProperty ("Mark", Bentley.ECObjects.ECObjects.StringType));
            door.Add (new ECProperty ("Width", Bentley.ECObjects.ECObjects.DoubleType));
            door.Schema = schema;
            schema.AddClass (door);
            ModelReference model = ModelReference.Active = new ModelReference ("Plan");
            foreach (string mark in new[] { "D1", "D2" })
            {
                IECInstance instance = door.CreateInstance ();
                instance["Mark"].StringValue = mark;
                model.ECInstances.Add (instance);
            }
            ECReportServer.Instance.Connection = RepositoryConnectionServiceFactory.GetService ().Open (SessionManager.CreateSession (), "Bentley.DGNECPlugin", "", null, null);

            DgnReportTemplateFactory factory = new DgnReportTemplateFactory ();
            IECInstance settings = factory.ReportTemplateClass.CreateInstance ();
            foreach (string flag in new[] { "USE_CELL_TAG", "IS_HORIZONTAL", "WRAP_TEXT" })
                settings[flag].NativeValue = false;
            settings["SHOW_ITEM_NUMBER"].NativeValue = true;
            settings["ADJUST_COLUMN_WIDTH"].NativeValue = true;
            settings["NULL_CHARACTER"].StringValue = "-";
            settings["CELL_HEIGHT"].DoubleValue = 2.0;
            IECReportTemplate template = factory.GetReportTemplateFromInstance (settings);
            Report report = new Report { Instance = door.CreateInstance (), Name = "Door schedule", Query = new ECQuery (door) };

            factory.GenerateReport (ECReportServer.Instance.Connection, null, report, template, null);
            CadInput.SendDataPoint (new DPoint3d (0, 0, 0), 1);

            string[] texts = model.Elements.Where (e => e.Type == Element.ElementType.TEXT).Select (e => e.Text).ToArray ();
            Assert.Equal (new[] { "Door schedule", "Item #", "Mark", "Width", "1", "D1", "-", "2", "D2", "-" }, texts);
            Assert.False (PlacementCommand.IsActive);
        }

        private class OtherTemplate : IECReportTemplate
        {
            public IECInstance Instance { get { return null; } }
        }

        /// <summary>A template of another factory, or an instance of another class, is refused before anything is built.</summary>
        [Fact]
        public void TemplatesOfOtherKindsAreRefused ()
        {
            DgnReportTemplateFactory factory = new DgnReportTemplateFactory ();
            Assert.Throws<Bentley.Exceptions.ProgrammerException> (() => factory.GenerateReport (null, null, new Report (), new OtherTemplate (), null));
            Assert.Throws<System.ArgumentNullException> (() => factory.GenerateReport (null, null, new Report (), null, null));
            Assert.Throws<Bentley.Exceptions.ProgrammerException> (() => factory.GetReportTemplateFromInstance (new ECClass ("Other").CreateInstance ()));
        }

        /// <summary>Without a report nothing is drawn and the call returns.</summary>
        [Fact]
        public void GeneratingWithoutAReportDrawsNothing ()
        {
            DgnReportTemplateFactory factory = new DgnReportTemplateFactory ();
            ModelReference model = ModelReference.Active = new ModelReference ("Empty");
            factory.GenerateReport (null, null, null, factory.GetReportTemplateFromInstance (factory.ReportTemplateClass.CreateInstance ()), null);
            Assert.Empty (model.Elements);
        }

        /// <summary>A template edited in its form (OK pressed) keeps the values; the cell picker lists a library's cells
        /// and draws one to a file, and the attached library is put back afterwards.</summary>
        [Fact]
        public void TemplateEditedInItsFormAndCellsOfALibraryListedAndDrawn ()
        {
            DgnReportTemplateFactory factory = new DgnReportTemplateFactory ();
            IECInstance settings = factory.ReportTemplateClass.CreateInstance ();
            settings["CELL_HEIGHT"].DoubleValue = 3.5;
            System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 300 };
            ok.Tick += (sender, e) =>
            {
                ok.Stop ();
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                    if (form.AcceptButton != null)
                    {
                        form.AcceptButton.PerformClick ();
                        return;
                    }
            };
            ok.Start ();
            IECReportTemplate edited = factory.EditTemplate (factory.GetReportTemplateFromInstance (settings));
            Assert.Equal (3.5, edited.Instance["CELL_HEIGHT"].DoubleValue);

            string path = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "report-cells.cel");
            CellLibrary library = new CellLibrary (path);
            library.AddCell ("Door");
            library.AddCell ("Window");
            string[] names;
            Assert.True (CellLibraryManager.GetCellNames (out names, path));
            Assert.Equal (new[] { "Door", "Window" }, names);
            Assert.False (new ApplicationClass ().IsCellLibraryAttached);
            Assert.False (CellLibraryManager.GetCellNames (out names, path + ".missing"));
            Assert.Null (names);
            Assert.False (CellLibraryManager.GeneratePreview ("Stair", path, path + ".png", 32, 32, true));
        }
    }
}
