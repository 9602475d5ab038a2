using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Bentley.EC.DBStructure;

namespace Bentley.EC.SchemaMapping
{
	/// <summary>
	/// Reads the structure of the live database through the standard information_schema views.
	/// </summary>
	[CLSCompliant(false)]
	public class DBSchemaProvider
	{
		private readonly string m_connectionString;

		public DBSchemaProvider(string connectionString)
		{
			m_connectionString = connectionString;
		}

		/// <summary>
		/// The table with its columns (when asked), or null when the database has no such table.
		/// </summary>
		public Table LoadTable(string tableName, bool loadColumns)
		{
			DbProviderManager manager = DbProviderManager.Instance;
			using (DbConnection connection = manager.CreateConnection(manager.DetermineProviderName(m_connectionString)))
			{
				connection.ConnectionString = manager.RemoveHint(m_connectionString);
				connection.Open();
				using (DbCommand command = connection.CreateCommand())
				{
					command.CommandText = "SELECT column_name, data_type, character_maximum_length, numeric_precision, numeric_scale FROM information_schema.columns WHERE table_name = ? ORDER BY ordinal_position";
					DbParameter parameter = command.CreateParameter();
					parameter.Value = tableName;
					command.Parameters.Add(parameter);
					Table table = null;
					using (DbDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							if (table == null)
								table = new Table(tableName);
							if (!loadColumns)
								break;
							Column column = table.Columns.Add(reader.GetString(0));
							column.Type.DbType = ToDbType(reader.GetString(1));
							column.Type.MaxLength = reader.IsDBNull(2) ? 0 : Convert.ToInt32(reader.GetValue(2));
							column.Type.Precision = reader.IsDBNull(3) ? 0 : Convert.ToInt32(reader.GetValue(3));
							column.Type.Scale = reader.IsDBNull(4) ? 0 : Convert.ToInt32(reader.GetValue(4));
						}
					}
					return table;
				}
			}
		}

		private static DbType ToDbType(string dataType)
		{
			switch (dataType.ToLowerInvariant())
			{
				case "smallint": return DbType.Int16;
				case "integer": case "int": return DbType.Int32;
				case "bigint": return DbType.Int64;
				case "real": return DbType.Single;
				case "double precision": case "float": return DbType.Double;
				case "numeric": case "decimal": return DbType.Decimal;
				case "boolean": case "bit": return DbType.Boolean;
				case "date": return DbType.Date;
				case "uuid": case "uniqueidentifier": return DbType.Guid;
				case "bytea": case "varbinary": case "blob": return DbType.Binary;
				case "character": case "char": case "nchar": return DbType.StringFixedLength;
				default:
					return dataType.StartsWith("timestamp", StringComparison.OrdinalIgnoreCase) || dataType.StartsWith("datetime", StringComparison.OrdinalIgnoreCase) ? DbType.DateTime : DbType.String;
			}
		}
	}
}
