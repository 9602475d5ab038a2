using System;
using System.Windows.Forms;
using Bentley.Data.UniversalConnection;
using Xunit;

namespace UniversalConnection.Tests
{
    /// <summary>
    /// Runs the Oracle connection through the Oracle stand-in on PostgreSQL: ODBC data source BUDBC, user budbc
    /// (set up by setup-db.sh beside this file). Tables are named in upper case, as Oracle keeps unquoted names.
    /// </summary>
    public class OracleConnectionTests : IDisposable
    {
        private const string ConnectString = "Data Source=BUDBC;User Id=budbc;Password=budbc";
        private readonly BUDBCConnectionManager m_manager = new BUDBCConnectionManager ();
        private readonly int m_id;
        private readonly IBUDBCConnection m_conn;

        public OracleConnectionTests ()
        {
            m_id = new BUDBCORACLELogin ().Connect (ConnectString);
            m_conn = m_manager.GetBUDBCConnection (m_id);
        }

        public void Dispose ()
        {
            foreach (string table in new[] { "PARCEL", "PARCEL_COPY", "TRANS" })
                m_conn.ExecuteQuery ("DROP TABLE IF EXISTS \"" + table + "\"");
            m_manager.CloseBUDBCConnection (m_id);
        }

        private void MakeParcels ()
        {
            m_conn.ExecuteQuery ("CREATE TABLE \"PARCEL\" (\"MSLINK\" integer NOT NULL, \"NAME\" varchar(40), \"AREA\" numeric(10,2))");
            m_conn.ExecuteQuery ("INSERT INTO \"PARCEL\" VALUES (1, 'North  ', 12.50), (2, NULL, 3.25)");
        }

        [Fact]
        public void LoginGivesTheLowestFreeIdAndFailureShowsAMessageAndGivesMinusOne ()
        {
            Assert.Equal ("ORACLE", m_conn.GetConnectionName ());
            int second = new BUDBCORACLELogin ().Connect (ConnectString);
            Assert.NotEqual (m_id, second);
            m_manager.CloseBUDBCConnection (second);
            Assert.Equal (second, new BUDBCORACLELogin ().Connect (ConnectString));
            m_manager.CloseBUDBCConnection (second);

            bool shown = false;
            Timer close = new Timer { Interval = 200 };
            close.Tick += (s, e) => { foreach (Form f in Application.OpenForms) { shown = true; f.Close (); break; } };
            close.Start ();
            Assert.Equal (-1, new BUDBCORACLELogin ().Connect ("Data Source=BUDBC;User Id=budbc;Password=wrong"));
            close.Stop ();
            Assert.True (shown);
        }

        [Fact]
        public void ClosingOneOfTwoFetchedConnectionsFreesItsId ()
        {
            int second = new BUDBCORACLELogin ().Connect (ConnectString);
            m_manager.GetBUDBCConnection (second);
            m_manager.CloseBUDBCConnection (second);
            Assert.Equal (second, new BUDBCORACLELogin ().Connect (ConnectString));
            m_manager.CloseBUDBCConnection (second);
        }

        [Fact]
        public void SelectAfterSpacesACommentOrAWithClauseGivesACursorWhoseXmlReadsTwice ()
        {
            MakeParcels ();
            int cursor = m_conn.ExecuteQuery ("  -- named parcels\nWITH P AS (SELECT \"NAME\" FROM \"PARCEL\" WHERE \"MSLINK\" = 1) SELECT * FROM P");
            Assert.NotEqual (-1, cursor);
            Assert.Contains ("<NAME>North  </NAME>", m_conn.GetCursorXML (cursor));
            Assert.Contains ("<NAME>North  </NAME>", m_conn.GetCursorXML (cursor));
            m_conn.CloseQuery (cursor);
        }

        [Fact]
        public void ColumnLengthOfAnEmptyTableIsTheDeclaredOne ()
        {
            MakeParcels ();
            m_conn.ExecuteQuery ("DELETE FROM \"PARCEL\"");
            Assert.Equal (40, m_conn.GetColumnLength ("parcel", "name"));
        }

        [Fact]
        public void SelectGivesACursorOtherSqlJustRuns ()
        {
            MakeParcels ();
            Assert.Equal (-1, m_conn.ExecuteQuery ("UPDATE \"PARCEL\" SET \"AREA\" = 4 WHERE \"MSLINK\" = 2"));
            int cursor = m_conn.ExecuteQuery ("SELECT \"MSLINK\", \"NAME\", \"AREA\" FROM \"PARCEL\" ORDER BY \"MSLINK\"");
            Assert.Equal ("", m_conn.GetString (1, cursor));
            Assert.Equal (BUDBCDBReturnCodes.QueryNotFinished, m_conn.MoveFirst (cursor));
            Assert.Equal ("North", m_conn.GetString (1, cursor));
            Assert.Equal (BUDBCDBReturnCodes.QueryNotFinished, m_conn.MoveNext (cursor));
            Assert.Equal ("", m_conn.GetString (1, cursor));
            Assert.Equal ("4.00", m_conn.GetString (2, cursor));
            Assert.Equal (BUDBCDBReturnCodes.QueryFinished, m_conn.MoveNext (cursor));
            Assert.Equal ("NAME", m_conn.GetName (1, cursor));
            Assert.Equal (" ", m_conn.GetName (7, cursor));
            Assert.Contains ("<NAME>North  </NAME>", m_conn.GetCursorXML (cursor));
            m_conn.CloseQuery (cursor);
            Assert.Throws<ArgumentOutOfRangeException> (() => m_conn.CloseQuery (cursor));
        }

