using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Bentley.EC.DBStructure;
using Bentley.EC.SchemaMapping.SQLBuilder;

namespace Bentley.EC.SQLAdapter
{
    /// <summary>
    /// The SQLAdapter class provides low level support for executing SQL
    /// statements using ADO.NET.
    /// This class encapsulates both ACCESS and SQLServer provider. <br/>
    /// This class should be disposed in the end to clean up all resources.  <br/>
    /// <example>  The following code shows how to use this class:
    /// <code>
    /// using(Bentley.EC.SQLAdapter.SQLAdapter adapter = new SQLAdapter(connectionString))
    ///	{
    ///		DataReader dataReader = adapter.ExecuteStatement(selectStatement, parameters);
    ///		while(dataReader.Read())
    ///       {
    ///			for (int i = 0; i < dataReader.FieldCount; i++)
    ///			{
    ///				Console.Write("{0} ", dataReader.GetValue(i));
    ///			}
    ///			Console.WriteLine();
    ///		}
    ///	}
    /// </code></example><br/></summary>
    public class SQLAdapter : IDisposable
    {
        private bool _disposed;
        private readonly string _connectionString;
        private DBOptions _options;

        /// <summary>
        /// Table holds connections that were initially opened and distributed when new reader requested.
        /// </summary>
        private readonly Hashtable _connections = new Hashtable();

        private readonly CommandParametersReplacer _parReplacer = new CommandParametersReplacer();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectionString"></param>
        public SQLAdapter(string connectionString)
        {
            // If opening the first connection fails, Dispose closes whatever was registered before
            // the exception is rethrown. The caller never receives an instance to dispose.
            try
            {
                _connectionString = connectionString;
                // Opens one connection at once, so a bad connection string fails in the
                // constructor and not on the first statement.
                GetConnection();
            }
            catch
            {
                Dispose(); //We need to close opened connection
                throw;
            }
        }

        /// <summary>
        /// Starts at 2 and the setter rejects anything below 1. FreeConnection compares the pool
        /// size against this value, so it is the number of idle connections kept open after readers
        /// finish.
        /// </summary>
        private int _openedConnectionsCount = 2;
        /// <summary>
        /// Sets or gets amount of Connection objects opened before any reader is
        /// requested. This value may be increased in future if number of readers
        /// is going to be more than set. Just for additionall efficiency.
        /// </summary>
        public int MinimalOpenedConnectionsCount
        {
            get
            {
                CheckIfDisposed();
                return _openedConnectionsCount;
            }
            set
            {
                CheckIfDisposed();
                if (value < 1)
                {
                    throw new Exception(LocalizedStrings.AtLeastOneConnectionShouldBeSet);
                }
                _openedConnectionsCount = value;
            }
        }

        #region Connection Management

        /// <summary>
        /// Returns free (= not allocated to any reader) connection from the pool.
        /// </summary>
        /// <returns></returns>
        private DbConnection GetFreeConnection()
        {
            // A value of null in _connections means the connection is not owned by any DataReader.
            // If several are free, the last one enumerated is returned. Hashtable order is
            // unspecified, so the caller cannot predict which one it gets.
            DbConnection result = null;
            foreach (DbConnection connection in _connections.Keys)
            {
                if (_connections[connection] == null)
                {
                    result = connection;
                }
            }
            return result;
        }

        private DbConnection CreateAndRegisterConnection()
        {
            // The provider is worked out from the full connection string. The hint is removed only
            // from the string given to the connection itself, so it decides the provider but never
            // reaches the driver.
            var providerName = DbProviderManager.Instance.DetermineProviderName(_connectionString);
            var con = DbProviderManager.Instance.CreateConnection(providerName);
            con.ConnectionString = DbProviderManager.Instance.RemoveHint(_connectionString);
            con.Open();
            // A new connection is registered as free (null value). RegisterDataReader marks it as
            // owned once a reader runs on it.
            _connections.Add(con, null);
            return con;
        }

