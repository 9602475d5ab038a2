using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Bentley.EC.DBStructure;
using Xunit;

namespace DBStructure.Tests
{
    public class DatabaseStructureTests
    {
        /// <summary>ODBC connection to the test database (tests/062_BentleySQLECPlugin.Tests/pgsetup.sh prepares it).</summary>
        internal static readonly string OdbcConnectionString = Environment.GetEnvironmentVariable ("EC_TEST_ODBC")
            ?? "Driver={PostgreSQL Unicode};Server=localhost;Port=5432;Database=ectest;Uid=ectest;Pwd=ectest";

        private static Database BuildPipes ()
        {
            Database db = new Database ("net");
            db.ConnectionString = "Driver=x";
            Table node = db.Tables.Add ("node");
            node.Columns.Add ("id").Type.DbType = DbType.Int32;
            node.CreatePrimaryKey ("pk_node");
            node.PrimaryKey.Columns.Add (node.Columns["id"]);
            Table pipe = db.Tables.Add ("pipe");
            pipe.Columns.Add ("id").Type.DbType = DbType.Int32;
            Column diameter = pipe.Columns.Add ("diameter");
            diameter.Type.DbType = DbType.Decimal;
            diameter.Type.Precision = 8;
            diameter.Type.Scale = 2;
            pipe.Columns.Add ("node_id").Type.DbType = DbType.Int32;
            pipe.Indexes.Add ("ix_diameter").Columns.Add (diameter);
            ForeignKey fk = pipe.ForeignKeys.Add ("fk_pipe_node", "node");
            fk.Columns.Add (pipe.Columns["node_id"]);
            fk.ParentColumns.Add (node.Columns["id"]);
            fk.DeleteRule = ForeignKeyRule.CASCADE;
            return db;
        }

        private static string Serialize (Database db)
        {
            StringWriter text = new StringWriter ();
            new XmlSerializer (typeof (Database)).Serialize (text, db);
            return text.ToString ();
        }

        [Fact]
        public void DatabaseReadsBackEqualThroughXmlSerializer ()
        {
            Database db = BuildPipes ();
            Column flow = db.Tables["pipe"].Columns.Add ("flow");
            flow.Type.DbType = DbType.VarNumeric;
            flow.Type.Precision = 9;
            string xml = Serialize (db);
            Database read = (Database)new XmlSerializer (typeof (Database)).Deserialize (new StringReader (xml));

            Assert.Equal (xml, Serialize (read));
            Table pipe = read.Tables["pipe"];
            Assert.Equal ("Driver=x", read.ConnectionString);
            Assert.Equal (typeof (decimal), pipe.Columns["diameter"].Type.Type);
            Assert.Equal (typeof (int), pipe.Columns["flow"].Type.Type);
            Assert.Same (read.Tables["node"], pipe.ForeignKeys["fk_pipe_node"].ParentTable);
            Assert.Same (read.Tables["node"].Columns["id"], pipe.ForeignKeys["fk_pipe_node"].ParentColumns[0]);
            Assert.Equal (ForeignKeyRule.CASCADE, pipe.ForeignKeys["fk_pipe_node"].DeleteRule);
            Assert.Equal (2, read.NumberOfNonEmptyTables);
        }

        [Fact]
        public void ColumnTypeMapsDecimalsByPrecisionAndComparesByXml ()
        {
            ColumnType type = new Column ("c").Type;
            type.DbType = DbType.Decimal;
            Assert.Equal (typeof (double), type.Type);
            type.Precision = 1;
            Assert.Equal (typeof (bool), type.Type);
            type.Precision = 10;
            Assert.Equal (typeof (long), type.Type);
            Assert.Equal (9999999999L, type.ConvertValue ("9999999999"));
            type.Scale = 2;
            Assert.Equal (typeof (decimal), type.Type);

            ColumnType other = new Column ("d").Type;
            other.DbType = DbType.Int32;
            other.Precision = 5;
            ColumnType plainInt = new Column ("e").Type;
            plainInt.DbType = DbType.Int32;
            // Precision counts only for Decimal, VarNumeric and Currency.
            Assert.True (ColumnType.Compare (other, plainInt));
            Assert.False (ColumnType.Compare (type, plainInt));
            Assert.Equal (1, plainInt.ConvertValue (bool.TrueString));
        }

        [Fact]
        public void ChangesRaiseTheDatabaseEvents ()
        {
            Database db = BuildPipes ();
            List<string> events = new List<string> ();
            db.TableAdded += (s, e) => events.Add ("table+ " + e.Table.Name);
            db.ColumnChanged += (s, e) => events.Add ("column~ " + e.Table.Name + "." + e.Column.Name);
            db.ForeignKeyChanged += (s, e) => events.Add ("fk~ " + e.ForeignKey.Name);
            db.ForeignKeyRemoved += (s, e) => events.Add ("fk- " + e.ForeignKey.Name + " " + (e.ForeignKey.Table == null));
            db.IndexAdded += (s, e) => events.Add ("index+ " + e.Index.Name);

            db.Tables.Add ("valve");
            db.Tables["pipe"].Columns["diameter"].Type.MaxLength = 3;
            db.Tables["pipe"].ForeignKeys["fk_pipe_node"].UpdateRule = ForeignKeyRule.SET_NULL;
            db.Tables["pipe"].ForeignKeys.Remove ("fk_pipe_node");

            Assert.Equal (new[] { "table+ valve", "column~ pipe.diameter", "fk~ fk_pipe_node", "fk- fk_pipe_node True" }, events);
            Assert.Empty (db.Tables["node"].ChildForeignKeys);
        }

