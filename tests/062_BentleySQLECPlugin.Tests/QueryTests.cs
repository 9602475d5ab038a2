using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Bentley.EC.DBStructure;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.EC.SchemaMapping;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;
using Xunit;

namespace SQLECPlugin.Tests
{
    /// <summary>
    /// A schema of nodes and pipes (a valve is a pipe) mapped onto PostgreSQL tables; pgsetup.sh prepares the database.
    /// </summary>
    public class QueryTests
    {
        internal static readonly string ConnectionString = (Environment.GetEnvironmentVariable ("EC_TEST_ODBC")
            ?? "Driver={PostgreSQL Unicode};Server=localhost;Port=5432;Database=ectest;Uid=ectest;Pwd=ectest") + ";Hint=Generic ODBC Provider";

        private readonly ECSchema m_schema = new ECSchema ("Network");
        private readonly ECClass m_node = new ECClass ("Node");
        private readonly ECClass m_pipe = new ECClass ("Pipe");
        private readonly ECClass m_valve;
        private readonly ECRelationshipClass m_feeds = new ECRelationshipClass ("NodeFeedsPipe");
        private readonly ECRelationshipClass m_links = new ECRelationshipClass ("NodeLinksNode");
        private readonly string m_mappingFile;

        public QueryTests ()
        {
            m_node.Add (new ECProperty ("Label", ECObjects.StringType));
            m_pipe.Add (new ECProperty ("Diameter", ECObjects.DoubleType));
            m_pipe.Add (new ECProperty ("Speed", ECObjects.StringType));
            m_valve = new ECClass ("Valve", m_pipe, false);
            m_valve.Add (new ECProperty ("Open", ECObjects.BooleanType));
            m_feeds.Source.Classes.Add (m_node);
            m_feeds.Target.Classes.Add (m_pipe);
            m_links.Source.Classes.Add (m_node);
            m_links.Target.Classes.Add (m_node);
            foreach (IECClass ecClass in new IECClass[] { m_node, m_pipe, m_valve, m_feeds, m_links })
                m_schema.AddClass (ecClass);

            using (Bentley.EC.SQLAdapter.SQLAdapter adapter = new Bentley.EC.SQLAdapter.SQLAdapter (ConnectionString))
            {
                adapter.ExecuteCommand ("DROP TABLE IF EXISTS q_node, q_pipe, q_valve, q_link");
                adapter.ExecuteCommand ("CREATE TABLE q_node (id integer PRIMARY KEY, label varchar(20))");
                adapter.ExecuteCommand ("CREATE TABLE q_pipe (id integer PRIMARY KEY, diameter numeric(8,2), speed integer, unit varchar(10), node_id integer)");
                adapter.ExecuteCommand ("CREATE TABLE q_valve (id integer PRIMARY KEY, diameter numeric(8,2), speed integer, unit varchar(10), node_id integer, is_open boolean)");
                adapter.ExecuteCommand ("INSERT INTO q_node VALUES (1, 'north'), (2, 'south'), (3, 'east')");
                adapter.ExecuteCommand ("INSERT INTO q_pipe VALUES (10, 100, 200, 'km/h', 1), (11, 150, 50, 'km/h', 1), (12, 100, 20, 'm/s', 2)");
                adapter.ExecuteCommand ("INSERT INTO q_valve VALUES (20, 100, 5, 'm/s', 2, true)");
                adapter.ExecuteCommand ("CREATE TABLE q_link (id integer PRIMARY KEY, from_id integer, to_id integer)");
                adapter.ExecuteCommand ("INSERT INTO q_link VALUES (1, 1, 2), (2, 2, 3)");
            }

            ECSchemaMap schemaMap = new ECSchemaMap { ECSchemaFullName = m_schema.FullName };
            schemaMap.Add (ClassMap (m_node, "q_node", Property ("Label", "label")));
            ECPropertyMap speed = Property ("Speed", "speed", "unit");
            speed.ProcessorName = typeof (Bentley.EC.SQLAdapter.OptionalUnitsProcessor).FullName;
            speed.Parameters[new Bentley.EC.SQLAdapter.OptionalUnitsProcessor ().GetParameterNames ()[0]] = "(";
            schemaMap.Add (ClassMap (m_pipe, "q_pipe", Property ("Diameter", "diameter"), speed));
            schemaMap.Add (ClassMap (m_valve, "q_valve", Property ("Diameter", "diameter"), Property ("Open", "is_open")));
            ECClassMap feeds = ClassMap (m_feeds, "q_pipe");
            feeds.SourceColumn = "node_id";
            feeds.TargetColumn = "id";
            schemaMap.Add (feeds);
            ECClassMap links = ClassMap (m_links, "q_link");
            links.SourceColumn = "from_id";
            links.TargetColumn = "to_id";
            schemaMap.Add (links);

            DatabaseCollection databases = new DatabaseCollection ();
            Database database = databases.Add ("net");
            database.ConnectionString = ConnectionString;
            foreach (string table in new[] { "q_node", "q_pipe", "q_valve", "q_link" })
                database.Tables.Add (new DBSchemaProvider (ConnectionString).LoadTable (table, true));

            MappingManager.Instance.MappingFolder = Path.Combine (Path.GetTempPath (), "ec-mappings-" + Guid.NewGuid ().ToString ("N"));
            MappingManager.Instance.SaveMapping ("Tests", "net", schemaMap, databases);
            m_mappingFile = MappingManager.Instance.GetMappingFileName (m_schema.FullName, "Tests", "net");
        }

        private static ECPropertyMap Property (string name, params string[] columns)
        {
            ECPropertyMap propertyMap = new ECPropertyMap { PropertyName = name };
            propertyMap.Columns.AddRange (columns);
            return propertyMap;
        }

