using System;
using System.Collections.Generic;
using System.Globalization;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.EC.Persistence;
using Bentley.Exceptions;

namespace Bentley.Rules
    {
    /// <summary>
    /// A helper class that contains methods for retrieving properties of instances without
    /// having to use the property index.
    /// </summary>
    /// <remarks>
		/// <para>This helper contains miscellaneous property retrieval methods as well as
		/// property setting methods for the primitive types (e.g. bool, int,
		/// double, string, and null).</para>
		/// <para>Managed fromm instances of <see cref="IECInstance" /></para>
        /// <example>
		/// <para>To retrieve the primitive value of a property named 'StreetName' 
		/// that resides on instance (derived from IECInstance) named 'myInstance'</para>
		/// <list type="bullet">
        /// <item>
		/// <description>String version:<code>string name = PropertyValueHelper.GetValue(myInstance, "StreetName", string.Empty);</code></description>
		/// </item>
		/// </list>
        /// <para>In a similar fashion, you may retrieve ints (as shown in this case)),
		/// floats, doubles, booleans, and DateTimes from instances of IECInstance.</para>
        /// </example>
        /// <example>
		/// <para>To set a primitive value of a string property 'StreeName' on 'myInstance':</para>
		/// <list type="bullet">
		/// <item>
		/// <description>String version:<code>PropertyValueHelper.SetPropertyValue(myInstance, "StreetName", schemaContext, asString);</code></description>
		/// </item>
		/// </list>
		/// <para>In a similar fashion, you may set ints (as shown in this case)),
		/// floats, doubles, booleans, DateTimes, or DateTime ISO-formatted strings on ECObject
		/// instances.</para>
		/// </example>
    /// </remarks>
    public static class PropertyValueHelper
        {
        /// <summary>
        /// Obtained once, when the type is first used, and shared by every call.
        /// </summary>
        private static PersistenceService s_persistenceService = PersistenceServiceFactory.GetService();

        /// <summary>
        /// Gets the value of the given property from this instance, using the provided default value if the
        /// property value is null or if the requested value couldn't be located on the instance.
        /// </summary>
        /// <param name="instance">The instance</param>
        /// <param name="propertyAccessor">The property accessor</param>
        /// <param name="schemaContext">The schema context</param>
        /// <param name="defaultValue">The value to use if the property can't be acquired or if it is null.</param>
        /// <returns>A string value of the desired property, or the default value.</returns>
        /// <remarks>
        /// <para>Related property names should not be fully qualified (e.g. do not include the schema
		/// name in the RelatedClassSpecifier, or don't include the class name in the property accessor).</para>
        /// </remarks>
        public static string GetValue(IECInstance instance, string propertyAccessor, object schemaContext, string defaultValue)
            {
            // The default is used only when no value object is found. A value that exists but is
            // null returns null, not the default, unlike the double and int overloads.
            IECPropertyValue propertyValue = GetPropertyValueFromInstance (schemaContext, instance, propertyAccessor);
            if (null == propertyValue)
                return defaultValue;

            if (propertyValue.IsNull)
                return null;

            return propertyValue.StringValue;
            }

        /// <summary>
        /// Gets the value of the given property from this instance, using the provided default value if the
        /// property value is null or if the requested value couldn't be located on the instance.
        /// </summary>
        /// <param name="instance">The instance</param>
        /// <param name="propertyAccessor">The property accessor</param>
        /// <param name="schemaContext">The schema context</param>
        /// <param name="defaultValue">The value to use if the property can't be acquired or if it is null.</param>
        /// <returns>A double value of the desired property, or the default value.</returns>
        /// <remarks>
        /// <para>Related property names should not be fully qualified (e.g. do not include the schema
		/// name in the RelatedClassSpecifier, or don't include the class name in the property accessor).</para>
        /// </remarks>
        public static double GetValue(IECInstance instance, string propertyAccessor, object schemaContext, double defaultValue)
            {
            IECPropertyValue propertyValue = GetPropertyValueFromInstance (schemaContext, instance, propertyAccessor);
            // A missing or null value both give the default. Only stored values are converted.
            if (null == propertyValue || propertyValue.IsNull)
                return defaultValue;

            return propertyValue.DoubleValue;
            }

        /// <summary>
        /// Gets the value of the given property from this instance, using the provided default value if the
        /// property value is null or if the requested value couldn't be located on the instance.
        /// </summary>
        /// <param name="instance">The instance</param>
        /// <param name="propertyAccessor">The property accessor</param>
        /// <param name="schemaContext">The schema context</param>
        /// <param name="defaultValue">The value to use if the property can't be acquired or if it is null.</param>
        /// <returns>An int value of the desired property, or the default value.</returns>
        /// <remarks>
        /// <para>Related property names should not be fully qualified (e.g. do not include the schema
		/// name in the RelatedClassSpecifier, or don't include the class name in the property accessor).</para>
        /// </remarks>
        public static int GetValue(IECInstance instance, string propertyAccessor, object schemaContext, int defaultValue)
            {
            IECPropertyValue propertyValue = GetPropertyValueFromInstance (schemaContext, instance, propertyAccessor);
            if (null == propertyValue || propertyValue.IsNull)
                return defaultValue;

            return propertyValue.IntValue;
            }

        /// <summary>
        /// Gets the property value object (an <see cref="IECPropertyValue"/>) from the instance using the 
        /// provided specifier context string (which is similar to a hierarchical file path that represents the
        /// instance-level context of the specifier).
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <param name="propertyAccessor">The fully-qualified property specifier.</param>
        /// <returns>The IECPropertyValue, or null.</returns>
        /// <remarks>
		/// <para>Related property names should not be fully qualified (e.g. do not include the schema
		/// name in the RelatedClassSpecifier, or don't include the class name in the property accessor).</para>
        /// </remarks>
        public static IECPropertyValue GetPropertyValueFromInstance (IECInstance instance, string propertyAccessor)
            {
            // With no schema context, only accessors inside the instance's own schema, or ones
            // already cached, can be resolved.
            object schemaContext = null;
            return GetPropertyValueFromInstance (schemaContext, instance, propertyAccessor);
            }

        /// <summary>
        /// Gets the property value object (an <see cref="IECPropertyValue"/>) from the instance using the 
        /// provided specifier context string (which is similar to a hierarchical file path that represents the
        /// instance-level context of the specifier).
        /// </summary>
        /// <param name="connection">The connection to use to locate the appropriate schema context.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="propertyAccessor">The fully-qualified property specifier.</param>
        /// <returns>The IECPropertyValue, or null.</returns>
        /// <remarks>
		/// <para>Related property names should not be fully qualified (e.g. do not include the schema
		/// name in the RelatedClassSpecifier, or don't include the class name in the property accessor).</para>
        /// </remarks>
        public static IECPropertyValue GetPropertyValueFromInstance (RepositoryConnection connection, IECInstance instance, string propertyAccessor)
            {
            if (null == connection)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("connection"));

            // Throws on a null connection instead of falling back to the rule-execution context.
            object schemaContext = s_persistenceService.GetSchemaContext(connection);
            return GetPropertyValueFromInstance (schemaContext, instance, propertyAccessor);
            }

        /// <summary>
        /// Gets the property value object (an <see cref="IECPropertyValue"/>) from the instance using the 
        /// provided specifier context string (which is similar to a hierarchical file path that represents the
        /// instance-level context of the specifier).
        /// </summary>
        /// <param name="schemaContext">The schema context.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="propertyAccessor">The fully-qualified property specifier.</param>
        /// <returns>The IECPropertyValue, or null.</returns>
        /// <remarks>
        /// <para>Related property names should not be fully qualified (e.g. do not include the schema
        /// name in the RelatedClassSpecifier, or don't include the class name in the property accessor).</para>
        /// </remarks>
        public static IECPropertyValue GetPropertyValueFromInstance (object schemaContext, IECInstance instance, string propertyAccessor)
            {
            if (null == instance)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("instance"));
			
			// The instance's class is passed so that a bare property name resolves against that
			// class. Containers are cached by accessor text, so the first caller's class stays
			// fixed for that text.
			PropertyContainer propertyContainer = PropertyAccessHelper.Current.GetOrCreatePropertyContainer (instance.ClassDefinition.Schema, 
                propertyAccessor, schemaContext, instance.ClassDefinition);
			return GetPropertyValueFromInstance(instance, propertyContainer); 
            }

        /// <summary>
        /// Gets the property value from the instance using the descriptor.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="propertyContainer"></param>
        /// <returns></returns>
        public static IECPropertyValue GetPropertyValueFromInstance(IECInstance instance, PropertyContainer propertyContainer)
            {
            if (null == instance)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("instance"));

            if (null == propertyContainer)
                throw ThrowingPolicy.Apply (new ArgumentNullException ("propertyContainer"));

            IECPropertyValue propertyValue;

            // A related property is read from the first related instance. Otherwise the value is
            // found on the instance itself by the accessor text, searching structs and arrays.
            if (propertyContainer.IsRelatedProperty)
                {
                propertyValue = GetRelatedPropertyValue (instance, propertyContainer.PropertySpecifier);
                }
            else
                propertyValue = instance.FindPropertyValue (propertyContainer.PropertyAccessor, true /* NozzleRelated */, true /* StructsRecursively */, true /* arraysRecursively */);

            return propertyValue;
            }

        #region Property Setters
        /// <summary>
        /// Sets the primitive value.
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyAccessor">The target property accessor.</param>
        /// <param name="targetSchemaContext">The target schema context.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetPropertyValue (
            IECInstance targetInstance, string targetPropertyAccessor, object targetSchemaContext,
            bool value)
            {
            SetPrimitivePropertyValue (targetInstance, targetPropertyAccessor, targetSchemaContext, ECObjects.ECObjects.BooleanType, value);
            }

        /// <summary>
        /// Sets the primitive value.
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyContainer">The target property container.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetPropertyValue (
            IECInstance targetInstance, PropertyContainer targetPropertyContainer,
            bool value)
            {
            SetPrimitivePropertyValue (targetInstance, targetPropertyContainer, ECObjects.ECObjects.BooleanType, value);
            }

        /// <summary>
        /// Sets the primitive value.
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyAccessor">The target property accessor.</param>
        /// <param name="targetSchemaContext">The target schema context.</param>
        /// <param name="value">The value.</param>
        public static void SetPropertyValue (
            IECInstance targetInstance, string targetPropertyAccessor, object targetSchemaContext,
            double value)
            {
            SetPrimitivePropertyValue (targetInstance, targetPropertyAccessor, targetSchemaContext, ECObjects.ECObjects.DoubleType, value);
            }

        /// <summary>
        /// Sets the primitive value.
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyContainer">The target property container.</param>
        /// <param name="value">The value.</param>
        public static void SetPropertyValue (
            IECInstance targetInstance, PropertyContainer targetPropertyContainer,
            double value)
            {
            SetPrimitivePropertyValue (targetInstance, targetPropertyContainer, ECObjects.ECObjects.DoubleType, value);
            }

        /// <summary>
        /// Sets the primitive value.
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyAccessor">The target property accessor.</param>
        /// <param name="targetSchemaContext">The target schema context.</param>
        /// <param name="value">The value.</param>
        public static void SetPropertyValue (
            IECInstance targetInstance, string targetPropertyAccessor, object targetSchemaContext,
            int value)
            {
            SetPrimitivePropertyValue (targetInstance, targetPropertyAccessor, targetSchemaContext, ECObjects.ECObjects.IntegerType, value);
            }

        /// <summary>
        /// Sets the primitive value.
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyContainer">The target property container.</param>
        /// <param name="value">The value.</param>
        public static void SetPropertyValue (
            IECInstance targetInstance, PropertyContainer targetPropertyContainer,
            int value)
            {
            SetPrimitivePropertyValue (targetInstance, targetPropertyContainer, ECObjects.ECObjects.IntegerType, value);
            }

        /// <summary>
        /// Sets the primitive value.
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyAccessor">The target property accessor.</param>
        /// <param name="targetSchemaContext">The target schema context.</param>
        /// <param name="value">The value.</param>
        public static void SetPropertyValue (
            IECInstance targetInstance, string targetPropertyAccessor, object targetSchemaContext,
            string value)
            {
            SetPrimitivePropertyValue (targetInstance, targetPropertyAccessor, targetSchemaContext, ECObjects.ECObjects.StringType, value);
            }

        /// <summary>
        /// Sets the primitive value.
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyContainer">The target property container.</param>
        /// <param name="value">The value.</param>
        public static void SetPropertyValue (
            IECInstance targetInstance, PropertyContainer targetPropertyContainer,
            string value)
            {
            SetPrimitivePropertyValue (targetInstance, targetPropertyContainer, ECObjects.ECObjects.StringType, value);
            }

        static private void SetPrimitivePropertyValue (
            IECInstance targetInstance, string targetPropertyAccessor, object targetSchemaContext,
            IECType expectedPropertyType, object value)
            {
            // A null target quietly does nothing, while the container-based read path throws on
            // null.
            if (null == targetInstance)
                return;

            // A null context falls back to the rule-execution context, not the base one.
            if (null == targetSchemaContext)
                targetSchemaContext = ECPersistenceContext.Current.RuleExecution.SchemaContext;
 
            // The instance's class is passed so that a bare property name resolves against that
            // class, and the type check in the next method has a property to examine.
            PropertyContainer targetPropertyContainer = PropertyAccessHelper.Current.GetOrCreatePropertyContainer (targetInstance.ClassDefinition.Schema, targetPropertyAccessor, targetSchemaContext, targetInstance.ClassDefinition);
            SetPrimitivePropertyValue (targetInstance, targetPropertyContainer, expectedPropertyType, value);
            }

        static private void SetPrimitivePropertyValue (
            IECInstance targetInstance, PropertyContainer targetPropertyContainer,
            IECType expectedPropertyType, object value)
            {
            if (null == targetInstance || null == targetPropertyContainer)
                return;

            // Lack of implicit conversion means we need to throw an appropriate exception here
            if (!ECTypeHelper.AreEqual (expectedPropertyType, targetPropertyContainer.Property.Type))
                {
                string valueString = (null == value ? "null" : value.ToString ());
                throw ThrowingPolicy.Apply (new ECObjectsException.CantConvert (String.Format(CultureInfo.CurrentCulture, 
                    LocalizedStrings.CantSetValue_IncompatibleTypes, targetPropertyContainer.PropertyAccessor, 
                    valueString, targetPropertyContainer.Property.Type.Name, expectedPropertyType.Name)));
                }

            // If the related instance or value cannot be found, the write is silently skipped.
            IECPropertyValue propertyValue = GetPropertyValueFromInstance (targetInstance, targetPropertyContainer);
            if (null != propertyValue)
                {
                propertyValue.NativeValue = value;
                }
            }
        #endregion

        #region Instance-to-Instance Property Copying
        /// <summary>
        /// Sets the property value directly from the source instance to the target instance. Can safely 
		/// cross ECRelationships (e.g. it isn't entirely limited to property accessors). The pre-configured
        /// Rules schema context is used in the event that non-ECRelationship partner of the property access is required
        /// while evaluating the accessor.
        /// </summary>
        /// <remarks>
			/// <para>The pre-configured Rules schema context is used in the event that non-ECRelationship partner of the 
			/// property access is
		/// required while evaluating the accessor.</para>
        /// </remarks>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyAccessor">The target property accessor. The provided accessor is examined in the context of the instance's actual class.</param>
        /// <param name="sourceInstance">The source instance.</param>
        /// <param name="sourcePropertyAccessor">The source property accessor. The provided accessor is examined in the context of the instance's actual class.</param>
        public static void SetPropertyValue (IECInstance targetInstance, string targetPropertyAccessor, object targetSchemaContext, IECInstance sourceInstance, string sourcePropertyAccessor, object sourceSchemaContext)
            {
            // A missing instance skips the copy without error.
            if (null == targetInstance || null == sourceInstance)
                return;

            if (null == targetSchemaContext)
                targetSchemaContext = ECPersistenceContext.Current.RuleExecution.SchemaContext;

            // Each side resolves in its own instance's schema and context, so the source and
            // target may come from different schemas.
            PropertyContainer targetPropertyContainer = PropertyAccessHelper.Current.GetOrCreatePropertyContainer (targetInstance.ClassDefinition.Schema, targetPropertyAccessor, targetSchemaContext);
            
            if (null == sourceSchemaContext)
                sourceSchemaContext = ECPersistenceContext.Current.RuleExecution.SchemaContext;

            PropertyContainer sourcePropertyContainer = PropertyAccessHelper.Current.GetOrCreatePropertyContainer (sourceInstance.ClassDefinition.Schema, sourcePropertyAccessor, sourceSchemaContext);

            SetPropertyValue (targetInstance, targetPropertyContainer, sourceInstance, sourcePropertyContainer);
            }

        /// <summary>
        /// Sets the property value directly from the source instance to the target instance. 
        /// </summary>
        /// <param name="targetInstance">The target instance.</param>
        /// <param name="targetPropertyContainer">The target property accessor. The provided accessor is examined in the context of the instance's actual class.</param>
        /// <param name="sourceInstance">The source instance.</param>
        /// <param name="sourcePropertyContainer">The source property accessor. The provided accessor is examined in the context of the instance's actual class.</param>
        public static void SetPropertyValue (IECInstance targetInstance, PropertyContainer targetPropertyContainer, IECInstance sourceInstance, PropertyContainer sourcePropertyContainer)
            {
            if (null == targetInstance || null == targetPropertyContainer || null == sourceInstance || null == sourcePropertyContainer)
                return;

            // Locate the instances using their specifiers
            ECInstanceHelper.CopyPropertyValue (
                sourceInstance, sourcePropertyContainer.PropertyAccessor,
                targetInstance, targetPropertyContainer.PropertyAccessor);
            }
        #endregion

        #region Internal
        /// <summary>
        /// A related accessor is recognised by a ":0:" or ":1:" segment plus at least one '.'. A
        /// plain "S:C.P" has neither segment, so it takes the normal parse path.
        /// </summary>
        internal static bool IsRelatedPropertyAccessor (string propertyAccessor)
            {
            // There should be at least one '.' to indicate a related/nozzled property
            return
                (propertyAccessor.Contains (":0:") ||
                propertyAccessor.Contains (":1:")) &&
                (propertyAccessor.IndexOf ('.') > -1);
            }
        #endregion

        #region Private
        /// <summary>
        /// Gets the related property value from an instance, using the RelatedPropertySpecifier
        /// to locate the cross-reference property in the instance's collection of relationship instances.
        /// </summary>
        /// <param name="instance">The instance to search within</param>
        /// <param name="propertySpec">The property specifier to search for</param>
        /// <returns>The property value found in the instance, or null if one could not be found.</returns>
        private static IECPropertyValue GetRelatedPropertyValue (IECInstance instance, RelatedPropertySpecifier propertySpec)
            {
                // The relationships are walked once per call, and the result is copied into a list
                // so it can be counted and indexed.
                List<IECInstance> relatedInstances = new List<IECInstance>(
                    instance.GetRelationshipInstances().GetRelatedInstances (propertySpec.RelationshipClass, propertySpec.RelatedDirection, propertySpec.RelatedClass));
                // No related instance means no value, and callers treat null as "not found".
                if (0 == relatedInstances.Count)
                    return null;

                // Only the first related instance is used. Any others are ignored, and which one
                // comes first depends on the order returned.
                IECInstance firstInstance = relatedInstances[0];
                return firstInstance.FindPropertyValue(propertySpec.RelatedPropertyAccessor, true /* NozzleRelated */, true /* StructsRecursively */, true /* arraysRecursively */);
            }
        #endregion
        }
    }
