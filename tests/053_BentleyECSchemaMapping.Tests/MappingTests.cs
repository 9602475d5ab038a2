using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Bentley.EC.DBStructure;
using Bentley.EC.SchemaMapping;
using Xunit;

namespace SchemaMapping.Tests
{
    public class MappingTests
    {
        internal static readonly string ConnectionString = (Environment.GetEnvironmentVariable ("EC_TEST_ODBC")
            ?? "Driver={PostgreSQL Unicode};Server=localhost;Port=5432;Database=ectest;Uid=ectest;Pwd=ectest") + ";Hint=Generic ODBC Provider";

        private static ECSchemaMap Map ()
        {
            ECSchemaMap schemaMap = new ECSchemaMap { ECSchemaFullName = "Net.01.00" };
            ECClassMap classMap = new ECClassMap { FullClassName = "Net.01.00:Pipe", DatabaseName = "db", TableName = "m_pipe", KeyColumn = "id" };
            classMap.PropertyMaps.Add (new ECPropertyMap { PropertyName = "Length" });
            classMap.PropertyMaps[0].Columns.Add ("len");
            classMap.PropertyMaps.Add (new ECPropertyMap { PropertyName = "Name" });
            classMap.PropertyMaps[1].Columns.Add ("name");
            schemaMap.Add (classMap);
            return schemaMap;
        }

        private static DatabaseCollection Databases ()
        {
            DatabaseCollection databases = new DatabaseCollection ();
            Database database = databases.Add ("db");
            database.ConnectionString = ConnectionString;
            Table table = database.Tables.Add ("m_pipe");
            table.Columns.Add ("id");
            table.Columns.Add ("len");
            table.Columns.Add ("name");
            return databases;
        }

        [Fact]
        public void DocumentSavesAndLoadsBackBehindItsChecks ()
        {
            MemoryStream saved = new MemoryStream ();
            new MappingDocument ().SaveDocument (saved, Map (), Databases ());
            byte[] bytes = saved.ToArray ();

            ECSchemaMap schemaMap;
            DatabaseCollection databases = new DatabaseCollection ();
            new MappingDocument ().LoadDocument (new MemoryStream (bytes), "Net.01.00", null, out schemaMap, databases);
            Assert.Equal ("m_pipe", schemaMap.ClassMaps["Net.01.00:Pipe"].TableName);
            Assert.Equal ("len", schemaMap.ClassMaps["Net.01.00:Pipe"].PropertyMaps[0].Columns[0]);
            Assert.Equal (3, databases["db"].Tables["m_pipe"].Columns.Count);

            Assert.ThrowsAny<Exception> (() => new MappingDocument ().LoadDocument (new MemoryStream (bytes), "Other.01.00", null, out schemaMap, null));
            Assert.Null (schemaMap);
            byte[] oldVersion = Encoding.UTF8.GetBytes (Encoding.UTF8.GetString (bytes).Replace ("version=\"2.0\"", "version=\"1.0\""));
            Assert.Throws<NotSupportedException> (() => new MappingDocument ().LoadDocument (new MemoryStream (oldVersion), "Net.01.00", null, out schemaMap, null));
        }

        [Fact]
        public void MappingsFollowTheLiveDatabaseAndBrokenOnesAreDeactivated ()
        {
            using (Bentley.EC.SQLAdapter.SQLAdapter adapter = new Bentley.EC.SQLAdapter.SQLAdapter (ConnectionString))
            {
                adapter.ExecuteCommand ("DROP TABLE IF EXISTS m_pipe");
                adapter.ExecuteCommand ("CREATE TABLE m_pipe (id integer, name varchar(10), diameter integer)");
            }
            ECSchemaMap schemaMap = Map ();
            DatabaseCollection databases = Databases ();
            MappingActualizer actualizer = new MappingActualizer (databases, schemaMap);
            List<string> events = new List<string> ();
            actualizer.OnDeactivatePropertyMapping += (c, p) => events.Add ("property " + p.PropertyName);
            actualizer.OnDeactivateClassMapping += c => events.Add ("class " + c.FullClassName);

            actualizer.RefreshDatabaseStructure ((provider, name, pattern) => new[] { name });
            Table table = databases["db"].Tables["m_pipe"];
            Assert.False (table.Columns.Contains ("len"));
            Assert.True (table.Columns.Contains ("diameter"));

            actualizer.DeactivateInvalidMappings ();
            actualizer.DeactivateInvalidMappings ();
            Assert.Equal (new[] { "property Length" }, events);
            Assert.Equal (States.Inactive, schemaMap.ClassMaps["Net.01.00:Pipe"].PropertyMaps[0].State);

            databases["db"].Tables.Remove ("m_pipe");
            actualizer.DeactivateInvalidMappings ();
            Assert.Equal ("class Net.01.00:Pipe", events[1]);
        }

        [Fact]
        public void PickerListsSchemasApplicationsAndMappings ()
        {
            string folder = Path.Combine (Path.GetTempPath (), "ec-picker-" + Guid.NewGuid ().ToString ("N"));
            MappingManager.Instance.MappingFolder = folder;
            MappingManager.Instance.SaveMapping ("Water", "first", Map (), null);
            MappingManager.Instance.SaveMapping ("Water", "second", Map (), null);
            ECSchemaMap other = Map ();
            other.ECSchemaFullName = "Gas.01.00";
            MappingManager.Instance.SaveMapping ("Survey", "main", other, null);

            using (OpenMappingControl control = new OpenMappingControl ())
            {
                Assert.Equal (new[] { "Gas.01.00", "Net.01.00" }, ToArray (control.SchemaNames));
                Assert.Equal ("Gas.01.00", control.SelectedSchemaName);
                control.CreateControl ();
                control.SelectedSchemaName = "Net.01.00";
                Assert.Equal ("Water", control.SelectedTargetApplication);
                Assert.Equal (new[] { "first", "second" }, ToArray (control.AvailableMappings));
                Assert.Equal ("second", control.SelectedMapping);
            }
            Directory.Delete (folder, true);
            using (OpenMappingControl empty = new OpenMappingControl ())
                Assert.False (empty.Enabled);
        }

        private static string[] ToArray (System.Collections.Specialized.StringCollection strings)
        {
            string[] array = new string[strings.Count];
            strings.CopyTo (array, 0);
            return array;
        }
    }
}
