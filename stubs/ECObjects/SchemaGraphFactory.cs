// Stand-in for the EC object framework: builds a schema graph (primary schemas with their supplemental schemas and
// who references whom), copies it, orders it and re-applies supplementation.
using System.Collections.Generic;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Standards;

namespace Bentley.ECObjects.Transformation
{
    public static class SchemaGraphFactory
    {
        /// <summary>One node per primary schema; a supplemental schema joins the node of the primary schema its metadata
        /// names (it is left out when that schema is not among them).</summary>
        public static SchemaGraphNodeDictionary Create (List<IECSchema> schemas)
        {
            SchemaGraphNodeDictionary graph = new SchemaGraphNodeDictionary ();
            foreach (IECSchema schema in schemas)
                if (!SupplementalSchemaMetaData.IsSupplemental (schema))
                    graph.Add (new SchemaGraphNode (schema));
            foreach (IECSchema schema in schemas)
            {
                SupplementalSchemaMetaData metaData;
                SchemaGraphNode primary;
                if (SupplementalSchemaMetaData.TryGetFromSchema (schema, out metaData) && graph.TryGetValueByName (metaData.PrimarySchemaName, out primary))
                    primary.SupplementalSchemas.Add (schema);
            }
            LinkReferences (graph);
            return graph;
        }

        /// <summary>A graph of copies of every schema: classes, base classes, properties, labels and custom attributes; a
        /// reference to a schema of the graph points at its copy.</summary>
        public static SchemaGraphNodeDictionary Copy (SchemaGraphNodeDictionary graph, SchemaGraphCopyOption option)
        {
            Dictionary<IECSchema, ECSchema> copies = new Dictionary<IECSchema, ECSchema> ();
            foreach (SchemaGraphNode node in graph)
            {
                copies[node.PrimarySchema] = CopySchema (node.PrimarySchema);
                foreach (IECSchema supplemental in node.SupplementalSchemas)
                    copies[supplemental] = CopySchema (supplemental);
            }
            foreach (KeyValuePair<IECSchema, ECSchema> pair in copies)
                foreach (IECSchema reference in pair.Key.GetReferencedSchemas ())
                {
                    ECSchema referenceCopy;
                    pair.Value.AddReferencedSchema (copies.TryGetValue (reference, out referenceCopy) ? referenceCopy : reference);
                }
            foreach (KeyValuePair<IECSchema, ECSchema> pair in copies)
                foreach (IECClass source in pair.Key.GetClasses ())
                {
                    if (null == source.BaseClass)
                        continue;
                    ECSchema baseSchemaCopy;
                    IECClass baseClass = null != source.BaseClass.Schema && copies.TryGetValue (source.BaseClass.Schema, out baseSchemaCopy) ? baseSchemaCopy[source.BaseClass.Name] : source.BaseClass;
                    pair.Value[source.Name].AddBaseClass (baseClass ?? source.BaseClass);
                }
            SchemaGraphNodeDictionary copy = new SchemaGraphNodeDictionary ();
            foreach (SchemaGraphNode node in graph)
            {
                SchemaGraphNode nodeCopy = new SchemaGraphNode (copies[node.PrimarySchema]);
                foreach (IECSchema supplemental in node.SupplementalSchemas)
                    nodeCopy.SupplementalSchemas.Add (copies[supplemental]);
                copy.Add (nodeCopy);
            }
            LinkReferences (copy);
            return copy;
        }

        /// <summary>The primary schemas, each after the schemas of the graph it references.</summary>
        public static List<IECSchema> OrderSchemasByInheritanceHierarchy (SchemaGraphNodeDictionary graph)
        {
            List<IECSchema> ordered = new List<IECSchema> ();
            foreach (SchemaGraphNode node in graph)
                AddAfterReferences (node, graph, ordered, new List<SchemaGraphNode> ());
            return ordered;
        }

        /// <summary>Names each primary schema's supplemental schemas (with their current versions) on it again.</summary>
        public static void UpdateSupplementation (SchemaGraphNodeDictionary graph)
        {
            foreach (SchemaGraphNode node in graph)
            {
                ECSchema primary = node.PrimarySchema as ECSchema;
                if (null == primary || !node.HasSupplementalSchema)
                    continue;
                primary.SupplementalInformation = new SupplementalSchemaInfo (primary.FullName, node.SupplementalSchemas.ConvertAll (s => s.FullName).ToArray ());
            }
        }

        private static void AddAfterReferences (SchemaGraphNode node, SchemaGraphNodeDictionary graph, List<IECSchema> ordered, List<SchemaGraphNode> visiting)
        {
            if (ordered.Contains (node.PrimarySchema) || visiting.Contains (node))
                return;
            visiting.Add (node);
            foreach (SchemaGraphNode other in graph)
                if (node.PrimarySchema != other.PrimarySchema && References (node.PrimarySchema, other.PrimarySchema))
                    AddAfterReferences (other, graph, ordered, visiting);
            ordered.Add (node.PrimarySchema);
        }

        private static bool References (IECSchema schema, IECSchema referenced)
        {
            return 0 <= System.Array.IndexOf (schema.GetReferencedSchemas (), referenced);
        }

        private static void LinkReferences (SchemaGraphNodeDictionary graph)
        {
            foreach (SchemaGraphNode node in graph)
                foreach (SchemaGraphNode other in graph)
                    if (node != other && References (other.PrimarySchema, node.PrimarySchema))
                        node.ReferencingSchemas.Add (other);
        }

        private static ECSchema CopySchema (IECSchema source)
        {
            ECSchema sourceSchema = source as ECSchema;
            ECSchema copy = new ECSchema (source.Name, source.VersionMajor, source.VersionMinor, null == sourceSchema ? null : sourceSchema.NamespacePrefix);
            copy.DisplayLabel = source.DisplayLabel;
            copy.Description = source.Description;
            copy.SupplementalInformation = source.SupplementalInformation;
            SupplementalSchemaMetaData metaData;
            if (SupplementalSchemaMetaData.TryGetFromSchema (source, out metaData))
                SupplementalSchemaMetaData.SetMetadata (copy, metaData);
            foreach (IECClass sourceClass in source.GetClasses ())
            {
                ECClass classCopy = sourceClass is IECRelationshipClass ? new ECRelationshipClass (sourceClass.Name) : new ECClass (sourceClass.Name, sourceClass.IsStruct);
                classCopy.DisplayLabel = sourceClass.DisplayLabel;
                classCopy.Description = sourceClass.Description;
                classCopy.IsCustomAttribute = sourceClass.IsCustomAttribute;
                classCopy.IsDomainClass = sourceClass.IsDomainClass;
                foreach (Bentley.ECObjects.Instance.IECInstance attribute in (sourceClass as ECClass)?.CustomAttributes ?? new Bentley.ECObjects.Instance.IECInstance[0])
                    classCopy.SetCustomAttribute (attribute);
                foreach (IECProperty property in sourceClass)
                {
                    if (!ReferenceEquals (sourceClass.FindLocalProperty (property.Name), property))
                        continue;
                    ECProperty propertyCopy = new ECProperty (property.Name, property.Type);
                    propertyCopy.DisplayLabel = property.DisplayLabel;
                    propertyCopy.Description = property.Description;
                    propertyCopy.IsReadOnly = property.IsReadOnly;
                    foreach (KeyValuePair<string, object> attribute in property.Attributes)
                        propertyCopy.Attributes[attribute.Key] = attribute.Value;
                    classCopy.Add (propertyCopy);
                }
                copy.AddClass (classCopy);
            }
            return copy;
        }
    }
}