        /// <summary>
        /// Free connection from connection pool or create new connection
        /// </summary>
        /// <returns></returns>
        private DbConnection GetConnection()
        {
            // A connection that is still owned by an open reader is never handed out, because a
            // connection cannot serve a second command while its reader is open. Without a free
            // one, a new connection is opened and added to the pool.
            DbConnection result = GetFreeConnection() ?? CreateAndRegisterConnection();
            return result;
        }

        /// <summary>
        /// Provides access to connection string.
        /// </summary>
        /// <returns>Connection string.</returns>
        public string GetConnectionString()
        {
            CheckIfDisposed();
            return _connectionString;
        }

        #endregion


        /// <summary>
        /// Binds the reader to its connection so that no other command gets it until the reader
        /// calls FreeConnection.
        /// </summary>
        private DataReader RegisterDataReader(DbDataReader dataReader, DbConnection connection)
        {
            var result = new DataReader(this, dataReader);
            _connections[connection] = result;
            return result;
        }

        #region Public methods - Create DataReader and execute statement

        /// <summary>
        /// Executes statement that returns some rows
        /// </summary>
        /// <param name="sqlStatement">Statement</param>
        /// <param name="parameters">Statement parameter values. Must be consistent with the statement order.</param>
        /// <returns>DataReader</returns>
        /// <exception cref="Exception">If SqlStatement cannot be parsed by database provider. SystemException may be thrown, too.</exception>
        /// <exception cref="Exception">If statement does not return any rows. SystemException may be thrown, too.</exception>
        /// <example>
        /// <c>DataReader currentECInstance = aSQLAdapter.ExecuteStatement(sqlStatement, sQLInstanceID.ID);</c>
        /// </example>
        public DataReader ExecuteStatement(string sqlStatement, params object[] parameters)
        {
            CheckIfDisposed();
            // Logging happens before the command is built, so the log shows the statement with '?'
            // placeholders, not the :p1/@p1 rewrite.
            LogStatement(sqlStatement, parameters);
            var command = CreateCommand(sqlStatement, parameters);
            DbDataReader dataReader;
            try
            {
                // create and open DataReader that will return result rows
                dataReader = command.ExecuteReader();
            }
            catch (Exception e)
            {
                Logger.Instance.error(string.Format(CultureInfo.InvariantCulture, LocalizedStrings.Statement0HasFailed1, command.CommandText, e.Message));
                throw Exceptions.ThrowingPolicy.Apply(e);
            }
            // The command is not disposed here, because the reader still needs its connection. The
            // connection stays owned until the reader is released through FreeConnection.
            return RegisterDataReader(dataReader, command.Connection);
        }

        /// <summary>
        /// Execute function that performs given SQL statement on database optionaly returning number of rows affected.
        /// </summary>
        /// <param name="sqlStatement">Statement</param>
        /// <param name="parameters">Statement parameter values. Must be consistent with the statement order.</param>
        /// <returns>Number of rows affected</returns>
        /// <example>
        /// <c>aSQLAdapter.ExecuteCommand("CREATE INDEX [IDX_EC_ECClasses_ECClassID] ON [ECClasses]([ECClassID] ASC);");</c>
        /// </example>
        public int ExecuteCommand(string sqlStatement, params object[] parameters)
        {
            CheckIfDisposed();
            LogStatement(sqlStatement, parameters);
            var command = CreateCommand(sqlStatement, parameters);
            try
            {
                // Unlike readers, a non-query leaves its connection free when it finishes. It is
                // never registered, so the next call can reuse it.
                return command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                //Checking if this is data is too large
                if (e.GetType() == typeof(System.Data.OleDb.OleDbException) && ((System.Data.OleDb.OleDbException)e).ErrorCode == -2147217833)
                {
                    var InvalidValue = LocalizedStrings.FieldsWhichMayBeTooSmallToHoldData;
                    var FieldsWithPossibleProblem = GetFieldsForWhichDataIsTooLarge(sqlStatement, parameters);
                    // If the statement cannot be analysed, the result is an empty string and the
                    // original exception is rethrown unchanged below.
                    if (FieldsWithPossibleProblem.Length > 0)
                    {
                        var newex = new Exception(e.Message + "\n" + InvalidValue + FieldsWithPossibleProblem, e);
                        Logger.Instance.error(newex.Message);
                        throw Exceptions.ThrowingPolicy.Apply(newex);
                    }
                }
                Logger.Instance.error(string.Format(CultureInfo.InvariantCulture, LocalizedStrings.Statement0HasFailed1, command.CommandText, e.Message));
                throw Exceptions.ThrowingPolicy.Apply(e);
            }
            finally
            {
                command.Dispose();
            }
        }

