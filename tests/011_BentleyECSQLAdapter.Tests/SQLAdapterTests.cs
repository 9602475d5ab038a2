using System;
using System.Collections.Generic;
using Bentley.EC.DBStructure;
using Bentley.EC.SchemaMapping;
using Bentley.EC.SQLAdapter;
using Xunit;

namespace SQLAdapter.Tests
{
    public class SQLAdapterTests
    {
        /// <summary>ODBC connection to the test database (tests/062_BentleySQLECPlugin.Tests/pgsetup.sh prepares it).</summary>
        internal static readonly string ConnectionString = (Environment.GetEnvironmentVariable ("EC_TEST_ODBC")
            ?? "Driver={PostgreSQL Unicode};Server=localhost;Port=5432;Database=ectest;Uid=ectest;Pwd=ectest") + ";Hint=Generic ODBC Provider";

        [Fact]
        public void StatementsRunWithBoundParametersAndKeepTwoIdleConnections ()
        {
            using (Bentley.EC.SQLAdapter.SQLAdapter adapter = new Bentley.EC.SQLAdapter.SQLAdapter (ConnectionString))
            {
                adapter.ExecuteCommand ("DROP TABLE IF EXISTS adapter_test");
                adapter.ExecuteCommand ("CREATE TABLE adapter_test (id integer, name varchar(20))");
                Assert.Equal (1, adapter.ExecuteCommand ("INSERT INTO adapter_test (id, name) VALUES (?, ?)", 1, "it's"));
                adapter.ExecuteCommand ("INSERT INTO adapter_test (id, name) VALUES (?, ?)", 2, null);
                Assert.Equal ("\"", adapter.DatabaseOptions.LeftAsQuote);

                DataReader first = adapter.ExecuteStatement ("SELECT id, name FROM adapter_test WHERE id >= ? ORDER BY id", 1);
                DataReader second = adapter.ExecuteStatement ("SELECT count(*) FROM adapter_test WHERE name = '?'");
                DataReader third = adapter.ExecuteStatement ("SELECT 1");
                Assert.True (first.Read ());
                Assert.Equal ("it's", first[1]);
                Assert.True (first.Read ());
                Assert.True (first.IsDBNull (1));
                Assert.True (second.Read ());
                Assert.Equal (0L, Convert.ToInt64 (second[0]));
                first.Close ();
                second.Close ();
                third.Close ();
                Assert.Throws<Exception> (() => adapter.MinimalOpenedConnectionsCount = 0);
            }
            Assert.ThrowsAny<Exception> (() => new Bentley.EC.SQLAdapter.SQLAdapter ("Driver={No Such Driver};Hint=Generic ODBC Provider"));
        }

        [Fact]
        public void MaxPlusOneGivesTheNextKey ()
        {
            Database database = new Database ("db");
            database.ConnectionString = ConnectionString;
            DatabaseCollection databases = new DatabaseCollection ();
            databases.Add (database);
            ECClassMap classMap = new ECClassMap { DatabaseName = "db" };
            using (SQLPersistenceProvider provider = new SQLPersistenceProvider (new ECSchemaMap (), databases))
            {
                Bentley.EC.SQLAdapter.SQLAdapter adapter = provider.GetSQLAdapter ("db");
                adapter.ExecuteCommand ("DROP TABLE IF EXISTS pk_test");
                adapter.ExecuteCommand ("CREATE TABLE pk_test (a integer, b integer)");
                IPrimaryKeyGenerator generator = PrimaryKeyGeneratorsManager.Instance.GetImplementationInstance (typeof (MaxPlusOnePKGenerator).FullName);
                Assert.Equal (1L, generator.GetNewPK (provider, classMap, "pk_test", "a")["a"]);
                adapter.ExecuteCommand ("INSERT INTO pk_test VALUES (?, ?)", 41, 7);
                Dictionary<string, object> keys = generator.GetNewPK (provider, classMap, "pk_test", "a", "b");
                Assert.Equal (42L, keys["a"]);
                Assert.Equal (8L, keys["b"]);
            }
        }

        [Fact]
        public void ProcessorsJoinAndSplitValues ()
        {
            Assert.Contains (typeof (SeparatorProcessor).FullName, TableColumnProcessorManager.Instance.AvailableImplementationsNames);
            ITableColumnProcessor units = TableColumnProcessorManager.Instance.GetImplementationInstance (typeof (OptionalUnitsProcessor).FullName);
            ListOfColumns two = new ListOfColumns { "speed", "unit" };
            Dictionary<string, string> parameters = new Dictionary<string, string> { { units.GetParameterNames ()[0], "(" } };
            Assert.Equal ("200 (km/h)", units.ProcessAfterSelect (two, new List<object> { 200, "km/h" }, parameters));
            Assert.Equal (new object[] { "200", "km/h" }, units.ProcessBeforeCommit (two, "200 (km/h)", parameters).ToArray ());
            Assert.ThrowsAny<Exception> (() => units.ProcessBeforeCommit (two, "200 (km/h) fast", parameters));
            Assert.NotNull (units.ValidateParameterValues (new Dictionary<string, string> { { units.GetParameterNames ()[0], "( " } }));

            SeparatorProcessor separator = new SeparatorProcessor ();
            Dictionary<string, string> dash = new Dictionary<string, string> { { separator.GetParameterNames ()[0], "-" } };
            Assert.Equal ("10-20", separator.ProcessAfterSelect (two, new List<object> { 10, 20 }, dash));
            Assert.ThrowsAny<Exception> (() => separator.ProcessBeforeCommit (two, "1-2-3", dash));
            Assert.ThrowsAny<ArgumentException> (() => separator.ProcessAfterSelect (two, new List<object> { 1 }, new Dictionary<string, string> ()));
        }
    }
}
