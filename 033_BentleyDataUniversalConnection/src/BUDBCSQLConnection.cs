/*
 * Runs SQL Server queries over one SqlConnection and copies each result into an in-memory
 * DataTable, giving callers an integer cursor id instead of a reader. ExecuteQuery,
 * DescribeDatabase, DescribeColumn and InitializeErrors each take the lowest free id from
 * NextAvailableCursor and register a BUDBCCursor in the shared SqlCursor registry. The Table State
 * methods then read rows and column metadata by that id until CloseQuery releases it. Every
 * command is built with the current transaction field, so statements issued between BeginTrans and
 * CommitTrans or RollbackTrans run inside that transaction. The catch blocks add messages to an
 * error table before rethrowing, and InitializeErrors exposes that table as a cursor. The by-name
 * column helpers chain DescribeColumn, MoveNext, a fixed sp_columns position and CloseQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;

namespace Bentley.Data.UniversalConnection
{
    [GuidAttribute("E9C694D4-FAE3-4834-B5A6-40AD2852583F")]
    public class BUDBCSQLConnection : IBUDBCConnection
    {
        /// <summary>
        /// Set only through NativeConnection. Every command and adapter in this class uses it, so
        /// it must be open before any query method runs.
        /// </summary>
        private SqlConnection m_conn;
        /// <summary>
        /// Replaced by each query method, so it only ever holds the most recent command.
        /// </summary>
        private SqlCommand m_cmd;
        /// <summary>
        /// Null until BeginTrans. Each new SqlCommand is given this value, so commands created
        /// after BeginTrans join that transaction.
        /// </summary>
        private SqlTransaction m_trans;
        /// <summary>
        /// Replaced by each query method, like m_cmd.
        /// </summary>
        private SqlDataAdapter m_adapter;
        /// <summary>
        /// Registry of open result sets keyed by cursor id. Ids come from NextAvailableCursor and
        /// are freed by CloseQuery.
        /// </summary>
        private BUDBCCursors SqlCursor = new BUDBCCursors();

        //
        // Error Variables 
        private System.Data.DataTable m_errorTable = new System.Data.DataTable("ERRORMSG");
        /// <summary>
        /// Resolves to the string type. With MaxLength set to 4096 in the constructor, assigning a
        /// longer message to a row makes that assignment throw an ArgumentException.
        /// </summary>
        private DataColumn m_errorMessage = new DataColumn("ERROR_MESSAGE", System.Type.GetType("System.String"));

        public BUDBCSQLConnection()
        {
            m_errorMessage.MaxLength = 4096;
            // The column is added once here so that every catch block can create rows with an
            // ERROR_MESSAGE field.
            m_errorTable.Columns.Add(m_errorMessage);
        }

        #region NativeConnection Property
        public object NativeConnection
        {
            set
            {
                // The cast throws InvalidCastException for any object that is not a SqlConnection;
                // null passes the cast and is stored.
                m_conn = (SqlConnection)value;
            }

            get
            {
                return m_conn;
            }
        }
        #endregion

        #region Connection:  CloseConnection
        public void CloseConnection()
        {
            // Open cursors stay registered in SqlCursor. Their rows were already filled into
            // DataTables, so they remain readable after the connection is closed.
            m_conn.Close();
        }
        #endregion

        #region Connection:  GetConnectionName
        public string GetConnectionName()
        {
            return "SQLSERVER";
        }
        #endregion
        #region Connection:  GetConnectionProvider
        public string GetConnectionProvider()
        {
            return "";
        }
        #endregion

        #region Connection:  Begin Transaction
        public void BeginTrans()
        {

            try
            {
                // SqlConnection allows only one local transaction at a time. A second call before
                // commit or rollback throws InvalidOperationException, which is not a SqlException
                // and so leaves no error row.
                m_trans = m_conn.BeginTransaction();
            }
            catch (SqlException e)
            {
                //
                // Add exception to error list
                //
                DataRow errorRow = m_errorTable.NewRow();
                // The message is recorded before the rethrow, so callers can still read it later
                // through InitializeErrors after handling the exception.
                errorRow["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(errorRow);
                throw e;
            }
        }
        #endregion
        #region Connection:  Rollback Transaction
        public void RollbackTrans()
        {

            try
            {
                // Requires BeginTrans to have run first. Before that m_trans is null, and the
                // resulting NullReferenceException passes the SqlException handler without being
                // logged.
                m_trans.Rollback();
            }
            catch (SqlException e)
            {
                //
                // Add exception to error list
                //
                DataRow errorRow = m_errorTable.NewRow();
                errorRow["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(errorRow);
                throw e;
            }
        }
        #endregion

        #region Connection:  Commit Transaction
        public void CommitTrans()
        {

            try
            {
                // Same precondition as RollbackTrans: an open transaction from BeginTrans.
                m_trans.Commit();
            }
            catch (SqlException e)
            {
                //
                // Add exception to error list
                //
                DataRow errorRow = m_errorTable.NewRow();
                errorRow["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(errorRow);
                throw e;
            }
        }
        #endregion

        #region Connection:  Execute Pending Query
        public int ExecutePendingQuery(string sqlString, BUDBCversionSet vSet)
        {
            return (-1);
        }
        #endregion

        #region Connection:  Delete Pending Rows
        public int DeletePendingRows(string deleteStmt, int version_id)
        {
            return 0;
        }
        #endregion

        #region Connection:  Execute Query
        public int ExecuteQuery(string SqlString)
        {
            // Stays -1 for every statement that is not a SELECT, so no cursor exists to read for
            // those.
            int cursorIndex = -1;
            DataTable queryTable;

            try
            {
                // The command carries m_trans so it runs inside any open transaction. SqlClient
                // rejects a command on a connection with a pending local transaction unless the
                // command is given that transaction.
                m_cmd = new SqlCommand(SqlString, m_conn, m_trans);

                // The adapter's own select command has no transaction, so the SELECT branch
                // replaces it with m_cmd before filling.
                m_adapter = new SqlDataAdapter(SqlString, m_conn);
                // Only the first six characters after leading spaces decide the branch, in any
                // case; a shorter text runs as a non-query and returns -1.
                switch (SqlString.TrimStart().Length >= 6 ? SqlString.TrimStart().Substring(0, 6).ToUpperInvariant() : "")
                {

                    case "select":
                    case "SELECT":
                        // The id is only reserved here. It becomes valid once addCursor registers
                        // it after the fill succeeds, so a failing fill leaves no cursor behind.
                        cursorIndex = NextAvailableCursor();

                        m_adapter.SelectCommand = m_cmd;
                        queryTable = new DataTable();
                        // FillSchema first sets MaxLength, AllowDBNull and keys on the columns,
                        // which GetDataColPrecision, GetDataColNullable and copyTable read later.
                        // Fill alone would leave MaxLength at -1.
                        m_adapter.FillSchema(queryTable, SchemaType.Mapped);
                        m_adapter.Fill(queryTable);

                        BUDBCCursor curObject = new BUDBCCursor(queryTable);
                        SqlCursor.addCursor(cursorIndex, curObject);
                        break;
                    case "update":
                    case "UPDATE":
                    case "INSERT":
                    case "insert":
                    case "delete":
                    case "DELETE":
                    default:
                        // Any statement not starting with SELECT runs here, including CREATE, and
                        // any rows such a statement returns are discarded.
                        m_cmd.ExecuteNonQuery();
                        break;
                }
            }
            catch (SqlException e)
            {
                //
                // Add exception to error list
                //
                DataRow errorRow = m_errorTable.NewRow();
                errorRow["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(errorRow);
                cursorIndex = -1;
                throw e;
            }
            return cursorIndex;
        }
        #endregion


        #region Connection:  DescribeDatabase
        public int DescribeDatabase()
        {
            string listAllTables;

            BUDBCCursor curObject;
            DataTable queryTable;
            int cursorIndex = -1;
            // The id is taken before the try. If the query then fails, nothing is registered under
            // it and the method rethrows.
            cursorIndex = NextAvailableCursor();

            try
            {
                // Lists only base tables, not views, sorted by name. The resulting cursor has the
                // single column TABLE_NAME.
                listAllTables = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME";
                m_cmd = new SqlCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME", m_conn, m_trans);
                m_adapter = new SqlDataAdapter(listAllTables, m_conn);
                // As in ExecuteQuery, the transactional command replaces the adapter's own
                // command.
                m_adapter.SelectCommand = m_cmd;
                queryTable = new DataTable();
                // No FillSchema here, so columns keep MaxLength -1, and GetDataColPrecision on
                // this cursor reports 25 for TABLE_NAME.
                m_adapter.Fill(queryTable);
                curObject = new BUDBCCursor(queryTable);
                SqlCursor.addCursor(cursorIndex, curObject);
            }
            catch (SqlException e)
            {

                DataRow errorRow = m_errorTable.NewRow();
                errorRow["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(errorRow);
                cursorIndex = -1;
                throw e;
            }
            return cursorIndex;
        }
        #endregion

        #region Connection:  DescribeColumn
        public int DescribeColumn(string tabname, string colname)
        {
            string descColumn;
            BUDBCCursor curObject;
            DataTable queryTable;
            int cursorIndex = -1;
            cursorIndex = NextAvailableCursor();

            try
            {
                // Names are bound as parameters rather than placed in the SQL text. The result row
                // follows the fixed sp_columns layout, which the GetColumn helpers read by
                // position.
                descColumn = "exec sp_columns @table_name = @tabname, @column_name = @colname";
                m_cmd = new SqlCommand(descColumn, m_conn, m_trans);
                m_cmd.Parameters.AddWithValue("@tabname", tabname.ToUpper());
                m_cmd.Parameters.AddWithValue("@colname", colname.ToUpper());
                m_adapter = new SqlDataAdapter(descColumn, m_conn);
                m_adapter.SelectCommand = m_cmd;
                queryTable = new DataTable();
                m_adapter.Fill(queryTable);
                curObject = new BUDBCCursor(queryTable);
                SqlCursor.addCursor(cursorIndex, curObject);
            }
            catch (Exception e)
            {
                // Unlike the other handlers, this one catches every exception type. A
                // NullReferenceException from a null name is therefore also logged before being
                // rethrown.
                DataRow errorRow = m_errorTable.NewRow();
                errorRow["ERROR_MESSAGE"] = e.Message;
                m_errorTable.Rows.Add(errorRow);
                cursorIndex = -1;
                throw e;
            }
            return cursorIndex;
        }
        #endregion


        #region Connection:  Initialize Errors
        ///
        /// <summary>
        /// Stores the list of collected error messages as an open cursor
        /// and returns the index of that cursor.
        /// </summary>
        public int InitializeErrors()
        {
            BUDBCCursor curObject;
            int cursorIndex = -1;

            cursorIndex = NextAvailableCursor();

            // Each call registers a further cursor over m_errorTable, so repeated calls take new
            // ids until each one is closed.
            curObject = new BUDBCCursor(m_errorTable);

            SqlCursor.addCursor(cursorIndex, curObject);


            return cursorIndex;
        }
        #endregion

        #region Connection:  NextAvailableCursor
        private int NextAvailableCursor()
        {
            int index;
            for (index = 0; ; index++)
            {
                // Scans upward from 0 and stops at the first unused id. With 0, 1 and 3 open it
                // returns 2, so ids freed by CloseQuery are reused. The loop has no upper bound.
                if (false == SqlCursor.cursorExists(index))
                    break;
            }
            return index;
        }
        #endregion


        #region Table State:  GetColumnCount
        public int GetColumnCount(int cursorId)
        {

            BUDBCCursor curObject = SqlCursor.getCursor(cursorId);
            // For a DescribeDatabase cursor this is 1.
            return curObject.cursorTable.Columns.Count;

        }
        #endregion

        #region Table State:  GetString
        public string GetString(int columnIndex, int cursorId)
        {
            BUDBCCursor curObject = SqlCursor.getCursor(cursorId);

            string retValue = "";

            // When curRow is -1 or below, nothing is read and the result is an empty string. No
            // upper check exists: after MoveNext reports QueryFinished, curRow equals the row
            // count and the row lookup throws.
            if (-1 < curObject.curRow)
            {
                if (BUDBCDBDataTypes.BitType == GetDataColType(columnIndex, cursorId))
                {
                    if ("TRUE" == curObject.cursorTable.Rows[curObject.curRow][columnIndex].ToString().ToUpper())
                        retValue = "0";
                    else
                        retValue = "1";
                }
                else
                {
                    // DBNull prints as an empty string, and Trim strips padding, so a char(10)
                    // value "abc" reads as "abc".
                    retValue = curObject.cursorTable.Rows[curObject.curRow][columnIndex].ToString();
                    retValue = retValue.Trim();
                }
            }
            return retValue;

        }
        #endregion

        #region Table State:  GetDataColType
        public BUDBCDBDataTypes GetDataColType(int columnIndex, int cursorId)
        {

            BUDBCDBDataTypes retValue = BUDBCDBDataTypes.UnknownType;
            BUDBCCursor curObject = SqlCursor.getCursor(cursorId);
            int tmpIndex;

            DataColumnCollection coll = curObject.cursorTable.Columns;
            // Ordinal equals position in the collection, so this finds the same column as
            // Columns[columnIndex]. An index outside the table leaves the result as UnknownType.
            foreach (DataColumn column in coll)
            {
                tmpIndex = column.Ordinal;
                if (tmpIndex == columnIndex)
                {
                    DataColumn tmpColumn;
                    tmpColumn = column;
                    // DataType.Name gives CLR names such as "Int32" or "Boolean"; the upper-case
                    // SQL names never match here, and CLR types not listed below fall to
                    // StringType.
                    switch (tmpColumn.DataType.Name)
                    {

                        case "VARCHAR":
                        case "Guid":
                            retValue = BUDBCDBDataTypes.StringType;
                            break;
                        case "INTEGER":
                        case "Int32":
                            retValue = BUDBCDBDataTypes.IntegerType;
                            break;
                        case "SMALLINT":
                        case "Int16":
                            retValue = BUDBCDBDataTypes.ShortType;
                            break;
                        case "BYTE":
                        case "Byte[]":
                            retValue = BUDBCDBDataTypes.ByteType;
                            break;
                        case "BIT":
                        case "Boolean":
                            retValue = BUDBCDBDataTypes.BitType;
                            break;
                        case "DOUBLE":
                        case "Double":
                            retValue = BUDBCDBDataTypes.DoubleType;
                            break;
                        case "REAL":
                            retValue = BUDBCDBDataTypes.RealType;
                            break;
                        case "DECIMAL":
                        case "Decimal":
                            retValue = BUDBCDBDataTypes.DecimalType;
                            break;
                        case "DATETIME":
                        case "DateTime":
                            retValue = BUDBCDBDataTypes.DateType;
                            break;
                        default:
                            retValue = BUDBCDBDataTypes.StringType;
                            break;
                    }
                    return retValue;
                }

            }
            // The columnIndex was not found	
            return retValue;
        }
        #endregion

        #region Table State:  GetDataColScale
        // Not currently valid in SQL Server
        public int GetDataColScale(int columnIndex, int cursorId)
        {
            return 0;
        }
        #endregion

        #region Table State:  GetDataColPrecision
        public int GetDataColPrecision(int columnIndex, int cursorId)
        {
            BUDBCCursor curObject = SqlCursor.getCursor(cursorId);
            DataColumnCollection coll = curObject.cursorTable.Columns;
            int tmpIndex;
            foreach (DataColumn column in coll)
            {
                tmpIndex = column.Ordinal;
                if (tmpIndex == columnIndex)
                {
                    // Non-string columns have MaxLength -1 and report 25, as do string columns of
                    // cursors filled without FillSchema. An nvarchar(50) column from ExecuteQuery
                    // reports 50. An unknown index returns 0.
                    if (0 >= column.MaxLength)
                        return (25);
                    else
                        return column.MaxLength;
                }

            }
            // The columnIndex was not found	
            return 0;

        }
        #endregion

        #region Table State:  GetDataColNullable
        public bool GetDataColNullable(int columnIndex, int cursorId)
        {
            BUDBCCursor curObject = SqlCursor.getCursor(cursorId);
            DataColumnCollection coll = curObject.cursorTable.Columns;
            int tmpIndex;
            foreach (DataColumn column in coll)
            {
                tmpIndex = column.Ordinal;
                if (tmpIndex == columnIndex)
                {
                    // Meaningful after FillSchema. Without it, columns keep the DataColumn
                    // default, which allows nulls. An unknown index returns false.
                    return (column.AllowDBNull);
                }

            }
            // The columnIndex was not found	
            return false;

        }
        #endregion


        #region Connection:  Copy Table
        public void copyTable(string tableOut, string tableIn)
        {
            String SQLString, tmpString;
            int cur = -1;
            int n;
            int i = 0;

            // Reads every row of the source only to learn its column layout; no rows are copied
            // into the new table.
            SQLString = "select * from " + QuoteObjectName(tableIn);
            tmpString = "create table " + QuoteObjectName(tableOut) + " ( ";

            cur = ExecuteQuery(SQLString);
            n = GetColumnCount(cur);
            BUDBCCursor curObject = SqlCursor.getCursor(cur);

            DataColumnCollection coll = curObject.cursorTable.Columns;
            foreach (DataColumn column in coll)
            {
                tmpString += QuoteIdentifier(column.ColumnName) + " ";

                switch (column.DataType.Name)
                {

                    // Text columns use the MaxLength that FillSchema set. A length of 0 or less,
                    // or above 1024, becomes 1024, so an nvarchar(2000) column becomes
                    // VARCHAR(1024).
                    case "String":
                        // Cases where the string length is undefined
                        i = column.MaxLength;
                        if (i <= 0 || i > 1024)
                            i = 1024;

                        tmpString += "VARCHAR" + "(" + i + ")";
                        break;
                    case "Int32":
                    case "Int16":
                        // Int16 is widened to INT. Int64 and other unlisted types go to the
                        // default branch.
                        tmpString += "INT";
                        break;
                    case "DateTime":
                        tmpString += "SMALLDATETIME";
                        break;

                    // Non-string types have MaxLength -1, so a bigint, bit or decimal column
                    // becomes VARCHAR(1024).
                    default:  
                        i = column.MaxLength;
                        if (i <= 0 || i > 1024)
                            i = 1024;

                        tmpString += "VARCHAR" + "(" + i + ")";
                        break;
                }

                // The column with the last ordinal closes the list. A source with ID int and Name
                // nvarchar(50) gives "create table [dst] ( [ID] INT, [Name] VARCHAR(50))".
                if (column.Ordinal == n - 1)
                    tmpString += ")";
                else
                    tmpString += ", ";
            }
            // The source cursor is closed before the CREATE runs, releasing its id. The CREATE
            // goes through ExecuteQuery's non-query branch.
            CloseQuery(cur);
            ExecuteQuery(tmpString);
        }

        private static string QuoteIdentifier(string name)
        {
            // Doubling ] keeps a name intact inside brackets: a]b becomes [a]]b].
            return "[" + name.Replace("]", "]]") + "]";
        }

        private static string QuoteObjectName(string name)
        {
            // Each dot-separated part is quoted separately: dbo.[My Table] becomes [dbo].[My
            // Table]. A part that is already bracketed is unwrapped and un-doubled first, so it is
            // not quoted twice.
            string[] parts = name.Split('.');
            for (int p = 0; p < parts.Length; p++)
            {
                string part = parts[p].Trim();
                if (part.Length > 1 && part.StartsWith("[") && part.EndsWith("]"))
                    part = part.Substring(1, part.Length - 2).Replace("]]", "]");
                // Empty parts stay empty, so db..tbl becomes [db]..[tbl].
                parts[p] = (part.Length == 0) ? "" : QuoteIdentifier(part);
            }
            return String.Join(".", parts);
        }
        #endregion


        #region Table State:  CloseQuery
        public void CloseQuery(int cursorId)
        {

            if (true == SqlCursor.cursorExists(cursorId))
            {

                BUDBCCursor curObject = SqlCursor.getCursor(cursorId);
                // The rows are cleared before the cursor is dropped. An unknown id is instead
                // logged and thrown as ArgumentOutOfRangeException.
                curObject.cursorTable.Clear();

                SqlCursor.removeCursor(cursorId);

            }
            else
            {
                ArgumentOutOfRangeException cursorExc = new ArgumentOutOfRangeException("cursorId");

                DataRow errorRow = m_errorTable.NewRow();
                errorRow["ERROR_MESSAGE"] = cursorExc.Message;
                m_errorTable.Rows.Add(errorRow);
                throw cursorExc;
            }

        }
        #endregion

        #region Table State:  MoveFirst
        public BUDBCDBReturnCodes MoveFirst(int cursorId)
        {
            BUDBCDBReturnCodes retValue = (BUDBCDBReturnCodes.QueryError);
            BUDBCCursor curObject = SqlCursor.getCursor(cursorId);

            // Reports QueryFinished at once when the result has no rows.
            curObject.curRow = 0;

            if (curObject.curRow >= curObject.rowCount)
                retValue = (BUDBCDBReturnCodes.QueryFinished);
            else
                retValue = (BUDBCDBReturnCodes.QueryNotFinished);

            return (retValue);
        }
        #endregion

        #region Table State:  MoveNext
        public BUDBCDBReturnCodes MoveNext(int cursorId)
        {
            BUDBCDBReturnCodes retValue = (BUDBCDBReturnCodes.QueryError);
            BUDBCCursor curObject = SqlCursor.getCursor(cursorId);

            // With two rows, moving curRow from 0 to 1 returns QueryNotFinished and from 1 to 2
            // returns QueryFinished. There is no bound, so calls past the end keep raising curRow.
            curObject.curRow = curObject.curRow + 1;

            if (curObject.curRow >= curObject.rowCount)
                retValue = (BUDBCDBReturnCodes.QueryFinished);
            else
                retValue = (BUDBCDBReturnCodes.QueryNotFinished);

            return (retValue);
        }
        #endregion

        #region Table State:  GetName
        public string GetName(int columnIndex, int cursorId)
        {
            BUDBCCursor curObject = SqlCursor.getCursor(cursorId);
            DataColumnCollection coll = curObject.cursorTable.Columns;
            int tmpIndex;
            // An index with no matching column yields a single space, not an empty string or an
            // exception.
            foreach (DataColumn column in coll)
            {
                tmpIndex = column.Ordinal;
                if (tmpIndex == columnIndex)
                {
                    return (column.ColumnName);
                }

            }
            // The columnIndex was not found
            return (" ");
        }
        #endregion

        #region Table State:  GetCursorXML
        public string GetCursorXML(int cursorId)
        {
            BUDBCCursor curObject;
            DataSet ds = new DataSet();
            if (SqlCursor.cursorExists(cursorId) == true)
            {
                curObject = SqlCursor.getCursor(cursorId);
                // A DataTable can belong to only one DataSet, so the table is added just long
                // enough for GetXml and then removed. A table already held by another DataSet
                // makes Add throw. GetXml writes the rows without a schema.
                ds.Tables.Add(curObject.cursorTable);
                string xml = ds.GetXml();
                ds.Tables.Remove(curObject.cursorTable);
                return (xml);
            }
            else
            {
                ArgumentOutOfRangeException cursorExc = new ArgumentOutOfRangeException("cursorId");
                DataRow errorRow = m_errorTable.NewRow();
                errorRow["ERROR_MESSAGE"] = cursorExc.Message;
                m_errorTable.Rows.Add(errorRow);
                throw cursorExc;
            }

        }
        #endregion

        #region Table State:  GetColumnType
        public BUDBCDBDataTypes GetColumnType(string tabname, string colname)
        {
            BUDBCCursor curObject;
            int cursorIndex = 0;
            BUDBCDBDataTypes typeName = BUDBCDBDataTypes.StringType;
            // The name is trimmed here and upper-cased inside DescribeColumn.
            cursorIndex = DescribeColumn(tabname, (colname.Trim()));

            curObject = SqlCursor.getCursor(cursorIndex);

            // MoveNext advances curRow once. QueryFinished means no sp_columns row matched, and
            // the method returns UnknownType.
            if (BUDBCDBReturnCodes.QueryFinished == MoveNext(cursorIndex))
            {
                CloseQuery(cursorIndex);
                return (BUDBCDBDataTypes.UnknownType);
            }
            String tmpString;
            // Position 5 holds the type name as sp_columns reports it. It is read before
            // CloseQuery releases the cursor.
            tmpString = curObject.cursorTable.Rows[curObject.curRow][5].ToString();

            CloseQuery(cursorIndex);
            // Matching is exact and case-sensitive. Identity columns report "int identity" and so
            // fall to the default StringType, as do unlisted types such as numeric or
            // uniqueidentifier.
            switch (tmpString)
            {

                case "varchar":
                case "char":
                case "nchar":
                case "ntext":
                case "sysname":
                case "text":
                case "nvarchar":
                case "Guid":
                    typeName = BUDBCDBDataTypes.StringType;
                    break;
                case "int":
                case "bigint":
                    typeName = BUDBCDBDataTypes.IntegerType;
                    break;
                case "smallint":
                case "tinyint":
                    typeName = BUDBCDBDataTypes.ShortType;
                    break;
                case "image":
                case "binary":
                case "varbinary":
                case "timestamp":
                case "Byte[]":
                    typeName = BUDBCDBDataTypes.ByteType;
                    break;
                case "bit":
                case "Boolean":
                    typeName = BUDBCDBDataTypes.BitType;
                    break;
                case "float":
                    typeName = BUDBCDBDataTypes.DoubleType;
                    break;
                case "real":
                    typeName = BUDBCDBDataTypes.RealType;
                    break;
                case "decimal":
                case "money":
                case "smallmoney":
                    typeName = BUDBCDBDataTypes.DecimalType;
                    break;
                case "datetime":
                case "smalldatetime":
                    typeName = BUDBCDBDataTypes.DateType;
                    break;
                default:
                    typeName = BUDBCDBDataTypes.StringType;
                    break;
            }

            return typeName;
        }
        #endregion

        #region Table State:  GetColumnScale
        public int GetColumnScale(string tabname, string colname)
        {
            BUDBCCursor curObject;
            int cursorIndex = 0;
            int columnScale = 0;
            cursorIndex = DescribeColumn(tabname, (colname.Trim()));

            curObject = SqlCursor.getCursor(cursorIndex);
            if (BUDBCDBReturnCodes.QueryFinished == MoveNext(cursorIndex))
            {
                CloseQuery(cursorIndex);
                return (0);
            }
            String tmpString;
            // Position 8 is read as the scale. An empty value, as for NULL, keeps 0; any other
            // text must parse as an int or int.Parse throws.
            tmpString = curObject.cursorTable.Rows[curObject.curRow][8].ToString();
            if ("" != tmpString)
                columnScale = int.Parse(tmpString);
            CloseQuery(cursorIndex);
            return (columnScale);
        }
        #endregion

        #region Table State:  GetColumnPrecision
        public int GetColumnPrecision(string tabname, string colname)
        {
            BUDBCCursor curObject;
            int cursorIndex = 0;
            int columnPrecision = 0;
            cursorIndex = DescribeColumn(tabname, (colname.Trim()));

            curObject = SqlCursor.getCursor(cursorIndex);


            if (BUDBCDBReturnCodes.QueryFinished == MoveNext(cursorIndex))
            {
                CloseQuery(cursorIndex);
                return (0);
            }

            String tmpString;
            // Position 6 is read, with the same empty-or-parse rule as GetColumnScale.
            tmpString = curObject.cursorTable.Rows[curObject.curRow][6].ToString();
            if ("" != tmpString)
                columnPrecision = int.Parse(tmpString);
            CloseQuery(cursorIndex);

            return (columnPrecision);
        }
        #endregion

        #region Table State:  GetColumnNullable
        public bool GetColumnNullable(string tabname, string colname)
        {
            BUDBCCursor curObject;
            int cursorIndex = 0;
            Boolean isNullable = false;

            cursorIndex = DescribeColumn(tabname, (colname.Trim()));

            curObject = SqlCursor.getCursor(cursorIndex);

            if (BUDBCDBReturnCodes.QueryFinished == MoveNext(cursorIndex))
            {
                CloseQuery(cursorIndex);
                return (isNullable);
            }
            String tmpString;
            // Only the exact text "Y" gives true; any other value, including an empty one, leaves
            // false.
            tmpString = curObject.cursorTable.Rows[curObject.curRow][10].ToString();
            if ("" != tmpString)
            {
                if ("Y" == tmpString)
                    isNullable = true;
            }
            CloseQuery(cursorIndex);
            return (isNullable);
        }
        #endregion

        #region Table State:  GetColumnLength
        public int GetColumnLength(string tabname, string colname)
        {
            BUDBCCursor curObject;
            int cursorIndex = 0;
            int length = 0;

            cursorIndex = DescribeColumn(tabname, (colname.Trim()));

            curObject = SqlCursor.getCursor(cursorIndex);

            if (BUDBCDBReturnCodes.QueryFinished == MoveNext(cursorIndex))
            {
                CloseQuery(cursorIndex);
                return (length);
            }

            String tmpString;
            // The declared length comes from position 7 of the sp_columns row.
            tmpString = curObject.cursorTable.Rows[curObject.curRow][7].ToString();
            if ("" != tmpString)
                length = int.Parse(tmpString);
            CloseQuery(cursorIndex);

            // The column's stored value is then read. Both names are upper-cased and each is
            // quoted as a single identifier; only colname is trimmed.
            tmpString = "select " + QuoteIdentifier(colname.ToUpper().Trim()) + " from " + QuoteIdentifier(tabname.ToUpper());
            cursorIndex = ExecuteQuery(tmpString);
            // Only the first row is examined. With a declared length of 10 and a first value
            // "Hello World!" (12 characters after trimming), the result is 12; longer values in
            // later rows are not seen.
            if (BUDBCDBReturnCodes.QueryNotFinished == MoveNext(cursorIndex))
                tmpString = GetString(0, cursorIndex);
            else
                tmpString = "";
            CloseQuery(cursorIndex);

            // With no rows the value is an empty string and the declared length stands.
            if (length < tmpString.Length)
                length = tmpString.Length;

            return (length);
        }
        #endregion

    }
}
