using System.Collections;
using System.Collections.Generic;
using System.IO;
using Bentley.ECObjects;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.EC.Persistence.Query;

namespace Bentley.MicroStation.Print
    {
    /// <summary>
    /// ECModel
    /// </summary>
    public class ECModel : IECModel
    {
        private ECInstanceList m_instanceList;
        private string m_name;
        private string m_description;
        private string m_displayLabel;

        #region Public constructors

        /// <summary>
        /// Constructs an empty instance.
        /// </summary>
        public ECModel()
            {
            // The default constructor always starts with an empty list so enumeration and lookups
            // work before anything is added.
            m_instanceList = new ECInstanceList();
            }

        /// <summary>
        /// Constructs an instance with the specified items.
        /// </summary>
        /// <param name="instanceList">The list of instances</param>
        public ECModel(ECInstanceList instanceList)
            {
            // The given list is kept by reference, so later changes to it show in this model and
            // the reverse; a null list makes every method below throw.
            m_instanceList = instanceList;
            }

        #endregion
        #region Public properties

        /// <summary>
        /// (read/write) List of instances
        /// </summary>
        public ECInstanceList ECInstanceList
            {
            get
                {
                return m_instanceList;
                }
            set
                {
                m_instanceList = value;
                }
            }

        /// <summary>
        /// (read only) Full name of the instance
        /// </summary>
        public string FullName
            {
            get
                {
                // FullName returns the same value as Name.
                return m_name;
                }
            }

        /// <summary>
        /// (read/write) Name of the ECModel
        /// </summary>
        public string Name
            {
            get
                {
                return m_name;
                }
            set
                {
                m_name = value;
                }
            }

        /// <summary>
        /// (read/write) Description of the ECModel
        /// </summary>
        public string Description
            {
            get
                {
                return m_description;
                }
            set
                {
                m_description = value;
                }
            }

        /// <summary>
        /// (read/write) Display label for the ECModel
        /// </summary>
        public string DisplayLabel
            {
            get
                {
                return m_displayLabel;
                }
            set
                {
                m_displayLabel = value;
                }
            }
        #endregion
        #region Public methods

        /// <summary>
        /// Debugging helper method to dump the list of instances.
        /// </summary>
        /// <param name="output">The output text writer</param>
        /// <param name="linePrefix">Line prefix to indent the dump</param>
        public void Dump(TextWriter output, string linePrefix)
            {
            }

        /// <summary>
        /// Gets an enumerator over the instances in the list.
        /// </summary>
        /// <returns>An enumerator over the instances in the list</returns>
        public IEnumerator<IECInstance> GetEnumerator()
            {
            return m_instanceList.GetEnumerator();
            }

        /// <summary>
        /// Explicit implementation of IEnumerable.GetEnumerator.
        /// </summary>
        /// <returns>An enumerator over the IECInstances in the list</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
            return GetEnumerator();
            }

        /// <summary>
        /// Adds an instance to the end of the list of instances.
        /// </summary>
        /// <param name="instanceToAdd">The instance to add</param>
        public void AddInstance(IECInstance instanceToAdd)
            {
            // Duplicates are not checked, so the same instance can be added twice.
            m_instanceList.Add(instanceToAdd);
            }

        /// <summary>
        /// Gets the instance whose ECKey is the searchKey, or null if no such instance is found
        /// </summary>
        /// <param name="searchKey">The instance key to search for</param>
        /// <returns>The instance of the key, or null if the key is not found</returns>
        public IECInstance GetInstance(IECKey searchKey)
            {
            // Lookups are linear scans that return the first match in insertion order.
            foreach (IECInstance instance in m_instanceList)
                {
                // A new key is built for every instance on each pass.
                ECKey key = new ECKey(instance);
                if (searchKey.Compare(key))
                    return instance;
                }

            return null;
            }

        /// <summary>
        /// Gets the instance with a specified instance ID, or null if no such instance is found
        /// </summary>
        /// <param name="searchInstanceID">The instance ID to search for</param>
        /// <returns>The instance of the key, or null if the key is not found</returns>
        public IECInstance GetInstance(string searchInstanceID)
            {
            foreach (IECInstance instance in m_instanceList)
                {
                // Instance IDs are compared by string equality, which is case sensitive; a null ID
                // matches instances whose ID is null.
                if (instance.InstanceId == searchInstanceID)
                    return instance;
                }

            return null;
            }

        /// <summary>
        /// Gets the first instance of the specified class with the specified instance ID, or null if no such instance is found
        /// </summary>
        /// <param name="searchClass">The class to search for</param>
        /// <param name="searchInstanceID">The instance ID to search for</param>
        /// <returns>The instance, or null if the instance ID is not found</returns>
        public IECInstance GetInstance(IECClass searchClass, string searchInstanceID)
            {
            foreach (IECInstance instance in m_instanceList)
                {
                IECClass testClass = instance.ClassDefinition;
                // Classes are compared by reference, so instances of derived classes, or of an
                // equal class from another schema object, do not match.
                if (testClass == searchClass)
                    {
                    if (instance.InstanceId == searchInstanceID)
                        return instance;
                    }
                }

            return null;
            }

        /// <summary>
        /// Gets all instances of a specified class
        /// </summary>
        /// <param name="searchClass">The class to search for</param>
        /// <returns>The instances that match the search criteria</returns>
        public ICollection<IECInstance> GetInstances(IECClass searchClass)
            {
            ECInstanceList list = new ECInstanceList();
            foreach (IECInstance instance in m_instanceList)
                {
                IECClass testClass = instance.ClassDefinition;
                if (testClass == searchClass)
                    {
                    list.Add(instance);
                    }
                }

            // The result is an array snapshot; adding to or removing from the model later does not
            // change it.
            return list.ToArray();
            }

        /// <summary>
        /// Gets all instances
        /// </summary>
        /// <returns>An instances collection with all the instances</returns>
        public ICollection<IECInstance> GetInstances()
            {
            return m_instanceList.ToArray();
            }

        /// <summary>
        /// Gets all instances of all relationships
        /// </summary>
        /// <returns>The instances that match the search criteria</returns>
        public ICollection<IECInstance> GetRelationshipInstances()
            {
            ArrayList instances = new ArrayList();
            foreach (IECInstance instance in m_instanceList)
                {
                // The type test is against the concrete ECRelationshipInstance class, so other
                // IECRelationshipInstance implementations are skipped.
                if (instance is ECRelationshipInstance)
                    instances.Add(instance);
                }

            // The typed array is returned, which still satisfies ICollection of IECInstance.
            return (IECRelationshipInstance[])instances.ToArray(typeof(IECRelationshipInstance));
            }

        /// <summary>
        /// Gets all instances of the specified relationship.
        /// </summary>
        /// <param name="searchRelationshipClass">The relationship class to search for</param>
        /// <returns>The instances that match the search criteria</returns>
        public ICollection<IECInstance> GetRelationshipInstances(IECRelationshipClass searchRelationshipClass)
            {
            ArrayList instances = new ArrayList();
            foreach (IECInstance instance in m_instanceList)
                {
                if (instance is ECRelationshipInstance)
                    {
                    IECRelationshipClass instanceClass = (IECRelationshipClass) instance.ClassDefinition;
                    // The relationship class is matched by reference only; derived relationship
                    // classes are excluded.
                    if (instanceClass == searchRelationshipClass)
                        instances.Add(instance);
                    }
                }

            return (IECRelationshipInstance[])instances.ToArray(typeof(IECRelationshipInstance));
            }

        /// <summary>
        /// Removes the specific instance from the list.
        /// </summary>
        /// <param name="instanceToRemove">The instancee to remove</param>
        public void RemoveInstance(IECInstance instanceToRemove)
            {
            // Only the first occurrence is removed, and removing an absent instance does nothing.
            m_instanceList.Remove(instanceToRemove);
            }
        #endregion
    }
    }