        #region private helper methods
        private bool GetTableNameAndFieldCollectionFromInsertSQLStatement(string sqlStatement, object[] parameters, out string outTableName, out string[] outFieldNames)
        {
            // Matches only the simple form INSERT INTO table (cols) VALUES (...), with bracketed
            // or plain word names. Split returns the text pieces interleaved with the captured
            // groups, and the group numbers taken from the names index into that array.
            const string regexPattern = @"(INSERT\s+INTO\s+)(?<Table>\[?\w+\]?)(\s+\()(?<Columns>[\[?\w+\]?,?\s*]+)(\)\s+VALUES\s+)(?<Values>(\(['?\w+'?,?\s*]+\)\,?;?\s*)+)";
            Regex InsertQueryAnalyzer = new Regex(regexPattern);
            bool matchSuccessfull = InsertQueryAnalyzer.IsMatch(sqlStatement);
            if (!matchSuccessfull)
            {
                // On no match the outputs are an empty table name and one empty field. The caller
                // ignores the return value, so the schema query that follows fails and is
                // swallowed by its catch.
                outTableName = "";
                outFieldNames = new string[] { "" };
                return false;
            }
            var result = InsertQueryAnalyzer.Split(sqlStatement);
            var tableName = result[InsertQueryAnalyzer.GroupNumberFromName("Table")];
            var fieldNameCollection = result[InsertQueryAnalyzer.GroupNumberFromName("Columns")];
            tableName = RemoveSquareBracketsAndSpaces(tableName);
            outTableName = tableName;

            string[] strcol = fieldNameCollection.Split(',');
            for (int i = 0; i < strcol.Length; i++)
            {
                strcol[i] = RemoveSquareBracketsAndSpaces(strcol[i]);
            }
            outFieldNames = strcol;
            return true;
        }
        private bool GetTableNameAndFieldCollectionFromUpdateSQLStatement(string sqlStatement, object[] parameters, out string outTableName, out string[] outFieldNames)
        {
            const string regexPattern = @"(UPDATE\s+)(?<Table>\[?\w+\]?)\s+(SET)\s+(?<Columns>[\[?\w+\]?\s*=\s*\w+,?\s*]+)\s+(WHERE.+)";
            var UpdateQueryAnalyzer = new Regex(regexPattern);
            // The match result is not checked. When the pattern does not apply, Split yields only
            // the original text and the group index falls outside the array. That exception ends
            // up in the catch of GetFieldsForWhichDataIsTooLarge.
            UpdateQueryAnalyzer.IsMatch(sqlStatement);

            var result = UpdateQueryAnalyzer.Split(sqlStatement);
            var tableName = result[UpdateQueryAnalyzer.GroupNumberFromName("Table")];
            var fieldNameCollection = result[UpdateQueryAnalyzer.GroupNumberFromName("Columns")];
            //  Remove square backets if any
            tableName = RemoveSquareBracketsAndSpaces(tableName);

            string[] strcol = fieldNameCollection.Split(',');
            for (int i = 0; i < strcol.Length; i++)
            {
                // Each "col = value" piece keeps only the name before '='. For example "[Name] =
                // ?" becomes "Name".
                strcol[i] = RemoveSquareBracketsAndSpaces(strcol[i].Split('=')[0]);
            }
            outTableName = tableName;
            outFieldNames = strcol;
            return true;
        }
        private string GetFieldsForWhichDataIsTooLarge(string sqlStatement, object[] parameters)
        {
            //This function gets as arguments SQL statement that is just about to modify somehow database and the list of variables. 
            //Then it gets STRUCTURE for the same tables analyze the statement for data that may not fit into corresponding 
            //columns and return list of those columns or empty string if none.
            try
            {
                string outStatus;
                string outTableName = "";
                string[] fieldNamesCollection;
                // Only INSERT and UPDATE are analysed. Any other statement yields an empty string,
                // so the caller rethrows the original error.
                if (sqlStatement.Trim().ToUpper().StartsWith("INSERT"))
                {
                    GetTableNameAndFieldCollectionFromInsertSQLStatement(sqlStatement, parameters, out outTableName, out fieldNamesCollection);
                }
                else if (sqlStatement.Trim().ToUpper().StartsWith("UPDATE"))
                {
                    GetTableNameAndFieldCollectionFromUpdateSQLStatement(sqlStatement, parameters, out outTableName, out fieldNamesCollection);
                }
                else
                {
                    return "";
                }
                GetConnection();


                // Queries only the column metadata of the target table. SchemaOnly returns no
                // rows, and the column names are compared upper-cased.
                DataTable schemaTable;
                using (DbCommand dbCommand = CreateCommand("SELECT * FROM " + outTableName, null))
                using (DbDataReader dataReader = dbCommand.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    schemaTable = dataReader.GetSchemaTable();
                }
                Dictionary<string, DataRow> dataTypes = new Dictionary<string, DataRow>();
                foreach (DataRow row in schemaTable.Rows)
                {
                    dataTypes.Add(row["ColumnName"].ToString().ToUpper(), row);
                }
                outStatus = "";
                for (int i = 0; i < fieldNamesCollection.Length; i++)
                {
                    DataRow fieldRow = dataTypes[fieldNamesCollection[i].ToUpper()];
                    // Parameters are paired with columns by position, so this assumes one '?' per
                    // listed column in the same order. For example, a 12-character string aimed at
                    // a column of ColumnSize 10 is reported. A missing column, a null value or too
                    // few parameters raise an exception, which the catch turns into an empty
                    // result.
                    if (typeof(string) == (Type)fieldRow["DataType"] && parameters.GetValue(i).ToString().Length > Convert.ToInt32(fieldRow["ColumnSize"]))
                    {
                        outStatus += outTableName + "." + fieldNamesCollection[i] + ",";
                    }
                }
                // Removes the trailing comma, so "T.A,T.B," becomes "T.A,T.B".
                if (outStatus.EndsWith(","))
                {
                    outStatus = outStatus.Substring(0, outStatus.Length - 1);
                }
                return outStatus;
            }
            //Do not Log errors - queries may be extremely large and thelog may blow up errors.txt, also this function caches very big and 
            //obfuscated message. In most cases it performs it's duty in a wonderfull way..., sometimes. 
            catch (Exception ex)
            {
                var s = ex.Message;
                return "";
            }
        }
        private string RemoveSquareBracketsAndSpaces(string stringToProcess)
        {
            string tokenName = stringToProcess.Trim();
            if (tokenName.Trim().StartsWith("[") && tokenName.Trim().EndsWith("]"))
            {
                // Strips the first and then the last character, so "[Name]" becomes "Name". A
                // token that is only bracketed at one end is left as is.
                tokenName = tokenName.Substring(1, tokenName.Length - 1);
                tokenName = tokenName.Substring(0, tokenName.Length - 1);
            }
            return tokenName;
        }
        #endregion private helper methods

