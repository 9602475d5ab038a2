// Stand-in for Oracle.DataAccess.Client.OracleTransaction: an ODBC transaction; once ended, the connection's
// commands run on their own again.
using System.Data.Odbc;

namespace Oracle.DataAccess.Client
{
    public class OracleTransaction
    {
        private readonly OracleConnection m_connection;
        internal readonly OdbcTransaction Odbc;

        internal OracleTransaction (OracleConnection connection, OdbcTransaction odbc)
        {
            m_connection = connection;
            Odbc = odbc;
        }

        public void Commit ()
        {
            Odbc.Commit ();
            End ();
        }

        public void Rollback ()
        {
            Odbc.Rollback ();
            End ();
        }

        private void End ()
        {
            if (m_connection.Transaction == this)
                m_connection.Transaction = null;
        }
    }
}
