using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Bentley.EC.DBStructure;
using Bentley.EC.Persistence.Query;
using Bentley.EC.SchemaMapping;
using Bentley.EC.SchemaMapping.SQLBuilder;
using Bentley.ECObjects.Schema;

namespace Bentley.EC.SQLAdapter
{
    /// <summary>
    /// Reads mapped classes from their tables: builds the SELECTs for instances and relationships of
    /// a schema map and hands out one adapter per database.
    /// </summary>
    [CLSCompliant(false)]
    public class SQLPersistenceProvider : IDisposable
    {
        private const string InstanceIdProperty = "INSTANCE_ID";
        private readonly ECSchemaMap _schemaMap;
        private readonly DatabaseCollection _databases;
        private readonly Dictionary<string, SQLAdapter> _adapters = new Dictionary<string, SQLAdapter>();

        public SQLPersistenceProvider(ECSchemaMap schemaMap, DatabaseCollection databases)
        {
            _schemaMap = schemaMap;
            _databases = databases;
        }

        public ECSchemaMap SchemaMap
        {
            get { return _schemaMap; }
        }

        public ModifyWhereClause ModifyWhereClauseDelegate { get; set; }

        /// <summary>
        /// The adapter of the named database, opened on first use with its connection string.
        /// </summary>
        public SQLAdapter GetSQLAdapter(string databaseName)
        {
            SQLAdapter adapter;
            if (!_adapters.TryGetValue(databaseName, out adapter))
            {
                Database database = _databases[databaseName];
                if (database == null || string.IsNullOrEmpty(database.ConnectionString))
                    throw new SQLPersistenceProviderException(string.Format(LocalizedStrings.Database0HasNoConnectionString, databaseName));
                adapter = new SQLAdapter(database.ConnectionString);
                _adapters.Add(databaseName, adapter);
            }
            return adapter;
        }

        private ECClassMap GetClassMap(string classFullName)
        {
            ECClassMap classMap;
            if (!_schemaMap.ClassMaps.TryGetValue(classFullName, out classMap) || classMap.State != States.Active)
                throw new SQLPersistenceProviderException(string.Format(LocalizedStrings.Class0HasNoActiveMapping, classFullName));
            return classMap;
        }

        private Column FindColumn(ECClassMap classMap, string columnName)
        {
            Database database = _databases[classMap.DatabaseName];
            Table table = database == null ? null : database.Tables[classMap.TableName];
            return table == null ? null : table.Columns[columnName];
        }

        /// <summary>
        /// One reader per class: instances matching the where clause, the ids (when given) and the
        /// related criteria in joinedMappings.
        /// </summary>
        public List<IInstanceReader> GetInstances(TokenSequence whereClause, ICollection<IECProperty> propertiesToSelect, object[] instanceIDs,
            Dictionary<string, Dictionary<string, TokenSequence>> joinedMappings, params string[] classFullNames)
        {
            List<IInstanceReader> readers = new List<IInstanceReader>();
            foreach (string classFullName in classFullNames)
            {
                ECClassMap classMap = GetClassMap(classFullName);
                SQLAdapter adapter = GetSQLAdapter(classMap.DatabaseName);
                DBOptions options = adapter.DatabaseOptions;
                List<ECPropertyMap> propertyMaps = SelectedPropertyMaps(classMap, propertiesToSelect);
                List<object> parameters = new List<object>();
                StringBuilder sql = new StringBuilder("SELECT ");
                sql.Append(Qualified(options, "t0", classMap.KeyColumn));
                AppendColumns(sql, options, "t0", propertyMaps);
                sql.Append(" FROM ").Append(TableWithAlias(options, classMap, "t0"));
                List<string> conditions = new List<string>();
                if (whereClause != null && whereClause.Length > 0)
                    conditions.Add(whereClause.ToSQL(Resolver(options, classMap, "t0"), parameters));
                if (instanceIDs != null && instanceIDs.Length > 0)
                    conditions.Add(IdList(options, classMap, "t0", classMap.KeyColumn, instanceIDs, parameters));
                AppendJoinConditions(conditions, options, classFullName, classMap, joinedMappings, parameters);
                AppendWhere(sql, conditions);
                readers.Add(new InstanceReader(adapter, sql.ToString(), parameters, classMap, propertyMaps, null, null));
            }
            return readers;
        }