        private DbCommand CreateCommand(string sqlStatement, params object[] parameters)
        {
            var connection = GetConnection();

            // In OLE DB providers parameters are being replaced by the '?' mark.
            // But in some other providers (at least ORACLE and SQLDB) replacement
            // is not done automaticly, so we do it ourselves.
            String parReplacement = null;
            // OLE DB and ODBC keep the positional '?' markers. Oracle gets :p1, :p2… and SQL
            // Server and SQL Server CE get @p1, @p2… so the names built below must follow the same
            // 1-based numbering.
            if ((parameters != null) && (parameters.Length > 0))
            {
                switch (connection.GetType().Name)
                {
                    case "OracleConnection":
                        parReplacement = ":";
                        break;

                    case "SqlConnection":
                    case "SqlCeConnection":
                        parReplacement = "@";
                        break;

                }
                if (parReplacement != null)
                {
                    sqlStatement = _parReplacer.ReplaceParameters(sqlStatement, parReplacement + "p");
                }
            }

            var command = connection.CreateCommand();
            command.CommandText = sqlStatement;
            if (parameters != null)
            {
                if (parameters.Length > 0)
                {
                    int i = 1;
                    foreach (var par in parameters)
                    {
                        var parameter = command.CreateParameter();
                        if (parReplacement != null)
                        {
                            // Names are given only for providers whose placeholders were
                            // rewritten. The positional providers bind by parameter order alone.
                            parameter.ParameterName = "p" + i;
                            i++;
                        }

                        // Handle null as DBNull
                        if (par == null)
                        {
                            parameter.Value = DBNull.Value;
                        }
                        else
                        {
                            // In SQL CE the command needs to know the size of string
                            if (connection.GetType().Name == "SqlCeConnection")
                            {
                                if (par is string)
                                {
                                    // SQL Server CE receives the exact character count of each
                                    // string. For example "abc" gives Size 3.
                                    parameter.Size = (par as string).Length;
                                }
                            }

                            // Copy the value
                            parameter.Value = par;
                        }

                        command.Parameters.Add(parameter);
                    }
                }
            }
            return command;
        }
        #endregion

