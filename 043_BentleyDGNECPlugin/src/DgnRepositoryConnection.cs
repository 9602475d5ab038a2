namespace Bentley.DGNECPlugin
    {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Bentley.EC.Persistence;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.XML;
    using Bentley.ECSystem.Extensibility;
    using Bentley.ECSystem.Repository;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;

    /// <summary>
    /// The DGN side of an open repository connection: the model it opened, the models its reference
    /// scope takes in, and the persistence strategies the [ECExtension] plug-in extensions gave it.
    /// </summary>
    public class DgnRepositoryConnection
        {
        private static readonly Dictionary<RepositoryConnection, DgnRepositoryConnection> s_connections = new Dictionary<RepositoryConnection, DgnRepositoryConnection> ();

        private readonly List<DgnECPluginExtension> m_extensions = new List<DgnECPluginExtension> ();
        private readonly List<PersistenceStrategy> m_strategies = new List<PersistenceStrategy> ();

        internal DgnRepositoryConnection (RepositoryConnection ecConnection, ModelReference model)
            {
            ECConnection = ecConnection;
            Model = model;
            Options = new DgnECConnectionOptions (ecConnection.ConnectionInfo);
            lock (s_connections)
                s_connections[ecConnection] = this;

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies ())
                {
                Type[] types;
                try { types = assembly.GetTypes (); }
                catch (ReflectionTypeLoadException) { continue; }
                foreach (Type type in types)
                    if (!type.IsAbstract && typeof (DgnECPluginExtension).IsAssignableFrom (type) && type.IsDefined (typeof (ECExtensionAttribute), false))
                        m_extensions.Add ((DgnECPluginExtension) Activator.CreateInstance (type, true));
                }
            foreach (DgnECPluginExtension extension in m_extensions)
                AddStrategies (extension.StrategiesFor (this));

            model.ReferenceAttached += OnReferenceAttached;
            model.ReferenceDetaching += OnReferenceDetaching;
            model.ReferenceDetached += OnReferenceDetached;
            }

        internal static DgnRepositoryConnection Find (RepositoryConnection connection)
            {
            DgnRepositoryConnection found = null;
            if (null != connection)
                lock (s_connections)
                    s_connections.TryGetValue (connection, out found);
            return found;
            }

        public RepositoryConnection ECConnection { get; private set; }

        public DgnECConnectionOptions Options { get; private set; }

        /// <summary>
        /// The model the connection opened.
        /// </summary>
        public ModelReference Model { get; private set; }

        public ICollection<PersistenceStrategy> RegisteredStrategies
            {
            get { return m_strategies; }
            }

        /// <summary>
        /// The model, then its references as the connection's scope allows: none, the direct ones,
        /// or all of them.
        /// </summary>
        public IList<ModelReference> GetModels ()
            {
            List<ModelReference> models = new List<ModelReference> ();
            models.Add (Model);
            for (int i = 0; i < models.Count; i++)
                {
                if (ReferenceModelScopeOptions.None == Options.ReferenceModelScope ||
                    (ReferenceModelScopeOptions.DirectOnly == Options.ReferenceModelScope && models[i] != Model))
                    break;
                foreach (ModelReference reference in models[i].References)
                    if (!models.Contains (reference))
                        models.Add (reference);
                }
            return models;
            }

        /// <summary>
        /// The schemas the strategies handle, those of the instances stored on the models, then those
        /// the design file stores (ImportSchema) that none of these names.
        /// </summary>
        public IList<IECSchema> GetSchemas ()
            {
            List<IECSchema> schemas = new List<IECSchema> ();
            foreach (PersistenceStrategy strategy in m_strategies)
                foreach (IECSchema schema in strategy.SchemasBeingHandled)
                    if (!schemas.Contains (schema))
                        schemas.Add (schema);
            foreach (ModelReference model in GetModels ())
                foreach (IECInstance instance in model.ECInstances)
                    if (null != instance.ClassDefinition.Schema && !schemas.Contains (instance.ClassDefinition.Schema))
                        schemas.Add (instance.ClassDefinition.Schema);
            foreach (ModelReference model in GetModels ())
                {
                IList<string> errors;
                foreach (IECSchema schema in Bentley.ECXAttributes.ECXAttributes.DiscoverStoredSchemas (model.Handle, 0, 0, out errors))
                    if (!schemas.Exists (s => s.FullName == schema.FullName))
                        schemas.Add (schema);
                }
            return schemas;
            }

        /// <summary>
        /// The schema of that full name ("Name.01.00"); null when the repository has none.
        /// </summary>
        public IECSchema GetSchema (string schemaFullName)
            {
            foreach (IECSchema schema in GetSchemas ())
                if (schema.FullName == schemaFullName)
                    return schema;
            return null;
            }

        /// <summary>
        /// The instances the filter accepts: those stored on each model, then those the strategies
        /// give for each of its elements and those stored on it.
        /// </summary>
        internal IList<IECInstance> GetInstances (IECDeserializationFilter filter, LoadModifiers loadModifiers)
            {
            List<IECInstance> instances = new List<IECInstance> ();
            foreach (ModelReference model in GetModels ())
                {
                foreach (IECInstance instance in model.ECInstances)
                    if (null == filter || (filter.AcceptableSchema (instance.ClassDefinition.Schema) && filter.AcceptableClass (instance.ClassDefinition.Schema, instance.ClassDefinition.Name)))
                        instances.Add (instance);
                foreach (Element element in new List<Element> (model.Elements))
                    instances.AddRange (GetElementInstances (element, filter, loadModifiers));
                }
            return instances;
            }

        /// <summary>
        /// The instances the strategies give for the element, then those stored on it (as CommitChangeSet
        /// stores them), each with its id: the element's partial id and, for a strategy's, the instance's
        /// local key.
        /// </summary>
        internal unsafe IList<IECInstance> GetElementInstances (Element element, IECDeserializationFilter filter, LoadModifiers loadModifiers)
            {
            List<InstanceArgs> found = new List<InstanceArgs> ();
            IntPtr elementRef = Marshal.AllocHGlobal (sizeof (IElementRef));
            try
                {
                ((IElementRef*) elementRef)->ElementId = element.ElementId;
                ElementArgs elementArgs = new ElementArgs (this, element.ModelRef, elementRef, 0, ECConnection.ExtendedParameters);
                foreach (PersistenceStrategy strategy in new List<PersistenceStrategy> (m_strategies))
                    strategy.TraverseECInstances (elementArgs, CollectInstance, filter, loadModifiers, found);
                }
            finally
                {
                Marshal.FreeHGlobal (elementRef);
                }

            List<IECInstance> instances = new List<IECInstance> ();
            string partialId = DgnECPersistence.CreatePartialInstanceId (ECConnection, element.ModelRef, (ulong) element.ElementId);
            foreach (InstanceArgs instanceArgs in found)
                {
                if (string.IsNullOrEmpty (instanceArgs.Instance.InstanceId))
                    instanceArgs.Instance.InstanceId = string.IsNullOrEmpty (instanceArgs.LocalKey) ? partialId : partialId + ":" + instanceArgs.LocalKey;
                if (null == instanceArgs.Instance.ReferenceObject)
                    instanceArgs.Instance.ReferenceObject = element;
                instances.Add (instanceArgs.Instance);
                }
            foreach (KeyValuePair<IECInstance, XAttribute> stored in Bentley.ECXAttributes.ECXAttributes.ReadInstances (element))
                {
                IECClass ecClass = stored.Key.ClassDefinition;
                if (null != filter && !(filter.AcceptableSchema (ecClass.Schema) && filter.AcceptableClass (ecClass.Schema, ecClass.Name)))
                    continue;
                if (string.IsNullOrEmpty (stored.Key.InstanceId))
                    stored.Key.InstanceId = partialId;
                stored.Key.ReferenceObject = element;
                instances.Add (stored.Key);
                }
            return instances;
            }

        private static bool CollectInstance (InstanceArgs instanceArgs, LoadModifiers loadModifiers, object userObj)
            {
            if (null == instanceArgs.Instance)
                return false;
            ((List<InstanceArgs>) userObj).Add (instanceArgs);
            return true;
            }

        /// <summary>
        /// The strategies follow the relationship from the element; each related instance and
        /// relationship goes to the delegate.
        /// </summary>
        internal unsafe void TraverseRelationships (Element element, DirectedRelationship relationship, bool isRelationshipPolymorphic, TraverseRelatedInstancesDelegate traverseRelated, object userArgs)
            {
            IntPtr elementRef = Marshal.AllocHGlobal (sizeof (IElementRef));
            try
                {
                ((IElementRef*) elementRef)->ElementId = element.ElementId;
                ElementArgs elementArgs = new ElementArgs (this, element.ModelRef, elementRef, 0, ECConnection.ExtendedParameters);
                foreach (PersistenceStrategy strategy in new List<PersistenceStrategy> (m_strategies))
                    strategy.TraverseECRelationships (elementArgs, relationship, isRelationshipPolymorphic, traverseRelated, userArgs);
                }
            finally
                {
                Marshal.FreeHGlobal (elementRef);
                }
            }

        private void AddStrategies (IEnumerable<PersistenceStrategy> strategies)
            {
            foreach (PersistenceStrategy strategy in strategies)
                if (null != strategy && !m_strategies.Contains (strategy))
                    m_strategies.Add (strategy);
            }

        private void OnReferenceAttached (ModelReference reference)
            {
            ReferenceAttachedEventArgs args = new ReferenceAttachedEventArgs (new ReferenceAttachment (reference));
            foreach (DgnECPluginExtension extension in m_extensions)
                AddStrategies (extension.StrategiesAfterAttach (this, args));
            }

        private void OnReferenceDetaching (ModelReference reference)
            {
            ReferenceDetachedEventArgs args = new ReferenceDetachedEventArgs (new ReferenceAttachment (reference));
            foreach (DgnECPluginExtension extension in m_extensions)
                extension.Detaching (this, args);
            }

        private void OnReferenceDetached (ModelReference reference)
            {
            ReferenceDetachedEventArgs args = new ReferenceDetachedEventArgs (new ReferenceAttachment (reference));
            foreach (DgnECPluginExtension extension in m_extensions)
                AddStrategies (extension.StrategiesAfterDetach (this, args));
            }

        /// <summary>
        /// Tells each strategy the connection is closing and forgets the connection.
        /// </summary>
        internal void Close ()
            {
            Model.ReferenceAttached -= OnReferenceAttached;
            Model.ReferenceDetaching -= OnReferenceDetaching;
            Model.ReferenceDetached -= OnReferenceDetached;
            foreach (PersistenceStrategy strategy in new List<PersistenceStrategy> (m_strategies))
                strategy.DgnRepositoryConnectionClosing (this);
            lock (s_connections)
                s_connections.Remove (ECConnection);
            }
        }
    }
