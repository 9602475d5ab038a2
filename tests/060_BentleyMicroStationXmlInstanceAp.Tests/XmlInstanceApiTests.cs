using System;
using System.IO;
using System.Linq;
using System.Xml;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.XmlInstanceApi;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace XmlInstanceApi.Tests
{
    public class XmlInstanceApiTests : IDisposable
    {
        private const string Schema =
            "<ECSchema schemaName=\"Plant\" version=\"01.00\">" +
            "<ECClass typeName=\"Pipe\"><ECProperty propertyName=\"Size\" typeName=\"string\" /></ECClass>" +
            "<ECRelationshipClass typeName=\"PipeToPipe\" /></ECSchema>";
        private readonly string m_folder = Path.Combine (Path.GetTempPath (), "xmlinst-tests-" + Guid.NewGuid ().ToString ("N"));
        private readonly string m_schemaFile;

        public XmlInstanceApiTests ()
        {
            ModelReference.Active = new ModelReference ("Test");
            Directory.CreateDirectory (m_folder);
            m_schemaFile = Path.Combine (m_folder, "Plant.01.00.ecschema.xml");
            File.WriteAllText (m_schemaFile, Schema);
        }

        public void Dispose ()
        {
            Directory.Delete (m_folder, true);
        }

        private static string Pipe (string id, string size)
        {
            return "<Pipe xmlns=\"Plant.01.00\" instanceID=\"" + id + "\"><Size>" + size + "</Size></Pipe>";
        }

        [Fact]
        public void InstancesAreCreatedReadUpdatedAndDeletedOnActiveModelElementsWithIdsMapped ()
        {
            XmlInstanceSchemaManager schemas = new XmlInstanceSchemaManager ();
            schemas.AddSchema (m_schemaFile, 1, 0);
            XmlInstanceIdCache cache = new XmlInstanceIdCache ();
            Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi api = Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi.CreateApi (schemas, cache);
            Element line = new Element (ModelReference.Active, Element.ElementType.LINE);

            string a = api.CreateInstance (line.ElemRef, Pipe ("user-a", "DN100"));
            string b = api.CreateInstance (Pipe ("user-b", "DN50"));
            Assert.NotEqual ("user-a", a);
            Assert.Equal (a, cache.FindDgnInstanceId ("user-a"));
            Assert.Equal (b, cache.FindDgnInstanceId ("user-b"));
            Assert.Single (line.XAttributes);

            Assert.Contains ("DN100", api.ReadInstance (a));
            Assert.Single (api.ReadInstances (line.ElemRef));

            string rel = api.CreateRelationshipInstance ("<PipeToPipe xmlns=\"Plant.01.00\" sourceInstanceID=\"user-a\" sourceClass=\"Pipe\" targetInstanceID=\"user-b\" targetClass=\"Pipe\" />");
            Assert.False (string.IsNullOrEmpty (rel));
            string stored = api.ReadRelationshipInstances (b).Single ();
            string source, target;
            Assert.True (Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi.GetInstanceIdsFromXmlRelationshipInstance (stored, out source, out target));
            Assert.Equal (new[] { a, b }, new[] { source, target });

            Assert.True (api.UpdateInstance (Pipe (a, "DN150")));
            Assert.Contains ("DN150", api.ReadInstance (a));

            Assert.True (api.DeleteInstance (a));
            Assert.Empty (line.XAttributes);
            Assert.Empty (api.ReadRelationshipInstances (b));
            Assert.False (api.DeleteInstance (a));
            Assert.Throws<Exception> (() => api.ReadInstance (a));
            Assert.Throws<Exception> (() => api.CreateInstance ("<Valve xmlns=\"Other.01.00\" />"));
        }

        // A relationship naming one end by its design-file id and the other by its imported id: the imported one is
        // mapped all the same.
        [Fact]
        public void RelationshipFromADesignFileIdToAnImportedIdMapsTheTarget ()
        {
            XmlInstanceSchemaManager schemas = new XmlInstanceSchemaManager ();
            schemas.AddSchema (m_schemaFile, 1, 0);
            Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi api = Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi.CreateApi (schemas, new XmlInstanceIdCache ());
            string a = api.CreateInstance (Pipe ("user-a", "DN100"));
            string b = api.CreateInstance (Pipe ("user-b", "DN50"));

            api.CreateRelationshipInstance ("<PipeToPipe xmlns=\"Plant.01.00\" sourceInstanceID=\"" + a + "\" sourceClass=\"Pipe\" targetInstanceID=\"user-b\" targetClass=\"Pipe\" />");
            string source, target;
            Assert.True (Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi.GetInstanceIdsFromXmlRelationshipInstance (api.ReadRelationshipInstances (b).Single (), out source, out target));
            Assert.Equal (new[] { a, b }, new[] { source, target });
        }

        [Fact]
        public void SchemasAreImportedOnceListedAndWritten ()
        {
            XmlInstanceSchemaManager schemas = new XmlInstanceSchemaManager (ModelReference.Active.Handle);
            string path = Path.Combine (m_folder, "schemas");
            schemas.SetSchemaPath (path);
            Assert.True (Directory.Exists (path));
            Assert.Contains (path, Environment.GetEnvironmentVariable ("ECSCHEMA_PATH"));

            schemas.AddSchema (m_schemaFile, 1, 0);
            schemas.AddSchema (m_schemaFile, 1, 0);
            Assert.Single (ModelReference.Active.XAttributes);
            Assert.Equal (new[] { "Plant.01.00" }, schemas.ReadSchemas ().ToArray ());
            Assert.Contains ("typeName=\"Pipe\"", schemas.SerializeSchema ("Plant.01.00", IntPtr.Zero));

            Assert.True (schemas.SaveSchemas (path));
            Assert.True (File.Exists (Path.Combine (path, "Plant.01.00.ecschema.xml")));
            Assert.Throws<Exception> (() => schemas.SerializeSchema ("Nothing.01.00", IntPtr.Zero));
            Assert.ThrowsAny<Exception> (() => schemas.AddSchema (m_schemaFile, 2, 0));
        }

        [Fact]
        public void FragmentsGiveIdsAndSchemaAndAreSavedInOneFileAndTheFirstMappingWins ()
        {
            Assert.Equal ("Plant.01.00", Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi.GetSchemaNameFromXmlInstance (Pipe ("x", "1")));
            Assert.Equal ("x", Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi.GetInstanceIdFromXmlInstance (Pipe ("x", "1")));
            Assert.Equal ("", Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi.GetSchemaNameFromXmlInstance ("<Pipe />"));

            string file = Path.Combine (m_folder, "out", "instances.xml");
            Assert.True (Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi.SaveXmlInstances (new[] { Pipe ("x", "1"), Pipe ("y", "2") }, file));
            XmlDocument document = new XmlDocument ();
            document.Load (file);
            Assert.Equal ("ECInstances", document.DocumentElement.LocalName);
            Assert.Equal (2, document.DocumentElement.ChildNodes.Count);

            XmlInstanceIdCache cache = new XmlInstanceIdCache ();
            cache.AddEntry ("u", "1:1");
            cache.AddEntry ("u", "1:2");
            Assert.Equal ("1:1", cache.FindDgnInstanceId ("u"));
            Assert.Null (cache.FindDgnInstanceId ("v"));
        }
    }
}