        /// <summary>
        /// Relationship rows from the relationship's table whose end on the side of the given
        /// instances holds one of their ids, and whose other end is an instance of the target class.
        /// </summary>
        public IInstanceReader GetRelationshipInstances(string relationshipFullName, string sourceClassFullName, string targetClassFullName,
            Dictionary<string, Dictionary<string, TokenSequence>> joinedMappings, TokenSequence whereClause, bool isForward,
            ICollection<IECProperty> propertiesToSelect, object[] sourceInstanceIDs)
        {
            ECClassMap relationshipMap = GetClassMap(relationshipFullName);
            ECClassMap sourceMap = GetClassMap(sourceClassFullName);
            ECClassMap targetMap = GetClassMap(targetClassFullName);
            SQLAdapter adapter = GetSQLAdapter(relationshipMap.DatabaseName);
            DBOptions options = adapter.DatabaseOptions;
            string nearColumn = isForward ? relationshipMap.SourceColumn : relationshipMap.TargetColumn;
            string farColumn = isForward ? relationshipMap.TargetColumn : relationshipMap.SourceColumn;
            List<ECPropertyMap> propertyMaps = SelectedPropertyMaps(relationshipMap, propertiesToSelect);
            List<object> parameters = new List<object>();
            StringBuilder sql = new StringBuilder("SELECT ");
            sql.Append(Qualified(options, "r0", relationshipMap.SourceColumn)).Append(", ").Append(Qualified(options, "r0", relationshipMap.TargetColumn));
            AppendColumns(sql, options, "r0", propertyMaps);
            sql.Append(" FROM ").Append(TableWithAlias(options, relationshipMap, "r0"));
            List<string> conditions = new List<string>();
            if (sourceInstanceIDs != null && sourceInstanceIDs.Length > 0)
                conditions.Add(IdList(options, sourceMap, "r0", nearColumn, sourceInstanceIDs, parameters));
            conditions.Add(string.Format("EXISTS (SELECT 1 FROM {0} WHERE {1} = {2})", TableWithAlias(options, targetMap, "x0"),
                Qualified(options, "x0", targetMap.KeyColumn), Qualified(options, "r0", farColumn)));
            if (whereClause != null && whereClause.Length > 0)
            {
                List<string> sourceConditions = new List<string>();
                sourceConditions.Add(whereClause.ToSQL(Resolver(options, sourceMap, "s0"), parameters));
                AppendJoinConditions(sourceConditions, options, sourceClassFullName, sourceMap, joinedMappings, parameters);
                conditions.Add(string.Format("EXISTS (SELECT 1 FROM {0} WHERE {1} = {2} AND {3})", TableWithAlias(options, sourceMap, "s0"),
                    Qualified(options, "s0", sourceMap.KeyColumn), Qualified(options, "r0", nearColumn), string.Join(" AND ", sourceConditions.ToArray())));
            }
            AppendWhere(sql, conditions);
            return new InstanceReader(adapter, sql.ToString(), parameters, relationshipMap, propertyMaps,
                isForward ? sourceClassFullName : targetClassFullName, isForward ? targetClassFullName : sourceClassFullName);
        }

        /// <summary>
        /// Related criteria: for each relationship joined to the class, its rows from this instance
        /// (forward) must reach a related instance matching the related criteria.
        /// </summary>
        private void AppendJoinConditions(List<string> conditions, DBOptions options, string classFullName, ECClassMap classMap,
            Dictionary<string, Dictionary<string, TokenSequence>> joinedMappings, List<object> parameters)
        {
            Dictionary<string, TokenSequence> relationships;
            if (joinedMappings == null || !joinedMappings.TryGetValue(classFullName, out relationships))
                return;
            List<string> alternatives = new List<string>();
            foreach (KeyValuePair<string, TokenSequence> relationship in relationships)
            {
                ECClassMap relationshipMap = GetClassMap(relationship.Key);
                StringBuilder exists = new StringBuilder();
                exists.AppendFormat("EXISTS (SELECT 1 FROM {0} WHERE {1} = {2}", TableWithAlias(options, relationshipMap, "j1"),
                    Qualified(options, "j1", relationshipMap.SourceColumn), Qualified(options, "t0", classMap.KeyColumn));
                if (relationship.Value != null && relationship.Value.Length > 0)
                    exists.Append(" AND ").Append(relationship.Value.ToSQL(Resolver(options, relationshipMap, "j1"), parameters));
                Dictionary<string, TokenSequence> targets;
                if (joinedMappings.TryGetValue(relationship.Key, out targets))
                {
                    List<string> targetAlternatives = new List<string>();
                    foreach (KeyValuePair<string, TokenSequence> target in targets)
                    {
                        ECClassMap targetMap = GetClassMap(target.Key);
                        string targetCondition = string.Format("EXISTS (SELECT 1 FROM {0} WHERE {1} = {2}", TableWithAlias(options, targetMap, "j2"),
                            Qualified(options, "j2", targetMap.KeyColumn), Qualified(options, "j1", relationshipMap.TargetColumn));
                        if (target.Value != null && target.Value.Length > 0)
                            targetCondition += " AND " + target.Value.ToSQL(Resolver(options, targetMap, "j2"), parameters);
                        targetAlternatives.Add(targetCondition + ")");
                    }
                    exists.Append(" AND (").Append(string.Join(" OR ", targetAlternatives.ToArray())).Append(")");
                }
                alternatives.Add(exists.Append(")").ToString());
            }
            conditions.Add("(" + string.Join(" OR ", alternatives.ToArray()) + ")");
        }

