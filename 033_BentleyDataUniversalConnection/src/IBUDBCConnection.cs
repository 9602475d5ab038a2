using System;
using System.Runtime.InteropServices;

namespace Bentley.Data.UniversalConnection
{

    // Contains Database Data types which are used by the Universal Data connection
    // These types are closer to SQL Data types than Oracle, however most work in both 
    // Oracle and SQL. 
    //
    // NOTE:  If you add types to the enumeration, please attempt to get an Oracle type 
    // registered to match the Data Type.
    [GuidAttribute("5D499522-C188-4119-9830-2AF460E8845E")]
    public enum BUDBCDBDataTypes
    {
        /// <summary>
        /// The numeric values are part of the public and COM contract; keep existing numbers
        /// unchanged when adding types.
        /// </summary>
        StringType =    0,
        IntegerType =   1,
        ShortType =     2,
        ByteType =      3,
        BitType =       4,
        DoubleType =    5,
        RealType =      6,
        DecimalType =   7,
        DateType =		8,
        UnknownType =   9
    }

    //
    // Return values for any Connection that implements the above interface
    //
    [GuidAttribute("1221553B-C9F1-48a1-BDC3-AA3C45AEE5B4")]
    public enum BUDBCDBReturnCodes
    {
        Success =               0,
        QueryError =            1,
        QueryNotFinished =      2,
        /// <summary>
        /// QueryFinished means the cursor is at or past its last row; QueryNotFinished means curRow
        /// points at a valid row.
        /// </summary>
        QueryFinished =         3
    }

    //
    // The version needs to be recorded with some queries.
    //
    [GuidAttribute("7219FB22-4EC9-4466-8725-C7CDB683CB30")]
    public enum BUDBCversionSet
    {
        MTVS_NONE =      0,
        MTVS_PENDING =   1,
        MTVS_PAST =      2,
        MTVS_CURRENT =   3
    }


    // This interface provides an Connection Database Independent 
    // way of executing queries using the Universal Database Connection
    [GuidAttribute("1C218E93-8ABA-4bcc-BAD8-4F7AAFC2F1E2")]
    public interface IBUDBCConnection
    {
        // Database Transaction Control Functions

        //--------------------------------------
        // Transactions
        //--------------------------------------

        void BeginTrans();
        void RollbackTrans();
        void CommitTrans();

        //--------------------------------------
        // Query Results set Tools
        //--------------------------------------

        void CloseQuery(int cursorId);
        BUDBCDBReturnCodes MoveFirst(int cursorId);
        BUDBCDBReturnCodes MoveNext(int cursorId);

        //--------------------------------------
        // Database Utilites
        //--------------------------------------

        void copyTable(string tableOut, string tableIn);
        int DescribeDatabase();
        int DescribeColumn(string tabname, string colname);

        int InitializeErrors();

        //--------------------------------------
        // Query Execution
        //--------------------------------------

        int ExecuteQuery(string sqlString);
        int ExecutePendingQuery(string sqlString, BUDBCversionSet vSet);
        int DeletePendingRows(string deleteStmt, int version_id);

        //--------------------------------------
        // Connection Specfic Functions
        //--------------------------------------
        object NativeConnection { set; get; }   // So that you can get the native connection
        void CloseConnection();                 // If this is a short life connection this will close it


        //----------------------------------------------------------
        // Connection Info
        //
        // ConnectionName - is the "universal DB connection name"
        // to be able to select methods against.
        //----------------------------------------------------------
        string GetConnectionName();
        string GetConnectionProvider();

        //----------------------------------------------------------
        // Acting upon the query Table 
        //----------------------------------------------------------

        //--------------------------------------
        // Full table descriptors:
        //--------------------------------------
        int GetColumnCount(int cursorId);
        string GetString(int columnIndex, int cursorId);
        string GetName(int columnIndex, int cursorId);
        string GetCursorXML(int cursorId);

        //--------------------------------------
        // Query from column based upon 
        // table and columnName:
        //--------------------------------------
        BUDBCDBDataTypes GetColumnType(string tabname, string colname);
        int GetColumnScale(string tabname, string colname);
        int GetColumnPrecision(string tabname, string colname);
        bool GetColumnNullable(string tabname, string colname);
        int GetColumnLength(string tabname, string colname);

        //--------------------------------------
        // Query from column based upon index
        // of the column in the cursor result
        //--------------------------------------
        BUDBCDBDataTypes GetDataColType(int columnIndex, int cursorId);
        int GetDataColScale(int columnIndex, int cursorId);
        int GetDataColPrecision(int columnIndex, int cursorId);
        bool GetDataColNullable(int columnIndex, int cursorId);
    }

    // This interface  provides an Connection independant manager which 
    // grabs and manages IBUDBCConnections
    [GuidAttribute("95887C15-83D8-4c30-BAB1-F488830019E4")]
    public interface IBUDBCConnectionManager
    {
        // Connection Manager Functions
        // Returns a Non-Thread safe Canidate for Thread Id's for the Connection
        int SetBUDBCConnection(IBUDBCConnection BUDBCConn);

        /// <summary>
        /// Connection ids are not thread safe; store the id and fetch the connection per thread
        /// through the manager.
        /// </summary>
        IBUDBCConnection GetBUDBCConnection(int connectionId);

        void CloseBUDBCConnection(int connectionId);
    }

    // This interface Connection independant Login
    [GuidAttribute("AEEC584D-4CE1-4a24-810B-43EB48A04141")]
    public interface IBUDBCLogin
    {
        // Returns a Non Thread safe Connection Id which will be used to access the Connection
        int Connect(string connectString);
    }
}
