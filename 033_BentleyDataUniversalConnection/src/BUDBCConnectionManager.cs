/*
 * Keeps a process-wide registry of open database connections under small integer ids, and
 * implements one OLE DB connection that runs SQL and hands results back through integer cursor
 * ids. A login opens an OleDbConnection, wraps it in BUDBCOLEDBConnection and registers it with
 * the manager, returning the id. Callers fetch the connection by id, which adds a reference, and
 * each close drops one reference until the last one closes the native connection. Queries and
 * schema lookups load a whole DataTable into memory under the lowest free cursor id. Callers then
 * step through its rows with MoveFirst or MoveNext, read fields by column index and release the
 * cursor with CloseQuery, while failures are appended to a per-connection error table that
 * InitializeErrors exposes as an ordinary cursor.
 */
#pragma warning disable 1591
using System;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;
using Oracle.DataAccess.Client;

namespace Bentley.Data.UniversalConnection
{
    /// <summary>
    /// Summary description for BUDBCConnectionManager.
    /// </summary>
    [Guid("6014F680-F72B-46e4-91EB-DA75D2D1900F")]
    public class BUDBCConnectionManager : IBUDBCConnectionManager
    {
        /// <summary>
        /// Static, so every manager instance, including the short-lived one the login creates, sees
        /// the same registry of connections.
        /// </summary>
        private static BUDBCConnections currentConnections = new BUDBCConnections();
        /// <summary>
        /// Maps connection id to the number of GetBUDBCConnection calls not yet matched by a close;
        /// ids that were never fetched have no entry.
        /// </summary>
        private static Hashtable connectionCounts = new Hashtable();
        public BUDBCConnectionManager()
        {
        }

        /// <summary>
        /// A missing entry counts as zero, so an id that was registered but never fetched reads as
        /// 0.
        /// </summary>
        private static int GetCount(int connectionId)
        {
            object count = connectionCounts[connectionId];
            return (null == count) ? 0 : (int)count;
        }

        /// <summary>
        /// Registers the connection under the lowest free id without touching its reference count;
        /// the first fetch brings the count to 1.
        /// </summary>
        public int SetBUDBCConnection(IBUDBCConnection conn)
        {

            return currentConnections.AddConnection(conn);
        }

        /// <summary>
        /// Each successful fetch adds one reference that a later CloseBUDBCConnection must release;
        /// an unknown id throws ArgumentOutOfRangeException.
        /// </summary>
        public IBUDBCConnection GetBUDBCConnection(int connectionId)
        {
            if(true == currentConnections.ConnectionExists(connectionId))
            {
                connectionCounts[connectionId] = GetCount(connectionId) + 1;
                return currentConnections.GetConnection(connectionId);
            }
            ArgumentOutOfRangeException testConnId = new ArgumentOutOfRangeException("connectionId");
            throw testConnId;
        }
        public void CloseBUDBCConnection(int connectionId)
        {
            // A count of 0 or 1 means this close releases the last reference; after two fetches,
            // for example, the first close lowers 2 to 1 and the second tears the connection down.
            if( 1 >= GetCount(connectionId) )
            {
                // This fetch also raises the count and throws for an unknown id, so closing an id
                // that was never registered fails before anything is removed; the raised count is
                // dropped by the removal below.
                IBUDBCConnection closeConnection = GetBUDBCConnection(connectionId);
                currentConnections.RemoveConnection(connectionId);
                connectionCounts.Remove(connectionId);
                // The id is released before the native close, so it is already free for the next
                // registration.
                closeConnection.CloseConnection();
            }
            else
            {
                connectionCounts[connectionId] = GetCount(connectionId) - 1;
            }
        }
    }
    /// <summary>
    /// Summary description for BUDBCConnections.
    /// </summary>
    /// 
    [Guid("2AA1E001-864C-4d0d-85C2-D0F6A89BBB7A")]
    [ComVisible(false)]
    public class BUDBCConnections
    {
        /// <summary>
        /// Maps boxed int ids to connections; the constructor assigns a fresh table to this static
        /// field.
        /// </summary>
        private static Hashtable connectionList;

