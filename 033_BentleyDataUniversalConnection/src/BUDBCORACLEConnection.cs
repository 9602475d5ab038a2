using Microsoft.Win32;
using System;
using System.Data;
using System.Runtime.InteropServices;
using ORA = Oracle.DataAccess.Client;

namespace Bentley.Data.UniversalConnection
{
    /// <summary>
    /// Supports communication with an Oracle database via the Oracle.DataAccess.Client
    /// driver.
    /// </summary>
    [Guid("EBAFE4DD-69D4-4b46-871D-023A62880BA2")]
    public class BUDBCORACLEConnection : IBUDBCConnection
    {
        private ORA.OracleConnection m_conn;
        private ORA.OracleTransaction m_trans;
        private ORA.OracleCommand m_cmd;
        private ORA.OracleDataAdapter m_adapter;
        private BUDBCCursors oracleCursor = new BUDBCCursors();         
        private System.Data.DataTable m_errorTable = new DataTable("ERRORMSG");
        private System.Data.DataColumn m_errorMessage = new DataColumn("ERROR_MESSAGE", Type.GetType("System.String"));
        private int m_longFetchSize = 4096;
        //-------------------------------------------

        public BUDBCORACLEConnection()
        {
            #region Create ERROR Datatable

            // setup error object
            m_errorMessage.MaxLength = 4096;
            // The error table gets its one column before any method can add a row.
            // InitializeErrors exposes this table through a cursor, and rows pile up for the life
            // of the connection.
            m_errorTable.Columns.Add(m_errorMessage);

            int len;
            // The environment value can only raise the LONG fetch size, never lower it. For
            // example, 2000 leaves 4096 in place and 10000 replaces it.
            string strlen = GetConfigVariable("MS_ORACLELONGBYTEMAX");

            if (strlen != null && strlen != "")
            {
                // int.Parse throws on a non-numeric value, so a bad variable makes the constructor
                // itself fail.
                len = int.Parse(strlen);

                if (m_longFetchSize < len)
                    m_longFetchSize = len;
            }

            #endregion
        }

        private string GetConfigVariable(string variable)
        {
            return Environment.GetEnvironmentVariable(variable);
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a '...' SQL literal. For example,
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Removes leading white space and leading -- or /* */ comments from a statement.
        /// </summary>
        private static string StripLeadingComments(string sql)
        {
            string s = sql.TrimStart();
            while (true)
            {
                if (s.StartsWith("--"))
                {
                    int nl = s.IndexOf('\n');
                    s = nl < 0 ? "" : s.Substring(nl + 1).TrimStart();
                }
                else if (s.StartsWith("/*"))
                {
                    int end = s.IndexOf("*/", 2);
                    s = end < 0 ? "" : s.Substring(end + 2).TrimStart();
                }
                else
                {
                    return s;
                }
            }
        }

        /// <summary>
        /// Upper-cases the name and quotes each dot-separated part, doubling any embedded double
        /// quote. For example, "scott.emp" becomes "SCOTT"."EMP".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            string[] parts = name.Trim().ToUpper().Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "\"" + parts[i].Trim().Replace("\"", "\"\"") + "\"";
            }
            return string.Join(".", parts);
        }

        /***************************************************************
         *  Connection Properties
         ***************************************************************/
        public object NativeConnection
        {
            get { return m_conn; }
            // The cast throws InvalidCastException for anything that is not an OracleConnection.
            // The connection is stored as given, so this class never opens it.
            set { m_conn = (ORA.OracleConnection)value; }
        }

        /***************************************************************
         *  Function:   CloseConnection
         *  Purpose:    Closes the database connection.
         ***************************************************************/
        public void CloseConnection()
        {
            //
            // Close the Connection and release memory
            //
            m_conn.Close();
        }

        /***************************************************************
         *  Function:   GetConnectionName
         *  Purpose:    Returns the database type.
         ***************************************************************/
        public string GetConnectionName()
        {
            return "ORACLE";
        }
        /***************************************************************
         *  Function:   GetConnectionProvider
         *  Purpose:    Returns the database provider.
         ***************************************************************/
        public string GetConnectionProvider()
        {
            return "";
        }

