using System;
using System.Collections.Generic;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.Exceptions;

namespace Bentley.Rules
    {
    /// <summary>
    /// This is a helper for acquiring <see cref="PropertyContainer" />s based on a 
    /// property accessor string. Each container caches the parsing of that
    /// string so that additional lookups can return quickly.
    /// </summary>
    public class PropertyAccessHelper
        {
        #region Private Data
        /// <summary>
        /// One lock object guards only the creation of the singleton. The cache dictionary itself
        /// is never locked.
        /// </summary>
        private static object s_lock = new object();
        private static PropertyAccessHelper s_propertyAccessHelper;
        /// <summary>
        /// Keyed by the exact accessor text, so "S:C.P" and "C.P" are cached as separate entries
        /// even when they resolve to the same property.
        /// </summary>
        private Dictionary<string, PropertyContainer> m_propertyContainers;
        private IECSchema m_defaultSchema;
        #endregion

        #region Construction
        private PropertyAccessHelper ()
            {
            // Initialize the container dictionary
            m_propertyContainers = new Dictionary <string,PropertyContainer>();
            }

        /// <summary>
        /// The singleton.
        /// </summary>
        /// <value>The current.</value>
        public static PropertyAccessHelper Current
            {
            get
                {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from
                // building two instances.
                if (null == s_propertyAccessHelper)
                    lock (s_lock)
                        {
                        if (null == s_propertyAccessHelper)
                            s_propertyAccessHelper = new PropertyAccessHelper ();
                        }

                return s_propertyAccessHelper;
                }
            }

        /// <summary>
        /// Clears the cache, forcing the next GetOrCreatePropertyContainer call to initiate a re-evaluation of the requested
        /// property access string.
        /// </summary>
        /// <param name="alsoClearDefaultSchema">if set to <c>true</c>, the previous default schema will be reset.</param>
        public void ClearCache (bool alsoClearDefaultSchema)
            {
            // Clearing the containers without the default schema keeps the schema found from an
            // earlier fully-qualified accessor. Pass true when switching to another schema set.
            m_propertyContainers.Clear();
            if (alsoClearDefaultSchema)
                m_defaultSchema = null;
            }
        #endregion 

        #region Public Interface
        /// <summary>
        /// Tries to locate a <see cref="PropertyContainer" /> that was previously cached, based
        /// on the <paramref name="propertyAccessor" /> string.
        /// </summary>
        /// <param name="propertyAccessor">The property accessor string.</param>
        /// <param name="propertyContainer">The <see cref="PropertyContainer" /> matching the specified
        /// <paramref name="propertyAccessor" />, or null.</param>
        /// <returns><c>true</c> if an existing <see cref="PropertyContainer" /> matching the 
        /// specified <paramref name="propertyAccessor" /> could be found, otherwise <c>false</c>.</returns>
        public bool TryGetPropertyContainer (string propertyAccessor, out PropertyContainer propertyContainer)
            {
            // A null or empty key would make the dictionary lookup throw, so it is answered as
            // "not found" instead.
            if (String.IsNullOrEmpty (propertyAccessor))
                {
                propertyContainer = null;
                return false;
                }
            else
                return m_propertyContainers.TryGetValue (propertyAccessor, out propertyContainer);
            }

        /// <summary>
        /// Creates the fully qualified accessor.
        /// </summary>
        /// <param name="ecClass">The class.</param>
        /// <param name="ecProperty">The property.</param>
        /// <returns></returns>
        public static string CreateFullyQualifiedAccessor (IECClass ecClass, IECProperty ecProperty)
            {
            if (null == ecClass)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("ecClass"));

            if (null == ecProperty)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("ecProperty"));
            
            // The literal ':' and '.' match the separators that ParsePropertyAccessor splits on,
            // so the result always parses back into three parts.
            return ecClass.Schema.Name + /* Intentionally not using ECNameConstants.NamespaceSeparator */ ":" + ecClass.Name + /* Intentionally not using ECNameConstants.PropertySeparator */ "." + ecProperty.Name;
            }

        /// <summary>
        /// Creates the fully qualified accessor.
        /// </summary>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="className">Name of the class.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        public static string CreateFullyQualifiedAccessor (string schemaName, string className, string propertyName)
            {
            // Each part must be non-empty, otherwise the joined string would split into empty
            // parts.
            if (String.IsNullOrEmpty (schemaName))
                throw ThrowingPolicy.Apply (new ArgumentNullException ("schemaName"));

            if (String.IsNullOrEmpty (className))
                throw ThrowingPolicy.Apply (new ArgumentNullException ("className"));

            if (String.IsNullOrEmpty (propertyName))
                throw ThrowingPolicy.Apply (new ArgumentNullException ("propertyName"));

            return schemaName + /* Intentionally not using ECNameConstants.NamespaceSeparator */ ":" + className + /* Intentionally not using ECNameConstants.PropertySeparator */ "." + propertyName;
            }

        internal static string GetFullyQualifiedPropertyAccessor (IECNamedValueContainer parameterStatement)
            {
            string propertyName;
            string className;
            bool isPropertyFullyQualified;
            // Resolves the class and property names from the parameter statement. Only an accessor
            // that is not already fully qualified is rebuilt.
            ParameterSelectorContextHelper.GetContextFromParameter (parameterStatement, out className, out propertyName, out isPropertyFullyQualified);
            if (!isPropertyFullyQualified)
                {
                string schemaName = string.Empty;
                string schemaAlias = string.Empty;
                // The schema name can carry a version, which ParseFullSchemaName removes. If
                // either lookup fails, the bare property name is returned unchanged.
                if (ParameterSelectorContextHelper.TryGetSchemaName (className, out schemaName) &&
                ParameterSelectorContextHelper.TryGetClassName (className, out schemaAlias))
                    {
                    int readVersion, writeVersion;
                    ECObjects.ECObjects.ParseFullSchemaName (out schemaName, out readVersion, out writeVersion, schemaName);
                    propertyName = PropertyAccessHelper.CreateFullyQualifiedAccessor (schemaName, schemaAlias, propertyName);
                    }
                }
            return propertyName;
            }

        internal bool TryObtainPropertyContainer (IECSchema defaultSchema, string propertyAccessor, object schemaContext, out PropertyContainer propertyContainer) 
            {
            // Only missing-schema and bad-accessor errors are turned into false here.
            // Class-not-found and name-validation errors still propagate.
            propertyContainer = null;
            try
                {
                propertyContainer = GetOrCreatePropertyContainer (defaultSchema, propertyAccessor, schemaContext);
                }
            // These are presumed to be domain errors where a property contain may not always make sense
            catch (ECObjectsException.SchemaNotFound schemaEx)
                {
                HandlingPolicy.Apply (schemaEx);
                }
            catch (PropertyAccessorException propAccEx)
                {
                HandlingPolicy.Apply (propAccEx);
                }
            return (null != propertyContainer);
            }

        /// <summary>
        /// Finds or creates a container from a given property accessor and schema container. If the accessor is not fully qualified,
        /// the specified default schema is assumed to contain the required class.
        /// </summary>
        /// <param name="defaultSchema">A schema container to use when attempting to locate
        /// the property accessor. If the property accessor is not fully-qualified, it is assumed to exist in the default schema.</param>
        /// <param name="propertyAccessor">A property accessor, which may be fully-qualified.</param>
        /// <param name="schemaContext">The schema context to use to locate potentially cross-referenced schemas.</param>
        /// <returns>The located or created PropertyContainer.</returns> 
        public PropertyContainer GetOrCreatePropertyContainer (IECSchema defaultSchema, string propertyAccessor, object schemaContext)
            {
            return GetOrCreatePropertyContainer (defaultSchema, propertyAccessor, schemaContext, null);
            }

        /// <summary>
        /// ecClass fills in Class and Property only when the accessor could not be resolved from
        /// the schema, as happens with a bare property name.
        /// </summary>
        internal PropertyContainer GetOrCreatePropertyContainer (IECSchema defaultSchema, string propertyAccessor, object schemaContext, IECClass ecClass)
            {
            // do not return null containers
            if (String.IsNullOrEmpty (propertyAccessor))
                throw ThrowingPolicy.Apply (new PropertyAccessorException (propertyAccessor));

            // If we haven't been passed a default schema, try to locate it by the fully qualified property
            if (null == defaultSchema)
                defaultSchema = GetDefaultSchema (propertyAccessor, schemaContext);

            // A cache hit returns the stored container even if defaultSchema or ecClass differ
            // from the first call with the same text.
            PropertyContainer propertyContainer;
            if (false == TryGetPropertyContainer (propertyAccessor, out propertyContainer))
                {
                propertyContainer = new PropertyContainer (defaultSchema, propertyAccessor, schemaContext);
                // A bare name leaves Class null, so the caller's class is used. If ecClass is also
                // null, the container stays unresolved.
                if (null == propertyContainer.Class)
                    propertyContainer.Class = ecClass;

                // Property is looked up on ecClass by the bare accessor. This is reached only when
                // Class came from ecClass, because a schema-resolved class always has its property
                // set.
                if (null == propertyContainer.Property && null != propertyContainer.Class)
                    propertyContainer.Property = ecClass[propertyAccessor];

                // Add throws on a duplicate key, so two threads creating the same entry at once
                // can fail here, since the cache is not locked.
                m_propertyContainers.Add (propertyAccessor, propertyContainer);
                }

            return propertyContainer;                
            }

        /// <summary>
        /// Returns null for an accessor without a "Schema:" prefix, or one starting with ':', which
        /// leaves the container to rely on ecClass.
        /// </summary>
        private IECSchema GetDefaultSchema (string propertyAccessor, object schemaContext)
            {
            // The first schema located is cached for all later calls, whatever schema later
            // accessors name, until ClearCache(true) is called.
            if (null == m_defaultSchema)
                {
                // For "S:C.P" the index is 1, which gives the schema name "S".
                int index = propertyAccessor.IndexOf (':');
                if (index <= 0)
                    return null;

                string defaultSchemaName = propertyAccessor.Substring (0, index);

                m_defaultSchema = ECObjects.ECObjects.LocateSchema (defaultSchemaName, SchemaMatchType.LatestCompatible, null, schemaContext);
                if (null == m_defaultSchema)
                    throw ThrowingPolicy.Apply (new ECObjectsException.SchemaNotFound (defaultSchemaName));
                }

            return m_defaultSchema;
            }
        #endregion
        }
    }
