using System.Data.Odbc;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Bentley.Data.UniversalConnection
{
    /// <summary>
    /// SQL Server login that opens a connection and registers it with the connection manager.
    /// </summary>
    [GuidAttribute("E477CDE8-6FEF-4ec8-B7B2-8064E3E0AC3C")]
    public class BUDBCSQLLogin : IBUDBCLogin
    {
        public BUDBCSQLLogin()
        {
        }

        //
        // Note:  The IDs returned are not thread safe -- so in a multi-threaded environment
        //        store away the ConnectionID.  Then each thread will use the Conection Manager
        //        to get the connection as needed.
        //
        public int Connect(string connectString)
        {
            SqlConnection conn = null;
            int id = -1;
            try
            {
                conn = new SqlConnection(connectString);
                // The connection is opened before it is registered, so the manager only receives
                // live connections.
                conn.Open();

                BUDBCConnectionManager fm = new BUDBCConnectionManager();

                BUDBCSQLConnection fc = new BUDBCSQLConnection();
                fc.NativeConnection = conn;

                id = fm.SetBUDBCConnection(fc);

            }
            catch (SqlException e)
            {
                // A failed login is shown to the user in a message box and -1 is returned instead
                // of throwing.
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }

            return id;
        }
    }
}
