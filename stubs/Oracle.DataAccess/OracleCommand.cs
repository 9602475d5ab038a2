// Stand-in for Oracle.DataAccess.Client.OracleCommand: runs its SQL over the connection's ODBC source, inside the
// connection's open transaction if there is one.
using System.Data.Odbc;

namespace Oracle.DataAccess.Client
{
    public class OracleCommand
    {
        private readonly string m_commandText;
        private readonly OracleConnection m_connection;

        public OracleCommand (string commandText, OracleConnection connection)
        {
            m_commandText = commandText;
            m_connection = connection;
        }

        /// <summary>Characters of a LONG column fetched with the row.</summary>
        public int InitialLONGFetchSize { get; set; }

        public int ExecuteNonQuery ()
        {
            using (OdbcCommand command = CreateOdbcCommand ())
                return command.ExecuteNonQuery ();
        }

        internal OdbcCommand CreateOdbcCommand ()
        {
            OdbcCommand command = new OdbcCommand (m_commandText, m_connection.Odbc);
            if (null != m_connection.Transaction)
                command.Transaction = m_connection.Transaction.Odbc;
            return command;
        }
    }
}