        private static ECClassMap ClassMap (IECClass ecClass, string table, params ECPropertyMap[] propertyMaps)
        {
            ECClassMap classMap = new ECClassMap { FullClassName = ECClassMap.ClassFullName (ecClass), DatabaseName = "net", TableName = table, KeyColumn = "id" };
            classMap.PropertyMaps.AddRange (propertyMaps);
            return classMap;
        }

        private QueryResults Run (ECQuery query)
        {
            RepositoryConnection connection = new RepositoryConnection (new RepositoryIdentifier (Bentley.SQLECPlugin.SQLPersistenceProviderExtension.PluginId, m_mappingFile));
            return new PersistenceService ().ExecuteQuery (connection, query);
        }

        private static List<string> Ids (IEnumerable<IECInstance> instances)
        {
            List<string> ids = new List<string> ();
            foreach (IECInstance instance in instances)
                ids.Add (instance.ClassDefinition.Name + instance.InstanceId);
            ids.Sort ();
            return ids;
        }

        [Fact]
        public void QueryThroughThePersistenceServiceReadsMappedTables ()
        {
            ECQuery query = new ECQuery (m_pipe);
            query.WhereClause.Add (new PropertyExpression (RelationalOperator.EQ, m_pipe["Diameter"], 100.0));
            QueryResults results = Run (query);

            Assert.Equal (new[] { "Pipe10", "Pipe12", "Valve20" }, Ids (results));
            IECInstance pipe10 = results[0];
            Assert.Equal ("200 (km/h)", pipe10["Speed"].StringValue);
        }

        [Fact]
        public void CriteriaCombineWithAndOrAndIn ()
        {
            ECQuery query = new ECQuery (m_pipe);
            WhereCriteria group = new WhereCriteria ();
            group.Add (new PropertyExpression (RelationalOperator.GT, m_pipe["Diameter"], 120.0));
            group.Add (LogicalOperator._OR_, new ECInstanceIdExpression (RelationalOperator.IN, "12", "20"));
            query.WhereClause.Add (group);
            query.WhereClause.Add (LogicalOperator._AND_, new PropertyExpression (RelationalOperator.NE, m_pipe["Diameter"], null));
            Assert.Equal (new[] { "Pipe11", "Pipe12", "Valve20" }, Ids (Run (query)));

            ECQuery notPolymorphic = new ECQuery ();
            notPolymorphic.SearchClasses.Add (new SearchClass (m_pipe, false));
            notPolymorphic.MaxResults = 2;
            Assert.Equal (2, Run (notPolymorphic).Count);
        }

        [Fact]
        public void RelatedInstancesAndRelatedCriteria ()
        {
            ECQuery query = new ECQuery (m_node);
            QueryRelatedClassSpecifier specifier = new QueryRelatedClassSpecifier (m_feeds, RelatedInstanceDirection.Forward, m_pipe, false, false);
            query.SelectClause.SelectedRelatedInstances.Add (new RelatedInstanceSelectCriteria (specifier, true));
            WhereCriteria slowPipes = new WhereCriteria ();
            slowPipes.Add (new PropertyExpression (RelationalOperator.LT, m_pipe["Diameter"], 120.0));
            query.WhereClause.Add (new RelatedCriterion (specifier, slowPipes));
            QueryResults results = Run (query);

            Assert.Equal (new[] { "Node1", "Node2" }, Ids (results));
            foreach (IECInstance node in results)
            {
                List<IECInstance> pipes = new List<IECInstance> ();
                foreach (IECRelationshipInstance relationship in node.GetRelationshipInstances ())
                {
                    Assert.Same (node, relationship.Source);
                    pipes.Add (relationship.Target);
                }
                Assert.Equal (node.InstanceId == "1" ? new[] { "Pipe10" } : new[] { "Pipe12" }, Ids (pipes));
            }

            // A relationship from nodes to nodes: only node 2 links to the east node.
            ECQuery linked = new ECQuery (m_node);
            WhereCriteria east = new WhereCriteria ();
            east.Add (new PropertyExpression (RelationalOperator.EQ, m_node["Label"], "east"));
            linked.WhereClause.Add (new RelatedCriterion (new QueryRelatedClassSpecifier (m_links, RelatedInstanceDirection.Forward, m_node, false, false), east));
            Assert.Equal (new[] { "Node2" }, Ids (Run (linked)));
        }

        [Fact]
        public void CardinalityIsCheckedOnRelatedInstances ()
        {
            ECQuery query = new ECQuery (m_node);
            QueryRelatedClassSpecifier specifier = new QueryRelatedClassSpecifier (m_feeds, RelatedInstanceDirection.Forward, m_pipe, false, false);
            query.SelectClause.SelectedRelatedInstances.Add (new RelatedInstanceSelectCriteria (specifier, true));
            m_feeds.Source.Cardinality = new RelationshipCardinality (0, 1);
            Assert.Equal (3, Run (query).Count);

            // Node 1 feeds pipes 10 and 11, which a limit of one pipe per node forbids.
            m_feeds.Source.Cardinality = new RelationshipCardinality (0, int.MaxValue);
            m_feeds.Target.Cardinality = new RelationshipCardinality (0, 1);
            Assert.Throws<Exception> (() => Run (query));

            // Read from the pipes' side, pipes 10 and 11 both reach node 1.
            ECQuery backward = new ECQuery (m_pipe);
            backward.SelectClause.SelectedRelatedInstances.Add (new RelatedInstanceSelectCriteria (
                new QueryRelatedClassSpecifier (m_feeds, RelatedInstanceDirection.Backward, m_node, false, false), true));
            Assert.Throws<Exception> (() => Run (backward));
        }
    }
}
