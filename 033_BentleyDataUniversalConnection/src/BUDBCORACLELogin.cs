/*
 * Opens an Oracle connection from a caller-supplied connect string, wraps it in the Oracle
 * connection class and registers that with the connection manager, returning the manager's result.
 */
using System;
using System.Runtime.InteropServices;
using Oracle.DataAccess.Client;

namespace Bentley.Data.UniversalConnection 
{
	/// <summary>
	/// Opens an Oracle connection and registers it with the connection manager.
	/// </summary>
    [Guid("EA38C7F7-4A85-4394-B644-CFCB124E4FEA")]								
	public class BUDBCORACLELogin :	IBUDBCLogin
	{							

		public BUDBCORACLELogin()
		{
		}

        public int Connect(string connectString)
        {
            OracleConnection m_conn = null;
            // Stays -1 if opening or registering throws.
            int retval = -1;

            try
            {
                m_conn = new OracleConnection(connectString);
                m_conn.Open();

                BUDBCConnectionManager connMgr = new BUDBCConnectionManager();
                BUDBCORACLEConnection oraConn = new BUDBCORACLEConnection();

                // The wrapper's query and transaction methods all use this native connection, so
                // it is set before registration.
                oraConn.NativeConnection = m_conn;
                retval = connMgr.SetBUDBCConnection(oraConn);
            }
            catch (Exception ex)
            {
                // The exception is shown but not rethrown, so the caller sees only the -1.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            return retval;
        }
	}

}