        private static void AppendWhere(StringBuilder sql, List<string> conditions)
        {
            if (conditions.Count > 0)
                sql.Append(" WHERE ").Append(string.Join(" AND ", conditions.ToArray()));
        }

        private string IdList(DBOptions options, ECClassMap keyMap, string alias, string column, object[] ids, List<object> parameters)
        {
            Column keyColumn = FindColumn(keyMap, keyMap.KeyColumn);
            StringBuilder list = new StringBuilder(Qualified(options, alias, column)).Append(" IN (");
            for (int i = 0; i < ids.Length; i++)
            {
                list.Append(i == 0 ? "?" : ", ?");
                parameters.Add(keyColumn == null ? ids[i] : keyColumn.Type.ConvertValue(ids[i]));
            }
            return list.Append(")").ToString();
        }

        private PropertyResolver Resolver(DBOptions options, ECClassMap classMap, string alias)
        {
            return delegate (string propertyName, out ColumnType columnType)
            {
                string name = propertyName.Substring(propertyName.LastIndexOf(':') + 1);
                string columnName;
                if (name == InstanceIdProperty)
                    columnName = classMap.KeyColumn;
                else
                {
                    ECPropertyMap propertyMap = classMap.GetPropertyMap(name);
                    if (propertyMap == null || propertyMap.State != States.Active || propertyMap.Columns.Count == 0)
                        throw new SQLPersistenceProviderException(string.Format(LocalizedStrings.Property0IsNotMappedInClass1, name, classMap.FullClassName));
                    columnName = propertyMap.Columns[0];
                }
                Column column = FindColumn(classMap, columnName);
                columnType = column == null ? null : column.Type;
                return Qualified(options, alias, columnName);
            };
        }

        private static List<ECPropertyMap> SelectedPropertyMaps(ECClassMap classMap, ICollection<IECProperty> propertiesToSelect)
        {
            List<ECPropertyMap> selected = new List<ECPropertyMap>();
            foreach (ECPropertyMap propertyMap in classMap.PropertyMaps)
            {
                if (propertyMap.State != States.Active || propertyMap.Columns.Count == 0)
                    continue;
                bool wanted = propertiesToSelect == null;
                if (!wanted)
                    foreach (IECProperty property in propertiesToSelect)
                        wanted |= property.Name == propertyMap.PropertyName;
                if (wanted)
                    selected.Add(propertyMap);
            }
            return selected;
        }

        private static void AppendColumns(StringBuilder sql, DBOptions options, string alias, List<ECPropertyMap> propertyMaps)
        {
            foreach (ECPropertyMap propertyMap in propertyMaps)
                foreach (string column in propertyMap.Columns)
                    sql.Append(", ").Append(Qualified(options, alias, column));
        }

        private static string Qualified(DBOptions options, string alias, string column)
        {
            return alias + "." + options.Quote(column);
        }

        private static string TableWithAlias(DBOptions options, ECClassMap classMap, string alias)
        {
            return options.Quote(classMap.TableName) + (options.UseAsKeyword ? " AS " : " ") + alias;
        }

        public void Dispose()
        {
            foreach (SQLAdapter adapter in _adapters.Values)
                adapter.Dispose();
            _adapters.Clear();
        }
    }

