/*
 * Keeps schemas in a list and returns them through the schema-locating interface by exact name and
 * version. A schema must be added with AddToSchemaList before a lookup can find it.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.ECObjects.Standards;


namespace Bentley.MicroStation.PublishDgn.TransformationControls
    {
    public class InMemorySchemaLocator : IECSchemaLocater
        {
        List<IECSchema> m_schemasList;

        public InMemorySchemaLocator ()
            {
            m_schemasList = new List<IECSchema> ();
            }

        /// <summary>
        /// Null schemas and schemas already in the list are ignored, so each schema object appears
        /// only once.
        /// </summary>
        public void AddToSchemaList (IECSchema schema)
            {
            if (schema != null)
                {
                if (m_schemasList.Contains (schema) == false)
                    m_schemasList.Add (schema);
                }
            }
        #region IECSchemaLocater Members

        /// <summary>
        /// Returns the largest int value whatever the context.
        /// </summary>
        public virtual int GetPriority (object context)
            {
            return System.Int32.MaxValue;
            }

        /// <summary>
        /// Match type, parent schema and context are not used. It returns the first schema, in
        /// insertion order, whose name compares equal case-sensitively and whose major and minor
        /// versions both match; otherwise it returns null.
        /// </summary>
        public virtual IECSchema LocateSchema (string schemaName, int versionMajor, int versionMinor, SchemaMatchType matchType, IECSchema parentSchema, object context)
            {
            foreach (IECSchema schema in m_schemasList)
                {
                if (0 == string.Compare (schema.Name, schemaName))
                    {
                    if (schema.VersionMajor == versionMajor && schema.VersionMinor == versionMinor)
                        {
                        return schema;
                        }
                    }
                }
            return null;
            }

        IECSchema IECSchemaLocater.LocateSchema (string schemaName, int versionMajor, int versionMinor)
            {
            return LocateSchema (schemaName, versionMajor, versionMinor, SchemaMatchType.Exact, null, null);
            }

        #endregion
        }
    }
