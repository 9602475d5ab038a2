/*
 * Brings a schema mapping and its stored database structures in line with the live databases, in
 * two separate operations over the DatabaseCollection and ECSchemaMap given to the constructor.
 * RefreshDatabaseStructure reads each database that has a connection string through
 * DBSchemaProvider. It removes mapped tables and columns that no longer exist and adds bare
 * columns that are new. DeactivateInvalidMappings asks a MappingValidator, built over the same two
 * objects, for broken class and property maps and marks them Inactive. It raises events before and
 * after validation and before and after deactivation, so a caller can follow the progress.
 */
using System;
using System.Collections.Generic;

using Bentley.EC.DBStructure;

namespace Bentley.EC.SchemaMapping
{
	/// <summary>
	/// Actualiza o mapeamento com base nos critérios de validação
	/// </summary>
	[System.CLSCompliant(false)]
	public class MappingActualizer
	{
		private readonly ECSchemaMap m_schemaMap;
		private readonly MappingValidator m_mappingValidator;
		private readonly DatabaseCollection m_databases;

		#region Delegates
		/// <summary>
		/// Handlers receive the owning class map along with the property map, so they can tell
		/// which class the deactivated property belongs to.
		/// </summary>
		public delegate void DeactivatePropertyMapping(ECClassMap classMap, ECPropertyMap propertyMap);
		public delegate void DeactivateClassMapping(ECClassMap classMap);
		#endregion

		#region Events
		public event DeactivatePropertyMapping OnDeactivatePropertyMapping;
		public event DeactivateClassMapping OnDeactivateClassMapping;
		public event EventHandler OnValidationStarted;
		public event EventHandler OnValidationFinished;
		public event EventHandler OnDeactivationStarted;
		public event EventHandler OnDeactivationFinished;
		#endregion

		#region Constructors
		/// <summary>
		/// Keeps the references it is given, and the validator is created over the same collection
		/// and schema map, so both operations work on the caller's objects.
		/// </summary>
		public MappingActualizer(DatabaseCollection databases, ECSchemaMap schemaMap)
		{
			m_databases = databases;

			m_schemaMap = schemaMap;
			m_mappingValidator = new MappingValidator(databases, schemaMap);
		}
		#endregion

		/// <summary>
		/// Atualiza para o estado existente no banco
		/// </summary>
		public void RefreshDatabaseStructure(GetActualTableNames getActualTableNamesDelegate)
		{
			foreach (Database database in m_databases)
			{
				// A database without a connection string is skipped, and its stored tables are
				// left exactly as they are.
				if (!String.IsNullOrEmpty(database.ConnectionString))
				{
					DBSchemaProvider dbSchemaProvider = new DBSchemaProvider(database.ConnectionString);

					List<string> tablesNotPresent = new List<string>();

					foreach (Table table in database.Tables)
					{
						// One mapped table can resolve to several physical table names through its
						// name and pattern. Its columns are reconciled against each physical table
						// in turn, so after the loop they match the last one.
						string[] tableNames = getActualTableNamesDelegate(null, table.Name, table.NamePattern);

						foreach (string tableName in tableNames)
						{
							Table dbTable = dbSchemaProvider.LoadTable(tableName, true);

							// If any resolved name fails to load, the mapped table is queued for
							// removal by its own name and its remaining names are skipped. Removal
							// waits until after the table loop so database.Tables is not changed
							// while it is being enumerated.
							if (dbTable == null)
							{
								tablesNotPresent.Add(table.Name);
								break;
							}
							else
							{
								// Missing columns are gathered first and removed afterwards, so
								// table.Columns is not modified inside its own foreach. Example:
								// mapped {Id, Name} against live {Id, Code} removes Name and adds
								// Code.
								List<string> columnsToRemove = new List<string>();
								foreach (Column column in table.Columns)
								{
									if (!dbTable.Columns.Contains(column.Name))
										columnsToRemove.Add(column.Name);
								}

								foreach (string columnName in columnsToRemove)
								{
									table.Columns.Remove(columnName);
								}

								foreach (Column dbColumn in dbTable.Columns)
								{
									if (!table.Columns.Contains(dbColumn.Name))
									{
										//a atualizaçăo nunca deve alterar as configuraçőes referentes as customizaçőes
										//do mapeamento do primeiro nível, por isso, criaremos uma coluna sem estes
										//relacionamentos antes de incluir ela no mapeamento
										Column newColumn = new Column(dbColumn.Name);

										// The added column carries only its name, so the
										// customised settings kept on existing columns are never
										// copied onto it.
										table.Columns.Add(newColumn);
									}
								}
							}
						}
					}

					foreach (string tableName in tablesNotPresent)
					{
						database.Tables.Remove(tableName);
					}
				}
			}
		}
		/// <summary>
		/// Faz a verificaçăo dos escopos e coloca estes como inativos
		/// </summary>
		public void DeactivateInvalidMappings()
		{
			// All four progress events are raised with null EventArgs, so handlers must not read
			// from e.
			if (OnValidationStarted != null)
				OnValidationStarted(this, null);

			// Results are keyed by class map key, and each key is looked up in
			// m_schemaMap.ClassMaps below.
			Dictionary<string, List<ValidationResult>> validationResults = m_mappingValidator.ValidateMapping();

			if (OnValidationFinished != null)
				OnValidationFinished(this, null);

			if (OnDeactivationStarted != null)
				OnDeactivationStarted(this, null);

			foreach (KeyValuePair<string, List<ValidationResult>> pair in validationResults)
			{
				string classMapKey = pair.Key;
				ECClassMap classMap = m_schemaMap.ClassMaps[classMapKey];
				List<ValidationResult> propertyMapResults = pair.Value;

				foreach (ValidationResult validationResult in propertyMapResults)
				{
					// Only a broken ECPropertyMap deactivates a single property; any other kind of
					// broken object deactivates the whole class map.
					if (validationResult.BrokenObject is ECPropertyMap)
					{
						ECPropertyMap propertyMap = (ECPropertyMap)validationResult.BrokenObject;
						// A property is switched off only while both it and its class are still
						// active. Once its class is deactivated earlier in the same list, later
						// property results for that class raise no event. Maps that are already
						// inactive raise no event when run again.
						if (propertyMap.State != States.Inactive && classMap.State != States.Inactive)
						{
							propertyMap.State = States.Inactive;
							if (OnDeactivatePropertyMapping != null)
								OnDeactivatePropertyMapping(classMap, propertyMap);
						}
					}
					else
					{
						if (classMap.State != States.Inactive)
						{
							classMap.State = States.Inactive;
							if (OnDeactivateClassMapping != null)
								OnDeactivateClassMapping(classMap);
						}
					}
				}
			}

			if (OnDeactivationFinished != null)
				OnDeactivationFinished(this, null);
		}
	}
}
