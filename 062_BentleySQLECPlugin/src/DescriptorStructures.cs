/*
 * Holds instances and relationship instances in two-level lookup tables, keyed first by EC class
 * and then by instance ID. HierarchyLevelDescriptor stores one instance per class and ID, and
 * hands back single instances or a copy of the ID set. SQLRelationshipContainer groups
 * relationship instances by target class and target instance ID, and keeps every one that is
 * added. Lookups throw ArgumentException when a class was never added, and GetInstance also throws
 * for an unknown ID. Callers should therefore ask only for classes listed by Classes or
 * TargetClasses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Bentley.EC.SQLAdapter;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;

namespace Bentley.SQLECPlugin
{
    /// <summary>
    /// Maps an instance ID to its instance. Keys use the default object equality, so boxed
    /// value-type IDs match by value.
    /// </summary>
    internal class InstanceDescriptors : Dictionary<object, IECInstance> { }

    internal class HierarchyLevelDescriptor
        {
            /// <summary>
            /// The outer key is the instance's class, and an inner table exists only after the
            /// first instance of that class is added.
            /// </summary>
            private Dictionary<IECClass, InstanceDescriptors> m_classDescriptors = new Dictionary<IECClass, InstanceDescriptors>();

            /// <summary>
            /// Returns the live key collection, not a copy, so it grows when later
            /// AddInstanceDescriptor calls bring in a new class.
            /// </summary>
            internal ICollection<IECClass> Classes
            {
                get
                {
                    return m_classDescriptors.Keys;
                }
            }

            internal void AddInstanceDescriptor(IECInstance ecInstance, object instanceID)
            {
                // The class is taken from the instance itself, so each instance is filed under its
                // own class.
                IECClass ecClass = ((IECNamedValueContainer)ecInstance).ClassDefinition;
                InstanceDescriptors ecClassDescriptor;
                if (!m_classDescriptors.TryGetValue(ecClass, out ecClassDescriptor))
                {
                    ecClassDescriptor = new InstanceDescriptors();
                    m_classDescriptors.Add(ecClass, ecClassDescriptor);
                }
                // The first instance stored for an ID wins. A later instance with the same class
                // and ID is ignored silently, neither replacing the stored one nor throwing.
                if (!ecClassDescriptor.ContainsKey(instanceID))
                {
                    ecClassDescriptor.Add(instanceID, ecInstance);
                }
            }

            internal IECInstance GetInstance(IECClass ecClass, object instanceID)
            {                
                InstanceDescriptors ecClassDescriptor;
                if (!m_classDescriptors.TryGetValue(ecClass, out ecClassDescriptor))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        LocalizedStrings.ThereIsNoDescriptorFor0Class, ecClass.Name));
                }
                IECInstance returnValue;
                if (!ecClassDescriptor.TryGetValue(instanceID, out returnValue))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        LocalizedStrings.ThereIsNoDescriptorFor0ClassWithID1, ecClass.Name, instanceID));
                }
                return returnValue;
            }

            internal object[] GetInstanceIDs(IECClass ecClass)
            {
                InstanceDescriptors ecClassDescriptor;
                if (!m_classDescriptors.TryGetValue(ecClass, out ecClassDescriptor))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        LocalizedStrings.ThereIsNoDescriptorFor0Class, ecClass.Name));
                }
                // Copies the IDs into a new array, so the caller can keep or change it without
                // touching the table. The order follows the dictionary's enumeration.
                object[] returnValue = new object[ecClassDescriptor.Count];
                ecClassDescriptor.Keys.CopyTo(returnValue, 0);
                return returnValue;
            }
        }

    /// <summary>
    /// Maps a target instance ID to every relationship instance that points at it.
    /// </summary>
    internal class RelationshipsToTarget : Dictionary<object, List<SQLRelationshipInstance>> { }

    internal class SQLRelationshipContainer
        {
            /// <summary>
            /// The outer key is the target class. The inner table and list are created on first
            /// use, so every stored list holds at least one element.
            /// </summary>
            private readonly Dictionary<IECClass, RelationshipsToTarget> m_relationshipInstances = new Dictionary<IECClass, RelationshipsToTarget>();
            internal void Add(IECClass targetClass, object targetInstanceID, SQLRelationshipInstance sqlRelationshipInstance)
            {
                RelationshipsToTarget relationshipsToTarget;
                if (!m_relationshipInstances.TryGetValue(targetClass, out relationshipsToTarget))
                {
                    relationshipsToTarget = new RelationshipsToTarget();
                    m_relationshipInstances.Add(targetClass, relationshipsToTarget);
                }
                List<SQLRelationshipInstance> relationshipsList;
                if (!relationshipsToTarget.TryGetValue(targetInstanceID, out relationshipsList))
                {
                    relationshipsList = new List<SQLRelationshipInstance>();
                    relationshipsToTarget.Add(targetInstanceID, relationshipsList);
                }
                // Appends without a duplicate check, so adding the same relationship instance
                // twice stores it twice.
                relationshipsList.Add(sqlRelationshipInstance);
            }

            /// <summary>
            /// Returns a fresh array of the target IDs known for the class; an unknown class throws
            /// rather than giving an empty array.
            /// </summary>
            internal object[] GetTargetInstanceIDs(IECClass targetClass)
            {
                RelationshipsToTarget relationshipsToTarget;
                if (!m_relationshipInstances.TryGetValue(targetClass, out relationshipsToTarget))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        LocalizedStrings.ThereAreNoRelationshipsTo0Class, targetClass.Name));
                }
                object[] returnValue = new object[relationshipsToTarget.Count];
                relationshipsToTarget.Keys.CopyTo(returnValue, 0);
                return returnValue;
            }

            /// <summary>
            /// Hands back the stored table itself, not a copy, so changes made through it change
            /// this container.
            /// </summary>
            internal RelationshipsToTarget GetRelationshipsToTarget(IECClass targetClass)
            {
                RelationshipsToTarget returnValue;
                if (!m_relationshipInstances.TryGetValue(targetClass, out returnValue))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        LocalizedStrings.ThereAreNoRelationshipsTo0Class, targetClass.Name));
                }
                return returnValue;
            }

            internal bool IsEmpty
            {
                get
                {
                    // True only before the first Add, because Add always creates an outer entry
                    // and nothing here removes one.
                    return 0 == m_relationshipInstances.Count;
                }
            }

            internal ICollection<IECClass> TargetClasses
            {
                get
                {
                    return m_relationshipInstances.Keys;
                }
            }
        }
}