    /// <summary>
    /// Runs its statements when enumerated and gives one <see cref="SQLInstance"/> (or
    /// <see cref="SQLRelationshipInstance"/>) per row; an id already given is not given again.
    /// Row layout: the key (or source and target ids), then the columns of each property map.
    /// </summary>
    [CLSCompliant(false)]
    public class InstanceReader : IInstanceReader
    {
        private class Statement
        {
            internal SQLAdapter Adapter;
            internal string Sql;
            internal object[] Parameters;
        }

        private readonly List<Statement> _statements = new List<Statement>();
        private readonly ECClassMap _classMap;
        private readonly List<ECPropertyMap> _propertyMaps;
        private readonly string _sourceClass;
        private readonly string _targetClass;

        internal InstanceReader(SQLAdapter adapter, string sql, List<object> parameters, ECClassMap classMap, List<ECPropertyMap> propertyMaps, string sourceClass, string targetClass)
        {
            _statements.Add(new Statement { Adapter = adapter, Sql = sql, Parameters = parameters.ToArray() });
            _classMap = classMap;
            _propertyMaps = propertyMaps;
            _sourceClass = sourceClass;
            _targetClass = targetClass;
        }

        /// <summary>
        /// One reader giving the rows of both.
        /// </summary>
        public InstanceReader(InstanceReader first, InstanceReader second)
        {
            _statements.AddRange(first._statements);
            _statements.AddRange(second._statements);
            _classMap = first._classMap;
            _propertyMaps = first._propertyMaps;
            _sourceClass = first._sourceClass;
            _targetClass = first._targetClass;
        }

        /// <summary>
        /// Readers of the same class, ends and selected properties can be read as one.
        /// </summary>
        public static bool CanMerge(InstanceReader first, InstanceReader second)
        {
            if (first == null || second == null || first._classMap != second._classMap || first._sourceClass != second._sourceClass
                || first._targetClass != second._targetClass || first._propertyMaps.Count != second._propertyMaps.Count)
                return false;
            for (int i = 0; i < first._propertyMaps.Count; i++)
                if (first._propertyMaps[i] != second._propertyMaps[i])
                    return false;
            return true;
        }

        /// <summary>
        /// The statements with their parameter values, one a line.
        /// </summary>
        public string GetStatementPreview()
        {
            StringBuilder preview = new StringBuilder();
            foreach (Statement statement in _statements)
            {
                preview.Append(statement.Sql);
                if (statement.Parameters.Length > 0)
                {
                    preview.Append(" -- ");
                    for (int i = 0; i < statement.Parameters.Length; i++)
                        preview.Append(i == 0 ? "" : ", ").Append(statement.Parameters[i]);
                }
                preview.AppendLine();
            }
            return preview.ToString();
        }

        public IEnumerator GetEnumerator()
        {
            HashSet<string> given = new HashSet<string>();
            foreach (Statement statement in _statements)
            {
                List<SQLInstance> instances = new List<SQLInstance>();
                using (DataReader reader = statement.Adapter.ExecuteStatement(statement.Sql, statement.Parameters))
                {
                    while (reader.Read())
                        instances.Add(ReadInstance(reader));
                }
                foreach (SQLInstance instance in instances)
                    if (given.Add(instance.ComparableID))
                        yield return instance;
            }
        }

        private SQLInstance ReadInstance(DataReader reader)
        {
            SQLInstance instance;
            int field;
            if (_sourceClass != null)
            {
                SQLRelationshipInstance relationship = new SQLRelationshipInstance();
                relationship.Source.ID = reader[0];
                relationship.Source.FullName = _sourceClass;
                relationship.Target.ID = reader[1];
                relationship.Target.FullName = _targetClass;
                relationship.ID = relationship.Source.ComparableID + "/" + relationship.Target.ComparableID;
                instance = relationship;
                field = 2;
            }
            else
            {
                instance = new SQLInstance();
                instance.ID = reader[0];
                field = 1;
            }
            instance.FullName = _classMap.FullClassName;
            foreach (ECPropertyMap propertyMap in _propertyMaps)
            {
                List<object> values = new List<object>();
                foreach (string column in propertyMap.Columns)
                {
                    object value = reader[field++];
                    values.Add(value == DBNull.Value ? null : value);
                }
                if (string.IsNullOrEmpty(propertyMap.ProcessorName))
                    instance.Properties[propertyMap.PropertyName] = values[0];
                else
                    instance.Properties[propertyMap.PropertyName] = TableColumnProcessorManager.Instance.GetImplementationInstance(propertyMap.ProcessorName)
                        .ProcessAfterSelect(propertyMap.Columns, values, propertyMap.Parameters);
            }
            return instance;
        }
    }
}