        /***************************************************************
         *  Function:   BeginTrans
         *  Purpose:    Defines the start of a pending transaction.
         ***************************************************************/
        public void BeginTrans()
        {
            try
            {
                // Only one transaction is tracked; calling this again replaces m_trans with no
                // commit or rollback of the earlier one.
                m_trans = m_conn.BeginTransaction();
            }
            catch (Exception e)
            {
                DataRow dr = m_errorTable.NewRow();
                dr["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(dr);
                throw e;
            }
        }

        /***************************************************************
         *  Function:   RollbackTrans
         *  Purpose:    Cancel all pending commands and restore all
         *              data to before the BeginTrans call.
         ***************************************************************/
        public void RollbackTrans()
        {
            try
            {
                // m_trans is not cleared after Rollback or Commit, so it still refers to the
                // finished transaction.
                m_trans.Rollback();
            }
            catch (Exception e)
            {
                DataRow dr = m_errorTable.NewRow();
                dr["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(dr);
                throw e;
            }
        }
        /***************************************************************
         *  Function:   CommitTrans
         *  Purpose:    Applies all the pending commands within the 
         *              current transaction to the database.
         ***************************************************************/
        public void CommitTrans()
        {
            try
            {
                m_trans.Commit();
            }
            catch (Exception e)
            {
                DataRow dr = m_errorTable.NewRow();
                dr["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(dr);
                throw e;
            }
        }
        /***************************************************************
        *  Function:   ExecutePendingQuery
        *  Purpose:    Pending queries are not supported by this
        *              connection; always returns -1.
        ***************************************************************/
        public int ExecutePendingQuery(string sqlString, BUDBCversionSet vSet)
        {
            return -1;
        }

        /***************************************************************
         *  Function:   DeletePendingRows
         *  Purpose:    Pending rows are not supported by this
         *              connection; always returns 0.
         ***************************************************************/
        public int DeletePendingRows(string deleteStmt, int version_id)
        {
            return 0;
        }

        /***************************************************************
       *  Function:   ExecuteQuery
       *  Purpose:    Execute a SQL statement against the datasource.
       *              A SELECT statement fills a new cursor whose id
       *              is returned; any other statement is executed
       *              directly and -1 is returned.
       ***************************************************************/
        public int ExecuteQuery(string sqlString)
        {
            System.Data.DataTable dbTable;
            int retCursor = -1;
            BUDBCCursor curCursor;
            DataRow dr;

            try
            {
                // create Oracle command object
                m_cmd = new ORA.OracleCommand(sqlString, m_conn);
                m_adapter = new ORA.OracleDataAdapter(sqlString, m_conn);

                // Only the first six characters pick the branch, so a statement shorter than six
                // characters runs as a non-query. Leading spaces and comments are skipped, and a
                // query starting with a WITH clause is treated as a SELECT.
                string head = StripLeadingComments(sqlString);
                string cmd = (head + "      ").Substring(0, 6).ToUpper();
                if (cmd.StartsWith("WITH") && char.IsWhiteSpace(cmd[4]))
                {
                    cmd = "SELECT";
                }
                switch (cmd)
                {
                    case "UPDATE":
                    case "INSERT":
                    case "DELETE":
                    // UPDATE, INSERT and DELETE share the default branch, so every statement not
                    // starting with SELECT runs through ExecuteNonQuery and the method returns -1.
                    default:
                        // just run the command
                        m_cmd.ExecuteNonQuery();
                        break;
                    case "SELECT":
                        // The id is taken before the fill but registered only after it succeeds,
                        // so a failed SELECT leaves the id free for the next call.
                        retCursor = NextAvailableCursor();

                        // InitialLONGFetchSize must be set before the adapter fills, or LONG
                        // columns come back cut to the provider's smaller default.
                        m_cmd.InitialLONGFetchSize = m_longFetchSize;
                        m_adapter.SelectCommand = m_cmd;
                        dbTable = new DataTable();

                        // grabs the schema for table creation.
                        m_adapter.FillSchema(dbTable, SchemaType.Mapped);

                        // now fill with data.
                        m_adapter.Fill(dbTable);

                        // create a cursor to handle the query destination type
                        curCursor = new BUDBCCursor(dbTable);
                        // add this cursor to the list of cursors
                        oracleCursor.addCursor(retCursor, curCursor);
                        break;
                }
            }
            catch (Exception e)
            {
                dr = m_errorTable.NewRow();
                dr["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(dr);
                // Resetting to -1 has no effect because the exception is rethrown; callers never
                // receive a cursor id from a failed call.
                retCursor = -1;
                // Rethrowing the caught variable resets the stack trace to this line, so the trace
                // no longer shows where the provider failed.
                throw e;
            }

            return retCursor;
        }

        /***************************************************************
         *  Function:   DescribeDatabase
         *  Purpose:    Execute a query against the datasource that 
         *              returns information about the structure
         *              of the database (tables and columns).
         *              This function will return an 'retCursor' which
         *              will hold the rowset that was generated from the
         *              statement.
         ***************************************************************/
        public int DescribeDatabase()
        {
            string sqlString;
            BUDBCCursor curCursor;
            System.Data.DataTable dbTable;
            int retCursor = -1;

            // get the next available cursor
            retCursor = NextAvailableCursor();

            try
            {
                // this gets the table names only...
                sqlString = "select table_name from user_tables";
                m_cmd = new ORA.OracleCommand("select table_name from user_tables", m_conn);
                m_adapter = new ORA.OracleDataAdapter(sqlString, m_conn);

                m_adapter.SelectCommand = m_cmd;
                dbTable = new DataTable();

                // now fill with data.
                m_adapter.Fill(dbTable);

                // create a cursor to handle the query destination type
                curCursor = new BUDBCCursor(dbTable);
                // add this cursor to the list of cursors
                oracleCursor.addCursor(retCursor, curCursor);
            }
            catch (Exception e)
            {
                DataRow dr = m_errorTable.NewRow();
                dr["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(dr);
                retCursor = -1;
                throw e;
            }

            return retCursor;

        }

        /***************************************************************
         *  Function:   DescribeColumn
         *  Purpose:    Execute a query against the datasource that 
         *              returns information about the structure
         *              of the database (tables and columns).
         *              This function will return an 'retCursor' which
         *              will hold the row that was generated from the
         *              statement.
         ***************************************************************/
        public int DescribeColumn(string tabname, string colname)
        {
            string sqlString;
            BUDBCCursor curCursor;
            System.Data.DataTable dbTable;
            int retCursor = -1;

            // get the next available cursor
            retCursor = NextAvailableCursor();

            try
            {
                // this gets the column information only...
                //
                // select * from USER_TAB_COLUMNS where TABLE_NAME = 'AE_BUILDING' and COLUMN_NAME = 'NAME'
                sqlString = "select * from USER_TAB_COLUMNS where TABLE_NAME = '" + QuoteLiteral(tabname.ToUpper()) + "'and COLUMN_NAME = '"
                    + QuoteLiteral(colname.ToUpper()) + "'";

                m_cmd = new ORA.OracleCommand(sqlString, m_conn);
                m_adapter = new ORA.OracleDataAdapter(sqlString, m_conn);

                m_adapter.SelectCommand = m_cmd;
                dbTable = new DataTable();

                // now fill with data.
                m_adapter.Fill(dbTable);

                // create a cursor to handle the query destination type
                curCursor = new BUDBCCursor(dbTable);
                // add this cursor to the list of cursors
                oracleCursor.addCursor(retCursor, curCursor);
            }
            catch (Exception e)
            {
                DataRow dr = m_errorTable.NewRow();
                dr["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(dr);
                retCursor = -1;
                throw e;
            }

            return retCursor;

        }
        /***************************************************************
         *  Function:   InitializeErrors
         *  Purpose:    Takes the errorsfrom list and puts it into cursor
         ***************************************************************/
        public int InitializeErrors()
        {
            BUDBCCursor curCursor;
            int retCursor = -1;

            // get the next available cursor
            retCursor = NextAvailableCursor();
            // The cursor wraps the live error table, not a copy, so closing this cursor clears
            // every error message that has been recorded.
            curCursor = new BUDBCCursor(m_errorTable);

            // add this cursor to the list of cursors
            oracleCursor.addCursor(retCursor, curCursor);
            return retCursor;
        }


        ///////////////////// INTERNAL FUNCTIONS OF THIS CONNECTION //////////////////

        private int NextAvailableCursor()
        {
            // Returns the lowest free id, so ids freed by CloseQuery are reused. With cursors 0
            // and 2 open, the next id is 1.
            int x = 0;

            x = 0;
            while (oracleCursor.cursorExists(x))
            {
                x++;
            }

            return x;
        }


        /***************************************************************
         *  RESULTS FUNCTIONS
         ***************************************************************/

        public int GetColumnCount(int cursorId)
        {
            BUDBCCursor curCursor = oracleCursor.getCursor(cursorId);

            return curCursor.cursorTable.Columns.Count;
        }

        public string GetString(int columnIndex, int cursorId)
        {
            BUDBCCursor curCursor = oracleCursor.getCursor(cursorId);
            string retVal = "";

            // curRow is -1 before the first move, and in that case an empty string comes back
            // instead of an exception. A row past the end is not checked here, so IndexOutOfRange
            // can still be thrown.
            if (-1 < curCursor.curRow)
            {
                // DBNull converts to an empty string, and the value is then trimmed, so padded
                // CHAR values lose their trailing blanks.
                retVal = curCursor.cursorTable.Rows[curCursor.curRow][columnIndex].ToString();
                retVal = retVal.Trim();
            }
            return retVal;
        }

        public BUDBCDBDataTypes GetDataColType(int columnIndex, int cursorId)
        {
            BUDBCDBDataTypes retCode = BUDBCDBDataTypes.UnknownType;
            BUDBCCursor curCursor = oracleCursor.getCursor(cursorId);

            int ordinalVal;
            System.Data.DataColumn temp;
            System.Data.DataColumnCollection columns = curCursor.cursorTable.Columns;

            foreach (System.Data.DataColumn column in columns)
            {
                ordinalVal = column.Ordinal;

                if (ordinalVal == columnIndex)
                {
                    temp = column;
                    // The match is on the .NET type name, so only entries like String, Int32 and
                    // DateTime can hit. The upper-case SQL-style names never equal a CLR type
                    // name.
                    switch (temp.DataType.Name)
                    {
                        case "VARCHAR":
                        case "String":
                        case "TimeSpan":
                            retCode = BUDBCDBDataTypes.StringType;
                            break;

                        case "INTEGER":
                        case "Integer":
                        case "Int16":
                        case "Int32":
                        case "Int64":
                            retCode = BUDBCDBDataTypes.IntegerType;
                            break;

                        case "SMALLINT":
                        case "Smallint":
                        // Single (float) is mapped to ShortType, not RealType.
                        case "Single":
                            retCode = BUDBCDBDataTypes.ShortType;
                            break;

                        case "BYTE":
                        case "Byte":
                        case "Byte[]":
                            retCode = BUDBCDBDataTypes.ByteType;
                            break;

                        case "BIT":
                        case "Bit":
                            retCode = BUDBCDBDataTypes.BitType;
                            break;

                        case "DOUBLE":
                        case "Double":
                            retCode = BUDBCDBDataTypes.DoubleType;
                            break;

                        case "REAL":
                        case "Real":
                            retCode = BUDBCDBDataTypes.RealType;
                            break;

                        case "DECIMAL":
                        case "Decimal":
                            retCode = BUDBCDBDataTypes.DecimalType;
                            break;

                        case "DATETIME":
                        case "Datetime":
                        case "DateTime":
                            retCode = BUDBCDBDataTypes.DateType;
                            break;

                        default:
                            retCode = BUDBCDBDataTypes.UnknownType;
                            break;
                    }//switch
                    return retCode;
                }//if
            }
            return retCode;
        }

        public int GetDataColScale(int columnIndex, int cursorId)
        {
            return 0;
        }

        public int GetDataColPrecision(int columnIndex, int cursorId)
        {
            BUDBCCursor curCursor = oracleCursor.getCursor(cursorId);

            int ordinalVal;
            System.Data.DataColumnCollection columns = curCursor.cursorTable.Columns;

            foreach (System.Data.DataColumn column in columns)
            {
                ordinalVal = column.Ordinal;

                if (ordinalVal == columnIndex)
                {
                    // MaxLength comes from FillSchema; it is -1 for columns with no length limit,
                    // such as numeric columns.
                    return column.MaxLength;
                }
            }
            return 0;
        }

        public bool GetDataColNullable(int columnIndex, int cursorId)
        {
            BUDBCCursor curCursor = oracleCursor.getCursor(cursorId);

            int ordinalVal;
            System.Data.DataColumnCollection columns = curCursor.cursorTable.Columns;

            foreach (System.Data.DataColumn column in columns)
            {
                ordinalVal = column.Ordinal;
                if (ordinalVal == columnIndex)
                {
                    return column.AllowDBNull;
                }
            }
            return false;
        }

        /***************************************************************
         *  OPEN-ENDED OTHER STUFF
         ***************************************************************/

        /***************************************************************
         *  Function:   copyTable
         *  Purpose:    Reads the rowset of tableIn and creates tableOut
         *              with identical columns and inserts into this table
         *              all of the rows from the rowset.     
         ***************************************************************/
        public void copyTable(string tableOut, string tableIn)
        {
            // Upper-casing both names means CREATE TABLE AS copies the rows but not constraints
            // such as NOT NULL on mslink. The ALTER that follows only applies when the name starts
            // with AE.
            string newCommand = "create table " + QuoteIdentifier(tableOut) + " AS (select * from " + QuoteIdentifier(tableIn) + ")";

            // Allow NULL Ms_Links in the 'CheckInTable'
            string nullCmd = "alter table " + QuoteIdentifier(tableOut) + " modify (mslink NULL)";

            ExecuteQuery(newCommand);

            // AE_ tables in the CheckInDataBase are handled weirdly
            if (tableOut.Substring(0, 2).ToUpper().CompareTo("AE") == 0)
            {
                ExecuteQuery(nullCmd);
            }
        }

        /***************************************************************
         *  Function:   CloseQuery
         *  Purpose:    Closes a query on the underlying sql interface
         *              releasing resources related to the query.  Throws
         *              ArgumentOutOfRangeException if the cursor does
         *              not exist.
         ***************************************************************/
        public void CloseQuery(int cursorId)
        {
            BUDBCCursor curCursor;

            if (oracleCursor.cursorExists(cursorId))
            {
                // get the cursor
                curCursor = oracleCursor.getCursor(cursorId);

                // empty the result table
                curCursor.cursorTable.Clear();

                // remove the cursor from the list
                oracleCursor.removeCursor(cursorId);
                return;
            }
            else
            {
                ArgumentOutOfRangeException eNoMoreCallsToHandle;
                DataRow dr;

                eNoMoreCallsToHandle = new ArgumentOutOfRangeException("cursorId");
                dr = m_errorTable.NewRow();
                dr["ERROR_MESSAGE"] = eNoMoreCallsToHandle.Message;
                m_errorTable.Rows.Add(dr);

                throw eNoMoreCallsToHandle;
            }
        }

        /***************************************************************
         *  Function:   MoveFirst
         *  Purpose:    Moves the cursor to first row returned from the
         *              query.  Indicates whether the end of table was
         *              reached.
         ***************************************************************/
        public BUDBCDBReturnCodes MoveFirst(int cursorId)
        {
            BUDBCCursor curCursor;

            BUDBCDBReturnCodes returnCode = BUDBCDBReturnCodes.QueryError;
            curCursor = oracleCursor.getCursor(cursorId);

            // RowCount is 1-based.  The rows that it has will be
            // indexed 0-(RowCount-1)
            curCursor.curRow = 0;

            if (curCursor.curRow >= curCursor.rowCount)
            {
                returnCode = BUDBCDBReturnCodes.QueryFinished;
            }
            else
            {
                returnCode = BUDBCDBReturnCodes.QueryNotFinished;
            }

            return returnCode;
        }
        /***************************************************************
         *  Function:   MoveNext
         *  Purpose:    Moves the cursor to next row from the query results.
         *              Returns whether or not it is the last valid row of
         *              the query results.
         ***************************************************************/
        public BUDBCDBReturnCodes MoveNext(int cursorId)
        {
            BUDBCCursor curCursor;
            BUDBCDBReturnCodes returnCode = BUDBCDBReturnCodes.QueryError;

            curCursor = oracleCursor.getCursor(cursorId);

            // RowCount is 1-based.  The rows that it has will be
            // indexed 0-(RowCount-1)
            curCursor.curRow++;

            if (curCursor.curRow >= curCursor.rowCount)
            {
                returnCode = BUDBCDBReturnCodes.QueryFinished;
            }
            else
            {
                returnCode = BUDBCDBReturnCodes.QueryNotFinished;
            }

            return returnCode;
        }

        /***************************************************************
         *  Function:   GetName
         *  Purpose:    Returns the name for the column requested.  This
         *              should return the name of the column in the query.
         *              If it is an alias then the alias name should be returned.
         *              
         *              i.e. cur.execute("select name theirName from building");
         *                   cur.GetFieldName(1) == "theirName"
         ***************************************************************/
        public string GetName(int columnIndex, int cursorId)
        {
            BUDBCCursor curCursor = oracleCursor.getCursor(cursorId);

            int ordinalVal;
            System.Data.DataColumnCollection columns = curCursor.cursorTable.Columns;

            foreach (System.Data.DataColumn column in columns)
            {
                ordinalVal = column.Ordinal;
                if (ordinalVal == columnIndex)
                {
                    return column.ColumnName;
                }
            }
            return " ";
        }
        /***************************************************************
         *  Function:   GetCursorXML
         *  Purpose:    Returns the resulting data table as XML
         ***************************************************************/
        public string GetCursorXML(int cursorId)
        {
            BUDBCCursor curCursor;
            System.Data.DataSet ds = new System.Data.DataSet();

            if (oracleCursor.cursorExists(cursorId))
            {
                // get the cursor
                curCursor = oracleCursor.getCursor(cursorId);

                // A DataTable can belong to only one DataSet, so a copy of the cursor table is
                // added instead of the table itself.
                ds.Tables.Add(curCursor.cursorTable.Copy());
                return ds.GetXml();
            }
            else
            {
                ArgumentOutOfRangeException eNoMoreCallsToHandle;
                DataRow dr;

                eNoMoreCallsToHandle = new ArgumentOutOfRangeException("cursorId");
                dr = m_errorTable.NewRow();
                dr["ERROR_MESSAGE"] = eNoMoreCallsToHandle.Message;
                m_errorTable.Rows.Add(dr);

                throw eNoMoreCallsToHandle;
            }
        }
        /***************************************************************
         * Function:  GetColumnType
         *
         * Description: - initializes PC data type to passed string
         *              - sets default value to Unknown type
         *              - checks for different types
         **************************************************************/
        public BUDBCDBDataTypes GetColumnType(string tabname, string colname)
        {
            String sqlString;
            BUDBCCursor curCursor;                 //the cursor that is used to access the table
            int retCursor = -1;                 //# of the cursor used
            string dataType, dataScale, dataPrec;

            BUDBCDBDataTypes retDb = BUDBCDBDataTypes.UnknownType;

            // select DATA_TYPE, DATA_SCALE, DATA_PRECISION from USER_TAB_COLUMNS where TABLE_NAME = 'PRIMARYSTRUCTSHAPES' and COLUMN_NAME = 'SHAPE'
            sqlString = "select DATA_TYPE, DATA_SCALE, DATA_PRECISION from USER_TAB_COLUMNS where TABLE_NAME = '"
                + QuoteLiteral(tabname.ToUpper()) + "'and COLUMN_NAME = '"
                + QuoteLiteral(colname.ToUpper().Trim()) + "'";

            // create the cursor to access the table and execute the query
            retCursor = ExecuteQuery(sqlString);
            curCursor = oracleCursor.getCursor(retCursor);

            // Rows[0] throws when the table or column is not in USER_TAB_COLUMNS. The cursor from
            // ExecuteQuery is then never closed.
            dataType = curCursor.cursorTable.Rows[0][0].ToString();
            dataScale = curCursor.cursorTable.Rows[0][1].ToString();
            dataPrec = curCursor.cursorTable.Rows[0][2].ToString();

            // The lengths are checked first so Substring cannot run past the end. Types like
            // "TIMESTAMP(6) WITH TIME ZONE" are reduced to DATE, and INTERVAL types to VARCHAR2.
            if (9 <= dataType.Length)
            {
                if (dataType.Substring(0, 9).ToUpper().CompareTo("TIMESTAMP") == 0)
                {
                    // do not want to mess up anything that is 'timestamp' in the DB...
                    dataType = "DATE";
                }
                else if (dataType.Substring(0, 8).ToUpper().CompareTo("INTERVAL") == 0)
                {
                    // do not want to mess up anything that is 'interval' in the DB...
                    dataType = "VARCHAR2";
                }
            }

            // determine PC data type
            switch (dataType)
            {
                //string
                case "VARCHAR":
                case "CHAR":
                case "VARCHAR2":
                case "LONG":
                    retDb = BUDBCDBDataTypes.StringType;
                    break;

                //numeric
                case "INTEGER":
                case "SMALLINT":
                case "NUMBER":
                case "DOUBLE":
                case "REAL":
                case "DECIMAL":

                    {
                        // A non-empty scale above 0 gives RealType. Otherwise a precision below 2
                        // gives ShortType, so NUMBER(5,2) is RealType, NUMBER(1,0) is ShortType,
                        // and NUMBER(5,0), INTEGER or a plain NUMBER is IntegerType.
                        if ("" != dataScale && int.Parse(dataScale) > 0)
                        {
                            retDb = BUDBCDBDataTypes.RealType;
                        }
                        else if ("" != dataPrec && int.Parse(dataPrec) < 2)
                        {
                            retDb = BUDBCDBDataTypes.ShortType;
                        }
                        else
                        {
                            retDb = BUDBCDBDataTypes.IntegerType;
                        }
                        break;
                    }

                //byte
                case "BYTE":
                    retDb = BUDBCDBDataTypes.ByteType;
                    break;

                //bit
                case "BIT":
                    retDb = BUDBCDBDataTypes.BitType;
                    break;

                //date
                case "DATETIME":
                case "DATE":
                    retDb = BUDBCDBDataTypes.DateType;
                    break;

                //unknown
                default:
                    retDb = BUDBCDBDataTypes.UnknownType;
                    break;
            }// check data type

            // close the query
            CloseQuery(retCursor);
            return retDb;
        }//GetColumnType

        /***************************************************************
         * Function:  GetColumnScale
         *
         * Description: - returns the scale
         **************************************************************/
        public int GetColumnScale(string tabname, string colname)
        {
            String sqlString;
            BUDBCCursor curCursor;                 //the cursor that is used to access the table
            int retCursor = -1;                 //# of the cursor used
            string dataScale;
            int retScale = 0;

            // select DATA_SCALE from USER_TAB_COLUMNS where TABLE_NAME = 'PRIMARYSTRUCTSHAPES' and COLUMN_NAME = 'SHAPE
            sqlString = "select DATA_SCALE from USER_TAB_COLUMNS where TABLE_NAME = '"
                + QuoteLiteral(tabname.ToUpper()) + "'and COLUMN_NAME = '"
                + QuoteLiteral(colname.ToUpper().Trim()) + "'";

            // create the cursor to access the table and execute the query
            retCursor = ExecuteQuery(sqlString);
            curCursor = oracleCursor.getCursor(retCursor);

            dataScale = curCursor.cursorTable.Rows[0][0].ToString();
            if ("" != dataScale)
            {
                retScale = int.Parse(dataScale);
            }

            // close the query
            CloseQuery(retCursor);
            return retScale;
        }//GetScale

        /***************************************************************
         * Function:  GetColumnPrecision
         *
         * Description: - returns the precision
         **************************************************************/
        public int GetColumnPrecision(string tabname, string colname)
        {
            String sqlString;
            BUDBCCursor curCursor;                 //the cursor that is used to access the table
            int retCursor = -1;                 //# of the cursor used
            string dataPrec;
            int retPrec = 0;

            // select DATA_PRECISION from USER_TAB_COLUMNS where TABLE_NAME = 'PRIMARYSTRUCTSHAPES' and COLUMN_NAME = 'SHAPE
            sqlString = "select DATA_PRECISION from USER_TAB_COLUMNS where TABLE_NAME = '"
                + QuoteLiteral(tabname.ToUpper()) + "'and COLUMN_NAME = '"
                + QuoteLiteral(colname.ToUpper().Trim()) + "'";

            // create the cursor to access the table and execute the query
            retCursor = ExecuteQuery(sqlString);
            curCursor = oracleCursor.getCursor(retCursor);

            dataPrec = curCursor.cursorTable.Rows[0][0].ToString();
            if ("" != dataPrec)
            {
                retPrec = int.Parse(dataPrec);
            }

            // close the query
            CloseQuery(retCursor);
            return retPrec;
        }//GetPrecision

        /***************************************************************
         * Function:  GetColumnNullable
         *
         * Description: - returns true if the column is nullable.
         **************************************************************/
        public bool GetColumnNullable(string tabname, string colname)
        {
            String sqlString;
            BUDBCCursor curCursor;                 //the cursor that is used to access the table
            int retCursor = -1;                 //# of the cursor used
            string dataNull;
            bool retNull = false;

            // select NULLABLE from USER_TAB_COLUMNS where TABLE_NAME = 'PRIMARYSTRUCTSHAPES' and COLUMN_NAME = 'SHAPE
            sqlString = "select NULLABLE from USER_TAB_COLUMNS where TABLE_NAME = '"
                + QuoteLiteral(tabname.ToUpper()) + "'and COLUMN_NAME = '"
                + QuoteLiteral(colname.ToUpper().Trim()) + "'";

            // create the cursor to access the table and execute the query
            retCursor = ExecuteQuery(sqlString);
            curCursor = oracleCursor.getCursor(retCursor);

            dataNull = curCursor.cursorTable.Rows[0][0].ToString();
            if ("" != dataNull && "Y" == dataNull)
            {
                retNull = true;
            }

            // close the query
            CloseQuery(retCursor);
            return retNull;
        }//GetColumnNullable

        /***************************************************************
         * Function:  GetColumnLength
         *
         * Description: - returns the declared length of the column, or
         *                the length of its first value if that is longer
         **************************************************************/
        public int GetColumnLength(string tabname, string colname)
        {
            String sqlString;
            BUDBCCursor curCursor;              //the cursor that is used to access the table
            int retCursor = -1;                 //# of the cursor used

            string findeLength;
            int retLength = 0;

            // select DATA_LENGTH from USER_TAB_COLUMNS where TABLE_NAME = 'PRIMARYSTRUCTSHAPES' and COLUMN_NAME = 'SHAPE'
            sqlString = "select DATA_LENGTH from USER_TAB_COLUMNS where TABLE_NAME = '"
                + QuoteLiteral(tabname.ToUpper()) + "'and COLUMN_NAME = '"
                + QuoteLiteral(colname.ToUpper().Trim()) + "'";

            // create the cursor to access the table and execute the query
            retCursor = ExecuteQuery(sqlString);
            curCursor = oracleCursor.getCursor(retCursor);

            findeLength = curCursor.cursorTable.Rows[0][0].ToString();
            if ("" != findeLength)
            {
                retLength = int.Parse(findeLength);
            }

            // close the query
            CloseQuery(retCursor);

            // DATA_LENGTH is never negative in practice; the clamp ensures the later comparison
            // starts from at least 0.
            if (0 > retLength)
            {
                retLength = 0;
            }

            // get record from column --- to find the length
            sqlString = "select " + QuoteIdentifier(colname) + " from " + QuoteIdentifier(tabname);

            //create the cursor to access the data in this column
            retCursor = ExecuteQuery(sqlString);
            // Only the first row is read. On an empty table the string stays empty.
            string gotString = "";
            if (this.MoveNext(retCursor) == BUDBCDBReturnCodes.QueryNotFinished)
            {
                // get the string from the column
                gotString = this.GetString(0, retCursor);
            }

            // close the query
            CloseQuery(retCursor);

            // get length of the string if the column doesn't have one
            if (retLength < gotString.Length)
            {
                retLength = gotString.Length;
            }

            return retLength;
        }//GetLength
    }
//end of BUDBCORACLEConnection
}
