// Stand-in for Oracle.DataAccess.Client.OracleDataAdapter: fills tables through ODBC from its select command.
// Unquoted names come back in upper case, as the Oracle server folds them.
using System.Data;
using System.Data.Odbc;

namespace Oracle.DataAccess.Client
{
    public class OracleDataAdapter
    {
        public OracleDataAdapter (string selectCommandText, OracleConnection connection)
        {
            SelectCommand = new OracleCommand (selectCommandText, connection);
        }

        public OracleCommand SelectCommand { get; set; }

        public DataTable[] FillSchema (DataTable dataTable, SchemaType schemaType)
        {
            using (OdbcCommand command = SelectCommand.CreateOdbcCommand ())
            {
                DataTable[] tables = new DataTable[] { new OdbcDataAdapter (command).FillSchema (dataTable, schemaType) };
                FoldColumnNames (dataTable);
                return tables;
            }
        }

        public int Fill (DataTable dataTable)
        {
            using (OdbcCommand command = SelectCommand.CreateOdbcCommand ())
            {
                int rows = new OdbcDataAdapter (command).Fill (dataTable);
                FoldColumnNames (dataTable);
                return rows;
            }
        }

        private static void FoldColumnNames (DataTable dataTable)
        {
            foreach (DataColumn column in dataTable.Columns)
            {
                if (column.ColumnName == column.ColumnName.ToLowerInvariant ())
                    column.ColumnName = column.ColumnName.ToUpperInvariant ();
            }
        }
    }
}