        [Fact]
        public void DescribeGivesTablesAndColumnFacts ()
        {
            MakeParcels ();
            int tables = m_conn.DescribeDatabase ();
            bool found = false;
            for (BUDBCDBReturnCodes rc = m_conn.MoveFirst (tables); rc == BUDBCDBReturnCodes.QueryNotFinished; rc = m_conn.MoveNext (tables))
                found |= "PARCEL" == m_conn.GetString (0, tables);
            Assert.True (found);
            m_conn.CloseQuery (tables);

            int column = m_conn.DescribeColumn ("parcel", "name");
            Assert.Equal (BUDBCDBReturnCodes.QueryNotFinished, m_conn.MoveFirst (column));
            m_conn.CloseQuery (column);

            Assert.Equal (BUDBCDBDataTypes.StringType, m_conn.GetColumnType ("parcel", "name "));
            Assert.Equal (BUDBCDBDataTypes.IntegerType, m_conn.GetColumnType ("parcel", "mslink"));
            Assert.Equal (BUDBCDBDataTypes.RealType, m_conn.GetColumnType ("parcel", "area"));
            Assert.Equal (10, m_conn.GetColumnPrecision ("parcel", "area"));
            Assert.Equal (2, m_conn.GetColumnScale ("parcel", "area"));
            Assert.False (m_conn.GetColumnNullable ("parcel", "mslink"));
            Assert.True (m_conn.GetColumnNullable ("parcel", "name"));
            Assert.Equal (40, m_conn.GetColumnLength ("parcel", "name"));

            int cursor = m_conn.ExecuteQuery ("SELECT \"MSLINK\", \"NAME\", \"AREA\" FROM \"PARCEL\"");
            Assert.Equal (3, m_conn.GetColumnCount (cursor));
            Assert.Equal (BUDBCDBDataTypes.IntegerType, m_conn.GetDataColType (0, cursor));
            Assert.Equal (BUDBCDBDataTypes.StringType, m_conn.GetDataColType (1, cursor));
            Assert.Equal (BUDBCDBDataTypes.DecimalType, m_conn.GetDataColType (2, cursor));
            Assert.False (m_conn.GetDataColNullable (0, cursor));
            m_conn.CloseQuery (cursor);
        }

        [Fact]
        public void NumericColumnWithPrecisionAndNoScaleIsInteger ()
        {
            m_conn.ExecuteQuery ("CREATE TABLE \"PARCEL\" (\"MSLINK\" numeric(10,0))");
            Assert.Equal (BUDBCDBDataTypes.IntegerType, m_conn.GetColumnType ("parcel", "mslink"));
        }

        [Fact]
        public void TransactionsAreKeptOrUndoneTablesCopyAndErrorsAreListed ()
        {
            m_conn.ExecuteQuery ("CREATE TABLE \"TRANS\" (\"N\" integer)");
            m_conn.BeginTrans ();
            m_conn.ExecuteQuery ("INSERT INTO \"TRANS\" VALUES (1)");
            m_conn.RollbackTrans ();
            m_conn.BeginTrans ();
            m_conn.ExecuteQuery ("INSERT INTO \"TRANS\" VALUES (2)");
            m_conn.CommitTrans ();
            int cursor = m_conn.ExecuteQuery ("SELECT \"N\" FROM \"TRANS\"");
            m_conn.MoveFirst (cursor);
            Assert.Equal ("2", m_conn.GetString (0, cursor));
            Assert.Equal (BUDBCDBReturnCodes.QueryFinished, m_conn.MoveNext (cursor));
            m_conn.CloseQuery (cursor);

            MakeParcels ();
            m_conn.copyTable ("parcel_copy", "parcel");
            cursor = m_conn.ExecuteQuery ("SELECT COUNT(*) FROM \"PARCEL_COPY\"");
            m_conn.MoveFirst (cursor);
            Assert.Equal ("2", m_conn.GetString (0, cursor));
            m_conn.CloseQuery (cursor);

            Assert.ThrowsAny<Exception> (() => m_conn.ExecuteQuery ("SELECT * FROM \"NO_SUCH_TABLE\""));
            int errors = m_conn.InitializeErrors ();
            Assert.Equal (BUDBCDBReturnCodes.QueryNotFinished, m_conn.MoveFirst (errors));
            Assert.Contains ("NO_SUCH_TABLE", m_conn.GetString (0, errors));
            Assert.Equal ("ERROR_MESSAGE", m_conn.GetName (0, errors));
        }
    }
}
