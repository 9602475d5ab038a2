/*
 * Resolves class accessor strings to ClassContainer objects through one shared instance that
 * caches a container per accessor string. GetOrCreateClassContainer looks in the cache first. On a
 * miss it builds a container, first deriving a default schema from the accessor's prefix when the
 * caller passes none, and stores the result. GetDefaultSchema keeps the last schema it located, so
 * a run of accessors that share a schema prefix needs only one schema lookup. ClearCache empties
 * the container cache and can also drop that remembered schema.
 */
using System;
using System.Collections.Generic;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.Exceptions;
using static Bentley.ECObjects.Instance.ECObjectsException;

namespace Bentley.Rules
    {
    /// <summary>
    /// Singleton that returns ClassContainers
    /// </summary>
    public class ClassAccessHelper
        {
        /// <summary>
        /// Created on the first read of Current and never replaced afterwards.
        /// </summary>
        private static ClassAccessHelper s_classAccessHelper;
        /// <summary>
        /// Keyed only by the exact accessor string, so the same text with different letter case or
        /// spacing gets separate entries.
        /// </summary>
        private Dictionary<string, ClassContainer> m_classContainers;
        private static object s_lock = new object();
        /// <summary>
        /// Holds the most recently located default schema; it is reused while later accessors carry
        /// the same schema prefix.
        /// </summary>
        private IECSchema m_defaultSchema;

        private ClassAccessHelper()
            {
            m_classContainers = new Dictionary<string, ClassContainer>();
            }

        /// <summary>
        /// Singleton for helper class
        /// </summary>
        public static ClassAccessHelper Current
            {
            get
                {
                // The instance is checked once without the lock and again inside it, so only the
                // first callers pay for locking and at most one instance is constructed.
                if (null == s_classAccessHelper)
                    {
                    lock (s_lock)
                        {
                        if (null == s_classAccessHelper)
                            {
                            s_classAccessHelper = new ClassAccessHelper();
                            }
                        }
                    }
                return s_classAccessHelper;
                }
            }

        /// <summary>
        /// Clear the class container cache
        /// </summary>
        public void ClearCache(bool alsoClearDefaultSchema)
            {
            // The remembered default schema is kept unless the flag is set, so later lookups for
            // the same schema prefix still skip LocateSchema.
            m_classContainers.Clear();
            if (alsoClearDefaultSchema)
                m_defaultSchema = null;
            }
        /// <summary>
        /// gets a ECClass from a ClassName that is stored in a constraint or a rule
        /// </summary>
        public bool TryGetClassContainer(string classAccessor, out ClassContainer classContainer)
            {
            // Null or empty input reports a miss instead of throwing, unlike
            // GetOrCreateClassContainer.
            if (string.IsNullOrEmpty(classAccessor))
                {
                classContainer = null;
                return false;
                }
            return m_classContainers.TryGetValue(classAccessor, out classContainer);
            }

        /// <summary>
        /// gets a ECClass from a ClassName that is stored in a constraint or a rule
        /// </summary>
        public ClassContainer GetOrCreateClassContainer(IECSchema defaultSchema, string classAccessor, object schemaContext)
            {
            if (string.IsNullOrEmpty(classAccessor))
                throw ThrowingPolicy.Apply(new ClassAccessorException(classAccessor));

            ClassContainer classContainer;
            // A cache hit returns the container built on the first call, whatever defaultSchema or
            // schemaContext is passed now.
            if (!m_classContainers.TryGetValue(classAccessor, out classContainer))
                {
                // A default schema is derived only when the caller passes none.
                if (null == defaultSchema)
                    defaultSchema = GetDefaultSchema(classAccessor, schemaContext);
                classContainer = new ClassContainer(defaultSchema, classAccessor, schemaContext);
                m_classContainers.Add(classAccessor, classContainer);
                }

            return classContainer;
            }

        private IECSchema GetDefaultSchema(string classAccessor, object schemaContext)
            {
            int indexOfSchemaSeperator = classAccessor.IndexOf(':');
            // Throws both when there is no ':' (index -1) and when the accessor starts with ':'
            // (index 0), because then there is no schema name to take.
            if (indexOfSchemaSeperator <= 0)
                throw ThrowingPolicy.Apply(new ClassAccessorException(classAccessor));

            // Get/set the default schema
            string defaultSchemaName = classAccessor.Substring(0, indexOfSchemaSeperator);
            // For "Plant:Pipe" the prefix is "Plant"; LocateSchema runs only if no schema is
            // remembered or the remembered one has a different name.
            if (null == m_defaultSchema || m_defaultSchema.Name != defaultSchemaName)
                {
                m_defaultSchema = ECObjects.ECObjects.LocateSchema(defaultSchemaName, SchemaMatchType.Latest, null/*default*/, schemaContext);
                if (null == m_defaultSchema)
                    throw ThrowingPolicy.Apply(new SchemaNotFound(defaultSchemaName));
                }
            return m_defaultSchema;
            }
        }
    }