        public BUDBCConnections()
        {
            connectionList = new Hashtable();
        }
        public int AddConnection(IBUDBCConnection connection)
        {
            int connectionId = 0;

            // Scans upward from 0 for the first unused key, so ids freed by RemoveConnection are
            // reused; with 0, 1 and 3 taken it returns 2.
            for(connectionId = 0; true == connectionList.ContainsKey(connectionId); connectionId++)
                ;

            connectionList.Add(connectionId, connection);
            return connectionId;

        }
        public void RemoveConnection(int connectionToRemove)
        {
            connectionList.Remove(connectionToRemove);
        }
        public IEnumerator GetEnumerator()
        {
            IEnumerator testEnumerator = connectionList.GetEnumerator();
            return testEnumerator;
        }
        public IBUDBCConnection GetConnection(int connectionToGet)
        {
            // The Hashtable indexer yields null for a missing key, so an unknown id returns null;
            // check ConnectionExists first.
            return((IBUDBCConnection)connectionList[connectionToGet]);
        }
        public bool ConnectionExists(int connectionToGet)
        {
            return(connectionList.ContainsKey(connectionToGet));
        }
    }
    /// <summary>
    /// Summary description for BUDBCCursor.
    /// </summary>
    /// 
    [Guid("E69D7E9E-5CDB-4a36-9CCF-B00BD8CD02F1")]
    [ComVisible(false)]
    public class BUDBCCursor
    {
        private DataTable m_cursorTable;
        /// <summary>
        /// Snapshot of the row count taken once in the constructor; rows added to the table
        /// afterwards, such as later errors, are never reached by MoveFirst or MoveNext.
        /// </summary>
        private int m_rowCount;
        /// <summary>
        /// -1 means positioned before the first row; MoveFirst sets it to 0 and MoveNext advances
        /// it by one.
        /// </summary>
        private int m_curRow;
        public BUDBCCursor(System.Data.DataTable inData)
        {
            m_cursorTable = inData;
            m_rowCount = inData.Rows.Count;
            m_curRow = -1;
        }

        public DataTable cursorTable
        {
            get{return m_cursorTable;}
            set{m_cursorTable = value;}
        }

        public int curRow
        {
            get{return m_curRow;}
            set{m_curRow = value;}
        }
        public int rowCount
        {
            get{return m_rowCount;}
            set{m_rowCount = value;}
        }

    }
    /// <summary>
    /// Summary description for BUDBCCursors.
    /// </summary>
    /// 
    [ComVisible(false)]
    [Guid("CC1B0016-E518-4f63-9E3F-F453092E3F31")]
    public class BUDBCCursors
    {
        /// <summary>
        /// Result sets of one connection, keyed by cursor id.
        /// </summary>
        Hashtable cursorList;
        public BUDBCCursors()
        {
            cursorList = new Hashtable();
        }
        public void addCursor(int index, BUDBCCursor cursor)
        {
            // Hashtable.Add throws ArgumentException for an index already in use, so callers take
            // the index from NextAvailableCursor first.
            cursorList.Add(index, cursor);
        }
        public void removeCursor(int cursorToRemove)
        {
            cursorList.Remove(cursorToRemove);
        }
        public System.Collections.IEnumerator GetEnumerator()
        {

            IEnumerator testEnumerator = cursorList.GetEnumerator();
            return testEnumerator;

        }
        public BUDBCCursor getCursor(int cursorToGet)
        {
            // Null for an unknown id, so the connection's column and row readers need an id that
            // is still open.
            return((BUDBCCursor)cursorList[cursorToGet]);
        }
        public bool cursorExists(int cursorToGet)
        {
            return(cursorList.ContainsKey(cursorToGet));

        }
    }
    /// <summary>
    /// Summary description for BUDBCOLEDBConnection.
    /// </summary>
    /// 
    [Guid("AB0B87F2-E77C-4be6-8BE5-4C1C642785FE")]
    public class BUDBCOLEDBConnection : IBUDBCConnection
    {
        private System.Data.OleDb.OleDbConnection m_conn;
        private System.Data.OleDb.OleDbCommand m_cmd;
        /// <summary>
        /// Null until BeginTrans; ExecuteQuery passes it to every command it builds, so statements
        /// join the open transaction when there is one.
        /// </summary>
        private System.Data.OleDb.OleDbTransaction m_trans;
        private System.Data.OleDb.OleDbDataAdapter m_adapter;
        BUDBCCursors oledbCursor = new BUDBCCursors();
        /// <summary>
        /// Error log for this connection: each caught failure appends one row carrying its message
        /// in ERROR_MESSAGE.
        /// </summary>
        private DataTable m_errorTable = new DataTable("ERRORMSG");
        private DataColumn m_errorMessage = new DataColumn("ERROR_MESSAGE", System.Type.GetType("System.String"));