        #region internal methods

        internal void FreeConnection(DataReader reader)
        {
            CheckIfDisposed();
            DbConnection con = null;
            foreach (DbConnection connection in _connections.Keys)
            {
                if (reader == _connections[connection])
                {
                    con = connection;
                    break;
                }
            }
            if (con == null)
            {
                throw new Exception(LocalizedStrings.InternalErrorReaderAssignedToUnregisteredConnection);
            }
            // The connection is closed only while the pool holds more than the minimum. Otherwise
            // it stays open and is marked free for reuse. A reader that is not registered means
            // its connection was never tracked, which is reported as an internal error.
            if (_connections.Count > MinimalOpenedConnectionsCount)
            {
                con.Close();
                _connections.Remove(con);
            }
            else
            {
                _connections[con] = null;
            }
        }

        #endregion

        #region IDisposable implementation

        /// <summary>Dispose</summary>
        /// <remarks>This will dispose the necessary items</remarks>
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>Dispose(bool disposing)</summary>
        /// <remarks>Executes in two distinct scenarios: </remarks>
        ///<list type="bullet">
        ///     <item>
        ///         <description>If disposing equals true, the method has been called directly or indirectly by a user's code.
        ///         Managed and unmanaged resources can be disposed.For each member that is a reference type, call the Dispose method.
        ///         For example, call the Close method for Connection, Reader and Adapter objects. </description> </item> <item>
        ///         <description> If disposing equals false, the method has been called by the runtime from inside the finalizer and
        ///         you should not reference other objects. Only unmanaged resources can be disposed. </description> </item>
        ///         </list>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    //We cleanup managed resources here
                    if (_connections != null)
                    {
                        // A close failure is logged and the loop goes on to the next one, so one
                        // bad connection does not leave the rest open.
                        foreach (DbConnection con in _connections.Keys)
                        {
                            try
                            {
                                con.Close();
                            }
                            catch (Exception ex)
                            {
                                Logger.Instance.error(ex.Message);
                                continue;
                            }
                        }
                    }
                }
            }
            // Set even when disposing is false, so every later public call raises
            // ObjectDisposedException.
            _disposed = true;
        }
        #endregion

        private void CheckIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(LocalizedStrings.SQLAdapterHasBeenDisposed);
            }
        }

        #region static methods

        internal enum DBType { ACCESS, SQLSERVER, SQLSERVER_CE, ORACLE, ODBC }
        internal static DBType GetDatabaseType(DbConnection con)
        {
            // The type is identified by class name alone, so no Oracle or SQL Server CE assembly
            // has to be referenced.
            switch (con.GetType().Name)
            {
                case "SqlConnection":
                    return DBType.SQLSERVER;
                case "SqlCeConnection":
                    return DBType.SQLSERVER_CE;
                case "OracleConnection":
                    return DBType.ORACLE;
                case "OdbcConnection":
                    return DBType.ODBC;
                case "OleDbConnection":
                    try
                    {
                        // For OLE DB the provider name decides the database. Anything
                        // unrecognised, or an error while reading it, falls through to ODBC.
                        String provider = ((System.Data.OleDb.OleDbConnection)con).Provider.ToUpper(CultureInfo.InvariantCulture);
                        if (provider.IndexOf("ACE.OLEDB", StringComparison.Ordinal) >= 0)
                        {
                            return DBType.ACCESS;
                        }
                        if (provider.IndexOf("JET.OLEDB", StringComparison.Ordinal) >= 0)
                        {
                            return DBType.ACCESS;
                        }
                        if (provider.IndexOf("SQLOLEDB", StringComparison.Ordinal) >= 0)
                        {
                            return DBType.SQLSERVER;
                        }
                        if (provider.IndexOf("SQLNCLI", StringComparison.Ordinal) >= 0)
                        {
                            return DBType.SQLSERVER;
                        }
                        if (provider.IndexOf("ORAOLEDB", StringComparison.Ordinal) >= 0)
                        {
                            return DBType.ORACLE;
                        }
                        if (provider.IndexOf("MSDAORA", StringComparison.Ordinal) >= 0)
                        {
                            return DBType.ORACLE;
                        }
                        if (provider.IndexOf("MSDASQL", StringComparison.Ordinal) >= 0)
                        {
                            return DBType.ODBC;
                        }
                    }
                    catch
                    {
                    }
                    break;
            }
            return DBType.ODBC;
        }

        /// <summary>
        /// Depending of database type create all necessary info to use by DbBulder in order to construct correct SQL queries for PA
        /// </summary>
        public DBOptions DatabaseOptions
        {
            get
            {
                CheckIfDisposed();
                // Built once, from whichever connection is handed out first, and cached for the
                // adapter's lifetime. Access and SQL Server quote with [ ]. Only Access wraps
                // joins in parentheses. Oracle drops the AS keyword and uses ':' parameters.
                if (_options == null)
                {
                    var con = GetConnection();
                    var dbType = GetDatabaseType(con);
                    _options = new DBOptions();
                    if (dbType == DBType.ACCESS || dbType == DBType.SQLSERVER || dbType == DBType.SQLSERVER_CE)
                    {
                        if (dbType == DBType.ACCESS)
                        {
                            _options.EncloseJoinsWithParentheses = true;
                        }
                        _options.LeftAsQuote = "[";
                        _options.RightAsQuote = "]";
                        if (dbType == DBType.SQLSERVER || dbType == DBType.SQLSERVER_CE)
                            _options.ParameterPrefix = "@";
                    }
                    else if (dbType == DBType.ORACLE)
                    {
                        _options.UseAsKeyword = false;
                        _options.ParameterPrefix = ":";
                    }
                }
                return _options;
            }
        }
        #endregion

        #region Query Logging

        static void LogStatement(string sqlStatement, object[] parameters)
        {
            var log = new StringBuilder();
            log.Append(LocalizedStrings.ExecutingSqlStatement);
            int j = 0;
            for (var i = 0; i < sqlStatement.Length; i++)
            {
                var c = sqlStatement[i];
                // Fills each '?' with the next parameter in order, for logging only. Strings and
                // chars are quoted, null becomes NULL, and surplus '?' marks stay as they are. A
                // '?' inside a literal also takes a parameter here.
                if (c == '?' && parameters != null && j < parameters.Length)
                {
                    var p = parameters[j++];
                    if (p is string || p is char)
                    {
                        log.AppendFormat(CultureInfo.InvariantCulture, "'{0}'", p);
                    }
                    else if (p == null)
                    {
                        log.Append("NULL");
                    }
                    else
                    {
                        log.Append(p);
                    }
                }
                else
                {
                    log.Append(c);
                }
            }
            Logger.Instance.debug(log.ToString());
        }

        #endregion
    }
}
