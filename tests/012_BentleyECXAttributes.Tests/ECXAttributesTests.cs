using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECXAttributes;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Properties;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace ECXAttributes.Tests
{
    public class ECXAttributesTests : IDisposable
    {
        private static readonly object s_load = new object ();
        private readonly StringWriter m_output = new StringWriter ();
        private readonly TextWriter m_console = Console.Out;
        private readonly string m_folder = Path.Combine (Path.GetTempPath (), "ecxa-tests-" + Guid.NewGuid ().ToString ("N"));

        public ECXAttributesTests ()
        {
            lock (s_load)
                if (!HostSession.IsAddInLoaded ("ECXAttributesAddin"))
                    HostSession.LoadAddIn (typeof (ECXAttributesApp).Assembly.Location);
            ModelReference.Active = new ModelReference ("Test");
            Directory.CreateDirectory (m_folder);
            Console.SetOut (m_output);
        }

        public void Dispose ()
        {
            Console.SetOut (m_console);
            Directory.Delete (m_folder, true);
        }

        private static ECSchema MakeSchema (string name)
        {
            ECSchema schema = new ECSchema (name, 1, 0, "t");
            ECClass pipe = new ECClass ("Pipe");
            pipe.Add (new ECProperty ("Size", Bentley.ECObjects.ECObjects.StringType));
            schema.AddClass (pipe);
            return schema;
        }

        /// <summary>Presses the button of that text on the next message box.</summary>
        private static Timer Answer (string button)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form> ().FirstOrDefault (f => f.GetType ().Name == "MessageBoxForm");
                if (box == null)
                    return;
                timer.Stop ();
                box.Controls.OfType<Button> ().First (b => b.Text == button).PerformClick ();
            };
            timer.Start ();
            return timer;
        }

        [Fact]
        public void SchemaKeyinsListExportAndDeleteStoredSchemas ()
        {
            IntPtr cache = ModelReference.Active.Handle;
            Bentley.ECXAttributes.ECXAttributes.ImportSchema (cache, MakeSchema ("Plant"), true);
            Bentley.ECXAttributes.ECXAttributes.ImportSchema (cache, MakeSchema ("Road"), true);

            Assert.True (HostSession.ProcessKeyin ("ecxattributes schema list"));
            Assert.Contains ("Found_ Plant.01.00", m_output.ToString ());
            Assert.Contains ("Found_ Road.01.00", m_output.ToString ());

            HostSession.ProcessKeyin ("ecxattributes schema export Plant.01.00 " + m_folder);
            Assert.Equal (new[] { "Plant.01.00.ecschema.xml" }, Directory.GetFiles (m_folder).Select (Path.GetFileName).ToArray ());
            HostSession.ProcessKeyin ("ecxattributes schema export " + m_folder);
            Assert.Equal (2, Directory.GetFiles (m_folder).Length);
            HostSession.ProcessKeyin ("ecxattributes schema export Plant.01.00 " + Path.Combine (m_folder, "missing"));
            Assert.Contains ("does not exist", m_output.ToString ());

            using (Answer ("Cancel"))
                HostSession.ProcessKeyin ("ecxattributes schema delete Road.01.00");
            Assert.Equal (2, ModelReference.Active.XAttributes.Count);
            using (Answer ("OK"))
                HostSession.ProcessKeyin ("ecxattributes schema delete Road.01.00");
            Assert.Contains ("Deleted Road.01.00", m_output.ToString ());
            using (Answer ("OK"))
                HostSession.ProcessKeyin ("ecxattributes schema delete Road.01.00");
            Assert.Contains ("FailedToLoadSchema_ Road.01.00", m_output.ToString ());

            HostSession.ProcessKeyin ("ecxattributes schema delete");
            Assert.Contains ("SchemaDeleteUsage", m_output.ToString ());
        }

        [Fact]
        public void ListSaysSoWhenTheFileStoresNoSchema ()
        {
            HostSession.ProcessKeyin ("ecxattributes schema list");
            Assert.Contains ("FoundNoSchemas", m_output.ToString ());
        }

        [Fact]
        public void PropertyManagerGetsTheElementsStoredInstancesAndChangesAreWrittenBack ()
        {
            ECSchema schema = MakeSchema ("Plant");
            Bentley.ECXAttributes.ECXAttributes.ImportSchema (ModelReference.Active.Handle, schema, true);
            Element element = new Element (ModelReference.Active, Element.ElementType.LINE);
            IECInstance instance = schema["Pipe"].CreateInstance ();
            instance.InstanceId = "P1";
            instance["Size"].StringValue = "DN100";
            Bentley.ECXAttributes.ECXAttributes.WriteInstance (element, instance);

            ECInstanceList found = Bentley.Properties.PropertyManager.Instance.GetElementProperties (element, (Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory)(-1), false);
            IECInstance read = found.Cast<IECInstance> ().Single (i => i.ClassDefinition.Name == "Pipe");
            Assert.Equal ("DN100", read["Size"].StringValue);

            read["Size"].StringValue = "DN150";
            ECInstanceList again = Bentley.Properties.PropertyManager.Instance.GetElementProperties (element, (Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory)(-1), false);
            Assert.Equal ("DN150", again.Cast<IECInstance> ().Single (i => i.ClassDefinition.Name == "Pipe")["Size"].StringValue);
            Assert.Single (element.XAttributes);
        }

        private static IECInstance ReadPipe (Element element)
        {
            return Bentley.Properties.PropertyManager.Instance.GetElementProperties (element, (Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory)(-1), false)
                .Cast<IECInstance> ().Single (i => i.ClassDefinition.Name == "Pipe");
        }

        [Fact]
        public void AnInstanceWithoutIdEditedInThePaneReplacesTheStoredOne ()
        {
            ECSchema schema = MakeSchema ("Plant");
            Bentley.ECXAttributes.ECXAttributes.ImportSchema (ModelReference.Active.Handle, schema, true);
            Element element = new Element (ModelReference.Active, Element.ElementType.LINE);
            IECInstance instance = schema["Pipe"].CreateInstance ();
            instance["Size"].StringValue = "DN100";
            Bentley.ECXAttributes.ECXAttributes.WriteInstance (element, instance);

            ReadPipe (element)["Size"].StringValue = "DN150";
            IECInstance read = ReadPipe (element);
            Assert.Equal ("DN150", read["Size"].StringValue);
            read["Size"].StringValue = "DN200";
            Assert.Equal ("DN200", ReadPipe (element)["Size"].StringValue);
            Assert.Single (element.XAttributes);
        }

        [Fact]
        public void InstancesOfADeletedSchemaAreLeftOutOfTheElementsProperties ()
        {
            IntPtr cache = ModelReference.Active.Handle;
            Element element = new Element (ModelReference.Active, Element.ElementType.LINE);
            foreach (string name in new[] { "Plant", "Road" })
            {
                ECSchema schema = MakeSchema (name);
                Bentley.ECXAttributes.ECXAttributes.ImportSchema (cache, schema, true);
                Bentley.ECXAttributes.ECXAttributes.WriteInstance (element, schema["Pipe"].CreateInstance ());
            }
            Bentley.ECXAttributes.ECXAttributes.DeleteSchema (cache, "Road", 1, 0);
            Assert.Equal ("Plant", ReadPipe (element).ClassDefinition.Schema.Name);
        }
    }
}