        public BUDBCOLEDBConnection()
        {
            // Limits stored ERROR_MESSAGE values to 4096 characters.
            m_errorMessage.MaxLength = 4096;
            m_errorTable.Columns.Add(m_errorMessage);
        }
        /// <summary>
        /// Set by the login right after opening; the setter casts, so only an OleDbConnection is
        /// accepted.
        /// </summary>
        public object NativeConnection
        {
            get
            {
                return m_conn;
            }
            set
            {
                m_conn = (System.Data.OleDb.OleDbConnection)value;
            }
        }
        /// <summary>
        /// The manager calls this only when the last reference to the connection is closed.
        /// </summary>
        public void CloseConnection()
        {
            m_conn.Close();
        }
        public string GetConnectionName()
        {
            return "OLEDB";
        }
        public string GetConnectionProvider()
        {
            return m_conn.Provider;
        }
        public void BeginTrans()
        {
            try
            {
                // Keeps the transaction so later ExecuteQuery commands enlist in it until
                // CommitTrans or RollbackTrans.
                m_trans = m_conn.BeginTransaction();
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                // The message is logged before rethrowing, so the failure can still be read later
                // through an InitializeErrors cursor.
                DataRow newError = m_errorTable.NewRow();
                newError["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(newError);

                throw e;
            }
        }
        public void RollbackTrans()
        {
            try
            {
                m_trans.Rollback();
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                DataRow newError = m_errorTable.NewRow();
                newError["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(newError);

                throw e;
            }
        }
        public void CommitTrans()
        {
            try
            {
                m_trans.Commit();
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                DataRow newError = m_errorTable.NewRow();
                newError["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(newError);

                throw e;
            }
        }
        public int ExecutePendingQuery(string sqlString, BUDBCversionSet vSet)
        {
            // Returns -1, the same value ExecuteQuery uses for no cursor.
            return -1;
        }
        public int DeletePendingRows(string deleteStmt, int version_id)
        {
            // This method is not implemented for the OleDB usage at this time.
            return 0;
        }
        /// <summary>
        /// Returns a cursor id for a SELECT, whose whole result is loaded into memory, or -1 for
        /// any other statement, which runs as a non-query.
        /// </summary>
        public int ExecuteQuery(string sqlString)
        {
            DataTable resultTable;
            int cursorId = -1;

            try
            {
                m_cmd = new System.Data.OleDb.OleDbCommand(sqlString, m_conn, m_trans);
                // The adapter's own select command is replaced below by m_cmd, so the fill runs
                // inside the current transaction.
                m_adapter = new System.Data.OleDb.OleDbDataAdapter(sqlString, m_conn);

                // Takes the first six characters after leading blanks, in upper case, so " select
                // x" matches "SELECT"; a statement shorter than six characters gives an empty key
                // and falls to the non-query branch.
                switch (sqlString.TrimStart().Length >= 6 ? sqlString.TrimStart().Substring(0, 6).ToUpperInvariant() : "")
                {
                    case "select":
                    case "SELECT":
                    {
                        // The id is only reserved by the addCursor call below, so a failing fill
                        // leaves no cursor behind.
                        cursorId = NextAvailableCursor();
                        m_adapter.SelectCommand = m_cmd;

                        resultTable = new DataTable();
                        // Loading the schema first gives the columns the types, MaxLength and
                        // AllowDBNull that GetDataColType, GetDataColPrecision and
                        // GetDataColNullable read later.
                        m_adapter.FillSchema(resultTable, SchemaType.Mapped);
                        m_adapter.Fill(resultTable);
                        BUDBCCursor tmpCursor = new BUDBCCursor(resultTable);
                        oledbCursor.addCursor(cursorId, tmpCursor);
                        break;
                    }
                    case "update":
                    case "UPDATE":
                    case "insert":
                    case "INSERT":
                    case "delete":
                    case "DELETE":
                    // Every other statement, including UPDATE, INSERT, DELETE and the CREATE TABLE
                    // built by copyTable, runs through ExecuteNonQuery and returns -1.
                    default:
                        {
                            // Code inside should only be atomic database transaction.
                            m_cmd.ExecuteNonQuery();
                            break;
                        }
                }
                
            }
            catch(System.Exception e)
            {
                // Any exception, not only OleDbException, is logged here before being rethrown.
                DataRow newError = m_errorTable.NewRow();
                newError["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(newError);
                cursorId = -1;

                throw e;                
            }

            return cursorId;
        }
        /// <summary>
        /// Returns a cursor listing the database's tables, restricted to type TABLE and reduced to
        /// a single column.
        /// </summary>
        public int DescribeDatabase()
        {
            DataTable resultTable;
            int cursorId = -1;      // Set to invalid cursor id.

            // The id is chosen before the lookup; if the lookup throws, nothing is stored and the
            // id stays free.
            cursorId = NextAvailableCursor();

            try
            {
                 resultTable = new DataTable();
                // The restriction array fills the catalog, schema, name and type positions, and
                // only the type is constrained.
                resultTable = m_conn.GetOleDbSchemaTable(
                              System.Data.OleDb.OleDbSchemaGuid.Tables,
                              new object[] {null, null, null, "TABLE"});

                // Remove all unnecessary columns from resultTable.
                for (int i = resultTable.Columns.Count - 1; i >= 0; --i)
				{
					// The loop walks from the last column down so that each removal does not shift
					// the ordinals still to be visited; only the column at ordinal 2 survives.
					if(i != 2)
					{
                        resultTable.Columns.RemoveAt(i);
					}
				}

                // Add resultTable to a new implimentation of BUDBCCursor.
                BUDBCCursor tmpCursor = new BUDBCCursor(resultTable);

                // Add tmpCursor to a new implimentation of BUDBCCursors.
                oledbCursor.addCursor(cursorId, tmpCursor);
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                DataRow newError = m_errorTable.NewRow();
                newError["ERROR_MESSAGE"] = e.ToString();
                m_errorTable.Rows.Add(newError);
                cursorId = -1;

                throw e;
            }

            return cursorId;
        }
        /// <summary>
        /// Returns a cursor whose rows describe the named column of the named table, positioned
        /// before the first row.
        /// </summary>
        public int DescribeColumn(string tabname, string colname)
        {
            DataTable resultTable;
            int cursorId = -1;      // Set to invalid cursor id.

            cursorId = NextAvailableCursor();

            try
            {
                resultTable = new DataTable();
                resultTable = m_conn.GetOleDbSchemaTable(
                            System.Data.OleDb.OleDbSchemaGuid.Columns,
                    new object[] {null, null, tabname, colname});

                if(resultTable.Rows.Count == 0)
                {
                    // Zero matching rows throws IndexOutOfRangeException, which the OleDbException
                    // handler below does not catch, so this failure is not logged.
                    throw new IndexOutOfRangeException();
                }

                // Add resultTable to a new implimentation of BUDBCCursor.
                BUDBCCursor tmpCursor = new BUDBCCursor(resultTable);

                // Add tmpCursor to a new implimentation of BUDBCCursors.
                oledbCursor.addCursor(cursorId, tmpCursor);
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                DataRow newError = m_errorTable.NewRow();
                newError["ERROR_MESSAGE"] = e.ToString();
                m_errorTable.Rows.Add(newError);
                cursorId = -1;

                throw e;
            }

            return cursorId;
        }
        /// <summary>
        /// Wraps the live error table itself, not a copy; its row count is fixed at this moment,
        /// and CloseQuery on this cursor clears the error log.
        /// </summary>
        public int InitializeErrors()
        {
            BUDBCCursor tmpCursor;
            int cursorId = -1;      // Set to invalid cursor id.

            cursorId = NextAvailableCursor();

            tmpCursor = new BUDBCCursor(m_errorTable);
            oledbCursor.addCursor(cursorId, tmpCursor);
            
            return cursorId;
        }
        private int NextAvailableCursor()
        {
            // Find the first cursor with no table of data.
            int nextCursor = 0;
            // Returns the lowest unused non-negative id; with cursors 0 and 2 open it returns 1.
            for(nextCursor = 0; true == oledbCursor.cursorExists(nextCursor); nextCursor++) 
                ;
            return nextCursor;
        }
        public int GetColumnCount(int cursorId)
        {
            BUDBCCursor tmpCursor = oledbCursor.getCursor(cursorId);
            return (tmpCursor.cursorTable.Columns.Count);
        }
        /// <summary>
        /// Reads the current row's field as text; before the first move (curRow -1) it returns an
        /// empty string, so call MoveFirst or MoveNext and check for QueryNotFinished first.
        /// </summary>
        public string GetString(int columnIndex, int cursorId)
        {
            BUDBCCursor tmpCursor = oledbCursor.getCursor(cursorId);
            string tmpString = "";

            if (-1 < tmpCursor.curRow)
            {       
                if (BUDBCDBDataTypes.BitType == this.GetDataColType(columnIndex, cursorId))
                {
                    if ("TRUE" == tmpCursor.cursorTable.Rows[tmpCursor.curRow][columnIndex].ToString().ToUpper())
                    {
                        tmpString = "0";
                    }
                    else
                    {
                        tmpString = "1";
                    }
                }
                else
                {
                    //  use of "Trim" method - removes padding spaces in fixed record length char types
                    tmpString = tmpCursor.cursorTable.Rows[tmpCursor.curRow][columnIndex].ToString();
                    // DBNull fields come out as empty strings, because DBNull.ToString yields an
                    // empty string.
                    tmpString = tmpString.Trim();
                }
            }    
            return tmpString;
        }
        /// <summary>
        /// Classifies a result column by the .NET type name that ExecuteQuery's fill gave it; an
        /// Int32 column gives IntegerType and a DateTime column gives DateType.
        /// </summary>
        public BUDBCDBDataTypes GetDataColType(int columnIndex, int cursorId)
        {
            BUDBCDBDataTypes returnType = BUDBCDBDataTypes.UnknownType;
            BUDBCCursor tmpCursor = oledbCursor.getCursor(cursorId);
            int colCount;

            // Searches by ordinal instead of indexing, so an index with no column returns
            // UnknownType instead of throwing.
            foreach( DataColumn col in tmpCursor.cursorTable.Columns)
            {
                colCount = col.Ordinal;
                if(colCount == columnIndex)
                {
                    DataColumn tmpColumn = col;
                    switch(tmpColumn.DataType.Name)
                    {
                        case "VARCHAR":
                        case "String":
                        case "Guid":
                            returnType = BUDBCDBDataTypes.StringType;
                            break;
                        case "INTEGER":
                        case "Integer":
                        case "Int64":
                        case "Int32":
                            returnType = BUDBCDBDataTypes.IntegerType;
                            break;
                        case "SMALLINT":
                        case "Smallint":
                        case "Int16":
                        case "Single":
                            returnType = BUDBCDBDataTypes.ShortType;
                            break;
                        case "BYTE":
                        case "Byte":
                            returnType = BUDBCDBDataTypes.ByteType;
                            break;
                        case "BOOLEAN":
                        case "Boolean":
                        case "BIT":
                        case "Bit":
                            returnType = BUDBCDBDataTypes.BitType;
                            break;
                        case "DOUBLE":
                        case "Double":
                            returnType = BUDBCDBDataTypes.DoubleType;
                            break;
                        case "REAL":
                        case "Real":
                            returnType = BUDBCDBDataTypes.RealType;
                            break;
                        case "DECIMAL":
                        case "Decimal":
                            returnType = BUDBCDBDataTypes.DecimalType;
                            break;
                        case "DATETIME":
                        case "Datetime":
                        case "DateTime":
                            returnType = BUDBCDBDataTypes.DateType;
                            break;
                        default:
                            returnType = BUDBCDBDataTypes.UnknownType;
                            break;
                    }
                    return returnType;
                }
            }
            return returnType;
        }
        public int GetDataColScale(int columnIndex, int cursorId)
        {
            // This method is not implemented 
            return 0;
        }
        /// <summary>
        /// Returns DataColumn.MaxLength, which FillSchema sets for text columns; other columns keep
        /// the DataColumn default of -1, and an index with no column gives 0.
        /// </summary>
        public int GetDataColPrecision(int columnIndex, int cursorId)
        {
            BUDBCCursor tmpCursor = oledbCursor.getCursor(cursorId);
            int colCount;

            foreach( DataColumn col in tmpCursor.cursorTable.Columns)
            {
                colCount = col.Ordinal;
                if(colCount == columnIndex)
                {
                    DataColumn tmpColumn = col;
                    return tmpColumn.MaxLength;
                }
            }
            return 0;
        }
        /// <summary>
        /// Reads AllowDBNull as set by FillSchema; returns false if no column has that ordinal.
        /// </summary>
        public bool GetDataColNullable(int columnIndex, int cursorId)
        {
            BUDBCCursor tmpCursor = oledbCursor.getCursor(cursorId);
            int colCount;

            foreach( DataColumn col in tmpCursor.cursorTable.Columns)
            {
                colCount = col.Ordinal;
                if(colCount == columnIndex)
                {
                    DataColumn tmpColumn = col;
                    return tmpColumn.AllowDBNull;
                }
            }
            return false;

        }
        /// <summary>
        /// Creates tableOut with the column names of tableIn, mapping String to VARCHAR, Int32 and
        /// Int16 to NUMBER, DateTime to DATE and anything else to VARCHAR; no rows are copied.
        /// </summary>
        public void copyTable(string tableOut, string tableIn)
        {
            string qstr = "select * from " + tableIn;
            string cstr = "create table " + tableOut + " ( ";
            int cursId = ExecuteQuery(qstr);
            int nCols = this.GetColumnCount(cursId);

            BUDBCCursor curs = oledbCursor.getCursor(cursId);
            DataColumnCollection cols = curs.cursorTable.Columns;

            // With columns ID (Int32) and NAME (String) and tableOut T, the statement becomes
            // "create table T ( ID NUMBER, NAME VARCHAR)".
            foreach(DataColumn col in cols)
            {
                cstr = cstr + col.ColumnName + " ";
                switch(col.DataType.Name)
                {
                    case "String":
                        cstr = cstr + "VARCHAR";
                        break;
                    case "Int32":
                    case "Int16":
                        cstr = cstr + "NUMBER";
                        break;
                    case "DateTime":
                        cstr = cstr + "DATE";
                        break;
                    default:
                        cstr = cstr + "VARCHAR";
                        break;
                }
                // The last ordinal closes the column list; every other column is followed by a
                // comma.
                if(col.Ordinal == nCols - 1)
                    cstr = cstr + ")";
                else
                    cstr = cstr + ", ";
            }
            // The source cursor is released before the CREATE runs through ExecuteQuery's
            // non-query branch.
            CloseQuery(cursId);
            ExecuteQuery(cstr);
        }
        public void CloseQuery(int cursorId)
        {
            // Close the open data table and cursor.
            if(true == oledbCursor.cursorExists(cursorId))
            {
                BUDBCCursor closeCursor = oledbCursor.getCursor(cursorId);

                // Clearing empties the rows of the table the cursor holds; for an InitializeErrors
                // cursor, that table is the connection's error log.
                closeCursor.cursorTable.Clear();
                oledbCursor.removeCursor(cursorId);

                return;
            }

            // An unknown id is logged to the error table and then thrown as
            // ArgumentOutOfRangeException.
            ArgumentOutOfRangeException testCursorId = new ArgumentOutOfRangeException("cursorId");
            DataRow newError = m_errorTable.NewRow();
            newError["ERROR_MESSAGE"] = testCursorId.Message;
            m_errorTable.Rows.Add(newError);

            throw testCursorId;
        }
        /// <summary>
        /// Rewinds to row 0 and reports QueryFinished only when the result has no rows.
        /// </summary>
        public BUDBCDBReturnCodes MoveFirst(int cursorId)
        {
            BUDBCDBReturnCodes returnState = BUDBCDBReturnCodes.QueryError;
            BUDBCCursor tmpCursor = oledbCursor.getCursor(cursorId);

            tmpCursor.curRow = 0;
            if (tmpCursor.curRow >= tmpCursor.rowCount)
            {
                returnState = BUDBCDBReturnCodes.QueryFinished;
            }
            else
            {
                returnState = BUDBCDBReturnCodes.QueryNotFinished;
            }
            return returnState;
        }
        public BUDBCDBReturnCodes MoveNext(int cursorId)
        {
            BUDBCDBReturnCodes returnState = BUDBCDBReturnCodes.QueryError;
            BUDBCCursor tmpCursor = oledbCursor.getCursor(cursorId);

            // From a fresh cursor at -1, the first call lands on row 0; with 2 rows the calls
            // return QueryNotFinished, QueryNotFinished, then QueryFinished, and curRow keeps
            // rising on further calls.
            tmpCursor.curRow++;
            if (tmpCursor.curRow >= tmpCursor.rowCount)
            {
                returnState = BUDBCDBReturnCodes.QueryFinished;
            }
            else
            {
                returnState = BUDBCDBReturnCodes.QueryNotFinished;
            }
            return returnState;
        }
        public string GetName(int columnIndex, int cursorId)
        {
            BUDBCCursor tmpCursor = oledbCursor.getCursor(cursorId);
            int colCount;

            foreach( DataColumn col in tmpCursor.cursorTable.Columns)
            {
                colCount = col.Ordinal;
                if(colCount == columnIndex)
                {
                    DataColumn tmpColumn = col;
                    return tmpColumn.ColumnName;
                }
            }
            // An index with no column returns a single space.
            return " ";
        }
        public string GetCursorXML(int cursorId)
        {
            BUDBCCursor getCursorXML;
            DataSet registryDataSet = new DataSet();

            if(true == oledbCursor.cursorExists(cursorId))
            {
                getCursorXML = oledbCursor.getCursor(cursorId);
                // A copy is added so the cursor's own table stays outside this temporary DataSet.
                registryDataSet.Tables.Add(getCursorXML.cursorTable.Copy());
                // GetXml returns the data without schema, as one element per row.
                return (registryDataSet.GetXml());
            }

            ArgumentOutOfRangeException testCursorId = new ArgumentOutOfRangeException("cursorId");
            DataRow newError = m_errorTable.NewRow();
            newError["ERROR_MESSAGE"] = testCursorId.Message;
            m_errorTable.Rows.Add(newError);

            throw testCursorId;
        }
        /// <summary>
        /// Looks up the declared type through the schema instead of a query, mapping the numeric
        /// type code to the same BUDBCDBDataTypes values that GetDataColType uses.
        /// </summary>
        public BUDBCDBDataTypes GetColumnType(string tabname, string colname)
        {
            BUDBCCursor tmpCursor;
            int describeCursor = 0;
            int dataType = 0;
            BUDBCDBDataTypes returnType = BUDBCDBDataTypes.UnknownType;
            string tmpString;

            try
            {
                describeCursor = this.DescribeColumn(tabname, colname.Trim());
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                throw e;
            }

            tmpCursor = oledbCursor.getCursor(describeCursor);


            // Moves the fresh cursor from -1 onto the first row; the finished branch covers an
            // empty result, and only the first matching row is read.
            if (BUDBCDBReturnCodes.QueryFinished == this.MoveNext(describeCursor))
            {
                CloseQuery(describeCursor);
                return BUDBCDBDataTypes.UnknownType;
            }

            // Index 11 of that row supplies the numeric code that the switch below compares
            // against BUDBCDataTypes.
            tmpString = tmpCursor.cursorTable.Rows[tmpCursor.curRow][11].ToString();
            dataType = int.Parse(tmpString);

            // The cursor is closed before the switch, so each path that gets this far releases its
            // cursor id.
            CloseQuery(describeCursor);

            switch (dataType)
            {
                case (int) BUDBCDataTypes.DBTYPE_STR:
                case  (int) BUDBCDataTypes.DBTYPE_WSTR:
                    returnType = BUDBCDBDataTypes.StringType;
                    break;
                case  (int) BUDBCDataTypes.DBTYPE_I4:
                case  (int) BUDBCDataTypes.DBTYPE_I1:
                case  (int) BUDBCDataTypes.DBTYPE_UI2:
                case  (int) BUDBCDataTypes.DBTYPE_UI4:
                case  (int) BUDBCDataTypes.DBTYPE_I8:
                case  (int) BUDBCDataTypes.DBTYPE_UI8:
                    returnType = BUDBCDBDataTypes.IntegerType;
                    break;
                case (int) BUDBCDataTypes.DBTYPE_I2:
                    returnType = BUDBCDBDataTypes.ShortType;
                    break;
                case  (int) BUDBCDataTypes.DBTYPE_BYTES:
                    returnType = BUDBCDBDataTypes.ByteType;
                    break;
                case  (int) BUDBCDataTypes.DBTYPE_R4:
                case  (int) BUDBCDataTypes.DBTYPE_R8:
                    returnType = BUDBCDBDataTypes.RealType;
                    break;
                case  (int) BUDBCDataTypes.DBTYPE_DECIMAL:
                    returnType = BUDBCDBDataTypes.DecimalType;
                    break;
                case  (int) BUDBCDataTypes.DBTYPE_DATE:
                case  (int) BUDBCDataTypes.DBTYPE_DBDATE:
                case  (int) BUDBCDataTypes.DBTYPE_DBTIME:
                case  (int) BUDBCDataTypes.DBTYPE_DBTIMESTAMP:
                    returnType = BUDBCDBDataTypes.DateType;
                    break;
                default:
                    returnType = BUDBCDBDataTypes.UnknownType;
                    break;
            }
            return returnType;
        }
        public int GetColumnScale(string tabname, string colname)
        {
            BUDBCCursor tmpCursor;
            int describeCursor = 0;
            int columnScale = 0;
            string tmpString;
            try
            {
                describeCursor = this.DescribeColumn(tabname, colname.Trim());
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                throw e;
            }

            tmpCursor = oledbCursor.getCursor(describeCursor);

            if (BUDBCDBReturnCodes.QueryFinished == this.MoveNext(describeCursor))
            {
                CloseQuery(describeCursor);
                return 0;
            }

            // Index 16 is read as text; an empty field, as a null value gives, leaves the scale at
            // 0.
            tmpString = tmpCursor.cursorTable.Rows[tmpCursor.curRow][16].ToString();
            if("" != tmpString)
                columnScale = int.Parse(tmpString);

            CloseQuery(describeCursor);
        
            return columnScale;
        }
        public int GetColumnPrecision(string tabname, string colname)
        {
            BUDBCCursor tmpCursor;
            int describeCursor = 0;
            int columnPrecision = 0;
            string tmpString;
            try
            {
                describeCursor = this.DescribeColumn(tabname, colname.Trim());
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                throw e;
            }

            tmpCursor = oledbCursor.getCursor(describeCursor);

            if (BUDBCDBReturnCodes.QueryFinished == this.MoveNext(describeCursor))
            {
                CloseQuery(describeCursor);
                return 0;
            }

            // Index 15 is read the same way; an empty field leaves the precision at 0.
            tmpString = tmpCursor.cursorTable.Rows[tmpCursor.curRow][15].ToString();
            if("" != tmpString)
                columnPrecision = int.Parse(tmpString);


            CloseQuery(describeCursor);

            return columnPrecision;
        }
        public bool GetColumnNullable(string tabname, string colname)
        {
            BUDBCCursor tmpCursor;
            int describeCursor = 0;
            bool nullable = false;
            try
            {
                describeCursor = this.DescribeColumn(tabname, colname.Trim());
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                throw e;
            }

            tmpCursor = oledbCursor.getCursor(describeCursor);

            if (BUDBCDBReturnCodes.QueryFinished == this.MoveNext(describeCursor))
            {
                CloseQuery(describeCursor);
                return nullable;
            }

            // Index 10 is cast straight to bool.
            nullable = (bool)tmpCursor.cursorTable.Rows[tmpCursor.curRow][10];

            CloseQuery(describeCursor);

            return nullable;
        }
        public int GetColumnLength(string tabname, string colname)
        {
            BUDBCCursor tmpCursor;
            int describeCursor = 0;
            int maximumLength = 0;
            string tmpString;

            try
            {
                describeCursor = this.DescribeColumn(tabname, colname.Trim());
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                throw e;
            }

            tmpCursor = oledbCursor.getCursor(describeCursor);

            if (BUDBCDBReturnCodes.QueryFinished == this.MoveNext(describeCursor))
            {
                CloseQuery(describeCursor);
                return maximumLength;
            }

            // Index 13 is read as text; an empty field leaves the length at 0.
            tmpString = tmpCursor.cursorTable.Rows[tmpCursor.curRow][13].ToString();
            if("" != tmpString)
                maximumLength = int.Parse(tmpString);

            CloseQuery(describeCursor);

            // Some provider return -1 to indicate an unlimited maximum length.  that is bad.
            if (maximumLength < 0)
                maximumLength = 0;
            return maximumLength;
        }
    }
    /// <summary>
    /// Summary description for BUDBCOLEDBLogin.
    /// </summary>
    /// 
    [Guid("8ED2A466-5175-4864-9257-81050A067031")]
    public class BUDBCOLEDBLogin : IBUDBCLogin
    {

        public BUDBCOLEDBLogin()
        {
        }
        /// <summary>
        /// Returns the registered connection id, or -1 when opening fails with an OleDbException,
        /// after showing the error text in a message box; other exception types propagate.
        /// </summary>
        public int Connect(string connectString)
        {
            System.Data.OleDb.OleDbConnection jetConn = null;
            int retCode = -1;

            try
            {
                jetConn = 
                    new System.Data.OleDb.OleDbConnection(connectString);    
                jetConn.Open();
                
                // A new manager instance is enough here because its registry is static.
                BUDBCConnectionManager NRMConn = new BUDBCConnectionManager();

                BUDBCOLEDBConnection myConn = new BUDBCOLEDBConnection();
                myConn.NativeConnection = jetConn;

                // The new id starts with no references; the first GetBUDBCConnection brings its
                // count to 1.
                retCode = NRMConn.SetBUDBCConnection(myConn);
            }
            catch(System.Data.OleDb.OleDbException e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }

            return retCode;
        }
    }
}
