/*
 * Copies classes and custom attributes from source schemas into the schema held in _mergedSchema.
 * That field must be set before any method runs, because every helper reads from it and adds to
 * it. A class is looked up by name in the merged schema first and copied only when absent, so each
 * name is added once and later references reuse that copy. GetClassCopy copies a class with its
 * flags and links copies of its direct base classes. CopyCustomAttributes rebuilds each attribute
 * instance against the merged schema's class, and MergeRelationshipConstraint combines both for
 * one relationship end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.Collections;
using Bentley.ECObjects;
using Bentley.Logging;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// Class that is used for generating a Merged ECSchema from a number of source IECSchemas.
    /// </summary>
    public class SchemaMerger
        {
        public IECSchema _mergedSchema;
        /// <summary>
        /// Keyed by property name; ConflictingPropertyNames exposes only the keys.
        /// </summary>
        public Dictionary <string, IECProperty> m_conflictingProperties;
        
        /// <summary>
        /// Constructs a new SchemaMerger.
        /// </summary>
        public SchemaMerger()
            {
            }

        /// <summary>
        /// Gets the conflicting property names.
        /// </summary>
        public IEnumerable <string> ConflictingPropertyNames
            {
            get
                {
                // Returns null rather than an empty sequence when the dictionary is unset, so
                // callers must check for null before enumerating.
                Dictionary<string, IECProperty>.KeyCollection keys = null;
                Dictionary<string, IECProperty> d = m_conflictingProperties;
                if (null != d)
                    keys = d.Keys;
                return keys;
                }
            }

        #region Copy Custom Attributes

        /// <summary>
        /// Copies the constraint classes and their custom attributes between relationship constraints
        /// </summary>
        /// <param name="constraintToCopyFrom">The source constraint whose classes are copied</param>
        /// <param name="constraintToCopyTo">The destination constraint the classes are added to</param>
        /// <param name="clearExistingCustomAttributes">Flag indicating if existing custom attribute should be cleared</param>
        /// <returns>Flag indicating success or failure of operation</returns>
        bool MergeRelationshipConstraint(IECRelationshipConstraint constraintToCopyFrom, IECRelationshipConstraint constraintToCopyTo, bool clearExistingCustomAttributes)
            {
            // A null source, or one with no classes, leaves the target unchanged and still returns
            // true. Otherwise the custom attributes are copied first, and a failure throws.
            if (null != constraintToCopyFrom && 0 != constraintToCopyFrom.GetClassCount())
                {
                if (!CopyCustomAttributes(constraintToCopyFrom, constraintToCopyTo, clearExistingCustomAttributes))
                    {
                    throw new System.Exception("Couldn't copy custom attributes");
                    }
                foreach (IECRelationshipConstraintClass fromClass in constraintToCopyFrom.GetClasses())
                    {
                    IECClass toClass;
                    // Matching is by class name only, so a merged class with the same name from
                    // another source schema is reused without any comparison.
                    if (null != _mergedSchema[fromClass.Class.Name])
                        toClass = _mergedSchema[fromClass.Class.Name];
                    else
                        {
                        toClass = GetClassCopy(fromClass.Class, true);
                        _mergedSchema.AddClass(toClass);
                        }

                    // This check stops the constraint from listing the same merged class twice
                    // when several sources name it.
                    if (!constraintToCopyTo.ContainsClass(toClass))
                        constraintToCopyTo.AddClass(toClass);
                    }
                }
            // Whenever this returns, it returns true; failures surface as exceptions instead.
            return true;
            }

        /// <summary>
        /// Copies custom attributes between IECCustomAttributeContainers.
        /// </summary>
        /// <param name="sourceContainer">The source container.</param>
        /// <param name="targetContainer">The target container.</param>
        /// <param name="clearExistingCustomAttributes">Flag indicating if existing custom attribute should be cleared</param>
        bool CopyCustomAttributes(IECCustomAttributeContainer sourceContainer, IECCustomAttributeContainer targetContainer, bool clearExistingCustomAttributes)
            {
            // A null container on either side counts as success and nothing is copied.
            if (null != sourceContainer && null != targetContainer)
                {
                IList<IECInstance> customAttributes = sourceContainer.GetCustomAttributeList();
                if (null == customAttributes)
                    return true;

                // When clearing is requested, a failed removal returns false before anything is
                // copied.
                if (clearExistingCustomAttributes)
                    {
                    if (!RemoveCustomAttributesFromContainer(targetContainer))
                        return false;
                    }

                foreach (IECInstance caToCopy in customAttributes)
                    {
                    string ecAttributeName = caToCopy.ClassDefinition.Name;
                    // An attribute whose class name is already on the target is skipped, so the
                    // first copy wins. For example, if two sources both carry attribute X, the
                    // second X is ignored.
                    if (null != targetContainer.GetCustomAttributes(ecAttributeName))
                        continue;

                    IECClass ecClass = null;

                    // The attribute's class is created in the merged schema on first use, so the
                    // new instance is defined by the merged schema rather than the source schema.
                    if (null == _mergedSchema[ecAttributeName])
                        {
                        ecClass = GetClassCopy(caToCopy.ClassDefinition, true);
                        _mergedSchema.AddClass(ecClass);
                        }
                    else
                        {
                        ecClass = _mergedSchema[ecAttributeName];
                        }

                    IECInstance newCustomAttributeInstance = ecClass.CreateInstance();
                    // The instance id carries over unchanged from the source attribute.
                    newCustomAttributeInstance.InstanceId = caToCopy.InstanceId;

                    // Property values are copied one by one by property name into the matching
                    // properties of the new instance.
                    using (IEnumerator<IECPropertyValue> propValuesEnumerator = caToCopy.GetEnumerator())
                        {
                        while (propValuesEnumerator.MoveNext())
                            {
                            IECPropertyValue propVal = propValuesEnumerator.Current;

                            //NOTE: It's fairly safe to just set the native values to copy because custom attributes should be fairly simple (Strings, Ints, Longs, etc.)
                            newCustomAttributeInstance[propVal.Property.Name].NativeValue = propVal.NativeValue;
                            }
                        }
                    // The rebuilt instance is attached only after all its values are set.
                    targetContainer.SetCustomAttribute(newCustomAttributeInstance);
                    }
                }
            return true;
            }

        /// <summary>
        /// Removes all custom attributes from an IECCustomAttributeContainer.
        /// </summary>
        /// <param name="container">The container</param>
        bool RemoveCustomAttributesFromContainer(IECCustomAttributeContainer container)
            {
            IList<IECInstance> customAttributes = container.GetCustomAttributeList();
            if (null == customAttributes)
                return true;

            // Names are gathered in a first pass and removed in a second, so the list is never
            // changed while it is being enumerated.
            IList<string> customAttributeNamesToRemove = new List<string>();
            using (IEnumerator<IECInstance> customAttributeEnumerator = customAttributes.GetEnumerator())
                {
                while (customAttributeEnumerator.MoveNext())
                    {
                    IECInstance customAttribute = customAttributeEnumerator.Current;
                    customAttributeNamesToRemove.Add(customAttribute.ClassDefinition.Name);
                    }
                }

            using (IEnumerator<string> nameEnumerator = customAttributeNamesToRemove.GetEnumerator())
                {
                string customAttributeName;

                while (nameEnumerator.MoveNext())
                    {
                    customAttributeName = nameEnumerator.Current;
                    // Afterward, success is judged by GetCustomAttributeList returning null, so a
                    // container that reports an empty list instead counts as a failure.
                    container.RemoveCustomAttribute(customAttributeName);
                    }
                }

            //This is just to verify that everything was removed as expected...
            return (null == container.GetCustomAttributeList());
            }
        #endregion

        #region Merging Specific Functions
        /// <summary>
        /// Gets a deep copy of an ECClass from within a ECSchema.
        /// </summary>
        /// <param name="sourceClass">The source ECClass being copied.</param>
        /// <param name="copyBaseClasses">Flag indicating if base classes should be copied</param>
        /// <returns>The class copy</returns>
        IECClass GetClassCopy(IECClass sourceClass, bool copyBaseClasses)
            {
            // The second argument is null. IsDomainClass, IsCustomAttribute and IsStruct are then
            // set from the source explicitly.
            IECClass classCopy = ECClassCopier.Copy(sourceClass, null);
            classCopy.IsDomainClass = sourceClass.IsDomainClass;
            classCopy.IsCustomAttribute = sourceClass.IsCustomAttribute;
            classCopy.IsStruct = sourceClass.IsStruct;

            if (copyBaseClasses)
                {
                // A class with no base classes is returned as copied.
                if (null == sourceClass.BaseClasses)
                    return classCopy;

                foreach (IECClass currentSourceClass in sourceClass.BaseClasses)
                    {
                    IECClass mergedClass;
                    if (null == _mergedSchema[currentSourceClass.Name])
                        {
                        // Base classes are copied with false, so their own bases are not linked.
                        // For example, copying C (base B, whose base is A) adds B to the merged
                        // schema with no base and makes B the base of C. A B that is already
                        // merged is reused with whatever bases it has.
                        mergedClass = GetClassCopy(currentSourceClass, false);
                        _mergedSchema.AddClass(mergedClass);
                        }
                    else
                        {
                        mergedClass = _mergedSchema[currentSourceClass.Name];
                        }

                    classCopy.AddBaseClass(mergedClass);
                    }
                }
            return classCopy;
            }
        #endregion
        }
    }//End Namespace