        [Fact]
        public void ForeignKeyChecksAndRules ()
        {
            Database db = BuildPipes ();
            Table pipe = db.Tables["pipe"];
            ForeignKey fk = pipe.ForeignKeys["fk_pipe_node"];
            fk.Validate ();
            Assert.Same (fk, db.Tables["node"].ChildForeignKeys["fk_pipe_node"]);

            fk.Columns.Add (pipe.Columns["id"]);
            Assert.Throws<ForeignKeyCollectionsDifferentSizeException> (() => fk.Validate ());

            ForeignKey mismatch = pipe.ForeignKeys.Add ("fk_diameter", "node");
            mismatch.Columns.Add (pipe.Columns["diameter"]);
            mismatch.ParentColumns.Add (db.Tables["node"].Columns["id"]);
            ForeignKeyColumnTypeMismatchException e = Assert.Throws<ForeignKeyColumnTypeMismatchException> (() => mismatch.Validate ());
            Assert.Equal (new object[] { 0 }, e.BadIndexes.ToArray ());

            ForeignKey orphan = new ForeignKey (null, pipe, "orphan");
            Assert.Throws<FKParentTalbeNotSetException> (() => orphan.Validate ());

            Assert.Equal (ForeignKeyRule.SET_NULL, ForeignKey.String2Rule ("SET NULL"));
            Assert.Equal (ForeignKeyRule.CASCADE, ForeignKey.String2Rule ("CASCADE"));
            Assert.Equal (ForeignKeyRule.RESTRICT, ForeignKey.String2Rule ("NO ACTION"));
            Assert.Throws<PrimaryKeyAlreadyExistException> (() => db.Tables["node"].CreatePrimaryKey ("again"));
        }

        [Fact]
        public void WrappedBuilderShowsItsMainPropertiesInAPropertyGrid ()
        {
            DbProviderManager manager = DbProviderManager.Instance;
            const string sqlServer = "Microsoft SQL Server .Net Provider";
            DbConnectionStringBuilder builder = manager.CreateConnectionStringBuilder (sqlServer);
            // Internal, as the part's own connection dialog calls it.
            object wrapper = typeof (DbProviderManager).GetMethod ("WrapConnectionStringBuilder", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke (manager, new object[] { builder, sqlServer });
            using (System.Windows.Forms.PropertyGrid grid = new System.Windows.Forms.PropertyGrid ())
            {
                grid.SelectedObject = wrapper;
                System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties (wrapper);
                List<string> names = new List<string> ();
                foreach (System.ComponentModel.PropertyDescriptor property in properties)
                    names.Add (property.Name);
                Assert.Equal (new[] { "DataSource", "UserID", "Password", "InitialCatalog", "IntegratedSecurity", "PersistSecurityInfo" }, names);
                // The grid reads and writes through the owner the wrapper names: the wrapped builder.
                Assert.Same (builder, ((System.ComponentModel.ICustomTypeDescriptor)wrapper).GetPropertyOwner (properties["DataSource"]));
            }
        }

        [Fact]
        public void WrappedBuilderDropsAKeyRemovedFromTheConnectionString ()
        {
            DbProviderManager manager = DbProviderManager.Instance;
            const string odbc = "Generic ODBC Provider";
            DbConnectionStringBuilder builder = manager.CreateConnectionStringBuilder (odbc);
            builder.ConnectionString = "Driver=x;Server=y";
            object wrapper = typeof (DbProviderManager).GetMethod ("WrapConnectionStringBuilder", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke (manager, new object[] { builder, odbc });
            builder.Remove ("Server");
            System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties (wrapper);
            Assert.DoesNotContain (null, properties.Cast<System.ComponentModel.PropertyDescriptor> ());
            Assert.Null (properties["Server"]);
        }

        [Fact]
        public void ProviderIsNamedAndTheConnectionOpens ()
        {
            DbProviderManager manager = DbProviderManager.Instance;
            string hinted = manager.AppendHint (OdbcConnectionString, "Generic ODBC Provider");
            Assert.Equal ("Generic ODBC Provider", manager.DetermineProviderName (hinted));
            Assert.Equal (OdbcConnectionString, manager.RemoveHint (hinted));
            Assert.Equal ("Microsoft Access Provider", manager.DetermineProviderName ("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=a.mdb"));
            Assert.Equal ("Microsoft SQL Server .Net Provider", manager.DetermineProviderName ("Provider=SQLOLEDB.1;Data Source=x"));
            Assert.Null (manager.DetermineProviderName ("Data Source=x"));
            Assert.Equal ("Data Source=x", manager.RemoveHint ("Provider=SQLOLEDB;Data Source=x"));
            Assert.Throws<Exception> (() => manager.CreateConnection ("No Such Provider"));

            using (DbConnection connection = manager.CreateConnection (manager.DetermineProviderName (hinted)))
            {
                connection.ConnectionString = manager.RemoveHint (hinted);
                connection.Open ();
                Assert.Equal (ConnectionState.Open, connection.State);
            }
        }
    }
}
