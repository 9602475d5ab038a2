/*
 * Supplies query result instances by index to a pageable container. Construction snapshots the
 * values of a caller's dictionary into a list that fixes Count and the index order. ItemsInRange
 * walks that list: it returns each stored instance as is, or reloads it by id through a load
 * delegate when paging is on and an evaluator was given. Before yielding each instance it calls
 * the related-instance delegate with the shared dictionary. UsePaging decides whether paging is
 * on, and only int.MaxValue turns it off.
 */
using System;
using System.Collections.Generic;
using Bentley.Collections;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Persistence;
using Bentley.ECSystem.Repository;

namespace Bentley.ECPlugin.Common
    {
    public sealed class QueryResultsDataSupplier : IPageableContainerRandomAccessDataSupplier<IECInstance>
        {
        /// <summary>
        /// Passing this page size makes UsePaging return false, so stored instances are returned
        /// without reloading.
        /// </summary>
        public const int PageSizeValueToDisablePaging = int.MaxValue;
        LoadSelectedRelatedInstancesDelegate m_loadSelectedRelatedInstancesDelegate;
        LoadInstanceDelegate m_loadInstanceDelegate;
        /// <summary>
        /// The caller's dictionary is kept by reference and handed to every related-instance load.
        /// </summary>
        Dictionary<string, IECInstance> m_instances;
        /// <summary>
        /// The snapshot of the dictionary's values taken in Init sets Count and the order of
        /// indexes; entries added to the dictionary later are not part of it.
        /// </summary>
        List<IECInstance> m_cachedInstances;
        RepositoryConnection m_connection;
        private object m_dgnECQueryEvaluator;
        private SelectCriteria m_selectClause;
        private LoadModifiers m_loadModifiers;
        /// <summary>
        /// When true, ItemsInRange returns stored instances; when false, it reloads each one by id
        /// if a load delegate exists.
        /// </summary>
        private bool m_loadECInstanceAsIs;
        private IExtendedParameters m_extendedParameters;

        private void Init (
            RepositoryConnection connection,
            Dictionary<string, IECInstance> instances,
            LoadSelectedRelatedInstancesDelegate loadSelectedRelatedInstancesDelegate,
            object dgnECQueryEvaluator,
            LoadModifiers loadModifiers,
            SelectCriteria selectClause,
            int pageSize,
            IExtendedParameters extendedParameters)
            {
            // Only the connection and the related-instance delegate are required; a null
            // dictionary becomes an empty one, so Count is then 0.
            if (connection == null)
                {
                throw new ArgumentNullException ("connection");
                }
            if (loadSelectedRelatedInstancesDelegate == null)
                {
                throw new ArgumentNullException ("loadSelectedRelatedInstancesDelegate");
                }
            if (instances == null)
                {
                m_instances = new Dictionary<string, IECInstance> (0);
                }
            else
                {
                m_instances = instances;
                }
            m_loadSelectedRelatedInstancesDelegate = loadSelectedRelatedInstancesDelegate;
            m_dgnECQueryEvaluator = dgnECQueryEvaluator;
            m_loadModifiers = loadModifiers;
            m_selectClause = selectClause;
            m_connection = connection;
            m_extendedParameters = extendedParameters;

            // Instances are reloaded one by one only when paging is on, an evaluator was given and a
            // load delegate is set.
            // Otherwise the stored instances are returned unchanged.
            m_loadECInstanceAsIs = true;
            if (UsePaging (pageSize) && null != m_dgnECQueryEvaluator)
                {
                m_loadECInstanceAsIs = false;
                }
            // Takes the values in the dictionary's enumeration order, so index i means the i-th
            // value at construction time.
            m_cachedInstances = new List<IECInstance> (m_instances.Values);
            }


        /// <summary>
        /// A page size of 0 counts as paging on, so an evaluator given here makes instances load
        /// lazily; with no load delegate set by this constructor, the stored instances are still
        /// returned.
        /// </summary>
        public QueryResultsDataSupplier (
            RepositoryConnection connection,
            Dictionary<string, IECInstance> instances,
            LoadSelectedRelatedInstancesDelegate loadSelectedRelatedInstancesDelegate,
            object dgnECQueryEvaluator,
            LoadModifiers loadModifiers,
            SelectCriteria selectClause,
            IExtendedParameters extendedParameters)
            {
            Init (connection, instances, loadSelectedRelatedInstancesDelegate, dgnECQueryEvaluator, loadModifiers, selectClause, 0, extendedParameters);
            }

        public QueryResultsDataSupplier (
            RepositoryConnection connection,
            Dictionary<string, IECInstance> instances,
            LoadSelectedRelatedInstancesDelegate loadSelectedRelatedInstancesDelegate,
            object dgnECQueryEvaluator,
            LoadModifiers loadModifiers,
            SelectCriteria selectClause,
            int pageSize,
            IExtendedParameters extendedParameters)
            {
            Init (connection, instances, loadSelectedRelatedInstancesDelegate, dgnECQueryEvaluator, loadModifiers, selectClause, pageSize, extendedParameters);
            }

        /// <summary>
        /// The load delegate is set after Init, and ItemsInRange reads it only while enumerating.
        /// </summary>
        public QueryResultsDataSupplier (
            RepositoryConnection connection,
            Dictionary<string, IECInstance> instances,
            LoadSelectedRelatedInstancesDelegate loadSelectedRelatedInstancesDelegate,
            LoadInstanceDelegate loadInstanceDelegate,
            object dgnECQueryEvaluator,
            LoadModifiers loadModifiers,
            SelectCriteria selectClause,
            int pageSize,
            IExtendedParameters extendedParameters)
            {
            Init (connection, instances, loadSelectedRelatedInstancesDelegate, dgnECQueryEvaluator, loadModifiers, selectClause, pageSize, extendedParameters);
            m_loadInstanceDelegate = loadInstanceDelegate;
            }



        /// <summary>
        /// Enumerates the whole snapshot, 0 to Count.
        /// </summary>
        public IEnumerable<IECInstance> Items
            {
            get
                {
                return ItemsInRange (0, Count);
                }
            }


        /// <summary>
        /// Indexes index to index + count - 1 must lie within the snapshot. This is an iterator, so
        /// nothing is loaded until it is enumerated, and every new enumeration loads again.
        /// </summary>
        public IEnumerable<IECInstance> ItemsInRange (int index, int count)
            {
            for (int i = index; i < index + count; i++)
                {

                IECInstance instance = null;
                if (!m_loadECInstanceAsIs && null != m_loadInstanceDelegate)
                    {
                    List<IECInstance> list = new List<IECInstance>();
                    // Reloads by the stored instance's id and keeps only the first result.
                    m_loadInstanceDelegate(m_dgnECQueryEvaluator, new string[] { m_cachedInstances[i].InstanceId }, list);
                    if (list.Count > 0)
                        {
                        instance = list[0];
                        }
                    }
                else
                    {
                    instance = m_cachedInstances[i];
                    }

                // A skipped instance means the enumeration can yield fewer items than count.
                if (null != instance)  // inst will be null if loadInstanceDelegate didn't find an ECInstance.
                    {

                    // Related instances are loaded into the instance before the caller receives
                    // it.
                    m_loadSelectedRelatedInstancesDelegate (m_connection, instance, m_selectClause, m_loadModifiers, m_instances, m_dgnECQueryEvaluator, m_extendedParameters);
                    yield return instance;
                    }
                }
            }


        public int Count
            {
            get
                {
                if (null == m_cachedInstances)
                    {
                    return 0;
                    }
                return m_cachedInstances.Count;
                }
            }


        /// <summary>
        /// Holds no resources of its own, so there is nothing to release.
        /// </summary>
        public void Dispose ()
            {
            }

        /// <summary>
        /// Only the exact value int.MaxValue disables paging. For example, 0 and 50 both return
        /// true, while int.MaxValue returns false.
        /// </summary>
        public static bool UsePaging (int pageSize)
            {
            if (pageSize == PageSizeValueToDisablePaging)
                {
                return false;
                }
            return true;
            }
        }
    }
