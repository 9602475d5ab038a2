// Stand-in for Oracle.DataAccess.Client.OracleConnection: opens the ODBC data source that the connect string's
// "Data Source" names ("User Id" and "Password" go along as UID and PWD). Commands on the connection join its open
// transaction, as with the Oracle provider.
using System.Data;
using System.Data.Common;
using System.Data.Odbc;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection
    {
        internal readonly OdbcConnection Odbc;
        internal OracleTransaction Transaction;

        public OracleConnection (string connectionString)
        {
            DbConnectionStringBuilder given = new DbConnectionStringBuilder ();
            given.ConnectionString = connectionString;
            OdbcConnectionStringBuilder odbc = new OdbcConnectionStringBuilder ();
            foreach (string key in given.Keys)
            {
                string value = (string) given[key];
                switch (key.ToLowerInvariant ())
                {
                    case "data source": odbc.Dsn = value; break;
                    case "user id": odbc["UID"] = value; break;
                    case "password": odbc["PWD"] = value; break;
                    default: odbc[key] = value; break;
                }
            }
            Odbc = new OdbcConnection (odbc.ConnectionString);
        }

        public void Open ()
        {
            Odbc.Open ();
        }

        public void Close ()
        {
            Odbc.Close ();
        }

        public OracleTransaction BeginTransaction ()
        {
            Transaction = new OracleTransaction (this, Odbc.BeginTransaction ());
            return Transaction;
        }
    }
}
