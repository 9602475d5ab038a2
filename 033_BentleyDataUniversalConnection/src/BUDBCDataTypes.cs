namespace Bentley.Data.UniversalConnection
{
    /// <summary>
    /// OLE DB type codes (DBTYPE_*) as the provider reports them in the DATA_TYPE column of its
    /// column schema.
    /// </summary>
    public enum BUDBCDataTypes
    {
        DBTYPE_I2 = 2,
        DBTYPE_I4 = 3,
        DBTYPE_R4 = 4,
        DBTYPE_R8 = 5,
        DBTYPE_DATE = 7,
        DBTYPE_DECIMAL = 14,
        DBTYPE_I1 = 16,
        DBTYPE_UI2 = 18,
        DBTYPE_UI4 = 19,
        DBTYPE_I8 = 20,
        DBTYPE_UI8 = 21,
        DBTYPE_BYTES = 128,
        DBTYPE_STR = 129,
        DBTYPE_WSTR = 130,
        DBTYPE_DBDATE = 133,
        DBTYPE_DBTIME = 134,
        DBTYPE_DBTIMESTAMP = 135
    }
}
