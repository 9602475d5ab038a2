using System;
using System.Collections.Generic;
using Bentley.EC.DBStructure;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.EC.SchemaMapping;
using Bentley.EC.SQLAdapter;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Repository;

namespace Bentley.SQLECPlugin
{
    /// <summary>
    /// The plug-in's provider: answers EC queries on repositories whose location is a mapping
    /// document, from the mapped tables.
    /// </summary>
    [ECExtension]
    [CLSCompliant(false)]
    public class SQLPersistenceProviderExtension : PersistenceProvider
    {
        public const string PluginId = "SQLECPlugin";

        public override string ECPluginId
        {
            get { return PluginId; }
        }

        public override QueryResults ExecuteQuery(RepositoryConnection connection, ECQuery query, int pageSize, LoadModifiers loadModifiers, IExtendedParameters extendedParameters)
        {
            if (null == connection)
                throw new ArgumentNullException("connection");
            if (null == query)
                throw new ArgumentNullException("query");
            SQLSession session = SQLSession.GetSession(connection, query.SearchClasses[0].Class.Schema);
            QueryEngine engine = new QueryEngine(query, session);
            return new QueryResults(connection, engine.Count, pageSize, engine, query);
        }
    }

    /// <summary>
    /// What the plug-in keeps per connection: the mapping loaded from the connection's location, the
    /// persistence provider over its databases, the polymorphism helper and the instance converter.
    /// </summary>
    [CLSCompliant(false)]
    public class SQLSession
    {
        private static readonly Dictionary<RepositoryConnection, SQLSession> s_sessions = new Dictionary<RepositoryConnection, SQLSession>();

        public SQLSession(ECSchemaMap schemaMap, DatabaseCollection databases, IECSchema schema)
        {
            SQLPersistenceProvider = new SQLPersistenceProvider(schemaMap, databases);
            PolymorphismHelper = new PolymorphismHelper(schemaMap, schema);
            InstanceConverter = new SQLInstanceConverter(schema);
        }

        public static SQLSession GetSession(RepositoryConnection connection, IECSchema schema)
        {
            SQLSession session;
            if (!s_sessions.TryGetValue(connection, out session))
            {
                ECSchemaMap schemaMap;
                DatabaseCollection databases = new DatabaseCollection();
                new MappingDocument().LoadDocument(System.IO.File.OpenRead(connection.RepositoryIdentifier.Location), schema.FullName, null, out schemaMap, databases);
                session = new SQLSession(schemaMap, databases, schema);
                s_sessions.Add(connection, session);
            }
            return session;
        }

        public SQLPersistenceProvider SQLPersistenceProvider { get; private set; }

        public PolymorphismHelper PolymorphismHelper { get; private set; }

        public ISQLInstanceConverter InstanceConverter { get; private set; }
    }

    /// <summary>
    /// Converts rows read by the adapter into EC instances of the session's schema.
    /// </summary>
    [CLSCompliant(false)]
    public interface ISQLInstanceConverter
    {
        IECInstance FromSQLInstance(SQLInstance sqlInstance);

        IECInstance FromSQLRelationshipInstance(SQLRelationshipInstance sqlRelationshipInstance);
    }

    [CLSCompliant(false)]
    public class SQLInstanceConverter : ISQLInstanceConverter
    {
        private readonly IECSchema m_schema;

        public SQLInstanceConverter(IECSchema schema)
        {
            m_schema = schema;
        }

        /// <summary>
        /// An instance of the row's class, its id the row's comparable id, its values the row's.
        /// </summary>
        public IECInstance FromSQLInstance(SQLInstance sqlInstance)
        {
            IECClass ecClass = m_schema[sqlInstance.ClassName];
            if (null == ecClass)
                throw new SQLInstanceConverterException(string.Format(LocalizedStrings.Class0IsNotInSchema1, sqlInstance.ClassName, m_schema.FullName));
            IECInstance instance = ecClass.CreateInstance();
            instance.InstanceId = sqlInstance.ComparableID;
            foreach (System.Collections.DictionaryEntry value in sqlInstance.Properties)
            {
                IECPropertyValue propertyValue = instance[(string)value.Key];
                if (null != propertyValue)
                    propertyValue.NativeValue = value.Value;
            }
            return instance;
        }

        public IECInstance FromSQLRelationshipInstance(SQLRelationshipInstance sqlRelationshipInstance)
        {
            return FromSQLInstance(sqlRelationshipInstance);
        }
    }

    /// <summary>
    /// Finds the classes with an active mapping a query on a class reaches: the class, and with
    /// polymorphism the classes derived from it.
    /// </summary>
    [CLSCompliant(false)]
    public class PolymorphismHelper
    {
        private readonly ECSchemaMap m_schemaMap;
        private readonly IECSchema m_schema;

        public PolymorphismHelper(ECSchemaMap schemaMap, IECSchema schema)
        {
            m_schemaMap = schemaMap;
            m_schema = schema;
        }

        private static bool DerivesFrom(IECClass ecClass, IECClass baseClass)
        {
            for (IECClass current = ecClass; null != current; current = current.BaseClass)
                if (current == baseClass)
                    return true;
            return false;
        }

        private bool IsMapped(IECClass ecClass)
        {
            ECClassMap classMap;
            return m_schemaMap.ClassMaps.TryGetValue(ECClassMap.ClassFullName(ecClass), out classMap) && classMap.State == States.Active;
        }

        public IECClass[] GetMappedClasses(IECClass ecClass, bool isPolymorphic)
        {
            List<IECClass> classes = new List<IECClass>();
            foreach (IECClass candidate in m_schema.Classes)
                if ((candidate == ecClass || isPolymorphic && DerivesFrom(candidate, ecClass)) && IsMapped(candidate))
                    classes.Add(candidate);
            return classes.ToArray();
        }

        private static bool Allows(IECRelationshipConstraint constraint, IECClass ecClass)
        {
            foreach (IECClass allowed in constraint.Classes)
                if (allowed == ecClass || constraint.IsPolymorphic && DerivesFrom(ecClass, allowed))
                    return true;
            return false;
        }

        /// <summary>
        /// Mapped relationship classes (the given one, or derived ones too) whose end on the side of
        /// the source class allows it.
        /// </summary>
        public IECRelationshipClass[] GetMappedRelationships(IECClass sourceClass, IECClass relatedClass, IECRelationshipClass relationshipClass, bool isForward, bool isPolymorphic)
        {
            List<IECRelationshipClass> relationships = new List<IECRelationshipClass>();
            foreach (IECClass candidate in GetMappedClasses(relationshipClass, isPolymorphic))
            {
                IECRelationshipClass relationship = candidate as IECRelationshipClass;
                if (null != relationship && Allows(isForward ? relationship.Source : relationship.Target, sourceClass))
                    relationships.Add(relationship);
            }
            return relationships.ToArray();
        }

        /// <summary>
        /// Mapped classes the constraint allows that are the related class (or derived from it).
        /// </summary>
        public IECClass[] GetAllowedTargetClasses(IECRelationshipConstraint constraint, IECClass relatedClass, bool isPolymorphic)
        {
            List<IECClass> classes = new List<IECClass>();
            foreach (IECClass candidate in GetMappedClasses(relatedClass, isPolymorphic))
                if (Allows(constraint, candidate))
                    classes.Add(candidate);
            return classes.ToArray();
        }
    }
}
