using System;
using System.Collections.Generic;
using Bentley.EC.DBStructure;

namespace Bentley.EC.SchemaMapping
{
	/// <summary>
	/// A mapping object found broken and why.
	/// </summary>
	public class ValidationResult
	{
		public ValidationResult(object brokenObject, string message)
		{
			BrokenObject = brokenObject;
			Message = message;
		}

		public object BrokenObject { get; private set; }
		public string Message { get; private set; }
	}

	/// <summary>
	/// Checks a schema map against the database structures: each class map's database, table and
	/// key columns, and each property map's columns, must exist.
	/// </summary>
	[CLSCompliant(false)]
	public class MappingValidator
	{
		private readonly DatabaseCollection m_databases;
		private readonly ECSchemaMap m_schemaMap;

		public MappingValidator(DatabaseCollection databases, ECSchemaMap schemaMap)
		{
			m_databases = databases;
			m_schemaMap = schemaMap;
		}

		/// <summary>
		/// Results keyed by class map key; class maps without faults are left out.
		/// </summary>
		public Dictionary<string, List<ValidationResult>> ValidateMapping()
		{
			Dictionary<string, List<ValidationResult>> results = new Dictionary<string, List<ValidationResult>>();
			foreach (KeyValuePair<string, ECClassMap> pair in m_schemaMap.ClassMaps)
			{
				List<ValidationResult> classResults = ValidateClassMap(pair.Value);
				if (classResults.Count > 0)
					results.Add(pair.Key, classResults);
			}
			return results;
		}

		private List<ValidationResult> ValidateClassMap(ECClassMap classMap)
		{
			List<ValidationResult> results = new List<ValidationResult>();
			Database database = m_databases[classMap.DatabaseName];
			Table table = database == null ? null : database.Tables[classMap.TableName];
			if (table == null)
			{
				results.Add(new ValidationResult(classMap, string.Format(LocalizedStrings.Table0IsNotFoundInDatabase1, classMap.TableName, classMap.DatabaseName)));
				return results;
			}
			foreach (string keyColumn in new string[] { classMap.KeyColumn, classMap.SourceColumn, classMap.TargetColumn })
			{
				if (!string.IsNullOrEmpty(keyColumn) && !table.Columns.Contains(keyColumn))
					results.Add(new ValidationResult(classMap, string.Format(LocalizedStrings.Column0IsNotFoundInTable1, keyColumn, table.Name)));
			}
			foreach (ECPropertyMap propertyMap in classMap.PropertyMaps)
			{
				foreach (string column in propertyMap.Columns)
				{
					if (!table.Columns.Contains(column))
					{
						results.Add(new ValidationResult(propertyMap, string.Format(LocalizedStrings.Column0IsNotFoundInTable1, column, table.Name)));
						break;
					}
				}
			}
			return results;
		}
	}
}
